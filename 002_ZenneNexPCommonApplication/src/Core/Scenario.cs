/*
 * Scenario keeps most of its settings as entries in the inherited Attributes collection. Typed
 * properties parse those entries on each read, store a default when an entry is missing and fall
 * back to a fixed value when parsing fails. It owns location maps keyed by unique id, icon
 * resources keyed by name, travel options and an optimal path. Assimilate fills these collections
 * when objects are handed in, and Diseminate flattens them back into one list. Start and deadline
 * dates live in fields mirrored as en-AU strings, and most setters raise a matching change event
 * after storing the new value.
 */
namespace ZenneNexPCommon.Application.Core
{
	#region Using Directives

	using System;
	using System.Collections;
	using System.Globalization;

	using ZenneNexPCommon.Application.Gui.DataViews;
	using ZenneNexPCommon.Application.Utils;
	using ZenneNexPCommon.Interfaces.Data;

	#endregion // Using Directives
	
	/// <summary>
	/// A scenario
	/// </summary>
	public class Scenario : ScenarioDataObject, INamed
	{
		#region Constants
		public const string XMLTag_Name = "scenario";
		/// <summary>
		/// Keys into the inherited Attributes collection; each typed property below reads and
		/// writes its value under one of these.
		/// </summary>
		public const string AttribKey_Name = "name";
        public const string AttribKey_StartDate = "startdate";
        public const string AttribKey_Deadline = "deadline";
        public const string AttribKey_InitialMap = "initialmap";
        public const string AttribKey_InitialLocMapId = "initialLocMapId";
        public const string AttribKey_Budget = "budget";
        public const string AttribKey_LastScenObjId = "lastscenobjid";
        public const string AttribKey_LastSavedByAppVersion = "lastsavedbyappversion";
        public const string AttribKey_WarnOnFinalTask = "warnOnFinalTask";
        public const string AttribKey_BudgetSafeMargin = "budgetSafeMargin";
        public const string AttribKey_DeadlineSafeMargin = "deadlineSafeMargin";
        public const string AttribKey_BudgetExceededMessage = "budgetExceededMsg";
		public const string AttribKey_DeadlineExceededMessage = "deadlineExceededMsg";
		public const string AttribKey_LinkDebriefOnOverBudget = "linkDebriefOnOverBudget";
		public const string AttribKey_LinkDebriefOnOverDeadline = "linkDebriefOnOverDeadline";
		public const string AttribKey_LinkDebriefOnFinalAction = "linkDebriefOnFinalAction";
		public const string AttribKey_MapWindowWidth = "mapWindowWidth";
		public const string AttribKey_MapWindowHeight = "mapWindowHeight";
		public const string AttribKey_TabPanelWidth = "tabPanelWidth";
		public const string AttribKey_ReportingEmail = "reportingEmail";
		public const string AttribKey_MailServer = "mailServer";
		
		/// <summary>
		/// Gathers all 21 attribute key constants above, without XMLTag_Name, so callers can walk
		/// every key a scenario may hold.
		/// </summary>
		public static string[] AttribKeys = new string[] { AttribKey_Name, AttribKey_StartDate, AttribKey_Deadline,
															AttribKey_InitialMap, AttribKey_InitialLocMapId,
															AttribKey_Budget, AttribKey_LastScenObjId,
															AttribKey_LastSavedByAppVersion, AttribKey_WarnOnFinalTask,
															AttribKey_BudgetSafeMargin, AttribKey_DeadlineSafeMargin,
															AttribKey_BudgetExceededMessage, AttribKey_DeadlineExceededMessage,
															AttribKey_LinkDebriefOnOverBudget,
															AttribKey_LinkDebriefOnOverDeadline,
															AttribKey_LinkDebriefOnFinalAction,
															AttribKey_MapWindowWidth, AttribKey_MapWindowHeight,
															AttribKey_TabPanelWidth, AttribKey_ReportingEmail,
															AttribKey_MailServer };
		#endregion // Constants
		
