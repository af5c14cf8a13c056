using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using GalveZa.Application.Utils;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Utils;
using MSDNTextboxValidator;

namespace GalveZa.Application.Gui.Forms
{
    public class ExternalHyperLinkDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// These values match the order in which the tabs are added to linkSourceTC.
        /// </summary>
        private const int FileTabIdx = 0;
        private const int WebTabIdx = 1;

        /// <summary>
        /// Set only by a successful browse; it stays null until then.
        /// </summary>
        private System.IO.FileInfo selectedFile;

        private System.Windows.Forms.TextBox addressTxtBox;
        private System.Windows.Forms.TabControl linkSourceTC;
        private System.Windows.Forms.TabPage fileTab;
        private System.Windows.Forms.TabPage internetTab;
        private System.Windows.Forms.Label filePathSelectedCaptionLbl;
        private System.Windows.Forms.Label filePathSelectedLbl;
        private System.Windows.Forms.Button browseFileBtn;
        private System.Windows.Forms.CheckBox packageChkBx;
        private System.Windows.Forms.Button fileOkBtn;
        private System.Windows.Forms.Button cancelFileBtn;
        private System.Windows.Forms.Label urlLbl;
        private System.Windows.Forms.Button internetOkBtn;
        private System.Windows.Forms.Button internetCancelBtn;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private OpenFileDialog fileBrowser;
        private MSDNTextboxValidator.MSDNTextboxValidator msdnTextboxValidator;
        private ErrorProvider errorProvider;
        private ToolTip toolTip;
        private Label validatorFeedback;
        
        /// <summary>
        /// This is the final, processed and checked hyperlink.
        /// </summary>
        public string HyperlinkRef { get { return _hyperlinkRef; } }
        /// <summary>
        /// Empty until an OK handler or SetUpHyperlink sets it. File OK with no browsed file leaves
        /// it as it was, so a prefilled link survives.
        /// </summary>
        private string _hyperlinkRef = "";

        /// <summary>
        /// Assembles this dialog with the correct values
        /// </summary>
        /// <param name="hypLink">A hyperlink previously assembled from this dialog or from a previous point of experience</param>
        public void SetUpHyperlink(string hypLink)
        {
            // A null or empty link leaves the designer defaults: the file tab is selected and
            // packaging is ticked.
            if (!string.IsNullOrEmpty(hypLink))
            {
                if (this.IsFileSystemPath(hypLink))
                {
                    packageChkBx.Checked = hypLink.IndexOf("/Media/") > -1;
                    linkSourceTC.SelectedIndex = FileTabIdx;
                    filePathSelectedLbl.Text = Path.GetFileName(hypLink);
                    // The link is kept so that OK without browsing returns it unchanged. The web
                    // branch fills only the text box, which internetOkBtn reads.
                    this._hyperlinkRef = hypLink;
                }
                else
                {
                    linkSourceTC.SelectedIndex = WebTabIdx;
                    addressTxtBox.Text = hypLink;
                }
            }
        }

