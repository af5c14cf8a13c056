using System.Collections;
using System.Drawing;
using System.Xml;
using ZenneNexPCommon.Application.Core.Io;
using ZenneNexPCommon.Application.Utils;

namespace ZenneNexPCommon.Application.Core
{
    /// <summary>
    /// Base class to share attributes amongst data objects
    /// </summary>
    public abstract class ScenarioDataObject : ICanWriteXml
    {
        /// <summary>
        /// AttribKey_UniqueID key must be defined
        /// </summary>
        public const string AttribKey_UniqueID = "id";
        /// <summary>
        /// The scenario object that contains this variable may try and write child 
        /// scenario objects. If they or there aren't being used by this object
        /// they are handed to this one, which can then provide them to the 
        /// using a call to diseminate.  These are written if this scenario object
        /// is writing itself as xml.
        /// </summary>
        private ArrayList UnusedScenarioObjs = new ArrayList();

        /// <summary>
        /// A unique identifier for this object.
        /// </summary>
        public string UniqueID
        {
            // Throws if the attribute table has no id, which can happen when the hashtable
            // constructor is given attributes without one.
            get { return Attributes[AttribKey_UniqueID].ToString(); }
        }
        /// <summary>
        /// Each scenario object contains a list of attributes.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Hashtable Attributes;
        /// <summary>
        /// ScenarioDataObject constructor overload 1.
        /// </summary>
        public ScenarioDataObject()
        {
            Attributes = new Hashtable();
            // Ids come from a process-wide counter, so they are unique only within one run unless
            // the generator is seeded.
            Attributes[AttribKey_UniqueID] = SimpleIdGenerator.GetUniqueId();
        }
        /// <summary>
        /// ScenarioDataObject constructor overload 2.
        /// </summary>
        /// <param name="attribs">The object's attributes</param>
        public ScenarioDataObject(Hashtable attribs)
        {
            // The hashtable is kept by reference, not copied, so later changes by the caller show
            // up here.
            Attributes = attribs;
        }
		/// <summary>
		/// Override when map point is part of the object
		/// </summary>
		public virtual Point Position
		{
			get{ return Point.Empty;}
			set{}
		}


		/// <summary>
		/// Default behaviour is to add the obj to a list of unused scenario objects.
		/// </summary>
		/// <param name="obj"></param>
        public virtual void Assimilate(ScenarioDataObject obj)
        {
            // Objects kept here are written back out as children by WriteXml, so unrecognised
            // children survive a round trip.
            UnusedScenarioObjs.Add(obj);
        }
        /// <summary>
        /// Default behaviour returns list of unused scenario objects.
        /// </summary>
        public virtual ArrayList Diseminate()
        {
            ArrayList _arList = new ArrayList();
            _arList.AddRange(UnusedScenarioObjs);
            return _arList;
        }

        /// <summary>
        /// Write the object to xml.  This default behaviour
        /// writes the first xml tag name found in the object.
        /// </summary>
        /// <param name="xmlTextWriter"></param>
        public virtual void WriteXml(XmlTextWriter xmlTextWriter)
        {

            // Reads the static or const XMLTag_Name and AttribKeys fields of the runtime type by
            // reflection, so every subclass must declare both publicly or this throws.
            xmlTextWriter.WriteStartElement(GetType().GetField("XMLTag_Name").GetValue(ToString()).ToString());
            foreach (string attribKey in (GetType().GetField("AttribKeys").GetValue(ToString()) as string[]))
            {
                // Attributes that are absent are skipped rather than written as empty.
                if (null != Attributes[attribKey])
                {
                    xmlTextWriter.WriteAttributeString(attribKey, Attributes[attribKey].ToString());
                }

            }
            // Every child must be a ScenarioDataObject; anything else makes the cast null and
            // throws.
            foreach (object o in Diseminate())
                (o as ScenarioDataObject).WriteXml(xmlTextWriter);
            xmlTextWriter.WriteEndElement();

        }
        // Static members to describe scenario objects.
        /// <summary>
        /// XML tag name of the object
        /// </summary>
        public static string XMLTag_Name = "";
        /// <summary>
        /// An array of attributes the object comprises
        /// </summary>
        public static string[] AttribKeys = new string[] { AttribKey_UniqueID };
    }
}