		#region New Properties
        public bool LinkDebriefOnFinalAction
        {
            get 
            {
                // A missing entry is filled with the boolean false before parsing, so reading also
                // stores a default. ToString on that bool gives "False", which bool.Parse accepts.
                // The setter stores a bool that round-trips the same way, while any other text
                // fails to parse, is logged and reads as false.
                if (null == this.Attributes[AttribKey_LinkDebriefOnFinalAction])
                {
                    this.Attributes[AttribKey_LinkDebriefOnFinalAction] = false;
                }
                try
                {
                    return bool.Parse(this.Attributes[AttribKey_LinkDebriefOnFinalAction].ToString());
                }
                catch (Exception e)
                {
                    ErrorLogger.SharedLogError("Exception while getting LinkDebriefOnFinalAction", e);
                    return false;
                }
            }
            
            set { this.Attributes[AttribKey_LinkDebriefOnFinalAction] = value; }
        }
        
		public bool LinkDebriefOnOverBudget
		{
			get
			{
				// Same read pattern as LinkDebriefOnFinalAction: a missing entry becomes false,
				// and unparsable text is logged and read as false.
				if (null == this.Attributes[AttribKey_LinkDebriefOnOverBudget])
				{
					this.Attributes[AttribKey_LinkDebriefOnOverBudget] = false;
				}
				try
				{
					return bool.Parse(this.Attributes[AttribKey_LinkDebriefOnOverBudget].ToString());
				}
				catch (Exception e)
				{
					ErrorLogger.SharedLogError("Exception while getting LinkDebriefOnOverBudget", e);
					return false;
				}
			}

			set { this.Attributes[AttribKey_LinkDebriefOnOverBudget] = value; }
		}
		
		public bool LinkDebriefOnOverDeadline
		{
			get
			{
				// Same read pattern as LinkDebriefOnFinalAction, for the over-deadline flag.
				if (null == this.Attributes[AttribKey_LinkDebriefOnOverDeadline])
				{
					this.Attributes[AttribKey_LinkDebriefOnOverDeadline] = false;
				}
				try
				{
					return bool.Parse(this.Attributes[AttribKey_LinkDebriefOnOverDeadline].ToString());
				}
				catch (Exception e)
				{
					ErrorLogger.SharedLogError("Exception while getting LinkDebriefOnOverDeadline", e);
					return false;
				}
			}

			set { this.Attributes[AttribKey_LinkDebriefOnOverDeadline] = value; }
		}
		
        /// <summary>
        /// Setting whether to warn when a player may be using the final turn
        /// to do a droped task action
        /// </summary>
        public bool WarnOnFinalTask
        {
            get 
            {
                if (null == this.Attributes[AttribKey_WarnOnFinalTask])
                {
                    // Unlike the LinkDebrief flags, the default stored here is the string
                    // bool.FalseString, and a parse failure returns false without logging.
                    this.Attributes[AttribKey_WarnOnFinalTask] = bool.FalseString; 
                }
                try
                {
                    return bool.Parse(this.Attributes[AttribKey_WarnOnFinalTask].ToString());
                }
                catch
                {
                    return false;
                }
            }
            
            set { this.Attributes[AttribKey_WarnOnFinalTask] = value; }
        }

		/// <summary>
		/// The scenario's budget
		/// </summary>
		public int Budget
		{
			get
			{
				if (null == this.Attributes[AttribKey_Budget])
				{
					// The default is stored as the string "0", but the setter stores an int.
					// Reading goes through ToString either way, so setting 1500 reads back as
					// 1500, while text such as "abc" silently reads as 0.
					this.Attributes[AttribKey_Budget] = "0";
				}
				try
				{
					return int.Parse(this.Attributes[AttribKey_Budget].ToString());
				}
				catch
				{
					return 0;
				}
			}
				
			set
			{
				this.Attributes[Scenario.AttribKey_Budget] = value;
                // The event fires after the value is stored, so handlers that read Budget see the
                // new amount.
                if (null != this.BudgetChanged)
                {
                    this.BudgetChanged(this, EventArgs.Empty);
                }
			}
		}
        
