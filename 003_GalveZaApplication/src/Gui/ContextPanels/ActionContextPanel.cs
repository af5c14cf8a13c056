/*
 * Edits one scenario action at a time through a panel of text boxes, a check box, a prerequisites
 * sub-panel and a content-page combo box. Assigning SelectedAction unhooks the previous action's
 * change events, hooks the new one's and refills the controls. Changes made to the action
 * elsewhere flow back into the boxes, while the handlers here write Enter-key or focus-loss edits
 * into the action. SetAppManager must be called before a real action is shown, because filling the
 * content-page list, reordering and renaming all read the manager and its scenario tracker. A
 * static list of final-task action names is shared by every instance of the panel.
 */
namespace GalveZa.Application.Gui.ContextPanels
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.IO;
  using System.Windows.Forms;

  using ZenneNexPCommon.Application.Context;
  using ZenneNexPCommon.Application.Core;
  using Path = System.IO.Path;
  using ZenneNexPCommon.Application.Utils;

  using GalveZa.Application.Gui.Forms;
  using GalveZa.Application.Utils;


  using Action = ZenneNexPCommon.Application.Core.Action;


  // -- this panel provides the data entry boxes for each action description selected.
  // -- All functions for handling user interface interation with the action descriptions are seperatly grouped here.


  public class ActionContextPanel : UserControl, IRequireAppMan
  {

    // -- General variable

    private ApplicationManager appManager;

    /// <summary>
    /// Holds the tool tip created in InitializeComponent, so Dispose can release it along with the
    /// panel.
    /// </summary>
    private IContainer components;
    private OpenFileDialog openFileDialog;

    /// <summary>
    /// Names of actions flagged as final tasks. It is static, so every panel instance sees the same
    /// list. Only the IsFinalTaskChanged handler changes it, adding a name when the flag is set and
    /// removing it when the flag is cleared, and entries are matched as exact name strings.
    /// </summary>
    public static List<string> actionnames = new List<string>();
    private ToolTip toolTip1;
    private TextBox feedbackIf;
    private ActionPrereqsPanel actionPrereqsPanel;
    private CheckBox actnFinalTaskChkBx;
    private TextBox actnTimeCostBox;
    private TextBox actnMnyCostBox;
    private Label actnTimeCostLbl;
    private Label actnMnyCostLbl;
    private TextBox actnNameBox;
    private Label actnNameLbl;
  	
  	
    private Label listPositionLbl;
    private Label feedbackIfLbl;
    private Label feedbackIfNotLbl;
    private TextBox feedbackIfNot;
    private PictureBoxButton moveDownBtn;
    private PictureBoxButton moveUpBtn;
    private Button contentPgRnBtn;
    private Label contentPgLbl;
    private ComboBox contentPgCmbBx;



    // -- Context variable


    // --SelectedAction
    private Action _action = Action.Empty;
    /// <summary>
    /// The setter's order matters: detach from the old action, store the new one, attach to it,
    /// then refill the controls from it.
    /// </summary>
    public Action SelectedAction
    {
      set
      {
        // This must run before the field is replaced; otherwise the old action would keep calling
        // handlers that now read and display the new action.
        removeListeners();
        this._action = value;
        addListeners();
        // Refilling last means the controls show the new action's values and the panel is enabled
        // or disabled to match it.
        fillControls();
      }
      get
      {
        return this._action;
      }
    }








    // ------------------------------------------
    // -- Constructor
    public ActionContextPanel()
    {
      // InitializeComponent builds the controls and wires their handlers; initComponents adds
      // nothing further.
      InitializeComponent();
      initComponents();
    }


    // ------------------------------------------
    // Sets the  context panel so that it be usefull by providing it with the application manager
    public void SetAppManager(ApplicationManager appManager)
    {
      this.appManager = appManager;
      // The prerequisites sub-panel gets the same manager, so both panels work against one
      // scenario.
      this.actionPrereqsPanel.SetAppManager(appManager);
    }




    // ------------------------------------------
    // -- Action related functions

    private void addListeners()
    {
      // The Empty sentinel and null get no subscriptions; removeListeners uses the same guard, so
      // every add is paired with a remove.
      if (Action.Empty == this._action || null == this._action)
        return;
      //--attribute events
      _action.NameChanged += new EventHandler(_action_NameChanged);
      _action.PrereqsChanged += new EventHandler(_action_PrereqsChanged);
      _action.CostChanged += new EventHandler(_action_CostChanged);
      _action.TimeChanged += new EventHandler(_action_TimeChanged);
      _action.IsFinalTaskChanged += new EventHandler(_action_IsFinalTaskChanged);
      _action.FeedbackIfDoneChanged += new EventHandler(_action_FeedbackIfDoneChanged);
      _action.FeedbackIfNotDoneChanged += new EventHandler(_action_FeedbackIfNotDoneChanged);
    }

    // ------------------------------------------
    // -- Content pages combo box functions

    private void fillContentPageCmbBx()
    {
      // create a  list of all the htm and html files in the "HTML" folder
      this.contentPgCmbBx.SelectedIndexChanged -= new System.EventHandler(contentPgCmbBx_SelectedIndexChanged);
      // The content pages are the files under the scenario's HTML folder.
      DirectoryInfo dirInfo = new DirectoryInfo(Path.Combine(ApplicationManager.ScenarioDirectory, "HTML"));
      // Only the Name of this FileInfo is used, to reselect the action's current page further
      // down.
      FileInfo fileInfo = new FileInfo(this._action.ContentPageAbsolutePath);
      // The pattern "*.htm*" matches both .htm and .html, and subfolders are searched too. Files
      // with the same name in different subfolders therefore each appear.
      List<FileInfo> files = new List<FileInfo>(dirInfo.GetFiles("*.htm*", SearchOption.AllDirectories));

      // remove any files called debrief.html from the list - it shouldn't be avalible for attachment to an action.
      foreach (FileInfo file in files)
      {
        // The comparison is exact and case-sensitive, and only the first match is removed. The
        // break is required because a List enumerator throws on its next step after the list has
        // been modified.
        if (file.Name == "debrief.html")
        {
          files.Remove(file);
          break;
        }
      }

      // remove any html content pages that have been selected by other actions, so that 
      // the user may not select identicle html content pages for diffrent actions.
      if (!appManager.AllowRepeatedContentPages)
      {
        // When repeated pages are not allowed, the files already used by other providers are
        // removed from the choices.
        IList contentProvidersList = appManager.ScenarioTracker.GetAllContentProviders();

        foreach (IContentProvider provider in contentProvidersList)
        {
          // we do not want to remove the content page for the current-selected-action
          if (provider != this.SelectedAction)
          {
            foreach (FileInfo file in files)
            {
              // Matching is by file name only. For example, if another action uses intro.html and
              // the selected action uses page1.html, intro.html is dropped while page1.html stays
              // offered.
              if (provider.ContentPageName == file.Name)
              {
                files.Remove(file);
                break;
              }
            }

          }

        } // end of action page for-each
      }// end of allowrepeated content page if

      // Sorting ignores case under the current culture, so b.htm and A.htm are listed as A.htm,
      // b.htm.
      files.Sort((a, b) => string.Compare(a.Name, b.Name, StringComparison.CurrentCultureIgnoreCase));
      // DisplayMember shows the file names while each item stays a FileInfo, which the selection
      // and rename handlers cast back.
      contentPgCmbBx.DataSource = files;
      contentPgCmbBx.DisplayMember = "Name";
      // select the action's content page

      foreach (FileInfo file in files)
      {
        // If the action's page is not in the filtered list, no explicit selection is made here.
        if (file.Name == fileInfo.Name)
        {
          contentPgCmbBx.SelectedItem = file;
          break;
        }
      }

      // The handler is reattached only now, because it is removed at the top of this method. That
      // keeps the data-source swap and the reselection from reaching
      // contentPgCmbBx_SelectedIndexChanged, which would rename the action's page or prompt about
      // report items.
      this.contentPgCmbBx.SelectedIndexChanged += new System.EventHandler(contentPgCmbBx_SelectedIndexChanged);
    }

    // ------------------------------------------
    // -- Primary fill-controls-with-attribute method
    private void fillControls()
    {
      // -- guard against flicking using suspend/resume layout
      if (null == this._action)
        return;

      // Empty is a sentinel action; it disables the panel instead of leaving it blank and
      // editable.
      bool emptyAction = (Action.Empty == this._action);
      // Layout is suspended while many controls change and resumed with false at the end, so no
      // immediate layout pass is forced.
      this.SuspendLayout();

      if (!emptyAction)
      {


        //-- attributes  
        this.actnNameBox.Text = this._action.Name;
        this.feedbackIf.Text = this._action.FeedbackIfDone;
        this.feedbackIfNot.Text = this._action.FeedbackIfNotDone;
        // Cost and Time are shown as plain integers; setActionCost and setActionTime parse them
        // back.
        this.actnMnyCostBox.Text = this._action.Cost.ToString();
        this.actnTimeCostBox.Text = this._action.Time.ToString();
        this.actnFinalTaskChkBx.Checked = this._action.IsFinalTask;
        this.feedbackIf.Text = this._action.FeedbackIfDone;
        this.feedbackIfNot.Text = this._action.FeedbackIfNotDone;

        //-- 2. Prerequisite controls

        this.actionPrereqsPanel.UpdateScenDataObj(this._action);
        // The sub-panel receives the action object first, then reloads its prerequisite list keyed
        // by the action's name.
        this.actionPrereqsPanel.UpdatePrereqs(this._action.Name);

        // This relies on the sub-panel containing a child ListBox named prereqsListBox whose items
        // are Prereq objects.
        ListBox actionPrereqslistBox = this.actionPrereqsPanel.Controls["prereqsListBox"] as ListBox;
        for (int i = 0; i < actionPrereqslistBox.Items.Count; i++)
        {
          Prereq prereq = actionPrereqslistBox.Items[i] as Prereq;

          //Default values for the XML
          if (prereq.Attributes["dependavailability"] == null)
            prereq.Attributes["dependavailability"] = 0;

          // Every prerequisite gets dependavailability 0 when it is missing. Only those after the
          // first (index 1 and up) also get a default dependonOperator of 0.
          if (i != 0)
            if (prereq.Attributes["dependonOperator"] == null)
              prereq.Attributes["dependonOperator"] = 0;

          // Each prerequisite is pushed back to the sub-panel after its defaults have been
          // written.
          this.actionPrereqsPanel.UpdatePrerequisite(prereq);
        }


        // The content-page list is built only for a real action, since it reads that action's page
        // path.
        fillContentPageCmbBx();
      }
      else
      {
        // For the Empty action only the text boxes are cleared. The check box, prerequisites and
        // combo box keep their old contents, but the whole panel is disabled below.
        this.actnNameBox.Text = "";
        this.actnTimeCostBox.Text = "";
        this.actnMnyCostBox.Text = "";
        this.feedbackIf.Text = "";
        this.feedbackIfNot.Text = "";
      }
      this.Enabled = !emptyAction;
      this.ResumeLayout(false);
    }

    // ------------------------------------------
    // -- UI declarations 
    private void initComponents()
    {
    }

    // ------------------------------------------
    // -- Removes the event listeners 
    public void removeListeners()
    {
      // The same guard as addListeners, so nothing is removed from the sentinel or from null.
      if (Action.Empty == this._action || null == this._action)
        return;
      //--attribute events
      _action.NameChanged -= new EventHandler(_action_NameChanged);
      // A new delegate for the same method and target compares equal to the one added, so this
      // unsubscribes it.
      _action.PrereqsChanged -= new EventHandler(_action_PrereqsChanged);
      _action.CostChanged -= new EventHandler(_action_CostChanged);
      _action.TimeChanged -= new EventHandler(_action_TimeChanged);
      _action.IsFinalTaskChanged -= new EventHandler(_action_IsFinalTaskChanged);
      _action.FeedbackIfDoneChanged -= new EventHandler(_action_FeedbackIfDoneChanged);
      _action.FeedbackIfNotDoneChanged -= new EventHandler(_action_FeedbackIfNotDoneChanged);
    }

    // ------------------------------------------
    // ------------------------------------------
    // ------------------------------------------
    // ====  these are cost and time change functions
    private void setActionCost()
    {
      // Any parse failure leaves the action's Cost unchanged and resets the box to "0". This
      // covers empty text, non-digits, or a value outside the int range; for example, "12a" is
      // logged to the debug output and the box then shows 0.
      try
      {
        this.SelectedAction.Cost = int.Parse(this.actnMnyCostBox.Text);
      }
      catch (Exception err)
      {
        System.Diagnostics.Debug.WriteLine(err);
        this.actnMnyCostBox.Text = "0";
      }
    }

    /// <summary>
    /// Same scheme as setActionCost, applied to Time and the time box.
    /// </summary>
    private void setActionTime()
    {
      try
      {
        this.SelectedAction.Time = int.Parse(this.actnTimeCostBox.Text);
      }
      catch (Exception err)
      {
        System.Diagnostics.Debug.WriteLine(err);
        this.actnTimeCostBox.Text = "0";
      }
    }

    /// <summary>
    /// Keeps the box in step when the feedback text is changed through the action rather than
    /// through this panel.
    /// </summary>
    private void _action_FeedbackIfDoneChanged(object sender, EventArgs e)
    {
      this.feedbackIf.Text = this._action.FeedbackIfDone;
    }

    private void _action_FeedbackIfNotDoneChanged(object sender, EventArgs e)
    {
      this.feedbackIfNot.Text = this._action.FeedbackIfNotDone;
    }

    /// <summary>
    /// When the flag is set and the name is not yet listed, the names already listed are reported
    /// before this one is added. For example, with 'Open door' listed and 'Close door' now marked
    /// final, the message names 'Open door' and the list ends holding both. Clearing the flag
    /// removes the name, and removing an unlisted name does nothing.
    /// </summary>
    private void _action_IsFinalTaskChanged(object sender, EventArgs e)
    {
      if (_action.IsFinalTask)
      {
        // The exact-string check keeps a name from being added twice if the event fires again for
        // the same action.
        if (!actionnames.Exists(x => x.Equals(this._action.Name)))
        {
          if (actionnames.Count > 0)
          {
            this.actnFinalTaskChkBx.Checked = this._action.IsFinalTask;
            // The warning box is shown only when the application's file-system-safe name equals
            // this literal.
            if (appManager.ApplicationNameFileSystemSafe == "SBLiBuilder")
            {
              string actionnames_string = string.Empty;
              foreach (string actionname in actionnames)
                actionnames_string += "'" + actionname.ToString() + "' ";
              MessageBox.Show("A final task has also been set for : " + actionnames_string);
            }
          }
          actionnames.Add(this._action.Name.ToString());
        }
        // Checked raises CheckedChanged only when its value actually changes, so syncing it here
        // does not loop back endlessly.
        this.actnFinalTaskChkBx.Checked = this._action.IsFinalTask;
      }
      else
      {
        actionnames.Remove(this._action.Name.ToString());
      }
    }

    private void _action_NameChanged(object sender, EventArgs e)
    {
      this.actnNameBox.Text = this.SelectedAction.Name;
    }

    private void _action_PrereqsChanged(object sender, EventArgs e)
    {
      // The sub-panel is refreshed with the sender's string form, whereas fillControls passes the
      // action's Name.
      this.actionPrereqsPanel.UpdatePrereqs(sender.ToString());
    }

    private void _action_CostChanged(object sender, EventArgs e)
    {
      this.actnMnyCostBox.Text = this._action.Cost.ToString();
    }

    private void _action_TimeChanged(object sender, EventArgs e)
    {
      this.actnTimeCostBox.Text = this._action.Time.ToString();
    }

    /// <summary>
    /// Return commits the typed name and Escape restores the action's current name. Both keys are
    /// marked handled so the text box does not process them further.
    /// </summary>
    private void actnNameBox_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (e.KeyChar == (char)Keys.Return)
      {
        SelectedAction.Name = actnNameBox.Text;
        e.Handled = true;
      }
      else if (e.KeyChar == (char)Keys.Escape)
      {
        actnNameBox.Text = SelectedAction.Name;
        e.Handled = true;
      }
    }
    /// <summary>
    /// Leaving the box always writes its text back, even when the text is unchanged.
    /// </summary>
    private void actnNameBox_Leave(object sender, EventArgs e)
    {
      SelectedAction.Name = actnNameBox.Text;
    }

    /// <summary>
    /// Same Return/Escape scheme as the name box, with parsing and the reset to "0" done by
    /// setActionCost.
    /// </summary>
    private void actnMnyCostBox_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (e.KeyChar == (char)Keys.Return)
      {
        setActionCost();
        e.Handled = true;
      }
      else if (e.KeyChar == (char)Keys.Escape)
      {
        this.actnMnyCostBox.Text = this.SelectedAction.Cost.ToString();
        e.Handled = true;
      }
    }

    private void actnMnyCostBox_Leave(object sender, EventArgs e)
    {
      setActionCost();
    }

    /// <summary>
    /// Same Return/Escape scheme as the cost box, applied to Time.
    /// </summary>
    private void actnTimeCostBox_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (e.KeyChar == (char)Keys.Return)
      {
        setActionTime();
        e.Handled = true;
      }
      else if (e.KeyChar == (char)Keys.Escape)
      {
        this.actnTimeCostBox.Text = this.SelectedAction.Time.ToString();
        e.Handled = true;
      }
    }
    private void actnTimeCostBox_Leave(object sender, EventArgs e)
    {
      setActionTime();
    }

    /// <summary>
    /// The check box writes straight into the action. The static final-task list is kept up to date
    /// by _action_IsFinalTaskChanged, not here.
    /// </summary>
    private void actnFinalTaskChkBx_CheckedChanged(object sender, EventArgs e)
    {
      this.SelectedAction.IsFinalTask = this.actnFinalTaskChkBx.Checked;
    }

    /// <summary>
    /// If the action has report items, the user must confirm, because changing the page discards
    /// them. Answering No puts the combo box back on the current page and leaves the action
    /// unchanged. Answering Yes empties the report and then stores the new page name.
    /// </summary>
    private void contentPgCmbBx_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Without a report, or with zero items, the page changes with no prompt.
      if (this._action.Report != null && this._action.Report.ReportItems.Length > 0)
      {
        MessageBoxUtils utils = new MessageBoxUtils(this.ParentForm, appManager);

        if (utils.ShowYesNoQuestionBox("The current content page contains report items, selecting a differant content page will cause you to lose these report items, do you wish to continue?") == DialogResult.No)
        {
          foreach (FileInfo file in contentPgCmbBx.Items)
          {
            if (file.Name == this._action.ContentPageName)
            {
              // without fist removing listeners, 
              // the selected index changed event gets fired, as changing the index
              // should not be interpreted as a user domanded contentPage Change
              // as this was a call made by the contentPanel to retain the original 
              // contntpage just in case the user does not want to proceed with changing.
              this.contentPgCmbBx.SelectedIndexChanged -= new EventHandler(contentPgCmbBx_SelectedIndexChanged);
              contentPgCmbBx.SelectedItem = file;
              this.contentPgCmbBx.SelectedIndexChanged += new EventHandler(contentPgCmbBx_SelectedIndexChanged);
              break;
            }
          }

          return;
        }

        // An empty ArrayList replaces all existing report items.
        this._action.Report.ReplaceAllReportItems(new System.Collections.ArrayList());
      }
      // Only the file name is stored, not its folder or full path.
      this._action.ContentPageName = ((FileInfo)contentPgCmbBx.SelectedItem).Name;
    }

    /// <summary>
    /// The rename is done as a copy to the new name in the same folder, followed by repointing
    /// every action, item and location that used the old name, then deleting the original and
    /// rebuilding the list.
    /// </summary>
    private void contentPgRnBtn_Click(object sender, EventArgs e)
    {
      RenameFileDialog renameForm = new RenameFileDialog();
      // The file to rename is the one currently selected in the combo box.
      renameForm.FileToRename = (FileInfo)this.contentPgCmbBx.SelectedItem;
      if (DialogResult.OK == renameForm.ShowDialog(this.ParentForm))
      {
        // check the file name is the desired file name - that what the user had in mind 
        // ---to save us all from messy thinking and syntax
        string newPath = Path.Combine(renameForm.FileToRename.DirectoryName, renameForm.NewFilename);
        
        MessageBoxUtils utils = new MessageBoxUtils(this.ParentForm, appManager);


          //continue renaming the file - Checking if it already exists
          if (File.Exists(newPath))
          {
            //show the user the file name they entered was already taken

            utils.ShowErrorBox("A file with that name already exists.");
          }
          else
          {

              try
              {
                // CopyTo does not overwrite. If the copy fails, the method stops before any
                // reference changes, so the original file and all references stay as they were.
                renameForm.FileToRename.CopyTo(newPath);
              }
              catch (SystemException err)
              {
                utils.ShowErrorBox("A problem occurred whilst trying to rename the file.");
                ErrorLogger.SharedLogError("Failed copying file, ", err);
                return;
              }

              // get name references for all html files in this scenario

              ArrayList contentPageList = new ArrayList();
              // Every object from these three lists must implement IContentProvider, since the
              // loop below casts each one to it.
              contentPageList.AddRange(appManager.ScenarioTracker.GetAllActions());
              contentPageList.AddRange(appManager.ScenarioTracker.GetAllItems());
              contentPageList.AddRange(appManager.ScenarioTracker.GetAllLocations());

              // for all existing name references for the previous html file name, set them to the new html name

              foreach (IContentProvider provider in contentPageList)
              {

                // Matching is by file name alone, so a provider whose page has the same name in
                // another subfolder is retargeted too.
                if (renameForm.FileToRename.Name == provider.ContentPageName)
                  provider.ContentPageName = renameForm.NewFilename;
              }




              try
              {
                // If the delete fails, the failure is only logged and the method returns before
                // refreshing the list, leaving the copy and the updated references in place.
                renameForm.FileToRename.Delete();
              }
              catch (SystemException err)
              {
                ErrorLogger.SharedLogError("Failed deleteing file, ", err);
                return;
              }
            // the refresh the combobox items to match those currectly in the HTML folder
            fillContentPageCmbBx();
            
          }// end of file exist if
        }
     
    }
    

    /// <summary>
    /// The action is cast to FeedbackScenDataObj to set its feedback text, so every action shown
    /// here must derive from that type.
    /// </summary>
    private void feedbackIf_Leave(object sender, EventArgs e)
    {
      ((FeedbackScenDataObj)_action).FeedbackIfDone = this.feedbackIf.Text;
    }

    /// <summary>
    /// In this multiline box Return commits the text and is marked handled; Escape restores the
    /// stored feedback.
    /// </summary>
    private void feedbackIf_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (e.KeyChar == (char)Keys.Return)
      {
        ((FeedbackScenDataObj)_action).FeedbackIfDone = this.feedbackIf.Text;
        e.Handled = true;
      }
      else if (e.KeyChar == (char)Keys.Escape)
      {
        this.feedbackIf.Text = ((FeedbackScenDataObj)_action).FeedbackIfDone;
        e.Handled = true;
      }
    }

    private void feedbackIfNot_Leave(object sender, EventArgs e)
    {
      ((FeedbackScenDataObj)_action).FeedbackIfNotDone = this.feedbackIfNot.Text;
    }

    /// <summary>
    /// Same Return/Escape scheme as feedbackIf, applied to the not-done feedback.
    /// </summary>
    private void feedbackIfNot_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (e.KeyChar == (char)Keys.Return)
      {

        ((FeedbackScenDataObj)_action).FeedbackIfNotDone = this.feedbackIfNot.Text;
        e.Handled = true;
      }
      else if (e.KeyChar == (char)Keys.Escape)
      {
        this.feedbackIfNot.Text = ((FeedbackScenDataObj)_action).FeedbackIfNotDone;
        e.Handled = true;
      }
    }






    // handels order change requests for actions,
    // explicitly for changing up
    // the order list is represented by the actions array collection that the action container contains
    private void moveUpBtn_Click(object sender, EventArgs e)
    {
      // The action is moved within the list the current container returns, and its view is then
      // told the order changed. For example, index 2 in a list of 4 is removed and reinserted at
      // index 1.
      ArrayList actionsArray = appManager.ScenarioTracker.CurrentActionContainer.Actions();
      // Index 0 leaves the list unchanged, as does -1 for an action that is not in the list, since
      // neither passes the test below.
      int actionsArrayIndex = actionsArray.IndexOf(_action);
      // keep withing array boundries when carrying out changes
      if (0 < actionsArrayIndex)
      {
        actionsArray.RemoveAt(actionsArrayIndex);
        actionsArray.Insert(actionsArrayIndex - 1, _action);
        this._action.ActionView.FireOrderUpdate();
        this._action.ActionView.Emphasize = true;
      }
    }

    // handels order change requests for actions,
    // explicitly for changing down
    // the order list is represented by the actions array collection that the action container contains
    private void moveDownBtn_Click(object sender, EventArgs e)
    {
      ArrayList actionsArray = appManager.ScenarioTracker.CurrentActionContainer.Actions();
      // For example, index 1 in a list of 4 passes 3 > 1 and moves to index 2, while index 3, the
      // last, stays put.
      int actionsArrayIndex = actionsArray.IndexOf(_action);

      // keep withing array boundries when carrying out changes
      if (actionsArray.Count - 1 > actionsArrayIndex)
      {
        actionsArray.RemoveAt(actionsArrayIndex);
        actionsArray.Insert(actionsArrayIndex + 1, _action);
        this._action.ActionView.FireOrderUpdate();

        // Moving down re-emphasizes the view only when this action is the tracker's current
        // action, while moving up always does.
        if (this._action == appManager.ScenarioTracker.CurrentAction)
          this._action.ActionView.Emphasize = true;
      }
    }

    /// <summary>
    /// Disposing the components container also releases the tool tip registered with it.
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
    /// Builds and places every control and wires each handler. The combo box's SelectedIndexChanged
    /// wiring made here is the one that fillContentPageCmbBx and the content-page handler detach
    /// and reattach.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActionContextPanel));
      this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.contentPgRnBtn = new System.Windows.Forms.Button();
      this.feedbackIf = new System.Windows.Forms.TextBox();
      this.actnFinalTaskChkBx = new System.Windows.Forms.CheckBox();
      this.actnTimeCostBox = new System.Windows.Forms.TextBox();
      this.actnMnyCostBox = new System.Windows.Forms.TextBox();
      this.actnTimeCostLbl = new System.Windows.Forms.Label();
      this.actnMnyCostLbl = new System.Windows.Forms.Label();
      this.actnNameBox = new System.Windows.Forms.TextBox();
      this.actnNameLbl = new System.Windows.Forms.Label();
      this.listPositionLbl = new System.Windows.Forms.Label();
      this.feedbackIfLbl = new System.Windows.Forms.Label();
      this.feedbackIfNotLbl = new System.Windows.Forms.Label();
      this.feedbackIfNot = new System.Windows.Forms.TextBox();
      this.contentPgLbl = new System.Windows.Forms.Label();
      this.contentPgCmbBx = new System.Windows.Forms.ComboBox();
      this.moveUpBtn = new PictureBoxButton();
      this.moveDownBtn = new PictureBoxButton();
      this.actionPrereqsPanel = new GalveZa.Application.Gui.ContextPanels.ActionPrereqsPanel();
      ((System.ComponentModel.ISupportInitialize)(this.moveUpBtn)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.moveDownBtn)).BeginInit();
      this.SuspendLayout();
      // 
      // contentPgRnBtn
      // 
      this.contentPgRnBtn.Location = new System.Drawing.Point(169, 452);
      this.contentPgRnBtn.Name = "contentPgRnBtn";
      this.contentPgRnBtn.Size = new System.Drawing.Size(20, 21);
      this.contentPgRnBtn.TabIndex = 46;
      this.contentPgRnBtn.Text = "R";
      this.toolTip1.SetToolTip(this.contentPgRnBtn, "Rename Content Page");
      this.contentPgRnBtn.UseVisualStyleBackColor = true;
      this.contentPgRnBtn.Click += new System.EventHandler(this.contentPgRnBtn_Click);
      // 
      // feedbackIf
      // 
      this.feedbackIf.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.feedbackIf.Location = new System.Drawing.Point(8, 280);
      this.feedbackIf.Multiline = true;
      this.feedbackIf.Name = "feedbackIf";
      this.feedbackIf.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.feedbackIf.Size = new System.Drawing.Size(192, 64);
      this.feedbackIf.TabIndex = 6;
      this.feedbackIf.Leave += new System.EventHandler(this.feedbackIf_Leave);
      this.feedbackIf.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.feedbackIf_KeyPress);
      // 
      // actnFinalTaskChkBx
      // 
      this.actnFinalTaskChkBx.BackColor = System.Drawing.Color.Transparent;
      this.actnFinalTaskChkBx.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.actnFinalTaskChkBx.Location = new System.Drawing.Point(8, 88);
      this.actnFinalTaskChkBx.Name = "actnFinalTaskChkBx";
      this.actnFinalTaskChkBx.Size = new System.Drawing.Size(192, 16);
      this.actnFinalTaskChkBx.TabIndex = 4;
      this.actnFinalTaskChkBx.Text = "Is a final task";
      this.actnFinalTaskChkBx.UseVisualStyleBackColor = false;
      this.actnFinalTaskChkBx.CheckedChanged += new System.EventHandler(this.actnFinalTaskChkBx_CheckedChanged);
      // 
      // actnTimeCostBox
      // 
      this.actnTimeCostBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.actnTimeCostBox.Location = new System.Drawing.Point(88, 64);
      this.actnTimeCostBox.Name = "actnTimeCostBox";
      this.actnTimeCostBox.Size = new System.Drawing.Size(112, 20);
      this.actnTimeCostBox.TabIndex = 3;
      this.actnTimeCostBox.Leave += new System.EventHandler(this.actnTimeCostBox_Leave);
      this.actnTimeCostBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.actnTimeCostBox_KeyPress);
      // 
      // actnMnyCostBox
      // 
      this.actnMnyCostBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.actnMnyCostBox.Location = new System.Drawing.Point(88, 40);
      this.actnMnyCostBox.Name = "actnMnyCostBox";
      this.actnMnyCostBox.Size = new System.Drawing.Size(112, 20);
      this.actnMnyCostBox.TabIndex = 2;
      this.actnMnyCostBox.Leave += new System.EventHandler(this.actnMnyCostBox_Leave);
      this.actnMnyCostBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.actnMnyCostBox_KeyPress);
      // 
      // actnTimeCostLbl
      // 
      this.actnTimeCostLbl.BackColor = System.Drawing.Color.Transparent;
      this.actnTimeCostLbl.Location = new System.Drawing.Point(8, 64);
      this.actnTimeCostLbl.Name = "actnTimeCostLbl";
      this.actnTimeCostLbl.Size = new System.Drawing.Size(80, 16);
      this.actnTimeCostLbl.TabIndex = 16;
      this.actnTimeCostLbl.Text = "Time cost";
      // 
      // actnMnyCostLbl
      // 
      this.actnMnyCostLbl.BackColor = System.Drawing.Color.Transparent;
      this.actnMnyCostLbl.Location = new System.Drawing.Point(8, 40);
      this.actnMnyCostLbl.Name = "actnMnyCostLbl";
      this.actnMnyCostLbl.Size = new System.Drawing.Size(88, 16);
      this.actnMnyCostLbl.TabIndex = 12;
      this.actnMnyCostLbl.Text = "Monetary cost";
      // 
      // actnNameBox
      // 
      this.actnNameBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.actnNameBox.Location = new System.Drawing.Point(48, 8);
      this.actnNameBox.Name = "actnNameBox";
      this.actnNameBox.Size = new System.Drawing.Size(152, 20);
      this.actnNameBox.TabIndex = 1;
      this.actnNameBox.Leave += new System.EventHandler(this.actnNameBox_Leave);
      this.actnNameBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.actnNameBox_KeyPress);
      // 
      // actnNameLbl
      // 
      this.actnNameLbl.BackColor = System.Drawing.Color.Transparent;
      this.actnNameLbl.Location = new System.Drawing.Point(8, 8);
      this.actnNameLbl.Name = "actnNameLbl";
      this.actnNameLbl.Size = new System.Drawing.Size(56, 16);
      this.actnNameLbl.TabIndex = 10;
      this.actnNameLbl.Text = "Name";
      // 
      // listPositionLbl
      // 
      this.listPositionLbl.BackColor = System.Drawing.Color.Transparent;
      this.listPositionLbl.Location = new System.Drawing.Point(8, 112);
      this.listPositionLbl.Name = "listPositionLbl";
      this.listPositionLbl.Size = new System.Drawing.Size(80, 16);
      this.listPositionLbl.TabIndex = 15;
      this.listPositionLbl.Text = "Position in list";
      // 
      // feedbackIfLbl
      // 
      this.feedbackIfLbl.BackColor = System.Drawing.Color.Transparent;
      this.feedbackIfLbl.Location = new System.Drawing.Point(8, 264);
      this.feedbackIfLbl.Name = "feedbackIfLbl";
      this.feedbackIfLbl.Size = new System.Drawing.Size(120, 16);
      this.feedbackIfLbl.TabIndex = 14;
      this.feedbackIfLbl.Text = "Feedback if performed";
      // 
      // feedbackIfNotLbl
      // 
      this.feedbackIfNotLbl.BackColor = System.Drawing.Color.Transparent;
      this.feedbackIfNotLbl.Location = new System.Drawing.Point(8, 352);
      this.feedbackIfNotLbl.Name = "feedbackIfNotLbl";
      this.feedbackIfNotLbl.Size = new System.Drawing.Size(136, 16);
      this.feedbackIfNotLbl.TabIndex = 13;
      this.feedbackIfNotLbl.Text = "Feedback if not performed";
      // 
      // feedbackIfNot
      // 
      this.feedbackIfNot.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.feedbackIfNot.Location = new System.Drawing.Point(8, 368);
      this.feedbackIfNot.Multiline = true;
      this.feedbackIfNot.Name = "feedbackIfNot";
      this.feedbackIfNot.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.feedbackIfNot.Size = new System.Drawing.Size(192, 64);
      this.feedbackIfNot.TabIndex = 7;
      this.feedbackIfNot.Leave += new System.EventHandler(this.feedbackIfNot_Leave);
      this.feedbackIfNot.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.feedbackIfNot_KeyPress);
      // 
      // contentPgLbl
      // 
      this.contentPgLbl.BackColor = System.Drawing.Color.Transparent;
      this.contentPgLbl.Location = new System.Drawing.Point(8, 436);
      this.contentPgLbl.Name = "contentPgLbl";
      this.contentPgLbl.Size = new System.Drawing.Size(136, 16);
      this.contentPgLbl.TabIndex = 45;
      this.contentPgLbl.Text = "Content Page";
      // 
      // contentPgCmbBx
      // 
      this.contentPgCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.contentPgCmbBx.FormattingEnabled = true;
      this.contentPgCmbBx.Location = new System.Drawing.Point(8, 452);
      this.contentPgCmbBx.Name = "contentPgCmbBx";
      this.contentPgCmbBx.Size = new System.Drawing.Size(157, 21);
      this.contentPgCmbBx.Sorted = false;
      this.contentPgCmbBx.TabIndex = 44;
      this.contentPgCmbBx.SelectedIndexChanged += new System.EventHandler(this.contentPgCmbBx_SelectedIndexChanged);
      // 
      // moveUpBtn
      // 
      this.moveUpBtn.BackColor = System.Drawing.Color.Transparent;
      this.moveUpBtn.Cursor = System.Windows.Forms.Cursors.Hand;
      this.moveUpBtn.HitImage = ((System.Drawing.Image)(resources.GetObject("moveUpBtn.HitImage")));
      this.moveUpBtn.Image = ((System.Drawing.Image)(resources.GetObject("moveUpBtn.Image")));
      this.moveUpBtn.Location = new System.Drawing.Point(144, 104);
      this.moveUpBtn.Name = "moveUpBtn";
      this.moveUpBtn.NormalImage = ((System.Drawing.Image)(resources.GetObject("moveUpBtn.NormalImage")));
      this.moveUpBtn.OverImage = ((System.Drawing.Image)(resources.GetObject("moveUpBtn.OverImage")));
      this.moveUpBtn.Size = new System.Drawing.Size(32, 32);
      this.moveUpBtn.TabIndex = 27;
      this.moveUpBtn.TabStop = false;
      this.moveUpBtn.Click += new System.EventHandler(this.moveUpBtn_Click);
      // 
      // moveDownBtn
      // 
      this.moveDownBtn.BackColor = System.Drawing.Color.Transparent;
      this.moveDownBtn.Cursor = System.Windows.Forms.Cursors.Hand;
      this.moveDownBtn.HitImage = ((System.Drawing.Image)(resources.GetObject("moveDownBtn.HitImage")));
      this.moveDownBtn.Image = ((System.Drawing.Image)(resources.GetObject("moveDownBtn.Image")));
      this.moveDownBtn.Location = new System.Drawing.Point(112, 104);
      this.moveDownBtn.Name = "moveDownBtn";
      this.moveDownBtn.NormalImage = ((System.Drawing.Image)(resources.GetObject("moveDownBtn.NormalImage")));
      this.moveDownBtn.OverImage = ((System.Drawing.Image)(resources.GetObject("moveDownBtn.OverImage")));
      this.moveDownBtn.Size = new System.Drawing.Size(32, 32);
      this.moveDownBtn.TabIndex = 26;
      this.moveDownBtn.TabStop = false;
      this.moveDownBtn.Click += new System.EventHandler(this.moveDownBtn_Click);
      // 
      // actionPrereqsPanel
      // 
      this.actionPrereqsPanel.BackColor = System.Drawing.Color.OldLace;
      this.actionPrereqsPanel.Location = new System.Drawing.Point(8, 136);
      this.actionPrereqsPanel.Name = "actionPrereqsPanel";
      this.actionPrereqsPanel.Size = new System.Drawing.Size(192, 128);
      this.actionPrereqsPanel.TabIndex = 5;
      // 
      // ActionContextPanel
      // 
      this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.Controls.Add(this.contentPgRnBtn);
      this.Controls.Add(this.contentPgLbl);
      this.Controls.Add(this.contentPgCmbBx);
      this.Controls.Add(this.moveUpBtn);
      this.Controls.Add(this.moveDownBtn);
      this.Controls.Add(this.feedbackIf);
      this.Controls.Add(this.actionPrereqsPanel);
      this.Controls.Add(this.actnFinalTaskChkBx);
      this.Controls.Add(this.actnTimeCostBox);
      this.Controls.Add(this.actnMnyCostBox);
      this.Controls.Add(this.actnTimeCostLbl);
      this.Controls.Add(this.actnMnyCostLbl);
      this.Controls.Add(this.actnNameBox);
      this.Controls.Add(this.actnNameLbl);
      this.Controls.Add(this.listPositionLbl);
      this.Controls.Add(this.feedbackIfLbl);
      this.Controls.Add(this.feedbackIfNotLbl);
      this.Controls.Add(this.feedbackIfNot);
      this.Name = "ActionContextPanel";
      this.Size = new System.Drawing.Size(208, 479);
      ((System.ComponentModel.ISupportInitialize)(this.moveUpBtn)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.moveDownBtn)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }


}