        private bool IsFileSystemPath(string hypLink)
        {
            return ((hypLink.IndexOf("../Media/") != -1) || (hypLink.IndexOf("file://") != -1));
        }
		public ExternalHyperLinkDialog()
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExternalHyperLinkDialog));
            this.addressTxtBox = new System.Windows.Forms.TextBox();
            this.urlLbl = new System.Windows.Forms.Label();
            this.internetOkBtn = new System.Windows.Forms.Button();
            this.internetCancelBtn = new System.Windows.Forms.Button();
            this.linkSourceTC = new System.Windows.Forms.TabControl();
            this.fileTab = new System.Windows.Forms.TabPage();
            this.cancelFileBtn = new System.Windows.Forms.Button();
            this.fileOkBtn = new System.Windows.Forms.Button();
            this.packageChkBx = new System.Windows.Forms.CheckBox();
            this.browseFileBtn = new System.Windows.Forms.Button();
            this.filePathSelectedLbl = new System.Windows.Forms.Label();
            this.filePathSelectedCaptionLbl = new System.Windows.Forms.Label();
            this.internetTab = new System.Windows.Forms.TabPage();
            this.validatorFeedback = new System.Windows.Forms.Label();
            this.fileBrowser = new System.Windows.Forms.OpenFileDialog();
            this.msdnTextboxValidator = new MSDNTextboxValidator.MSDNTextboxValidator(this.components);
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.linkSourceTC.SuspendLayout();
            this.fileTab.SuspendLayout();
            this.internetTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // addressTxtBox
            // 
            resources.ApplyResources(this.addressTxtBox, "addressTxtBox");
            this.msdnTextboxValidator.SetCustomValidationEnabled(this.addressTxtBox, true);
            this.msdnTextboxValidator.SetDataType(this.addressTxtBox, MSDNTextboxValidator.DataTypeConstants.String);
            this.msdnTextboxValidator.SetDisplayName(this.addressTxtBox, "URL");
            this.errorProvider.SetError(this.addressTxtBox, resources.GetString("addressTxtBox.Error"));
            this.msdnTextboxValidator.SetMaxValue(this.addressTxtBox, "");
            this.msdnTextboxValidator.SetMinValue(this.addressTxtBox, "");
            this.addressTxtBox.Name = "addressTxtBox";
            this.msdnTextboxValidator.SetRegularExpression(this.addressTxtBox, "(?<Protocol>\\w+):\\/\\/(?<Domain>[\\w.]+\\/?)\\S*");
            this.msdnTextboxValidator.SetRequired(this.addressTxtBox, true);
            this.toolTip.SetToolTip(this.addressTxtBox, resources.GetString("addressTxtBox.ToolTip"));
            this.addressTxtBox.TextChanged += new System.EventHandler(this.addressTxtBox_TextChanged);
            // 
            // urlLbl
            // 
            resources.ApplyResources(this.urlLbl, "urlLbl");
            this.urlLbl.Name = "urlLbl";
            // 
            // internetOkBtn
            // 
            resources.ApplyResources(this.internetOkBtn, "internetOkBtn");
            this.internetOkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.internetOkBtn.Name = "internetOkBtn";
            this.internetOkBtn.Click += new System.EventHandler(this.internetOkBtn_Click);
            // 
            // internetCancelBtn
            // 
            resources.ApplyResources(this.internetCancelBtn, "internetCancelBtn");
            this.internetCancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.internetCancelBtn.Name = "internetCancelBtn";
            this.internetCancelBtn.Click += new System.EventHandler(this.internetCancelBtn_Click);
            // 
            // linkSourceTC
            // 
            this.linkSourceTC.Controls.Add(this.fileTab);
            this.linkSourceTC.Controls.Add(this.internetTab);
            resources.ApplyResources(this.linkSourceTC, "linkSourceTC");
            this.linkSourceTC.Name = "linkSourceTC";
            this.linkSourceTC.SelectedIndex = 0;
            // 
            // fileTab
            // 
            this.fileTab.Controls.Add(this.cancelFileBtn);
            this.fileTab.Controls.Add(this.fileOkBtn);
            this.fileTab.Controls.Add(this.packageChkBx);
            this.fileTab.Controls.Add(this.browseFileBtn);
            this.fileTab.Controls.Add(this.filePathSelectedLbl);
            this.fileTab.Controls.Add(this.filePathSelectedCaptionLbl);
            resources.ApplyResources(this.fileTab, "fileTab");
            this.fileTab.Name = "fileTab";
            // 
            // cancelFileBtn
            // 
            resources.ApplyResources(this.cancelFileBtn, "cancelFileBtn");
            this.cancelFileBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelFileBtn.Name = "cancelFileBtn";
            // 
            // fileOkBtn
            // 
            resources.ApplyResources(this.fileOkBtn, "fileOkBtn");
            this.fileOkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.fileOkBtn.Name = "fileOkBtn";
            this.fileOkBtn.Click += new System.EventHandler(this.fileOkBtn_Click);
            // 
            // packageChkBx
            // 
            this.packageChkBx.Checked = true;
            this.packageChkBx.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.packageChkBx, "packageChkBx");
            this.packageChkBx.Name = "packageChkBx";
            // 
            // browseFileBtn
            // 
            resources.ApplyResources(this.browseFileBtn, "browseFileBtn");
            this.browseFileBtn.Name = "browseFileBtn";
            this.browseFileBtn.Click += new System.EventHandler(this.browseFileBtn_Click);
            // 
            // filePathSelectedLbl
            // 
            resources.ApplyResources(this.filePathSelectedLbl, "filePathSelectedLbl");
            this.filePathSelectedLbl.Name = "filePathSelectedLbl";
            // 
            // filePathSelectedCaptionLbl
            // 
            resources.ApplyResources(this.filePathSelectedCaptionLbl, "filePathSelectedCaptionLbl");
            this.filePathSelectedCaptionLbl.Name = "filePathSelectedCaptionLbl";
            // 
            // internetTab
            // 
            this.internetTab.Controls.Add(this.validatorFeedback);
            this.internetTab.Controls.Add(this.urlLbl);
            this.internetTab.Controls.Add(this.addressTxtBox);
            this.internetTab.Controls.Add(this.internetOkBtn);
            this.internetTab.Controls.Add(this.internetCancelBtn);
            resources.ApplyResources(this.internetTab, "internetTab");
            this.internetTab.Name = "internetTab";
            // 
            // validatorFeedback
            // 
            resources.ApplyResources(this.validatorFeedback, "validatorFeedback");
            this.validatorFeedback.Name = "validatorFeedback";
            // 
            // fileBrowser
            // 
            resources.ApplyResources(this.fileBrowser, "fileBrowser");
            // 
            // msdnTextboxValidator
            // 
            this.msdnTextboxValidator.DisplayControl = this.validatorFeedback;
            this.msdnTextboxValidator.ErrorProvider = this.errorProvider;
            this.msdnTextboxValidator.InvalidBackColor = System.Drawing.Color.Empty;
            this.msdnTextboxValidator.TooltipProvider = this.toolTip;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            resources.ApplyResources(this.errorProvider, "errorProvider");
            // 
            // ExternalHyperLinkDialog
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.cancelFileBtn;
            this.Controls.Add(this.linkSourceTC);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExternalHyperLinkDialog";
            this.ShowInTaskbar = false;
            this.linkSourceTC.ResumeLayout(false);
            this.fileTab.ResumeLayout(false);
            this.fileTab.PerformLayout();
            this.internetTab.ResumeLayout(false);
            this.internetTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        private void addressTxtBox_TextChanged(object sender, EventArgs e)
        {
            // OK is enabled only when the validator reports no invalid controls on the form.
            internetOkBtn.Enabled = (msdnTextboxValidator.InvalidCount == 0);
        }

        /// <summary>
        /// The address is returned exactly as typed, with no further processing.
        /// </summary>
        private void internetOkBtn_Click(object sender, System.EventArgs e)
        {
            this._hyperlinkRef = addressTxtBox.Text;
            // this sets this forms's return value
            this.DialogResult = DialogResult.OK;
            // this will close the form
            this.Close();
        }

        private void internetCancelBtn_Click(object sender, System.EventArgs e)
        {
            // Delegates to the file tab's cancel button, whose Cancel DialogResult closes the
            // dialog.
            this.cancelFileBtn.PerformClick();
        }

        private void fileOkBtn_Click(object sender, System.EventArgs e)
        {
            // The copy overwrites any file of the same name already in Media. For example,
            // C:\x\pic.png becomes Media\pic.png and the link "../Media/pic.png".
            if (null != selectedFile && packageChkBx.Checked)
            {
                string scenarioMediaDir = Path.Combine(ApplicationManager.ScenarioDirectory, "Media");
                // if we are copying this file to the scenario
                selectedFile.CopyTo(Path.Combine(scenarioMediaDir, selectedFile.Name), true);
                this._hyperlinkRef = "../Media/" + selectedFile.Name;
            }
            else if (null != selectedFile)
            {
                this._hyperlinkRef = "file://" + selectedFile.FullName;
            }
            // this sets this forms's return value
            this.DialogResult = DialogResult.OK;
            // this will close the form
            this.Close();

        }

        /// <summary>
        /// Cancelling the browser keeps any earlier selection. The OK button then reflects whether
        /// any file is selected.
        /// </summary>
        private void browseFileBtn_Click(object sender, System.EventArgs e)
        {
            if (DialogResult.OK == this.fileBrowser.ShowDialog(this)) // select a file type
            {
                this.selectedFile = new FileInfo(this.fileBrowser.FileName);
                this.filePathSelectedLbl.Text = selectedFile.Name;
            }

            this.fileOkBtn.Enabled = (null != this.selectedFile);
        }
    }
}
