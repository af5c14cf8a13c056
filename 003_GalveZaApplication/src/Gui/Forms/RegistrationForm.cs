/*
 * Gathers a user's name, email, organisation and serial number in a fixed-size modal dialog that
 * returns OK only when every input passes its checks. A validator component checks each text box
 * against its required flag and pattern. Its messages go to the label, error provider and tooltip.
 * Clicking Continue first asks the validator for invalid fields, then checks the serial number
 * with spaces and hyphens removed. The caller then reads AcquiredRegDetails, which builds the
 * registration record from the boxes plus fixed product and version values.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using GalveZa.Application.Utils;

using ZenneNexPCommon.Application.Context;
using System.IO;

namespace GalveZa.Application.Gui.Forms
{
	public class RegistrationForm : Form, ZenneNexPCommon.Application.Context.IRequireAppMan
	{
		private ApplicationManager appManager;

		#region GUI

		private Label nameLbl;
		private TextBox nameTxBx;

		private TextBox emailTxBx;
		private Label emailLbl;
		private TextBox companyTxBx;
		private Label companyLbl;
		private TextBox serialNumTxBx;
		private Label serialNumLbl;

		private Button acceptBtn;
		private Button cancelBtn;

		private ErrorProvider errorProvider1;
		private MSDNTextboxValidator.MSDNTextboxValidator msdnTextboxValidator1;
		private ToolTip toolTip1;
		private Label validationMsgDisplayLbl;



		private System.ComponentModel.IContainer components;
		#endregion GUI

		#region Properties


		/// <summary>
		/// The getter builds a new record from the current box contents on each read, while the
		/// setter restores only the four user-entered fields.
		/// </summary>
		public RegistrationUtils.RegistrationDetails AcquiredRegDetails
		{
			get
			{
				RegistrationUtils.RegistrationDetails regDetails = new RegistrationUtils.RegistrationDetails();

				regDetails.Name = nameTxBx.Text;
				regDetails.Email = emailTxBx.Text;
				regDetails.Organisation = companyTxBx.Text;
				
				regDetails.Product_Name = "PBL_Interactive";
                regDetails.Hostname = RegistrationUtils.GetHDSerialNo("c");

                // This uses the same normalisation as acceptBtn_Click, so the checked serial and
                // the stored serial match: "12345-6789 0123-4567" becomes "12345678901234567".
                regDetails.SerialNumber = serialNumTxBx.Text.Replace(" ", string.Empty).Replace("-", string.Empty);

                regDetails.Version_Major = "2";

                regDetails.Version_Minor = "0";

				regDetails.Version_Patch = ApplicationManager.CurrentVersion.Revision.ToString();
				
				DateTime startingDate = new DateTime(2000, 1, 1);
				// The build number is read as a count of days after the fixed start date, so a
				// build of 10 yields the date ten days later, formatted with the machine's short
				// date pattern.
				regDetails.App_Build_Date = startingDate.AddDays( ApplicationManager.CurrentVersion.Build ).ToShortDateString();
				
				FileInfo fileInfo = new FileInfo(System.Windows.Forms.Application.ExecutablePath);
				regDetails.App_Folder = fileInfo.DirectoryName;

				return regDetails;
			}
			set
			{
				nameTxBx.Text = value.Name;
				emailTxBx.Text = value.Email;
				companyTxBx.Text = value.Organisation;
				serialNumTxBx.Text = value.SerialNumber;

			}
		}
		#endregion

		public RegistrationForm()
		{
			InitializeComponent();
		}




        public void SetAppManager(ApplicationManager appMan)
        {
            this.appManager = appMan;
        }

		#region Control Handlers

		/// <summary>
		/// Both failure branches leave DialogResult unset, so the dialog stays open for correction.
		/// Setting OK closes it when it was shown modally.
		/// </summary>
		private void acceptBtn_Click(object sender, EventArgs e)
		{
			if (msdnTextboxValidator1.InvalidCount > 0)
			{
				MessageBox.Show(this, msdnTextboxValidator1.ValidationSummary);
			}
			else if (!RegistrationUtils.CheckSerialNumber(serialNumTxBx.Text.Replace(" ", string.Empty).Replace("-", string.Empty)))
			{
				MessageBox.Show(this, "Your serial number didn't validate, please ensure it is entered correctly.");
			}
			else
			{
				this.DialogResult = DialogResult.OK;
			}

		}


		#endregion


		#region ComponentInitialisation

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.nameLbl = new System.Windows.Forms.Label();
			this.nameTxBx = new System.Windows.Forms.TextBox();
			this.emailTxBx = new System.Windows.Forms.TextBox();
			this.emailLbl = new System.Windows.Forms.Label();
			this.companyTxBx = new System.Windows.Forms.TextBox();
			this.companyLbl = new System.Windows.Forms.Label();
			this.serialNumTxBx = new System.Windows.Forms.TextBox();
			this.serialNumLbl = new System.Windows.Forms.Label();
			this.acceptBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.msdnTextboxValidator1 = new MSDNTextboxValidator.MSDNTextboxValidator(this.components);
			this.validationMsgDisplayLbl = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// nameLbl
			// 
			this.nameLbl.Location = new System.Drawing.Point(16, 15);
			this.nameLbl.Name = "nameLbl";
			this.nameLbl.Size = new System.Drawing.Size(100, 23);
			this.nameLbl.TabIndex = 0;
			this.nameLbl.Text = "Full Name:";
			// 
			// nameTxBx
			// 
			this.nameTxBx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.msdnTextboxValidator1.SetCustomValidationEnabled(this.nameTxBx, true);
			this.msdnTextboxValidator1.SetDataType(this.nameTxBx, MSDNTextboxValidator.DataTypeConstants.String);
			this.msdnTextboxValidator1.SetDisplayName(this.nameTxBx, "Name");
			this.nameTxBx.Location = new System.Drawing.Point(120, 16);
			this.msdnTextboxValidator1.SetMaxValue(this.nameTxBx, "");
			this.msdnTextboxValidator1.SetMinValue(this.nameTxBx, "");
			this.nameTxBx.Name = "nameTxBx";
			this.msdnTextboxValidator1.SetRegularExpression(this.nameTxBx, "\\b[a-zA-Z]+\\b\\s+\\b[a-zA-Z]+\\b.*");
			this.msdnTextboxValidator1.SetRequired(this.nameTxBx, true);
			this.nameTxBx.Size = new System.Drawing.Size(349, 20);
			this.nameTxBx.TabIndex = 1;
			// 
			// emailTxBx
			// 
			this.emailTxBx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.msdnTextboxValidator1.SetCustomValidationEnabled(this.emailTxBx, true);
			this.msdnTextboxValidator1.SetDataType(this.emailTxBx, MSDNTextboxValidator.DataTypeConstants.String);
			this.msdnTextboxValidator1.SetDisplayName(this.emailTxBx, "Email");
			this.emailTxBx.Location = new System.Drawing.Point(120, 40);
			this.msdnTextboxValidator1.SetMaxValue(this.emailTxBx, "");
			this.msdnTextboxValidator1.SetMinValue(this.emailTxBx, "");
			this.emailTxBx.Name = "emailTxBx";
			this.msdnTextboxValidator1.SetRegularExpression(this.emailTxBx, "([a-zA-Z0-9_\\-\\.]+)@((\\[[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\.)|(([a-zA-Z0-9\\-]+" +
				"\\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})");
			this.msdnTextboxValidator1.SetRequired(this.emailTxBx, true);
			this.emailTxBx.Size = new System.Drawing.Size(349, 20);
			this.emailTxBx.TabIndex = 3;
			// 
			// emailLbl
			// 
			this.emailLbl.Location = new System.Drawing.Point(16, 40);
			this.emailLbl.Name = "emailLbl";
			this.emailLbl.Size = new System.Drawing.Size(100, 23);
			this.emailLbl.TabIndex = 2;
			this.emailLbl.Text = "Email:";
			// 
			// companyTxBx
			// 
			this.companyTxBx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.msdnTextboxValidator1.SetCustomValidationEnabled(this.companyTxBx, true);
			this.msdnTextboxValidator1.SetDataType(this.companyTxBx, MSDNTextboxValidator.DataTypeConstants.String);
			this.msdnTextboxValidator1.SetDisplayName(this.companyTxBx, "Organisation");
			this.companyTxBx.Location = new System.Drawing.Point(120, 64);
			this.msdnTextboxValidator1.SetMaxValue(this.companyTxBx, "");
			this.msdnTextboxValidator1.SetMinValue(this.companyTxBx, "");
			this.companyTxBx.Name = "companyTxBx";
			this.msdnTextboxValidator1.SetRegularExpression(this.companyTxBx, "");
			this.msdnTextboxValidator1.SetRequired(this.companyTxBx, true);
			this.companyTxBx.Size = new System.Drawing.Size(349, 20);
			this.companyTxBx.TabIndex = 5;
			// 
			// companyLbl
			// 
			this.companyLbl.Location = new System.Drawing.Point(16, 64);
			this.companyLbl.Name = "companyLbl";
			this.companyLbl.Size = new System.Drawing.Size(100, 23);
			this.companyLbl.TabIndex = 4;
			this.companyLbl.Text = "Organisation:";
			// 
			// serialNumTxBx
			// 
			this.serialNumTxBx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.msdnTextboxValidator1.SetCustomValidationEnabled(this.serialNumTxBx, true);
			this.msdnTextboxValidator1.SetDataType(this.serialNumTxBx, MSDNTextboxValidator.DataTypeConstants.String);
			this.msdnTextboxValidator1.SetDisplayName(this.serialNumTxBx, "Serial number");
			this.serialNumTxBx.Location = new System.Drawing.Point(120, 88);
			this.msdnTextboxValidator1.SetMaxValue(this.serialNumTxBx, "");
			this.msdnTextboxValidator1.SetMinValue(this.serialNumTxBx, "");
			this.serialNumTxBx.Name = "serialNumTxBx";
			this.msdnTextboxValidator1.SetRegularExpression(this.serialNumTxBx, "\\d{5}(?:[-\\s]?\\d{4}){3}");
			this.msdnTextboxValidator1.SetRequired(this.serialNumTxBx, true);
			this.serialNumTxBx.Size = new System.Drawing.Size(349, 20);
			this.serialNumTxBx.TabIndex = 7;
			// 
			// serialNumLbl
			// 
			this.serialNumLbl.Location = new System.Drawing.Point(16, 88);
			this.serialNumLbl.Name = "serialNumLbl";
			this.serialNumLbl.Size = new System.Drawing.Size(100, 23);
			this.serialNumLbl.TabIndex = 6;
			this.serialNumLbl.Text = "Serial Number:";
			// 
			// acceptBtn
			// 
			this.acceptBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.acceptBtn.Location = new System.Drawing.Point(325, 120);
			this.acceptBtn.Name = "acceptBtn";
			this.acceptBtn.Size = new System.Drawing.Size(75, 23);
			this.acceptBtn.TabIndex = 8;
			this.acceptBtn.Text = "Continue";
			this.acceptBtn.Click += new System.EventHandler(this.acceptBtn_Click);
			// 
			// cancelBtn
			// 
			this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(406, 120);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(75, 23);
			this.cancelBtn.TabIndex = 9;
			this.cancelBtn.Text = "Cancel";
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// msdnTextboxValidator1
			// 
			this.msdnTextboxValidator1.DisplayControl = this.validationMsgDisplayLbl;
			this.msdnTextboxValidator1.ErrorProvider = this.errorProvider1;
			this.msdnTextboxValidator1.InvalidBackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(192)), ((System.Byte)(192)));
			this.msdnTextboxValidator1.TooltipProvider = this.toolTip1;
			// 
			// validationMsgDisplayLbl
			// 
			this.validationMsgDisplayLbl.Location = new System.Drawing.Point(8, 111);
			this.validationMsgDisplayLbl.Name = "validationMsgDisplayLbl";
			this.validationMsgDisplayLbl.Size = new System.Drawing.Size(316, 32);
			this.validationMsgDisplayLbl.TabIndex = 10;
			// 
			// RegistrationForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelBtn;
			this.ClientSize = new System.Drawing.Size(493, 150);
			this.Controls.Add(this.validationMsgDisplayLbl);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.acceptBtn);
			this.Controls.Add(this.serialNumTxBx);
			this.Controls.Add(this.companyTxBx);
			this.Controls.Add(this.emailTxBx);
			this.Controls.Add(this.nameTxBx);
			this.Controls.Add(this.serialNumLbl);
			this.Controls.Add(this.companyLbl);
			this.Controls.Add(this.emailLbl);
			this.Controls.Add(this.nameLbl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RegistrationForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Registration Details";
			this.TopMost = true;
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
