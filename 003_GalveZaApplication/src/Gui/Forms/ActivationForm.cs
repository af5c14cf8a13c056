/*
 * Runs product activation as a dialog. On load it shows the registration code read from
 * RegistrationFile in a short automatic-activation view, where the user can either send that code
 * to a web service or switch to a taller manual view and paste a code received separately. Both
 * paths check the code with RegistrationUtils.ValidateActivationCode against the registration
 * file, and actvTxtBx_TextChanged writes a valid code to ActivationFile. Success enables Finish
 * (dialog result OK) and disables Trial and registration editing. RegistrationFile, ActivationFile
 * and the application manager should be set before the form is shown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;

namespace GalveZa.Application.Gui.Forms
{
	using ZenneNexPCommon.Application.Context;
	using ZenneNexPCommon.Application.Utils;
	
	using Application = System.Windows.Forms.Application;
	using GalveZa.Application.Utils;

	/// <summary>
	/// Summary description for ActivationForm.
	/// </summary>
	public class ActivationForm : System.Windows.Forms.Form, IRequireAppMan
	{
		#region IRequireAppMan Members

		/// <summary>
		/// Stores the manager that edtRegDetsBtn_Click passes to the registration dialog and to the
		/// error message box.
		/// </summary>
		public void SetAppManager( ApplicationManager appMan )
		{
			appManager = appMan;
		}

		#endregion


		#region Properties

		public FileInfo RegistrationFile 
		{
			get { return _registrationFile; }
			set { _registrationFile = value; }
		}

		public FileInfo ActivationFile
		{
			get { return _activationFile; }
			set { _activationFile = value; }
		}

		#endregion


		#region Private member fields

		System.Windows.Forms.TextBox regoTxtBx;
		System.Windows.Forms.TextBox actvTxtBx;
		System.Windows.Forms.Button copyRegoBtn;
		System.Windows.Forms.Label step1Lbl;
		System.Windows.Forms.Label step1Txt;
		System.Windows.Forms.Button pasteActvBtn;
		System.Windows.Forms.Label step5Txt;
		System.Windows.Forms.Label step2Lbl;
		System.Windows.Forms.Label introTxt;
		System.Windows.Forms.Label step5Lbl;
		System.Windows.Forms.Label step2Txt;
		System.Windows.Forms.Label step3Lbl;
		System.Windows.Forms.Label step3Txt;
		System.Windows.Forms.Label step4Txt;
		System.Windows.Forms.Label label2;
		System.Windows.Forms.Button finishBtn;
		System.Windows.Forms.Button cancelBtn;
		System.Windows.Forms.GroupBox actvCodeGrpBx;
		System.Windows.Forms.GroupBox regCodeGrpBx;
		System.Windows.Forms.Button autoActvBtn;
		System.Windows.Forms.Panel manualActvPnl;
		System.Windows.Forms.Label manualActvTitleLbl;
		System.Windows.Forms.Panel autoActvPnl;
		System.Windows.Forms.Label choiceTxtLbl;
		System.Windows.Forms.Button manualActvBtn;
		System.Windows.Forms.Label label3;
		System.Windows.Forms.Label autoActvResultLbl;
		System.Windows.Forms.Button edtRegDetsBtn;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private ApplicationManager appManager;

		/// <summary>
		/// Form heights in pixels: 228 shows only the automatic panel at the top, while 544 fits
		/// the 472-pixel manual panel plus the buttons below it at 485.
		/// </summary>
		private const int AutoActivateFormHeight = 228;
		private const int ManualActivateFormHeight = 544;

		private FileInfo _registrationFile = null;
		private FileInfo _activationFile = null;

		#endregion


		#region Constructors, destructors and initializers

		/// <summary>
		/// Replaces any existing activation file with the current text of the activation box, and
		/// throws if no path has been set.
		/// </summary>
		private void copyActivationCodeToFile()
		{
			if ( null == ActivationFile ) throw new ApplicationException( "Activation file path not specified." );

			if( ActivationFile.Exists ) ActivationFile.Delete();

			using( StreamWriter sw = ActivationFile.CreateText() )
			{
				sw.Write( actvTxtBx.Text );
			}
		}

		public ActivationForm()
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
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion


		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivationForm));
            this.regoTxtBx = new System.Windows.Forms.TextBox();
            this.step1Lbl = new System.Windows.Forms.Label();
            this.step1Txt = new System.Windows.Forms.Label();
            this.actvTxtBx = new System.Windows.Forms.TextBox();
            this.copyRegoBtn = new System.Windows.Forms.Button();
            this.pasteActvBtn = new System.Windows.Forms.Button();
            this.step5Txt = new System.Windows.Forms.Label();
            this.step2Lbl = new System.Windows.Forms.Label();
            this.introTxt = new System.Windows.Forms.Label();
            this.step5Lbl = new System.Windows.Forms.Label();
            this.step2Txt = new System.Windows.Forms.Label();
            this.step3Lbl = new System.Windows.Forms.Label();
            this.step3Txt = new System.Windows.Forms.Label();
            this.step4Txt = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.finishBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.actvCodeGrpBx = new System.Windows.Forms.GroupBox();
            this.regCodeGrpBx = new System.Windows.Forms.GroupBox();
            this.autoActvBtn = new System.Windows.Forms.Button();
            this.manualActvPnl = new System.Windows.Forms.Panel();
            this.manualActvTitleLbl = new System.Windows.Forms.Label();
            this.autoActvPnl = new System.Windows.Forms.Panel();
            this.autoActvResultLbl = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.choiceTxtLbl = new System.Windows.Forms.Label();
            this.manualActvBtn = new System.Windows.Forms.Button();
            this.edtRegDetsBtn = new System.Windows.Forms.Button();
            this.actvCodeGrpBx.SuspendLayout();
            this.regCodeGrpBx.SuspendLayout();
            this.manualActvPnl.SuspendLayout();
            this.autoActvPnl.SuspendLayout();
            this.SuspendLayout();
            // 
            // regoTxtBx
            // 
            this.regoTxtBx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.regoTxtBx.Location = new System.Drawing.Point(3, 16);
            this.regoTxtBx.Multiline = true;
            this.regoTxtBx.Name = "regoTxtBx";
            this.regoTxtBx.ReadOnly = true;
            this.regoTxtBx.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.regoTxtBx.Size = new System.Drawing.Size(346, 63);
            this.regoTxtBx.TabIndex = 0;
            // 
            // step1Lbl
            // 
            this.step1Lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.step1Lbl.Location = new System.Drawing.Point(13, 141);
            this.step1Lbl.Name = "step1Lbl";
            this.step1Lbl.Size = new System.Drawing.Size(48, 16);
            this.step1Lbl.TabIndex = 2;
            this.step1Lbl.Text = "Step 1:";
            // 
            // step1Txt
            // 
            this.step1Txt.Location = new System.Drawing.Point(69, 141);
            this.step1Txt.Name = "step1Txt";
            this.step1Txt.Size = new System.Drawing.Size(296, 42);
            this.step1Txt.TabIndex = 4;
            this.step1Txt.Text = "Click this button to copy your Registration Code to the clipboard.";
            // 
            // actvTxtBx
            // 
            this.actvTxtBx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.actvTxtBx.Location = new System.Drawing.Point(3, 16);
            this.actvTxtBx.Multiline = true;
            this.actvTxtBx.Name = "actvTxtBx";
            this.actvTxtBx.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.actvTxtBx.Size = new System.Drawing.Size(350, 131);
            this.actvTxtBx.TabIndex = 3;
            this.actvTxtBx.TextChanged += new System.EventHandler(this.actvTxtBx_TextChanged);
            // 
            // copyRegoBtn
            // 
            this.copyRegoBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.copyRegoBtn.Location = new System.Drawing.Point(188, 160);
            this.copyRegoBtn.Name = "copyRegoBtn";
            this.copyRegoBtn.Size = new System.Drawing.Size(169, 23);
            this.copyRegoBtn.TabIndex = 2;
            this.copyRegoBtn.Text = "Copy Registration Code";
            this.copyRegoBtn.Click += new System.EventHandler(this.copyRegoBtn_Click);
            // 
            // pasteActvBtn
            // 
            this.pasteActvBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pasteActvBtn.Location = new System.Drawing.Point(188, 296);
            this.pasteActvBtn.Name = "pasteActvBtn";
            this.pasteActvBtn.Size = new System.Drawing.Size(169, 23);
            this.pasteActvBtn.TabIndex = 1;
            this.pasteActvBtn.Text = "Paste Activation Code";
            this.pasteActvBtn.Click += new System.EventHandler(this.pasteActvBtn_Click);
            // 
            // step5Txt
            // 
            this.step5Txt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.step5Txt.Location = new System.Drawing.Point(69, 278);
            this.step5Txt.Name = "step5Txt";
            this.step5Txt.Size = new System.Drawing.Size(266, 32);
            this.step5Txt.TabIndex = 6;
            this.step5Txt.Text = "Click this button to paste your Activation Code into the Activation Text Box.";
            // 
            // step2Lbl
            // 
            this.step2Lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.step2Lbl.Location = new System.Drawing.Point(13, 189);
            this.step2Lbl.Name = "step2Lbl";
            this.step2Lbl.Size = new System.Drawing.Size(48, 16);
            this.step2Lbl.TabIndex = 5;
            this.step2Lbl.Text = "Step 2:";
            // 
            // introTxt
            // 
            this.introTxt.Location = new System.Drawing.Point(5, 25);
            this.introTxt.Name = "introTxt";
            this.introTxt.Size = new System.Drawing.Size(355, 20);
            this.introTxt.TabIndex = 7;
            this.introTxt.Text = "To activate your product you need to perform the following steps.";
            this.introTxt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // step5Lbl
            // 
            this.step5Lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.step5Lbl.Location = new System.Drawing.Point(13, 278);
            this.step5Lbl.Name = "step5Lbl";
            this.step5Lbl.Size = new System.Drawing.Size(48, 16);
            this.step5Lbl.TabIndex = 5;
            this.step5Lbl.Text = "Step 5:";
            // 
            // step2Txt
            // 
            this.step2Txt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.step2Txt.Location = new System.Drawing.Point(69, 189);
            this.step2Txt.Name = "step2Txt";
            this.step2Txt.Size = new System.Drawing.Size(285, 51);
            this.step2Txt.TabIndex = 8;
            this.step2Txt.Text = "Send a plain text e-mail to activation@northwind-learning.example with the registration c" +
                "ode pasted into the body of the e-mail.";
            // 
            // step3Lbl
            // 
            this.step3Lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.step3Lbl.Location = new System.Drawing.Point(13, 229);
            this.step3Lbl.Name = "step3Lbl";
            this.step3Lbl.Size = new System.Drawing.Size(48, 16);
            this.step3Lbl.TabIndex = 5;
            this.step3Lbl.Text = "Step 3:";
            // 
            // step3Txt
            // 
            this.step3Txt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.step3Txt.Location = new System.Drawing.Point(69, 230);
            this.step3Txt.Name = "step3Txt";
            this.step3Txt.Size = new System.Drawing.Size(285, 32);
            this.step3Txt.TabIndex = 8;
            this.step3Txt.Text = "You will receive your activation code via e-mail, usually within one to two busin" +
                "ess days.";
            // 
            // step4Txt
            // 
            this.step4Txt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.step4Txt.Location = new System.Drawing.Point(69, 260);
            this.step4Txt.Name = "step4Txt";
            this.step4Txt.Size = new System.Drawing.Size(282, 32);
            this.step4Txt.TabIndex = 8;
            this.step4Txt.Text = "Copy the activation code from the e-mail.";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(13, 260);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 16);
            this.label2.TabIndex = 5;
            this.label2.Text = "Step 4:";
            // 
            // finishBtn
            // 
            this.finishBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.finishBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.finishBtn.Enabled = false;
            this.finishBtn.Location = new System.Drawing.Point(225, 485);
            this.finishBtn.Name = "finishBtn";
            this.finishBtn.Size = new System.Drawing.Size(75, 23);
            this.finishBtn.TabIndex = 9;
            this.finishBtn.Text = "Finish";
            this.finishBtn.Click += new System.EventHandler(this.finishBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(304, 485);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 23);
            this.cancelBtn.TabIndex = 10;
            this.cancelBtn.Text = "Trial";
            // 
            // actvCodeGrpBx
            // 
            this.actvCodeGrpBx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.actvCodeGrpBx.Controls.Add(this.actvTxtBx);
            this.actvCodeGrpBx.Location = new System.Drawing.Point(4, 319);
            this.actvCodeGrpBx.Name = "actvCodeGrpBx";
            this.actvCodeGrpBx.Size = new System.Drawing.Size(356, 150);
            this.actvCodeGrpBx.TabIndex = 12;
            this.actvCodeGrpBx.TabStop = false;
            this.actvCodeGrpBx.Text = "Activation Code Text Box";
            // 
            // regCodeGrpBx
            // 
            this.regCodeGrpBx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.regCodeGrpBx.Controls.Add(this.regoTxtBx);
            this.regCodeGrpBx.Location = new System.Drawing.Point(5, 48);
            this.regCodeGrpBx.Name = "regCodeGrpBx";
            this.regCodeGrpBx.Size = new System.Drawing.Size(352, 82);
            this.regCodeGrpBx.TabIndex = 13;
            this.regCodeGrpBx.TabStop = false;
            this.regCodeGrpBx.Text = "Registration Code Text Box";
            // 
            // autoActvBtn
            // 
            this.autoActvBtn.Location = new System.Drawing.Point(8, 47);
            this.autoActvBtn.Name = "autoActvBtn";
            this.autoActvBtn.Size = new System.Drawing.Size(163, 23);
            this.autoActvBtn.TabIndex = 14;
            this.autoActvBtn.Text = "Activate automatically";
            this.autoActvBtn.UseVisualStyleBackColor = true;
            this.autoActvBtn.Click += new System.EventHandler(this.btnAutoActv_Click);
            // 
            // manualActvPnl
            // 
            this.manualActvPnl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.manualActvPnl.Controls.Add(this.step3Txt);
            this.manualActvPnl.Controls.Add(this.manualActvTitleLbl);
            this.manualActvPnl.Controls.Add(this.introTxt);
            this.manualActvPnl.Controls.Add(this.regCodeGrpBx);
            this.manualActvPnl.Controls.Add(this.actvCodeGrpBx);
            this.manualActvPnl.Controls.Add(this.pasteActvBtn);
            this.manualActvPnl.Controls.Add(this.step1Lbl);
            this.manualActvPnl.Controls.Add(this.copyRegoBtn);
            this.manualActvPnl.Controls.Add(this.step5Txt);
            this.manualActvPnl.Controls.Add(this.step2Lbl);
            this.manualActvPnl.Controls.Add(this.step5Lbl);
            this.manualActvPnl.Controls.Add(this.step2Txt);
            this.manualActvPnl.Controls.Add(this.step4Txt);
            this.manualActvPnl.Controls.Add(this.label2);
            this.manualActvPnl.Controls.Add(this.step3Lbl);
            this.manualActvPnl.Controls.Add(this.step1Txt);
            this.manualActvPnl.Location = new System.Drawing.Point(8, 7);
            this.manualActvPnl.Name = "manualActvPnl";
            this.manualActvPnl.Size = new System.Drawing.Size(368, 472);
            this.manualActvPnl.TabIndex = 15;
            this.manualActvPnl.Visible = false;
            // 
            // manualActvTitleLbl
            // 
            this.manualActvTitleLbl.AutoSize = true;
            this.manualActvTitleLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.manualActvTitleLbl.Location = new System.Drawing.Point(4, 1);
            this.manualActvTitleLbl.Name = "manualActvTitleLbl";
            this.manualActvTitleLbl.Size = new System.Drawing.Size(184, 25);
            this.manualActvTitleLbl.TabIndex = 14;
            this.manualActvTitleLbl.Text = "Manual Activation";
            // 
            // autoActvPnl
            // 
            this.autoActvPnl.Controls.Add(this.autoActvResultLbl);
            this.autoActvPnl.Controls.Add(this.label3);
            this.autoActvPnl.Controls.Add(this.choiceTxtLbl);
            this.autoActvPnl.Controls.Add(this.manualActvBtn);
            this.autoActvPnl.Controls.Add(this.autoActvBtn);
            this.autoActvPnl.Location = new System.Drawing.Point(8, 5);
            this.autoActvPnl.Name = "autoActvPnl";
            this.autoActvPnl.Size = new System.Drawing.Size(371, 159);
            this.autoActvPnl.TabIndex = 16;
            // 
            // autoActvResultLbl
            // 
            this.autoActvResultLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.autoActvResultLbl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.autoActvResultLbl.Location = new System.Drawing.Point(5, 105);
            this.autoActvResultLbl.Name = "autoActvResultLbl";
            this.autoActvResultLbl.Size = new System.Drawing.Size(363, 51);
            this.autoActvResultLbl.TabIndex = 18;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(174, 51);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(159, 13);
            this.label3.TabIndex = 17;
            this.label3.Text = "(requires an internet connection)";
            // 
            // choiceTxtLbl
            // 
            this.choiceTxtLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.choiceTxtLbl.Location = new System.Drawing.Point(6, 4);
            this.choiceTxtLbl.Name = "choiceTxtLbl";
            this.choiceTxtLbl.Size = new System.Drawing.Size(347, 39);
            this.choiceTxtLbl.TabIndex = 16;
            this.choiceTxtLbl.Text = "This software requires activation before use. Please choose an activation method. Please note that the activation process will lock your licence to this computer.\r\n";
            // 
            // manualActvBtn
            // 
            this.manualActvBtn.Location = new System.Drawing.Point(8, 73);
            this.manualActvBtn.Name = "manualActvBtn";
            this.manualActvBtn.Size = new System.Drawing.Size(163, 23);
            this.manualActvBtn.TabIndex = 15;
            this.manualActvBtn.Text = "Activate manually";
            this.manualActvBtn.UseVisualStyleBackColor = true;
            this.manualActvBtn.Click += new System.EventHandler(this.manualActvBtn_Click);
            // 
            // edtRegDetsBtn
            // 
            this.edtRegDetsBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.edtRegDetsBtn.Location = new System.Drawing.Point(8, 486);
            this.edtRegDetsBtn.Name = "edtRegDetsBtn";
            this.edtRegDetsBtn.Size = new System.Drawing.Size(145, 23);
            this.edtRegDetsBtn.TabIndex = 17;
            this.edtRegDetsBtn.Text = "Edit Registration Details";
            this.edtRegDetsBtn.Click += new System.EventHandler(this.edtRegDetsBtn_Click);
            // 
            // ActivationForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(386, 512);
            this.Controls.Add(this.edtRegDetsBtn);
            this.Controls.Add(this.autoActvPnl);
            this.Controls.Add(this.manualActvPnl);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.finishBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "ActivationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Northwind Learning Product Activation ";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.ActivationForm_Load);
            this.actvCodeGrpBx.ResumeLayout(false);
            this.actvCodeGrpBx.PerformLayout();
            this.regCodeGrpBx.ResumeLayout(false);
            this.regCodeGrpBx.PerformLayout();
            this.manualActvPnl.ResumeLayout(false);
            this.manualActvPnl.PerformLayout();
            this.autoActvPnl.ResumeLayout(false);
            this.autoActvPnl.PerformLayout();
            this.ResumeLayout(false);

		}

		#endregion


		#region UI event handlers

		private void copyRegoBtn_Click(object sender, System.EventArgs e)
		{
			// Copies the read-only registration code so the user can paste it into the e-mail
			// described in step 2.
			Clipboard.SetDataObject( regoTxtBx.Text );
		}

		private void pasteActvBtn_Click(object sender, System.EventArgs e)
		{
			IDataObject data = Clipboard.GetDataObject();

			// Only string data is taken; if the clipboard holds no text, the activation box keeps
			// its contents rather than being cleared. Setting the text raises
			// actvTxtBx_TextChanged, which validates it.
			object clipboardText = ( null == data ) ? null : data.GetData( Type.GetType( "System.String" ) );
			if( null != clipboardText ) actvTxtBx.Text = clipboardText.ToString();
		}

		private void ActivationForm_Load(object sender, System.EventArgs e)
		{
			// Starts in the short automatic view; manualActvBtn_Click enlarges the form.
			this.Height = AutoActivateFormHeight;

			// The whole content of the file is the registration code that is shown, copied and
			// sent for activation.
			using( StreamReader sr = new StreamReader( RegistrationFile.OpenRead() ) )
			{
				regoTxtBx.Text = sr.ReadToEnd();
			}
		}

		private void finishBtn_Click(object sender, System.EventArgs e)
		{
		
		}

		private void actvTxtBx_TextChanged(object sender, System.EventArgs e)
		{
			// Runs on every edit, including pastes and the text set by btnAutoActv_Click, so a
			// code is acted on as soon as it is complete. Invalid text is ignored silently and
			// Finish stays disabled.
			bool valid = RegistrationUtils.ValidateActivationCode( RegistrationFile, actvTxtBx.Text );
			
			if( valid )
			{
				try
				{
					copyActivationCodeToFile();
					finishBtn.Enabled = true;
					cancelBtn.Enabled = false;
					edtRegDetsBtn.Enabled = false;
				}
				catch
				{
					// Any write failure, including a missing ActivationFile path, surfaces as this
					// exception and leaves the buttons unchanged. On the automatic path it is
					// caught in btnAutoActv_Click and its message is shown in the result label.
					throw new ApplicationException( "Could not create activation file." );
				}
			}
		}

		private void btnAutoActv_Click(object sender, System.EventArgs e)
		{
			au.edu.uq.syleto.www.Service actvService = new GalveZa.au.edu.uq.syleto.www.Service();
			try
			{
				// Refresh paints the label now, because the blocking service call below keeps the
				// UI thread from repainting until it returns.
				autoActvResultLbl.Text = "Sending registration information...";
				autoActvResultLbl.Refresh(); 
				// Assigning the reply triggers actvTxtBx_TextChanged, which writes a valid code to
				// ActivationFile before the check below decides what is reported.
				actvTxtBx.Text = actvService.Activate( regoTxtBx.Text );

				bool valid = RegistrationUtils.ValidateActivationCode( RegistrationFile, actvTxtBx.Text );
			
				if( !valid )
				{
					throw new ApplicationException( "Received activation code was invalid." );
				}

				autoActvResultLbl.Text = "This product has been successfully activated on this computer.";
				finishBtn.Enabled = true;
				cancelBtn.Enabled = false;
				manualActvBtn.Enabled = false;
				autoActvBtn.Enabled = false;
				edtRegDetsBtn.Enabled = false;
			}
			catch( Exception ex )
			{
				// Network, service, validation and file errors all end here, leaving the buttons
				// enabled so the user can retry or switch to manual activation.
				autoActvResultLbl.Text = ex.Message;
			}
		}

		private void manualActvBtn_Click(object sender, System.EventArgs e)
		{
			// The manual panel overlaps the automatic one, so it is shown only after that panel is
			// hidden and the form has grown to fit it.
			this.Height = ManualActivateFormHeight;
			
			autoActvPnl.Visible = false;
			manualActvPnl.Visible = true;
		}

		private void edtRegDetsBtn_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The check is inside the try block so a missing path is logged and reported like
				// any read or write failure.
				if( null == RegistrationFile ) throw new ApplicationException( "Registration file path not specified." );
			
				string registrationDetails = string.Empty;
				using( RegistrationForm regForm = new RegistrationForm() )
				{
					regForm.SetAppManager( appManager );

					// Prefills the dialog from the existing file; if the file is missing, the
					// dialog opens without prior details.
					if( RegistrationFile.Exists )
					{
						using( StreamReader sr = RegistrationFile.OpenText() )
						{
							registrationDetails = sr.ReadToEnd();
						}

						regForm.AcquiredRegDetails = RegistrationUtils.MakeRegDetailsFromFile( registrationDetails );
					}

					if( DialogResult.OK == regForm.ShowDialog( this ) )
					{
						// Only on OK is the file rewritten and the displayed registration code
						// replaced, so later copies and automatic activation use the new text.
						registrationDetails = RegistrationUtils.GenerateRegistrationFile( regForm.AcquiredRegDetails );
					
						using( StreamWriter sw = new StreamWriter( RegistrationFile.Create() ) )
						{
							sw.Write( registrationDetails );
						}

						regoTxtBx.Text = registrationDetails;
					}
				}
			}
			catch( Exception ex )
			{
				ErrorLogger.SharedLogError( "Could not read or write registration details.", ex );
				MessageBoxUtils msgBox = new MessageBoxUtils( this, appManager );
				msgBox.ShowErrorBox( "There was a problem either reading or writing your registration details." );
			}
		}

		#endregion

	}
}
