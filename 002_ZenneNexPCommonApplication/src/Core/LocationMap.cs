using System;
using System.Collections;
using System.Drawing;
using ZenneNexPCommon.Application.Utils;

namespace ZenneNexPCommon.Application.Core
{
    /// <summary>
    /// A subclass of Scenario that represents an independent Location Map.
    /// Each LocationMap must have a unique name (unique within the scenario it belongs to).  
    ///
    /// The other requirement is that it can only contain uniquely NAME'd Locations and Roads.
    /// </summary>
    public class LocationMap : ScenarioDataObject, INamed
    {
        #region Constants

        // used for xml serialization/deserialization:
        public const string XMLTag_Name = "locationmap";

        // Attribute keys:
        public const string AttribKey_Name = "name";
        /// <summary>
        /// Stores the UniqueID of the initial location; an empty string means none.
        /// </summary>
        public const string AttribKey_InitialLocationID = "initialLocID";
        public const string AttribKey_RoadWidth = "roadWidth";
        public const string AttribKey_RoadColour = "roadColour";

        public const string EmptyLocationMapName = "Empty Location Map";
		
        /// <summary>
        /// Attribute keys in use, including the base "id".
        /// </summary>
        public static string[] AttribKeys = {AttribKey_Name, AttribKey_InitialLocationID, "id", AttribKey_RoadWidth,
                                    AttribKey_RoadColour};

        /// <summary>
        /// One shared instance; any change to it is seen by every holder.
        /// </summary>
        public static LocationMap Empty = new LocationMap(EmptyLocationMapName);
        /// <summary>
        /// For a map with UniqueID X the background file is "X_lmbg.jpg".
        /// </summary>
        private const string BackgroundImageSuffix = "_lmbg.jpg"; // the root id is combined with this to form the file name

        #endregion /Constants

        #region Properties

        public int LocationCount { get { return locations.Count; } }

        /// <summary>
        /// returns the filename of the background image that will be used
        /// for Locations that exist on this Location Map.
        /// </summary>
        public string BackgroundImageFilename
        {
            get { return UniqueID + BackgroundImageSuffix; }
        }

        /// <summary>
        /// Get or set the initial/default starting Location for this LocationMap
        /// </summary>
        public Location InitialLocation
        {
            get
            {
                // A missing key is written back as "" by this getter.
                if ( null == Attributes[ AttribKey_InitialLocationID ] ) { Attributes[ AttribKey_InitialLocationID ] = ""; }
                if ( ((string)Attributes[ AttribKey_InitialLocationID ]) == "" )
                    return Location.Empty;
                else
                {
                    string key = Attributes[ AttribKey_InitialLocationID ].ToString();
                    // An id that no longer matches a location in this map yields Location.Empty
                    // rather than null.
                    return (Location) locations[ key ] ?? Location.Empty;
                }
            }
            set
            {
                // Only a location held by this map, or Location.Empty, is accepted.
                if ( !locations.ContainsValue( value ) && Location.Empty != value )
                {
                    throw new ArgumentException( "Cannot set InitialLocation to be a Location that doesn't belong in this LocationMap.", "value" );
                }
                else if ( null == value || Location.Empty == value )
                    Attributes[ AttribKey_InitialLocationID ] = "";
                else
                    Attributes[ AttribKey_InitialLocationID ] = value.UniqueID;
            }
        }

        public string Name
        {
            get { return Attributes[ AttribKey_Name ].ToString(); }
            set
            {
                Attributes[ AttribKey_Name ] = value;
                if ( null != NameChanged ) { NameChanged( this, EventArgs.Empty ); }
            }
        }
        /// <summary>
        /// LocationMap names can be long, so this returns the full name unless it is
        /// longer than 30 characters, in which case it is shortened to 30 characters.
        /// </summary>
        public string ShortenedName
        {
            get
            {
                // A 40-character name becomes its first 13 characters, "..." and its last 14
                // characters.
                return StringUtils.ShortenString(Name, 30);
            }
        }
        public event EventHandler NameChanged;

