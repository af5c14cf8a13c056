/*
 * Main window of a desktop scenario application: it loads and saves scenario files and switches
 * between an editing (builder) layout and a player layout. The constructor builds the controls,
 * creates the application manager and passes it to each top-level control that needs it, then
 * starts a blank scenario. Any file named on the command line is held until Load, which runs the
 * registration check first. Mode changes all go through the BuilderMode property, whether they
 * come from the menu or from the Ctrl+Tab hot key handled in WndProc. Layout is computed by hand
 * in doLayout and redone when the scenario changes, the window sizes are edited or the content
 * area is expanded.
 */
#define DEBUG
#define PLAYER

using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Media;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;

using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Core;
using Path = System.IO.Path;
using ZenneNexPCommon.Application.Utils;

using GalveZa.Application.Core;
using GalveZa.Application.Gui;
using GalveZa.Application.Gui.ContextPanels;
using GalveZa.Application.Gui.Forms;
using GalveZa.Application.Test;
using GalveZa.Application.Context;
using GalveZa.Application.Utils;

namespace GalveZa
{
	public class GalveZaForm : System.Windows.Forms.Form, IMRUClient
	{
        #region Member Attributes

        /// <summary>
        /// Width given to every bar and the top section in doLayout, independent of the client
        /// width.
        /// </summary>
        const int FixedWidth = 880;
        const int LeftMargin = 0;
        const int TopMargin = 0;
        /// <summary>
        /// The heights below are stacked top to bottom by doLayout: pretty bar, then the
        /// map/environment section, then the current-view bar. The status bar sits at the bottom.
        /// </summary>
        const int TopPrettyBarHeight = 8;
        const int CurrentViewBarHeight = 40;
        const int StatusBarHeight = 22;

        /// <summary>
        /// Text placed before " - scenarioName" in the title bar. The constructor sets it, and Load
        /// replaces it in trial mode.
        /// </summary>
        string formTitlePrefix;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The local instance of the application manager threaded through many classes.
        /// </summary>
        private ApplicationManager appManager;

        /// <summary>
        /// The local instance of the context popup used when editing the properties of 
        /// Actions that have been dragged onto the map. 
        /// </summary>
        private ContextPopup actionContextPopup;

        /// <summary>
        /// The local instance of the context popup used when editing the properties of 
        /// Items that have been dragged onto the map. 
        /// </summary>
        private ContextPopup itemContextPopup;

        /// <summary>
        /// The local instance of the context popup used when editing the properties of 
        /// a Location that has been dragged onto the map. 
        /// </summary>
        private ContextPopup locationContextPopup;

        /// <summary>
        /// Keeps the Recent Files submenu. Loading or saving adds a path, and a failed load removes
        /// it again.
        /// </summary>
        MRUManager mruManager;

        private Preferences preferences;

        private PropertyViewerForm2 propViewerForm;

        /// <summary>
        /// While true, checkRegistration returns without showing the activation form when no
        /// activation file exists.
        /// </summary>
        bool specialeCDFVersion = true; 

        #region Menu item and control declarations

        private System.Windows.Forms.MenuItem loadScenMenuItem;
        private System.Windows.Forms.MenuItem saveScenMenuItem;
        private System.Windows.Forms.MenuItem exitProgramMenuItem;
        private System.Windows.Forms.MenuItem newScenMenuItem;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.MainMenu mainMenu;
        private System.Windows.Forms.MenuItem fileMenuItem;
        private System.Windows.Forms.MenuItem scenarioMnuItm;
        private System.Windows.Forms.MenuItem resetStateMnuItm;
        private System.Windows.Forms.MenuItem viewStateMnuItm;
        private System.Windows.Forms.MenuItem modeMnuItem;
        private System.Windows.Forms.MenuItem plyrModeMnuItm;
        private System.Windows.Forms.MenuItem bldrModeMnuItm;
        private ZenneNexPTabPanel3 pbliptabPnl;
        private ContentEditor4 contentEditor;
        private MapCreatorEnvCreatorToolSharer mapCreatorEnvCreatorToolSharer1;
        private System.Windows.Forms.MenuItem saveasMnuItm;
        private System.Windows.Forms.MenuItem helpMnuItm;
        private System.Windows.Forms.MenuItem hlpLocalDocMnuItm;
        private System.Windows.Forms.MenuItem prefMnuItm;
        private System.Windows.Forms.MenuItem aboutMnuItm;
        private ContentViewerNew contentViewer;
        private System.Windows.Forms.MenuItem settingsMenuItem;
        private System.Windows.Forms.MenuItem viewMnuItm;
        private System.Windows.Forms.MenuItem showPropPnlMnuItm;
        private System.Windows.Forms.MenuItem recentFilesMnuItm;
        private System.Windows.Forms.MenuItem menuItem1;
        private ScenarioInformationStatusBar scenarioInformationStatusBar1;
        private CurrentViewBar currentViewBar;
        private PrettyBar topPrettyBar;
        private System.Windows.Forms.MenuItem deployMnuItm;
        private StateViewer stateViewer;
        private MessageBoxUtils msgBoxHelper;
        private System.Windows.Forms.MenuItem exportSchmaMnuItm;
        private System.Windows.Forms.MenuItem updateScenMnuItm;
        private System.Windows.Forms.MenuItem windowSizeMnuItm;
        private System.Windows.Forms.MenuItem utilsMnuItm;
        private System.Windows.Forms.MenuItem takeNotesMnuItm;
        private System.Windows.Forms.MenuItem printContentMnuItm;
        private System.Windows.Forms.MenuItem scnReportingCfgMnuItm;
        private System.Windows.Forms.MenuItem hlpWebDocMnuItm;
        #endregion
        #endregion

        #region Hot key handling

        /// <summary>
        /// Win32 RegisterHotKey from user32. It returns false if the combination could not be
        /// registered, for example because it is already in use.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool RegisterHotKey(IntPtr hWnd, 
            int id,   // hot key identifier 
            int fsModifiers, 
            int vlc); 

        /// <summary>
        /// Releases a hot key registered under the same window handle and id. GalveZaForm_Closing
        /// pairs it with the constructor's RegisterHotKey.
        /// </summary>
        [DllImport("user32.dll")]	  
        public static extern bool UnregisterHotKey(IntPtr hWnd, 
            int id); 

        #endregion

        #region Layout handling

        /// <summary>
        /// Starts true to match the designer state, where bldrModeMnuItm is checked and
        /// pbliptabPnl.BuilderMode is true. The constructor's convertToPlayerOnly then sets it to
        /// false.
        /// </summary>
        bool builderMode = true;
        /// <summary>
        /// When true, saveAScenario and saveAScenarioAs do nothing, and saveCheck never asks to
        /// save. Both convert methods set it to true.
        /// </summary>
        bool savingForbidden = false;
        bool playerModeOnly = false;
        public bool BuilderMode
        {
            get { return builderMode; }
            set
            {
                // Drops any request made while an earlier switch is still running in the content
                // editor. The flag is cleared only by contentEditor_BuilderModeChangeComplete, so
                // that event must be hooked before the first switch. The constructor does this
                // just before calling convertToPlayerOnly.
                if (waitingForBuilderModeChange)
                    return;

                if (value != builderMode)
                {
                    // Layout is suspended so that resizing and showing or hiding the panels below
                    // happens in one pass.
                    this.SuspendLayout();

                    waitingForBuilderModeChange = true;

                    // The chained assignment runs right to left, so builderMode is stored first
                    // and then the same value goes to each panel. propViewerForm must already
                    // exist, so initComponents has to run before any mode change.
                    contentEditor.BuilderMode = mapCreatorEnvCreatorToolSharer1.BuilderMode = pbliptabPnl.BuilderMode = currentViewBar.BuilderMode = propViewerForm.Visible = builderMode = value;

                    showPropPnlMnuItm.Enabled = value;

                    // The viewer and the editor share one rectangle, as set in doLayout. Exactly
                    // one of them is visible: the editor in builder mode, the viewer otherwise.
                    contentViewer.Visible = !value;
                    contentViewer.Reload();

                    this.ResumeLayout();
                }
            }
        }

        /// <summary>
        /// True from the moment a mode switch is sent to the panels until the content editor
        /// reports that it has finished.
        /// </summary>
        bool waitingForBuilderModeChange = false;

        /// <summary>
        /// Per-scenario layout sizes used by doLayout. They start from shared defaults, are
        /// replaced from each scenario in ScenarioTracker_ScenarioChanged, and are edited through
        /// windowSizeMnuItm_Click.
        /// </summary>
        int desiredTabPnlWidth = ZenneNexPCommon.Constants.DefaultTabPanelWidth;
        int desiredTopSectionHeight = ZenneNexPCommon.Constants.DefaultMapWindowHeight;
        int desiredTopLeftWindowWidth = ZenneNexPCommon.Constants.DefaultMapWindowWidth;

        private void contentEditor_BuilderModeChangeComplete(object sender, EventArgs e)
        {
            // Re-opens BuilderMode to new requests once the content editor has finished its
            // switch.
            waitingForBuilderModeChange = false;
        }