        /// <summary>
        /// Safety margin on the budget
        /// </summary>
        public int BudgetSafeMargin
        {
            get
            {
                // Parsed like Budget, except failures are logged. Neither safety margin raises a
                // change event when set.
                if (null == this.Attributes[AttribKey_BudgetSafeMargin])
                {
                    this.Attributes[AttribKey_BudgetSafeMargin] = "0";
                }
                try
                {
                    return int.Parse(this.Attributes[AttribKey_BudgetSafeMargin].ToString());
                }
                catch (Exception e)
                {
                    ErrorLogger.SharedLogError("Exception getting BudgetSafeMargin", e);
                    return 0;
                }
            }
            set
            {
                this.Attributes[AttribKey_BudgetSafeMargin] = value;
            }
        }
        
        /// <summary>
        /// Safety margin on the deadline
        /// </summary>
        public int DeadlineSafeMargin
        {
            get
            {
                if (null == this.Attributes[AttribKey_DeadlineSafeMargin])
                {
                    // Same pattern as BudgetSafeMargin, applied to the deadline margin.
                    this.Attributes[AttribKey_DeadlineSafeMargin] = "0";
                }
                try
                {
                    return int.Parse(this.Attributes[AttribKey_DeadlineSafeMargin].ToString());
                }
                catch (Exception e)
                {
                    ErrorLogger.SharedLogError("Exception getting DeadlineSafeMargin", e);
                    return 0;
                }
            }
            set
            {
                this.Attributes[AttribKey_DeadlineSafeMargin] = value;
            }
        }

		/// <summary>
		/// The map's window height
		/// </summary>
		public int MapWindowHeight
		{
			get
			{
				if (null == this.Attributes[AttribKey_MapWindowHeight])
				{
					// A missing entry gets the default height from Constants, stored as text so
					// the int.Parse below reads it back.
					this.Attributes[AttribKey_MapWindowHeight] = Constants.DefaultMapWindowHeight.ToString();
				}
				try
				{
					return int.Parse(this.Attributes[AttribKey_MapWindowHeight].ToString());
				}
				catch (Exception e)
				{
					ErrorLogger.SharedLogError("Exception getting MapWindowHeight", e);
					// On a parse failure the bad text is overwritten with the default. A value
					// such as "tall" is therefore logged once, and later reads parse the default
					// without logging again.
					this.Attributes[AttribKey_MapWindowHeight] = Constants.DefaultMapWindowHeight.ToString();
					return Constants.DefaultMapWindowHeight;
				}
			}

			set { this.Attributes[AttribKey_MapWindowHeight] = value; }
		}
        
        /// <summary>
        /// The email to send scenario reports to
        /// </summary>
        public string ReportingEmail
        {
            get 
            {
                // Never returns null: a missing entry is replaced by the empty string, which is
                // also what the constructor seeds.
                if (null == this.Attributes[AttribKey_ReportingEmail]) 
                {
                    this.Attributes[AttribKey_ReportingEmail] = "";
                } 
                return this.Attributes[AttribKey_ReportingEmail].ToString();
            }
            set
            {
                this.Attributes[AttribKey_ReportingEmail] = value;
                // Raised only after the new address is stored, and only when a handler is
                // attached.
                if (null != this.ReportingEmailChanged)
                {
                    this.ReportingEmailChanged(this, EventArgs.Empty);
                }
            }
        }
        
