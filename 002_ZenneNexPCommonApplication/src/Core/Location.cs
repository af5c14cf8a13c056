using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.IO;
using ZenneNexPCommon.Application.Utils;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Gui.DataViews;
using System.Linq;



namespace ZenneNexPCommon.Application.Core
{
	/// <summary>
	/// Representation of a logical space in the game, alongside a spatial extent for the purposes of display.
	/// </summary>
	public class Location:FeedbackScenDataObj,IActionContainer,IReportContainer,IContentProvider,IPrereqContainer,INamed
	{
		#region Constants
		/// <summary>
		/// The XML Tag used by ScennfoXML
		/// </summary>
		public const string XMLTag_Name="location";
		/// <summary>
		/// Keys into the Attributes table that is saved to and loaded from the scenario XML.
		/// </summary>
		public const string AttribKey_ContentPage="contentpage";
		public const string AttribKey_EnvironmentBG="bgimage";
		public const string AttribKey_IconImage="iconimage";
		public const string AttribKey_IconResourceId="iconresid";
		public const String AttribKey_Name="name";
		public const string AttribKey_PortalMapId="portalmapid";
		/// <summary>
		/// Key for storing the X position on the positional attributes dictionary
		/// </summary>
		public const string AttribKey_PosX="posx";
		/// <summary>
		/// Key for storing the Y position on the positional attributes dictionary
		/// </summary>
		public const string AttribKey_PosY="posy";
		/// <summary>
		/// Key for ScenarioInfoXML field toggle whether to use a certain icon
		/// </summary>
		public const string AttribKey_UseIcon="useIcon";
		private const string EMPTY_LOC_NAME="The Empty Location";
		/// <summary>
		/// The Maximum number of letters you can use in a location name
		/// </summary>
		public const int MaxNameLength=30;


		/// <summary>
		/// These are all the attribute keys a location may carry, including the shared id and
		/// feedback keys.
		/// </summary>
		public static string[] AttribKeys={
			AttribKey_ContentPage,
			AttribKey_EnvironmentBG,
			AttribKey_IconImage,
			AttribKey_IconResourceId,
			AttribKey_UniqueID,
			AttribKey_UseIcon,
			AttribKey_Name,
			AttribKey_PosX,
			AttribKey_PosY,
			AttribKey_PortalMapId,
			AttribKey_FeedbackIfDone,
			AttribKey_FeedbackIfNotDone
		};


		/// <summary>
		/// A concrete empty location employed when none is specified.
		/// </summary>
		public static Location Empty=new Location(EMPTY_LOC_NAME);
		#endregion
		#region Events
		public event System.EventHandler ContentPageNameChanged;

		public event System.EventHandler EnvironmentImageChanged;
		public event System.EventHandler IconImageChanged;
		public event System.EventHandler NameChanged;
		public event System.EventHandler PrereqsChanged;
		public event System.EventHandler UseIconChanged;		
		#endregion
		#region Properties
		/// <summary>
		/// The environmental background image (used when the player is at this location).
		/// </summary>
		public System.Drawing.Image EnvironmentBG;
		/// <summary>
		/// The icon image of this location.
		/// </summary>
		public System.Drawing.Image Icon;
		/// <summary>
		/// The actions which can be carried out in this location
		/// </summary>
		public System.Collections.ArrayList actions=new System.Collections.ArrayList();
		/// <summary>
		/// The items which are placed in this location.
		/// </summary>
		public System.Collections.ArrayList Items=new System.Collections.ArrayList();
		/// <summary>
		/// The set of prerequisites which must be met by the player for all actions in this location to be present in their view.
		/// </summary>
		public List<Prereq> Prereqs=new List<Prereq>();
		/// <summary>
		/// The roads which connect this location with any others and also define their spatial position in relation to each other.
		/// </summary>
		public System.Collections.ArrayList Roads=new System.Collections.ArrayList();

