using System;
using System.Collections;

namespace ZenneNexPCommon.Application.Core
{
    /// <summary>
    /// A report consisting of report items.
    /// </summary>
    public class Report : ScenarioDataObject, INamed
    {
        /// <summary>
        /// The xml tag name for a report.
        /// </summary>
        public const string XMLTag_Name = "report";

        /// <summary>
        /// The name attribute key for a report.
        /// </summary>
        public const string AttribKey_Name = "name";

        public const string ReportNameSuffix = "_Report";

		
		/// <summary>
		/// Does any of the report item contain scoreable questions
		/// </summary>
		public bool CanBeScored
		{
			get
			{
				bool _scoreable = false;
				foreach(ReportItem item in reportItems)
				{
					if((QuestionType)item.Type == QuestionType.Multichoice || (QuestionType)item.Type == QuestionType.Checkedchoice)
					{
						_scoreable = true;
						break;
					}
				}

				return _scoreable;
			}
		}
        /// <summary>
        /// The name of a report.
        /// </summary>
        public string Name
        {
            get
            {
                return Attributes[AttribKey_Name].ToString();
            }
            set { Attributes[AttribKey_Name] = value; }
        }
		/// <summary>
		/// Returns a shortened version of Name
		/// </summary>
		public string ShortenedName
		{
			get
			{
				return Utils.StringUtils.ShortenString(Name,30);
			}
		}
        /// <summary>
        /// Represents list of report items.
        /// </summary>
        public ReportItem[] ReportItems
        {
            get { return (ReportItem[])reportItems.ToArray(typeof(ReportItem)); }
        }

        /// <summary>
        /// Represents list of report items
        /// </summary>
        private ArrayList reportItems = new ArrayList();

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Report()
        {
            // Default name; a report added by name must not clash, since Assimilate and lookups
            // match names.
            Name = "New Report";
        }
        /// <summary>
        /// Instanciate a report with name parameter.
        /// </summary>
        /// <param name="name">The name of the report.</param>
        public Report(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Constructor used in loading from xml from scenario file.
        /// </summary>
        /// <param name="attribs">Attributes to set.</param>
        public Report(Hashtable attribs)
            : base(attribs)
        {
        }
        /// <summary>
        /// Add a report item to the report.
        /// </summary>
        /// <param name="repItm">Report item to add.</param>
        public void AddReportItem(ReportItem repItm)
        {
            reportItems.Add(repItm);
        }

        /// <summary>
        /// Replace the current report items with a new value.
        /// </summary>
        /// <param name="keepers">A list of report items to replace the existing list.</param>
        public void ReplaceAllReportItems(ArrayList keepers)
        {
            // The given list is kept by reference, so the caller's later edits change this report.
            reportItems = keepers;
        }

        /// <summary>
        /// Remove a report item.
        /// </summary>
        /// <param name="repItm">Report item to remove.</param>
        public void RemoveReportItem(ReportItem repItm)
        {
            reportItems.Remove(repItm);
        }

        /// <summary>
        /// Replace the report item that is in the report with a new value.
        /// </summary>
        /// <param name="oldRepItm">The report to replace.</param>
        /// <param name="newRepItm">The report to replace it with.</param>

        public void ReplaceReportItem(ReportItem oldRepItm, ReportItem newRepItm)
        {
            // Position is kept, so the replacement appears where the old item was; nothing happens
            // if the old item is absent.
            int index = reportItems.IndexOf(oldRepItm);
            if (-1 != index)
            {
                reportItems.RemoveAt(index);
                reportItems.Insert(index, newRepItm);
            }
        }

        /// <summary>
        /// Find a report item by its name.
        /// </summary>
        /// <param name="name"></param>

        public ReportItem GetReportItemByName(string name)
        {
            foreach (ReportItem reportItm in reportItems)
            {
                // Matching trims both sides and ignores case, so "  Q1" and "q1" are the same
                // item; a null name throws.
                if (String.Compare(reportItm.Name.Trim(), name.Trim(), true) == 0)
                {
                    return reportItm;
                }
            }
            return null;
        }
        /// <summary>
        /// Override for tostring.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
        /// <summary>
        /// Override of assimilate for this object.
        /// </summary>
        /// <param name="obj"></param>
        public override void Assimilate(ScenarioDataObject obj)
        {
            if (obj is ReportItem)
            {
                // An item whose name matches an existing one is dropped silently, so duplicate
                // names cannot be loaded.
                if (null == GetReportItemByName(((ReportItem)obj).Name))
                    reportItems.Add(obj);
            }
            else
                base.Assimilate(obj);
        }
        /// <summary>
        /// Override of diseminate for this object.
        /// </summary>
        public override ArrayList Diseminate()
        {

            // Unused objects are written first and report items after them, so the order in the
            // xml follows this.
            ArrayList _arList = base.Diseminate();
            _arList.AddRange(reportItems);
            return _arList;
        }

        /// <summary>
        /// The attributes for this object.
        /// </summary>
        public static string[] AttribKeys = new string[] { AttribKey_Name, AttribKey_UniqueID };
    }
}