        public Color RoadColour
        {
            get
            {
                try
                {
                    // The stored text may be a hex value or a colour name from ToHtml; anything
                    // FromHtml rejects reads as black.
                    return ColorTranslator.FromHtml( Attributes[ AttribKey_RoadColour ].ToString() );
                }
                catch ( Exception )
                {
                    return Color.Black;
                }
            }
            set
            {
                Attributes[ AttribKey_RoadColour ] = ColorTranslator.ToHtml( value );
                if ( null != RoadColourChanged ) { RoadColourChanged( this, EventArgs.Empty ); }
            }
        }

        public event EventHandler RoadColourChanged;

        public int RoadWidth
        {
            get
            {
                if ( null == Attributes[ AttribKey_RoadWidth ] ) { Attributes[ AttribKey_RoadWidth ] = "3"; }
                // The default is "3"; stored text that is not an integer makes int.Parse throw.
                return int.Parse( Attributes[ AttribKey_RoadWidth ].ToString() );
            }
            set
            {
                Attributes[ AttribKey_RoadWidth ] = value.ToString();
                if ( null != RoadWidthChanged ) { RoadWidthChanged( this, EventArgs.Empty ); }
            }
        }

        public event EventHandler RoadWidthChanged;

        #endregion /Properties

        #region Fields

        private ArrayList roads = new ArrayList();
        /// <summary>
        /// Keyed by UniqueID, so a second location with the same id makes Hashtable.Add throw.
        /// </summary>
        private Hashtable locations = new Hashtable();

        #endregion /Fields

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public LocationMap()
            : this( "New Location Map" )
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <remarks>Sets up the default road colour and locationID.</remarks>
        public LocationMap( string name )
        {
            Attributes.Add( AttribKey_Name, name );
            Attributes.Add( AttribKey_InitialLocationID, "" );
            Attributes.Add( AttribKey_RoadWidth, "3" );
            Attributes.Add( AttribKey_RoadColour, "#000000" );
        }

        /// <summary>
        /// This constructor can be used to create an object using already persisted values.
        /// </summary>
        /// <param name="attribs">name/value pairs that form the attributes of this instance.</param>
        public LocationMap( Hashtable attribs )
            : base( attribs )
        {
        }

        #endregion /Constructors

        #region Public Methods

        /// <summary>
        /// This will build the paths for each road, can be called 
        /// to make sure all of the roads are accessable in the
        /// arraylist.
        /// </summary>
        public void BuildRoads()
        {
            foreach( Road r in roads )
            {
                // Only roads without a path are built. Both end ids must be in this map, and the
                // road is registered on both end locations.
                if( r.Path == null )
                {
                    Location l1 = (Location)locations[r.StartLocationId];
                    Location l2 = (Location)locations[r.EndLocationId];
                    r.Build( l1, l2 );
                    l1.AddRoad( r );
                    l2.AddRoad( r );
                }
            }
        }

        /// <summary>
        /// Add the given Location to this LocationMap, and set its Initial Location if needed
        /// </summary>
        /// <param name="loc">Location that you want to add</param>
        public void AddLocation( Location loc )
        {
            if ( null == loc )
            {
                throw new ArgumentNullException( "loc" );
            }
            locations.Add( loc.UniqueID, loc );
            // The first location added becomes the initial one. A duplicate id throws before this
            // line.
            if ( null == InitialLocation || Location.Empty == InitialLocation ) { InitialLocation = loc; }
        }

        /// <summary>
        /// Add the given Road to this LocationMap.
        /// </summary>
        /// <param name="r">Road to add to this LocationMap.</param>
        public void AddRoad( Road r )
        {
            if ( null == r )
            {
                throw new ArgumentNullException( "r" );
            }
            roads.Add( r );
        }

