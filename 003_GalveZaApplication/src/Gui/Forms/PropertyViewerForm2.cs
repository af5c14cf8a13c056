/*
 * Shows and edits the scenario, the tracker's current location map and the selected location, item
 * and action in a fixed-size tool window with one tab for each; the last three are edited by
 * embedded context panels. SetAppManager must be called before use: it hands the application
 * manager to the panels and subscribes to the scenario tracker's change events, whose handlers
 * load the changed object into the controls and switch to its tab. Edits flow back through control
 * events. Text boxes commit on Return or when focus leaves and revert on Escape, while check boxes
 * and combo choices write straight to the tracker's current scenario or location map. Listeners on
 * the current scenario and location map are moved whenever the tracker reports a new one, so model
 * changes made elsewhere refresh the matching controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Core;
using GalveZa.Application.Utils;
using GalveZa.Application.Gui.ContextPanels;

namespace GalveZa.Application.Gui.Forms
{
	public class PropertyViewerForm2 : Form, IRequireAppMan
	{
		/// <summary>
		/// Null until SetAppManager runs; every handler below dereferences it, so no control event
		/// may fire before that call.
		/// </summary>
		private ApplicationManager appManager;

		/// <summary>
		/// Created in SetAppManager and reused by each road colour click.
		/// </summary>
		private ColorDialog colourDialog;
		private Container components;

		private TabPage locationTab;
		private TabPage itemTab;
		private TabPage scenarioTab;

		private TabPage locationmapTab;

		private TextBox scnNameBox;
		private Label scnNameLabel;
		private TextBox lcnmNameBox;
		private Label lcnmNameLabel;
		private Label lcnmInitalLocationLabel;
		private TabControl propertiesTabControl;
		private OpenFileDialog openFileDialog;
		private ComboBox lcnmInitialLocCmbo;
		private TabPage actionTab;
		private ActionPrereqsPanel actionPrereqsPanel;
		private Label scnBudgetLbl;
		private Label scnDeadlineLbl;
		private Label scnStartDateLbl;
		private DateTimePicker scnStartDatePckr;
		private DateTimePicker scnDeadlinePckr;
		private TextBox scnBudgetTxBx;
		private CheckBox scnWarnFinalChkBx;
		private Label scnBudgetSafetyLbl;
		private TextBox scnBudgetSafetyTxtBx;
		private TextBox scnDeadlineSafetyTxtBx;
		private Label scnDeadlineSafetyLbl;
		private NumericUpDown lcnmRoadWidth;
		private Label lcnmRoadWidthLbl;
		private Label lcnmRoadColourLbl;
		/// <summary>
		/// A panel whose BackColor shows the map's road colour; clicking it opens the colour
		/// dialog.
		/// </summary>
		private Panel lcnmRoadColour;
		private Label scnDeadlineExcdLbl;
		private CheckBox scnDdLneExcdShowDbrf;
		private TextBox scnDdlneExcdMsg;
		private Label scnBudgetExcdLbl;
		
		private CheckBox scnBdgExdShowDebrf;
		private TextBox scnBdgtExcdMsg;
		
		private CheckBox scnFnlActnShowDebrf;
		private ItemContextPanel itemContextPanel1;
		private LocationContextPanel locationContextPanel1;
		private ActionContextPanel actionContextPanel1;

		private GroupBox scnPropsGrp;
		private GroupBox lcnmPropsGrp;
		private GroupBox lcnPropsGrp;
		private GroupBox itmPropsGrp;
		private GroupBox acnPropsGrp;

		/// <summary>
		/// Character codes compared against KeyPressEventArgs.KeyChar in the name boxes, where
		/// Return commits and Escape reverts.
		/// </summary>
		private const char CarrageReturn = '\r';
		private const char Escape = (char) 27;
		private Label scnInitialLocMapLbl;
		private ComboBox scnInitialLocMapCmbBx;
		private GroupBox scnLocMapGrpBx;
		private PropertiesCrossBtn scnRemoveLocMapBtn;
		private PropertiesAddBtn scnAddLocMapBtn;
		private ToolTip toolTip1;
		private Label debriefLinkingHdr;

        /// <summary>
        /// LostFocus is wired here because the designer attaches only Leave and KeyDown to the date
        /// pickers, and those Leave handlers are empty; without these two lines a picker change
        /// would be committed only by pressing Return.
        /// </summary>
        public PropertyViewerForm2()
		{
			InitializeComponent();

			scnStartDatePckr.LostFocus +=
				new EventHandler(this.scnStartDatePckr_LostFocus);

			scnDeadlinePckr.LostFocus +=
				new EventHandler(this.scnDeadlinePckr_LostFocus);
		}

		/// <summary>
		/// Each call adds another subscription to the tracker events, so calling it twice makes
		/// every handler run twice per event.
		/// </summary>
		public void SetAppManager(ApplicationManager appMan)
		{
			appManager = appMan;
			colourDialog = new ColorDialog();

			actionContextPanel1.SetAppManager(appMan);
			itemContextPanel1.SetAppManager(appMan);
			locationContextPanel1.SetAppManager(appMan);

			appManager.ScenarioTracker.ActionChanged +=
				new ScenarioTracker.ScenarioObjectChangeEventHandler
				(action_ScenarioObjectChangeEventHandler);

			appManager.ScenarioTracker.ItemChanged +=
				new ScenarioTracker.ScenarioObjectChangeEventHandler
				(item_ScenarioObjectChangeEventHandler);

			appManager.ScenarioTracker.LocationChanged +=
				new ScenarioTracker.ScenarioObjectChangeEventHandler
				(location_ScenarioObjectChangeEventHandler);


			appManager.ScenarioTracker.LocationMapChanged +=
				new ScenarioTracker.ScenarioObjectChangeEventHandler
				(locationmap_ScenarioObjectChangeEventHandler);

			appManager.ScenarioTracker.ScenarioChanged +=
				new ScenarioTracker.ScenarioObjectChangeEventHandler
				(scenario_ScenarioObjectChangeEventHandler);

			appManager.ScenarioTracker.ScenarioDataObjectPostChange +=
				new EventHandler(ScenarioTracker_ScenarioDataObjectPostChange);

		}

		/// <summary>
		/// Passes focus requests through to the context panel that owns the name box.
		/// </summary>
		public void SetFocusItemNameBox()
		{
			itemContextPanel1.SetFocusNameBox();
		}

		public void SetFocusLocationNameBox()
		{
			locationContextPanel1.SetFocusNameBox();
		}

		/// <summary>
		/// Subscribes to the map's name, road colour and road width events and to NameChanged of
		/// each location the map holds at this moment; a location added later gets no subscription
		/// from here.
		/// </summary>
		private void addLocationMapListeners(LocationMap locMap)
		{
			locMap.NameChanged +=
				new EventHandler(this.locMap_NameChanged);
			locMap.RoadColourChanged +=
				new EventHandler(this.locMap_RoadColourChanged);
			locMap.RoadWidthChanged +=
				new EventHandler(this.locMap_RoadWidthChanged);

			foreach (Location loc in locMap.GetAllLocations())
			{
				loc.NameChanged +=
					new EventHandler(this.location_NameChanged);
			}
		}

		/// <summary>
		/// Each of these handlers reads the scenario from the sender, so it refreshes the name box
		/// or the initial-map combo from whichever scenario raised the event.
		/// </summary>
		private void addScenarioListeners(Scenario scen)
		{
			scen.InitialLocationMapChanged +=
				new EventHandler(this.scen_InitialLocationMapChanged);
			scen.NameChanged +=
				new EventHandler(this.scen_NameChanged);
			scen.LocationMapListChanged +=
				new EventHandler(this.scen_LocationMapListChanged);
		}

		/// <summary>
		/// Strips the money symbol, spaces, apostrophes and commas, parses what remains and
		/// truncates toward zero: "1,234.56" becomes "1234.56", then 1234.56f, then a budget of
		/// 1234.
		/// </summary>
		private void processBudgetChange()
		{
			try
			{
				string input = scnBudgetTxBx.Text;
				input = input.Replace
					(ApplicationManager.MoneySymbol.ToString(), "");
				input = input.Replace(" ", "");
				input = input.Replace("'", "");
				input = input.Replace(",", "");
				// Empty or non-numeric text throws FormatException, which is logged, and the
				// scenario's budget keeps its old value.
				float budgetValue = Single.Parse(input);
				appManager.ScenarioTracker.CurrentScenario.Budget =
					(int) budgetValue;
			}
			catch (FormatException fEx)
			{
				System.Diagnostics.Debug.WriteLine(fEx);
			}
		}

		/// <summary>
		/// Uses the same cleaning as processBudgetChange, but a parse failure is ignored without
		/// logging, leaving the margin unchanged.
		/// </summary>
		private void processBudgetSafetyChange()
		{
			try
			{
				string input = scnBudgetSafetyTxtBx.Text;
				input = input.Replace
					(ApplicationManager.MoneySymbol.ToString(), "");
				input = input.Replace(" ", "");
				input = input.Replace("'", "");
				input = input.Replace(",", "");
				float budgetValue = Single.Parse(input);
				appManager.ScenarioTracker.CurrentScenario.
					BudgetSafeMargin = (int) budgetValue;
			}
			catch (FormatException)
			{
			}
		}

		/// <summary>
		/// Binds a fresh ArrayList each time, so reassigning DataSource rebuilds the list and picks
		/// up added, removed or renamed maps.
		/// </summary>
		private void populateScenInitlLocMapCmbBx(Scenario scen)
		{
			System.Collections.ArrayList locMaps =
				new System.Collections.ArrayList();

			locMaps.AddRange(scen.GetAllLocationMaps());
			scnInitialLocMapCmbBx.DataSource = locMaps;
			scnInitialLocMapCmbBx.SelectedItem = scen.InitialLocationMap;
			scnInitialLocMapCmbBx.DisplayMember = "Name";
		}

		/// <summary>
		/// Unlike the two budget parsers, no money symbol is removed; "1,5" loses its comma and
		/// gives 15, and "2.9" is truncated to 2.
		/// </summary>
		private void processDeadlineSafetyChange()
		{
			try
			{
				string input = scnDeadlineSafetyTxtBx.Text;
				input = input.Replace(" ", "");
				input = input.Replace("'", "");
				input = input.Replace(",", "");
				float deadlineValue = Single.Parse(input);
				appManager.ScenarioTracker.CurrentScenario.
					DeadlineSafeMargin = (int) deadlineValue;
			}
			catch (FormatException fEx)
			{
				System.Diagnostics.Debug.WriteLine(fEx);
			}
		}

		/// <summary>
		/// Removing with new delegate instances works because C# delegate equality compares target
		/// and method, so these match the ones that addLocationMapListeners attached.
		/// </summary>
		private void removeLocationMapListeners(LocationMap locMap)
		{
			locMap.NameChanged -=
				new EventHandler(this.locMap_NameChanged);
			locMap.RoadColourChanged -=
				new EventHandler(this.locMap_RoadColourChanged);
			locMap.RoadWidthChanged -=
				new EventHandler(this.locMap_RoadWidthChanged);

			foreach (Location loc in locMap.GetAllLocations())
			{
				loc.NameChanged -=
					new EventHandler(this.location_NameChanged);
			}
		}

		private void removeScenarioListeners(Scenario scen)
		{
			scen.NameChanged -=
				new EventHandler(this.scen_NameChanged);
			scen.LocationMapListChanged -=
				new EventHandler(this.scen_LocationMapListChanged);
		}

		/// <summary>
		/// The panel receives the action even when it is Action.Empty, but the tab switches only
		/// for a real action.
		/// </summary>
		private void setActionControls(ZenneNexPCommon.Application.Core.Action actn)
		{
			actionContextPanel1.SelectedAction = actn;
			if (ZenneNexPCommon.Application.Core.Action.Empty != actn)
				propertiesTabControl.SelectedTab = actionTab;
		}

		private void setItemControls(Item item)
		{
			itemContextPanel1.SelectedItem = item;

			if (Item.Empty != item)
				propertiesTabControl.SelectedTab = itemTab;
		}

		/// <summary>
		/// Same pattern as setActionControls: the panel always gets the location, and the tab
		/// changes only when it is not Location.Empty.
		/// </summary>
		private void setLocationControls(Location loc)
		{
			locationContextPanel1.SelectedLocation = loc;

			if (ZenneNexPCommon.Application.Core.Location.Empty != loc)
				propertiesTabControl.SelectedTab = locationTab;
		}

		/// <summary>
		/// DisplayMember "Name" makes the list show each location's Name; location_NameChanged
		/// calls this again so renames appear.
		/// </summary>
		private void populateInitialLocationCmbBx(LocationMap locMap)
		{
			System.Collections.ArrayList locColl =
				new System.Collections.ArrayList(locMap.GetAllLocations());
			lcnmInitialLocCmbo.DataSource = locColl;
			lcnmInitialLocCmbo.DisplayMember = "Name";
			lcnmInitialLocCmbo.SelectedItem = locMap.InitialLocation;
		}

		/// <summary>
		/// Detaching ValueChanged around the assignment stops lcnmRoadWidth_ValueChanged from
		/// writing the displayed width straight back into the tracker's current location map.
		/// </summary>
		private void setLocationMapControls(LocationMap locMap)
		{
			populateInitialLocationCmbBx(locMap);
			lcnmNameBox.Text = locMap.Name;
			lcnmRoadWidth.ValueChanged -=
				new EventHandler(this.lcnmRoadWidth_ValueChanged);
			// NumericUpDown throws ArgumentOutOfRangeException for a value outside its range,
			// which the designer sets to 1 through 15.
			lcnmRoadWidth.Value = locMap.RoadWidth;
			lcnmRoadWidth.ValueChanged +=
				new EventHandler(this.lcnmRoadWidth_ValueChanged);
			lcnmRoadColour.BackColor = locMap.RoadColour;
		}

		/// <summary>
		/// Parses the panel's Text as an HTML colour string; on any exception it rewrites that text
		/// from the map's existing colour.
		/// </summary>
		private void setLocationMapRoadColor()
		{
			try
			{
				appManager.ScenarioTracker.CurrentLocationMap.RoadColour =
					System.Drawing.ColorTranslator.FromHtml(
						lcnmRoadColour.Text);
			}
			catch
			{
				lcnmRoadColour.Text = System.Drawing.ColorTranslator.ToHtml(
					appManager.ScenarioTracker.CurrentLocationMap.RoadColour);
			}
		}

		/// <summary>
		/// Copies every scenario field into its control; "f" formatting shows two decimals, so a
		/// budget of 1500 appears as 1500.00 under a culture that uses a decimal point.
		/// </summary>
		private void setScenarioControls(Scenario scen)
		{
			scnNameBox.Text = scen.Name;
			scnBudgetTxBx.Text = scen.Budget.ToString("f");
			scnStartDatePckr.Value = scen.StartDate;
			scnDeadlinePckr.Value = scen.Deadline;

			scnWarnFinalChkBx.Checked = scen.WarnOnFinalTask;

			scnBudgetSafetyTxtBx.Text = scen.BudgetSafeMargin.ToString();
			scnDeadlineSafetyTxtBx.Text = scen.DeadlineSafeMargin.ToString();

			scnBdgtExcdMsg.Text = scen.BudgetExceededMessage;
			scnDdlneExcdMsg.Text = scen.DeadlineExceededMessage;

			scnBdgExdShowDebrf.Checked = scen.LinkDebriefOnOverBudget;
			scnDdLneExcdShowDbrf.Checked = scen.LinkDebriefOnOverDeadline;
			scnFnlActnShowDebrf.Checked = scen.LinkDebriefOnFinalAction;

			populateScenInitlLocMapCmbBx(scen);
		}

		/// <summary>
		/// Picks a tab by priority: action if one is current, else item, else location, which is
		/// the fallback even when no location is current.
		/// </summary>
		private void setTabsEnabled()
		{
			bool actnSelected = ZenneNexPCommon.Application.Core.Action.Empty ==
				appManager.ScenarioTracker.CurrentAction;
			bool itemSelected = Item.Empty ==
				appManager.ScenarioTracker.CurrentItem;
			bool locSelected = ZenneNexPCommon.Application.Core.Location.Empty ==
				appManager.ScenarioTracker.CurrentLocation;

			if (!actnSelected)
			{
				propertiesTabControl.SelectedTab = actionTab;
			}
			else if (!itemSelected)
			{
				propertiesTabControl.SelectedTab = itemTab;
			}
			else
			{
				propertiesTabControl.SelectedTab = locationTab;
			}
		}

		/// <summary>
		/// Builds five tabs in the order scenario, location map, location, item and action, each
		/// filled by a docked group box, and attaches the control handlers below; the road width
		/// spinner runs from 1 to 15 starting at 3, and both date pickers show day/month/year with
		/// 24-hour time.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertyViewerForm2));
			this.propertiesTabControl = new System.Windows.Forms.TabControl();
			this.scenarioTab = new System.Windows.Forms.TabPage();
			this.scnPropsGrp = new System.Windows.Forms.GroupBox();
			this.scnLocMapGrpBx = new System.Windows.Forms.GroupBox();
			this.scnRemoveLocMapBtn = new GalveZa.Application.Gui.PropertiesCrossBtn();
			this.scnAddLocMapBtn = new GalveZa.Application.Gui.PropertiesAddBtn();
			this.scnInitialLocMapCmbBx = new System.Windows.Forms.ComboBox();
			this.scnInitialLocMapLbl = new System.Windows.Forms.Label();
			this.debriefLinkingHdr = new System.Windows.Forms.Label();
			this.scnBdgExdShowDebrf = new System.Windows.Forms.CheckBox();
			this.scnFnlActnShowDebrf = new System.Windows.Forms.CheckBox();
			this.scnDeadlineExcdLbl = new System.Windows.Forms.Label();
			this.scnDdLneExcdShowDbrf = new System.Windows.Forms.CheckBox();
			this.scnDdlneExcdMsg = new System.Windows.Forms.TextBox();
			this.scnBudgetExcdLbl = new System.Windows.Forms.Label();
			this.scnBdgtExcdMsg = new System.Windows.Forms.TextBox();
			this.scnDeadlineSafetyTxtBx = new System.Windows.Forms.TextBox();
			this.scnDeadlineSafetyLbl = new System.Windows.Forms.Label();
			this.scnBudgetSafetyTxtBx = new System.Windows.Forms.TextBox();
			this.scnBudgetSafetyLbl = new System.Windows.Forms.Label();
			this.scnWarnFinalChkBx = new System.Windows.Forms.CheckBox();
			this.scnBudgetTxBx = new System.Windows.Forms.TextBox();
			this.scnStartDatePckr = new System.Windows.Forms.DateTimePicker();
			this.scnDeadlinePckr = new System.Windows.Forms.DateTimePicker();
			this.scnStartDateLbl = new System.Windows.Forms.Label();
			this.scnDeadlineLbl = new System.Windows.Forms.Label();
			this.scnBudgetLbl = new System.Windows.Forms.Label();
			this.scnNameBox = new System.Windows.Forms.TextBox();
			this.scnNameLabel = new System.Windows.Forms.Label();
			this.locationmapTab = new System.Windows.Forms.TabPage();
			this.lcnmPropsGrp = new System.Windows.Forms.GroupBox();
			this.lcnmRoadColour = new System.Windows.Forms.Panel();
			this.lcnmRoadColourLbl = new System.Windows.Forms.Label();
			this.lcnmRoadWidthLbl = new System.Windows.Forms.Label();
			this.lcnmRoadWidth = new System.Windows.Forms.NumericUpDown();
			this.lcnmInitialLocCmbo = new System.Windows.Forms.ComboBox();
			this.lcnmInitalLocationLabel = new System.Windows.Forms.Label();
			this.lcnmNameLabel = new System.Windows.Forms.Label();
			this.lcnmNameBox = new System.Windows.Forms.TextBox();
			this.locationTab = new System.Windows.Forms.TabPage();
			this.lcnPropsGrp = new System.Windows.Forms.GroupBox();
			this.locationContextPanel1 = new GalveZa.Application.Gui.ContextPanels.LocationContextPanel();
			this.itemTab = new System.Windows.Forms.TabPage();
			this.itmPropsGrp = new System.Windows.Forms.GroupBox();
			this.itemContextPanel1 = new GalveZa.Application.Gui.ContextPanels.ItemContextPanel();
			this.actionTab = new System.Windows.Forms.TabPage();
			this.acnPropsGrp = new System.Windows.Forms.GroupBox();
			this.actionContextPanel1 = new GalveZa.Application.Gui.ContextPanels.ActionContextPanel();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.propertiesTabControl.SuspendLayout();
			this.scenarioTab.SuspendLayout();
			this.scnPropsGrp.SuspendLayout();
			this.scnLocMapGrpBx.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.scnRemoveLocMapBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.scnAddLocMapBtn)).BeginInit();
			this.locationmapTab.SuspendLayout();
			this.lcnmPropsGrp.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.lcnmRoadWidth)).BeginInit();
			this.locationTab.SuspendLayout();
			this.lcnPropsGrp.SuspendLayout();
			this.itemTab.SuspendLayout();
			this.itmPropsGrp.SuspendLayout();
			this.actionTab.SuspendLayout();
			this.acnPropsGrp.SuspendLayout();
			this.SuspendLayout();
			// 
			// propertiesTabControl
			// 
			this.propertiesTabControl.Alignment = System.Windows.Forms.TabAlignment.Left;
			this.propertiesTabControl.Controls.Add(this.scenarioTab);
			this.propertiesTabControl.Controls.Add(this.locationmapTab);
			this.propertiesTabControl.Controls.Add(this.locationTab);
			this.propertiesTabControl.Controls.Add(this.itemTab);
			this.propertiesTabControl.Controls.Add(this.actionTab);
			this.propertiesTabControl.HotTrack = true;
			this.propertiesTabControl.Location = new System.Drawing.Point(0, 0);
			this.propertiesTabControl.Multiline = true;
			this.propertiesTabControl.Name = "propertiesTabControl";
			this.propertiesTabControl.SelectedIndex = 0;
			this.propertiesTabControl.Size = new System.Drawing.Size(248, 600);
			this.propertiesTabControl.TabIndex = 0;
			// 
			// scenarioTab
			// 
			this.scenarioTab.Controls.Add(this.scnPropsGrp);
			this.scenarioTab.Location = new System.Drawing.Point(23, 4);
			this.scenarioTab.Name = "scenarioTab";
			this.scenarioTab.Size = new System.Drawing.Size(221, 592);
			this.scenarioTab.TabIndex = 2;
			this.scenarioTab.Text = "Scenario";
			// 
			// scnPropsGrp
			// 
			this.scnPropsGrp.BackColor = System.Drawing.Color.Transparent;
			this.scnPropsGrp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("scnPropsGrp.BackgroundImage")));
			this.scnPropsGrp.Controls.Add(this.scnLocMapGrpBx);
			this.scnPropsGrp.Controls.Add(this.scnInitialLocMapCmbBx);
			this.scnPropsGrp.Controls.Add(this.scnInitialLocMapLbl);
			this.scnPropsGrp.Controls.Add(this.debriefLinkingHdr);
			this.scnPropsGrp.Controls.Add(this.scnBdgExdShowDebrf);
			this.scnPropsGrp.Controls.Add(this.scnFnlActnShowDebrf);
			this.scnPropsGrp.Controls.Add(this.scnDeadlineExcdLbl);
			this.scnPropsGrp.Controls.Add(this.scnDdLneExcdShowDbrf);
			this.scnPropsGrp.Controls.Add(this.scnDdlneExcdMsg);
			this.scnPropsGrp.Controls.Add(this.scnBudgetExcdLbl);
			this.scnPropsGrp.Controls.Add(this.scnBdgtExcdMsg);
			this.scnPropsGrp.Controls.Add(this.scnDeadlineSafetyTxtBx);
			this.scnPropsGrp.Controls.Add(this.scnDeadlineSafetyLbl);
			this.scnPropsGrp.Controls.Add(this.scnBudgetSafetyTxtBx);
			this.scnPropsGrp.Controls.Add(this.scnBudgetSafetyLbl);
			this.scnPropsGrp.Controls.Add(this.scnWarnFinalChkBx);
			this.scnPropsGrp.Controls.Add(this.scnBudgetTxBx);
			this.scnPropsGrp.Controls.Add(this.scnStartDatePckr);
			this.scnPropsGrp.Controls.Add(this.scnDeadlinePckr);
			this.scnPropsGrp.Controls.Add(this.scnStartDateLbl);
			this.scnPropsGrp.Controls.Add(this.scnDeadlineLbl);
			this.scnPropsGrp.Controls.Add(this.scnBudgetLbl);
			this.scnPropsGrp.Controls.Add(this.scnNameBox);
			this.scnPropsGrp.Controls.Add(this.scnNameLabel);
			this.scnPropsGrp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scnPropsGrp.Location = new System.Drawing.Point(0, 0);
			this.scnPropsGrp.Name = "scnPropsGrp";
			this.scnPropsGrp.Size = new System.Drawing.Size(221, 592);
			this.scnPropsGrp.TabIndex = 2;
			this.scnPropsGrp.TabStop = false;
			this.scnPropsGrp.Text = "Scenario Properties";
			// 
			// scnLocMapGrpBx
			// 
			this.scnLocMapGrpBx.Controls.Add(this.scnRemoveLocMapBtn);
			this.scnLocMapGrpBx.Controls.Add(this.scnAddLocMapBtn);
			this.scnLocMapGrpBx.Location = new System.Drawing.Point(13, 533);
			this.scnLocMapGrpBx.Name = "scnLocMapGrpBx";
			this.scnLocMapGrpBx.Size = new System.Drawing.Size(196, 49);
			this.scnLocMapGrpBx.TabIndex = 43;
			this.scnLocMapGrpBx.TabStop = false;
			this.scnLocMapGrpBx.Text = "Location Maps";
			// 
			// scnRemoveLocMapBtn
			// 
			this.scnRemoveLocMapBtn.BackColor = System.Drawing.Color.Transparent;
			this.scnRemoveLocMapBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.scnRemoveLocMapBtn.HitImage = ((System.Drawing.Image)(resources.GetObject("scnRemoveLocMapBtn.HitImage")));
			this.scnRemoveLocMapBtn.Image = ((System.Drawing.Image)(resources.GetObject("scnRemoveLocMapBtn.Image")));
			this.scnRemoveLocMapBtn.Location = new System.Drawing.Point(109, 15);
			this.scnRemoveLocMapBtn.Name = "scnRemoveLocMapBtn";
			this.scnRemoveLocMapBtn.NormalImage = ((System.Drawing.Image)(resources.GetObject("scnRemoveLocMapBtn.NormalImage")));
			this.scnRemoveLocMapBtn.OverImage = ((System.Drawing.Image)(resources.GetObject("scnRemoveLocMapBtn.OverImage")));
			this.scnRemoveLocMapBtn.Size = new System.Drawing.Size(32, 32);
			this.scnRemoveLocMapBtn.TabIndex = 40;
			this.scnRemoveLocMapBtn.TabStop = false;
			this.toolTip1.SetToolTip(this.scnRemoveLocMapBtn, "Remove an existing location map");
			this.scnRemoveLocMapBtn.Click += new System.EventHandler(this.scnRemoveLocMapBtn_Click);
			// 
			// scnAddLocMapBtn
			// 
			this.scnAddLocMapBtn.BackColor = System.Drawing.Color.Transparent;
			this.scnAddLocMapBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.scnAddLocMapBtn.HitImage = ((System.Drawing.Image)(resources.GetObject("scnAddLocMapBtn.HitImage")));
			this.scnAddLocMapBtn.Image = ((System.Drawing.Image)(resources.GetObject("scnAddLocMapBtn.Image")));
			this.scnAddLocMapBtn.Location = new System.Drawing.Point(42, 15);
			this.scnAddLocMapBtn.Name = "scnAddLocMapBtn";
			this.scnAddLocMapBtn.NormalImage = ((System.Drawing.Image)(resources.GetObject("scnAddLocMapBtn.NormalImage")));
			this.scnAddLocMapBtn.OverImage = ((System.Drawing.Image)(resources.GetObject("scnAddLocMapBtn.OverImage")));
			this.scnAddLocMapBtn.Size = new System.Drawing.Size(32, 32);
			this.scnAddLocMapBtn.TabIndex = 39;
			this.scnAddLocMapBtn.TabStop = false;
			this.toolTip1.SetToolTip(this.scnAddLocMapBtn, "Add a new location map");
			this.scnAddLocMapBtn.Click += new System.EventHandler(this.scnAddLocMapBtn_Click);
			// 
			// scnInitialLocMapCmbBx
			// 
			this.scnInitialLocMapCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.scnInitialLocMapCmbBx.Location = new System.Drawing.Point(12, 506);
			this.scnInitialLocMapCmbBx.Name = "scnInitialLocMapCmbBx";
			this.scnInitialLocMapCmbBx.Size = new System.Drawing.Size(198, 21);
			this.scnInitialLocMapCmbBx.TabIndex = 42;
			this.scnInitialLocMapCmbBx.SelectionChangeCommitted += new System.EventHandler(this.scnInitialLocMapCmbBx_SelectionChangeCommitted);
			// 
			// scnInitialLocMapLbl
			// 
			this.scnInitialLocMapLbl.AutoSize = true;
			this.scnInitialLocMapLbl.BackColor = System.Drawing.Color.Transparent;
			this.scnInitialLocMapLbl.Location = new System.Drawing.Point(8, 490);
			this.scnInitialLocMapLbl.Name = "scnInitialLocMapLbl";
			this.scnInitialLocMapLbl.Size = new System.Drawing.Size(99, 13);
			this.scnInitialLocMapLbl.TabIndex = 41;
			this.scnInitialLocMapLbl.Text = "Initial Location Map";
			// 
			// debriefLinkingHdr
			// 
			this.debriefLinkingHdr.AutoSize = true;
			this.debriefLinkingHdr.BackColor = System.Drawing.Color.Transparent;
			this.debriefLinkingHdr.Location = new System.Drawing.Point(8, 411);
			this.debriefLinkingHdr.Name = "debriefLinkingHdr";
			this.debriefLinkingHdr.Size = new System.Drawing.Size(103, 13);
			this.debriefLinkingHdr.TabIndex = 40;
			this.debriefLinkingHdr.Text = "Show link to debrief:";
			// 
			// scnBdgExdShowDebrf
			// 
			this.scnBdgExdShowDebrf.BackColor = System.Drawing.Color.Transparent;
			this.scnBdgExdShowDebrf.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.scnBdgExdShowDebrf.Location = new System.Drawing.Point(16, 421);
			this.scnBdgExdShowDebrf.Name = "scnBdgExdShowDebrf";
			this.scnBdgExdShowDebrf.Size = new System.Drawing.Size(184, 24);
			this.scnBdgExdShowDebrf.TabIndex = 34;
			this.scnBdgExdShowDebrf.Text = "When over budget";
			this.scnBdgExdShowDebrf.UseVisualStyleBackColor = false;
			this.scnBdgExdShowDebrf.CheckedChanged += new System.EventHandler(this.scnBdgExdShowDebrf_CheckedChanged);
			// 
			// scnFnlActnShowDebrf
			// 
			this.scnFnlActnShowDebrf.BackColor = System.Drawing.Color.Transparent;
			this.scnFnlActnShowDebrf.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.scnFnlActnShowDebrf.Location = new System.Drawing.Point(16, 460);
			this.scnFnlActnShowDebrf.Name = "scnFnlActnShowDebrf";
			this.scnFnlActnShowDebrf.Size = new System.Drawing.Size(184, 24);
			this.scnFnlActnShowDebrf.TabIndex = 39;
			this.scnFnlActnShowDebrf.Text = "When final action performed";
			this.scnFnlActnShowDebrf.UseVisualStyleBackColor = false;
			this.scnFnlActnShowDebrf.CheckedChanged += new System.EventHandler(this.scnFnlActnShowDebrf_CheckedChanged);
			// 
			// scnDeadlineExcdLbl
			// 
			this.scnDeadlineExcdLbl.AutoSize = true;
			this.scnDeadlineExcdLbl.BackColor = System.Drawing.Color.Transparent;
			this.scnDeadlineExcdLbl.Location = new System.Drawing.Point(8, 341);
			this.scnDeadlineExcdLbl.Name = "scnDeadlineExcdLbl";
			this.scnDeadlineExcdLbl.Size = new System.Drawing.Size(143, 13);
			this.scnDeadlineExcdLbl.TabIndex = 38;
			this.scnDeadlineExcdLbl.Text = "Exceeded deadline message";
			// 
			// scnDdLneExcdShowDbrf
			// 
			this.scnDdLneExcdShowDbrf.BackColor = System.Drawing.Color.Transparent;
			this.scnDdLneExcdShowDbrf.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.scnDdLneExcdShowDbrf.Location = new System.Drawing.Point(16, 440);
			this.scnDdLneExcdShowDbrf.Name = "scnDdLneExcdShowDbrf";
			this.scnDdLneExcdShowDbrf.Size = new System.Drawing.Size(184, 24);
			this.scnDdLneExcdShowDbrf.TabIndex = 37;
			this.scnDdLneExcdShowDbrf.Text = "When over deadline";
			this.scnDdLneExcdShowDbrf.UseVisualStyleBackColor = false;
			this.scnDdLneExcdShowDbrf.CheckedChanged += new System.EventHandler(this.scnDdLneExcdShowDbrf_CheckedChanged);
			// 
			// scnDdlneExcdMsg
			// 
			this.scnDdlneExcdMsg.Location = new System.Drawing.Point(8, 357);
			this.scnDdlneExcdMsg.Multiline = true;
			this.scnDdlneExcdMsg.Name = "scnDdlneExcdMsg";
			this.scnDdlneExcdMsg.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.scnDdlneExcdMsg.Size = new System.Drawing.Size(209, 41);
			this.scnDdlneExcdMsg.TabIndex = 36;
			this.scnDdlneExcdMsg.KeyDown += new System.Windows.Forms.KeyEventHandler(this.scnDdlneExcdMsg_KeyDown);
			this.scnDdlneExcdMsg.Leave += new System.EventHandler(this.scnDdlneExcdMsg_Leave);
			// 
			// scnBudgetExcdLbl
			// 
			this.scnBudgetExcdLbl.AutoSize = true;
			this.scnBudgetExcdLbl.BackColor = System.Drawing.Color.Transparent;
			this.scnBudgetExcdLbl.Location = new System.Drawing.Point(8, 280);
			this.scnBudgetExcdLbl.Name = "scnBudgetExcdLbl";
			this.scnBudgetExcdLbl.Size = new System.Drawing.Size(136, 13);
			this.scnBudgetExcdLbl.TabIndex = 35;
			this.scnBudgetExcdLbl.Text = "Exceeded budget message";
			// 
			// scnBdgtExcdMsg
			// 
			this.scnBdgtExcdMsg.Location = new System.Drawing.Point(8, 296);
			this.scnBdgtExcdMsg.Multiline = true;
			this.scnBdgtExcdMsg.Name = "scnBdgtExcdMsg";
			this.scnBdgtExcdMsg.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.scnBdgtExcdMsg.Size = new System.Drawing.Size(209, 41);
			this.scnBdgtExcdMsg.TabIndex = 33;
			this.scnBdgtExcdMsg.KeyDown += new System.Windows.Forms.KeyEventHandler(this.scnBdgtExcdMsg_KeyDown);
			this.scnBdgtExcdMsg.Leave += new System.EventHandler(this.scnBdgtExcdMsg_Leave);
			// 
			// scnDeadlineSafetyTxtBx
			// 
			this.scnDeadlineSafetyTxtBx.Location = new System.Drawing.Point(8, 144);
			this.scnDeadlineSafetyTxtBx.Name = "scnDeadlineSafetyTxtBx";
			this.scnDeadlineSafetyTxtBx.Size = new System.Drawing.Size(79, 20);
			this.scnDeadlineSafetyTxtBx.TabIndex = 31;
			this.scnDeadlineSafetyTxtBx.KeyDown += new System.Windows.Forms.KeyEventHandler(this.scnDeadlineSafetyTxtBx_KeyDown);
			this.scnDeadlineSafetyTxtBx.Leave += new System.EventHandler(this.scnDeadlineSafetyTxtBx_Leave);
			// 
			// scnDeadlineSafetyLbl
			// 
			this.scnDeadlineSafetyLbl.AutoSize = true;
			this.scnDeadlineSafetyLbl.BackColor = System.Drawing.Color.Transparent;
			this.scnDeadlineSafetyLbl.Location = new System.Drawing.Point(8, 128);
			this.scnDeadlineSafetyLbl.Name = "scnDeadlineSafetyLbl";
			this.scnDeadlineSafetyLbl.Size = new System.Drawing.Size(162, 13);
			this.scnDeadlineSafetyLbl.TabIndex = 30;
			this.scnDeadlineSafetyLbl.Text = "Deadline safety margin (minutes):";
			// 
			// scnBudgetSafetyTxtBx
			// 
			this.scnBudgetSafetyTxtBx.Location = new System.Drawing.Point(8, 224);
			this.scnBudgetSafetyTxtBx.Name = "scnBudgetSafetyTxtBx";
			this.scnBudgetSafetyTxtBx.Size = new System.Drawing.Size(79, 20);
			this.scnBudgetSafetyTxtBx.TabIndex = 28;
			this.scnBudgetSafetyTxtBx.KeyDown += new System.Windows.Forms.KeyEventHandler(this.scnBudgetSafetyTxtBx_KeyDown);
			this.scnBudgetSafetyTxtBx.Leave += new System.EventHandler(this.scnBudgetSafetyTxtBx_Leave);
			// 
			// scnBudgetSafetyLbl
			// 
			this.scnBudgetSafetyLbl.AutoSize = true;
			this.scnBudgetSafetyLbl.BackColor = System.Drawing.Color.Transparent;
			this.scnBudgetSafetyLbl.Location = new System.Drawing.Point(8, 208);
			this.scnBudgetSafetyLbl.Name = "scnBudgetSafetyLbl";
			this.scnBudgetSafetyLbl.Size = new System.Drawing.Size(148, 13);
			this.scnBudgetSafetyLbl.TabIndex = 27;
			this.scnBudgetSafetyLbl.Text = "Budget safety margin (dollars):";
			// 
			// scnWarnFinalChkBx
			// 
			this.scnWarnFinalChkBx.BackColor = System.Drawing.Color.Transparent;
			this.scnWarnFinalChkBx.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.scnWarnFinalChkBx.Location = new System.Drawing.Point(7, 254);
			this.scnWarnFinalChkBx.Name = "scnWarnFinalChkBx";
			this.scnWarnFinalChkBx.Size = new System.Drawing.Size(192, 24);
			this.scnWarnFinalChkBx.TabIndex = 26;
			this.scnWarnFinalChkBx.Text = "Warn user of final tasks";
			this.scnWarnFinalChkBx.UseVisualStyleBackColor = false;
			this.scnWarnFinalChkBx.CheckedChanged += new System.EventHandler(this.scnWarnFinalChkBx_CheckedChanged);
			// 
			// scnBudgetTxBx
			// 
			this.scnBudgetTxBx.Location = new System.Drawing.Point(8, 184);
			this.scnBudgetTxBx.Name = "scnBudgetTxBx";
			this.scnBudgetTxBx.Size = new System.Drawing.Size(79, 20);
			this.scnBudgetTxBx.TabIndex = 2;
			this.scnBudgetTxBx.KeyDown += new System.Windows.Forms.KeyEventHandler(this.scnBudgetTxBx_KeyDown);
			this.scnBudgetTxBx.Leave += new System.EventHandler(this.scnBudgetTxBx_Leave);
			// 
			// scnStartDatePckr
			// 
			this.scnStartDatePckr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.scnStartDatePckr.CalendarFont = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.scnStartDatePckr.CalendarMonthBackground = System.Drawing.SystemColors.Info;
			this.scnStartDatePckr.CustomFormat = "dd\'/\'MM\'/\'yyyy HH\':\'mm ";
			this.scnStartDatePckr.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.scnStartDatePckr.Location = new System.Drawing.Point(8, 64);
			this.scnStartDatePckr.Name = "scnStartDatePckr";
			this.scnStartDatePckr.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.scnStartDatePckr.Size = new System.Drawing.Size(205, 20);
			this.scnStartDatePckr.TabIndex = 24;
			this.scnStartDatePckr.Leave += new System.EventHandler(this.scnStartDatePckr_Leave);
			this.scnStartDatePckr.KeyDown += new System.Windows.Forms.KeyEventHandler(this.scnStartDatePckr_KeyDown);
			// 
			// scnDeadlinePckr
			// 
			this.scnDeadlinePckr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.scnDeadlinePckr.CalendarFont = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.scnDeadlinePckr.CalendarMonthBackground = System.Drawing.SystemColors.Info;
			this.scnDeadlinePckr.CustomFormat = "dd\'/\'MM\'/\'yyyy HH\':\'mm ";
			this.scnDeadlinePckr.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.scnDeadlinePckr.Location = new System.Drawing.Point(8, 102);
			this.scnDeadlinePckr.Name = "scnDeadlinePckr";
			this.scnDeadlinePckr.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.scnDeadlinePckr.Size = new System.Drawing.Size(205, 20);
			this.scnDeadlinePckr.TabIndex = 23;
			this.scnDeadlinePckr.Leave += new System.EventHandler(this.scnDeadlinePckr_Leave);
			this.scnDeadlinePckr.KeyDown += new System.Windows.Forms.KeyEventHandler(this.scnDeadlinePckr_KeyDown);
			// 
			// scnStartDateLbl
			// 
			this.scnStartDateLbl.BackColor = System.Drawing.Color.Transparent;
			this.scnStartDateLbl.Location = new System.Drawing.Point(8, 48);
			this.scnStartDateLbl.Name = "scnStartDateLbl";
			this.scnStartDateLbl.Size = new System.Drawing.Size(72, 16);
			this.scnStartDateLbl.TabIndex = 5;
			this.scnStartDateLbl.Text = "Start date:";
			// 
			// scnDeadlineLbl
			// 
			this.scnDeadlineLbl.BackColor = System.Drawing.Color.Transparent;
			this.scnDeadlineLbl.Location = new System.Drawing.Point(8, 88);
			this.scnDeadlineLbl.Name = "scnDeadlineLbl";
			this.scnDeadlineLbl.Size = new System.Drawing.Size(72, 16);
			this.scnDeadlineLbl.TabIndex = 4;
			this.scnDeadlineLbl.Text = "Deadline:";
			// 
			// scnBudgetLbl
			// 
			this.scnBudgetLbl.BackColor = System.Drawing.Color.Transparent;
			this.scnBudgetLbl.Location = new System.Drawing.Point(8, 168);
			this.scnBudgetLbl.Name = "scnBudgetLbl";
			this.scnBudgetLbl.Size = new System.Drawing.Size(162, 13);
			this.scnBudgetLbl.TabIndex = 3;
			this.scnBudgetLbl.Text = "Budget (dollars):";
			// 
			// scnNameBox
			// 
			this.scnNameBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.scnNameBox.Location = new System.Drawing.Point(48, 16);
			this.scnNameBox.Name = "scnNameBox";
			this.scnNameBox.Size = new System.Drawing.Size(165, 20);
			this.scnNameBox.TabIndex = 0;
			this.scnNameBox.Leave += new System.EventHandler(this.scnNameBox_Leave);
			this.scnNameBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.scnNameBox_KeyPress);
			// 
			// scnNameLabel
			// 
			this.scnNameLabel.BackColor = System.Drawing.Color.Transparent;
			this.scnNameLabel.Location = new System.Drawing.Point(8, 18);
			this.scnNameLabel.Name = "scnNameLabel";
			this.scnNameLabel.Size = new System.Drawing.Size(72, 16);
			this.scnNameLabel.TabIndex = 1;
			this.scnNameLabel.Text = "Name: ";
			// 
			// locationmapTab
			// 
			this.locationmapTab.Controls.Add(this.lcnmPropsGrp);
			this.locationmapTab.Location = new System.Drawing.Point(23, 4);
			this.locationmapTab.Name = "locationmapTab";
			this.locationmapTab.Size = new System.Drawing.Size(221, 592);
			this.locationmapTab.TabIndex = 3;
			this.locationmapTab.Text = "Location Map";
			// 
			// lcnmPropsGrp
			// 
			this.lcnmPropsGrp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lcnmPropsGrp.BackgroundImage")));
			this.lcnmPropsGrp.Controls.Add(this.lcnmRoadColour);
			this.lcnmPropsGrp.Controls.Add(this.lcnmRoadColourLbl);
			this.lcnmPropsGrp.Controls.Add(this.lcnmRoadWidthLbl);
			this.lcnmPropsGrp.Controls.Add(this.lcnmRoadWidth);
			this.lcnmPropsGrp.Controls.Add(this.lcnmInitialLocCmbo);
			this.lcnmPropsGrp.Controls.Add(this.lcnmInitalLocationLabel);
			this.lcnmPropsGrp.Controls.Add(this.lcnmNameLabel);
			this.lcnmPropsGrp.Controls.Add(this.lcnmNameBox);
			this.lcnmPropsGrp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lcnmPropsGrp.Location = new System.Drawing.Point(0, 0);
			this.lcnmPropsGrp.Name = "lcnmPropsGrp";
			this.lcnmPropsGrp.Size = new System.Drawing.Size(221, 592);
			this.lcnmPropsGrp.TabIndex = 0;
			this.lcnmPropsGrp.TabStop = false;
			this.lcnmPropsGrp.Text = "Location Map Properties";
			// 
			// lcnmRoadColour
			// 
			this.lcnmRoadColour.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lcnmRoadColour.Location = new System.Drawing.Point(144, 128);
			this.lcnmRoadColour.Name = "lcnmRoadColour";
			this.lcnmRoadColour.Size = new System.Drawing.Size(32, 24);
			this.lcnmRoadColour.TabIndex = 10;
			this.lcnmRoadColour.Click += new System.EventHandler(this.lcnmRoadColour_Click);
			// 
			// lcnmRoadColourLbl
			// 
			this.lcnmRoadColourLbl.BackColor = System.Drawing.Color.Transparent;
			this.lcnmRoadColourLbl.Location = new System.Drawing.Point(128, 112);
			this.lcnmRoadColourLbl.Name = "lcnmRoadColourLbl";
			this.lcnmRoadColourLbl.Size = new System.Drawing.Size(72, 16);
			this.lcnmRoadColourLbl.TabIndex = 8;
			this.lcnmRoadColourLbl.Text = "Road colour";
			// 
			// lcnmRoadWidthLbl
			// 
			this.lcnmRoadWidthLbl.BackColor = System.Drawing.Color.Transparent;
			this.lcnmRoadWidthLbl.Location = new System.Drawing.Point(24, 112);
			this.lcnmRoadWidthLbl.Name = "lcnmRoadWidthLbl";
			this.lcnmRoadWidthLbl.Size = new System.Drawing.Size(64, 16);
			this.lcnmRoadWidthLbl.TabIndex = 7;
			this.lcnmRoadWidthLbl.Text = "Road width:";
			// 
			// lcnmRoadWidth
			// 
			this.lcnmRoadWidth.Location = new System.Drawing.Point(40, 128);
			this.lcnmRoadWidth.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
			this.lcnmRoadWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.lcnmRoadWidth.Name = "lcnmRoadWidth";
			this.lcnmRoadWidth.Size = new System.Drawing.Size(40, 20);
			this.lcnmRoadWidth.TabIndex = 6;
			this.lcnmRoadWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.lcnmRoadWidth.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
			this.lcnmRoadWidth.ValueChanged += new System.EventHandler(this.lcnmRoadWidth_ValueChanged);
			// 
			// lcnmInitialLocCmbo
			// 
			this.lcnmInitialLocCmbo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.lcnmInitialLocCmbo.Location = new System.Drawing.Point(8, 80);
			this.lcnmInitialLocCmbo.Name = "lcnmInitialLocCmbo";
			this.lcnmInitialLocCmbo.Size = new System.Drawing.Size(192, 21);
			this.lcnmInitialLocCmbo.TabIndex = 5;
			this.lcnmInitialLocCmbo.SelectionChangeCommitted += new System.EventHandler(this.lcnmInitialLocCmbo_SelectionChangeCommited);
			// 
			// lcnmInitalLocationLabel
			// 
			this.lcnmInitalLocationLabel.BackColor = System.Drawing.Color.Transparent;
			this.lcnmInitalLocationLabel.Location = new System.Drawing.Point(8, 64);
			this.lcnmInitalLocationLabel.Name = "lcnmInitalLocationLabel";
			this.lcnmInitalLocationLabel.Size = new System.Drawing.Size(80, 16);
			this.lcnmInitalLocationLabel.TabIndex = 2;
			this.lcnmInitalLocationLabel.Text = "Initial Location:";
			// 
			// lcnmNameLabel
			// 
			this.lcnmNameLabel.BackColor = System.Drawing.Color.Transparent;
			this.lcnmNameLabel.Location = new System.Drawing.Point(8, 24);
			this.lcnmNameLabel.Name = "lcnmNameLabel";
			this.lcnmNameLabel.Size = new System.Drawing.Size(40, 16);
			this.lcnmNameLabel.TabIndex = 1;
			this.lcnmNameLabel.Text = "Name:";
			// 
			// lcnmNameBox
			// 
			this.lcnmNameBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lcnmNameBox.Location = new System.Drawing.Point(8, 40);
			this.lcnmNameBox.Name = "lcnmNameBox";
			this.lcnmNameBox.Size = new System.Drawing.Size(205, 20);
			this.lcnmNameBox.TabIndex = 0;
			this.lcnmNameBox.Leave += new System.EventHandler(this.lcnmNameBox_Leave);
			this.lcnmNameBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lcnmNameBox_KeyPress);
			// 
			// locationTab
			// 
			this.locationTab.AutoScroll = true;
			this.locationTab.Controls.Add(this.lcnPropsGrp);
			this.locationTab.Location = new System.Drawing.Point(23, 4);
			this.locationTab.Name = "locationTab";
			this.locationTab.Size = new System.Drawing.Size(221, 592);
			this.locationTab.TabIndex = 0;
			this.locationTab.Text = "Location";
			// 
			// lcnPropsGrp
			// 
			this.lcnPropsGrp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lcnPropsGrp.BackgroundImage")));
			this.lcnPropsGrp.Controls.Add(this.locationContextPanel1);
			this.lcnPropsGrp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lcnPropsGrp.Location = new System.Drawing.Point(0, 0);
			this.lcnPropsGrp.Name = "lcnPropsGrp";
			this.lcnPropsGrp.Size = new System.Drawing.Size(221, 592);
			this.lcnPropsGrp.TabIndex = 1;
			this.lcnPropsGrp.TabStop = false;
			this.lcnPropsGrp.Text = "Location Properties";
			// 
			// locationContextPanel1
			// 
			this.locationContextPanel1.BackColor = System.Drawing.SystemColors.Control;
			this.locationContextPanel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("locationContextPanel1.BackgroundImage")));
			this.locationContextPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.locationContextPanel1.Location = new System.Drawing.Point(3, 16);
			this.locationContextPanel1.Name = "locationContextPanel1";
			this.locationContextPanel1.Size = new System.Drawing.Size(215, 573);
			this.locationContextPanel1.TabIndex = 0;
			// 
			// itemTab
			// 
			this.itemTab.Controls.Add(this.itmPropsGrp);
			this.itemTab.Location = new System.Drawing.Point(23, 4);
			this.itemTab.Name = "itemTab";
			this.itemTab.Size = new System.Drawing.Size(221, 592);
			this.itemTab.TabIndex = 1;
			this.itemTab.Text = "Item";
			// 
			// itmPropsGrp
			// 
			this.itmPropsGrp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("itmPropsGrp.BackgroundImage")));
			this.itmPropsGrp.Controls.Add(this.itemContextPanel1);
			this.itmPropsGrp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.itmPropsGrp.Location = new System.Drawing.Point(0, 0);
			this.itmPropsGrp.Name = "itmPropsGrp";
			this.itmPropsGrp.Size = new System.Drawing.Size(221, 592);
			this.itmPropsGrp.TabIndex = 1;
			this.itmPropsGrp.TabStop = false;
			this.itmPropsGrp.Text = "Item Properties";
			// 
			// itemContextPanel1
			// 
			this.itemContextPanel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("itemContextPanel1.BackgroundImage")));
			this.itemContextPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.itemContextPanel1.Location = new System.Drawing.Point(3, 16);
			this.itemContextPanel1.Name = "itemContextPanel1";
			this.itemContextPanel1.Size = new System.Drawing.Size(215, 573);
			this.itemContextPanel1.TabIndex = 0;
			// 
			// actionTab
			// 
			this.actionTab.Controls.Add(this.acnPropsGrp);
			this.actionTab.Location = new System.Drawing.Point(23, 4);
			this.actionTab.Name = "actionTab";
			this.actionTab.Size = new System.Drawing.Size(221, 592);
			this.actionTab.TabIndex = 4;
			this.actionTab.Text = "Action";
			// 
			// acnPropsGrp
			// 
			this.acnPropsGrp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("acnPropsGrp.BackgroundImage")));
			this.acnPropsGrp.Controls.Add(this.actionContextPanel1);
			this.acnPropsGrp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.acnPropsGrp.Location = new System.Drawing.Point(0, 0);
			this.acnPropsGrp.Name = "acnPropsGrp";
			this.acnPropsGrp.Size = new System.Drawing.Size(221, 592);
			this.acnPropsGrp.TabIndex = 1;
			this.acnPropsGrp.TabStop = false;
			this.acnPropsGrp.Text = "Action Properties";
			// 
			// actionContextPanel1
			// 
			this.actionContextPanel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("actionContextPanel1.BackgroundImage")));
			this.actionContextPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.actionContextPanel1.Location = new System.Drawing.Point(3, 16);
			this.actionContextPanel1.Name = "actionContextPanel1";
			this.actionContextPanel1.Size = new System.Drawing.Size(215, 573);
			this.actionContextPanel1.TabIndex = 0;
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = "All Images|*.gif;*.jpg;*.png|Gif Images|*.gif|Jpeg Images|*.jpg|PNG Images|*.png";
			this.openFileDialog.Title = "Select Image File";
			// 
			// PropertyViewerForm2
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(248, 600);
			this.Controls.Add(this.propertiesTabControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(254, 624);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(254, 624);
			this.Name = "PropertyViewerForm2";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Properties";
			this.Deactivate += new System.EventHandler(this.PropertyViewerForm_Deactivate);
			this.propertiesTabControl.ResumeLayout(false);
			this.scenarioTab.ResumeLayout(false);
			this.scnPropsGrp.ResumeLayout(false);
			this.scnPropsGrp.PerformLayout();
			this.scnLocMapGrpBx.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.scnRemoveLocMapBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.scnAddLocMapBtn)).EndInit();
			this.locationmapTab.ResumeLayout(false);
			this.lcnmPropsGrp.ResumeLayout(false);
			this.lcnmPropsGrp.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.lcnmRoadWidth)).EndInit();
			this.locationTab.ResumeLayout(false);
			this.lcnPropsGrp.ResumeLayout(false);
			this.itemTab.ResumeLayout(false);
			this.itmPropsGrp.ResumeLayout(false);
			this.actionTab.ResumeLayout(false);
			this.acnPropsGrp.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// SelectionChangeCommitted fires only on a user choice, so rebinding the combo in
		/// populateInitialLocationCmbBx does not write the initial location back.
		/// </summary>
		private void lcnmInitialLocCmbo_SelectionChangeCommited
			(object sender, EventArgs e)
		{
			LocationMap lm = appManager.ScenarioTracker.CurrentLocationMap;
			lm.InitialLocation = (Location) lcnmInitialLocCmbo.SelectedItem;
		}

		/// <summary>
		/// Moves focus onto the tab control when the window stops being active, taking it off any
		/// field being edited; the Leave and LostFocus handlers are what write edited values into
		/// the model.
		/// </summary>
		private void PropertyViewerForm_Deactivate(object sender, System.EventArgs e)
		{
			propertiesTabControl.Focus();
		}

		/// <summary>
		/// The cast assumes the tracker's ActionChanged event always carries an Action.
		/// </summary>
		private void action_ScenarioObjectChangeEventHandler
			(object sender, ScenarioObjectEventArgs e)
		{
			System.Diagnostics.Debug.WriteLine
				("PropViewer>> I detect action change: " + e.ChangedObject);

			ZenneNexPCommon.Application.Core.Action currAct =
				appManager.ScenarioTracker.CurrentAction;
			ZenneNexPCommon.Application.Core.Action action = 
				(ZenneNexPCommon.Application.Core.Action) e.ChangedObject;

			setActionControls(action);
		}

		private void item_ScenarioObjectChangeEventHandler
			(object sender, ScenarioObjectEventArgs e)
		{
			System.Diagnostics.Debug.WriteLine
				("PropViewer>> I detect item change: " + e.ChangedObject);

			Item changedItem = (Item) e.ChangedObject;
			Item currItem = appManager.ScenarioTracker.CurrentItem;

			setItemControls(changedItem);
		}

		private void location_ScenarioObjectChangeEventHandler
			(object sender, ScenarioObjectEventArgs e)
		{
			System.Diagnostics.Debug.WriteLine
				("PropViewer>> I detect location change: " + e.ChangedObject);

			Location currLoc = appManager.ScenarioTracker.CurrentLocation;
			Location loc = (Location) e.ChangedObject;

			setLocationControls(loc);
		}

		/// <summary>
		/// Moves the map listeners from the tracker's current map to the changed one; when both are
		/// the same map, the remove-then-add leaves exactly one subscription. The controls are
		/// refreshed in either case.
		/// </summary>
		private void locationmap_ScenarioObjectChangeEventHandler
			(object sender, ScenarioObjectEventArgs e)
		{
			System.Diagnostics.Debug.WriteLine
				("PropViewer>> I detect locationmap change: " + e.ChangedObject);

			LocationMap currLocMap = appManager.ScenarioTracker.CurrentLocationMap;
			LocationMap locMap = (LocationMap) e.ChangedObject;

			if (null != currLocMap)
			{
				removeLocationMapListeners(currLocMap);
			}
			addLocationMapListeners(locMap);
			setLocationMapControls(locMap);
		}

		/// <summary>
		/// The dialog opens on the current road colour, and only OK writes the choice. This handler
		/// does not repaint the panel; locMap_RoadColourChanged does that when the map raises its
		/// event.
		/// </summary>
		private void lcnmRoadColour_Click(object sender, System.EventArgs e)
		{
			colourDialog.Color =
				appManager.ScenarioTracker.CurrentLocationMap.RoadColour;
			colourDialog.SolidColorOnly = true;
			colourDialog.ShowHelp = false;
			colourDialog.AnyColor = true;

			if (DialogResult.OK == colourDialog.ShowDialog(this))
			{
				appManager.ScenarioTracker.CurrentLocationMap.RoadColour =
					colourDialog.Color;
			}
		}

		/// <summary>
		/// The decimal value is cast to int, and the spinner's range keeps it between 1 and 15.
		/// </summary>
		private void lcnmRoadWidth_ValueChanged(object sender, System.EventArgs e)
		{
			appManager.ScenarioTracker.CurrentLocationMap.RoadWidth =
				(int) lcnmRoadWidth.Value;
		}

		/// <summary>
		/// Moves the scenario listeners as for location maps, but reloads the controls only when
		/// the changed scenario is not already the tracker's current one.
		/// </summary>
		private void scenario_ScenarioObjectChangeEventHandler
			(object sender, ScenarioObjectEventArgs e)
		{
			System.Diagnostics.Debug.WriteLine
				("PropViewer>> I detect scenario change: " + e.ChangedObject);

			Scenario currScen = appManager.ScenarioTracker.CurrentScenario;
			Scenario scen = (Scenario) e.ChangedObject;

			if (null != currScen)
			{
				removeScenarioListeners(currScen);
			}
			addScenarioListeners(scen);

			if (currScen != scen)
			{
				setScenarioControls(scen);
			}
		}

		/// <summary>
		/// Runs after any tracked object changes, so the shown tab follows the current action, item
		/// or location.
		/// </summary>
		private void ScenarioTracker_ScenarioDataObjectPostChange
			(object sender, EventArgs e)
		{			
			System.Diagnostics.Debug.WriteLine
				("PropViewer>> I detect scenario data object post change.");

			setTabsEnabled();
		}

		/// <summary>
		/// Return commits the message and Escape reloads it from the scenario; other keys just edit
		/// the text.
		/// </summary>
		private void scnBdgtExcdMsg_KeyDown(object sender, KeyEventArgs e)
		{
			if (Keys.Return == e.KeyCode)
			{
				appManager.ScenarioTracker.CurrentScenario.BudgetExceededMessage =
					scnBdgtExcdMsg.Text;
			}
			else if (Keys.Escape == e.KeyCode)
			{
				scnBdgtExcdMsg.Text =
					appManager.ScenarioTracker.CurrentScenario.BudgetExceededMessage;
			}
		}

		private void scnBdgExdShowDebrf_CheckedChanged
			(object sender, System.EventArgs e)
		{
			appManager.ScenarioTracker.CurrentScenario.LinkDebriefOnOverBudget =
				scnBdgExdShowDebrf.Checked;
		}

		private void scnDdLneExcdShowDbrf_CheckedChanged
			(object sender, System.EventArgs e)
		{
			appManager.ScenarioTracker.CurrentScenario.LinkDebriefOnOverDeadline =
				scnDdLneExcdShowDbrf.Checked;
		}

		/// <summary>
		/// Commits whatever text is present when focus leaves, even if the user never pressed
		/// Return.
		/// </summary>
		private void scnBdgtExcdMsg_Leave(object sender, System.EventArgs e)
		{
			appManager.ScenarioTracker.CurrentScenario.BudgetExceededMessage =
					scnBdgtExcdMsg.Text;
		}

		private void scnDdlneExcdMsg_Leave(object sender, System.EventArgs e)
		{
			appManager.ScenarioTracker.CurrentScenario.DeadlineExceededMessage =
				scnDdlneExcdMsg.Text;
		}

		private void scnDdlneExcdMsg_KeyDown(object sender, KeyEventArgs e)
		{
			if (Keys.Return == e.KeyCode)
			{
				appManager.ScenarioTracker.CurrentScenario.DeadlineExceededMessage =
					scnDdlneExcdMsg.Text;
			}
			else if (Keys.Escape == e.KeyCode)
			{
				scnDdlneExcdMsg.Text =
					appManager.ScenarioTracker.CurrentScenario.DeadlineExceededMessage;
			}
		}

		/// <summary>
		/// Writes zero to the scenario only; the budget box is not updated here.
		/// </summary>
		private void scnBudgetResetBtn_Click(object sender, System.EventArgs e)
		{
			appManager.ScenarioTracker.CurrentScenario.Budget = 0;
		}

		/// <summary>
		/// Puts "0" in the box and runs the normal parser, so the safety margin becomes 0 by the
		/// same path as typed input.
		/// </summary>
		private void scnBudgetSafetyClrBtn_Click(object sender, System.EventArgs e)
		{
			scnBudgetSafetyTxtBx.Text = "0";
			processBudgetSafetyChange();
		}

		private void scnBudgetSafetyTxtBx_Leave(object sender, System.EventArgs e)
		{
			processBudgetSafetyChange();
		}

		private void scnBudgetSafetyTxtBx_KeyDown(object sender, KeyEventArgs e)
		{
			if (Keys.Return == e.KeyCode)
			{
				processBudgetSafetyChange();
			}
			else if (Keys.Escape == e.KeyCode)
			{
				scnBudgetSafetyTxtBx.Text =
					appManager.ScenarioTracker.CurrentScenario.BudgetSafeMargin.ToString();
			}
		}

		private void scnBudgetTxBx_Leave(object sender, System.EventArgs e)
		{
			processBudgetChange();
		}

		/// <summary>
		/// Escape restores the budget without "f" formatting, so 1500 shows as 1500, not as 1500.00
		/// as setScenarioControls shows it.
		/// </summary>
		private void scnBudgetTxBx_KeyDown(object sender, KeyEventArgs e)
		{
			if (Keys.Return == e.KeyCode)
			{
				processBudgetChange();
			}
			else if (Keys.Escape == e.KeyCode)
			{
				scnBudgetTxBx.Text =
					appManager.ScenarioTracker.CurrentScenario.Budget.ToString();
			}
		}

		/// <summary>
		/// Sets the deadline equal to the start date in the model only; the picker is not touched
		/// here.
		/// </summary>
		private void scnDeadlineBtn_Click(object sender, System.EventArgs e)
		{
			appManager.ScenarioTracker.CurrentScenario.Deadline =
				appManager.ScenarioTracker.CurrentScenario.StartDate;
		}

		private void scnDeadlineSafetyClrBtn_Click
			(object sender, System.EventArgs e)
		{
			scnDeadlineSafetyTxtBx.Text = "0";
			processDeadlineSafetyChange();
		}

		private void scnDeadlineSafetyTxtBx_KeyDown
			(object sender, KeyEventArgs e)
		{
			if (Keys.Return == e.KeyCode)
			{
				processDeadlineSafetyChange();
			}
			else if (Keys.Escape == e.KeyCode)
			{
				scnDeadlineSafetyTxtBx.Text =
					appManager.ScenarioTracker.CurrentScenario.DeadlineSafeMargin.ToString();
			}
		}

		private void scnDeadlineSafetyTxtBx_Leave(object sender, System.EventArgs e)
		{
			processDeadlineSafetyChange();
		}

		/// <summary>
		/// Return commits the picked deadline; Escape puts the scenario's stored deadline back into
		/// the picker.
		/// </summary>
		private void scnDeadlinePckr_KeyDown(object sender, KeyEventArgs e)
		{
			if (Keys.Return == e.KeyCode)
			{
				appManager.ScenarioTracker.CurrentScenario.Deadline = scnDeadlinePckr.Value;
			}
			else if (Keys.Escape == e.KeyCode)
			{
				scnDeadlinePckr.Value =
					appManager.ScenarioTracker.CurrentScenario.Deadline;
			}
		}

		/// <summary>
		/// Left empty; the deadline is committed by scnDeadlinePckr_LostFocus, which the
		/// constructor attaches.
		/// </summary>
		private void scnDeadlinePckr_Leave(object sender, System.EventArgs e)
		{
		}

		private void scnDeadlinePckr_LostFocus(object sender, System.EventArgs e)
		{
			appManager.ScenarioTracker.CurrentScenario.Deadline = scnDeadlinePckr.Value;
		}

		private void scnFnlActnShowDebrf_CheckedChanged
			(object sender, System.EventArgs e)
		{
			appManager.ScenarioTracker.CurrentScenario.LinkDebriefOnFinalAction =
				scnFnlActnShowDebrf.Checked;
		}

		/// <summary>
		/// On Escape the text is restored before focus moves to the tab page, so the Leave handler
		/// that this focus move triggers writes the unchanged name back. Handled suppresses the key
		/// in the box.
		/// </summary>
		private void scnNameBox_KeyPress
			(object sender, KeyPressEventArgs e)
		{
			if (CarrageReturn == e.KeyChar)
			{
				appManager.ScenarioTracker.CurrentScenario.Name = scnNameBox.Text;
				this.scenarioTab.Focus();
				e.Handled = true;
			}
			else if (Escape == e.KeyChar)
			{
				scnNameBox.Text = appManager.ScenarioTracker.CurrentScenario.Name;
				this.scenarioTab.Focus();
				e.Handled = true;
			}
		}

		private void scnNameBox_Leave
			(object sender, System.EventArgs e)
		{
			appManager.ScenarioTracker.CurrentScenario.Name = scnNameBox.Text;
		}

		private void scnStartDatePckr_KeyDown
			(object sender, KeyEventArgs e)
		{
			if (Keys.Return == e.KeyCode)
			{
				appManager.ScenarioTracker.CurrentScenario.StartDate = scnStartDatePckr.Value;
			}
			else if (Keys.Escape == e.KeyCode)
			{
				scnStartDatePckr.Value =
					appManager.ScenarioTracker.CurrentScenario.StartDate;
			}
		}

		/// <summary>
		/// Left empty; the start date is committed by scnStartDatePckr_LostFocus.
		/// </summary>
		private void scnStartDatePckr_Leave(object sender, System.EventArgs e)
		{
		}

		private void scnStartDatePckr_LostFocus
			(object sender, System.EventArgs e)
		{
			appManager.ScenarioTracker.CurrentScenario.StartDate = scnStartDatePckr.Value;
		}

		private void scnWarnFinalChkBx_CheckedChanged(object sender, System.EventArgs e)
		{
			appManager.ScenarioTracker.CurrentScenario.WarnOnFinalTask =
				scnWarnFinalChkBx.Checked;
		}

		/// <summary>
		/// components holds toolTip1, which was created with it in InitializeComponent, so
		/// disposing it also disposes the tool tip.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (null != components)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Only user choices reach here; populateScenInitlLocMapCmbBx sets SelectedItem without
		/// raising this event.
		/// </summary>
		private void scnInitialLocMapCmbBx_SelectionChangeCommitted
			(object sender, System.EventArgs e)
		{
			appManager.ScenarioTracker.CurrentScenario.InitialLocationMap =
				(LocationMap) scnInitialLocMapCmbBx.SelectedItem;
		}

		/// <summary>
		/// The dialog is owned by this form's Owner; a map is created and added to the scenario
		/// only when the dialog returns OK.
		/// </summary>
		private void scnAddLocMapBtn_Click
			(object sender, System.EventArgs e)
		{
			LocMapCreateDialog locMapCreateDlg = new LocMapCreateDialog();
			DialogResult res = locMapCreateDlg.ShowDialog(Owner);

			if (DialogResult.OK == res)
			{
				LocationMap newLocMap = new LocationMap(locMapCreateDlg.NameChosen);
				appManager.ScenarioTracker.CurrentScenario.AddLocationMap(newLocMap);
			}
		}

		/// <summary>
		/// Refuses to remove when fewer than two maps remain, so a scenario always keeps at least
		/// one. After a removal, if the removed map was current, the tracker switches to the
		/// scenario's initial map. The removal must happen first, because the dialog's choice of
		/// target map may change that initial map.
		/// </summary>
		private void scnRemoveLocMapBtn_Click
			(object sender, System.EventArgs e)
		{
			if (appManager.ScenarioTracker.CurrentScenario.GetAllLocationMaps().Count < 2)
			{
				MessageBoxUtils msgBoxUtils = new MessageBoxUtils(Owner, appManager);
				msgBoxUtils.ShowErrorBox("There is only one LocationMap left in this scenario, you cannot remove the last LocationMap.");
			}
			else
			{
				LocMapRemoveDialog locMapRemoveDlg = new LocMapRemoveDialog();
				locMapRemoveDlg.SetAppManager(appManager);
				DialogResult res = locMapRemoveDlg.ShowDialog(Owner);

				if (DialogResult.OK == res)
				{
					appManager.ScenarioTracker.CurrentScenario.RemoveLocationMap
						(locMapRemoveDlg.SelectedLocationMap,
						locMapRemoveDlg.SelectedMoveToLocationMap);

					if (appManager.ScenarioTracker.CurrentLocationMap ==
						locMapRemoveDlg.SelectedLocationMap)
					{
						appManager.ScenarioTracker.CurrentLocationMap =
							appManager.ScenarioTracker.CurrentScenario.InitialLocationMap;
					}
				}
			}
		}

		/// <summary>
		/// After committing on Return, the scenario's map combo is rebuilt so the renamed map shows
		/// its new name.
		/// </summary>
		private void lcnmNameBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (CarrageReturn == e.KeyChar)
			{
				appManager.ScenarioTracker.CurrentLocationMap.Name =
					lcnmNameBox.Text;
				locationmapTab.Focus();
				populateScenInitlLocMapCmbBx
					(appManager.ScenarioTracker.CurrentScenario);
				e.Handled = true;
			}
			else if (Escape == e.KeyChar)
			{
				lcnmNameBox.Text =
					appManager.ScenarioTracker.CurrentLocationMap.Name;
				locationmapTab.Focus();
				e.Handled = true;
			}
		}

		/// <summary>
		/// Writes the name and rebuilds the scenario's map combo on every leave, even when the text
		/// did not change.
		/// </summary>
		private void lcnmNameBox_Leave(object sender, EventArgs e)
		{
			appManager.ScenarioTracker.CurrentLocationMap.Name =
					lcnmNameBox.Text;
			populateScenInitlLocMapCmbBx
					(appManager.ScenarioTracker.CurrentScenario);
		}

		/// <summary>
		/// Keeps the name box in step when the scenario is renamed from elsewhere.
		/// </summary>
		private void scen_NameChanged(object sender, EventArgs e)
		{
			scnNameBox.Text = ((Scenario) sender).Name;
		}

		/// <summary>
		/// Rebinds the initial-map combo whenever maps are added to or removed from the scenario.
		/// </summary>
		private void scen_LocationMapListChanged(object sender, EventArgs e)
		{
			populateScenInitlLocMapCmbBx((Scenario) sender);
		}

		private void scen_InitialLocationMapChanged(object sender, EventArgs e)
		{
			scnInitialLocMapCmbBx.SelectedItem =
				((Scenario) sender).InitialLocationMap;
		}

		private void locMap_NameChanged(object sender, EventArgs e)
		{
			lcnmNameBox.Text = ((LocationMap) sender).Name;
		}

		private void locMap_RoadColourChanged(object sender, EventArgs e)
		{
			lcnmRoadColour.BackColor = ((LocationMap) sender).RoadColour;
		}

		private void locMap_RoadWidthChanged(object sender, EventArgs e)
		{
			// This assignment is not shielded like setLocationMapControls, so when the width
			// differs it raises ValueChanged, and lcnmRoadWidth_ValueChanged writes the same width
			// to the tracker's current map.
			lcnmRoadWidth.Value = ((LocationMap) sender).RoadWidth;
		}

		/// <summary>
		/// The location that raised the event is not used; the whole combo is rebuilt from the
		/// tracker's current map.
		/// </summary>
		private void location_NameChanged(object sender, EventArgs e)
		{
			populateInitialLocationCmbBx
				(appManager.ScenarioTracker.CurrentLocationMap);
		}
	}
}