        /// <summary>
        /// The SMTP mail server to use when sending emails
        /// </summary>
        public string MailServer
        {
            get 
            {
                // Same pattern as ReportingEmail: a missing entry reads as the empty string, and
                // the setter raises MailServerChanged.
                if (null == this.Attributes[AttribKey_MailServer]) 
                {
                    this.Attributes[AttribKey_MailServer] = "";
                } 
                return this.Attributes[AttribKey_MailServer].ToString();
            }
            set
            {
                this.Attributes[AttribKey_MailServer] = value;
                if (null != this.MailServerChanged)
                {
                    this.MailServerChanged(this, EventArgs.Empty);
                }
            }
        }
        

		/// <summary>
		/// The map's window width
		/// </summary>
		public int MapWindowWidth
		{
			get
			{
				if (null == this.Attributes[AttribKey_MapWindowWidth])
				{
					// Same default-and-repair pattern as MapWindowHeight, using the default width.
					this.Attributes[AttribKey_MapWindowWidth] = Constants.DefaultMapWindowWidth.ToString();
				}
				try
				{
					return int.Parse(this.Attributes[AttribKey_MapWindowWidth].ToString());
				}
				catch(Exception e)
				{
					ErrorLogger.SharedLogError("Exception getting MapWindowWidth", e);
					this.Attributes[AttribKey_MapWindowWidth] = Constants.DefaultMapWindowWidth.ToString();
					return Constants.DefaultMapWindowWidth;
				}
			}

			set { this.Attributes[AttribKey_MapWindowWidth] = value; }
		}
        
        
		/// <summary>
		/// The tab panel's width
		/// </summary>
		public int TabPanelWidth
		{
			get
			{
				if (null == this.Attributes[AttribKey_TabPanelWidth])
				{
					// Same default-and-repair pattern as MapWindowHeight, using the default tab
					// panel width.
					this.Attributes[AttribKey_TabPanelWidth] = Constants.DefaultTabPanelWidth.ToString();
				}
				try
				{
					return int.Parse(this.Attributes[AttribKey_TabPanelWidth].ToString());
				}
				catch(Exception e)
				{
					ErrorLogger.SharedLogError("Exception getting TabPanelWidth", e);
					this.Attributes[AttribKey_TabPanelWidth] = Constants.DefaultTabPanelWidth.ToString();
					return Constants.DefaultTabPanelWidth;
				}
			}

			set { this.Attributes[AttribKey_TabPanelWidth] = value; }
		}
        
        /// <summary>
        /// Location maps keyed by their UniqueID. AddLocationMap, RemoveLocationMap and Assimilate
        /// all rely on that key.
        /// </summary>
        private Hashtable locationMaps = new Hashtable();
		public LocationMap InitialLocationMap
		{
			get
			{
                LocationMap result = null;
                // The initial map is stored as an id, not a reference, and is resolved against
                // locationMaps on every read. An id with no matching map yields null, because a
                // Hashtable lookup of a missing key returns null.
                if (null != this.Attributes[AttribKey_InitialLocMapId])
                {
                    string initMapId = this.Attributes[AttribKey_InitialLocMapId].ToString();
                    result = (LocationMap)this.locationMaps[initMapId];
                }
                else
                {
                    // When no id is stored but the InitialMap entry holds the text "LocationMap1",
                    // the first map found in locationMaps is adopted instead.
                    if (this.Attributes[AttribKey_InitialMap] != null && this.Attributes[AttribKey_InitialMap].ToString() == "LocationMap1")
                    {
                        string tmp;
                        ArrayList maps = new ArrayList();
                        maps.AddRange(this.locationMaps.Values);
                        // Hashtable enumeration order is not defined, so when several maps exist,
                        // which one becomes initial depends on hash order.
                        result = (LocationMap)maps[0];
                        tmp = result.UniqueID;
                        // The chosen id is written back, so later reads take the id branch above.
                        this.Attributes[AttribKey_InitialLocMapId] = tmp;
                    }
                }
				return result;
			}
			set
			{
                // Only a map already held in locationMaps can become initial. For that reason,
                // callers must add a map before making it initial.
                if (!this.locationMaps.ContainsValue(value))
				{
                    throw new ArgumentException("Cannot set InitialLocationMap to be a LocationMap that doesn't belong in this Scenario.", "value");
                }
				if (null == value)
				{
                    throw new ArgumentNullException("value");
				}
                // Only the UniqueID is kept, so the getter looks the map up again each time.
                this.Attributes[AttribKey_InitialLocMapId] = value.UniqueID;
				// Fire the initial location map change event
				if (null != this.InitialLocationMapChanged)
				{
					this.InitialLocationMapChanged(this, new EventArgs());
				}
			}
		}
        
