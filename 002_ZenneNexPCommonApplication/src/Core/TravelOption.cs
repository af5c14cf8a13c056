using System.Collections;
using System.Xml;

namespace ZenneNexPCommon.Application.Core
{
	/// <summary>
	/// A travel option of the scenario. It is kept as loaded and written back with all its attributes.
	/// </summary>
	public class TravelOption : ScenarioDataObject
	{
		public const string XMLTag_Name = "traveloption";

		public static string[] AttribKeys = new string[] { AttribKey_UniqueID };

		public TravelOption(Hashtable attribs) : base(attribs)
		{
		}

		public override void WriteXml(XmlTextWriter xmlTextWriter)
		{
			xmlTextWriter.WriteStartElement(XMLTag_Name);
			foreach (DictionaryEntry attrib in Attributes)
				xmlTextWriter.WriteAttributeString(attrib.Key.ToString(), attrib.Value.ToString());
			foreach (object o in Diseminate())
				(o as ScenarioDataObject).WriteXml(xmlTextWriter);
			xmlTextWriter.WriteEndElement();
		}
	}
}
