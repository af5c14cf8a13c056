/*
 * Shows fixed product and version text in a fixed-size dialog. Ok is both the accept and the
 * cancel button, so Enter, Esc and a click all close the dialog with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GalveZa.Application.Gui.Forms
{
	/// <summary>
	/// Help > About: the product name and version.
	/// </summary>
	public class AboutBox : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label productLbl;
		private System.Windows.Forms.Label versionLbl;
		private System.Windows.Forms.Button okBtn;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AboutBox()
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
			// disposing is true only when called through Dispose(), not from the finalizer; only
			// then are the managed components released, while the base call runs in both cases.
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
			this.productLbl = new System.Windows.Forms.Label();
			this.versionLbl = new System.Windows.Forms.Label();
			this.okBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// productLbl
			// 
			this.productLbl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.productLbl.Location = new System.Drawing.Point(8, 16);
			this.productLbl.Name = "productLbl";
			this.productLbl.Size = new System.Drawing.Size(312, 24);
			this.productLbl.TabIndex = 0;
			this.productLbl.Text = "SBL Interactive (Free Edition)";
			this.productLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// versionLbl
			// 
			this.versionLbl.Location = new System.Drawing.Point(8, 48);
			this.versionLbl.Name = "versionLbl";
			this.versionLbl.Size = new System.Drawing.Size(312, 16);
			this.versionLbl.TabIndex = 1;
			this.versionLbl.Text = "Version 2.0.0";
			this.versionLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// okBtn
			// 
			this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okBtn.Location = new System.Drawing.Point(126, 80);
			this.okBtn.Name = "okBtn";
			this.okBtn.TabIndex = 2;
			this.okBtn.Text = "Ok";
			// 
			// AboutBox
			// 
			this.AcceptButton = this.okBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.okBtn;
			this.ClientSize = new System.Drawing.Size(328, 112);
			this.Controls.Add(this.okBtn);
			this.Controls.Add(this.versionLbl);
			this.Controls.Add(this.productLbl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutBox";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About SBL Interactive";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
