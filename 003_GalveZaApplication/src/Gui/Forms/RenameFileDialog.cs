using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace GalveZa.Application.Gui.Forms
{
	/// <summary>
	/// Dialog that asks for a new name for a file. It only asks: the caller copies the file,
	/// updates the references to it and deletes the original.
	/// </summary>
	public class RenameFileDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;
		private System.Windows.Forms.TextBox nameTxtBx;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private FileInfo fileToRename;

		/// <summary>
		/// The file to rename. Setting it puts its current name in the box.
		/// </summary>
		public FileInfo FileToRename
		{
			get
			{
				return fileToRename;
			}
			set
			{
				fileToRename = value;
				nameTxtBx.Text = null == value ? "" : value.Name;
			}
		}

		/// <summary>
		/// The new name, without a folder, as typed.
		/// </summary>
		public string NewFilename
		{
			get
			{
				return nameTxtBx.Text;
			}
		}

		/// <summary>
		/// Construct a new instance of the <see cref="RenameFileDialog"/> class.
		/// </summary>
		public RenameFileDialog()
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
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.nameTxtBx = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// okBtn
			// 
			this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okBtn.Enabled = false;
			this.okBtn.Location = new System.Drawing.Point(120, 56);
			this.okBtn.Name = "okBtn";
			this.okBtn.TabIndex = 1;
			this.okBtn.Text = "Rename";
			// 
			// cancelBtn
			// 
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(208, 56);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.TabIndex = 2;
			this.cancelBtn.Text = "Cancel";
			// 
			// nameTxtBx
			// 
			this.nameTxtBx.Location = new System.Drawing.Point(8, 24);
			this.nameTxtBx.Name = "nameTxtBx";
			this.nameTxtBx.Size = new System.Drawing.Size(280, 20);
			this.nameTxtBx.TabIndex = 0;
			this.nameTxtBx.Text = "";
			this.nameTxtBx.TextChanged += new System.EventHandler(this.nameTxtBx_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(280, 16);
			this.label1.TabIndex = 3;
			this.label1.Text = "Type a new name for the file";
			// 
			// RenameFileDialog
			// 
			this.AcceptButton = this.okBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelBtn;
			this.ClientSize = new System.Drawing.Size(292, 88);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.nameTxtBx);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.okBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RenameFileDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Rename file";
			this.ResumeLayout(false);

		}
		#endregion

		private void nameTxtBx_TextChanged(object sender, EventArgs e)
		{
			// OK needs a file, a name that is not empty, has no path or invalid characters, and
			// differs from the current one.
			okBtn.Enabled = null != fileToRename && nameTxtBx.Text.Trim() != "" &&
				nameTxtBx.Text.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 &&
				nameTxtBx.Text != fileToRename.Name;
		}
	}
}
