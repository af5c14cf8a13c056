/*
 * A WinForms control that shows the current scenario location as a panel with a background image
 * and one draggable ItemView per contained item, plus a small collector box for items marked
 * collectable. SetAppManager wires it to the scenario tracker, so that location changes rebuild
 * the panel and scenario start and end enable or disable it. Mouse presses on the panel or on an
 * item view are routed through the current tool mode: add, remove, select, move, or player
 * interaction. Drags attach temporary move and up handlers that move the view and, when released
 * over the collector, hand the item to the tracker.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZenneNexPCommon.Application.Core;
using ZenneNexPCommon.Application.Context;
using GalveZa.Application.Gui.ContextPanels;

namespace GalveZa.Application.Gui
{
	/// <summary>
	/// Displays the current location's environment and the items it contains.
	/// </summary>
	public class EnvironmentCreator : UserControl
	{
        /// <summary>
        /// Tool identifiers accepted by ToolMode and switched on by the mouse handlers; SELECT_TOOL
        /// and PLAYER_TOOL are also the modes restored when the location becomes empty.
        /// </summary>
        public const int SELECT_TOOL = 0;
        public const int ADD_TOOL = 1;
        public const int REMOVE_TOOL = 2;
        public const int MOVE_TOOL = 3;
        public const int PLAYER_TOOL = 4;

        /// <summary>
        /// Flags which mode the application is currently in
        /// </summary>
        private bool builderMode = true;
        /// <summary>
        /// Flags which tool is currently in use
        /// </summary>
        private int currentMode = SELECT_TOOL;

        #region delegate definitions

        /// <summary>
        /// Handler which is triggered when a new item is added to the environment.
        /// </summary>
        public event EventHandler NewItemAdded;

        #endregion

        #region Accessors/mutators

        /// <summary>
        /// Sets whether the Creator is running in builder or player mode.
        /// </summary>
        public bool BuilderMode { set {
                // The flag is stored before the loop so that views added later by displayItemView
                // pick up the same mode.
                this.builderMode = value;
                foreach (Control c in this.itemsPanel.Controls)
                {
                    if ((c) is ItemView) (c as ItemView).BuilderMode = value;
                }
                // The setter can run before SetAppManager has been called, so the collector check
                // is skipped until a manager exists.
                if (appManager != null)
                {
                    this.checkCollectorPanelVisibility(this.appManager.ScenarioTracker.CurrentLocation);
                }
            }
        }

        /// <summary>
        /// Sets which tool mode the creator should be in. Accepted values
        /// are the constants suffixed TOOL.
        /// </summary>
        public int ToolMode { set {this.currentMode = value;} }

        #endregion

		public EnvironmentCreator() : base()
        {
			// This call is required by the Windows.Forms Designer.
			this.InitializeComponent();
        }

        /// <summary>
        /// Sets up a subscription to the location's change event
        /// </summary>
        /// <param name="location"></param>
        public void addLocationListeners(Location location)
        {
            // Only the image-changed event is followed here; item changes reach the panel through
            // the tracker's location-change handler instead.
            location.EnvironmentImageChanged += new EventHandler(this.location_EnvironmentImageChanged);
        }

        private void environ_ScenarioStarted(object sender, EventArgs e)
        {
            System.Diagnostics.Debug.WriteLine("EnvironmentCreator>> I detect scenario start.");
            this.Enabled = true;
        }

        private void environ_OnScenarioEnd(object sender, EventArgs e)
        {
            System.Diagnostics.Debug.WriteLine("EnvironmentCreator>> I detect scenario end.");
            // This reduces to "not builder mode, or the configuration does not disable scenario
            // end in builder": the control stays enabled only in builder mode with that setting
            // on.
            if (!builderMode || (builderMode && !appManager.Configuration.DisableEndScenarioInBuilder))
            {
                this.Enabled = false;
            }
        }

        /// <summary>
        /// Must be called before any tracker or panel event fires, because every handler below
        /// dereferences appManager without a null check.
        /// </summary>
        public void SetAppManager(ApplicationManager appMan) {
            this.appManager = appMan;
            this.appManager.ScenarioTracker.LocationChanged += new ScenarioTracker.ScenarioObjectChangeEventHandler(environ_LocationChangeHandler);
            appManager.ScenarioTracker.ScenarioStarted += new EventHandler(this.environ_ScenarioStarted);
            this.appManager.ScenarioTracker.ScenarioEnded += new EventHandler(this.environ_OnScenarioEnd);
            this.appManager.Configuration.BuilderSettingsChanged += new EventHandler(this.Configuration_BuilderSettingsChanged);
        }

        public void SetContextPopup(ContextPopup cp) { this.contextPopup = cp; }

        private void environ_LocationChangeHandler(Object sender, ScenarioObjectEventArgs e)
        {
            // The old location's image listener is dropped before the new one is added, so only
            // one location at a time can repaint the background.
            System.Diagnostics.Debug.WriteLine("EnvironmentCreator >> I detect location change: " + e.ChangedObject);
            Location loc = e.ChangedObject as Location;
            this.removeLocationListeners(appManager.ScenarioTracker.CurrentLocation);
            this.addLocationListeners(loc);

            // Before clearing the panel, each view's MouseDown and state-change handlers are
            // detached; the views belong to their items and are reused on the next visit, so
            // leftover subscriptions would fire twice.
            if (loc != ZenneNexPCommon.Application.Core.Location.Empty)
            {
                //remove all listeners
                foreach (Object c in this.itemsPanel.Controls)
                {
                    if (c is ItemView)
                    {
                        ItemView iv = c as ItemView;
                        iv.MouseDown -= new MouseEventHandler(item_MouseDown);
                        iv.RemoveStateChangeHandlers();
                    }
                }
                itemsPanel.Controls.Clear();
                // Views are created lazily on first display and then cached on the location and
                // item objects.
                if (loc.GetView() == null) loc.SetupView(appManager);
                this.setBackgroundImage((loc as Location).EnvironmentBG);

                foreach (Item i in loc.CurrentlyContainedItems)
                {
                    if (i.GetView() == null) i.SetupView(appManager);
                    this.displayItemView((ItemView)i.GetView());
                }
            }
            else
            {
                // With no location, the views are unhooked as above, the background is cleared,
                // and the tool falls back to the default for the current application mode.
                foreach (Object c in this.itemsPanel.Controls)
                {
                    if (c is ItemView)
                    {
                        (c as ItemView).MouseDown -= new MouseEventHandler(item_MouseDown);
                        (c as ItemView).RemoveStateChangeHandlers();
                    }
                }
                itemsPanel.Controls.Clear();
                itemsPanel.BackgroundImage = null;

                if (builderMode) this.currentMode = SELECT_TOOL;
                else this.currentMode = PLAYER_TOOL;
            }
            // Controls.Clear also removed the collector, so it is added back on each location
            // change.
            itemsPanel.Controls.Add(this.collectorPanel);
            // Back in the bottom-right corner (the designer's 12 pixel margins): on Mono the anchor drifts off the panel.
            collectorPanel.Location = new Point(itemsPanel.ClientSize.Width - collectorPanel.Width - 12, itemsPanel.ClientSize.Height - collectorPanel.Height - 12);
            // Sending it to the back keeps item views painted above the collector box while they
            // are dragged over it.
            collectorPanel.SendToBack();
            this.checkCollectorPanelVisibility(loc);
            // Clicks are ignored on an empty location, so the add tool cannot create an item with
            // no location to hold it.
            itemsPanel.Enabled = (loc != ZenneNexPCommon.Application.Core.Location.Empty);
        }

        /// <summary>
        /// The box is hidden first and shown as soon as one collectable item is found; a location
        /// with no items leaves it hidden.
        /// </summary>
        private void checkCollectorPanelVisibility(Location l)
        {
            this.collectorPanel.Visible = false;
            foreach (Item i in l.CurrentlyContainedItems)
            {
                if (i.Collectable)
                {
                    this.collectorPanel.Visible = true;
                    return;
                }
            }
        }

        private void Configuration_BuilderSettingsChanged(Object sender, EventArgs e)
        {
            foreach (Control c in itemsPanel.Controls)
            {
                // ApplyPrereqs is rerun on every visible item view so builder setting changes show
                // up without a location reload.
                if ((c) is ItemView) (c as ItemView).ApplyPrereqs();
            }
        }

        /// <summary>
        /// Removes this object as a listener to changes to the locations environment image.
        /// </summary>
        /// <param name="location"></param>
        public void removeLocationListeners(Location location)
        {
            location.EnvironmentImageChanged -= new EventHandler(this.location_EnvironmentImageChanged);
        }

        /// <summary>
        /// Only the MouseDown handler is detached here; state-change handlers stay until the next
        /// location rebuild clears the panel.
        /// </summary>
        private void collectItem(Item item)
        {
            ItemView itemView = item.GetView() as ItemView;
            this.itemsPanel.Controls.Remove(itemView);
            itemView.MouseDown -= new MouseEventHandler(this.item_MouseDown);
            this.appManager.ScenarioTracker.CollectItem(item);
        }

        private void deleteItem(Item item)
        {
            ItemView itemView = (ItemView)item.GetView();
            // Answering No leaves the item, its view and the current selection untouched.
            if (appManager.Configuration.ConfirmScenarioObjectDelete)
            {
                DialogResult dialog =
                    MessageBox.Show("Are you sure about this delete operation?", "Item Delete Confirmation",
                        MessageBoxButtons.YesNo);
                if (dialog == DialogResult.No) return;
            }

            // The selection is cleared first when it is the item being deleted, so the tracker is
            // never left pointing at a removed item.
            if (this.appManager.ScenarioTracker.CurrentItem.GetView() == itemView)
                this.appManager.ScenarioTracker.CurrentItem = Item.Empty;
            this.appManager.ScenarioTracker.CurrentLocation.Items.Remove(item);
            // The image is cleared before removal so the view no longer shows it if the item
            // object is kept elsewhere.
            itemView.Image = null;
            this.itemsPanel.Controls.Remove(itemView);

            this.checkCollectorPanelVisibility(this.appManager.ScenarioTracker.CurrentLocation);
        }

        /// <summary>
        /// Used for both loaded and newly added items; it applies the current mode and hooks the
        /// handlers that the location-change code later detaches.
        /// </summary>
        private void displayItemView(ItemView itemView)
        {
            itemView.BuilderMode = this.builderMode;
            itemView.AddStateChangeHandlers();
            itemView.MouseDown += new MouseEventHandler(this.item_MouseDown);
            this.itemsPanel.Controls.Add(itemView);
        }


        /// <summary>
        /// Only overflow past the right or bottom edge of the display rectangle is pulled back; the
        /// item's stored Position is updated first and then copied to the view. For example, with a
        /// width of 424, a 40-pixel view at X=400 is moved to X=384.
        /// </summary>
        public void RepositionOutsiders()
        {
            Rectangle r = itemsPanel.DisplayRectangle;
            foreach (Control c in this.itemsPanel.Controls)
            {
                ItemView iv;
                if ((c) is ItemView)
                {
                    iv = (ItemView)(c);
                }
                else continue;

                    Rectangle itemViewRectangle = new Rectangle(iv.Location, iv.Size);

                    if (!r.Contains(itemViewRectangle))
                    {
                        if (iv.Location.X + iv.Width > r.Width)
                            iv.GetDataObj().Position = new Point(r.Width - iv.Width, iv.Location.Y);
                        // A bottom overflow rewrites the whole position, so the X is clamped again
                        // here with Math.Min to keep a right-edge correction made just above.
                        if (iv.Location.Y + iv.Height > r.Height)
                            iv.GetDataObj().Position = new Point(Math.Min(iv.Location.X, r.Width - iv.Width), r.Height - iv.Height);
                        iv.Location = iv.GetDataObj().Position;
                    }
            }
        }

        #region Listeners

        private void itemsPanel_MouseDown(object sender, MouseEventArgs e)
        {
            switch (this.currentMode)
            {
                //add item
                case ADD_TOOL:
                    // In trial mode a location may hold at most two items; a click when two
                    // already exist shows the warning and adds nothing.
                    if (appManager.TrialMode && appManager.ScenarioTracker.CurrentLocation.Items.Count >= 2)
                    {
                        String title = appManager.GetLangString("TrialModeRestrictionTitle");
                        String message = appManager.GetLangString("TrialMaxItemsMessage");
                        MessageBox.Show(this.ParentForm, message, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        Item item = new Item();
                        item.SetupView(appManager);
                        ItemView view = item.GetView() as ItemView;
                        // The new view is centred on the click: a 40 by 30 view clicked at (100,
                        // 100) is placed at (80, 85), and the same point is stored as the item's
                        // Position.
                        item.Position = view.Location = new Point((int)(e.X - (view.Width / 2.0)), (int)(e.Y - (view.Height / 2.0)));

                        this.appManager.ScenarioTracker.CurrentLocation.Items.Add(item);
                        this.appManager.ScenarioTracker.CurrentItem = item;
                        this.displayItemView(view);
                        // A new item may be collectable by default, so the collector box is
                        // rechecked right after it is added.
                        this.checkCollectorPanelVisibility(this.appManager.ScenarioTracker.CurrentLocation);
                        if (null != this.NewItemAdded)
                        {
                            NewItemAdded.Invoke(this, EventArgs.Empty);
                        }
                    }
                break;
            }
        }

        private void item_MouseDown(object sender, MouseEventArgs e)
        {
            ItemView itemView = sender as ItemView;
            Item item = itemView.GetDataObj() as Item;
            // Left clicks act through the current tool; right clicks open the context popup, but
            // only in builder mode.
            if (MouseButtons.Left == e.Button)
            {
                switch (this.currentMode)
                {
                    //move item
                    case MOVE_TOOL:
                        // Outside builder mode only collectable items can be dragged, but the
                        // document is marked dirty in either case.
                        if (item.Collectable || builderMode)
                        {
                            // The offset of the press inside the view is kept so that
                            // item_MouseMove keeps the same grab point under the cursor and the
                            // view does not jump.
                            this.lastMouseDownOffset = new Point(e.X, e.Y);
                            itemView.MouseMove += new MouseEventHandler(this.item_MouseMove);
                            itemView.MouseUp += new MouseEventHandler(this.item_MouseUp);
                        }
                        appManager.Dirty = true;
                        break;
                    //remove item
                    case REMOVE_TOOL:
                        deleteItem(item);
                        break;
                    //set current item
                    case SELECT_TOOL:
                        this.appManager.ScenarioTracker.CurrentItem = (Item)itemView.GetDataObj();
                        break;
                    //player mode
                    case PLAYER_TOOL:
                        // In player mode a plain item is selected, while a collectable one starts
                        // a drag towards the collector.
                        if (!item.Collectable)
                            this.appManager.ScenarioTracker.CurrentItem = (Item)itemView.GetDataObj();
                        else
                        {
                            this.lastMouseDownOffset = new Point(e.X, e.Y);
                            itemView.MouseMove += new MouseEventHandler(this.item_MouseMove);
                            itemView.MouseUp += new MouseEventHandler(this.item_MouseUp);
                        }

                        break;
                }
            }
            else if (MouseButtons.Right == e.Button && builderMode)
            {
                // Without a popup set through SetContextPopup, right clicks are ignored.
                if (null == contextPopup) return;
                ((ItemContextPanel)contextPopup.ContextPanel).SelectedItem = item;
                Point point = new Point(e.X, e.Y);
                contextPopup.ShowContextPopup(((Control)sender).PointToScreen(point));
            }
        }

        private void item_MouseUp(object sender, MouseEventArgs e)
        {
            ItemView itemView = sender as ItemView;
            if (null == itemView) return;
            Item item = (Item)itemView.GetDataObj();
            // The drag handlers are detached on release, so every press in move or player mode
            // attaches a fresh pair.
            itemView.MouseMove -= new MouseEventHandler(this.item_MouseMove);
            itemView.MouseUp -= new MouseEventHandler(this.item_MouseUp);
            // An item is collected only when its centre lies strictly inside the collector box;
            // with the designer bounds (344, 224, 64, 64) the centre X must be 345 to 407.
            if (itemView.GetCenter().X <= collectorPanel.Location.X ||
                itemView.GetCenter().X >= collectorPanel.Location.X + collectorPanel.Width ||
                itemView.GetCenter().Y <= collectorPanel.Location.Y ||
                itemView.GetCenter().Y >= collectorPanel.Location.Y + collectorPanel.Height)
            {
                // Outside builder mode a drop that misses the collector leaves Position unchanged,
                // so the view returns to its stored spot on the next rebuild.
                if (builderMode) item.Position = itemView.Location;
            }
            else
            {
                // Clears the white highlight set during the drag before the item view is removed.
                this.collectorPanel.BackColor = Color.Transparent;
                this.collectItem(item);
            }
            // The dropped item becomes the current item in both cases, including right after it
            // was collected.
            appManager.ScenarioTracker.CurrentItem = (Item)itemView.GetDataObj();
        }

        private void item_MouseMove(object sender, MouseEventArgs e)
        {
            ItemView itemView = sender as ItemView;
            if (null == itemView) return;
            // The cursor is read in screen coordinates and converted to panel coordinates;
            // movement outside the panel is ignored, so a view cannot be dragged past its edges.
            Point p = itemsPanel.PointToClient(MousePosition);
            if ((p.X > 0) && (p.X < itemsPanel.Width) && (p.Y > 0) && (p.Y < itemsPanel.Height))
            {
                // The collector turns white while the dragged view's centre is over it, using the
                // same strict bounds test as item_MouseUp.
                if (itemView.GetCenter().X <= collectorPanel.Location.X ||
                    itemView.GetCenter().X >= collectorPanel.Location.X + collectorPanel.Width ||
                    itemView.GetCenter().Y <= collectorPanel.Location.Y ||
                    itemView.GetCenter().Y >= collectorPanel.Location.Y + collectorPanel.Height)
                {
                    this.collectorPanel.BackColor = Color.Transparent;
                }
                else
                {
                    this.collectorPanel.BackColor = Color.White;
                }
                itemView.Location = new Point(p.X - this.lastMouseDownOffset.X, p.Y - this.lastMouseDownOffset.Y);
                // Update forces an immediate repaint so the view follows the cursor smoothly
                // during the drag.
                itemView.Update();
            }
        }
            

        #endregion

        private void itemsPanel_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Updates the EnvironmentCreator's background when the current Location's environment image changes
        /// </summary>
        private void location_EnvironmentImageChanged(object sender, EventArgs e)
        {
            // The image is read from the tracker's current location, not from the sender, so it
            // assumes that location is the one raising the event.
            this.setBackgroundImage(appManager.ScenarioTracker.CurrentLocation.EnvironmentBG);
        }

        private void setBackgroundImage(Image bgImage)
        {
            if (null == bgImage)
            {
                itemsPanel.BackgroundImage = null;
            }
            else
            {
                // The image is stretched to the panel size at the moment it is set; later panel
                // resizes do not rescale it.
                Image resizedImage = new Bitmap(bgImage, itemsPanel.Size);
                // Images with an alpha channel are flattened onto a slate-gray 24-bit bitmap, so
                // transparent areas show gray instead of the panel's white.
                if (!Image.IsAlphaPixelFormat(resizedImage.PixelFormat))
                {
                    itemsPanel.BackgroundImage = resizedImage;
                }
                else
                {
                    Image tBg = new Bitmap(itemsPanel.Size.Width, itemsPanel.Size.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                    Graphics g = System.Drawing.Graphics.FromImage(tBg);
                    g.FillRectangle(Brushes.SlateGray, 0, 0, tBg.Size.Width, tBg.Size.Height);
                    g.DrawImageUnscaled(resizedImage, 0, 0);
                    itemsPanel.BackgroundImage = tBg;
                }
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer's container is disposed here; the background bitmaps built by
			// setBackgroundImage are not released.
			if( disposing )
			{
				if(components != null)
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
            this.itemsPanel = new System.Windows.Forms.Panel();
            this.collectorPanel = new System.Windows.Forms.Panel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.itemsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // itemsPanel
            // 
            this.itemsPanel.BackColor = System.Drawing.Color.White;
            this.itemsPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.itemsPanel.Controls.Add(this.collectorPanel);
            this.itemsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemsPanel.Location = new System.Drawing.Point(0, 0);
            this.itemsPanel.Name = "itemsPanel";
            this.itemsPanel.Size = new System.Drawing.Size(424, 304);
            this.itemsPanel.TabIndex = 1;
            this.itemsPanel.Resize += new System.EventHandler(this.itemsPanel_Resize);
            this.itemsPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.itemsPanel_MouseDown);
            // 
            // collectorPanel
            // 
            this.collectorPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.collectorPanel.BackColor = System.Drawing.Color.Transparent;
            this.collectorPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.collectorPanel.Location = new System.Drawing.Point(344, 224);
            this.collectorPanel.Name = "collectorPanel";
            this.collectorPanel.Size = new System.Drawing.Size(64, 64);
            this.collectorPanel.TabIndex = 0;
            this.toolTip.SetToolTip(this.collectorPanel, "Drag an item inside this box to collect it");
            // 
            // EnvironmentCreator
            // 
            this.Controls.Add(this.itemsPanel);
            this.Name = "EnvironmentCreator";
            this.Size = new System.Drawing.Size(424, 304);
            this.itemsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Set by SetAppManager; every handler relies on it being present.
        /// </summary>
        private ApplicationManager appManager;
        private ContextPopup contextPopup;
		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Press position relative to the dragged view, written on MouseDown and read by
        /// item_MouseMove.
        /// </summary>
        private System.Drawing.Point lastMouseDownOffset;
        private System.Windows.Forms.Panel itemsPanel;
        private System.Windows.Forms.ToolTip toolTip;
        /// <summary>
        /// Drop target for collectable items; it lives inside itemsPanel and is re-added after each
        /// clear.
        /// </summary>
        private System.Windows.Forms.Panel collectorPanel;
	}
}
