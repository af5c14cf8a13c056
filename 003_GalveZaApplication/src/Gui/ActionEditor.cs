/*
 * Displays the actions available for the scenario's current location or, when an item is selected,
 * for that item. Nothing happens until SetAppManager hooks the control to the scenario tracker and
 * the style configuration. After that, tracker events drive it: location and item changes swap
 * which name label is visible and reload the embedded ActionListPanel. Action changes and
 * submitted reports reload the list for the tracker's current action container, and scenario start
 * and end toggle Enabled. The builderMode flag is shared with the list panel and decides whether a
 * scenario end disables the control.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Core;
using GalveZa.Application.Gui.ContextPanels;


namespace GalveZa.Application.Gui
{
	/// <summary>
	/// Lists the possible actions for the current location or item.
	/// </summary>
	public class ActionEditor : System.Windows.Forms.UserControl, ZenneNexPCommon.Application.Context.IRequireAppMan
	{
        // app manager for use
        private ApplicationManager appManager;
        

		private System.Windows.Forms.Label actnEditorTitleLbl;
        /// <summary>
        /// Both name labels sit at the same height under the title, and itemMode and locationMode
        /// keep exactly one of them visible.
        /// </summary>
        private Label currLocNameLbl;
        private Label currItmNameLbl;

       
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
       
        
        /// <summary>
        /// Does the actual listing; it is created in InitializeComponent, so BuilderMode and
        /// ActionContextPopup only work once the constructor has run.
        /// </summary>
        private ActionListPanel actionListPnl;
    
        public bool BuilderMode
        {
            get { return builderMode; }
            set
            {
                // Sets the field and the list panel in one step so the two never disagree; the
                // field also feeds the scenario-end check.
                actionListPnl.BuilderMode = builderMode = value;
                

            }
        }
        private bool builderMode = true;

        public ContextPopup ActionContextPopup
        {
            get
            {
                // Passes straight through to the list panel; this control keeps no popup of its
                // own.
                return actionListPnl.ActionContextPopup;
            }
            set
            {
                actionListPnl.ActionContextPopup = value;
            }
        }

        public ActionEditor()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}


        #region IRequireAppMan Members
        /// <summary>
        /// Sets the appManager for this control, which is used
        /// for integration and for information about the application.   
        /// </summary>
        /// <param name="appMan"></param>
        public void SetAppManager(ApplicationManager appMan)
        {
            // Must be stored before the subscriptions below, since every handler reads appManager.
            this.appManager = appMan;
            actionListPnl.SetAppManager(appManager);
            // Each call adds another subscription, so a second call would make each handler run
            // twice per event.
            appManager.ScenarioTracker.LocationChanged 
                += new ScenarioTracker.ScenarioObjectChangeEventHandler(this.actnEditor_OnLocationChange);
            appManager.ScenarioTracker.ActionChanged 
                += new ScenarioTracker.ScenarioObjectChangeEventHandler(this.actnEditor_OnActionChange);
            appManager.ScenarioTracker.ItemChanged 
                += new ScenarioTracker.ScenarioObjectChangeEventHandler(this.actnEditor_OnItemChange);
            appManager.ScenarioTracker.ScenarioStarted 
                += new EventHandler(this.actnEditor_ScenarioStarted);
            appManager.ScenarioTracker.ScenarioEnded 
                += new EventHandler(this.actnEditor_OnScenarioEnd);
            appManager.StyleConfiguration.StyleChanged
                += new EventHandler(this.StyleConfiguration_StyleChanged);

            appManager.ScenarioTracker.ReportSubmitted
    += new EventHandler(this.ScenarioTracker_ReportSubmitted);
        }
        #endregion

        #region Utility functions
        private void addLocationListeners(Location loc)
        {
            // Lets the location label follow renames of the location being shown.
            loc.NameChanged += new EventHandler(this.loc_NameChanged);
        }

       
        private void itemMode()
        {
            currLocNameLbl.Visible = false;
            currItmNameLbl.Visible = true;
        }

        private void locationMode()
        {
            currLocNameLbl.Visible = true;
            currItmNameLbl.Visible = false;
        }


        private void removeLocationListeners(Location loc)
        {
   
            // Removing a freshly created delegate works because delegate equality compares target
            // and method, so it matches the one added in addLocationListeners.
            loc.NameChanged -= new EventHandler(this.loc_NameChanged);
        }

        /// <summary>
        /// Sets up the control enabled state and name for location.
        /// Also tells the ActionList to list the actions.
        /// </summary>
        /// <param name="loc"></param>
        private void setLocationControls(Location loc)
        {
            // The panel is disabled for Location.Empty, but the actions are still listed and the
            // empty location's name is still shown.
            actionListPnl.Enabled = (ZenneNexPCommon.Application.Core.Location.Empty != loc);
            locationMode();
            actionListPnl.ListActions(loc);
            this.currLocNameLbl.Text = loc.Name;

        }
       
        private void setItemControls(Item itm)
        {
            // Unlike setLocationControls, this leaves actionListPnl.Enabled unchanged.
            itemMode();
            actionListPnl.ListActions(itm);
            this.currItmNameLbl.Text = itm.Name;
        }
        #endregion

        #region Windows Forms Designer generated code
        /// <summary> 
        /// Required method 
        /// </summary>
		private void InitializeComponent()
		{
            this.actionListPnl = new GalveZa.Application.Gui.ActionListPanel();
            this.actnEditorTitleLbl = new System.Windows.Forms.Label();
            this.currLocNameLbl = new System.Windows.Forms.Label();
            this.currItmNameLbl = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // actionListPnl
            // 
            this.actionListPnl.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.actionListPnl.AutoScroll = true;
            this.actionListPnl.BackColor = System.Drawing.Color.OldLace;
            this.actionListPnl.BuilderMode = true;
            this.actionListPnl.Location = new System.Drawing.Point(8, 40);
            this.actionListPnl.Name = "actionListPnl";
            this.actionListPnl.Size = new System.Drawing.Size(208, 280);
            this.actionListPnl.TabIndex = 5;
            // 
            // actnEditorTitleLbl
            // 
            this.actnEditorTitleLbl.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.actnEditorTitleLbl.BackColor = System.Drawing.Color.OldLace;
            this.actnEditorTitleLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.actnEditorTitleLbl.Location = new System.Drawing.Point(0, 0);
            this.actnEditorTitleLbl.Name = "actnEditorTitleLbl";
            this.actnEditorTitleLbl.Size = new System.Drawing.Size(224, 32);
            this.actnEditorTitleLbl.TabIndex = 6;
            this.actnEditorTitleLbl.Text = "Possible Actions for >>";
            // 
            // currLocNameLbl
            // 
            this.currLocNameLbl.BackColor = System.Drawing.Color.OldLace;
            this.currLocNameLbl.Location = new System.Drawing.Point(16, 16);
            this.currLocNameLbl.Name = "currLocNameLbl";
            this.currLocNameLbl.Size = new System.Drawing.Size(208, 16);
            this.currLocNameLbl.TabIndex = 7;
            this.currLocNameLbl.Text = "<location name>";
            // 
            // currItmNameLbl
            // 
            this.currItmNameLbl.BackColor = System.Drawing.Color.OldLace;
            this.currItmNameLbl.Location = new System.Drawing.Point(8, 16);
            this.currItmNameLbl.Name = "currItmNameLbl";
            this.currItmNameLbl.Size = new System.Drawing.Size(208, 16);
            this.currItmNameLbl.TabIndex = 8;
            this.currItmNameLbl.Text = "<item name>";
            // 
            // ActionEditor
            // 
            this.BackColor = System.Drawing.Color.AntiqueWhite;
            this.Controls.Add(this.currItmNameLbl);
            this.Controls.Add(this.currLocNameLbl);
            this.Controls.Add(this.actnEditorTitleLbl);
            this.Controls.Add(this.actionListPnl);
            this.Name = "ActionEditor";
            this.Size = new System.Drawing.Size(224, 328);
            this.ResumeLayout(false);

        }
		#endregion



        #region Handlers for events
        /// <summary>
        /// Changes the list of actions when the current location changes.
        /// </summary>
        /// <param name="sender">source of event, usually appManager.ScenarioTracker</param>
        /// <param name="e">Args holding the new location</param>
        private void actnEditor_OnLocationChange(object sender, ScenarioObjectEventArgs e)
        {
            Debug.WriteLine("ActionEditor>> I detect location change: " + e.ChangedObject);
           
            // Listeners come off the location the tracker reports as current when this event is
            // handled, and are then attached to the location carried by the event.
            Location currLoc = appManager.ScenarioTracker.CurrentLocation;
            Location newLoc = (Location) e.ChangedObject;
         
            removeLocationListeners(currLoc);
            
            addLocationListeners(newLoc);
            setLocationControls(newLoc);
           
        }

        /// <summary>
        /// Changes the list of actions depending on the current action container
        /// </summary>
        /// <param name="sender">source of event, usually appManager.ScenarioTracker</param>
        /// <param name="e">Args holding the changed action</param>
        private void actnEditor_OnActionChange(object sender, ScenarioObjectEventArgs e)
        {
            Debug.WriteLine("ActionEditor>> I detect action change: " + e.ChangedObject);            
            // Lists from the tracker's current action container rather than from e.ChangedObject,
            // so the list shows whatever is current when the event is handled.
            actionListPnl.ListActions((ScenarioDataObject)appManager.ScenarioTracker.CurrentActionContainer);
        }

       private void actnEditor_OnItemChange(object sender, ScenarioObjectEventArgs e)
          {
              Debug.WriteLine("ActionEditor>> I detect item change: " + e.ChangedObject);
              // Should be either empty item or non-empty item.
              Item newItm = e.ChangedObject as Item;

              // A non-empty item shows the item view; otherwise the view falls back to the current
              // location, and if that is Location.Empty too the display is left as it was.
              if (Item.Empty != newItm)
              {
                  setItemControls(newItm);
                  

              }
              else if (ZenneNexPCommon.Application.Core.Location.Empty != appManager.ScenarioTracker.CurrentLocation)
              {
                  setLocationControls(appManager.ScenarioTracker.CurrentLocation);
              }
                                          
          }

        /// <summary>
        /// Disables this control when the scenario ends.
        /// </summary>
        /// <param name="sender">source of event, usually appManager.ScenarioTracker</param>
        /// <param name="e">Args, ignored</param>
        private void actnEditor_OnScenarioEnd(object sender, EventArgs e)
        {
            Debug.WriteLine("ActionEditor>> I detect scenario end.");
            // Disables in every case except builder mode with DisableEndScenarioInBuilder set:
            // builderMode true with the setting true keeps the control enabled, while builderMode
            // false disables it whatever the setting.
            if (!builderMode || (builderMode && !appManager.Configuration.DisableEndScenarioInBuilder))
            {
                this.Enabled = false;
            }
        }

        /// <summary>
        /// Enables this control now that a new scenario has been started.
        /// We dont worry about loc buttons and list because ScenarioTracker
        /// does, and we will get an event for setting to first Location.
        /// </summary>
        /// <param name="sender">source of event, usually appManager.ScenarioTracker</param>
        /// <param name="e">Args, ignored</param>
        private void actnEditor_ScenarioStarted(object sender, EventArgs e)
        {
            Debug.WriteLine("ActionEditor>> I detect scenario start.");
            this.Enabled = true;
        }

        private void actionListPnl_Click(object sender, System.EventArgs e)
        {
            this.OnClick(e);
        }


        private void loc_NameChanged(object sender, EventArgs e)
        {
            // The sender is the renamed location, because addLocationListeners attaches this
            // handler only to Location objects.
            currLocNameLbl.Text = ((Location)sender).Name;
        }

        private void ScenarioTracker_ReportSubmitted(object sender, EventArgs e)
        {
            // A submitted report reloads the list for the current action container, the same way
            // an action change does.
            actionListPnl.ListActions((ScenarioDataObject)appManager.ScenarioTracker.CurrentActionContainer);
        }

        private void StyleConfiguration_StyleChanged(object sender, EventArgs e)
        {
            // The outer background takes the panel colour, while the title, the list and both name
            // labels share the highlight colour.
            this.BackColor = appManager.StyleConfiguration.ActionPanelColour;
            actnEditorTitleLbl.BackColor = actionListPnl.BackColor =
                currItmNameLbl.BackColor = currLocNameLbl.BackColor = appManager.StyleConfiguration.ActionPanelHighLightColour;
        }

        #endregion

        #region Clean up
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

     

      
    }
}