        /// <summary>
        /// Travel options handed in through Assimilate and returned by Diseminate.
        /// </summary>
        private ArrayList TravelOptions = new ArrayList();
        private Library library = new Library();
        /// <summary>
        /// Icon resources keyed by their Name, filled by Assimilate and read by
        /// GetIconResourceByName.
        /// </summary>
        private Hashtable iconResources = new Hashtable();
        private ArrayList Paths = new ArrayList();
        /// <summary>
        /// Path.Empty marks "no optimal path". Diseminate only emits the path once it differs from
        /// that marker.
        /// </summary>
        public Path optimalPath = Path.Empty;

        public string BudgetExceededMessage
        {
            get 
            {
                if (null == this.Attributes[AttribKey_BudgetExceededMessage])
                {
                    // A missing message is filled with this default text and stored, so it is
                    // present in Attributes after the first read.
                    this.Attributes[AttribKey_BudgetExceededMessage] = "You have exceeded the budget.";
                }
                return this.Attributes[AttribKey_BudgetExceededMessage].ToString();
            }
            
            set { this.Attributes[AttribKey_BudgetExceededMessage] = value; }
        }

        public string DeadlineExceededMessage
        {
            get 
            {
                if (null == this.Attributes[AttribKey_DeadlineExceededMessage])
                {
                    // Same default-on-read pattern as BudgetExceededMessage, with the deadline
                    // text.
                    this.Attributes[AttribKey_DeadlineExceededMessage] = "You have exceeded the deadline.";
                }
                return this.Attributes[AttribKey_DeadlineExceededMessage].ToString();
            }
            
            set { this.Attributes[AttribKey_DeadlineExceededMessage] = value; }
        }
        #endregion // New Properties
		
		#region INamed Implementation
		public string Name
		{
			// Reads the entry without a null check. Both the string constructor and any caller
			// that sets Name store it first.
			get { return this.Attributes[Scenario.AttribKey_Name].ToString(); }
				
            set
			{
				this.Attributes[Scenario.AttribKey_Name] = value;
				// Fire the name change event
				if (null != this.NameChanged)
				{
					this.NameChanged(this, new EventArgs());
				}
			}
		}
        
        public string ShortenedName
        {
            // Derived on each read from Name, with a length limit of 30 passed to
            // StringUtils.ShortenString.
            get { return StringUtils.ShortenString(this.Name, 30); }
        }
		#endregion // INamed Implementation
        
        /// <summary>
        /// The dates are kept as DateTime values here. The matching Attributes entries are only
        /// text copies written by the setters.
        /// </summary>
        private DateTime startDate;
        private DateTime deadline;
		#region Class Configuration Properties
		public DateTime Deadline
		{
            get { return this.deadline; }
			set
			{
                this.deadline = value;
                // Each set also writes an en-AU string into Attributes. The Hashtable constructor
                // parses that string back with the same culture and a list of formats that
                // includes the general one.
                this.Attributes[AttribKey_Deadline] = this.deadline.ToString(new CultureInfo("en-AU", true));
				// Fire the deadline change event
				if (null != this.DeadlineChanged)
				{
					this.DeadlineChanged(this, EventArgs.Empty);
				}
			}
		}

