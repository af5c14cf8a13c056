/*
 * Collects what is kept about one user's session: debriefing and tailored feedback text, user and
 * scenario details, submitted reports and the steps of the completed journey. Every member is a
 * public read/write property with a parameterless constructor, the shape XmlSerializer needs to
 * rebuild it. CreateFromXml reads such a file and never throws: on any failure it logs the error
 * and returns a default instance.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Core;
using ZenneNexPCommon.Application.Utils;

namespace ZenneNexPCommon.Application.Core
{
	/// <summary>
	/// Summary description for UserSummaryLog.
	/// </summary>
	public class UserSummaryLog
	{
		public string Debriefing
		{
			get{ return _debriefing;}
			set {_debriefing = value;}
		}

		public string TailoredFeedback 
		{
			get{ return _tailoredFeedback;}
			set {_tailoredFeedback = value;}
		}

		public ZenneNexPCommon.Application.Core.UserDetails UserDetails
		{
			get{ return _userDets;}
			set{_userDets = value;}
		}
		public ZenneNexPCommon.Application.Core.ScenarioDetails ScenarioDetails
		{
			get{ return _scenarioDetails;}
			set{_scenarioDetails = value;}
		}

		public ZenneNexPCommon.Application.Core.ReportSubmission[] SubmittedReports
		{
			// The array getters return new arrays and the setters copy into new lists, so callers
			// never share the stored lists.
			get{ return (ZenneNexPCommon.Application.Core.ReportSubmission[]) _submittedReports.ToArray(typeof(ZenneNexPCommon.Application.Core.ReportSubmission));}
			set{_submittedReports = new ArrayList(value);}
		}

		public ZenneNexPCommon.Application.Context.Step[] CompletedJourney
		{
			get {return (Step[])_completedJourney.ToArray(typeof(Step));}
			set {_completedJourney = new ArrayList(value);}
		}

		private string _debriefing;
		private string _tailoredFeedback;
		
		/// <summary>
		/// Both details objects start non-null, so a fresh or failed load still has them.
		/// </summary>
		private ZenneNexPCommon.Application.Core.UserDetails _userDets = new UserDetails();
		private ZenneNexPCommon.Application.Core.ScenarioDetails _scenarioDetails = new ScenarioDetails();

		private ArrayList _submittedReports = new ArrayList();
		private ArrayList _completedJourney = new ArrayList();
		public UserSummaryLog()
		{			
		}
		/// <summary>
		/// Create a new instance of UserSummaryLog from an xml file.
		/// </summary>
		/// <param name="userSummaryXmlFile">A file in user summary xml file.</param>
		static public UserSummaryLog CreateFromXml(FileInfo userSummaryXmlFile)
		{
			// Created first so that a failed read still returns an empty log, and so its type can
			// be given to the serializer.
			UserSummaryLog usl = new UserSummaryLog();
			try
			{		
				using( Stream stream = userSummaryXmlFile.OpenRead())
				{	
					XmlSerializer ss = new XmlSerializer(usl.GetType());
					usl = (UserSummaryLog)ss.Deserialize(stream);						
				}
			}
			catch(Exception ex)
			{
				// The full path is logged, and the default log built above is returned instead of
				// an exception.
				ErrorLogger.SharedLogError(string.Format("Failed creating a user summary log from file: {0}. ",userSummaryXmlFile.FullName),ex);
			}

			return usl;
		}
	}
}