		/// <summary>
		/// These are per-session changes layered over Items, and are cleared by
		/// ResetTemporarilyRearrangedItems.
		/// </summary>
		private ArrayList temporarilyAddedItems=new ArrayList();
		private ArrayList temporarilyRemovedItems=new ArrayList();
		private LocationView locationView=null;
		/// <summary>
		/// The spatial extent of this location
		/// </summary>
		public override System.Drawing.Point Position
		{
			// locationView only exists after SetupView. Until then, reading or setting Position
			// throws.
			get{return locationView.Location;}
			set
			{
				locationView.Location = value;
				// These store ints, while the constructor stores strings. SetupView calls ToString
				// before int.Parse, so either form loads.
				this.Attributes[AttribKey_PosX] = value.X;
				this.Attributes[AttribKey_PosY] = value.Y;
				// Roads hold end points fixed to this location's position, so they must follow
				// every move.
				this.updateRoadEndPoints();
			}
		}
        public string EnvironmentImagePath
        {
            get { return this.Attributes[AttribKey_EnvironmentBG].ToString(); }

        }
        public string EnvironmentImageWebPath
        {
            get { return HTMLUtils.BackslashToForwardslash(this.Attributes[AttribKey_EnvironmentBG].ToString()); }
        }

        public string IconImagePath
        {
            get { return this.Attributes[AttribKey_IconImage].ToString(); }
        }
        public string IconImageWebPath
        {
            get { return HTMLUtils.BackslashToForwardslash(this.Attributes[AttribKey_IconImage].ToString()); }
        }