		public DateTime StartDate
		{
            get { return this.startDate; }
            
            set
			{
                this.startDate = value;
                // Same mirroring as Deadline: the en-AU text copy is what the Hashtable
                // constructor parses back.
                this.Attributes[AttribKey_StartDate] = this.startDate.ToString(new CultureInfo("en-AU", true));
				// Fire the start date change event
				if (null != this.StartDateChanged)
				{
					this.StartDateChanged(this, EventArgs.Empty);
				}
			}
		}
        #endregion // Class Configuration Properties
        
        #region Events
		/// <summary>
		/// Each event is raised by the member that changes the matching state, after the change is
		/// made. Every raise is skipped when no handler is attached.
		/// </summary>
		public event System.EventHandler BudgetChanged;
		public event System.EventHandler DeadlineChanged;
		public event System.EventHandler InitialLocationMapChanged;
		public event System.EventHandler LocationMapListChanged;
        
		public event System.EventHandler NameChanged;
		public event System.EventHandler StartDateChanged;
		public event System.EventHandler ResourceListChanged;
		public event System.EventHandler IconResourceListChanged;
        public event System.EventHandler ReportingEmailChanged;
        public event System.EventHandler MailServerChanged;
        #endregion // Events
		
		#region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public Scenario() : this(Constants.DefaultScenarioName)
        {
        }
        
        public Scenario(string scenarioName)
        {
            // Name and the two dates are set through their properties, which also write their
            // Attributes entries, so the Add calls below only cover keys not yet present.
            this.Name = scenarioName;
			this.StartDate = System.DateTime.Now;
			// A new scenario starts with a deadline equal to its start time.
			this.Deadline = this.StartDate;

			// Default in all the attributes
			this.Attributes.Add(Scenario.AttribKey_Budget, "0");
            this.Attributes.Add(Scenario.AttribKey_LastScenObjId, "0");
            this.Attributes.Add(Scenario.AttribKey_LastSavedByAppVersion, "Yet to be saved.");
            this.Attributes.Add(Scenario.AttribKey_WarnOnFinalTask, bool.FalseString);
            this.Attributes.Add(Scenario.AttribKey_BudgetSafeMargin, "0");
            this.Attributes.Add(Scenario.AttribKey_DeadlineSafeMargin, "0");
            this.Attributes.Add(Scenario.AttribKey_MailServer, "");
            this.Attributes.Add(Scenario.AttribKey_ReportingEmail, "");
            
            // Create the first LocationMap and make it the initial one.
            LocationMap initMap = new LocationMap("General Locations");
            // The map must be added to locationMaps before the next line, because the
            // InitialLocationMap setter rejects maps that are not members. The direct Add also
            // skips the LocationMapListChanged event.
            this.locationMaps.Add(initMap.UniqueID, initMap);
            this.InitialLocationMap = initMap;
        }
        
        /// <summary>
        /// Shared instance built once through the string constructor, so it owns its own single
        /// location map like any new scenario.
        /// </summary>
        public static Scenario Empty = new Scenario("The Empty Scenario");
        private const string EMPTY_SCEN_NAME = "The Empty Scenario";
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="attribs">A set of attributes and their values to override
        /// default attributes with in the class.</param>
        public Scenario(Hashtable attribs) : base(attribs)
        {
			// Dates arrive as text inside attribs. They are parsed with the en-AU culture used by
			// the date setters, accepting short or long date-time forms.
			IFormatProvider provider = new CultureInfo("en-AU", true);
			string[] formats = { "g", "G", "f", "F" };
			try
			{
				// Assigning through the properties rewrites both Attributes entries in the
				// setters' format and raises the date events.
				this.StartDate = DateTime.ParseExact(this.Attributes[AttribKey_StartDate].ToString(), formats, provider, DateTimeStyles.AllowWhiteSpaces);
				this.Deadline = DateTime.ParseExact(this.Attributes[AttribKey_Deadline].ToString(), formats, provider, DateTimeStyles.AllowWhiteSpaces);
			}
			catch (FormatException e)
			{
				// If either date fails to parse, both are reset, to the current time, with the
				// deadline equal to the start.
				ErrorLogger.SharedLogError("Exception parsing start and deadline dates.", e);
				// This would not be a problem for existing scenarios, as they would already contain 
				// valid dates.
				this.StartDate = System.DateTime.Now;
				this.Deadline = this.StartDate;
			}
        }
        #endregion // Constructors
        
