/*
 * Preferences dialog that shows the application configuration and the scenario style configuration
 * in two property grids, and lets the user save them or edit the stylesheet in an external
 * program. SetAppManager must be called before the form is shown, because it binds both grids and
 * the Load handler reads the scenario stylesheet through the same manager. Saving writes the
 * configuration keys, marks the manager dirty, and writes the stylesheet to the working directory
 * before copying it over the scenario copy. The link starts an external editor on the scenario
 * stylesheet and waits in a modal dialog while it runs. When that dialog closes, it reloads the
 * stylesheet and raises the style events.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Utils;

namespace GalveZa.Application.Gui.Forms
{
    /// <summary>
    /// Summary description for Preferences.
    /// </summary>
    public class Preferences : System.Windows.Forms.Form, IRequireAppMan
    {
        private const string NoEditorSpecifiedMessage = "There was no external CSS editor specified.";
        private const string EditorNotFoundMessage = "The specified external CSS editor could not be found.";
        private const string CouldNotOpenEditorProcessMessage = "The external editor could not be started.";
        private const string ErrorOpeningEditor = "Error opening external editor";
        private const string NullEditorProcessMessage = "The external editor could not be started, if there is already a running instance of the editor please close it and try again.";
        private const string WaitDialogTitle = "Waiting for external editor: ";
        /// <summary>
        /// Static readonly rather than const because it joins Environment.NewLine, which is not a
        /// compile-time constant; the quoted scenario directory path is appended when the wait
        /// dialog is built.
        /// </summary>
        private static readonly string WaitDialogMessage = "An external editor has been started, to continue, save your changes in the external editor and close it." + Environment.NewLine +
                    Environment.NewLine + "If you have relatively referenced media in your edited changes, you can include them in the scenario by copying them to an appropriate sub-directory here:";

        #region Instance Variables
		
        private ApplicationManager appManager;
        private Hashtable modifiedSettings = new Hashtable();
		
        #endregion

        #region Winforms Controls Designer Generated Code
		
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.Button saveSettingsBtn;
        private System.Windows.Forms.GroupBox applicationSettingsGroupBox;
        private System.Windows.Forms.GroupBox scenarioSettingsGroupBox;
        private PropertyGrid scenarioPropertyGrid;
        private PropertyGrid applicationPropertyGrid;
        private LinkLabel extStyleEditorLnk;
		
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion
		
        public Preferences()
        {
            //Required for Windows Form Designer support
            InitializeComponent();
        }

        public void SetAppManager(ApplicationManager appMan)
        {
            appManager = appMan;

            // A PropertyGrid edits its SelectedObject in place, so changes land on these
            // configuration objects at once; the save button is what persists them.
            applicationPropertyGrid.SelectedObject = appManager.Configuration;
            scenarioPropertyGrid.SelectedObject = appMan.StyleConfiguration;
        }

        private void saveSettingsBtn_Click(object sender, System.EventArgs e)
        {
            // The button's DialogResult is OK, so a modally shown dialog closes after this handler
            // returns.
            appManager.Configuration.WriteKeysToConfig();
            appManager.Dirty = true;
		
            // The stylesheet is written into the working directory first and then copied, with
            // overwrite, into the scenario directory; WorkingDirectory is joined by plain
            // concatenation, so no separator is added before the file name.
            appManager.StyleConfiguration.SaveConfigToStyleSheet(ApplicationManager.WorkingDirectory + @"scenario.css");
            File.Copy(ApplicationManager.WorkingDirectory + @"scenario.css", Path.Combine(ApplicationManager.ScenarioDirectory, @"scenario.css"), true);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if( disposing )
            {
                if (components != null) 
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
            this.saveSettingsBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.scenarioPropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.applicationPropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.applicationSettingsGroupBox = new System.Windows.Forms.GroupBox();
            this.scenarioSettingsGroupBox = new System.Windows.Forms.GroupBox();
            this.extStyleEditorLnk = new System.Windows.Forms.LinkLabel();
            this.applicationSettingsGroupBox.SuspendLayout();
            this.scenarioSettingsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // saveSettingsBtn
            // 
            this.saveSettingsBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.saveSettingsBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.saveSettingsBtn.Location = new System.Drawing.Point(248, 540);
            this.saveSettingsBtn.Name = "saveSettingsBtn";
            this.saveSettingsBtn.Size = new System.Drawing.Size(104, 23);
            this.saveSettingsBtn.TabIndex = 0;
            this.saveSettingsBtn.Text = "Save Settings";
            this.saveSettingsBtn.Click += new System.EventHandler(this.saveSettingsBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(360, 540);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(120, 23);
            this.cancelBtn.TabIndex = 1;
            this.cancelBtn.Text = "Close Preferences";
            // 
            // scenarioPropertyGrid
            // 
            this.scenarioPropertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.scenarioPropertyGrid.Location = new System.Drawing.Point(8, 16);
            this.scenarioPropertyGrid.Name = "scenarioPropertyGrid";
            this.scenarioPropertyGrid.Size = new System.Drawing.Size(456, 158);
            this.scenarioPropertyGrid.TabIndex = 0;
            this.scenarioPropertyGrid.ToolbarVisible = false;
            // 
            // applicationPropertyGrid
            // 
            this.applicationPropertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.applicationPropertyGrid.Location = new System.Drawing.Point(8, 16);
            this.applicationPropertyGrid.Name = "applicationPropertyGrid";
            this.applicationPropertyGrid.Size = new System.Drawing.Size(456, 300);
            this.applicationPropertyGrid.TabIndex = 1;
            this.applicationPropertyGrid.ToolbarVisible = false;
            // 
            // applicationSettingsGroupBox
            // 
            this.applicationSettingsGroupBox.Controls.Add(this.applicationPropertyGrid);
            this.applicationSettingsGroupBox.Location = new System.Drawing.Point(8, 8);
            this.applicationSettingsGroupBox.Name = "applicationSettingsGroupBox";
            this.applicationSettingsGroupBox.Size = new System.Drawing.Size(472, 324);
            this.applicationSettingsGroupBox.TabIndex = 2;
            this.applicationSettingsGroupBox.TabStop = false;
            this.applicationSettingsGroupBox.Text = "Application Settings";
            // 
            // scenarioSettingsGroupBox
            // 
            this.scenarioSettingsGroupBox.Controls.Add(this.extStyleEditorLnk);
            this.scenarioSettingsGroupBox.Controls.Add(this.scenarioPropertyGrid);
            this.scenarioSettingsGroupBox.Location = new System.Drawing.Point(8, 332);
            this.scenarioSettingsGroupBox.Name = "scenarioSettingsGroupBox";
            this.scenarioSettingsGroupBox.Size = new System.Drawing.Size(472, 202);
            this.scenarioSettingsGroupBox.TabIndex = 3;
            this.scenarioSettingsGroupBox.TabStop = false;
            this.scenarioSettingsGroupBox.Text = "Scenario Style Settings";
            // 
            // extStyleEditorLnk
            // 
            this.extStyleEditorLnk.AutoSize = true;
            this.extStyleEditorLnk.Location = new System.Drawing.Point(6, 177);
            this.extStyleEditorLnk.Name = "extStyleEditorLnk";
            this.extStyleEditorLnk.Size = new System.Drawing.Size(136, 13);
            this.extStyleEditorLnk.TabIndex = 4;
            this.extStyleEditorLnk.TabStop = true;
            this.extStyleEditorLnk.Text = "Launch external style editor";
            this.extStyleEditorLnk.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.extStyleEditorLnk_LinkClicked);
            // 
            // Preferences
            // 
            this.AcceptButton = this.saveSettingsBtn;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(488, 570);
            this.Controls.Add(this.scenarioSettingsGroupBox);
            this.Controls.Add(this.applicationSettingsGroupBox);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.saveSettingsBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Preferences";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Preferences";
            this.Load += new System.EventHandler(this.Preferences_Load);
            this.applicationSettingsGroupBox.ResumeLayout(false);
            this.scenarioSettingsGroupBox.ResumeLayout(false);
            this.scenarioSettingsGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private void Preferences_Load(object sender, EventArgs e)
        {
            // Reloads the style configuration from the scenario directory's stylesheet each time
            // the form loads, so the grid matches the file; appManager must already be set by
            // SetAppManager here.
            appManager.StyleConfiguration.LoadConfigFromStyleSheet(System.IO.Path.Combine(ApplicationManager.ScenarioDirectory, @"scenario.css"));
        }

        private void extStyleEditorLnk_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string workingCSS = Path.Combine(ApplicationManager.ScenarioDirectory, @"scenario.css");

            //make sure we have an editor to use
            if (string.IsNullOrEmpty(appManager.Configuration.ExternalCSSEditorExePath))
            {
                MessageBox.Show(this, NoEditorSpecifiedMessage, ErrorOpeningEditor);
                return;
            }

            // Runs before the editor starts, so the style configuration is written out before the
            // external program opens the file.
            appManager.StyleConfiguration.SaveConfigStyleSheetToWorking();

            using (Process editorProcess = new Process())
            {
                ProcessStartInfo psi = new ProcessStartInfo();
                psi.FileName = appManager.Configuration.ExternalCSSEditorExePath;
                // The path is wrapped in quotes so a directory containing spaces reaches the
                // editor as a single argument.
                psi.Arguments = "\"" + workingCSS + "\"";
                editorProcess.StartInfo = psi;

                try
                {
                    // Process.Start throws InvalidOperationException when no file name is set and
                    // Win32Exception when the executable cannot be found or run; each catch below
                    // reports, logs and returns without waiting or reloading.
                    editorProcess.Start();
                }
                catch (InvalidOperationException dfie)
                {
                    MessageBox.Show(this, EditorNotFoundMessage, ErrorOpeningEditor);
                    ErrorLogger.SharedLogError(EditorNotFoundMessage, dfie);
                    return;
                }
                catch (System.ComponentModel.Win32Exception w32e)
                {
                    MessageBox.Show(this, CouldNotOpenEditorProcessMessage, ErrorOpeningEditor);
                    ErrorLogger.SharedLogError(CouldNotOpenEditorProcessMessage, w32e);
                    return;
                }

                // at this point the editor is starting hopefully, so lets check for a null process and then
                // block user interaction until they are done
                if (null == editorProcess)
                {
                    MessageBox.Show(this, NullEditorProcessMessage, ErrorOpeningEditor);
                    return;
                }

                string startedProcName = string.Empty;
                try
                {
                    // ProcessName can throw once the process has exited or its information is
                    // unavailable; the failure is only logged, and the title then ends with an
                    // empty name.
                    startedProcName = editorProcess.ProcessName;
                }
                catch (SystemException sye)
                {
                    ErrorLogger.SharedLogError("External editor process information could not be accessed.", sye);
                }

                WaitForProcessDialog waitProcDlg = new WaitForProcessDialog();
                waitProcDlg.Title = WaitDialogTitle + startedProcName;
                waitProcDlg.Message = WaitDialogMessage + "\"" + ApplicationManager.ScenarioDirectory + "\"";
                waitProcDlg.ProcessToMonitor = editorProcess;
                // ShowDialog blocks this handler until the wait dialog closes, keeping the user
                // out of the preferences while the editor is open.
                waitProcDlg.ShowDialog(this);
            }

            // The process has been disposed by now; the edited stylesheet is reloaded before the
            // two events fire, so listeners see the new values.
            appManager.StyleConfiguration.LoadConfigFromStyleSheet(workingCSS);

            //fire the style changed events...
            appManager.StyleConfiguration.FireStyleChangedEvent();
            appManager.StyleConfiguration.FireStyleRelinkNeededEvent();
        }
    }
}