		/// <summary>
		/// Name of the location - This represents the spatial extent background image filename without its filename extension. See ICON_IMAGE & ENVIRON_IMAGE. Note that
		/// while it would be more robust to separate this into a separate internal "Name" field and "ImageFilename" field this would also make the system 
		/// less praticle for making new Scenarios manually.
		/// </summary>
		public string Name
		{
			// This throws if the name attribute is null.
			get {return Attributes[AttribKey_Name].ToString();}
			set 
			{
				Attributes[AttribKey_Name]=value;
                // This keeps the report name as Name plus "_Report", matching InitialiseReport.
                if (null!=this.report)
                {
                    this.report.Name = Name + "_Report";
                }
				if(null!=NameChanged)
				{
					NameChanged(this,EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Returns a smaller abbreviated version of the location name with elipses appending if it is over 30 characters long.
		/// </summary>
		public string ShortenedName
		{
            // Names longer than MaxNameLength (30) are shortened by StringUtils.
            get { return StringUtils.ShortenString(Name, MaxNameLength); }
		}
		/// <summary>
		/// This is a switch which means either the icon image or the environment image is displayed in the nav-map.
		/// 
		/// True:  The Environmental background image is displayed in the navmap, alongside the icon being displayed.
		/// False: The location name is displayed.
		/// </summary>
		public bool UseIcon
		{
			get
			{
				// A missing flag defaults to true and is written back. A value that fails to parse
				// is also read as true.
				if (null==Attributes[AttribKey_UseIcon])
				{
					Attributes[AttribKey_UseIcon]=Boolean.TrueString;
				}
				try{return Boolean.Parse(Attributes[AttribKey_UseIcon].ToString());}
				catch{return true;}
			}
			set
			{
				Attributes[AttribKey_UseIcon]=value.ToString();
				if(null!=UseIconChanged)UseIconChanged(this,new EventArgs());
			}
		}
		/// <summary>
		/// The id of the portal map for this location, empty if none is set.
		/// </summary>
		public string PortalLocationMapId
		{
			get
			{
				// A missing id is stored as an empty string, so callers never see null.
				if (null==Attributes[AttribKey_PortalMapId])
				{
					Attributes[AttribKey_PortalMapId]="";
				}
				return Attributes[AttribKey_PortalMapId].ToString();
			}
			set
			{
				Attributes[AttribKey_PortalMapId]=value;
			}
		}
		#endregion
		public Location():this("New Location")
		{
		}
		/// <summary>
		/// Create a Location with a specified name
		/// </summary>
		/// <param name="name"></param>
		public Location(string name)
		{
			// The indexer is used here, while the other keys use Add, which throws if a key
			// already exists.
			Attributes[AttribKey_Name]=name;
			this.Attributes.Add(Location.AttribKey_PosY,"0");
			this.Attributes.Add(Location.AttribKey_PosX,"0");
			this.Attributes.Add(Location.AttribKey_IconImage,"");
			this.Attributes.Add(Location.AttribKey_EnvironmentBG,"");
			this.Attributes.Add(Location.AttribKey_ContentPage,"");
			// By default the icon is shown in the nav-map.
			this.Attributes.Add(AttribKey_UseIcon,Boolean.TrueString);
		}
		/// <summary>
		/// Location constructor - loads location from globally allocated attributes.
		/// </summary>
		/// <param name="attribs"></param>
		public Location(Hashtable attribs):base(attribs)
		{
		}
		/// <summary>
		/// Add a road as a child of this location in a commutative sense.
		/// </summary>
		/// <param name="r"></param>
		public void AddRoad(Road r)
		{
			Roads.Add(r);
		}
		/// <summary>
		/// Add an item to the set of temporarily added items for the context of this location
		/// </summary>
		/// <param name="i"></param>
		public void TemporarilyAddItem(Item i)
		{
			// Invariant: temporarily added items are never among the initial Items, and each one
			// appears only once.
			if (Items.Contains(i)) throw new ApplicationException("You cannot temporarily add an item which already initially belongs to this location.");
			if (temporarilyAddedItems.Contains(i))  throw new ApplicationException("This item has already been temporarily added.");
			temporarilyAddedItems.Add(i);
		}
		/// <summary>
		/// Reverts the effects of temporarily add an item, it will function as if TemporarilyAddItem had never been called.
		/// </summary>
		/// <exception cref="ApplicationException">This will be thrown if the item i was not previously temporarily added.</exception>
		/// <param name="i">The item to revert the temporary allocating to</param>
		public void UnTemporarilyAddItem(Item i)
		{
			if (!temporarilyAddedItems.Contains(i)) throw new ApplicationException("This item is not currently temporarily added.");
			temporarilyAddedItems.Remove(i);
		}
		/// <summary>
		/// Revert the effects of temporarily removing an item
		/// </summary>
		/// <exception cref="ApplicationException">This will be thrown if the item i was not previously temporarily removed</exception>
		/// <param name="i">The item to revert the temporary removal for</param>
		public void UnTemporarilyRemoveItem(Item i)
		{
			if (!temporarilyRemovedItems.Contains(i)) throw new ApplicationException("This item is not currently temporarily removed.");
			temporarilyRemovedItems.Remove(i);
		}
		/// <summary>
		/// Temporarily remove an item from this location's contents - the item does not permanently become irrelevant as in other similar functions.
		/// 
		/// The item will dissappear from the view until all temporary alterations are reset, in which case the item will reappear with its original
		/// attributes unchanged.
		/// </summary>
		public void TemporarilyRemoveItem(Item i)
		{
			// Invariant: temporarily removed items are always among the initial Items, and each
			// one appears only once.
			if (!Items.Contains(i)) throw new ApplicationException("You cannot temporarily remove an item which doesn't initially belong to this location.");
			if (temporarilyRemovedItems.Contains(i)) throw new ApplicationException("This item has already been temporarily removed.");
			temporarilyRemovedItems.Add(i);
		}
		/// <summary>
		/// Revert all effects of temporarily removing or adding items to this location.
		/// 
		/// The scenario will return to the original state with regards to the items temporarily added or removed through this mechanism.
		/// (The effects of conditional permanent item adding and removing will still be present.)
		/// </summary>
		public void ResetTemporarilyRearrangedItems()
		{
			// This clears only the temporary lists. Items itself is never changed by the temporary
			// calls.
			this.temporarilyAddedItems.Clear();
			this.temporarilyRemovedItems.Clear();
		}
		/// <summary>
		/// Destructor for roads connected to this location - roads connected to this must be destroyed in that other locations connected by those roads
		/// can continue to be rendered meaningfully.
		/// 
		/// It's fine if this has done its work on mulitltiple locations which get destroyedradt different times - the second time it won't do anything.
		/// </summary>
		public void DisposeRoads()
		{
			// Each road is removed from the other end's list, not from this.Roads, so this
			// enumeration is not altered. Calling it later on the other location then finds no
			// shared road left to remove.
			foreach(Road road in Roads)
			{
				road.GetView().Dispose();
				if(road.Start==this)(road.End as Location).Roads.Remove(road);
				else (road.Start as Location).Roads.Remove(road);
			}
		}
		/// <summary>
		/// Evaluate whether or not this location is unlocked for a given player context.
		/// </summary>
		/// <param name="scenTracker">The player context for this location evaluation</param>
		/// <returns></returns>
		public bool AssessPrereqs(ScenarioTracker scenTracker)
		{
			return AssessPrereqs(Prereqs, scenTracker);
		}
		/// <summary>
		/// The evaluation itself, for any prereq container's list (Action uses it too).
		/// </summary>
		internal static bool AssessPrereqs(List<Prereq> Prereqs, ScenarioTracker scenTracker)
		{
            bool status = true;
            bool show = true;


			if(Prereqs.Count>0)
			{
				int oper=0,operOut=0;
				bool statusInner=false;

				int counter=1;
				int prereqIndex=0;
				List<Paranthesis> ParanthesisArray = new List<Paranthesis>();

			    // This sets status and show before the loop, so that they have values even if the
			    // loop assesses nothing.
			    status = Prereqs[0].AssessPrereq(scenTracker,out oper, out show);

				while(counter<=Prereqs.Count)
				{
					Paranthesis para = new Paranthesis();

					// Prereqs are read as bracketed groups. A prereq whose
					// "DependsOnFirstPranthesis" is 0 opens a group, which runs through each
					// following prereq until one has "DependsOnLastPranthesis" set to 1. Within a
					// group, each prereq's "dependonOperator" (0 = and, 1 = or) joins it to the
					// next one, strictly left to right with no precedence.
					if(StringUtils.ToInt(Prereqs[prereqIndex].Attributes["DependsOnFirstPranthesis"], 0)==0)
					{
						status = Prereqs[prereqIndex].AssessPrereq(scenTracker,out oper, out show);

                        bool checkLastPranthesis=false;

						// Worked example: A(op 1), B(op 0), C(last 1) gives (A || B) && C for this
						// group. The counter < Count test stops a group that never closes at the
						// end of the list.
						while((StringUtils.ToInt(Prereqs[prereqIndex].Attributes["DependsOnLastPranthesis"], 0) != 1) && counter < Prereqs.Count)
						{
                            oper=(Prereqs[prereqIndex].Attributes["dependonOperator"]!=null)? StringUtils.ToInt(Prereqs[prereqIndex].Attributes["dependonOperator"], 0):0;
							statusInner = Prereqs[prereqIndex+1].AssessPrereq(scenTracker,out operOut, out show);

							if (oper == 0) status = status && statusInner;
							else if (oper == 1) status = status || statusInner;   

                            counter++;
                            prereqIndex++;
                            checkLastPranthesis = true;
						}
                        para.availble = status;
                        // This is evaluated again only for its out operator. The closing prereq's
                        // operator is what joins this group to the next group.
                        Prereqs[prereqIndex].AssessPrereq(scenTracker,out operOut, out show);
                        para.oprator = operOut;
						ParanthesisArray.Add(para);

                        // A group of one prereq never entered the inner loop, so it has to advance
                        // here itself.
                        if (checkLastPranthesis==false)
                        {
                            counter++;
                            prereqIndex++;
                        }

                        // A longer group stops on its last prereq, so it steps past that one here;
                        // at the end of the list this pushes the counter past Count.
                        if (checkLastPranthesis == true)
                        {
                            counter++;
                            prereqIndex++;
                        }
					}
                    else if (StringUtils.ToInt(Prereqs[prereqIndex].Attributes["DependsOnLastPranthesis"], 0) != 1)
                    {
                        // This prereq is flagged as inside a group but did not open one here. It
                        // is treated as its own one-element group, with its own operator.
                        para.availble = Prereqs[counter - 1].AssessPrereq(scenTracker, out operOut, out show);
                        para.oprator = (Prereqs[counter - 1].Attributes["dependonOperator"]!=null)?StringUtils.ToInt(Prereqs[counter - 1].Attributes["dependonOperator"], 0):0;
                        ParanthesisArray.Add(para);
                        counter++;
                        prereqIndex++;
                    }
					else
					{
						counter++;
						prereqIndex++;
					}
				}
				// Groups are folded left to right, using each group's operator to join it to the
				// next. With groups G1(or), G2(and), G3, the result is (G1 || G2) && G3.
				status = ParanthesisArray[0].availble;
				counter=1;//this is iterator

				for (; counter < ParanthesisArray.Count; counter++) 
				{
					statusInner = ParanthesisArray[counter].availble;
					oper = ParanthesisArray[counter-1].oprator;

					if (oper == 0)
						status = status && statusInner;
					else if (oper == 1)
						status = status || statusInner;   
				}
			}

            // "show" comes from the last prereq assessed. When it is false the whole result is
            // inverted. With no prereqs, status and show both stay true, so the location is
            // unlocked.
            if (show) return status;
            else return !status; 
		}
		/// <summary>
        /// Evaluate whether this location initially contains a specified item (at the time of definition in Scenario.xml)
		/// </summary>
        /// <param name="i">The item to evaluate containment for</param>
		/// <returns>Whether the item is initially contained</returns>
        public bool InitiallyContainsItem(Item i)
        {
            return (Items.Contains(i));
        }
		/// <summary>
        /// Evaluate whether this location currently contains a specified item
		/// </summary>
        /// <param name="i">The item to evaluate containment for</param>
        /// <returns>Whether the item is contained in either a permanant or temporary sense</returns>
        public bool CurrentlyContainsItem(Item i)
        {
            // An item is present if it is initial and not temporarily removed, or if it was
            // temporarily added.
            return (
            (
            (Items.Contains(i)) && (!temporarilyRemovedItems.Contains(i)))
            || temporarilyAddedItems.Contains(i)
            );
        }
        /// <summary>
        /// Get this location's current contents.
        /// 
        /// This takes into account permanant and temporary removal and adding of items.
        /// </summary>
		public Item[] CurrentlyContainedItems
		{
			get
			{
			    // The order is the remaining initial items first, in their original order, then
			    // the temporary additions.
			    ArrayList temp=new ArrayList();
			    foreach(Item i in Items)
				    {
					    if(!temporarilyRemovedItems.Contains(i))temp.Add(i);
				    }
			    temp.AddRange(temporarilyAddedItems);
		    	return (Item[])temp.ToArray(typeof(Item));
			}
		}

  		/// <summary>
		/// Get the neighbouring locations which are directly connected by a road of this location
		/// </summary>
		/// <returns>The array of neighbouring locations.</returns>
		public ArrayList GetNeighbours()
		{
			ArrayList retArr=new ArrayList();

			ArrayList temp;
			foreach(Road road in Roads)
			{
				temp=road.GetDestinations();
				foreach(object o in temp)
				{
					// A road's destinations include this location itself, which is skipped here. A
					// neighbour reached by two roads appears twice.
					if(o!=this)retArr.Add(o);
				}
			}
			return retArr;
		}
		/// <summary>
		/// Get a specific Action associated with this location by its Unique ID
		/// </summary>
		/// <param name="uniqueId"></param>
		/// <returns></returns>
		public Action GetActionById(string uniqueId)
		{
			Action act=null;
			foreach(Action a in actions)
			{
				if(a.UniqueID==uniqueId)
				{
					act=a;
					break;
				}
			}
			if(null==act)
			{
				// A missing id is an error here rather than a null result.
				throw new ArgumentException("An Action with that id does not belong to this Location.","uniqueId");
			}
			return act;
		}
		/// <summary>
		/// Get an item associated with this location by its Unique ID
		/// </summary>
		/// <param name="uniqueId"></param>
		/// <returns></returns>
		public Item GetItemById(string uniqueId)
		{
			Item itm=null;Item current;
			foreach(object o in Items)
			{
				current=(Item)o;
                if (current.UniqueID == uniqueId)
				{
					itm=current;
					break;
				}
			}
			// The second pass reaches temporarily added items. The method returns null when
			// nothing matches, unlike GetActionById, which throws.
			if(null==itm)
			{
				foreach(Item item in this.CurrentlyContainedItems)
				{
					current=item;
					if(current.UniqueID==uniqueId)
					{
						itm=current;
						break;
					}
				}
			}
			return itm;
		}
		#region Visual
		public IScenarioIconDisplay GetView()
		{
			return this.locationView;
		}
		/// <summary>
		/// Set the location's icon background image
		/// </summary>
		public void SetIconImage(string relativeImgPath,Image iconImage)
		{
			this.Attributes[AttribKey_IconImage]=relativeImgPath;
			this.Icon=iconImage;
			if(null!=IconImageChanged)IconImageChanged(this,new EventArgs());
		}
		/// <summary>
		/// Set the location's environmental background image (used when the player is at this location).
		/// </summary>
		public void SetEnvironImage(string relativeImgPath,Image environImage)
		{
			this.Attributes[AttribKey_EnvironmentBG]=relativeImgPath;
			EnvironmentBG=environImage;
			if(null!=EnvironmentImageChanged)
				EnvironmentImageChanged(this,new EventArgs());
		}
		#endregion
		/// <summary>
		/// Instantiates the view of this location and sets the position from the options in the ScenarioInfoXML attributes
		/// </summary>
		public void SetupView(ApplicationManager appMan)
		{
			locationView=new LocationView(this,appMan);

			string iconImagePath=Attributes[AttribKey_IconImage].ToString();
			// An empty path means no image is set, so nothing is loaded and the view keeps its
			// default image.
			if (iconImagePath!="") locationView.Image=ApplicationManager.LoadInternalIconImage(iconImagePath);
			
			string environImagePath=Attributes[AttribKey_EnvironmentBG].ToString();
			if (environImagePath!="") EnvironmentBG=ApplicationManager.LoadInternalImage(environImagePath);
			
			// The region is set up after the image is assigned and before the view is placed.
			locationView.SetupRegion();

			// The attributes must hold integer text, or int.Parse throws.
			locationView.Location=new Point(int.Parse(Attributes[Location.AttribKey_PosX].ToString()),int.Parse(Attributes[Location.AttribKey_PosY].ToString()));

			
		}
		/// <summary>
		/// Create the content page for the location
		/// </summary>
		private void setupContentPage()
		{
			// This is unique per location. For example, UniqueID 7 gives "lcncontent7.html",
			// stored as HTML\lcncontent7.html under the scenario directory.
			string filename="lcncontent"+UniqueID+".html";

			HTMLUtils.MakeContentPage(filename);

			this.Attributes[AttribKey_ContentPage]=System.IO.Path.Combine("HTML",filename);
		}
		/// <summary>
		/// Update the end points of roads connected to this node. Primarily useful when the position of this node changes.
		/// </summary>
		private void updateRoadEndPoints()
		{
			foreach(Road road in this.Roads)
			{
				road.RepositionEndPoint(this);
			}
		}
		/// <summary>
		/// Return the name of this location.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// Assimilate a child object - items, roads, actions and prereqs are all handled separately
		/// </summary>
		/// <param name="obj">The child object to assimilate</param>
		public override void Assimilate(ScenarioDataObject obj)
		{
			// Only one report is kept. A later Report replaces an earlier one.
			if(obj is Item)Items.Add(obj);
			else if(obj is Report)this.report=(obj as Report);
			else if(obj is Prereq)this.Prereqs.Add((Prereq)obj);
			else if(obj is Action)this.actions.Add(obj);
			else base.Assimilate (obj);
		}
		/// <summary>
		/// Diseminate all child items to create an array in preperation for automated clearing or saving in ScenarioInfoXML
		/// 
		/// Sadly necessary because we can't call .Clear() on an ArrayList in this context while enumerating directly.
		/// </summary>
		/// <returns></returns>
		public override ArrayList Diseminate()
		{
			// The order is base children, then report, prereqs, actions and items. Prereq order is
			// kept, which AssessPrereqs depends on.
			ArrayList al=base.Diseminate();
			if(null!=this.report)al.Add(this.report);
			al.AddRange(Prereqs);
			al.AddRange(actions);
			al.AddRange(Items);
			return al;
		}
		
		
		/// <summary>
		/// Retrieves the array containing this locations actions.
		/// </summary>
		/// <returns>The list of actions.</returns>
		public ArrayList Actions()
		{
			return this.actions;
		}
		#region Reports

		private Report report;

		public Report Report
		{
			get
			{
				return report;
			}
		}

		public void InitialiseReport()
		{
			this.report=new Report(Name+"_Report");
		}
		#endregion
		#region IContentProvider Members
		/// <summary>
		/// This is built from ApplicationManager.ScenarioDirectory and the stored relative path.
		/// </summary>
		public string ContentPageAbsolutePath
		{
			get
			{
				// The shared Empty location never gets a content page. Any other location gets one
				// created on first access if none is set.
				if(this==Location.Empty)return "";
				if((Attributes[AttribKey_ContentPage]==null)||((string)Attributes[AttribKey_ContentPage]==string.Empty))
				{
					this.setupContentPage();
				}
				return System.IO.Path.Combine(ApplicationManager.ScenarioDirectory,Attributes[AttribKey_ContentPage].ToString());
			}
		}

		public string ContentPageRelativePath
		{
			get
			{
				if(this==Location.Empty)return "";
				if((Attributes[AttribKey_ContentPage]==null)||((string)Attributes[AttribKey_ContentPage]==string.Empty))
				{
					this.setupContentPage();
				}
				// The stored path uses backslashes, which are turned into forward slashes for web
				// use.
				return HTMLUtils.BackslashToForwardslash(Attributes[AttribKey_ContentPage].ToString());
			}
		}

		public string ContentPageName {
			get {
				if(this==Location.Empty)return "";
				if ((Attributes [AttribKey_ContentPage] == null) || ((string) Attributes [AttribKey_ContentPage] == string.Empty))
					this.setupContentPage ();

				var cp = Attributes [AttribKey_ContentPage].ToString ();

				// This strips the folder part. For example, "HTML\lcncontent7.html" gives
				// "lcncontent7.html". It splits only on backslash, which is what Path.Combine on
				// Windows produces.
				var i = cp.LastIndexOfAny (new[] { '\\', '/' });

				if (-1 == i) return cp;
				return cp.Substring (i + 1, cp.Length - i - 1);
			}
			set {
				if (this == Location.Empty) return;
				// The value is a bare file name, which is always placed under the HTML folder.
				Attributes [AttribKey_ContentPage] = System.IO.Path.Combine ("HTML", value);
				if (null != ContentPageNameChanged)
					ContentPageNameChanged (this, EventArgs.Empty);
			}
		}
		#endregion
		#region IPrereqContainer Members

        /// <summary>
        /// This replaces the whole prereq list with p and returns its last entry, or null when p is
        /// empty.
        /// </summary>
        public Prereq AddPrereq(List<Prereq> p)
        {
            Prereqs.Clear();
            Prereqs.AddRange(p);
            return Prereqs.LastOrDefault();
        }
		/// <summary>
		/// The replaced prereq keeps its place in the list, which AssessPrereqs reads in order
		/// to form the groups.
		/// </summary>
		public List<Prereq> UpdatePrereq(Prereq p)
		{
            Prereq old;
            Prereqs = GetPrereqArray();
            old = Prereqs.Where(pre => object.Equals(pre.Attributes["id"], p.Attributes["id"])).FirstOrDefault();
            
			if(old!=null)
			{
                Prereqs[Prereqs.IndexOf(old)] = p;
			}
			if(null!=PrereqsChanged)PrereqsChanged(this,EventArgs.Empty);

			return this.Prereqs;
		}

		public List<Prereq> RemovePrereq(Prereq p)
		{
			Prereqs.Remove(p);
			if(null!=PrereqsChanged)PrereqsChanged(this,EventArgs.Empty);
			return this.Prereqs;
		}

		/// <summary>
		/// This clears the list passed in, which is only this location's own list when the caller
		/// passes Prereqs.
		/// </summary>
		public void RemoveAll(List<Prereq> prereqs)
		{
			prereqs.Clear();
		}

		public List<Prereq> GetPrereqArray()
		{
			return Prereqs;
		}
		#endregion
	}
}
