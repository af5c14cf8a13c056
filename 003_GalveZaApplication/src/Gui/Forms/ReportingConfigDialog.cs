using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GalveZa.Application.Gui.Forms
{
	/// <summary>
	/// Dialog that edits where submitted reports are e-mailed: the address that receives them and
	/// the mail server that sends them. The caller copies the values back only when the dialog is
	/// not cancelled.
	/// </summary>
	public class ReportingConfigDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;
		private System.Windows.Forms.TextBox emailTxtBx;
		private System.Windows.Forms.TextBox mailServerTxtBx;
		private System.Windows.Forms.Label emailLbl;
		private System.Windows.Forms.Label mailServerLbl;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The e-mail address that submitted reports are sent to.
		/// </summary>
		public string ReportingEmail
		{
			get
			{
				return emailTxtBx.Text;
			}
			set
			{
				emailTxtBx.Text = value;
			}
		}

		/// <summary>
		/// The address of the mail server used to send the reports.
		/// </summary>
		public string MailServerAddress
		{
			get
			{
				return mailServerTxtBx.Text;
			}
			set
			{
				mailServerTxtBx.Text = value;
			}
		}

		/// <summary>
		/// Construct a new instance of the <see cref="ReportingConfigDialog"/> class.
		/// </summary>
		public ReportingConfigDialog()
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
			this.emailTxtBx = new System.Windows.Forms.TextBox();
			this.mailServerTxtBx = new System.Windows.Forms.TextBox();
			this.emailLbl = new System.Windows.Forms.Label();
			this.mailServerLbl = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// okBtn
			// 
			this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okBtn.Location = new System.Drawing.Point(120, 104);
			this.okBtn.Name = "okBtn";
			this.okBtn.TabIndex = 2;
			this.okBtn.Text = "Ok";
			// 
			// cancelBtn
			// 
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(208, 104);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.TabIndex = 3;
			this.cancelBtn.Text = "Cancel";
			// 
			// emailLbl
			// 
			this.emailLbl.Location = new System.Drawing.Point(8, 8);
			this.emailLbl.Name = "emailLbl";
			this.emailLbl.Size = new System.Drawing.Size(280, 16);
			this.emailLbl.TabIndex = 4;
			this.emailLbl.Text = "E-mail address that receives submitted reports";
			// 
			// emailTxtBx
			// 
			this.emailTxtBx.Location = new System.Drawing.Point(8, 24);
			this.emailTxtBx.Name = "emailTxtBx";
			this.emailTxtBx.Size = new System.Drawing.Size(280, 20);
			this.emailTxtBx.TabIndex = 0;
			this.emailTxtBx.Text = "";
			// 
			// mailServerLbl
			// 
			this.mailServerLbl.Location = new System.Drawing.Point(8, 56);
			this.mailServerLbl.Name = "mailServerLbl";
			this.mailServerLbl.Size = new System.Drawing.Size(280, 16);
			this.mailServerLbl.TabIndex = 5;
			this.mailServerLbl.Text = "Mail server (SMTP) address";
			// 
			// mailServerTxtBx
			// 
			this.mailServerTxtBx.Location = new System.Drawing.Point(8, 72);
			this.mailServerTxtBx.Name = "mailServerTxtBx";
			this.mailServerTxtBx.Size = new System.Drawing.Size(280, 20);
			this.mailServerTxtBx.TabIndex = 1;
			this.mailServerTxtBx.Text = "";
			// 
			// ReportingConfigDialog
			// 
			this.AcceptButton = this.okBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelBtn;
			this.ClientSize = new System.Drawing.Size(292, 136);
			this.Controls.Add(this.mailServerTxtBx);
			this.Controls.Add(this.mailServerLbl);
			this.Controls.Add(this.emailTxtBx);
			this.Controls.Add(this.emailLbl);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.okBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReportingConfigDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Reporting configuration";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
