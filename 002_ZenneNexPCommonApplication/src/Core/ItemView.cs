/*
 * Shows one scenario item as a picture box whose image and tooltip follow the item's icon and name
 * events, and whose visibility follows the item's prerequisites. ApplyPrereqs holds the visibility
 * rule. It runs whenever BuilderMode is set and on the tracker events hooked by
 * AddStateChangeHandlers, which a caller pairs with RemoveStateChangeHandlers. SetupRegion clips
 * the control to the shape of its image.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Utils;

namespace ZenneNexPCommon.Application.Core
{
	/// <summary>
	/// Summary description for ItemView.
	/// </summary>
	public class ItemView : System.Windows.Forms.PictureBox, IScenarioDataView, IScenarioIconDisplay
	{
		private System.Windows.Forms.ToolTip toolTip;
		private System.ComponentModel.IContainer components;

		private ApplicationManager appManager;
		
		private Item item;


		/// <summary>
		/// Starts true, which matches the null cursor the constructor sets after the designer code
		/// has chosen a hand cursor.
		/// </summary>
		private bool builderMode = true;


		public bool BuilderMode
		{
			get
			{
				return this.builderMode;
			}
			set
			{
				this.builderMode = value;
				if (this.builderMode)
				{
					this.Cursor = null;
				}
				else
				{
					this.Cursor = Cursors.Hand;
				}
				// Switching modes can change whether prerequisites are bypassed, so visibility is
				// recomputed at once.
				this.ApplyPrereqs();
			}
		}

		public ItemView(Item itemData, ApplicationManager appManager)
		{
			InitializeComponent();

			this.appManager = appManager;

			// Replaces the hand cursor set in InitializeComponent, so the view starts with builder
			// mode's cursor.
			this.Cursor = null;

			this.item = itemData;
			this.toolTip.SetToolTip(this, this.item.Name);

			this.item.IconChanged += new EventHandler(this.item_IconChanged);
			this.item.NameChanged += new EventHandler(this.item_NameChanged);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemView));
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// toolTip
			// 
			this.toolTip.AutomaticDelay = 300;
			this.toolTip.ShowAlways = true;
			// 
			// ItemView
			// 
			this.BackColor = System.Drawing.Color.Transparent;
			this.Cursor = System.Windows.Forms.Cursors.Hand;
			this.Image = ((System.Drawing.Image)(resources.GetObject("$this.Image")));
			this.Size = new System.Drawing.Size(100, 84);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}

		

		private void stateChangeHandler(object sender, ScenarioObjectEventArgs e)
		{
			this.ApplyPrereqs();
		}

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



		#region IScenarioDataView Members

		public ScenarioDataObject GetDataObj()
		{
			return this.item;
		}
		
		public void AddStateChangeHandlers()
		{
			appManager.ScenarioTracker.ScenarioDataObjectPostChange += new EventHandler(this.ScenarioTracker_ScenarioDataObjectPostChange);
			appManager.ScenarioTracker.ItemCollected += new EventHandler(this.ScenarioTracker_ItemCollected);
			appManager.ScenarioTracker.ReportSubmitted += new EventHandler(this.ScenarioTracker_ReportSubmitted);
		}

		private void ScenarioTracker_ScenarioDataObjectPostChange(object sender, EventArgs e)
		{
			this.ApplyPrereqs();
		}

		private void ScenarioTracker_ItemCollected(object sender, EventArgs e)
		{
			this.ApplyPrereqs();
		}

		public void ApplyPrereqs()
		{
			// In builder mode with prerequisites disabled in configuration, the item is shown
			// without calling AssessPrereqs; otherwise the item's own check against the tracker
			// decides.
			this.Visible = (this.builderMode && appManager.Configuration.DisablePrereqsInBuilder)
				|| ((Item) this.item).AssessPrereqs(appManager.ScenarioTracker);				
		}

		public void RemoveStateChangeHandlers()
		{
			// A new delegate for the same instance and method compares equal, so these lines
			// detach the handlers that AddStateChangeHandlers attached.
			appManager.ScenarioTracker.ScenarioDataObjectPostChange -= new EventHandler(this.ScenarioTracker_ScenarioDataObjectPostChange);
			appManager.ScenarioTracker.ItemCollected -= new EventHandler(this.ScenarioTracker_ItemCollected);
			appManager.ScenarioTracker.ReportSubmitted -= new EventHandler(this.ScenarioTracker_ReportSubmitted);
		}
		#endregion

		#region IScenarioIconDisplay Members

		public bool Highlight
		{
			get	{return false;}
			set	{}
		}

		public void SetupRegion()
		{
			if (this.Image != null)
			{
				Region r = ImageUtils.MakeRegionFromImage(this.Image);
				this.Region = r;
			}
		}

		public Point GetCenter()
		{
			// Centre of the control in its parent's coordinates, truncated: at Location (10,20)
			// with size 101x84, X is 10+50.5 = 60.5, which truncates to 60, and Y is 20+42 = 62,
			// giving (60,62).
			return new Point((int)(this.Location.X + (this.Width / 2.0)), (int)(this.Location.Y + (this.Height / 2.0)));
		}

		public Point GetLocation()
		{
			return this.Location;
		}
		#endregion
		
		private void item_IconChanged(object sender, EventArgs e)
		{
			this.Image = item.Icon;
			this.SetupRegion();
		}

		private void item_NameChanged(object sender, EventArgs e)
		{
			this.toolTip.SetToolTip(this, item.Name);
		}
		
		private void ScenarioTracker_ReportSubmitted(object sender, EventArgs e)
		{
			this.ApplyPrereqs();
		}
	}
}
