/*
 * Shows the actions of the current location or item as a vertical stack of action views, with the
 * "add a new action" link kept just below the last one. ListActions rebuilds the whole stack from
 * scratch, and addNewActionLink places each view one fixed-height row lower by advancing currentY.
 * ListActions and the add-link handler read appManager once data is shown, so SetAppManager has to
 * run before a non-empty object is listed. A change to builder settings, a reorder reported by a
 * view, or a new BuilderMode value each trigger a full relist.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GalveZa.Application.Gui
{
	using ZenneNexPCommon.Application.Gui;
	using ZenneNexPCommon.Application.Context;
	using ZenneNexPCommon.Application.Core;
	
	public class ActionListPanel : System.Windows.Forms.UserControl, IRequireAppMan
	{
		/// <summary>
		/// Each action row is 18 pixels tall, so the third action starts at y = 36 and the add link
		/// after three actions sits at y = 54.
		/// </summary>
		private const int ActionLinkHeight = 18;
		private const int ActionLeftMargin = 5;
		public ContextPanels.ContextPopup ActionContextPopup;
		protected ApplicationManager appManager;
		
		protected ScenarioDataObject dataObj;
		
		protected LinkLabel addActnLnkLbl;
		
		public bool BuilderMode
		{
			get
			{
				return builderMode;
			}
			set
			{
				// The relist runs after the field changes so each view's BuilderMode and the
				// prerequisite filter use the new value.
				this.addActnLnkLbl.Visible = this.builderMode = value;
				this.ListActions(this.dataObj);
			}
		}
		protected bool builderMode = true;
		
		/// <summary>
		/// Next free vertical offset. ListActions resets it to 0 and addNewActionLink advances it
		/// after each placed view.
		/// </summary>
		protected int currentY = 0;
		protected int tabIndex = 0;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ActionListPanel()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
			
		public void ListActions(ScenarioDataObject dataObj)
		{
			
			this.dataObj    = dataObj;
			
			currentY        = 0;
			tabIndex        = 0;
			
			// Action views are cached on their Action and reattached on every relist, so
			// OrderUpdate is detached first. Without this, each relist would add another
			// subscription and one reorder would trigger several relists. MouseDown is attached
			// only when a view is created, so it is left in place.
			foreach(Control c in this.Controls)
				if(c as ActionView != null)
					((ActionView)c).OrderUpdate -= new EventHandler(ActionView_OrderUpdate);
			
			this.Controls.Clear();

			// Only a non-empty Location or Item lists actions. For anything else, the panel stays
			// empty, and the add link is also gone because Clear removed it.
			if((dataObj as Location != null && dataObj != ZenneNexPCommon.Application.Core.Location.Empty) ||
			   (dataObj as Item != null && dataObj != Item.Empty))
			{
				ActionView tmpActionView = null;
				
				foreach(Action tmpAction in ((IActionContainer)dataObj).Actions())
				{
					// In builder mode with prerequisites disabled in builder settings, every
					// action is shown. Otherwise only actions whose prerequisites pass against the
					// scenario tracker are shown.
					bool showAction = (builderMode && appManager.Configuration.DisablePrereqsInBuilder) || tmpAction.AssessPrereqs(appManager.ScenarioTracker);
					
					if(showAction)
					{
						
						// A view is created once per Action and then reused on later relists.
						if( tmpAction.ActionView == null )
						{
							// The view type follows the container kind. The outer check guarantees
							// a Location or Item here.
							ActionView actionView = (dataObj as Location != null) ? (ActionView)new LocationActionView(tmpAction, appManager) : ((dataObj as Item != null) ? (ActionView)new ItemActionView(tmpAction, appManager) : (ActionView)null);
							tmpAction.ActionView = (tmpActionView = actionView);
							
							tmpAction.ActionView.MouseDown += new MouseEventHandler(this.ActionView_MouseDown);
						}
						
						tmpAction.ActionView.OrderUpdate += new EventHandler(this.ActionView_OrderUpdate);
						
						tmpAction.ActionView.BuilderMode = this.BuilderMode;
						
						// Emphasis from an earlier highlight is cleared on relist.
						// ScenarioTracker_ScenarioDataObjectPostChange sets it again on the
						// current action.
						if(tmpAction.ActionView.Emphasize)
							tmpAction.ActionView.Emphasize = false;
						
						addNewActionLink(tmpAction.ActionView);
					}
				}
				
				// The link is re-added after Clear and placed on the row after the last view.
				this.Controls.Add(addActnLnkLbl);
				this.addActnLnkLbl.Location = new Point(ActionLeftMargin, currentY);
			}
		}

		public void RelistActions()
		{
			this.ListActions(this.dataObj);
		}
		
		public void SetAppManager(ApplicationManager appManager)
		{
			this.appManager = appManager;
			
			this.addActnLnkLbl.LinkColor = appManager.StyleConfiguration.ForegroundColour;
			
			this.appManager.Configuration.BuilderSettingsChanged += new EventHandler(Configuration_BuilderSettingsChanged);
			
			this.appManager.StyleConfiguration.StyleChanged								+= new EventHandler(StyleConfiguration_StyleChanged);
			this.appManager.ScenarioTracker.ActionChanged									+= new ScenarioTracker.ScenarioObjectChangeEventHandler(ScenarioTracker_ActionChanged);
			this.appManager.ScenarioTracker.ScenarioDataObjectPostChange		+= new EventHandler(ScenarioTracker_ScenarioDataObjectPostChange);
		}
		
		protected void addNewActionLink(ActionView acnLnkLbl)
		{
			// AutoScrollPosition.Y is zero or negative when scrolled, so adding it turns the
			// logical offset into client coordinates.
			acnLnkLbl.Location = new Point(ActionLeftMargin, currentY + this.AutoScrollPosition.Y);
			this.currentY += ActionListPanel.ActionLinkHeight;
			acnLnkLbl.Size = new Size(144, ActionListPanel.ActionLinkHeight);
			acnLnkLbl.TabIndex = tabIndex++;
			acnLnkLbl.TabStop = true;
			
			this.Controls.Add(acnLnkLbl);
			acnLnkLbl.AdjustControls();
			
			addActnLnkLbl.Location = new Point(ActionLeftMargin, currentY + this.AutoScrollPosition.Y);
		}
		
		protected void addActnLnkLbl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			
			IActionContainer actnCont = dataObj as IActionContainer;
			
			if(null == actnCont) return;
			
			// In trial mode a container is capped at two actions. With two already present, a
			// click only shows the warning.
			if(appManager.TrialMode && actnCont.Actions().Count >= 2)
			{
				
				MessageBox.Show(this.ParentForm, appManager.GetLangString("TrialMaxActionsMessage"), appManager.GetLangString("TrialModeRestrictionTitle"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			
			Action tmpAction = new Action();
			ActionView actionPanel = (dataObj as Location != null) ? (ActionView)new LocationActionView(tmpAction, appManager) : ((dataObj as Item != null) ? (ActionView)new ItemActionView(tmpAction, appManager) : (ActionView)null);
				
			tmpAction.ActionView = actionPanel;
			tmpAction.ActionView.MouseDown += new MouseEventHandler(ActionView_MouseDown);
			tmpAction.ActionView.OrderUpdate += new EventHandler(this.ActionView_OrderUpdate);
			
			addNewActionLink(actionPanel);
			
			// The new view is placed and focused before its Action joins the container's list.
			actionPanel.FocusEditBox();
			
			actnCont.Actions().Add(tmpAction);
				
		}
		
		private void Configuration_BuilderSettingsChanged(object sender, EventArgs e)
		{
			this.ListActions(this.dataObj);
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
		
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.addActnLnkLbl = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// addActnLnkLbl
			// 
			this.addActnLnkLbl.Location = new System.Drawing.Point(3, 67);
			this.addActnLnkLbl.Name = "addActnLnkLbl";
			this.addActnLnkLbl.Size = new System.Drawing.Size(144, 16);
			this.addActnLnkLbl.TabIndex = 1;
			this.addActnLnkLbl.TabStop = true;
			this.addActnLnkLbl.Text = "<< Add a new action >>";
			this.addActnLnkLbl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.addActnLnkLbl_LinkClicked);
			// 
			// ActionListPanel
			// 
			this.Controls.Add(this.addActnLnkLbl);
			this.ResumeLayout(false);
		}
		#endregion

		private void StyleConfiguration_StyleChanged(object sender, EventArgs e)
		{
			this.addActnLnkLbl.LinkColor = appManager.StyleConfiguration.ForegroundColour;
		}
		
		
		private void ScenarioTracker_ActionChanged(object sender, ScenarioObjectEventArgs e)
		{
		}
		
		private void ScenarioTracker_ScenarioDataObjectPostChange(object sender, EventArgs e)
		{
			if(null != this.appManager.ScenarioTracker.CurrentAction.ActionView)
				this.appManager.ScenarioTracker.CurrentAction.ActionView.Emphasize = true;
		}
		
		private void ActionView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The context popup opens only on a right click in builder mode. ActionContextPopup
			// must be assigned from outside before this happens.
			if(MouseButtons.Right == e.Button	&&	builderMode)
			{
				ActionView tmpAction = sender as ActionView;
				
				((ContextPanels.ActionContextPanel)ActionContextPopup.ContextPanel).SelectedAction = tmpAction.Action;
				ActionContextPopup.ShowContextPopup(tmpAction.PointToScreen(new Point(e.X, e.Y)));
			}
		}

		/// <summary>
		/// A view reporting an order change triggers a full relist, so positions and tab order
		/// follow the container's new order.
		/// </summary>
		private void ActionView_OrderUpdate(object sender, EventArgs e)
		{
			this.RelistActions();
		}
	}
}