        /// <summary>
        /// When true, the editor and viewer cover everything below the top pretty bar, instead of
        /// only the area to the right of the tab panel.
        /// </summary>
        bool _maximizedContent = false;
        
        public bool MaximizedContent
        {
            get
            {
                return _maximizedContent;
            }
            set
            {
                // Setting the current value again does not trigger a relayout.
                if (value != _maximizedContent)
                {
                    _maximizedContent = value;
                    doLayout();
                }
            }
        }
        /// <summary>
        /// Places every panel by hand from the constants and the desired sizes. Example with
        /// ClientSize 872x594, a top section of 248, a tab panel of 248 and a status bar of 22: the
        /// bottom section starts at 8+248+40=296 and is 594-8-248-40-22=276 high. The editor and
        /// viewer then sit at (248,296) with size 624x276. When maximized they sit at (0,8) with
        /// size 880x564.
        /// </summary>
        private void doLayout()
        {
            

            this.SuspendLayout();

            topPrettyBar.Location = new Point(0, 0);
            topPrettyBar.Width = this.ClientSize.Width;
            topPrettyBar.Height = TopPrettyBarHeight;
            topPrettyBar.Width = FixedWidth;

            mapCreatorEnvCreatorToolSharer1.Location = new Point(0, topPrettyBar.Height);
            mapCreatorEnvCreatorToolSharer1.Height = desiredTopSectionHeight;
            mapCreatorEnvCreatorToolSharer1.Width = FixedWidth;
            mapCreatorEnvCreatorToolSharer1.DesiredMapCreatorWidth = desiredTopLeftWindowWidth;

            currentViewBar.Location = new Point(0, mapCreatorEnvCreatorToolSharer1.Location.Y + mapCreatorEnvCreatorToolSharer1.Height);
            currentViewBar.Height = CurrentViewBarHeight;
            currentViewBar.Width = FixedWidth;

            // This height subtracts the status bar's current Height, while the maximized branch
            // subtracts the StatusBarHeight constant. The two agree once the status bar has been
            // set to 22 at the end of this method.
            int verticalSpaceForBotSection = this.ClientSize.Height - TopPrettyBarHeight - desiredTopSectionHeight - CurrentViewBarHeight - scenarioInformationStatusBar1.Height;
            int botSectionTopPosition = topPrettyBar.Location.Y + TopPrettyBarHeight + desiredTopSectionHeight + CurrentViewBarHeight;

            pbliptabPnl.Location = new Point(0, botSectionTopPosition);
            pbliptabPnl.Height = verticalSpaceForBotSection;
            pbliptabPnl.Width = desiredTabPnlWidth;
            int heightOfLowerPanels;
            int widthOfLowerPanels;
            int lowerPanelTop;
            int lowerPanelLeft;
            
            // Only the editor and viewer move when maximized. The tab panel, map section and view
            // bar keep their places and are covered.
            if (_maximizedContent)
            {
                heightOfLowerPanels = this.ClientSize.Height -
                    TopPrettyBarHeight -
                    StatusBarHeight;
                widthOfLowerPanels = FixedWidth;
                lowerPanelTop = topPrettyBar.Location.Y +  TopPrettyBarHeight;
                lowerPanelLeft = 0;
            }
            else
            {
                heightOfLowerPanels = verticalSpaceForBotSection;
                widthOfLowerPanels =
                    this.ClientSize.Width - pbliptabPnl.Width;
                lowerPanelTop = botSectionTopPosition;
                lowerPanelLeft = pbliptabPnl.Location.X + pbliptabPnl.Width;
            }

            // Both panels get the same location and size so that switching mode only toggles their
            // visibility and never needs a relayout.
            contentEditor.SuspendLayout();
            contentViewer.SuspendLayout();

            contentEditor.Location = new Point(lowerPanelLeft, lowerPanelTop);
            contentViewer.Location = contentEditor.Location;
            contentEditor.Size = new Size(widthOfLowerPanels, heightOfLowerPanels);
            contentViewer.Size = contentEditor.Size;

            contentEditor.ResumeLayout(true);
            try
            {
                contentViewer.ResumeLayout(true);
            }
            catch{}


            scenarioInformationStatusBar1.Width = FixedWidth;
            scenarioInformationStatusBar1.Height = StatusBarHeight;

            this.ResumeLayout(true);
        }

        #endregion
        #region IMRUC layout handling
        /// <summary>
        /// A command-line file that passed the constructor's existence and extension checks.
        /// GalveZaForm_Load loads it and then clears this field.
        /// </summary>
        private FileInfo loadLater = null;

        #endregion IMRUC interface handling


		/// <summary>
		/// Starts without a command-line file. The empty string makes the other constructor skip
		/// the file check.
		/// </summary>
		public GalveZaForm() : this(string.Empty)
		{
        }
		public GalveZaForm(string filename)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // The application manager is created before initComponents, because every popup, the
            // MRU list and the message helper built there take it.
            appManager = new PlayerAppManager();

            if (null == appManager)
            {
                System.Windows.Forms.Application.Exit();
            }

            // Builds the context popups, MRU manager, message helper, preferences, property viewer
            // and state viewer. All of these are needed before the first mode change in
            // convertToPlayerOnly.
            initComponents();

            formTitlePrefix = "SBL Interactive (Free Edition) v2.0.0";
            
            topPrettyBar.BarImageResourceName = "interface_pretty_bar.png";
            topPrettyBar.BarImageResourcePath = "GalveZa.Application.EmbeddedResources.Media.";

            // Scenario switches, report delivery results, scenario end and style changes are
            // routed back to this form's handlers.
            appManager.ScenarioTracker.ScenarioChanged += new ScenarioTracker.ScenarioObjectChangeEventHandler(ScenarioTracker_ScenarioChanged);
            appManager.ReportKeeper.UserReportDeliveryAttempt += new ReportKeeper.UserReportDeliveryAttemptEventHandler(ReportKeeper_UserReportDeliveryAttempt);
            appManager.ScenarioTracker.ScenarioEnded += new EventHandler(ScenarioTracker_ScenarioEnded);

			appManager.StyleConfiguration.StyleChanged += new EventHandler(StyleConfiguration_StyleChanged);

            // Only direct children of the form are checked here. Controls nested inside them must
            // get the manager some other way.
            foreach (Control c in this.Controls)
            {
                if(c is IRequireAppMan)
                {
                    ((IRequireAppMan)c).SetAppManager(appManager);
                }
            }

            // As an owned form, the property viewer stays above this window and is minimized and
            // closed together with it.
            AddOwnedForm(propViewerForm);
            // Starts a blank scenario, so that a current scenario exists before any command-line
            // file is loaded in Load.
            appManager.LoadNewScenario();

            

            if (filename != string.Empty)
            {
                FileInfo fi = null;

                // A malformed path makes FileInfo throw. The error is shown and fi stays null, so
                // nothing is deferred.
                try
                {
                    fi = new FileInfo(filename);
                }
                catch (SystemException se)
                {
                    ErrorLogger.SharedLogError("Exception processing file path from commandline.", se);
                    MessageBoxUtils msgBoxHelper = new MessageBoxUtils(this, appManager);
                    msgBoxHelper.ShowErrorBox("There was a problem loading the scenario file.");
                }

            // The extension test ignores case, so "A.SBLIB" qualifies. A missing file or another
            // extension is silently ignored. Loading waits until Load, after checkRegistration has
            // set TrialMode, which loadScenario reads.
            if (fi != null && fi.Exists && (fi.Extension.ToLower() == ".scenario" || fi.Extension.ToLower() == ".pblib" || fi.Extension.ToLower() == ".sblib" || fi.Extension.ToLower() == ".pblip" || fi.Extension.ToLower() == ".sblip"))
                    loadLater = fi;
            }

            // Must be hooked before convertToPlayerOnly sets BuilderMode. Otherwise the waiting
            // flag would never clear, and every later mode change would be dropped.
            contentEditor.BuilderModeChangeComplete += new EventHandler(contentEditor_BuilderModeChangeComplete);
            // Compiled in because PLAYER is defined at the top of the file. It hides the builder
            // menus and switches to player mode.
            convertToPlayerOnly();
            // Hidden here and then shown again by showDebugControls, which is compiled in because
            // DEBUG is defined.
            viewStateMnuItm.Visible = false;
            showDebugControls();

            updateScenMnuItm.Visible = false;

            // 0x0002 is the Win32 MOD_CONTROL modifier, so this registers Ctrl+Tab system-wide for
            // this window. That matches the "Mode \t Ctrl+Tab" text set in initComponents. The id
            // is the type's hash code, and UnregisterHotKey in GalveZaForm_Closing must pass
            // the same id. Reading this.Handle here creates the window handle before the form is
            // shown.
            RegisterHotKey(this.Handle, this.GetType().GetHashCode(), 0x0002, (int)Keys.Tab); 

