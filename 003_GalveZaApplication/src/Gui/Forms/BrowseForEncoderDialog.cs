using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using ZenneNexPCommon.Application.Context;

namespace GalveZa.Application.Gui.Forms
{
	/// <summary>
	/// Dialog that asks where the transcoder program is, when a video or audio file has to be
	/// converted and no transcoder is set. OK stores the path in the builder settings.
	/// </summary>
	public class BrowseForEncoderDialog : System.Windows.Forms.Form, IRequireAppMan
	{
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;
		private System.Windows.Forms.Button browseBtn;
		private System.Windows.Forms.TextBox pathTxtBx;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private ApplicationManager appManager;

		/// <summary>
		/// Construct a new instance of the <see cref="BrowseForEncoderDialog"/> class.
		/// </summary>
		public BrowseForEncoderDialog()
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
			pathTxtBx.Text = appManager.Configuration.TranscoderExePath;
		}

		#endregion
	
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
			this.browseBtn = new System.Windows.Forms.Button();
			this.pathTxtBx = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// okBtn
			// 
			this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okBtn.Enabled = false;
			this.okBtn.Location = new System.Drawing.Point(216, 72);
			this.okBtn.Name = "okBtn";
			this.okBtn.TabIndex = 2;
			this.okBtn.Text = "Ok";
			this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
			// 
			// cancelBtn
			// 
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(304, 72);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.TabIndex = 3;
			this.cancelBtn.Text = "Cancel";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(376, 32);
			this.label1.TabIndex = 4;
			this.label1.Text = "This file has to be converted before it can be inserted. Choose the transcoder program that converts it.";
			// 
			// pathTxtBx
			// 
			this.pathTxtBx.Location = new System.Drawing.Point(8, 42);
			this.pathTxtBx.Name = "pathTxtBx";
			this.pathTxtBx.Size = new System.Drawing.Size(296, 20);
			this.pathTxtBx.TabIndex = 0;
			this.pathTxtBx.Text = "";
			this.pathTxtBx.TextChanged += new System.EventHandler(this.pathTxtBx_TextChanged);
			// 
			// browseBtn
			// 
			this.browseBtn.Location = new System.Drawing.Point(312, 40);
			this.browseBtn.Name = "browseBtn";
			this.browseBtn.TabIndex = 1;
			this.browseBtn.Text = "Browse...";
			this.browseBtn.Click += new System.EventHandler(this.browseBtn_Click);
			// 
			// BrowseForEncoderDialog
			// 
			this.AcceptButton = this.okBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelBtn;
			this.ClientSize = new System.Drawing.Size(392, 104);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pathTxtBx);
			this.Controls.Add(this.browseBtn);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.okBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BrowseForEncoderDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Find the transcoder";
			this.ResumeLayout(false);

		}
		#endregion

		private void browseBtn_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog openFileDialog = new OpenFileDialog())
			{
				openFileDialog.Title = Text;
				openFileDialog.CheckFileExists = true;
				if (DialogResult.OK == openFileDialog.ShowDialog(this))
				{
					pathTxtBx.Text = openFileDialog.FileName;
				}
			}
		}

		private void pathTxtBx_TextChanged(object sender, EventArgs e)
		{
			// OK only for a file that exists.
			okBtn.Enabled = File.Exists(pathTxtBx.Text);
		}

		private void okBtn_Click(object sender, EventArgs e)
		{
			appManager.Configuration.TranscoderExePath = pathTxtBx.Text;
			appManager.Configuration.WriteKeysToConfig();
		}
	}
}
