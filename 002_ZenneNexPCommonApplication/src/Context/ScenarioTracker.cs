using System;
using System.Collections;
using ZenneNexPCommon.Application.Core;
using Action = ZenneNexPCommon.Application.Core.Action;

namespace ZenneNexPCommon.Application.Context
{
	/// <summary>
	/// The play state of the current scenario: where the player is, what they hold, what they did,
	/// the money and scenario time used. Each XChanged event is raised before the current object
	/// changes, so handlers still read the outgoing one; ScenarioDataObjectPostChange follows it.
	/// </summary>
	public class ScenarioTracker
	{
		#region Nested types

		public enum ScenarioState { RUNNING = 0, BudgetExceeded, DeadlineExceeded, FinalActionCalled }

		public delegate void ScenarioObjectChangeEventHandler(object sender, ScenarioObjectEventArgs e);

		#endregion

		#region Events

		public event ScenarioObjectChangeEventHandler ScenarioChanged;
		public event ScenarioObjectChangeEventHandler LocationMapChanged;
		public event ScenarioObjectChangeEventHandler LocationChanged;
		public event ScenarioObjectChangeEventHandler ItemChanged;
		public event ScenarioObjectChangeEventHandler ActionChanged;

		public event EventHandler ScenarioDataObjectPostChange;
		public event EventHandler ScenarioStarted;
		public event EventHandler ScenarioEnded;
		public event EventHandler ScenarioTimeChanged;
		public event EventHandler ItemCollected;
		public event EventHandler ReportSubmitted;

		#endregion

		#region Fields

		private Scenario currentScenario = Scenario.Empty;
		private LocationMap currentLocationMap = null;
		private Location currentLocation = Location.Empty;
		private Item currentItem = Item.Empty;
		private Action currentAction = Action.Empty;

		private int currentSpend = 0;
		private DateTime currentTime;
		private DateTime realtimeScenarioStart;
		private ScenarioState scenarioStatus = ScenarioState.RUNNING;

		// Progress tables, keyed by the object's UniqueID.
		private Hashtable performedActions = new Hashtable();
		private Hashtable collectedItems = new Hashtable();
		private Hashtable examinedItems = new Hashtable();
		private Hashtable visitedLocations = new Hashtable();
		private Hashtable viewedLocationMaps = new Hashtable();

		private ArrayList submittedReports = new ArrayList();
		private ArrayList journey = new ArrayList();

		#endregion

		public ScenarioTracker()
		{
			this.currentTime = this.currentScenario.StartDate;
		}

		#region Current objects

		/// <summary>
		/// Setting a scenario moves to its initial map and clears the current location, item and action.
		/// </summary>
		public Scenario CurrentScenario
		{
			get { return currentScenario; }
			set
			{
				if (null != ScenarioChanged)
					ScenarioChanged(this, new ScenarioObjectEventArgs(value));

				currentScenario = value;
				currentTime = value.StartDate;
				OnScenarioDataObjectPostChange(EventArgs.Empty);

				CurrentLocationMap = value.InitialLocationMap;
				CurrentLocation = Location.Empty;
				CurrentItem = Item.Empty;
				CurrentAction = Action.Empty;
			}
		}

		public LocationMap CurrentLocationMap
		{
			get { return currentLocationMap; }
			set
			{
				if (null != LocationMapChanged)
					LocationMapChanged(this, new ScenarioObjectEventArgs(value));

				currentLocationMap = value;
				if (null != value && LocationMap.Empty != value)
					viewedLocationMaps[value.UniqueID] = value;

				OnScenarioDataObjectPostChange(EventArgs.Empty);
			}
		}

		public Location CurrentLocation
		{
			get { return currentLocation; }
			set
			{
				if (null != LocationChanged)
					LocationChanged(this, new ScenarioObjectEventArgs(value));

				currentLocation = value;
				if (Location.Empty != value)
				{
					visitedLocations[value.UniqueID] = value;
					addStep("Location", value.UniqueID, value.Name, 0, 0);
				}

				OnScenarioDataObjectPostChange(EventArgs.Empty);
			}
		}

		/// <summary>
		/// A new item (or none, as on a move to another location) leaves the action of the one before.
		/// </summary>
		public Item CurrentItem
		{
			get { return currentItem; }
			set
			{
				if (Action.Empty != currentAction) CurrentAction = Action.Empty;
				if (null != ItemChanged)
					ItemChanged(this, new ScenarioObjectEventArgs(value));

				currentItem = value;
				if (Item.Empty != value)
				{
					examinedItems[value.UniqueID] = value;
					addStep("Item", value.UniqueID, value.Name, 0, 0);
				}

				OnScenarioDataObjectPostChange(EventArgs.Empty);
			}
		}