        #region Class Methods
        /// <summary>
        /// Unlike the constructor and Assimilate, this path raises LocationMapListChanged. It does
        /// not change which map is initial.
        /// </summary>
        public void AddLocationMap(LocationMap locMap)
        {
            if (null == locMap)
            {
                throw new ArgumentNullException("locMap");
            }
            // Duplicates are detected by UniqueID, not by reference. A second object carrying an
            // existing id is logged and rejected.
            if (this.locationMaps.ContainsKey(locMap.UniqueID))
            {
                ErrorLogger.SharedLogError(string.Format("Failed to add Location Map: {0} with unique ID: {1}",
                    locMap.Name,
                    locMap.UniqueID));
                throw new ArgumentException("LocationMap already belongs to this Scenario.", "locMap");
            }
            this.locationMaps.Add(locMap.UniqueID, locMap);
            // Fire the location map list change event
            if (null != this.LocationMapListChanged)
            {
                this.LocationMapListChanged(this, new EventArgs());
            }
        }
        
        public void RemoveLocationMap(LocationMap locMap)
        {
            // Passing null as the target means the removed map's locations and roads are not moved
            // anywhere.
            this.RemoveLocationMap(locMap, null);
        }
        
        public void RemoveLocationMap(LocationMap locMap, LocationMap moveToLocMap)
        {
            if (null == locMap)
            {
                throw new ArgumentNullException("locMap");
            }
            // All checks run before anything is changed, so a rejected call leaves every map
            // untouched.
            if (!this.locationMaps.ContainsKey(locMap.UniqueID))
            {
                throw new ArgumentException("LocationMap does not belong to this Scenario.", "locMap");
            }
            if (null != moveToLocMap && !this.locationMaps.ContainsKey(moveToLocMap.UniqueID))
            {
                throw new ArgumentException("LocationMap does not belong to this Scenario.", "moveToLocMap");
            }
            // Refusing to remove the last map guarantees another map exists to become initial
            // further down.
            if (1 >= this.locationMaps.Count)
            {
                throw new ApplicationException("Cannot remove the last Location Map.");
            }
            // Set all portals that are pointing to the LocationMap that is 
            // being deleted to not be portals any longer
            foreach (LocationMap aMap in this.locationMaps.Values)
            {
                // Every map is scanned, the one being removed included. Any location whose portal
                // points at the removed map's id stops being a portal.
                foreach (Location loc in aMap.GetAllLocations())
                {
                    if (loc.PortalLocationMapId == locMap.UniqueID)
                    {
                        loc.PortalLocationMapId = "";
                    }
                }
            }
            
            // If moving to another Location Map, move all Locations and
            // Roads from the old map to the new map.
            if (null != moveToLocMap)
            {
                // Locations are added first and roads second, each through the target map's own
                // Add methods.
                foreach(Location loc in locMap.GetAllLocations())
                {
                    moveToLocMap.AddLocation((Location)loc);						
                }
				foreach (Road road in locMap.GetAllRoads())
				{
					moveToLocMap.AddRoad(road);
				}
            }
            
            // If the initial Location Map is the one being removed,
            // set another Location Map to be initial.
            if ((LocationMap)this.InitialLocationMap == locMap)
            {
                foreach (LocationMap aMap in this.locationMaps.Values)
                {
                    if (aMap != locMap)
                    {
                        // Picks the first other map in enumeration order. The setter then raises
                        // InitialLocationMapChanged.
                        this.InitialLocationMap = aMap;
                        break;
                    }
                }
            }
            
            this.locationMaps.Remove(locMap.UniqueID);
            // Fire the location map list change event
            if (null != this.LocationMapListChanged)
            {
                this.LocationMapListChanged(this, new EventArgs());
            }
        }
        
