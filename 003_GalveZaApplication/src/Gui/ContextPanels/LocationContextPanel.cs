/*
 * A WinForms panel that shows and edits one Location: its name, icon, environment background,
 * portal map, prerequisites, visited and not-visited feedback text, and content page. Assigning
 * SelectedLocation unhooks the previous location's change events, hooks the new one's and refills
 * every control. From then on, Location events push changes into the controls, while Leave,
 * KeyPress and CheckedChanged handlers write user edits back. The icon and background buttons
 * share one context menu, and the changingIcon flag records which button opened it. appManager is
 * used while filling controls for a non-empty location, so SetAppManager needs to run before one
 * is selected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using GalveZa.Application;
using GalveZa.Application.Gui.Forms;
using GalveZa.Application.Utils;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Core;
using Path = System.IO.Path;
using ZenneNexPCommon.Application.Gui.DataViews;
using ZenneNexPCommon.Application.Utils;

namespace GalveZa.Application.Gui.ContextPanels
{
	/// <summary>
	/// Summary description for LocationContextPanel.
	/// </summary>
	public class LocationContextPanel : UserControl, IRequireAppMan
	{
		#region Private Members
	
		/// <summary>
		/// Null until SetAppManager; supplies the scenario tracker, configuration limits and the
		/// repeated-content-page setting.
		/// </summary>
		private ApplicationManager appManager                       = null;
		/// <summary>
		/// Starts as Location.Empty; both Empty and null mean nothing is selected, and listener
		/// hookup is skipped for either.
		/// </summary>
		private Location          _location                         = ZenneNexPCommon.Application.Core.Location.Empty;

    /// <summary>
    /// Set true by the icon button and false by the background button just before the shared menu
    /// opens; both image-picking paths read it to choose between ChangeIcon and
    /// ChangeEnvironmentBackground.
    /// </summary>
    private bool              changingIcon                      = false;
    
    #region designer created private members

    private System.ComponentModel.IContainer components;
    private ToolTip toolTip1;
    private OpenFileDialog openFileDialog;
    private CheckBox lcnUseIcn;
    private PictureBox lcnEnvironBgPicBox;
    private Label lcnEnvironLabel;
    private PictureBox lcnImageIconPicBox;
    private Label lcnImageIconLabel;
    private TextBox lcnNameBox;
    private Label lcnNameLabel;
    private TextBox feedbackIf;
    private Label feedbackIfLbl;
    private Label feedbackIfNotLbl;
    private TextBox feedbackIfNot;

    private LocationPrereqsPanel locationPrereqsPanel;
    private PropertiesAddBtn changeIconBtn;
    private PropertiesCrossBtn resetIconBtn;
    private PropertiesCrossBtn resetEnvBackgroundBtn;
    private PropertiesAddBtn changeEnvBackgroundBtn;
    private CheckBox isPortalChkBx;
    private ComboBox portalMapCmbBx;
    private ComboBox contentPgCmbBx;
    private Label contentPgLbl;
    private Button contentPgRnBtn;
    /// <summary>
    /// Shared by the icon and background buttons; its two items only pick the image source, not the
    /// target.
    /// </summary>
    private ContextMenuStrip insertMediaCMS;
    private ToolStripMenuItem mediaInsertFromFileSystemMI;
    private ToolStripMenuItem mediaInsertFromMediaLibraryMI;

		#endregion
    
    #endregion

		#region Properties
		
		public Location SelectedLocation
		{
			get { return _location; }
			// Listeners come off before the field is replaced, so the old location's events stop
			// writing into controls that now show the new one. Assigning null skips both listener
			// steps, and fillControls then returns without touching the controls.
			set { removeListeners();
				  _location = value;
				  addListeners();
				  fillControls();
			}
		}

		#endregion

		#region Constructors

		public LocationContextPanel()
		{
			InitializeComponent();
			// Runs after InitializeComponent because it configures lcnNameBox, which only exists
			// once the designer code has created it.
			initComponents();
		}

    #endregion

		#region Public Methods
    
    public void SetAppManager( ApplicationManager appManager )
    {
        this.appManager = appManager;
        // The prerequisites panel gets the same manager so it can resolve scenario objects on its
        // own.
        this.locationPrereqsPanel.SetAppManager( appManager );
    }

    public void SetFocusNameBox()
    {
        this.lcnNameBox.Focus();
    }
		
		#endregion

		#region Event Handlers

		private void addListeners()
		{
			// Each subscription here has a matching removal in removeListeners. A new EventHandler
			// for the same target and method compares equal, so the removal detaches it.
			if( ZenneNexPCommon.Application.Core.Location.Empty == _location || null == _location )
				return;

      _location.NameChanged += new EventHandler( _location_NameChanged );
      _location.UseIconChanged += new EventHandler( _location_UseIconChanged );  
      _location.IconImageChanged += new EventHandler( _location_IconImageChanged );  
      _location.EnvironmentImageChanged += new EventHandler( _location_EnvironmentImageChanged );

      _location.PrereqsChanged += new EventHandler( _location_PrereqsChanged );
      _location.FeedbackIfDoneChanged += new EventHandler( _location_FeedbackIfDoneChanged );
      _location.FeedbackIfNotDoneChanged += new EventHandler( _location_FeedbackIfNotDoneChanged );
		}
    
    private void fillContentPageCmbBx()
    {
        // The handler is detached while the list is rebound, so assigning DataSource and
        // SelectedItem neither prompts about report items nor overwrites ContentPageName. It is
        // reattached at the end.
        this.contentPgCmbBx.SelectedIndexChanged -= new EventHandler(contentPgCmbBx_SelectedIndexChanged);

        DirectoryInfo htmlDir = new DirectoryInfo(
                        Path.Combine(
                            ApplicationManager.ScenarioDirectory, "HTML") );
        FileInfo currentFile = new FileInfo( _location.ContentPageAbsolutePath );
					
		// All files matching *.htm* anywhere under the scenario's HTML folder are collected. Only
		// the first file named debrief.html is dropped, and the break right after Remove ends the
		// loop before the enumerator is used again.
		List < FileInfo > htmlFileList = new List<FileInfo>(htmlDir.GetFiles( "*.htm*", SearchOption.AllDirectories) );
		foreach ( FileInfo file in htmlFileList )
		{
			if ( file.Name == "debrief.html")
			{
				htmlFileList.Remove(file);
				break;
			}
		}

        // When pages may not be shared, each other provider removes the first listed file with the
        // same name as its page. For example, with [intro.html, map.html, outro.html], another
        // provider on intro.html and this location on map.html, the result is [map.html,
        // outro.html].
        if ( !appManager.AllowRepeatedContentPages )
        {
			foreach (IContentProvider provider in this.appManager.ScenarioTracker.GetAllContentProviders())
			{
				if (provider != this.SelectedLocation)
				{
					foreach (FileInfo file in htmlFileList)
					{
						if (provider.ContentPageName == file.Name)
						{
							htmlFileList.Remove(file);
							break;
						}
					}
				}
			}
        }

        // Sorting is done here by file name, so the designer's Sorted setting is switched off
        // before binding.
        htmlFileList.Sort(delegate(FileInfo a, FileInfo b) { return string.Compare(a.Name, b.Name); });
        contentPgCmbBx.Sorted = false;
        contentPgCmbBx.DataSource = htmlFileList;
        contentPgCmbBx.DisplayMember = "Name";
        
		// Matching is by file name only. If nothing matches, the combo keeps whatever item binding
		// selected by default.
		foreach (FileInfo file in htmlFileList)
        {
            if (file.Name == currentFile.Name)
            {
                contentPgCmbBx.SelectedItem = file;
                break;
            }
        }

        contentPgCmbBx.SelectedIndexChanged += new EventHandler(contentPgCmbBx_SelectedIndexChanged);

    }
		
    private void fillControls()
		{
            // Null returns before SuspendLayout, leaving the controls and Enabled as they were.
            if (null == _location)
                return;

            SuspendLayout();

            bool isEmpty = ( _location == ZenneNexPCommon.Application.Core.Location.Empty );
            if( !isEmpty )
            {
                // A view is created on demand because the icon shown below is read from the
                // LocationView cast of GetView.
                if (null == _location.GetView())
                {
                    _location.SetupView(appManager);
                }

                this.lcnNameBox.Text = _location.Name;

                feedbackIf.Text = _location.FeedbackIfDone;
                feedbackIfNot.Text = _location.FeedbackIfNotDone;


                locationPrereqsPanel.UpdateScenDataObj(_location);
                locationPrereqsPanel.UpdatePrereqs(_location.Name);

                // The prerequisites list is found by control name. Each prerequisite without a
                // dependavailability attribute gets 0, and every one except the first that lacks
                // dependonOperator gets 0. Each is then pushed back through UpdatePrerequisite.
                ListBox list=locationPrereqsPanel.Controls["prereqsListBox"] as ListBox;
                for(int i=0;i< list.Items.Count; i++)
                {
                    Prereq prereq=list.Items[i] as Prereq;
                    if(prereq.Attributes["dependavailability"]==null)
                        prereq.Attributes["dependavailability"]=0;

                    if(i!=0)
                        if(prereq.Attributes["dependonOperator"]==null)
                            prereq.Attributes["dependonOperator"]=0;

                    locationPrereqsPanel.UpdatePrerequisite(prereq);
                }

                this.lcnImageIconPicBox.Image = ((LocationView)_location.GetView()).Image;
                this.lcnEnvironBgPicBox.Image = _location.EnvironmentBG;
                this.lcnUseIcn.Checked = _location.UseIcon;

                // Setting Checked to its current value raises no CheckedChanged. So when the box
                // was checked and stays checked, the handler is called directly to rebind the map
                // combo for the new location. Moving from unchecked to checked raises the event on
                // its own.
                bool wasPortal = this.isPortalChkBx.Checked;
                this.isPortalChkBx.Checked = _location.PortalLocationMapId != "";
                if (wasPortal && this.isPortalChkBx.Checked)
                    this.isPortalChkBx_CheckedChanged(this.isPortalChkBx, EventArgs.Empty);
                this.fillContentPageCmbBx();
            }
            else
            {
                this.lcnImageIconPicBox.Image = null;
                this.lcnEnvironBgPicBox.Image = null;
                this.lcnNameBox.Text = "";

                this.feedbackIf.Text = "";
                this.feedbackIfNot.Text = "";

                this.isPortalChkBx.Checked = false;
            }

            // The whole panel is disabled while the Empty location is shown.
            this.Enabled = !isEmpty;

            ResumeLayout(false);
		}

    private void initComponents()
    {
        // Location names are capped at 30 characters in the editor.
        this.lcnNameBox.MaxLength = 30;
    }
		
    private void removeListeners()
    {
        // Mirrors addListeners; the same Empty or null guard keeps the two lists of subscriptions
        // in step.
        if( ZenneNexPCommon.Application.Core.Location.Empty == _location || null == _location )
            return;

        _location.NameChanged -= new EventHandler( _location_NameChanged );
        _location.UseIconChanged -= new EventHandler( _location_UseIconChanged );  
        _location.IconImageChanged -= new EventHandler( _location_IconImageChanged );  
        _location.EnvironmentImageChanged -= new EventHandler( _location_EnvironmentImageChanged );

        _location.PrereqsChanged -= new EventHandler( _location_PrereqsChanged );
        _location.FeedbackIfDoneChanged -= new EventHandler( _location_FeedbackIfDoneChanged );
        _location.FeedbackIfNotDoneChanged -= new EventHandler( _location_FeedbackIfNotDoneChanged );
    }

    private void _location_NameChanged( object sender, EventArgs e )
    {
        lcnNameBox.Text = _location.Name;
    }

    private void _location_PrereqsChanged( object sender, EventArgs e )
    {
			// Uses the sender's string form, not _location, to refresh the prerequisites.
			locationPrereqsPanel.UpdatePrereqs(sender.ToString());
    }

    private void _location_UseIconChanged( object sender, EventArgs e )
    {
        lcnUseIcn.Checked = _location.UseIcon;
    }

    private void _location_IconImageChanged( object sender, EventArgs e )
    {
        // Reads _location.Icon, while fillControls reads the image from the location's view.
        lcnImageIconPicBox.Image = _location.Icon;
    }

    private void _location_EnvironmentImageChanged( object sender, EventArgs e )
    {
        lcnEnvironBgPicBox.Image =_location.EnvironmentBG;
    }

    private void _location_FeedbackIfDoneChanged( object sender, EventArgs e )
    {
        feedbackIf.Text = _location.FeedbackIfDone;
    }

    private void _location_FeedbackIfNotDoneChanged( object sender, EventArgs e )
    {
        feedbackIfNot.Text = _location.FeedbackIfNotDone;
    }

    /// <summary>
    ///  Change the icon image
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void changeIconBtn_Click(object sender, EventArgs e)
    {
        this.changingIcon = true;

        // The menu opens just below the button; the chosen item then runs the path that reads
        // changingIcon.
        this.insertMediaCMS.Show(this.changeIconBtn, 0, this.changeIconBtn.Height);
    }
    
    private void ChangeImageFromFileSystem()
    {
        // Cancelling the dialog changes nothing.
        this.openFileDialog.Filter = Utils.CommonUtils.GetImageFilesFilter();
        this.openFileDialog.Multiselect = false;

        // Display the OpenFile dialog 
        if (this.openFileDialog.ShowDialog() == DialogResult.OK)
        {
            if (changingIcon)
            {
                ChangeIcon(this.openFileDialog.FileName);
            }
            else
            {
                ChangeEnvironmentBackground(this.openFileDialog.FileName);
            }
        }
    }

    private void ChangeIcon(string fileName)
    {
        FileInfo fileInfo = new FileInfo(fileName);

        // The stored path always ends in .gif, whatever the chosen file's extension. For example,
        // C:\pics\tower.png is stored as Media\Icons\tower.gif. The picture box is updated
        // directly as well.
        Image iconImage = ApplicationManager.LoadExternalIconImage(fileName);
        string iconDir = Path.Combine( "Media", "Icons" );
        this._location.SetIconImage(
        Path.Combine(iconDir, Path.ChangeExtension(Path.GetFileName(fileName), ".gif")),
        iconImage);

        this.lcnImageIconPicBox.Image = iconImage;
    }

    private void ChangeEnvironmentBackground(string fileName)
    {
        // The image is loaded from the chosen path. The resize, however, targets the file of the
        // same name under the scenario's Media folder, and the location records the relative Media
        // path.
        Image environmentImage = ApplicationManager.LoadExternalImage(fileName);

        string fileNameStr = Path.GetFileName(fileName);
        string mediaDirectory = Path.Combine(ApplicationManager.ScenarioDirectory, "Media");

        Size maximumSize = new Size();
        maximumSize.Width = appManager.Configuration.RecommendedMaximumImageWidth;
        maximumSize.Height = appManager.Configuration.RecommendedMaximumImageHeight;
        
        bool keepAspectRatio = appManager.Configuration.KeepAspectRatioOnResize;
        Utils.CommonUtils.ResizeImageIfNeeded(Path.Combine(mediaDirectory, fileNameStr), maximumSize, keepAspectRatio, true);

        // The picture box is not set here; it refreshes through EnvironmentImageChanged when the
        // location raises that event.
        this._location.SetEnvironImage(Path.Combine("Media", fileNameStr), environmentImage);
    }

  private void ChangeImageFromMediaLibrary()
  {
      using (MediaLibraryDialog mediaLibraryDialog = new MediaLibraryDialog())
      {
          mediaLibraryDialog.MultiSelect = false;
          if (mediaLibraryDialog.ShowDialog() == DialogResult.OK)
          {
              if (changingIcon)
              {
                  // With MultiSelect off, only the first selected file is used. The using block
                  // disposes the dialog after either outcome.
                  ChangeIcon(mediaLibraryDialog.SelectedFiles[0]);
              }
              else
              {
                  ChangeEnvironmentBackground(mediaLibraryDialog.SelectedFiles[0]);
              }
          }
      }
  }
    
    /// <summary>
    /// Change the background
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void changeBackgroundBtn_Click(object sender, EventArgs e)
    {
        // Routes the shared menu's choice to the environment background.
        this.changingIcon = false;
        
        this.insertMediaCMS.Show(this.changeEnvBackgroundBtn, 0, this.changeEnvBackgroundBtn.Height);
    }

    /// <summary>
    ///  Reset the icon to the default image
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void clearIconBtn_Click(object sender, EventArgs e)
    {
        // The default icon is read from resources embedded in LocationView's assembly. If the
        // resource is missing, the click does nothing.
        using (Stream stream = typeof(LocationView).Assembly.
                                        GetManifestResourceStream
                (
                @"ZenneNexPCommon.Application.EmbeddedResources.Media.DefaultLocation.gif"
                )
        ) //get reference to the gif to display
        {
            if (null == stream) return;

            Image image;
            using (Bitmap loaded = new Bitmap(stream))
            {
                // The bitmap is copied because a Bitmap built from a stream needs that stream kept
                // open, and both the stream and the first bitmap are disposed here.
                image = new Bitmap(loaded);
            }
            this.lcnImageIconPicBox.Image = image;
            // The default icon is stored with an empty path, which distinguishes it from a
            // file-backed icon.
            this._location.SetIconImage(@"", image);
        }
    }

    private void contentPgCmbBx_SelectedIndexChanged(object sender, EventArgs e)
    {
        //check we have report items assigned to this location.
        if( null != _location.Report  && _location.Report.ReportItems.Length > 0 )
        {
            MessageBoxUtils msgBox = new MessageBoxUtils( this.ParentForm , appManager);
			if ( msgBox.ShowYesNoQuestionBox(
				"The current content page contains report items, "  
                                + "selecting a differant content page "
                                + "will cause you to lose these report items, "
                                + "do you wish to continue?") == DialogResult.No)
			{
				foreach( FileInfo file in this.contentPgCmbBx.Items)
				{
					if( file.Name == _location.ContentPageName )
					{
						this.contentPgCmbBx.SelectedIndexChanged-= new EventHandler( this.contentPgCmbBx_SelectedIndexChanged );
						this.contentPgCmbBx.SelectedItem = file;
						this.contentPgCmbBx.SelectedIndexChanged+= new EventHandler( this.contentPgCmbBx_SelectedIndexChanged );
						break;
					}
				}
				return;
			}

            _location.Report.ReplaceAllReportItems(new ArrayList());
        }

        _location.ContentPageName = ((FileInfo)contentPgCmbBx.SelectedItem).Name;
    }

    private void contentPgRnBtn_Click(object sender, EventArgs e)
    {
        using (RenameFileDialog raf = new RenameFileDialog())
        {
            // Renaming is a copy followed by a delete. An existing target name aborts with an
            // error, and a failed copy is reported and logged with nothing else changed.
            raf.FileToRename = (FileInfo)contentPgCmbBx.SelectedItem;
            if (DialogResult.OK == raf.ShowDialog(this.ParentForm))
            {
                string filePath = Path.Combine(raf.FileToRename.DirectoryName, raf.NewFilename);

                MessageBoxUtils msgBox = new MessageBoxUtils(this.ParentForm, appManager);

                if (File.Exists(filePath))
                {
                    msgBox.ShowErrorBox("A file with that name already exists.");
                    return;
                }

                try
                {
                    raf.FileToRename.CopyTo(filePath);
                }
                catch (SystemException ue)
                {
                    msgBox.ShowErrorBox("A problem occurred whilst trying to rename the file.");
                    ErrorLogger.SharedLogError("Failed copying file, ", ue);
                    return;
                }

                //update all content pages that was using this page.
                ArrayList list = new ArrayList();
                // Actions, items and locations are all scanned, and every provider whose page name
                // matches the old name is repointed. This happens only after the copy has
                // succeeded.
                list.AddRange(this.appManager.ScenarioTracker.GetAllActions());
                list.AddRange(this.appManager.ScenarioTracker.GetAllItems());
                list.AddRange(this.appManager.ScenarioTracker.GetAllLocations());

                foreach (IContentProvider provider in list)
                {
                    if (raf.FileToRename.Name == provider.ContentPageName)
                        provider.ContentPageName = raf.NewFilename;
                }

                try
                {
                    // The old file is deleted last, so providers are never left naming a file that
                    // is gone. A failed delete is only logged, and the combo is not refreshed in
                    // that case.
                    raf.FileToRename.Delete();
                }
                catch (SystemException ue)
                {
                    ErrorLogger.SharedLogError("Failed deleteing file, ", ue);
                    return;
                }

                this.fillContentPageCmbBx();
            }
        }
    }

    private void feedbackIf_Leave(object sender, EventArgs e)
    {
        // Leaving the box commits its text.
        _location.FeedbackIfDone = feedbackIf.Text;
    }

    private void feedbackIf_KeyPress(object sender, KeyPressEventArgs e)
    {
        // Enter commits the text, and marking the key handled keeps the carriage return out of the
        // multiline box. Escape restores the stored text.
        if (e.KeyChar == '\r')
        {
            _location.FeedbackIfDone = feedbackIf.Text;
            e.Handled = true;
        }
        else if (e.KeyChar == (char)Keys.Escape)
        {
            feedbackIf.Text = _location.FeedbackIfDone;
            e.Handled = true;
        }
    }

    private void feedbackIfNot_Leave(object sender, EventArgs e)
    {
        _location.FeedbackIfNotDone = this.feedbackIfNot.Text;
    }

    private void feedbackIfNot_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
        // Same commit-on-Enter and revert-on-Escape rule as feedbackIf, for the not-visited text.
        if (e.KeyChar == '\r')
        {
            _location.FeedbackIfNotDone = this.feedbackIfNot.Text;
            e.Handled = true;
        }

        if (e.KeyChar == (char)Keys.Escape)
        {
            this.feedbackIfNot.Text = _location.FeedbackIfNotDone;
            e.Handled = true;
        }
    }

    private void isPortalChkBx_CheckedChanged(object sender, EventArgs e)
    {
        // Checking the box binds every location map, shown by Name with UniqueID as value. A
        // location with no map yet is given the first map, and that ID is written back.
        if (isPortalChkBx.Checked)
        {
            this.portalMapCmbBx.Enabled = true;

            ArrayList list = appManager.ScenarioTracker.GetAllLocationMaps();
            portalMapCmbBx.DataSource = list;
            portalMapCmbBx.DisplayMember = "Name";
            portalMapCmbBx.ValueMember = "UniqueID";

            if ( _location.PortalLocationMapId == "")
            {
                portalMapCmbBx.SelectedItem = list[0];
                _location.PortalLocationMapId = (string)portalMapCmbBx.SelectedValue;
            }
            else
            {
                portalMapCmbBx.SelectedItem =
                    this.appManager.ScenarioTracker.CurrentScenario.GetLocationMapById(this._location.PortalLocationMapId);
            }

        }
        else
        {
            // Unchecking clears the stored map ID and unbinds the combo. fillControls also calls
            // this handler directly.
            _location.PortalLocationMapId = "";
            this.portalMapCmbBx.Enabled = false;
            portalMapCmbBx.DataSource = null;
        }
    }

    private void lcnNameBox_KeyPress(object sender, KeyPressEventArgs e)
    {
        // Enter commits the name and Escape reverts the box to the stored name; Leave also
        // commits.
        if (e.KeyChar == '\r')
        {
            _location.Name = lcnNameBox.Text;
            e.Handled = true;
        }
        if (e.KeyChar == (char)Keys.Escape)
        {
            this.lcnNameBox.Text = _location.Name;
            e.Handled = true;
        }
    }

    private void lcnNameBox_Leave(object sender, EventArgs e)
    {
        _location.Name = this.lcnNameBox.Text;
    }

    private void lcnUseIcn_CheckedChanged(object sender, EventArgs e)
    {
        // Also fires when fillControls sets Checked, which writes the same value back.
        _location.UseIcon = lcnUseIcn.Checked;
    }

    private void portalMapCmbBx_SelectionChangeCommitted(object sender, EventArgs e)
    {
        // SelectionChangeCommitted fires only on a user choice, so the SelectedItem assignments in
        // isPortalChkBx_CheckedChanged do not write the ID twice.
        _location.PortalLocationMapId = (string)portalMapCmbBx.SelectedValue;
    }

    private void resetBackgroundBtn_Click(object sender, EventArgs e)
    {
        // An empty path and a null image clear the background. The picture box follows through
        // EnvironmentImageChanged.
        _location.SetEnvironImage("", null);
    }

        #endregion

    #region Windows Forms Dev Generated code
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // The components container holds the tooltip and context menu; child controls are disposed
        // by the base class through Controls.
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    #region Designer generated code

    /// <summary>
    /// Designer layout and event wiring. contentPgCmbBx gets no handler here because
    /// fillContentPageCmbBx attaches it after binding.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LocationContextPanel));
        this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
        this.contentPgRnBtn = new System.Windows.Forms.Button();
        this.resetEnvBackgroundBtn = new PropertiesCrossBtn();
        this.changeEnvBackgroundBtn = new PropertiesAddBtn();
        this.resetIconBtn = new PropertiesCrossBtn();
        this.changeIconBtn = new PropertiesAddBtn();
        this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
        this.lcnUseIcn = new System.Windows.Forms.CheckBox();
        this.lcnEnvironBgPicBox = new System.Windows.Forms.PictureBox();
        this.lcnEnvironLabel = new System.Windows.Forms.Label();
        this.lcnImageIconPicBox = new System.Windows.Forms.PictureBox();
        this.lcnImageIconLabel = new System.Windows.Forms.Label();
        this.lcnNameBox = new System.Windows.Forms.TextBox();
        this.lcnNameLabel = new System.Windows.Forms.Label();
        this.feedbackIf = new System.Windows.Forms.TextBox();
        this.feedbackIfLbl = new System.Windows.Forms.Label();
        this.feedbackIfNotLbl = new System.Windows.Forms.Label();
        this.feedbackIfNot = new System.Windows.Forms.TextBox();
        this.isPortalChkBx = new System.Windows.Forms.CheckBox();
        this.portalMapCmbBx = new System.Windows.Forms.ComboBox();
        this.contentPgCmbBx = new System.Windows.Forms.ComboBox();
        this.contentPgLbl = new System.Windows.Forms.Label();
        this.insertMediaCMS = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.mediaInsertFromFileSystemMI = new System.Windows.Forms.ToolStripMenuItem();
        this.mediaInsertFromMediaLibraryMI = new System.Windows.Forms.ToolStripMenuItem();
        this.locationPrereqsPanel = new LocationPrereqsPanel();
        ((System.ComponentModel.ISupportInitialize)(this.resetEnvBackgroundBtn)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.changeEnvBackgroundBtn)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.resetIconBtn)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.changeIconBtn)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lcnEnvironBgPicBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lcnImageIconPicBox)).BeginInit();
        this.insertMediaCMS.SuspendLayout();
        this.SuspendLayout();
        // 
        // contentPgRnBtn
        // 
        this.contentPgRnBtn.Location = new System.Drawing.Point(169, 551);
        this.contentPgRnBtn.Name = "contentPgRnBtn";
        this.contentPgRnBtn.Size = new System.Drawing.Size(20, 21);
        this.contentPgRnBtn.TabIndex = 43;
        this.contentPgRnBtn.Text = "R";
        this.toolTip1.SetToolTip(this.contentPgRnBtn, "Rename Content Page");
        this.contentPgRnBtn.UseVisualStyleBackColor = true;
        this.contentPgRnBtn.Click += new System.EventHandler(this.contentPgRnBtn_Click);
        // 
        // resetEnvBackgroundBtn
        // 
        this.resetEnvBackgroundBtn.BackColor = System.Drawing.Color.Transparent;
        this.resetEnvBackgroundBtn.Cursor = System.Windows.Forms.Cursors.Hand;
        this.resetEnvBackgroundBtn.HitImage = ((System.Drawing.Image)(resources.GetObject("resetEnvBackgroundBtn.HitImage")));
        this.resetEnvBackgroundBtn.Image = ((System.Drawing.Image)(resources.GetObject("resetEnvBackgroundBtn.Image")));
        this.resetEnvBackgroundBtn.Location = new System.Drawing.Point(104, 216);
        this.resetEnvBackgroundBtn.Name = "resetEnvBackgroundBtn";
        this.resetEnvBackgroundBtn.NormalImage = ((System.Drawing.Image)(resources.GetObject("resetEnvBackgroundBtn.NormalImage")));
        this.resetEnvBackgroundBtn.OverImage = ((System.Drawing.Image)(resources.GetObject("resetEnvBackgroundBtn.OverImage")));
        this.resetEnvBackgroundBtn.Size = new System.Drawing.Size(32, 32);
        this.resetEnvBackgroundBtn.TabIndex = 40;
        this.resetEnvBackgroundBtn.TabStop = false;
        this.toolTip1.SetToolTip(this.resetEnvBackgroundBtn, "Reset environment background");
        this.resetEnvBackgroundBtn.Click += new System.EventHandler(this.resetBackgroundBtn_Click);
        // 
        // changeEnvBackgroundBtn
        // 
        this.changeEnvBackgroundBtn.BackColor = System.Drawing.Color.Transparent;
        this.changeEnvBackgroundBtn.Cursor = System.Windows.Forms.Cursors.Hand;
        this.changeEnvBackgroundBtn.HitImage = ((System.Drawing.Image)(resources.GetObject("changeEnvBackgroundBtn.HitImage")));
        this.changeEnvBackgroundBtn.Image = ((System.Drawing.Image)(resources.GetObject("changeEnvBackgroundBtn.Image")));
        this.changeEnvBackgroundBtn.Location = new System.Drawing.Point(104, 184);
        this.changeEnvBackgroundBtn.Name = "changeEnvBackgroundBtn";
        this.changeEnvBackgroundBtn.NormalImage = ((System.Drawing.Image)(resources.GetObject("changeEnvBackgroundBtn.NormalImage")));
        this.changeEnvBackgroundBtn.OverImage = ((System.Drawing.Image)(resources.GetObject("changeEnvBackgroundBtn.OverImage")));
        this.changeEnvBackgroundBtn.Size = new System.Drawing.Size(32, 32);
        this.changeEnvBackgroundBtn.TabIndex = 39;
        this.changeEnvBackgroundBtn.TabStop = false;
        this.toolTip1.SetToolTip(this.changeEnvBackgroundBtn, "Change environment background");
        this.changeEnvBackgroundBtn.Click += new System.EventHandler(this.changeBackgroundBtn_Click);
        // 
        // resetIconBtn
        // 
        this.resetIconBtn.BackColor = System.Drawing.Color.Transparent;
        this.resetIconBtn.Cursor = System.Windows.Forms.Cursors.Hand;
        this.resetIconBtn.HitImage = ((System.Drawing.Image)(resources.GetObject("resetIconBtn.HitImage")));
        this.resetIconBtn.Image = ((System.Drawing.Image)(resources.GetObject("resetIconBtn.Image")));
        this.resetIconBtn.Location = new System.Drawing.Point(88, 128);
        this.resetIconBtn.Name = "resetIconBtn";
        this.resetIconBtn.NormalImage = ((System.Drawing.Image)(resources.GetObject("resetIconBtn.NormalImage")));
        this.resetIconBtn.OverImage = ((System.Drawing.Image)(resources.GetObject("resetIconBtn.OverImage")));
        this.resetIconBtn.Size = new System.Drawing.Size(32, 32);
        this.resetIconBtn.TabIndex = 38;
        this.resetIconBtn.TabStop = false;
        this.toolTip1.SetToolTip(this.resetIconBtn, "Reset icon");
        this.resetIconBtn.Click += new System.EventHandler(this.clearIconBtn_Click);
        // 
        // changeIconBtn
        // 
        this.changeIconBtn.BackColor = System.Drawing.Color.Transparent;
        this.changeIconBtn.Cursor = System.Windows.Forms.Cursors.Hand;
        this.changeIconBtn.HitImage = ((System.Drawing.Image)(resources.GetObject("changeIconBtn.HitImage")));
        this.changeIconBtn.Image = ((System.Drawing.Image)(resources.GetObject("changeIconBtn.Image")));
        this.changeIconBtn.Location = new System.Drawing.Point(88, 96);
        this.changeIconBtn.Name = "changeIconBtn";
        this.changeIconBtn.NormalImage = ((System.Drawing.Image)(resources.GetObject("changeIconBtn.NormalImage")));
        this.changeIconBtn.OverImage = ((System.Drawing.Image)(resources.GetObject("changeIconBtn.OverImage")));
        this.changeIconBtn.Size = new System.Drawing.Size(32, 32);
        this.changeIconBtn.TabIndex = 37;
        this.changeIconBtn.TabStop = false;
        this.toolTip1.SetToolTip(this.changeIconBtn, "Change icon");
        this.changeIconBtn.Click += new System.EventHandler(this.changeIconBtn_Click);
        // 
        // lcnUseIcn
        // 
        this.lcnUseIcn.BackColor = System.Drawing.Color.Transparent;
        this.lcnUseIcn.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.lcnUseIcn.Location = new System.Drawing.Point(128, 96);
        this.lcnUseIcn.Name = "lcnUseIcn";
        this.lcnUseIcn.Size = new System.Drawing.Size(72, 24);
        this.lcnUseIcn.TabIndex = 4;
        this.lcnUseIcn.Text = "Use icon";
        this.lcnUseIcn.UseVisualStyleBackColor = false;
        this.lcnUseIcn.CheckedChanged += new System.EventHandler(this.lcnUseIcn_CheckedChanged);
        // 
        // lcnEnvironBgPicBox
        // 
        this.lcnEnvironBgPicBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.lcnEnvironBgPicBox.Location = new System.Drawing.Point(16, 184);
        this.lcnEnvironBgPicBox.Name = "lcnEnvironBgPicBox";
        this.lcnEnvironBgPicBox.Size = new System.Drawing.Size(88, 64);
        this.lcnEnvironBgPicBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.lcnEnvironBgPicBox.TabIndex = 21;
        this.lcnEnvironBgPicBox.TabStop = false;
        // 
        // lcnEnvironLabel
        // 
        this.lcnEnvironLabel.BackColor = System.Drawing.Color.Transparent;
        this.lcnEnvironLabel.Location = new System.Drawing.Point(8, 168);
        this.lcnEnvironLabel.Name = "lcnEnvironLabel";
        this.lcnEnvironLabel.Size = new System.Drawing.Size(136, 16);
        this.lcnEnvironLabel.TabIndex = 20;
        this.lcnEnvironLabel.Text = "Environment Background:";
        // 
        // lcnImageIconPicBox
        // 
        this.lcnImageIconPicBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.lcnImageIconPicBox.Location = new System.Drawing.Point(16, 96);
        this.lcnImageIconPicBox.Name = "lcnImageIconPicBox";
        this.lcnImageIconPicBox.Size = new System.Drawing.Size(64, 64);
        this.lcnImageIconPicBox.TabIndex = 17;
        this.lcnImageIconPicBox.TabStop = false;
        // 
        // lcnImageIconLabel
        // 
        this.lcnImageIconLabel.BackColor = System.Drawing.Color.Transparent;
        this.lcnImageIconLabel.Location = new System.Drawing.Point(8, 80);
        this.lcnImageIconLabel.Name = "lcnImageIconLabel";
        this.lcnImageIconLabel.Size = new System.Drawing.Size(32, 16);
        this.lcnImageIconLabel.TabIndex = 16;
        this.lcnImageIconLabel.Text = "Icon:";
        // 
        // lcnNameBox
        // 
        this.lcnNameBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.lcnNameBox.Location = new System.Drawing.Point(48, 8);
        this.lcnNameBox.Name = "lcnNameBox";
        this.lcnNameBox.Size = new System.Drawing.Size(152, 20);
        this.lcnNameBox.TabIndex = 1;
        this.lcnNameBox.Leave += new System.EventHandler(this.lcnNameBox_Leave);
        this.lcnNameBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lcnNameBox_KeyPress);
        // 
        // lcnNameLabel
        // 
        this.lcnNameLabel.BackColor = System.Drawing.Color.Transparent;
        this.lcnNameLabel.Location = new System.Drawing.Point(8, 8);
        this.lcnNameLabel.Name = "lcnNameLabel";
        this.lcnNameLabel.Size = new System.Drawing.Size(56, 16);
        this.lcnNameLabel.TabIndex = 14;
        this.lcnNameLabel.Text = "Name:";
        // 
        // feedbackIf
        // 
        this.feedbackIf.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.feedbackIf.Location = new System.Drawing.Point(8, 384);
        this.feedbackIf.Multiline = true;
        this.feedbackIf.Name = "feedbackIf";
        this.feedbackIf.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.feedbackIf.Size = new System.Drawing.Size(192, 64);
        this.feedbackIf.TabIndex = 10;
        this.feedbackIf.Leave += new System.EventHandler(this.feedbackIf_Leave);
        this.feedbackIf.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.feedbackIf_KeyPress);
        // 
        // feedbackIfLbl
        // 
        this.feedbackIfLbl.BackColor = System.Drawing.Color.Transparent;
        this.feedbackIfLbl.Location = new System.Drawing.Point(8, 369);
        this.feedbackIfLbl.Name = "feedbackIfLbl";
        this.feedbackIfLbl.Size = new System.Drawing.Size(120, 16);
        this.feedbackIfLbl.TabIndex = 26;
        this.feedbackIfLbl.Text = "Feedback if visited";
        // 
        // feedbackIfNotLbl
        // 
        this.feedbackIfNotLbl.BackColor = System.Drawing.Color.Transparent;
        this.feedbackIfNotLbl.Location = new System.Drawing.Point(8, 452);
        this.feedbackIfNotLbl.Name = "feedbackIfNotLbl";
        this.feedbackIfNotLbl.Size = new System.Drawing.Size(136, 16);
        this.feedbackIfNotLbl.TabIndex = 24;
        this.feedbackIfNotLbl.Text = "Feedback if not visited";
        // 
        // feedbackIfNot
        // 
        this.feedbackIfNot.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.feedbackIfNot.Location = new System.Drawing.Point(8, 468);
        this.feedbackIfNot.Multiline = true;
        this.feedbackIfNot.Name = "feedbackIfNot";
        this.feedbackIfNot.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.feedbackIfNot.Size = new System.Drawing.Size(192, 64);
        this.feedbackIfNot.TabIndex = 11;
        this.feedbackIfNot.Leave += new System.EventHandler(this.feedbackIfNot_Leave);
        this.feedbackIfNot.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.feedbackIfNot_KeyPress);
        // 
        // isPortalChkBx
        // 
        this.isPortalChkBx.BackColor = System.Drawing.Color.Transparent;
        this.isPortalChkBx.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.isPortalChkBx.Location = new System.Drawing.Point(16, 32);
        this.isPortalChkBx.Name = "isPortalChkBx";
        this.isPortalChkBx.Size = new System.Drawing.Size(184, 24);
        this.isPortalChkBx.TabIndex = 2;
        this.isPortalChkBx.Text = "Use as location map portal";
        this.isPortalChkBx.UseVisualStyleBackColor = false;
        this.isPortalChkBx.CheckedChanged += new System.EventHandler(this.isPortalChkBx_CheckedChanged);
        // 
        // portalMapCmbBx
        // 
        this.portalMapCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.portalMapCmbBx.Enabled = false;
        this.portalMapCmbBx.Location = new System.Drawing.Point(16, 56);
        this.portalMapCmbBx.Name = "portalMapCmbBx";
        this.portalMapCmbBx.Size = new System.Drawing.Size(184, 21);
        this.portalMapCmbBx.TabIndex = 3;
        this.portalMapCmbBx.SelectionChangeCommitted += new System.EventHandler(this.portalMapCmbBx_SelectionChangeCommitted);
        // 
        // contentPgCmbBx
        // 
        this.contentPgCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.contentPgCmbBx.FormattingEnabled = true;
        this.contentPgCmbBx.Location = new System.Drawing.Point(8, 551);
        this.contentPgCmbBx.Name = "contentPgCmbBx";
        this.contentPgCmbBx.Size = new System.Drawing.Size(157, 21);
        this.contentPgCmbBx.Sorted = true;
        this.contentPgCmbBx.TabIndex = 41;
        // 
        // contentPgLbl
        // 
        this.contentPgLbl.BackColor = System.Drawing.Color.Transparent;
        this.contentPgLbl.Location = new System.Drawing.Point(8, 535);
        this.contentPgLbl.Name = "contentPgLbl";
        this.contentPgLbl.Size = new System.Drawing.Size(136, 16);
        this.contentPgLbl.TabIndex = 42;
        this.contentPgLbl.Text = "Content Page";
        // 
        // insertMediaCMS
        // 
        this.insertMediaCMS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mediaInsertFromFileSystemMI,
            this.mediaInsertFromMediaLibraryMI});
        this.insertMediaCMS.Name = "insertMediaCMS";
        this.insertMediaCMS.Size = new System.Drawing.Size(156, 70);
        // 
        // mediaInsertFromFileSystemMI
        // 
        this.mediaInsertFromFileSystemMI.Image = global::GalveZa.Properties.Resources.search_system_16x16;
        this.mediaInsertFromFileSystemMI.Name = "mediaInsertFromFileSystemMI";
        this.mediaInsertFromFileSystemMI.Size = new System.Drawing.Size(155, 22);
        this.mediaInsertFromFileSystemMI.Text = "From File System";
        this.mediaInsertFromFileSystemMI.Click += new System.EventHandler(this.mediaInsertFromFileSystemMI_Click);
        // 
        // mediaInsertFromMediaLibraryMI
        // 
        this.mediaInsertFromMediaLibraryMI.Image = global::GalveZa.Properties.Resources.media_library_16x16;
        this.mediaInsertFromMediaLibraryMI.Name = "mediaInsertFromMediaLibraryMI";
        this.mediaInsertFromMediaLibraryMI.Size = new System.Drawing.Size(155, 22);
        this.mediaInsertFromMediaLibraryMI.Text = "Media Library";
        this.mediaInsertFromMediaLibraryMI.Click += new System.EventHandler(this.mediaInsertFromMediaLibraryMI_Click);
        // 
        // locationPrereqsPanel
        // 
        this.locationPrereqsPanel.BackColor = System.Drawing.Color.OldLace;
        this.locationPrereqsPanel.Location = new System.Drawing.Point(8, 256);
        this.locationPrereqsPanel.Name = "locationPrereqsPanel";
        this.locationPrereqsPanel.Size = new System.Drawing.Size(192, 107);
        this.locationPrereqsPanel.TabIndex = 9;
        // 
        // LocationContextPanel
        // 
        this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
        this.Controls.Add(this.contentPgRnBtn);
        this.Controls.Add(this.contentPgLbl);
        this.Controls.Add(this.contentPgCmbBx);
        this.Controls.Add(this.portalMapCmbBx);
        this.Controls.Add(this.isPortalChkBx);
        this.Controls.Add(this.resetEnvBackgroundBtn);
        this.Controls.Add(this.changeEnvBackgroundBtn);
        this.Controls.Add(this.resetIconBtn);
        this.Controls.Add(this.changeIconBtn);
        this.Controls.Add(this.locationPrereqsPanel);
        this.Controls.Add(this.lcnUseIcn);
        this.Controls.Add(this.lcnEnvironBgPicBox);
        this.Controls.Add(this.lcnEnvironLabel);
        this.Controls.Add(this.lcnImageIconPicBox);
        this.Controls.Add(this.lcnImageIconLabel);
        this.Controls.Add(this.lcnNameBox);
        this.Controls.Add(this.lcnNameLabel);
        this.Controls.Add(this.feedbackIf);
        this.Controls.Add(this.feedbackIfLbl);
        this.Controls.Add(this.feedbackIfNotLbl);
        this.Controls.Add(this.feedbackIfNot);
        this.Name = "LocationContextPanel";
        this.Size = new System.Drawing.Size(208, 576);
        ((System.ComponentModel.ISupportInitialize)(this.resetEnvBackgroundBtn)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.changeEnvBackgroundBtn)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.resetIconBtn)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.changeIconBtn)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lcnEnvironBgPicBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lcnImageIconPicBox)).EndInit();
        this.insertMediaCMS.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion

    #endregion

    private void mediaInsertFromFileSystemMI_Click(object sender, EventArgs e)
    {
        // Which image is replaced depends on changingIcon, set by the button that opened the menu.
        ChangeImageFromFileSystem();
    }

    private void mediaInsertFromMediaLibraryMI_Click(object sender, EventArgs e)
    {
        // The media library path is routed by the same changingIcon flag.
        ChangeImageFromMediaLibrary();
    }


	}
}