		public Action CurrentAction
		{
			get { return currentAction; }
			set
			{
				if (null != ActionChanged)
					ActionChanged(this, new ScenarioObjectEventArgs(value));

				currentAction = value;

				OnScenarioDataObjectPostChange(EventArgs.Empty);
			}
		}

		/// <summary>
		/// The item being examined, or else the current location.
		/// </summary>
		public IActionContainer CurrentActionContainer
		{
			get
			{
				if (Item.Empty != currentItem)
					return currentItem;
				return currentLocation;
			}
		}

		#endregion

		#region Progress

		public int CurrentSpend
		{
			get { return currentSpend; }
		}

		public DateTime CurrentTime
		{
			get { return currentTime; }
		}

		public DateTime RealtimeScenarioStart
		{
			get { return realtimeScenarioStart; }
		}

		public ScenarioState ScenarioStatus
		{
			get { return scenarioStatus; }
		}

		public Hashtable PerformedActions
		{
			get { return performedActions; }
		}

		public Hashtable CollectedItems
		{
			get { return collectedItems; }
		}

		public Hashtable ExaminedItems
		{
			get { return examinedItems; }
		}

		public Hashtable VisitedLocations
		{
			get { return visitedLocations; }
		}

		public Hashtable ViewedLocationMaps
		{
			get { return viewedLocationMaps; }
		}

		public ReportSubmission[] SubmittedReports
		{
			get { return (ReportSubmission[])submittedReports.ToArray(typeof(ReportSubmission)); }
		}

		public Step[] CurrentJourney
		{
			get { return (Step[])journey.ToArray(typeof(Step)); }
		}

		#endregion

		#region Play

		/// <summary>
		/// Forgets all progress, so the current scenario can be played from its start.
		/// </summary>
		public void ResetState()
		{
			performedActions.Clear();
			collectedItems.Clear();
			examinedItems.Clear();
			visitedLocations.Clear();
			viewedLocationMaps.Clear();
			submittedReports.Clear();
			journey.Clear();

			currentSpend = 0;
			currentTime = currentScenario.StartDate;
			scenarioStatus = ScenarioState.RUNNING;

			foreach (Location loc in GetAllLocations())
				loc.ResetTemporarilyRearrangedItems();
		}

		public void SelectInitialLocation()
		{
			CurrentLocationMap = CurrentScenario.InitialLocationMap;
			CurrentLocation = CurrentLocationMap.InitialLocation;
		}

		public void OnScenarioStarted(EventArgs e)
		{
			scenarioStatus = ScenarioState.RUNNING;
			realtimeScenarioStart = DateTime.Now;

			if (null != ScenarioStarted)
				ScenarioStarted(this, e);
		}

		/// <summary>
		/// Charges the action's cost and time. The scenario ends when the spend passes the budget,
		/// the time passes the deadline, or the action is a final task.
		/// </summary>
		public void ProcessActionCosts(Action a)
		{
			currentSpend += a.Cost;
			if (0 != a.Time)
			{
				currentTime = currentTime.AddMinutes(a.Time);
				if (null != ScenarioTimeChanged)
					ScenarioTimeChanged(this, EventArgs.Empty);
			}

			performedActions[a.UniqueID] = a;
			addStep("Action", a.UniqueID, a.Name, a.Cost, a.Time);

			if (ScenarioState.RUNNING == scenarioStatus)
			{
				if (currentSpend > currentScenario.Budget)
					endScenario(ScenarioState.BudgetExceeded);
				else if (currentTime > currentScenario.Deadline)
					endScenario(ScenarioState.DeadlineExceeded);
				else if (a.IsFinalTask)
					endScenario(ScenarioState.FinalActionCalled);
			}

			OnScenarioDataObjectPostChange(EventArgs.Empty);
		}

		/// <summary>
		/// Puts the item into the player's collection and takes it out of the current location.
		/// </summary>
		public void CollectItem(Item item)
		{
			collectedItems[item.UniqueID] = item;

			if (currentLocation.InitiallyContainsItem(item))
				currentLocation.TemporarilyRemoveItem(item);
			else if (currentLocation.CurrentlyContainsItem(item))
				currentLocation.UnTemporarilyAddItem(item);

			addStep("Collect", item.UniqueID, item.Name, 0, 0);

			if (null != ItemCollected)
				ItemCollected(this, EventArgs.Empty);
			OnScenarioDataObjectPostChange(EventArgs.Empty);
		}