        /// <summary>
        /// Removes the given location from the Location Map, as well as reassigning the initial
        /// location if it is the one being removed
        /// </summary>
        /// <param name="locationToRemove">Location to remove</param>
        public void RemoveLocation( Location locationToRemove )
        {
            if ( InitialLocation == locationToRemove )
            {
                // Removed before choosing a replacement so the removed location cannot be picked
                // again. The new initial location is the first in Hashtable order, which is
                // unspecified, or Empty when none remain.
                locations.Remove( locationToRemove.UniqueID );
                InitialLocation = Location.Empty;
                foreach( Location loc in locations.Values )
                {
                    InitialLocation = loc;
                    break;
                }
            }
            else
                locations.Remove( locationToRemove.UniqueID );
        }
        
        /// <summary>
        /// Remove the given road from the LocationMap.
        /// </summary>
        /// <param name="r">Road to remove</param>
        public void RemoveRoad( Road r )
        {
            roads.Remove( r );
        }

        /// <summary>
        /// Returns a collection of all locations in this locationMap
        /// </summary>
        public ICollection GetAllLocations()
        {
            // A live view of the table, not a copy.
            return locations.Values;
        }

        /// <summary>
        /// Returns a collection of all roads in this locationMap
        /// </summary>
        public ICollection GetAllRoads()
        {
            // The list itself; changes by the caller change this map.
            return roads;
        }

        /// <summary>
        /// Gets one of the Locations from this LocationMap by unique id.
        /// </summary>
        /// <param name="uniqueId">Id for which the Location is wanted.</param>
        /// <returns>The Location corresponding to the given Unique ID.</returns>
        public Location GetLocationById( string uniqueId )
        {
            if ( uniqueId == string.Empty )
            {
                throw new ArgumentException( "Cannot use the empty string as a unique id.", "uniqueId" );
            }
            else if ( !locations.ContainsKey( uniqueId ) )
            {
                throw new ArgumentException( "A Location with that id does not belong to this LocationMap.", "uniqueId" );
            }
            else
            {
                return (Location)locations[ uniqueId ];
            }
        }

        public override string ToString()
        {
            return Attributes[ AttribKey_Name ].ToString();
        }
        #endregion /Public Methods

        #region Protected Methods

        /// <summary>
        /// This method only exists to support building LocationMaps from an array of ScenarioDataObjects.  
        /// Assimilate accepts dataObject as a param, type checks it to place it in the correct collection, and
        /// otherwise calls the base Assimilate(dataObject)
        /// </summary>
        /// <param name="obj">dataObject to Assimilate</param>
        public override void Assimilate( ScenarioDataObject obj )
        {
            // Loaded locations do not touch InitialLocation; it comes from the persisted
            // attribute.
            if ( obj is Location ) locations.Add( obj.UniqueID, obj );
            else if ( obj is Road ) roads.Add( obj );
            else base.Assimilate( obj );
        }

        /// <summary>
        /// Diseminate - This method creates an ArrayList of ScenarioDataObject from this instance 
        /// </summary>
        /// <returns>ArrayList of this and all children but NOT the actions</returns>
        public override ArrayList Diseminate()
        {
            ArrayList scenDataObjs = base.Diseminate();
            scenDataObjs.AddRange( locations.Values );
            // Roads are gathered from each location's own list, not from roads, so only roads
            // attached to a location are included. Contains stops a road from being added twice
            // when both of its ends list it.
            foreach ( Location loc in locations.Values )
            {
                foreach ( Road road in loc.Roads )
                    if ( !scenDataObjs.Contains( road ) )
                        scenDataObjs.Add( road );
            }
            // Roads of a map never shown are only in roads (loc.Roads is filled by BuildRoads).
            foreach ( Road road in roads )
                if ( !scenDataObjs.Contains( road ) && locations.ContainsKey( road.StartLocationId ) && locations.ContainsKey( road.EndLocationId ) )
                    scenDataObjs.Add( road );

            return scenDataObjs;
        }
        #endregion /Protected methods

    }
}
