/*
 * Holds one archive entry read from the archive index XML: a scenario ID, an archive name, the
 * archive timestamp and a from/to date range. Only the plain properties take part in XML
 * serialization. The [XmlIgnore] string properties are derived on read, formatting the dates in
 * the current culture or building a query string from the ID and name.
 */
using System;
using System.Xml.Serialization;

namespace ZenneNexPCommon.Application.Utils
{
	/// <summary>
	/// This class is just used when loading the archive index xml file
	/// it holds a name, date and a get-only short and long date string version of the date
	/// </summary>
	public class ArchiveInfo
	{
		private int m_ScenarioID;
		private string m_ArchiveName;
		private DateTime m_ArchiveDateAndTime;
		private DateTime m_ToDate;
		private DateTime m_FromDate;

		public ArchiveInfo()
		{
		}

		public ArchiveInfo(int scenarioID, string archiveName, DateTime dateAndTime, DateTime toDate, DateTime fromDate)
		{
			m_ArchiveName = archiveName;
			m_ArchiveDateAndTime = dateAndTime;
			m_ToDate = toDate;
			m_FromDate = fromDate;
			m_ScenarioID = scenarioID;
		}
		
		public int ScenarioID
		{
			get { return m_ScenarioID; }
			set { m_ScenarioID = value; }
		}
		
		public string ArchiveName
		{
			get { return m_ArchiveName; }
			set { m_ArchiveName = value; }
		}
		
		public DateTime ArchiveDateAndTime
		{
			get { return m_ArchiveDateAndTime; }
			set { m_ArchiveDateAndTime = value; }
		}

		public DateTime ToDate
		{
			get { return m_ToDate; }
			set { m_ToDate = value; }
		}
		
		[XmlIgnore]
		public string ToDateToShortDateString
		{
			get { return ToDate.ToShortDateString(); }
		}

		public DateTime FromDate
		{
			get { return m_FromDate; }
			set { m_FromDate = value; }
		}
		
		[XmlIgnore]
		public string FromDateToShortDateString
		{
			get { return FromDate.ToShortDateString(); }
		}
		
		[XmlIgnore]
		public string ArchiveURL
		{
			// Example: ScenarioID 7 and ArchiveName "A1" give "Scenario=7&Archive=A1"; the name is
			// inserted as is.
			get { return "Scenario=" + ScenarioID.ToString() + "&Archive=" + ArchiveName; }
		}
		[XmlIgnore]
		public string ArchiveDateTimeToLongDateTimeString
		{
			// The date and time parts are joined with a single space, using the current culture's
			// long formats.
			get { return m_ArchiveDateAndTime.ToLongDateString() + " " + m_ArchiveDateAndTime.ToLongTimeString();}
		}
		[XmlIgnore]
		public string ArchiveDateTimeToShortDateTimeString
		{
			get { return m_ArchiveDateAndTime.ToShortDateString() + " " + m_ArchiveDateAndTime.ToShortTimeString(); }
		}
	}
}
