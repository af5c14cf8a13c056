using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MediaLibrary;

namespace GalveZa.Application.Gui.Forms
{
	/// <summary>
	/// Dialog that picks files from the Media Library. It closes with OK only when at least one
	/// file is selected, so SelectedFiles then has a first entry.
	/// </summary>
	public class MediaLibraryDialog : System.Windows.Forms.Form
	{
		private MediaLibrary.MediaCentre mediaCentre;
		private System.Windows.Forms.Panel buttonPnl;
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private List<string> selectedFiles = new List<string>();

		/// <summary>
		/// Whether more than one file may be selected.
		/// </summary>
		public bool MultiSelect
		{
			get
			{
				return mediaCentre.MultiSelect;
			}
			set
			{
				mediaCentre.MultiSelect = value;
			}
		}

		/// <summary>
		/// The full paths of the files selected when OK was pressed.
		/// </summary>
		public List<string> SelectedFiles
		{
			get
			{
				return selectedFiles;
			}
		}

		/// <summary>
		/// Construct a new instance of the <see cref="MediaLibraryDialog"/> class.
		/// </summary>
		public MediaLibraryDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			this.mediaCentre = new MediaLibrary.MediaCentre();
			this.buttonPnl = new System.Windows.Forms.Panel();
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.buttonPnl.SuspendLayout();
			this.SuspendLayout();
			// 
			// mediaCentre
			// 
			this.mediaCentre.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mediaCentre.Name = "mediaCentre";
			this.mediaCentre.TabIndex = 0;
			this.mediaCentre.MediaLibraryNotFoundEvent += new System.EventHandler(this.mediaCentre_MediaLibraryNotFoundEvent);
			// 
			// buttonPnl
			// 
			this.buttonPnl.Controls.Add(this.okBtn);
			this.buttonPnl.Controls.Add(this.cancelBtn);
			this.buttonPnl.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonPnl.Name = "buttonPnl";
			this.buttonPnl.Size = new System.Drawing.Size(792, 40);
			this.buttonPnl.TabIndex = 1;
			// 
			// okBtn
			// 
			this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okBtn.Location = new System.Drawing.Point(616, 8);
			this.okBtn.Name = "okBtn";
			this.okBtn.TabIndex = 0;
			this.okBtn.Text = "Ok";
			this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
			// 
			// cancelBtn
			// 
			this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(704, 8);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.TabIndex = 1;
			this.cancelBtn.Text = "Cancel";
			// 
			// MediaLibraryDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelBtn;
			this.ClientSize = new System.Drawing.Size(792, 560);
			this.Controls.Add(this.mediaCentre);
			this.Controls.Add(this.buttonPnl);
			this.MinimizeBox = false;
			this.Name = "MediaLibraryDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Media Library";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MediaLibraryDialog_FormClosing);
			this.buttonPnl.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void okBtn_Click(object sender, EventArgs e)
		{
			// Without a selection the dialog stays open.
			selectedFiles = mediaCentre.SelectedFileNames;
			if (selectedFiles.Count > 0)
			{
				DialogResult = DialogResult.OK;
			}
		}

		private void mediaCentre_MediaLibraryNotFoundEvent(object sender, EventArgs e)
		{
			// There is no library to choose from, so only Cancel is left.
			okBtn.Enabled = false;
		}

		private void MediaLibraryDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Saving creates the library's registry key, which marks the library as installed.
			if (mediaCentre.LibraryInstalled)
				mediaCentre.SaveLastUsedViewType();
		}
	}
}