        public ICollection GetAllLocationMaps()
        {
            // Returns the Hashtable's Values view rather than a copy, so later additions and
            // removals show through it.
            return this.locationMaps.Values;
        }

        public IconResource GetIconResourceByName(string name)
		{
			if (name == string.Empty)
			{
                throw new ArgumentException("Cannot use the empty string as a name.", AttribKey_Name);
			}
			// A missing name yields null here, whereas GetLocationMapById throws for an unknown
			// id.
			if (!this.iconResources.ContainsKey(name))
			{
				return null;
			}
			else
			{
				return (IconResource)this.iconResources[name];
			}
		}
        
        public LocationMap GetLocationMapById(string uniqueId)
        {
            if (string.Empty == uniqueId)
            {
                throw new ArgumentException("Cannot use the empty string as a unique id.", "uniqueId");
            }
            // An unknown id throws rather than returning null. Callers must pass an id of a map
            // that belongs to this scenario.
            if (!this.locationMaps.ContainsKey(uniqueId))
            {
                throw new ArgumentException("A LocationMap with that id does not belong to this Scenario.", "uniqueId");
            }
            return (LocationMap)this.locationMaps[uniqueId];
        }
        
        public void ReleaseResources()
        {
            // Release resources in each Location in each LocationMap
            foreach (LocationMap lMap in this.locationMaps.Values)
            {
                // Walks every location of every map and disposes item images, roads, location
                // views, their images and environment backgrounds. The properties are nulled after
                // disposal so no disposed object stays reachable through them.
                foreach (Location loc in lMap.GetAllLocations())
                {
                    // Release resources in the view of each Item
                    foreach (Item item in loc.Items)
                    {
                        ItemView iv = item.GetView() as ItemView;
                        if (iv != null)
                        {
                            iv.Image.Dispose();
                            iv.Image = null;
                        }
                    }
                    
                    loc.DisposeRoads();
                    
                    // Release resources in the LocationView
						LocationView lv = loc.GetView() as LocationView;
						if (lv != null)
						{
							// The view's image is disposed before the view itself, and is skipped
							// when none was set.
							if (lv.Image != null)
							{
								lv.Image.Dispose();
								lv.Image = null;
							}
							lv.Dispose();
							lv = null;
						}
						if (loc.EnvironmentBG != null)
						{
							loc.EnvironmentBG.Dispose();
							loc.EnvironmentBG = null;
						}
                }
            }
        }
        
		public override void Assimilate(ScenarioDataObject obj)
		{
			// Routes each incoming object by type: maps by UniqueID, icon resources by Name,
			// travel options to the list, the optimal path to its field, and anything else to the
			// base class. A repeated key makes Hashtable.Add throw, and no list-change event is
			// raised here.
			if (obj is LocationMap) this.locationMaps.Add(obj.UniqueID, obj);
            else if (obj is OptimalPath) this.optimalPath = (Path)obj;
            else if (obj is TravelOption) this.TravelOptions.Add(obj);
            else if (obj is IconResource) this.iconResources.Add(((IconResource)obj).Name, obj);
			else base.Assimilate (obj);
		}
        
		public override System.Collections.ArrayList Diseminate()
		{
			// The reverse of Assimilate: the base class's objects come first, followed by maps,
			// icon resources, travel options and, when set, the optimal path.
			ArrayList result = base.Diseminate ();
            result.AddRange(this.locationMaps.Values);
            result.AddRange(this.iconResources.Values);
            result.AddRange(this.TravelOptions);
            if (this.optimalPath != Path.Empty) result.Add(this.optimalPath);
			return result;
		}
		#endregion // Class Methods
	}
}
