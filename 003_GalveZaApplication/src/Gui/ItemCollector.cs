/*
 * Shows the items collected in the current scenario as a wrapping grid of item views, rebuilt from
 * the scenario tracker's CollectedItems whenever an item is collected. SetAppManager subscribes
 * the control to tracker and style events, and it must be called before any of them fire, since
 * every handler reads appManager. A left click on a view makes its item the tracker's current
 * item. A right click records the item and opens a menu whose Uncollect entry acts on that
 * recorded item. Scenario start clears and enables the control, and scenario end may disable it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Core;
using ZenneNexPCommon.Application.Utils;


namespace GalveZa.Application.Gui
{
	public class ItemCollector : System.Windows.Forms.UserControl, IRequireAppMan
	{
		private ApplicationManager					appManager;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label					collectItmsLbl;
		private ZenneNexPCommon.Application.Core.Item			currentContextItem;
		private System.Windows.Forms.ContextMenu			itmRightClickMnu;
		private System.Windows.Forms.MenuItem				uncollectMnuItm;
		private System.Windows.Forms.Panel					itemsPanel;
		
		/// <summary>
		/// Only read in the scenario-end handler, where it decides together with a configuration
		/// flag whether the control is disabled.
		/// </summary>
		private bool builderMode = true;
		public bool BuilderMode
		{
			get { return builderMode; }
			set { builderMode = value; }
		}
		
		/// <summary>
		/// Height of the row being laid out, carried between loop passes in positionItems so a wrap
		/// knows how far to move down.
		/// </summary>
		private int tallestItem = 0;

		//constructor
		public ItemCollector()
		{
			InitializeComponent();
		}

		public void SetAppManager(ZenneNexPCommon.Application.Context.ApplicationManager appMan)
		{
			appManager = appMan;
			appManager.ScenarioTracker.ScenarioChanged		+= new ScenarioTracker.ScenarioObjectChangeEventHandler(itemCol_OnScenarioChange);
			appManager.ScenarioTracker.ItemCollected		+= new EventHandler(itemCol_OnItemCollect);
			appManager.ScenarioTracker.ScenarioStarted		+= new EventHandler(itmCollctr_ScenarioStarted);
			appManager.ScenarioTracker.ScenarioEnded        += new EventHandler(itmCollctr_ScenarioEnded);
			appManager.StyleConfiguration.StyleChanged      += new EventHandler(StyleConfiguration_StyleChanged);
		}


		private void populate()
		{
			//unwire the mouse events on the children
			foreach(ZenneNexPCommon.Application.Core.ItemView itmView in itemsPanel.Controls)
			{
				// Handlers are removed before the views are cleared, so the same views added again
				// on a later rebuild are not wired twice.
				itmView.MouseDown -= new MouseEventHandler(itemView_MouseDown);
			}

			itemsPanel.SuspendLayout();
			itemsPanel.Controls.Clear();
			ZenneNexPCommon.Application.Core.ItemView newItemView;
			foreach(ZenneNexPCommon.Application.Core.Item itm in appManager.ScenarioTracker.CollectedItems.Values)
			{
				// Each view gets one MouseDown handler here, which populate's unwiring loop pairs
				// with.
				newItemView = itm.GetView() as ZenneNexPCommon.Application.Core.ItemView;
				newItemView.MouseDown += new MouseEventHandler(itemView_MouseDown);
				itemsPanel.Controls.Add(newItemView);
			}
			// Layout stays suspended until positioning is done, so moving each view does not
			// trigger a layout pass.
			positionItems();
			itemsPanel.ResumeLayout(false);
		}

		/// <summary>
		/// positions the item views according to their ordered position in the array
		/// </summary>
		private void positionItems()
		{
			int x=0,y=0;
			foreach(ZenneNexPCommon.Application.Core.ItemView itmView in itemsPanel.Controls)
			{
				// Left to right, wrapping when a view would pass the panel's right edge. For
				// example, with a 216-wide panel and 100-wide views: (0,0), then (100,0), then
				// 200+100>216 wraps to x=0 and y=tallest row height.
				if(x + itmView.Width > itemsPanel.Width)
				{
					x = 0;
					y += tallestItem;
					itmView.Location = new Point(x, y);
					// Resetting here lets the Math.Max below start the new row's height from the
					// wrapped view.
					tallestItem = 0;
				}
				else
					itmView.Location = new Point (x, y);

				x += itmView.Width;
				tallestItem = Math.Max(tallestItem, itmView.Height);
			}
		}


		#region private Methods
		
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.itemsPanel = new System.Windows.Forms.Panel();
			this.collectItmsLbl = new System.Windows.Forms.Label();
			this.itmRightClickMnu = new System.Windows.Forms.ContextMenu();
			this.uncollectMnuItm = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// itemsPanel
			// 
			this.itemsPanel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.itemsPanel.AutoScroll = true;
			this.itemsPanel.BackColor = System.Drawing.Color.Azure;
			this.itemsPanel.Location = new System.Drawing.Point(8, 32);
			this.itemsPanel.Name = "itemsPanel";
			this.itemsPanel.Size = new System.Drawing.Size(216, 320);
			this.itemsPanel.TabIndex = 2;
			// 
			// collectItmsLbl
			// 
			this.collectItmsLbl.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.collectItmsLbl.BackColor = System.Drawing.Color.Azure;
			this.collectItmsLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.collectItmsLbl.Location = new System.Drawing.Point(0, 0);
			this.collectItmsLbl.Name = "collectItmsLbl";
			this.collectItmsLbl.Size = new System.Drawing.Size(232, 24);
			this.collectItmsLbl.TabIndex = 3;
			this.collectItmsLbl.Text = "Items Collected";
			// 
			// itmRightClickMnu
			// 
			this.itmRightClickMnu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							  this.uncollectMnuItm});
			// 
			// uncollectMnuItm
			// 
			this.uncollectMnuItm.Index = 0;
			this.uncollectMnuItm.Text = "Uncollect";
			this.uncollectMnuItm.Click += new System.EventHandler(this.uncollectMnuItm_Click);
			// 
			// ItemCollector
			// 
			this.BackColor = System.Drawing.Color.LightCyan;
			this.Controls.Add(this.collectItmsLbl);
			this.Controls.Add(this.itemsPanel);
			this.Name = "ItemCollector";
			this.Size = new System.Drawing.Size(232, 360);
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handling
		private void itemCol_OnItemCollect(object sender, EventArgs e)
		{
			populate();
		}

		private void itemCol_OnScenarioChange(object sender, ScenarioObjectEventArgs e)
		{
			// The panel is cleared only when the changed object is not the tracker's current
			// scenario.
			if (e.ChangedObject != appManager.ScenarioTracker.CurrentScenario)
			{
				itemsPanel.Controls.Clear();
			}
		}

		private void itemsPanel_Click(object sender, EventArgs e)
		{
			OnClick(e);
		}

		private void itemView_MouseDown(object sender, MouseEventArgs e)
		{
			ZenneNexPCommon.Application.Core.ItemView itemView = sender as ZenneNexPCommon.Application.Core.ItemView;
			if (e.Button == MouseButtons.Left)
				//as changing a scenarios current item does not trigger scenario changed,
				//the change current item will trigger a repaint of our screen (needed when changes a item collection order)
				//if the current items changes it will repaint annotation highlights on the current scenario screen
				appManager.ScenarioTracker.CurrentItem		= itemView.GetDataObj() as ZenneNexPCommon.Application.Core.Item;
			//else show the rightClick context menu with its uncollect option
			else if (e.Button == MouseButtons.Right)
			{
				// Kept so uncollectMnuItm_Click knows which item the menu was opened for.
				currentContextItem = (Item)itemView.GetDataObj();
				// e.X/e.Y are relative to the item view, so adding its Location gives the point in
				// itemsPanel coordinates where the menu opens.
				Point newLoc	   = new Point(e.X + itemView.Location.X, e.Y + itemView.Location.Y);
				itmRightClickMnu.Show(itemsPanel, newLoc);
			}
		}
		#endregion

		#region Overriden methods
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


		#endregion

		private void itmCollctr_ScenarioStarted(object sender, EventArgs e)
		{
			System.Diagnostics.Debug.WriteLine("ItemCollector>> I detect scenario start.");
			itemsPanel.Controls.Clear();
			this.Enabled = true;
		}

		private void itmCollctr_ScenarioEnded(object sender, EventArgs e)
		{
			System.Diagnostics.Debug.WriteLine("ItemCollector>> I detect scenario end.");
			// Disables unless builder mode is on and the configuration asks to keep the control
			// usable after the scenario ends in the builder.
			if(!builderMode || (builderMode && !appManager.Configuration.DisableEndScenarioInBuilder) )
			{
				this.Enabled = false;
			}
		}

		private void StyleConfiguration_StyleChanged(object sender, EventArgs e)
		{
			this.BackColor = appManager.StyleConfiguration.CollectorPanelColour;
			// The panel and the heading label share the highlight colour, while the control itself
			// takes the panel colour.
			itemsPanel.BackColor = collectItmsLbl.BackColor = appManager.StyleConfiguration.CollectorPanelHighLightColour;
		}

		private void uncollectMnuItm_Click(object sender, System.EventArgs e)
		{
			//unwire mouse events from that child control
			((ZenneNexPCommon.Application.Core.ItemView)currentContextItem.GetView()).MouseDown -= new MouseEventHandler(itemView_MouseDown);
			//if the collection contains contextItem then remove it
			if(appManager.ScenarioTracker.CollectedItems.ContainsKey(currentContextItem.UniqueID))
			{
				// Uncollecting only when the tracker still holds the item's UniqueID, so an item
				// already removed is not passed again.
				appManager.ScenarioTracker.UncollectItem(currentContextItem);
			}
		}
	}
}