            // The expand/contract toggle and the debrief link are hooked last, after layout and
            // mode are set up.
            scenarioInformationStatusBar1.ExpandContractClicked += new EventHandler(scenarioInformationStatusBar1_ExpandContractClicked);
            currentViewBar.DebriefLinkClicked += new EventHandler(currentViewBar_DebriefLinkClicked);
		}

        /// <summary>
        /// Part of IMRUClient: the MRU manager calls this when a Recent Files entry is picked, and
        /// it runs the normal load path.
        /// </summary>
        public void OpenMRUFile(string fileName)
        {
            loadScenario(fileName);
        }

        #region Behaviour pre-configuration functions

        /// <summary>
        /// Looks for the registration and activation files in the working directory. If no
        /// registration file is there, it looks for both in a per-application folder under common
        /// application data instead. A missing registration file opens the registration dialog: OK
        /// writes a new file, and cancel switches to trial mode. An existing activation file must
        /// validate, or the application exits. Any exception is logged and also exits.
        /// </summary>
        private void checkRegistration()
        {
            FileInfo registrationFile = new FileInfo(Path.Combine(ApplicationManager.WorkingDirectory, "PBL_Interactive.registration"));
            FileInfo activationFile = new FileInfo(Path.Combine(ApplicationManager.WorkingDirectory, "PBL_Interactive.activation"));
            string commonDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), appManager.ApplicationNameFileSystemSafe);

            // The activation file is always taken from the same folder as the registration file,
            // so the two files are validated as a pair.
            if (!registrationFile.Exists)
            {
                registrationFile = new FileInfo(Path.Combine(commonDataPath, "PBL_Interactive.registration"));
                activationFile = new FileInfo(Path.Combine(commonDataPath, "PBL_Interactive.activation"));
            }

            try
            {
                // Creates the common data folder in both cases, so that a new registration file
                // can be written there.
                IOUtils.EnsureDirectoryExists(commonDataPath);

                if (!registrationFile.Exists)
                {
                    using (RegistrationForm regForm = new RegistrationForm())
                    {
                        regForm.SetAppManager(appManager);
                        if (DialogResult.OK == regForm.ShowDialog(this))
                        {
                            string regContent = RegistrationUtils.GenerateRegistrationFile(regForm.AcquiredRegDetails);
                            using (StreamWriter writer = registrationFile.CreateText())
                            {
                                writer.Write(regContent);
                            }
                            // Refresh updates the cached Exists state, so the activation steps
                            // below see the file that was just written.
                            registrationFile.Refresh();
                        }
                        else
                        {
                            appManager.TrialMode = true;
                            return;
                        }
                    }
                }

                if (activationFile.Exists)
                {
                    if (!RegistrationUtils.Validate(registrationFile, activationFile))
                    {
                        msgBoxHelper.ShowErrorBox(appManager.GetLangString("ImproperActivationFileMessage"));
                        System.Windows.Forms.Application.Exit();
                        return;
                    }
                }
                else
                {
                    // With specialeCDFVersion set, a registered copy without an activation file
                    // skips activation and does not enter trial mode.
                    if (specialeCDFVersion) return;

                    ActivationForm activationForm = new ActivationForm();
                    activationForm.SetAppManager(appManager);
                    activationForm.RegistrationFile = registrationFile;
                    activationForm.ActivationFile = activationFile;
                    // Only Cancel leads to trial mode. Any other result leaves TrialMode
                    // unchanged.
                    if (DialogResult.Cancel == activationForm.ShowDialog(this))
                    {
                        appManager.TrialMode = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.SharedLogError(" Exception while checking registration.", ex);
                msgBoxHelper.ShowErrorBox(appManager.GetLangString("RegistrationProblemMessage"));
                System.Windows.Forms.Application.Exit();
            }
        }

        /// <summary>
        /// Calls to this method are compiled only when PLAYER is defined, as it is at the top of
        /// this file. It hides save, deploy and builder menus, forbids saving and switches the
        /// layout to player mode.
        /// </summary>
        [Conditional("PLAYER")]
        private void convertToPlayerOnly()
        {
            playerModeOnly = true;
            savingForbidden = true;
            exportSchmaMnuItm.Visible = false;
            updateScenMnuItm.Visible = false;
            windowSizeMnuItm.Visible = false;
            deployMnuItm.Visible = false;
            viewStateMnuItm.Visible = false;
            viewMnuItm.Visible = false; 
            settingsMenuItem.Visible = false;
            newScenMenuItem.Visible = false;
            saveasMnuItm.Visible = false;
            saveScenMenuItem.Visible = false;
            // Goes through the BuilderMode setter, so it only takes effect when no earlier mode
            // switch is still pending.
            BuilderMode = false;

            openFileDialog.DefaultExt = ".sblib";
            // Widens the designer's open filter from three extensions to five, adding the
            // deployed-package extensions. The result is "Scenario Files|*.sblib; *.pblib;
            // *.scenario; *.sblip; *.pblip".
            openFileDialog.Filter = string.Format("Scenario Files|*{0}; *{1}; *{2}; *{3}; *{4}", ".sblib", ".pblib", ".scenario", ".sblip", ".pblip");
        }

        /// <summary>
        /// Returns the builder menus and builder layout while saving stays forbidden. It also keeps
        /// the five-extension open filter.
        /// </summary>
        private void convertToBuildre()
        {
            playerModeOnly = false;
            savingForbidden = true;
            exportSchmaMnuItm.Visible = false;
            updateScenMnuItm.Visible = false;
            windowSizeMnuItm.Visible = false;
            deployMnuItm.Visible = false;
            viewStateMnuItm.Visible = false;

            viewMnuItm.Visible = true;
            settingsMenuItem.Visible = true;
            newScenMenuItem.Visible = true;
            saveasMnuItm.Visible = true;
            saveScenMenuItem.Visible = true;
            BuilderMode = true;

            openFileDialog.DefaultExt = ".sblib";
            openFileDialog.Filter = string.Format("Scenario Files|*{0}; *{1}; *{2}; *{3}; *{4}", ".sblib", ".pblib", ".scenario", ".sblip", ".pblip");
        }

        #endregion

        /// <summary>
        /// Creates the three property popups, each holding a context panel that gets the
        /// application manager. It also sets up the MRU list, message helper, preferences, property
        /// viewer and state viewer, then hands each popup to the editor that opens it.
        /// </summary>
        private void initComponents()
        {
            // Without an application manager none of the panels below can be set up, so everything
            // is skipped.
            if (null == appManager) return;

            ActionContextPanel myActionPanel = new ActionContextPanel();
            myActionPanel.SetAppManager(appManager);
            actionContextPopup = new ContextPopup();
            actionContextPopup.ContextPanel = myActionPanel;
            actionContextPopup.Text = "Action Properties";
            AddOwnedForm(actionContextPopup);

            ItemContextPanel myItemPanel = new ItemContextPanel();
            myItemPanel.SetAppManager(appManager);
            itemContextPopup = new ContextPopup();
            itemContextPopup.ContextPanel = myItemPanel;
            itemContextPopup.Text = "Item Properties";
            AddOwnedForm(itemContextPopup);

            LocationContextPanel myLocationPanel = new LocationContextPanel();
            myLocationPanel.SetAppManager(appManager);
            locationContextPopup = new ContextPopup();
            locationContextPopup.ContextPanel = myLocationPanel;
            locationContextPopup.Text = "Location Properties";
            AddOwnedForm(locationContextPopup);

            mruManager = new MRUManager();
            // The MRU manager fills recentFilesMnuItm and stores its list under the application's
            // registry key.
            mruManager.Initialize(this, recentFilesMnuItm, appManager.ApplicationRegistryKey);

            msgBoxHelper = new MessageBoxUtils(this, appManager);

            mapCreatorEnvCreatorToolSharer1.environmentCreator1.SetContextPopup(itemContextPopup);
            mapCreatorEnvCreatorToolSharer1.mapCreator1.SetContextPopup(locationContextPopup);

            pbliptabPnl.actionEditor.ActionContextPopup = actionContextPopup;

            this.preferences = new Preferences();
			this.preferences.SetAppManager(this.appManager);

            propViewerForm = new PropertyViewerForm2();
            propViewerForm.SetAppManager(appManager);
            // Puts the property viewer at the right edge of this window, using the form's location
            // and size at construction time.
            propViewerForm.Location = this.PointToScreen(
                new Point(this.Location.X + this.Size.Width, this.Location.Y));
            // Closing the property viewer only hides it, so this single instance can be shown
            // again later.
            propViewerForm.Closing += new CancelEventHandler(propViewerForm_Closing);

            this.stateViewer = new StateViewer(this.appManager);

            this.saveScenMenuItem.Shortcut = Shortcut.CtrlS;
            this.modeMnuItem.Text = "Mode \t Ctrl+Tab";
        }

        private void propViewerForm_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling the close keeps the form alive. The BuilderMode setter and
            // showPropPnlMnuItm_Click show it again by setting Visible.
            e.Cancel = true;
            this.propViewerForm.Visible = false;
        }

        #region Scenario open/save methods

        /// <summary>
        /// Loads through ScenarioLoadSave with a progress display. On success it records the file
        /// name for the title and the MRU list and warns if a trial copy exceeds its limits. On any
        /// failure it logs, shows an error, removes the path from the MRU list and falls back to a
        /// new blank scenario.
        /// </summary>
        private void loadScenario(string fileName)
        {
            try
            {
                ScenarioLoadSave stuff = new ScenarioLoadSave();
                stuff.LoadScenarioWithProgress(appManager, fileName);

                // Only the file name part is kept: "C:\data\a.sblib" gives "a.sblib". It must be
                // set before setTitleBarText, which appends it.
                scenFileName = System.IO.Path.GetFileName(fileName);
                setTitleBarText(appManager.ScenarioTracker.CurrentScenario.Name);

                this.mruManager.Add(fileName);

                if (this.appManager.TrialMode && this.appManager.ExceedingTrialLimits)
                {
                    MessageBoxUtils msgBox = new MessageBoxUtils(this, appManager);
                    msgBox.ShowInformationBox(this.appManager.GetLangString("ExceededTrialLimitsOnLoad"));
                }
            }
            catch (Exception e)
            {
                ErrorLogger.SharedLogError(string.Format("Exception while loading scenario: {0}, ", fileName), e);

                msgBoxHelper.ShowErrorBox(string.Format(appManager.GetLangString("FailedOpenScenarioMessage"), fileName));
                // Removing the path stops a broken file from staying in Recent Files.
                mruManager.Remove(fileName);

                scenFileName = string.Empty;
                // Loads a blank scenario, so the form is not left on a partly loaded one.
                appManager.LoadNewScenario();
            }
        }

        /// <summary>
        /// The dialog result is not checked. The dialog leaves FileName empty when cancelled, and
        /// the reset below keeps that true for the next call.
        /// </summary>
        private void loadScenarioShowDialog()
        {
            this.openFileDialog.ShowDialog();
            if (this.openFileDialog.FileName != string.Empty)
            {
                scenFileName = string.Empty;
                loadScenario(this.openFileDialog.FileName);
            }
            this.openFileDialog.FileName = string.Empty;
        }

        /// <summary>
        /// Does nothing while saving is forbidden, and refuses with an error in trial mode beyond
        /// the limits. Otherwise it flushes the content editor and map creator into the scenario,
        /// suggests the scenario name as a file name if nothing has been saved yet, and saves to
        /// the chosen path. Exceptions are logged and reported as a possibly incomplete save.
        /// </summary>
        private void saveAScenarioAs()
        {
            if (!savingForbidden)
            {
                if (appManager.TrialMode && appManager.ExceedingTrialLimits)
                {
                    MessageBoxUtils msgBox = new MessageBoxUtils(this, appManager);
                    msgBox.ShowErrorBox(appManager.GetLangString("ExceededTrialLimitsOnSave"));
                }
                else
                {
                    try
                    {
                        // Editors hold unsaved edits until SaveContent and MapCreatorSave push
                        // them into the scenario, so both must run before writing the file.
                        contentEditor.SaveContent();
                        mapCreatorEnvCreatorToolSharer1.MapCreatorSave();

                        // The scenario name is suggested only when it is a valid Windows file
                        // name. Otherwise the dialog opens with whatever FileName it already
                        // holds.
                        if (appManager.LastSavedAs == "")
                        {
                            // First, give the file a good default name.
                            string defaultFileName = appManager.ScenarioTracker.CurrentScenario.Name;

                            string invalidDescription;
                            bool valid = IOUtils.DoWindowsNameValidation(defaultFileName, false, out invalidDescription);
                            if (valid)
                                this.saveFileDialog.FileName = defaultFileName;
                        }


                        if (this.saveFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            this.mruManager.Add(this.saveFileDialog.FileName);
                            ProgressSaveScenario(this.saveFileDialog.FileName);

                            scenFileName = System.IO.Path.GetFileName(saveFileDialog.FileName);
                            setTitleBarText(appManager.ScenarioTracker.CurrentScenario.Name);
                        }
                        // Clearing FileName stops the next Save As from reusing this path as its
                        // default.
                        this.saveFileDialog.FileName = string.Empty;
                    }
                    catch (Exception e)
                    {
                        ErrorLogger.SharedLogError("Exception when saving.", e);
                        MessageBoxUtils msgBox = new MessageBoxUtils(this, appManager);
                        msgBox.ShowErrorBox("There was a problem while saving your scenario, it may not have saved completely.");
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same guards and flushing as saveAScenarioAs, but saves without asking for a
        /// path, passing no file name to the progress save.
        /// </summary>
        private void saveAScenario()
        {
            if (!savingForbidden)
            {
                if (this.appManager.TrialMode && this.appManager.ExceedingTrialLimits)
                {
                    MessageBoxUtils msgBox = new MessageBoxUtils(this, appManager);
                    msgBox.ShowErrorBox(this.appManager.GetLangString("ExceededTrialLimitsOnSave"));
                }
                else
                {
                    try
                    {
                        contentEditor.SaveContent();
                        this.mapCreatorEnvCreatorToolSharer1.MapCreatorSave();
                        ProgressSaveScenario();
                    }
                    catch (Exception e)
                    {
                        ErrorLogger.SharedLogError("Exception when saving.", e);
                        MessageBoxUtils msgBox = new MessageBoxUtils(this, appManager);
                        msgBox.ShowErrorBox("There was a problem while saving your scenario, it may not have saved completely.");
                    }
                }
            }
        }

        private void ProgressSaveScenario()
        {
            ProgressSaveScenario(string.Empty);
        }

        private void ProgressSaveScenario(string scenarioFileName)
        {
            // Repaints the form before the save starts, so the window does not show stale areas
            // behind the progress display.
            this.Refresh();
            ScenarioLoadSave stuff = new ScenarioLoadSave();
            stuff.SaveScenarioWithProgress(this.appManager, scenarioFileName);
        }

        /// <summary>
        /// File name of the open scenario without its folder. It is empty for a new or failed
        /// scenario, and then the title shows no file part.
        /// </summary>
        string scenFileName = string.Empty;
        
        /// <summary>
        /// Example: with prefix P, scenario "Intro" and file "a.sblib", the title becomes "P -
        /// Intro (a.sblib)". With no file name it is just "P - Intro".
        /// </summary>
        private void setTitleBarText(string scenarioName)
        {
            this.Text = formTitlePrefix + " - " + scenarioName;
            if (scenFileName != string.Empty)
            {
                this.Text = this.Text + " (" + scenFileName + ")";
            }
        }

        #endregion

        /// <summary>
        /// Keeps the title bar in step with renames of the current scenario.
        /// </summary>
        private void addScenarioListeners(Scenario scen)
        {
            scen.NameChanged += new EventHandler(scen_NameChanged);
        }

        private void removeScenarioListeners(Scenario scen)
        {
            // Removal works with a new delegate because delegates to the same method on the same
            // object compare equal.
            scen.NameChanged -= new EventHandler(scen_NameChanged);
        }

        private void askToCleanupUnusedFiles()
        {
        }

        #region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GalveZaForm));
            this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
            this.fileMenuItem = new System.Windows.Forms.MenuItem();
            this.newScenMenuItem = new System.Windows.Forms.MenuItem();
            this.loadScenMenuItem = new System.Windows.Forms.MenuItem();
            this.saveScenMenuItem = new System.Windows.Forms.MenuItem();
            this.saveasMnuItm = new System.Windows.Forms.MenuItem();
            this.printContentMnuItm = new System.Windows.Forms.MenuItem();
            this.deployMnuItm = new System.Windows.Forms.MenuItem();
            this.exportSchmaMnuItm = new System.Windows.Forms.MenuItem();
            this.updateScenMnuItm = new System.Windows.Forms.MenuItem();
            this.exitProgramMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.recentFilesMnuItm = new System.Windows.Forms.MenuItem();
            this.scenarioMnuItm = new System.Windows.Forms.MenuItem();
            this.resetStateMnuItm = new System.Windows.Forms.MenuItem();
            this.viewStateMnuItm = new System.Windows.Forms.MenuItem();
            this.windowSizeMnuItm = new System.Windows.Forms.MenuItem();
            this.settingsMenuItem = new System.Windows.Forms.MenuItem();
            this.modeMnuItem = new System.Windows.Forms.MenuItem();
            this.plyrModeMnuItm = new System.Windows.Forms.MenuItem();
            this.bldrModeMnuItm = new System.Windows.Forms.MenuItem();
            this.prefMnuItm = new System.Windows.Forms.MenuItem();
            this.scnReportingCfgMnuItm = new System.Windows.Forms.MenuItem();
            this.viewMnuItm = new System.Windows.Forms.MenuItem();
            this.showPropPnlMnuItm = new System.Windows.Forms.MenuItem();
            this.utilsMnuItm = new System.Windows.Forms.MenuItem();
            this.takeNotesMnuItm = new System.Windows.Forms.MenuItem();
            this.helpMnuItm = new System.Windows.Forms.MenuItem();
            this.aboutMnuItm = new System.Windows.Forms.MenuItem();
            this.hlpLocalDocMnuItm = new System.Windows.Forms.MenuItem();
            this.hlpWebDocMnuItm = new System.Windows.Forms.MenuItem();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.contentViewer = new GalveZa.Application.Gui.ContentViewerNew();
            this.contentEditor = new GalveZa.Application.Gui.ContentEditor4();
            this.topPrettyBar = new GalveZa.Application.Gui.PrettyBar();
            this.currentViewBar = new GalveZa.Application.Gui.CurrentViewBar();
            this.scenarioInformationStatusBar1 = new GalveZa.Application.Gui.ScenarioInformationStatusBar();
            this.mapCreatorEnvCreatorToolSharer1 = new GalveZa.Application.Gui.MapCreatorEnvCreatorToolSharer();
            this.pbliptabPnl = new GalveZa.Application.Gui.ZenneNexPTabPanel3();
            ((System.ComponentModel.ISupportInitialize)(this.topPrettyBar)).BeginInit();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.fileMenuItem,
            this.scenarioMnuItm,
            this.settingsMenuItem,
            this.viewMnuItm,
            this.utilsMnuItm,
            this.helpMnuItm});
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.Index = 0;
            this.fileMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.newScenMenuItem,
            this.loadScenMenuItem,
            this.saveScenMenuItem,
            this.saveasMnuItm,
            this.printContentMnuItm,
            this.deployMnuItm,
            this.exportSchmaMnuItm,
            this.updateScenMnuItm,
            this.exitProgramMenuItem,
            this.menuItem1,
            this.recentFilesMnuItm});
            this.fileMenuItem.Text = "File";
            // 
            // newScenMenuItem
            // 
            this.newScenMenuItem.Index = 0;
            this.newScenMenuItem.Text = "New Scenario";
            this.newScenMenuItem.Click += new System.EventHandler(this.newScenMenuItem_Click);
            // 
            // loadScenMenuItem
            // 
            this.loadScenMenuItem.Index = 1;
            this.loadScenMenuItem.Text = "Load Scenario ...";
            this.loadScenMenuItem.Click += new System.EventHandler(this.loadScenMenuItem_Click);
            // 
            // saveScenMenuItem
            // 
            this.saveScenMenuItem.Index = 2;
            this.saveScenMenuItem.Text = "Save Scenario";
            this.saveScenMenuItem.Click += new System.EventHandler(this.saveScenMenuItem_Click);
            // 
            // saveasMnuItm
            // 
            this.saveasMnuItm.Index = 3;
            this.saveasMnuItm.Text = "Save Scenario As ...";
            this.saveasMnuItm.Click += new System.EventHandler(this.saveasMnuItm_Click);
            // 
            // printContentMnuItm
            // 
            this.printContentMnuItm.Index = 4;
            this.printContentMnuItm.Text = "Print Content ...";
            this.printContentMnuItm.Click += new System.EventHandler(this.printContentMnuItm_Click);
            // 
            // deployMnuItm
            // 
            this.deployMnuItm.Index = 5;
            this.deployMnuItm.Text = "Deploy Scenario with SBLi Player ...";
            this.deployMnuItm.Click += new System.EventHandler(this.deployMnuItm_Click);
            // 
            // exportSchmaMnuItm
            // 
            this.exportSchmaMnuItm.Index = 6;
            this.exportSchmaMnuItm.Text = "Export Scenario schema ...";
            this.exportSchmaMnuItm.Click += new System.EventHandler(this.exportSchmaMnuItm_Click);
            // 
            // updateScenMnuItm
            // 
            this.updateScenMnuItm.Index = 7;
            this.updateScenMnuItm.Text = "Update scenario format ...";
            this.updateScenMnuItm.Click += new System.EventHandler(this.updateScenMnuItm_Click);
            // 
            // exitProgramMenuItem
            // 
            this.exitProgramMenuItem.Index = 8;
            this.exitProgramMenuItem.Text = "Exit";
            this.exitProgramMenuItem.Click += new System.EventHandler(this.exitProgramMenuItem_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 9;
            this.menuItem1.Text = "-";
            // 
            // recentFilesMnuItm
            // 
            this.recentFilesMnuItm.Index = 10;
            this.recentFilesMnuItm.Text = "Recent Files";
            // 
            // scenarioMnuItm
            // 
            this.scenarioMnuItm.Index = 1;
            this.scenarioMnuItm.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.resetStateMnuItm,
            this.viewStateMnuItm,
            this.windowSizeMnuItm});
            this.scenarioMnuItm.Text = "Scenario";
            // 
            // resetStateMnuItm
            // 
            this.resetStateMnuItm.Index = 0;
            this.resetStateMnuItm.Text = "Reset State";
            this.resetStateMnuItm.Click += new System.EventHandler(this.resetStateMnuItm_Click);
            // 
            // viewStateMnuItm
            // 
            this.viewStateMnuItm.Index = 1;
            this.viewStateMnuItm.Text = "View State ...";
            this.viewStateMnuItm.Click += new System.EventHandler(this.viewStateMnuItm_Click);
            // 
            // windowSizeMnuItm
            // 
            this.windowSizeMnuItm.Index = 2;
            this.windowSizeMnuItm.Text = "Window Sizes...";
            this.windowSizeMnuItm.Click += new System.EventHandler(this.windowSizeMnuItm_Click);
            // 
            // settingsMenuItem
            // 
            this.settingsMenuItem.Index = 2;
            this.settingsMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.modeMnuItem,
            this.prefMnuItm,
            this.scnReportingCfgMnuItm});
            this.settingsMenuItem.Text = "Settings";
            // 
            // modeMnuItem
            // 
            this.modeMnuItem.Index = 0;
            this.modeMnuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.plyrModeMnuItm,
            this.bldrModeMnuItm});
            this.modeMnuItem.Text = "Mode";
            // 
            // plyrModeMnuItm
            // 
            this.plyrModeMnuItm.Index = 0;
            this.plyrModeMnuItm.RadioCheck = true;
            this.plyrModeMnuItm.Text = "Player Mode";
            this.plyrModeMnuItm.Click += new System.EventHandler(this.plyrModeMnuItm_Click);
            // 
            // bldrModeMnuItm
            // 
            this.bldrModeMnuItm.Checked = true;
            this.bldrModeMnuItm.Enabled = false;
            this.bldrModeMnuItm.Index = 1;
            this.bldrModeMnuItm.RadioCheck = true;
            this.bldrModeMnuItm.Text = "Builder Mode";
            this.bldrModeMnuItm.Click += new System.EventHandler(this.bldrModeMnuItm_Click);
            // 
            // prefMnuItm
            // 
            this.prefMnuItm.Index = 1;
            this.prefMnuItm.Text = "Preferences ...";
            this.prefMnuItm.Click += new System.EventHandler(this.prefMnuItm_Click);
            // 
            // scnReportingCfgMnuItm
            // 
            this.scnReportingCfgMnuItm.Index = 2;
            this.scnReportingCfgMnuItm.Text = "Scenario Reporting Configuration ...";
            this.scnReportingCfgMnuItm.Click += new System.EventHandler(this.scnReportingCfgMnuItm_Click);
            // 
            // viewMnuItm
            // 
            this.viewMnuItm.Index = 3;
            this.viewMnuItm.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.showPropPnlMnuItm});
            this.viewMnuItm.Text = "View";
            // 
            // showPropPnlMnuItm
            // 
            this.showPropPnlMnuItm.Index = 0;
            this.showPropPnlMnuItm.Text = "Show Properties panel";
            this.showPropPnlMnuItm.Click += new System.EventHandler(this.showPropPnlMnuItm_Click);
            // 
            // utilsMnuItm
            // 
            this.utilsMnuItm.Index = 4;
            this.utilsMnuItm.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.takeNotesMnuItm});
            this.utilsMnuItm.Text = "Utilities";
            // 
            // takeNotesMnuItm
            // 
            this.takeNotesMnuItm.Index = 0;
            this.takeNotesMnuItm.Text = "Take Notes...";
            this.takeNotesMnuItm.Click += new System.EventHandler(this.takeNotesMnuItm_Click);
            // 
            // helpMnuItm
            // 
            this.helpMnuItm.Index = 5;
            this.helpMnuItm.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.aboutMnuItm,
            this.hlpLocalDocMnuItm});
            this.helpMnuItm.Text = "Help";
            // 
            // aboutMnuItm
            // 
            this.aboutMnuItm.Index = 0;
            this.aboutMnuItm.Text = "About ...";
            this.aboutMnuItm.Click += new System.EventHandler(this.aboutMnuItm_Click);
            // 
            // hlpLocalDocMnuItm
            // 
            this.hlpLocalDocMnuItm.Index = 1;
            this.hlpLocalDocMnuItm.MdiList = true;
            this.hlpLocalDocMnuItm.Text = "Help (offline)";
            this.hlpLocalDocMnuItm.Click += new System.EventHandler(this.hlpDocMnuItm_Click);
            // 
            // hlpWebDocMnuItm
            // 
            this.hlpWebDocMnuItm.Index = -1;
            this.hlpWebDocMnuItm.Text = "";
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "sblib";
            this.openFileDialog.Filter = "Scenario Files|*.sblib; *.pblib; *.scenario";
            this.openFileDialog.Title = "Load scenario";
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "sblib";
            this.saveFileDialog.Filter = "Scenario Files|*.sblib";
            this.saveFileDialog.Title = "Save scenario";
            // 
            // contentViewer
            // 
            this.contentViewer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.contentViewer.CurrentContentUrl = null;
            this.contentViewer.Location = new System.Drawing.Point(248, 296);
            this.contentViewer.Name = "contentViewer";
            this.contentViewer.Size = new System.Drawing.Size(629, 281);
            this.contentViewer.TabIndex = 4;
            this.contentViewer.Visible = false;
            // 
            // contentEditor
            // 
            this.contentEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.contentEditor.CurrentContentUrl = "about:blank";
            this.contentEditor.Location = new System.Drawing.Point(248, 296);
            this.contentEditor.Name = "contentEditor";
            this.contentEditor.Size = new System.Drawing.Size(629, 281);
            this.contentEditor.TabIndex = 2;
            // 
            // topPrettyBar
            // 
            this.topPrettyBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.topPrettyBar.Location = new System.Drawing.Point(0, 0);
            this.topPrettyBar.Name = "topPrettyBar";
            this.topPrettyBar.Size = new System.Drawing.Size(880, 8);
            this.topPrettyBar.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.topPrettyBar.TabIndex = 8;
            this.topPrettyBar.TabStop = false;
            // 
            // currentViewBar
            // 
            this.currentViewBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.currentViewBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("currentViewBar.BackgroundImage")));
            this.currentViewBar.Location = new System.Drawing.Point(0, 256);
            this.currentViewBar.Name = "currentViewBar";
            this.currentViewBar.Size = new System.Drawing.Size(880, 40);
            this.currentViewBar.TabIndex = 7;
            // 
            // scenarioInformationStatusBar1
            // 
            this.scenarioInformationStatusBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.scenarioInformationStatusBar1.Location = new System.Drawing.Point(0, 572);
            this.scenarioInformationStatusBar1.Name = "scenarioInformationStatusBar1";
            this.scenarioInformationStatusBar1.Size = new System.Drawing.Size(872, 22);
            this.scenarioInformationStatusBar1.TabIndex = 5;
            // 
            // mapCreatorEnvCreatorToolSharer1
            // 
            this.mapCreatorEnvCreatorToolSharer1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mapCreatorEnvCreatorToolSharer1.DesiredMapCreatorWidth = 384;
            this.mapCreatorEnvCreatorToolSharer1.Location = new System.Drawing.Point(0, 8);
            this.mapCreatorEnvCreatorToolSharer1.Name = "mapCreatorEnvCreatorToolSharer1";
            this.mapCreatorEnvCreatorToolSharer1.Size = new System.Drawing.Size(877, 248);
            this.mapCreatorEnvCreatorToolSharer1.TabIndex = 3;
            // 
            // pbliptabPnl
            // 
            this.pbliptabPnl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.pbliptabPnl.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pbliptabPnl.BuilderMode = true;
            this.pbliptabPnl.Location = new System.Drawing.Point(0, 296);
            this.pbliptabPnl.Name = "pbliptabPnl";
            this.pbliptabPnl.Size = new System.Drawing.Size(248, 281);
            this.pbliptabPnl.TabIndex = 0;
            // 
            // GalveZaForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(872, 594);
            this.Controls.Add(this.contentViewer);
            this.Controls.Add(this.contentEditor);
            this.Controls.Add(this.topPrettyBar);
            this.Controls.Add(this.currentViewBar);
            this.Controls.Add(this.scenarioInformationStatusBar1);
            this.Controls.Add(this.mapCreatorEnvCreatorToolSharer1);
            this.Controls.Add(this.pbliptabPnl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximumSize = new System.Drawing.Size(888, 1200);
            this.Menu = this.mainMenu;
            this.MinimumSize = new System.Drawing.Size(888, 632);
            this.Name = "GalveZaForm";
            this.Text = "loading...";
            this.Load += new System.EventHandler(this.GalveZaForm_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.GalveZaForm_Closing);
            ((System.ComponentModel.ISupportInitialize)(this.topPrettyBar)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args) 
		{
            // Counts running processes with this name. More than one means another copy is already
            // running alongside this one, and no window is created.
            Process[] prs = Process.GetProcessesByName("SBLiApplication");
            if (prs.Length > 1)
            {
                MessageBox.Show("Only one instance of SBLi can be run at a time.", "Error");   
            }
            else
            {
                try
                {
                    // Only the first argument is used, as the scenario file to load at startup.
                    if (args.Length > 0)
                    {
                        System.Windows.Forms.Application.Run(new GalveZaForm(args[0]));
                    }
                    else
                    {
                        System.Windows.Forms.Application.Run(new GalveZaForm());
                    }
                }
                catch (Exception e)
                {
                    // Any exception that escapes the message loop is shown with its full details
                    // before the thread ends.
                    MessageBox.Show("An unexpected error has occurred. Details: " + e, "Error");
                    System.Windows.Forms.Application.ExitThread();
                }
                
            }
		}

		#region Menu and form event handling methods

        private void propViewerForm_VisibleChanged(object sender, EventArgs e)
        {
            // Unhooks itself first, so this handler hides the viewer only once per subscription.
            this.propViewerForm.VisibleChanged -= new EventHandler(propViewerForm_VisibleChanged);

            this.propViewerForm.Visible = false;
        }

        private void ReportKeeper_UserReportDeliveryAttempt(object sender, ReportKeeper.UserReportDeliveryAttemptEventArgs e)
        {
            // Only failed deliveries are reported to the user. Successful ones pass silently.
            if (!e.DeliverySuccess)
            {
                msgBoxHelper.ShowErrorBox(appManager.GetLangString("FailedSendUserSummaryMessage"));
            }
        }

		private void exitProgramMenuItem_Click(object sender, System.EventArgs e)
		{
			this.Close();
        }

		private void aboutMnuItm_Click(object sender, System.EventArgs e)
		{
			new Application.Gui.Forms.AboutBox().ShowDialog(this);
        }

		private void bldrModeMnuItm_Click(object sender, System.EventArgs e)
		{
			// Shares the same route as the hot key and the Player Mode item. Only the item for the
			// inactive mode is enabled, so a click always means switch.
			this.toggleBuilderMode();
        }

        private void currentViewBar_DebriefLinkClicked(object sender, EventArgs e)
        {
            // The debrief lives in the scenario's HTML folder. The editor opens that file
            // directly, while the viewer has its own way to show it.
            string htmlPath = Path.Combine(ApplicationManager.ScenarioDirectory, "HTML");

            if (builderMode)
            {
                contentEditor.CurrentContentUrl = Path.Combine(htmlPath, "debrief.html");
            }
            else
            {
                contentViewer.DisplayDebrief();
            }
        }

		/// <summary>
		/// Blocked in trial mode. Otherwise it flushes the editors, asks for a target path and
		/// saves the scenario there. If the second filter entry is selected, it also deploys the
		/// player into the target's parent folder.
		/// </summary>
		private void deployMnuItm_Click(object sender, System.EventArgs e)
		{
            if (this.appManager.TrialMode)
            {
                MessageBoxUtils msgBox = new MessageBoxUtils(this, appManager);
                msgBox.ShowInformationBox("You cannot deploy a scenario when SBLi is running in trial mode.");
            }
            else
            {
                SaveFileDialog deploySelection = new SaveFileDialog();
                deploySelection.DefaultExt = "sblip";
                deploySelection.Filter = "Deployed Scenario file|*.sblip|Deployed Scenario package|*.sblip";
                deploySelection.Title = "Deploy Scenario";
                // FilterIndex counts from 1, so 2 selects the second entry ("Deployed Scenario
                // package"), which adds the player deployment below. Both entries use the same
                // *.sblip pattern.
                deploySelection.FilterIndex = 2;

                try
                {
                    try
                    {
                        contentEditor.SaveContent();
                        mapCreatorEnvCreatorToolSharer1.MapCreatorSave();

                        // Returning inside the try still runs the outer finally, so the dialog's
                        // FileName is cleared even on cancel.
                        if (DialogResult.Cancel == deploySelection.ShowDialog())
                        {
                            return;
                        }

                        if (deploySelection.FileName != string.Empty)
                        {
                            appManager.SaveScenarioAs(deploySelection.FileName, false, true, true, true);

                            DirectoryInfo di = Directory.GetParent(deploySelection.FileName);

                            if (deploySelection.FilterIndex == 2)
                            {
                                Application.Utils.Deployment deployment = new Application.Utils.Deployment();
                                // The player is deployed next to the saved file, using the
                                // scenario name and the file name without its folder.
                                deployment.DeployZenneNexPlayer(di, this, appManager.ScenarioTracker.CurrentScenario.Name,
                                    new FileInfo(deploySelection.FileName).Name);
                            }
                        }
                    }
                    catch (Exception exp)
                    {
                        ErrorLogger.SharedLogError("Exception while deploying.", exp);
                        msgBoxHelper.ShowErrorBox(appManager.GetLangString("FailedDeployScenarioMessage"));
                    }
                }
                finally
                {
                    deploySelection.FileName = "";
                }
            }
        }

        private void disablePrereqsMnuItm_Click(object sender, System.EventArgs e)
        {
            // Flips the check mark of whichever menu item raised the event.
            System.Windows.Forms.MenuItem item = sender as System.Windows.Forms.MenuItem;
            item.Checked = !item.Checked;
        }

        private void exportSchmaMnuItm_Click(object sender, System.EventArgs e)
        {
            SaveFileDialog schemaSelection = new SaveFileDialog();
            schemaSelection.CheckPathExists = true;
            schemaSelection.ValidateNames = true;
            schemaSelection.AddExtension = true;
            schemaSelection.DefaultExt = ".html";
            schemaSelection.OverwritePrompt = true;
            schemaSelection.Filter = "Html files |*.html;*.htm";

            // Any result other than Cancel counts as acceptance, and an empty file name is also
            // skipped below.
            DialogResult result = schemaSelection.ShowDialog(this);
            if (DialogResult.Cancel != result)
            {
                schemaSelection.Filter = "Html files |*.html";
                FileInfo schemaFile = null;
                if (string.Empty != schemaSelection.FileName)
                {
                    schemaFile = new FileInfo(schemaSelection.FileName);
                    SchemaGenerator generator = new SchemaGenerator(appManager);
                    // Schema generation starts here with this form as owner. The method returns
                    // without waiting for it.
                    generator.BeginGenerateSchema(schemaFile, this);
                }
            }
        }

        /// <summary>
        /// Saves the editor's content, remembers which page it showed, and runs updateOldScenario
        /// on a thread-pool thread while the progress dialog is shown modally. The editor is then
        /// pointed back at the remembered page, so it reloads the rewritten file.
        /// </summary>
        private void updateScenMnuItm_Click(object sender, System.EventArgs e)
        {
            ProgressIndicator progressCallback = new ProgressIndicator();
            contentEditor.SaveContent();

            string url = contentEditor.CurrentContentUrl;

            ThreadPool.QueueUserWorkItem(new WaitCallback(this.updateOldScenario), progressCallback);
            progressCallback.ShowDialog(this);
                
            contentEditor.CurrentContentUrl = url;
        }

        /// <summary>
        /// Runs on a thread-pool thread. It rewrites every .htm/.html file in the scenario's HTML
        /// folder, replacing a fixed legacy report form tag and its submit handler with the current
        /// markup. It reports progress per file and stops early if the dialog asks to abort. End is
        /// always called, so the dialog is released even after an error.
        /// </summary>
        private void updateOldScenario(object status)
        {
            IProgressCallback callback = status as IProgressCallback;
            try
            {
                string htmlPath = Path.Combine(ApplicationManager.ScenarioDirectory, "HTML");
                DirectoryInfo htmlDir = new DirectoryInfo(htmlPath);
                FileInfo[] htmlFiles = htmlDir.GetFiles("*.htm*");
                
                // The progress range is the file count, and each file below adds 1. With 5 files
                // the bar goes 0..5.
                callback.Begin(0, htmlFiles.Length);

                callback.SetText("Processing html content and updating form tags...");

                foreach (FileInfo fi in htmlFiles)
                {
                    // Checked before each file, so an abort leaves earlier files rewritten and the
                    // rest untouched.
                    if (callback.IsAborting)
                    {
                        return;
                    }

                    StreamReader reader = new StreamReader(fi.OpenRead());
                    string content;

                    try
                    {
                        content = reader.ReadToEnd();
                    }
                    finally
                    {
                        if (reader != null)
                            reader.Close();
                    }

                    // Plain string replacements that match exactly, including case and spacing.
                    // Files already in the new form, or written differently, are left as they are.
                    content = content.Replace("<FORM id=report action=../../AcceptReport.aspx method=post>",
                        "<form id=\"report\" action=\"../../AcceptReport.aspx\" target=\"_parent\" method=\"post\">");

                    content = content.Replace("onclick=window.external.ProcessReportSubmit()",
                        "onClick='if(window.external.ProcessReportSubmit)window.external.ProcessReportSubmit();'");

                    // Create truncates the file, so it holds exactly the new text (the reader has
                    // dropped any byte-order mark, so the file may also get shorter).
                    StreamWriter writer = new StreamWriter(fi.Create());
                    try
                    {
                        writer.Write(content);
                    }
                    finally
                    {
                        if (writer != null)
                            writer.Close();
                    }

                    callback.Increment(1);
                }
                callback.SetText("... finished.");
            }
            catch (ThreadAbortException tie)
            {
                ErrorLogger.SharedLogError("Error while updating scenario format.", tie);
            }
            catch (ThreadInterruptedException tie)
            {
                ErrorLogger.SharedLogError("Error while updating scenario format", tie);
            }
            finally
            {
                if (callback != null)
                {
                    callback.End();
                }
            }
        }

        /// <summary>
        /// Opens the size dialog with the current client size and desired sizes. OK takes over the
        /// three new sizes. Either way the sizes are written into the current scenario, so they are
        /// saved with it, and the layout is redone. After a cancel this just stores the unchanged
        /// values.
        /// </summary>
        private void windowSizeMnuItm_Click(object sender, System.EventArgs e)
        {
            WindowSizerDialog resize = new WindowSizerDialog();
            resize.FullScaleHeight = this.ClientSize.Height;
            resize.FullScaleWidth = this.ClientSize.Width;
            resize.ScaledLowerLeftWidth = this.desiredTabPnlWidth;
            resize.ScaledUpperHeight = this.desiredTopSectionHeight;
            resize.ScaledUpperLeftWidth = this.desiredTopLeftWindowWidth;

            if (resize.ShowDialog(this) == DialogResult.OK)
            {
                desiredTabPnlWidth = resize.ScaledLowerLeftWidth;
                desiredTopLeftWindowWidth = resize.ScaledUpperLeftWidth;
                desiredTopSectionHeight = resize.ScaledUpperHeight;
            }

            appManager.ScenarioTracker.CurrentScenario.MapWindowHeight = desiredTopSectionHeight;
            appManager.ScenarioTracker.CurrentScenario.MapWindowWidth = desiredTopLeftWindowWidth;
            appManager.ScenarioTracker.CurrentScenario.TabPanelWidth = desiredTabPnlWidth;

            doLayout();
        }

        private void takeNotesMnuItm_Click(object sender, System.EventArgs e)
        {
            // Disposing the Process object releases only its handle. Notepad keeps running after
            // this method returns.
            using (Process notepadProc = new Process())
            {
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = "notepad";
                notepadProc.StartInfo = startInfo;
                try
                {
                    notepadProc.Start();
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    MessageBox.Show(this, "There was a problem while opening Notepad", "Error opening Notepad");
                }
            }
        }

        private void printContentMnuItm_Click(object sender, System.EventArgs e)
        {
            this.contentViewer.PrintContent();
        }

        private void scnReportingCfgMnuItm_Click(object sender, System.EventArgs e)
        {
            ReportingConfigDialog dialog = new ReportingConfigDialog();
            dialog.ReportingEmail = appManager.ScenarioTracker.CurrentScenario.ReportingEmail;
            dialog.MailServerAddress = appManager.ScenarioTracker.CurrentScenario.MailServer;

            // Any result other than Cancel copies both fields back into the current scenario.
            if( DialogResult.Cancel != dialog.ShowDialog( this ) )
            {
                appManager.ScenarioTracker.CurrentScenario.ReportingEmail = dialog.ReportingEmail;
                appManager.ScenarioTracker.CurrentScenario.MailServer = dialog.MailServerAddress;
            }
        }
		#endregion

		#region Menu and form event handling methods

		/// <summary>
		/// Opens help/sbli_help_index.html under the program's startup folder through the shell's
		/// default handler. A missing file shows an error. A file that exists but fails to open is
		/// only logged.
		/// </summary>
		private void hlpDocMnuItm_Click(object sender, System.EventArgs e)
		{
            string localHelpFileName = string.Empty;

			localHelpFileName = "sbli_help_index.html";

            FileInfo fi =
                new FileInfo(Path.Combine(Path.Combine(System.Windows.Forms.Application.StartupPath, "help"), localHelpFileName));
                
			if(fi.Exists)
			{
				try
				{
					Process.Start(fi.FullName);
				}
				catch(Exception ex)
				{
                    ErrorLogger.SharedLogError("Problem opening help.", ex);
				}
			}
			else
			{
                this.msgBoxHelper.ShowErrorBox(appManager.GetLangString("FailedOpenHelpMessage"));
			}
        }

        private void hlpWebDocMnuItm_Click(object sender, System.EventArgs e)
        {
            this.ShowWebHelp();
        }

        /// <summary>
        /// The address comes from the application configuration. Any failure to open it shows a
        /// message pointing at the preferences and the connection.
        /// </summary>
        private void ShowWebHelp()
        {
            string online = string.Empty;
            online = appManager.Configuration.OnlineHelpForPlayerUrl;

            try
            {
                Process.Start(online);
            }
            catch (Exception)
            {
                MessageBox.Show("Unable to access online help." + Environment.NewLine +
                    "Please check the online help settings in preferences and your internet connection.",
                    "Online Help",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }

		private void loadScenMenuItem_Click(object sender, System.EventArgs e)
		{
			// saveCheck returns Cancel only when the user cancelled the save prompt. Yes or No
			// both go on to the load.
			if(DialogResult.Cancel == this.saveCheck()) return;

			this.loadScenarioShowDialog();
        }

		private void newScenMenuItem_Click(object sender, System.EventArgs e)
		{
			if(DialogResult.Cancel == this.saveCheck()) return;
			this.appManager.LoadNewScenario();
        }

		/// <summary>
		/// Cancel at the save prompt keeps the window open. In player mode with saving forbidden
		/// the user is asked to confirm quitting instead. The hot key is released only when the
		/// close really goes ahead.
		/// </summary>
		private void GalveZaForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(DialogResult.Cancel == this.saveCheck())
			{
				e.Cancel = true;
			}
			else
			{
                if (!BuilderMode && savingForbidden)
                {
                    MessageBoxUtils msgBoxHelper = new MessageBoxUtils(this.TopLevelControl, appManager);

                    if (DialogResult.No == msgBoxHelper.ShowYesNoQuestionBox(
                        "Quit scenario now?"))
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                // Must use the same handle and id as the constructor's RegisterHotKey, or the key
                // stays registered.
                UnregisterHotKey(this.Handle, this.GetType().GetHashCode()); 
			}
		}

		/// <summary>
		/// Runs after construction, when the window is about to show. It shows the splash screen,
		/// checks registration (which may set trial mode), and in builder mode shows the trial
		/// notice and the property viewer. Only then does it load any command-line file, so the
		/// load sees the final TrialMode.
		/// </summary>
		private void GalveZaForm_Load(object sender, System.EventArgs e)
		{
            if (appManager.Configuration.ShowSplashScreen)
                new SplashScreen().ShowDialog(this);

            checkRegistration();

			if(true == this.builderMode)
			{
                if (appManager.TrialMode)
                {
                    this.formTitlePrefix = this.appManager.ApplicationName + " 2.0.0";
                    this.Text = this.formTitlePrefix + " - " + appManager.ScenarioTracker.CurrentScenario.Name;

                    // Regex.Unescape turns escape sequences such as \n in the language string into
                    // real characters after the numbers are inserted.
                    msgBoxHelper.ShowInformationBox(
                        System.Text.RegularExpressions.Regex.Unescape(string.Format(appManager.GetLangString("TrialModeIntroMessage"), 3, 2, 2)));
                }
                
                
                // Player mode skips this. The property viewer stays hidden because the BuilderMode
                // setter set its visibility to false.
                this.propViewerForm.Show();
            }

            if (loadLater != null)
            {
                loadScenario(loadLater.FullName);
                loadLater = null;
            }
		}

        /// <summary>
        /// Disposes the designer container, which holds the main menu created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gets called only when the global hotkey is pressed, hence we may toggle here with abandon
        /// </summary>
        protected override void WndProc(ref Message m) 
        {
            // 0x0312 is the Win32 WM_HOTKEY message. Only one hot key is registered, so any such
            // message means Ctrl+Tab. The message still goes on to the base handler.
            if (m.Msg == 0x0312) 
            {
                toggleBuilderMode();
            }
            base.WndProc(ref m);
        }

		/// <summary>
		/// Requests the opposite mode, then sets the menus from builderMode as it stands
		/// afterwards. If the request was dropped because a switch was still pending, the menus
		/// keep showing the true mode.
		/// </summary>
		private void toggleBuilderMode()
		{
            BuilderMode = !builderMode;

            bldrModeMnuItm.Enabled = !builderMode;
            plyrModeMnuItm.Enabled = builderMode;

			this.plyrModeMnuItm.Checked = !builderMode;
			this.bldrModeMnuItm.Checked = builderMode;
		}

        /// <summary>
        /// Compiled only when DEBUG is defined, as it is at the top of this file. It re-shows the
        /// View State item that the constructor hid.
        /// </summary>
        [Conditional("DEBUG")]
        private void showDebugControls()
        {
			this.viewStateMnuItm.Visible = true;
        }

        private void StyleConfiguration_StyleChanged(object sender, EventArgs e)
        {
            this.BackColor = this.appManager.StyleConfiguration.MainInterfaceColour;
        }

        private void saveScenMenuItem_Click(object sender, System.EventArgs e)
		{
			// A scenario that has never been saved has no path, so Save falls back to Save As.
			if(appManager.LastSavedAs == "")
				this.saveAScenarioAs();
			else
				this.saveAScenario();
        }

		/// <summary>
		/// Returns OK without asking when nothing is dirty or saving is forbidden. Otherwise it
		/// returns the user's Yes, No or Cancel, and Yes saves first. Callers stop only on Cancel.
		/// </summary>
		private DialogResult saveCheck()
		{
			DialogResult savePrompt = DialogResult.OK;

            if (this.appManager.Dirty && !savingForbidden)
			{
                savePrompt = MessageBox.Show(this, this.appManager.GetLangString("SaveQuestionMessage"), this.appManager.GetLangString("SaveQuestionTitle"), MessageBoxButtons.YesNoCancel);

                if(DialogResult.Yes == savePrompt) this.saveAScenario();
			}

            return savePrompt;
        }

        private void saveasMnuItm_Click(object sender, System.EventArgs e)
        {
            this.saveAScenarioAs();
        }

        private void viewStateMnuItm_Click(object sender, System.EventArgs e)
        {
            this.stateViewer.ShowDialog();
        }

		private void plyrModeMnuItm_Click(object sender, System.EventArgs e)
		{
			this.toggleBuilderMode();
		}

        private void showPropPnlMnuItm_Click(object sender, System.EventArgs e)
        {
            // The location is half the form's width and height, taken as screen coordinates, not
            // relative to this window.
            this.propViewerForm.Location = new Point(this.Width / 2, this.Height / 2);
            this.propViewerForm.Visible = true;
        }

        private void resetStateMnuItm_Click(object sender, System.EventArgs e)
        {
            this.appManager.ScenarioTracker.ResetState();
            // Back where the scenario starts, no item or action current, with the tracker's own
            // signals (as after a load).
            this.appManager.ScenarioTracker.OnScenarioStarted(EventArgs.Empty);
            this.appManager.ScenarioTracker.SelectInitialLocation();
            this.appManager.ScenarioTracker.CurrentItem = Item.Empty;
        }

        private void prefMnuItm_Click(object sender, System.EventArgs e)
        {
            preferences.ShowDialog();
        }

        private void scenarioInformationStatusBar1_ExpandContractClicked(object sender, EventArgs e)
        {
            // The setter relayouts only when the value changes, so each click flips between the
            // two layouts.
            this.MaximizedContent = !this.MaximizedContent;
        }

        /// <summary>
        /// Takes the tracker's current scenario at the time of the event as the outgoing one and
        /// the event's object as the incoming one. It moves the rename listener across, updates the
        /// title and adopts the new scenario's stored panel sizes before the relayout. If there is
        /// no outgoing scenario, nothing is unhooked.
        /// </summary>
        private void ScenarioTracker_ScenarioChanged(object sender, ScenarioObjectEventArgs e)
        {
            Scenario oldScen = appManager.ScenarioTracker.CurrentScenario;
            Scenario newScen = (Scenario)e.ChangedObject;

            if (null != oldScen)
            {
                removeScenarioListeners(oldScen);
            }

            addScenarioListeners(newScen);

            setTitleBarText(newScen.Name);

            desiredTabPnlWidth = newScen.TabPanelWidth;
            desiredTopLeftWindowWidth = newScen.MapWindowWidth;
            desiredTopSectionHeight = newScen.MapWindowHeight;

            doLayout();
        }

        private void scen_NameChanged(object sender, EventArgs e)
        {
            setTitleBarText(((Scenario)sender).Name);
        }

        private void ScenarioTracker_ScenarioEnded(object sender, EventArgs e)
        {
            // The same as !builderMode || !DisableEndScenarioInBuilder. Player mode always
            // delivers the summary, and builder mode does so unless the configuration turns it
            // off.
            if ((builderMode && !appManager.Configuration.DisableEndScenarioInBuilder) || !builderMode)
            {
                appManager.ReportKeeper.DeliverUserSummary(ApplicationManager.ApplicationDirectory);
            }
        }

		#endregion
	}
}
