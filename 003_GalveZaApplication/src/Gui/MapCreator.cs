/*
 * A user control that shows one location map as child controls on a drawing panel: a view per
 * location, a view per road, and a player icon. Nothing is wired to the scenario until
 * SetAppManager is called, and every handler here reads appManager. When the tracker switches
 * maps, the old map's roads are saved to an image, the panel is cleared and views for the new map
 * are added. Panel, location and road mouse handlers branch on currentMode. Adding a road spans
 * several clicks, which share unfinishedRoad, lastPoint, lastMoved and roadStartLocation with
 * drawingPanel_Paint.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

using ZenneNexPCommon.Application.Core;

using Path = System.IO.Path;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Utils;
using ZenneNexPCommon.Application.Gui.DataViews;
using GalveZa.Application.Gui.ContextPanels;



namespace GalveZa.Application.Gui
{
	/// <summary>
	/// User control for drawing and editing the locations and roads of a location map.
	/// </summary>
	public class MapCreator : UserControl
	{
		//Tools
		/// <summary>
		/// Selection mode for map creator
		/// </summary>
		public const int SELECT_TOOL = 0;
		/// <summary>
		/// Add mode for map creator
		/// </summary>
		public const int ADD_TOOL = 1;
		/// <summary>
		/// Delete mode for map creator
		/// </summary>
		public const int REMOVE_TOOL = 2;
		/// <summary>
		/// Move locations mode for map creator
		/// </summary>
		public const int MOVE_TOOL = 3;

		/// <summary>
		/// Added to both X and Y of a location view's position when the player icon is placed; with
		/// 0 the icon's corner sits on the view's top-left corner.
		/// </summary>
		private const int PLAYERICON_OFFSET = 0;

		/// <summary>
		/// Null until SetAppManager runs, so no handler here may fire before that call.
		/// </summary>
		private ZenneNexPCommon.Application.Context.ApplicationManager appManager;

		/// <summary>
		/// Starts true, matching the designer's hidden player icon.
		/// </summary>
		bool builderMode = true;

		/// <summary>
		/// Holds one of the *_TOOL constants; ToolMode writes it without checking the range, and
		/// unknown values fall to the default branches.
		/// </summary>
		int currentMode = SELECT_TOOL;
		//road stuff
		Bitmap roadImage = null;
		/// <summary>
		/// Created when a road starts on a location, given a bend for each click on empty panel,
		/// then handed to the new Road when the road ends on another location.
		/// </summary>
		GraphicsPath unfinishedRoad;
		/// <summary>
		/// Draws into roadImage and is bound to that bitmap, so MapCreator_Resize makes a new one
		/// whenever the bitmap changes.
		/// </summary>
		Graphics chalkBoard;
		bool roadInProgress = false;
		/// <summary>
		/// The location the road in progress began at; a click on this same location cannot end the
		/// road.
		/// </summary>
		Location roadStartLocation;

		/// <summary>
		/// Stays null until SetContextPopup is called; until then a right-click on a location does
		/// nothing.
		/// </summary>
		ContextPopup contextPopup = null;

		//for moving stuff
		Point lastMouseDownOffset;
		/// <summary>
		/// The latest mouse point over the panel, which is the end of the black guide line drawn
		/// from lastPoint.
		/// </summary>
		Point lastMoved = new Point();
		/// <summary>
		/// The last fixed vertex of the road in progress.
		/// </summary>
		Point lastPoint;

		private System.Windows.Forms.Panel drawingPanel;
		private System.Windows.Forms.PictureBox playerIcon;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Construct a new instance of the <see cref="MapCreator"/> class.
		/// </summary>
		public MapCreator()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Runs after InitializeComponent because it reads drawingPanel's size and playerIcon's
			// image, both created there.
			initComponents();
		}

		/// <summary>
		/// Saves the current roads that are drawn into a image file
		/// </summary>
		/// <param name="filepath"></param>
		public void SaveRoadsToImage(String filepath)
		{
			// With no scenario, no file is written.
			if (appManager.ScenarioTracker.CurrentScenario == Scenario.Empty) return;
			chalkBoard.FillRectangle(Brushes.White, 0, 0, this.Width, this.Height);
			// The map's road colour and width, with round joins, so the image matches the
			// on-screen roads.
			Pen p = new Pen(appManager.ScenarioTracker.CurrentLocationMap.RoadColour,
				appManager.ScenarioTracker.CurrentLocationMap.RoadWidth);
			p.LineJoin = LineJoin.Round;

			// Roads are reached through their locations, and a road is added to both of its ends,
			// so each road is drawn once for each end.
			foreach (Location location in appManager.ScenarioTracker.CurrentLocationMap.GetAllLocations())
			{
				foreach (Road road in location.Roads)
				{
					chalkBoard.DrawPath(p, road.Path);
				}
			}
			roadImage.Save(filepath);
		}

		/// <summary>
		/// Set the reference to the application manager for the builder object
		/// </summary>
		/// <param name="appMan"></param>
		public void SetAppManager(ZenneNexPCommon.Application.Context.ApplicationManager appMan)
		{
			// Stored before subscribing, because the handlers read it. Calling this twice
			// subscribes every handler twice.
			appManager = appMan;

			//propagate map change events to the map creator
			appManager.ScenarioTracker.LocationMapChanged +=
				new ScenarioTracker.ScenarioObjectChangeEventHandler(mapCreator_LocationMapChangeHandler);

			//propagate the location change events to the map creator
			appManager.ScenarioTracker.LocationChanged +=
				new ScenarioTracker.ScenarioObjectChangeEventHandler(mapCreator_LocationChangeHandler);

			// Starting a scenario enables the control; ending it may disable it.
			appManager.ScenarioTracker.ScenarioStarted += new EventHandler(mapCreator_ScenarioStarted);
			appManager.ScenarioTracker.ScenarioEnded += new EventHandler(mapCreator_ScenarioEndHandler);

			appManager.Configuration.BuilderSettingsChanged += new EventHandler(Configuration_BuilderSettingsChanged);
		}

		/// <summary>
		/// Gives location views the popup shown on a right-click in builder mode.
		/// </summary>
		public void SetContextPopup(ContextPopup cp)
		{
			contextPopup = cp;
		}

		/// <summary>
		/// Write-only. Views added later take the stored value in displayLocationView.
		/// </summary>
		public bool BuilderMode
		{
			set
			{
				// Only a real change touches the views, so setting the same value again costs
				// nothing.
				if (builderMode != value)
				{
					builderMode = value;
					// The player icon is shown only outside builder mode.
					playerIcon.Visible = !value;
					foreach (Control c in drawingPanel.Controls)
					{
						if (c is LocationView)
						{
							(c as LocationView).BuilderMode = value;
						}
					}
				}
			}
		}

		/// <summary>
		/// Controls which tool is currently selected in the builder.
		/// </summary>
		public int ToolMode
		{
			// Switching tools drops a half-drawn road, and the repaint erases its red path and
			// guide line.
			set
			{
				if (roadInProgress)
				{
					roadInProgress = false;
					drawingPanel.Invalidate();
				}
				currentMode = value;
			}
		}

		/// <summary>
		/// Delete a location by removing it from the pad
		/// </summary>
		/// <param name="locData">The location data to delete</param>
		private void deleteLocation(Location locData)
		{
			/* confirm the users choice */
			if (appManager.Configuration.ConfirmScenarioObjectDelete)
			{
				// Asks only when the configuration requires confirmation; "No" leaves everything
				// untouched.
				DialogResult result =
					MessageBox.Show("Are you sure about this delete operation?",
					"Location Delete Confirmation", MessageBoxButtons.YesNo);
				if (result == DialogResult.No)
					return;
			}
			// The view is taken before the location is removed because the view is disposed
			// afterwards.
			LocationView locView = locData.GetView() as LocationView;

			/* if we are deleting the current location, set a new current location to nothing */
			if (appManager.ScenarioTracker.CurrentLocation == locData)
				appManager.ScenarioTracker.CurrentLocation = ZenneNexPCommon.Application.Core.Location.Empty;

			/* remove the location from the map */
			LocationMap map = appManager.ScenarioTracker.CurrentLocationMap;
			map.RemoveLocation(locData);
			// The map update is fired after removal, so listeners already see the map without this
			// location.
			appManager.ScenarioTracker.FireLocationMapUpdate();

			/* try our best to get rid of the image */
			locView.Image = null;
			locData.EnvironmentBG = null;
			// Disposing a control also removes it from drawingPanel.Controls.
			locView.Dispose();

			locData.DisposeRoads();
		}

		/// <summary>
		/// add a locationview to the map pad and hook up events for mouse clicks in the map
		/// </summary>
		/// <param name="locView"></param>
		private void displayLocationView(LocationView locView)
		{
			// Set before the view is added, so a new view matches the control's current mode.
			locView.BuilderMode = builderMode;
			locView.AddStateChangeHandlers();
			locView.MouseDown += new MouseEventHandler(location_MouseDown);
			locView.MouseUp += new MouseEventHandler(location_MouseUp);

			// Controls.Add places the view at the back of the z-order, so callers that need it on
			// top call BringToFront afterwards.
			this.drawingPanel.Controls.Add(locView);
		}

		private void displayRoadView(RoadView rdView)
		{
			rdView.MouseDown += new MouseEventHandler(road_MouseDown);
			rdView.MouseUp += new MouseEventHandler(road_MouseUp);
			rdView.MouseEnter += new EventHandler(road_MouseEnter);
			rdView.MouseLeave += new EventHandler(road_MouseLeave);
			rdView.MouseMove += new MouseEventHandler(road_MouseMove);
			// The view stays at (0,0) and has the control's size, so its event coordinates are
			// panel coordinates. This lets road_MouseDown pass clicks on to other roads or to the
			// panel unchanged.
			rdView.Size = this.Size;
			drawingPanel.Controls.Add(rdView);
		}

		private void initComponents()
		{
			// Sized to the panel as built by the designer (456 x 288) until the first resize.
			roadImage = new Bitmap(drawingPanel.Width, drawingPanel.Height);
			chalkBoard = Graphics.FromImage(roadImage);
			chalkBoard.SmoothingMode = SmoothingMode.AntiAlias;

			drawingPanel.MouseDown += new MouseEventHandler(drawingPanel_MouseDown);
			// drawingPanel_Paint is also attached in InitializeComponent, so it runs twice for
			// each paint.
			drawingPanel.Paint += new PaintEventHandler(drawingPanel_Paint);
			drawingPanel.MouseMove += new MouseEventHandler(drawingPanel_MouseMoved);
			// Clips the icon to a Region made from its image.
			playerIcon.Region = ImageUtils.MakeRegionFromImage(playerIcon.Image);
		}

		private void movePlayerIcon(Location loc)
		{
			// The icon follows the location view's on-screen position, not the data position.
			Point p = (loc.GetView() as LocationView).Location;
			p.Offset(PLAYERICON_OFFSET, PLAYERICON_OFFSET);
			playerIcon.Location = p;
		}

		private void renderBitmap()
		{
			// Redraws the road in progress into the off-screen bitmap with the same pens that
			// drawingPanel_Paint uses on screen.
			chalkBoard.FillRectangle(Brushes.White, 0, 0, this.Width, this.Height);
			if (roadInProgress)
			{
				chalkBoard.DrawPath(new Pen(Brushes.Red, 3), unfinishedRoad);
				chalkBoard.DrawLine(new Pen(Brushes.Black, 2), lastPoint, lastMoved);
			}

		}

		/// <summary>
		/// Pulls location views that reach past the right or bottom edge of the panel's display
		/// rectangle back inside. For example, with a width of 456, a view at X 440 that is 32 wide
		/// ends at 472, so its X becomes 456 - 32 = 424.
		/// </summary>
		public void RepositionOutsiders()
		{
			Rectangle r = drawingPanel.DisplayRectangle;
			foreach (Control c in this.drawingPanel.Controls)
			{
				LocationView view;
				if (c is LocationView)
					view = (LocationView)c;
				else
					continue;
				Rectangle vR = new Rectangle(view.Location, view.Size);
				// Views lying wholly inside the rectangle are left alone.
				if (!r.Contains(vR))
				{
					if (view.Location.X + view.Width > r.Width)
						view.GetDataObj().Position = new Point(r.Width - view.Width, view.Location.Y);
					if (view.Location.Y + view.Height > r.Height)
						view.GetDataObj().Position = new Point(view.Location.X, r.Height - view.Height);
					// The data object is updated first, and the view then takes its position from
					// it.
					view.Location = view.GetDataObj().Position;
				}

			}
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MapCreator));
			this.drawingPanel = new System.Windows.Forms.Panel();
			this.playerIcon = new System.Windows.Forms.PictureBox();
			this.drawingPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// drawingPanel
			// 
			this.drawingPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.drawingPanel.BackColor = System.Drawing.SystemColors.Window;
			this.drawingPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.drawingPanel.Controls.Add(this.playerIcon);
			this.drawingPanel.Location = new System.Drawing.Point(0, 0);
			this.drawingPanel.Name = "drawingPanel";
			this.drawingPanel.Size = new System.Drawing.Size(456, 288);
			this.drawingPanel.TabIndex = 0;
			this.drawingPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.drawingPanel_Paint);
			// 
			// playerIcon
			// 
			this.playerIcon.BackColor = System.Drawing.Color.Transparent;
			this.playerIcon.Image = ((System.Drawing.Image)(resources.GetObject("playerIcon.Image")));
			this.playerIcon.Location = new System.Drawing.Point(0, 0);
			this.playerIcon.Name = "playerIcon";
			this.playerIcon.Size = new System.Drawing.Size(25, 25);
			this.playerIcon.TabIndex = 0;
			this.playerIcon.TabStop = false;
			this.playerIcon.Visible = false;
			// 
			// MapCreator
			// 
			this.Controls.Add(this.drawingPanel);
			this.Name = "MapCreator";
			this.Size = new System.Drawing.Size(456, 288);
			this.Resize += new System.EventHandler(this.MapCreator_Resize);
			this.drawingPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Each location view re-applies its prerequisites when the builder settings change.
		/// </summary>
		void Configuration_BuilderSettingsChanged(object sender, EventArgs e)
		{
			foreach (Control c in this.drawingPanel.Controls)
			{
				if (c is LocationView)
				{
					((LocationView)c).ApplyPrereqs();
				}
			}

		}

		private void drawingPanel_Paint(object sender, PaintEventArgs e)
		{
			// Under Mono a road's view is not cut to its Region: it covers the whole map and, beside its road, shows
			// what the map paints. So the map paints every road, or only the front one would be seen.
			e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
			foreach (Control c in drawingPanel.Controls)
				if (c is RoadView)
				{
					// Each road uses its view's colour and width, so a highlighted or recoloured
					// road looks the same here as in its own view.
					Pen p = new Pen(c.ForeColor, ((RoadView)c).LineWidth);
					p.LineJoin = RoadView.RoadJoinMode;
					e.Graphics.DrawPath(p, ((RoadView)c).GetData().Path);
				}
			// Drawn over the roads: the placed segments in red, and a black line from the last
			// vertex to the mouse.
			if (roadInProgress)
			{
				e.Graphics.DrawPath(new Pen(Brushes.Red, 3), unfinishedRoad);
				e.Graphics.DrawLine(new Pen(Brushes.Black, 2), lastPoint, lastMoved);
			}
		}

		private void drawingPanel_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				switch (currentMode)
				{
					case ADD_TOOL:
						if (roadInProgress)
						{
							Point point = new Point(e.X, e.Y);
							// A click on empty panel during a road adds a bend. A road ends only
							// on a location, in location_MouseDown.
							unfinishedRoad.AddLine(lastPoint, point);

							lastPoint = point;
						}
						else
						{
							int locCount = appManager.ScenarioTracker.CurrentLocationMap.LocationCount;
							// Trial mode allows three locations per map. With three already
							// present, the fourth click shows the message and adds nothing.
							if (appManager.TrialMode && locCount >= 3)
							{
								MessageBox.Show(
									this.ParentForm,
									appManager.GetLangString("TrialMaxLocationsMessage"),
									appManager.GetLangString("TrialModeRestrictionTitle"),
									MessageBoxButtons.OK,
									MessageBoxIcon.Warning);
							}//end if
							else
							{
								Location newLoc = new Location();
								newLoc.SetupView(appManager);
								LocationView view = (LocationView)newLoc.GetView();
								// Centres the view on the click. With a width of 25 and X at 100,
								// 100 - 12.5 = 87.5, and the int cast truncates it to 87.
								newLoc.Position =
									new Point((int)(e.X - view.Width / 2.0), (int)(e.Y - view.Height / 2.0));

								appManager.ScenarioTracker.CurrentLocationMap.AddLocation(newLoc);

								// The first location on a map becomes its starting location.
								if (ZenneNexPCommon.Application.Core.Location.Empty == appManager.ScenarioTracker.CurrentLocationMap.InitialLocation)
								{
									appManager.ScenarioTracker.CurrentLocationMap.InitialLocation = newLoc;
								}
								appManager.ScenarioTracker.CurrentLocation = newLoc;
								displayLocationView(view);
								// Above the roads, which under Mono hide what lies under them (as location_MouseUp does).
								view.BringToFront();
								playerIcon.BringToFront();

								// Raised once the view is on screen and before the map update is
								// fired.
								if (null != NewLocationAdded)
									NewLocationAdded(this, EventArgs.Empty);

								appManager.ScenarioTracker.FireLocationMapUpdate();
							}//end else
						}
						break;
					default:
						break;
				}
			}
			else if (e.Button == MouseButtons.Right)
			{
				// A right-click cancels the road in progress; the path built so far is dropped.
				if (roadInProgress)
				{
					roadInProgress = false;
					drawingPanel.Invalidate();
				}
			}
		}

		private void drawingPanel_MouseMoved(object sender, MouseEventArgs e)
		{
			if (roadInProgress)
			{
				// The repaint is only queued here, so it runs after lastMoved is updated and draws
				// the guide line to the new point.
				drawingPanel.Invalidate();
				lastMoved.X = e.X;
				lastMoved.Y = e.Y;
			}
		}

		private void location_MouseDown(object sender, MouseEventArgs e)
		{
			LocationView locView = sender as LocationView;
			Location locData = locView.GetDataObj() as Location;
			if (e.Button == MouseButtons.Left)
			{
				switch (currentMode)
				{
					case SELECT_TOOL:
						// An empty portal id marks an ordinary location, which is selected.
						// Otherwise the location is a portal: the target map is shown first, which
						// rebuilds the panel, and its initial location is then made current.
						if (locData.PortalLocationMapId == "")
						{
							if (appManager.ScenarioTracker.CurrentLocation != locData)
							{
								appManager.ScenarioTracker.CurrentLocation = locData;
							}
							appManager.ScenarioTracker.CurrentItem = Item.Empty;
						}
						else
						{
							appManager.ScenarioTracker.CurrentLocationMap =
								appManager.ScenarioTracker.CurrentScenario.GetLocationMapById(locData.PortalLocationMapId);
							appManager.ScenarioTracker.CurrentLocation =
								appManager.ScenarioTracker.CurrentLocationMap.InitialLocation;
							appManager.ScenarioTracker.CurrentItem = Item.Empty;
						}
						break;
					case ADD_TOOL:
						// The first click on a location starts a road at its centre. lastMoved
						// equals lastPoint, so the guide line has zero length until the mouse
						// moves.
						if (!roadInProgress)
						{
							unfinishedRoad = new GraphicsPath();
							roadStartLocation = locData;
							lastPoint = locView.GetCenter();
							lastMoved = lastPoint;
							roadInProgress = true;
						}
						else
						{
							// A second click on the start location is ignored, and the road stays
							// in progress.
							if (locData != roadStartLocation)
							{
								roadInProgress = false;
								unfinishedRoad.AddLine(lastPoint, locView.GetCenter());

								drawingPanel.SuspendLayout();
								Road road =
									new Road(roadStartLocation, locData, unfinishedRoad);
								// The road is registered on both end locations and on the map,
								// which is why SaveRoadsToImage meets it twice.
								roadStartLocation.AddRoad(road);
								locData.AddRoad(road);

								appManager.ScenarioTracker.CurrentLocationMap.AddRoad(road);

								RoadView view = road.GetView();
								view.LineWidth = appManager.ScenarioTracker.CurrentLocationMap.RoadWidth;
								view.LineColour = appManager.ScenarioTracker.CurrentLocationMap.RoadColour;
								displayRoadView(view);
								this.drawingPanel.ResumeLayout(false);
							}
						}
						// Repaints after both starting and finishing a road.
						drawingPanel.Invalidate();
						break;
					case MOVE_TOOL:
						// lastMouseDownOffset holds the grab point inside the view, so dragging
						// does not make the view jump. MouseMove is attached only for the drag and
						// is removed in location_MouseUp. Dirty is set on the press, even if the
						// view never moves.
						locView.SendToBack();
						lastMouseDownOffset = new Point(e.X, e.Y);
						locView.MouseMove += new MouseEventHandler(location_MouseMove);
						appManager.Dirty = true;
						break;
					case REMOVE_TOOL:
						deleteLocation(locData);
						break;
					default:
						break;
				}
			}
			else if (MouseButtons.Right == e.Button &&
					  builderMode)
			{
				if (null == contextPopup) return;
				Point mousePoint = new Point(e.X, e.Y);
				((LocationContextPanel)contextPopup.ContextPanel).SelectedLocation = locData;
				contextPopup.ShowContextPopup(locView.PointToScreen(mousePoint));
			}
		}

		private void location_MouseUp(object sender, MouseEventArgs e)
		{
			LocationView view = (LocationView)sender;
			// Every mouse-up, whatever the tool, puts the location above the roads and keeps the
			// player icon above it.
			view.BringToFront();
			playerIcon.BringToFront();

			// Removing a handler that was never attached leaves the event unchanged.
			view.MouseMove -= new MouseEventHandler(location_MouseMove);
		}

		private void location_MouseMove(object sender, MouseEventArgs e)
		{
			// Uses the global mouse position mapped to the panel, because e is relative to the
			// view being moved. Points on or beyond the panel's border are ignored, so the drag
			// stops at the edges.
			Point mousePosition = drawingPanel.PointToClient(MousePosition);
			if(mousePosition.X > 0 && 
				mousePosition.X < drawingPanel.Width &&
				mousePosition.Y > 0 &&
				mousePosition.Y < drawingPanel.Height)
			{
				LocationView view = (LocationView)sender;
				// The new position is the mouse minus the grab offset. A grab at (10,5) with the
				// mouse at (200,120) gives (190,115).
				view.GetDataObj().Position =
					new Point(mousePosition.X - lastMouseDownOffset.X,
					mousePosition.Y - lastMouseDownOffset.Y);
				// Repaints the view at once, without waiting for the message queue.
				view.Update();
			}
		}

		/// <summary>
		/// Attached only to the map on screen, by the map change handler. Roads that have no view
		/// are skipped.
		/// </summary>
		private void locMap_RoadColourChanged(object sender, EventArgs e)
		{
			LocationMap locMap = (LocationMap)sender;
			foreach (Road road in locMap.GetAllRoads())
			{
				RoadView view = road.GetView();
				if (null != view)
				{
					view.LineColour = locMap.RoadColour;
					view.Refresh();
				}
			}
		}

		/// <summary>
		/// Does the same as the colour handler, but for line width.
		/// </summary>
		private void locMap_RoadWidthChanged(object sender, EventArgs e)
		{
			LocationMap locMap = (LocationMap)sender;
			foreach (Road road in locMap.GetAllRoads())
			{
				RoadView view = road.GetView();
				if (null != view)
				{
					view.LineWidth = locMap.RoadWidth;
					view.Refresh();
				}
			}
		}

		private void mapCreator_LocationChangeHandler(object sender,
			ScenarioObjectEventArgs e)
		{
			Debug.WriteLine("MapCreator>> I detect location change: " + e.ChangedObject);
				Location locData = e.ChangedObject as Location;
			// Moves the icon only for a location that is neither Empty nor the tracker's current
			// location.
			if (locData != appManager.ScenarioTracker.CurrentLocation &&
				locData != ZenneNexPCommon.Application.Core.Location.Empty)
			{
				movePlayerIcon(locData);
			}

			return;
		}

		private void mapCreator_LocationMapChangeHandler(object sender,
			ScenarioObjectEventArgs e)
		{
			Debug.WriteLine("MapCreator>> I detect locationmap change: " + e.ChangedObject);
			LocationMap currLocMap = appManager.ScenarioTracker.CurrentLocationMap;
			LocationMap newLocMap = (LocationMap)e.ChangedObject;

			// Selecting the map already shown changes nothing.
			if (currLocMap == newLocMap) return;

			// Before switching, the old map's roads are written into the scenario's Media folder
			// under its background image name. Its road events are then detached, so only the map
			// on screen updates views.
			if (null != currLocMap)
			{
				String dir = Path.Combine(ApplicationManager.ScenarioDirectory,
					"Media");
				SaveRoadsToImage(Path.Combine(dir, currLocMap.BackgroundImageFilename));
				currLocMap.RoadColourChanged -= new EventHandler(locMap_RoadColourChanged);
				currLocMap.RoadWidthChanged -= new EventHandler(locMap_RoadWidthChanged);
			}
			newLocMap.RoadColourChanged += new EventHandler(locMap_RoadColourChanged);
			newLocMap.RoadWidthChanged += new EventHandler(locMap_RoadWidthChanged);

			drawingPanel.SuspendLayout();

			// Location views are kept by their Location objects and can be shown again. Unhooking
			// them here keeps a later displayLocationView from attaching their handlers twice.
			foreach (Control c in drawingPanel.Controls)
			{
				if (c is LocationView)
				{
					LocationView locView = c as LocationView;
					locView.RemoveStateChangeHandlers();
					locView.MouseDown -= new MouseEventHandler(location_MouseDown);
					locView.MouseUp -= new MouseEventHandler(location_MouseUp);
				}
			}

			// Clear also removes the player icon, which is added back below.
			drawingPanel.Controls.Clear();

			foreach (Location loc in newLocMap.GetAllLocations())
			{
				// A location's view is created the first time it is needed.
				if (loc.GetView() == null) loc.SetupView(appManager);

				displayLocationView(loc.GetView() as LocationView);
			}

			// The roads must be built before they can be listed and their views sized.
			newLocMap.BuildRoads();
			foreach (Road road in newLocMap.GetAllRoads())
			{
				RoadView view = road.GetView();
				view.LineWidth = newLocMap.RoadWidth;
				view.LineColour = newLocMap.RoadColour;
				displayRoadView(view);
			}

			/* re-add the player */
			drawingPanel.Controls.Add(this.playerIcon);

			drawingPanel.ResumeLayout();
			// The icon ends on top of all locations and roads.
			playerIcon.BringToFront();
		}

		private void mapCreator_ScenarioEndHandler(object sender,
			EventArgs e)
		{
			Debug.WriteLine("MapCreator>> I detect senario end.");
			// Disables the control unless both builder mode and DisableEndScenarioInBuilder hold.
			if (!builderMode ||
				(builderMode &&
				!appManager.Configuration.DisableEndScenarioInBuilder))
			{
				this.Enabled = false;
			}
			return;
		}

		private void road_MouseDown(object sender, MouseEventArgs e)
		{
			// Under Mono a control's Region does not limit the clicks it takes: one beside the road is for a road
			// under it, or else for the map.
			if (!((RoadView)sender).Region.IsVisible(e.X, e.Y))
			{
				foreach (Control c in drawingPanel.Controls)
					if (c is RoadView && c != sender && c.Region.IsVisible(e.X, e.Y))
					{
						road_MouseDown(c, e);
						return;
					}
				// When no other road contains the point, the click is handled as a click on empty
				// panel.
				drawingPanel_MouseDown(drawingPanel, e);
				return;
			}
			if (e.Button == MouseButtons.Left)
			{
				RoadView view = sender as RoadView;
				Road road = view.GetData();
				switch (currentMode)
				{
					// Selecting a road only writes its destinations' names to the debug output.
					case SELECT_TOOL:
						foreach (Object o in road.GetDestinations())
							Debug.WriteLine((o as Location).Name);
						break;

					case ADD_TOOL:
						road.AddPoint(e.X, e.Y, true);
						break;

					// MovingPoint stays true until road_MouseUp. Meanwhile road_MouseMove passes
					// each point to AssessMove.
					case MOVE_TOOL:
						view.SendToBack();
						road.MovingPoint = true;
						appManager.Dirty = true;
						break;

					case REMOVE_TOOL:
						// Removing is set before AssessMove, so this first assessment already runs
						// in remove mode.
						road.Removing = true;
						road.AssessMove(e.X, e.Y);
						appManager.Dirty = true;
						break;
				}//end switch
			}
		}

		private void road_MouseEnter(object sender, EventArgs e)
		{
			// Roads are highlighted only while an editing tool is active, and road_MouseLeave
			// clears the highlight under the same tools.
			switch (currentMode)
			{
				case ADD_TOOL:
				case REMOVE_TOOL:
				case MOVE_TOOL:
					(sender as RoadView).Highlight = true;
					break;
			}
		}

		private void road_MouseLeave(object sender, EventArgs e)
		{
			switch (currentMode)
			{
				case ADD_TOOL:
				case REMOVE_TOOL:
				case MOVE_TOOL:
					(sender as RoadView).Highlight = false;
					break;
			}
		}

		private void road_MouseMove(object sender, MouseEventArgs e)
		{
			switch (currentMode)
			{
				case ADD_TOOL:
				case REMOVE_TOOL:
				case MOVE_TOOL:
					(sender as RoadView).GetData().AssessMove(e.X, e.Y);
					break;
			}
		}

		private void road_MouseUp(object sender, MouseEventArgs e)
		{
			// Clears the flag that the matching press set, so later moves over the road no longer
			// edit it.
			switch (currentMode)
			{
				case ADD_TOOL:
				case MOVE_TOOL:
					(sender as RoadView).GetData().MovingPoint = false;
					break;

				case REMOVE_TOOL:
					(sender as RoadView).GetData().Removing = false;
					break;
			}
		}

		private void mapCreator_ScenarioStarted(object sender, EventArgs e)
		{
			Debug.WriteLine("MapCreator>> I detect scenario start.");
			this.Enabled = true;
			return;
		}

		private void MapCreator_Resize(object sender, EventArgs e)
		{
			// A zero-sized panel keeps the old bitmap, because a bitmap cannot have a zero
			// dimension. The Graphics is still rebuilt for whichever bitmap is kept.
			if (drawingPanel.Width != 0 && drawingPanel.Height != 0)
			{
				roadImage = new Bitmap(drawingPanel.Width, drawingPanel.Height);
			}
			chalkBoard = Graphics.FromImage(roadImage);
			chalkBoard.SmoothingMode = SmoothingMode.AntiAlias;
		}

		/// <summary>
		/// Raised when a new location has been added to the map
		/// </summary>
		public event EventHandler NewLocationAdded;

		/// <summary>
		/// Clean up any resources being used.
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
	}
}