		/// <summary>
		/// Takes the item out of the player's collection and drops it into the current location.
		/// </summary>
		public void UncollectItem(Item item)
		{
			collectedItems.Remove(item.UniqueID);

			if (currentLocation.InitiallyContainsItem(item))
			{
				if (!currentLocation.CurrentlyContainsItem(item))
					currentLocation.UnTemporarilyRemoveItem(item);
			}
			else if (!currentLocation.CurrentlyContainsItem(item))
				currentLocation.TemporarilyAddItem(item);

			if (null != ItemCollected)
				ItemCollected(this, EventArgs.Empty);
			FireLocationUpdate();
			// The panels now show the location, so no item stays current (as on a move).
			if (Item.Empty != currentItem) CurrentItem = Item.Empty;
		}

		public void SubmitReport(ReportSubmission submission)
		{
			submittedReports.Add(submission);
			addStep("Report", submission.ReportUID, submission.ReportName, 0, 0);

			if (null != ReportSubmitted)
				ReportSubmitted(this, EventArgs.Empty);
		}

		/// <summary>
		/// The highest score among the submissions of the report (0 when there are none).
		/// </summary>
		public int GetBestScoreForReport(string reportUID)
		{
			int best = 0;
			bool found = false;
			foreach (ReportSubmission sub in submittedReports)
			{
				if (sub.ReportUID == reportUID && (!found || sub.Score > best))
				{
					best = sub.Score;
					found = true;
				}
			}
			return best;
		}

		#endregion

		#region Update notifications

		public void FireLocationUpdate()
		{
			if (null != LocationChanged)
				LocationChanged(this, new ScenarioObjectEventArgs(currentLocation));
		}

		public void FireItemUpdate()
		{
			if (null != ItemChanged)
				ItemChanged(this, new ScenarioObjectEventArgs(currentItem));
		}

		public void FireLocationMapUpdate()
		{
			if (null != LocationMapChanged)
				LocationMapChanged(this, new ScenarioObjectEventArgs(currentLocationMap));
		}

		protected virtual void OnScenarioDataObjectPostChange(EventArgs e)
		{
			if (null != ScenarioDataObjectPostChange)
				ScenarioDataObjectPostChange(this, e);
		}

		#endregion

		#region Scenario contents

		public ArrayList GetAllLocationMaps()
		{
			return new ArrayList(currentScenario.GetAllLocationMaps());
		}

		public ArrayList GetAllLocations()
		{
			ArrayList result = new ArrayList();
			foreach (LocationMap map in currentScenario.GetAllLocationMaps())
				result.AddRange(map.GetAllLocations());
			return result;
		}

		public ArrayList GetAllItems()
		{
			ArrayList result = new ArrayList();
			foreach (Location loc in GetAllLocations())
				result.AddRange(loc.Items);
			return result;
		}

		/// <summary>
		/// The actions of every location and of every item.
		/// </summary>
		public ArrayList GetAllActions()
		{
			ArrayList result = new ArrayList();
			foreach (Location loc in GetAllLocations())
			{
				result.AddRange(loc.Actions());
				foreach (Item item in loc.Items)
					result.AddRange(item.Actions());
			}
			return result;
		}

		public ArrayList GetAllReports()
		{
			ArrayList result = new ArrayList();
			foreach (IReportContainer container in GetAllContentProviders())
			{
				if (null != container.Report)
					result.Add(container.Report);
			}
			return result;
		}

		public ArrayList GetAllReportItems()
		{
			ArrayList result = new ArrayList();
			foreach (Report report in GetAllReports())
				result.AddRange(report.ReportItems);
			return result;
		}

		/// <summary>
		/// All actions, items and locations.
		/// </summary>
		public ArrayList GetAllContentProviders()
		{
			ArrayList result = GetAllActions();
			result.AddRange(GetAllItems());
			result.AddRange(GetAllLocations());
			return result;
		}

		#endregion

		private void endScenario(ScenarioState state)
		{
			scenarioStatus = state;
			if (null != ScenarioEnded)
				ScenarioEnded(this, EventArgs.Empty);
		}

		private void addStep(string objectType, string id, string name, int cost, int minutes)
		{
			journey.Add(new Step(objectType, id, name, currentTime, cost, minutes));
		}
	}
}
