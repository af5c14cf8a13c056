/*
 * Lets the user pick an existing content page of the scenario, or create a new one, to link to.
 * The list stays empty until FillFileList is called, because the constructor does not fill it; it
 * then holds a FileInfo for each file matching *.htm* in the scenario's HTML folder. Choosing an
 * item enables Ok, and double-clicking closes the dialog with OK. Create makes the named page if
 * it is absent, refills the list and selects the page. The caller reads ChosenFile after an OK
 * result.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Utils;

namespace GalveZa.Application.Gui.Forms
{
	/// <summary>
	/// Dialog that chooses a content page of the scenario to link to, or creates a new one. The
	/// pages are the files in the scenario's HTML folder, the folder of the page being edited.
	/// </summary>
	public class LinkToInternalPageDialog : System.Windows.Forms.Form, IRequireAppMan
	{
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;
		private System.Windows.Forms.Button createBtn;
		private System.Windows.Forms.ListBox pagesListBox;
		private System.Windows.Forms.TextBox newPageTxtBx;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private ApplicationManager appManager;

		/// <summary>
		/// The page chosen in the list.
		/// </summary>
		public FileInfo ChosenFile
		{
			get
			{
				// Gives null when nothing is selected.
				return pagesListBox.SelectedItem as FileInfo;
			}
		}

		/// <summary>
		/// Construct a new instance of the <see cref="LinkToInternalPageDialog"/> class.
		/// </summary>
		public LinkToInternalPageDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region IRequireAppMan Members

		public void SetAppManager(ApplicationManager appMan)
		{
			appManager = appMan;
		}

		#endregion

		/// <summary>
		/// Lists the content pages of the scenario.
		/// </summary>
		public void FillFileList()
		{
			// Cleared first so that a second fill, as createBtn_Click does, does not duplicate
			// entries.
			pagesListBox.Items.Clear();
			DirectoryInfo contentDir = new DirectoryInfo(Path.Combine(ApplicationManager.ScenarioDirectory, ApplicationManager.HTMLSubDirectory));
			// A missing folder leaves the list empty, because GetFiles would throw
			// DirectoryNotFoundException.
			if (contentDir.Exists)
			{
				pagesListBox.Items.AddRange(contentDir.GetFiles("*.htm*"));
			}
		}
	
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.createBtn = new System.Windows.Forms.Button();
			this.pagesListBox = new System.Windows.Forms.ListBox();
			this.newPageTxtBx = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(280, 16);
			this.label1.TabIndex = 5;
			this.label1.Text = "Choose the page to link to";
			// 
			// pagesListBox
			// 
			this.pagesListBox.Location = new System.Drawing.Point(8, 24);
			this.pagesListBox.DisplayMember = "Name";
			this.pagesListBox.Name = "pagesListBox";
			this.pagesListBox.Size = new System.Drawing.Size(280, 134);
			this.pagesListBox.TabIndex = 0;
			this.pagesListBox.SelectedIndexChanged += new System.EventHandler(this.pagesListBox_SelectedIndexChanged);
			this.pagesListBox.DoubleClick += new System.EventHandler(this.pagesListBox_DoubleClick);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 168);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(280, 16);
			this.label2.TabIndex = 6;
			this.label2.Text = "Or type a name for a new page";
			// 
			// newPageTxtBx
			// 
			this.newPageTxtBx.Location = new System.Drawing.Point(8, 186);
			this.newPageTxtBx.Name = "newPageTxtBx";
			this.newPageTxtBx.Size = new System.Drawing.Size(200, 20);
			this.newPageTxtBx.TabIndex = 1;
			this.newPageTxtBx.Text = "";
			this.newPageTxtBx.TextChanged += new System.EventHandler(this.newPageTxtBx_TextChanged);
			// 
			// createBtn
			// 
			this.createBtn.Enabled = false;
			this.createBtn.Location = new System.Drawing.Point(213, 184);
			this.createBtn.Name = "createBtn";
			this.createBtn.TabIndex = 2;
			this.createBtn.Text = "Create";
			this.createBtn.Click += new System.EventHandler(this.createBtn_Click);
			// 
			// okBtn
			// 
			this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okBtn.Enabled = false;
			this.okBtn.Location = new System.Drawing.Point(120, 220);
			this.okBtn.Name = "okBtn";
			this.okBtn.TabIndex = 3;
			this.okBtn.Text = "Ok";
			// 
			// cancelBtn
			// 
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(208, 220);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.TabIndex = 4;
			this.cancelBtn.Text = "Cancel";
			// 
			// LinkToInternalPageDialog
			// 
			this.AcceptButton = this.okBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelBtn;
			this.ClientSize = new System.Drawing.Size(296, 252);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pagesListBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.newPageTxtBx);
			this.Controls.Add(this.createBtn);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.okBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LinkToInternalPageDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Link to a page";
			this.ResumeLayout(false);

		}
		#endregion

		private void pagesListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Ok stays enabled only while a page is selected.
			okBtn.Enabled = null != ChosenFile;
		}

		private void pagesListBox_DoubleClick(object sender, EventArgs e)
		{
			// A double-click with nothing selected does nothing; setting DialogResult on a modal
			// form closes it.
			if (null != ChosenFile)
			{
				DialogResult = DialogResult.OK;
			}
		}

		private void newPageTxtBx_TextChanged(object sender, EventArgs e)
		{
			// Create needs a non-blank name with no invalid file-name character: "intro" passes,
			// while "   " and "a/b" do not.
			createBtn.Enabled = newPageTxtBx.Text.Trim() != "" &&
				newPageTxtBx.Text.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
		}

		/// <summary>
		/// Makes a new page from the default content, unless a page of that name exists, and
		/// chooses it.
		/// </summary>
		private void createBtn_Click(object sender, EventArgs e)
		{
			string fileName = StringUtils.CleanForTidyHtml(newPageTxtBx.Text.Trim());
			// The check ignores case: a cleaned name of "Intro.HTM" is kept as is, and "intro"
			// becomes "intro.html".
			if (!fileName.ToLower().EndsWith(".htm") && !fileName.ToLower().EndsWith(".html"))
				fileName += ".html";

			FileInfo page = new FileInfo(Path.Combine(Path.Combine(ApplicationManager.ScenarioDirectory, ApplicationManager.HTMLSubDirectory), fileName));
			// An existing page is not made again; it is only selected.
			if (!page.Exists)
			{
				HTMLUtils.MakeContentPage(fileName);
			}
			// The list is refilled so a new page shows up, and refilling also clears the
			// selection. Selecting the matching entry then raises SelectedIndexChanged, which
			// enables Ok. If no file matches, nothing is selected.
			FillFileList();
			foreach (FileInfo f in pagesListBox.Items)
			{
				if (f.Name == page.Name)
				{
					pagesListBox.SelectedItem = f;
					break;
				}
			}
			// Clearing the box also disables Create through its TextChanged handler.
			newPageTxtBx.Text = "";
		}
	}
}
