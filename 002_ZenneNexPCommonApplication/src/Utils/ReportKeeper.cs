/*
 * Collects the results of a scenario session from ScenarioTracker and DebriefManager into a
 * UserSummaryLog and serializes it to XML. It then turns the XML into HTML with an XSLT file found
 * in a given directory and, when delivery is by email, mails that HTML and raises
 * UserReportDeliveryAttempt with the outcome. The mail server and recipient are pushed in from
 * outside whenever the scenario changes. Static methods transform a saved summary XML file and
 * report whether it records a finished scenario.
 */
using System;
using System.IO;
using System.Net.Mail;
using ZenneNexPCommon.Application.Context;
using System.Xml.Xsl;
using ZenneNexPCommon.Application.Core;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;

namespace ZenneNexPCommon.Application.Utils
{
	/// <summary>
	/// Keeps track of anything that should be collected or reported about the User's interaction with the 
	/// SBL Interactive application and the Scenario itself. 
	/// </summary>
	public class ReportKeeper
	{

		#region constructors
		public ReportKeeper(ScenarioTracker scenTrack, DebriefManager debriefMan)
		{
			this.scenTracker = scenTrack;
			this.debriefManager = debriefMan;
		}
		#endregion

		public enum ReportDeliveryMethod
		{
			Email,
			None
		}

		public class UserReportDeliveryAttemptEventArgs : EventArgs
		{
			public ReportDeliveryMethod DeliveryMethod;
			public bool DeliverySuccess;

			public UserReportDeliveryAttemptEventArgs(ReportDeliveryMethod method, bool success)
			{
				this.DeliveryMethod = method;
				this.DeliverySuccess = success;
			}
		}

		public delegate void UserReportDeliveryAttemptEventHandler(object sender, UserReportDeliveryAttemptEventArgs e);
		

		private const string UserSummaryXslFilename		= "usersummarystylesheet.xsl";
		/// <summary>
		/// Copied from the static ApplicationManager.ScenarioDirectory when the instance is built,
		/// so later changes to that static do not reach it.
		/// </summary>
		private string UserSummaryReportOutputDir		= ApplicationManager.ScenarioDirectory;

		private DebriefManager debriefManager;

		private ScenarioTracker scenTracker;

		private string _username;
		private string toEmailAddress = "";
		private ReportDeliveryMethod deliveryMethod = ReportDeliveryMethod.Email;
		private string _mailServer = string.Empty;

		/// <summary>
		/// Both accessors refuse the empty string; the setter stores a lowercase copy, so "JSmith"
		/// reads back as "jsmith".
		/// </summary>
		public string Username
		{
			get
			{
				if (_username == String.Empty)
				{
					throw new ApplicationException("Trying to get Username when Username has not been initialised.");
				}

				return _username;
			}

			set
			{
				if (value == String.Empty)
				{
					throw new ArgumentException("Username cannot be set to the empty string.", "value");
				}

				_username = value.ToLower();
			}

		}

		public ReportDeliveryMethod DeliveryMethod
		{
			get { return deliveryMethod; }
			set { deliveryMethod = value; }
		}

		public string ToEmailAddress
		{
			get { return toEmailAddress; }
			set { toEmailAddress = value; }
		}


		public string MailServerAddress
		{
			get { return _mailServer; }
			set { _mailServer = value; }
		}

		public event UserReportDeliveryAttemptEventHandler UserReportDeliveryAttempt;

		/// <summary>
		/// Only Email produces any output; None returns without raising the delivery event.
		/// </summary>
		public void DeliverUserSummary(string xsltPath)
		{
			switch (this.deliveryMethod)
			{
				case ReportDeliveryMethod.Email:	this.emailReport(xsltPath);
													break;
				case ReportDeliveryMethod.None:		// nothing will be done
													break;
			}
		}


		/// <remarks>
		/// Constructs an xml file with relevant results and user details and then coverts it to a 
		/// html page with the assistance of a schema. Stores on local file system then transfers to 
		/// supervisor. Alt. prints.
		/// </remarks>
		public void WriteXMLUserSummaryToStream(Stream userSummaryStream)
		{
			// construct a report
			UserSummaryLog userLog = new UserSummaryLog();
			// Scenario time used is CurrentTime minus the scenario StartDate. Real time used is
			// the wall-clock span since RealtimeScenarioStart, stored as TimeSpan text. Debrief
			// data is added only when the status is not RUNNING.
			userLog.UserDetails.Username				= this.Username;

			userLog.ScenarioDetails.Name				= this.scenTracker.CurrentScenario.Name;
			userLog.ScenarioDetails.ScenarioMoneyUsed	= this.scenTracker.CurrentSpend;
			userLog.ScenarioDetails.ScenarioTimeUsed	= this.scenTracker.CurrentTime.Subtract(this.scenTracker.CurrentScenario.StartDate);
			userLog.ScenarioDetails.RealTimeUsed		= System.DateTime.Now.Subtract(scenTracker.RealtimeScenarioStart).ToString();
			userLog.ScenarioDetails.RealTimeStarted		= scenTracker.RealtimeScenarioStart;
			userLog.ScenarioDetails.ScenarioStatus		= scenTracker.ScenarioStatus;
			
			userLog.SubmittedReports					= this.scenTracker.SubmittedReports;
			userLog.CompletedJourney					= this.scenTracker.CurrentJourney;

			// only give debrief info if user has finished scenario
			if (ScenarioTracker.ScenarioState.RUNNING != this.scenTracker.ScenarioStatus)
			{
				userLog.Debriefing							= this.debriefManager.GetDebriefHtml();
				// Reflects the feedback lists that DebriefManager fills when the tracker raises
				// ScenarioEnded.
				userLog.TailoredFeedback					= this.debriefManager.TailoredFeedbackHtml;
			}
			
			XmlSerializer xs = new XmlSerializer(userLog.GetType());
			xs.Serialize(userSummaryStream, userLog);
		}

		/// <summary>
		/// Serializes the summary into memory, loads it as a document, and applies the XSLT from
		/// xsltPath; the HTML is written to the caller's stream without rewinding it.
		/// </summary>
		public void WriteHtmlUserSummaryToStream(Stream userSummaryStream, string xsltPath)
		{
			XmlDocument success = new XmlDocument();
			using (MemoryStream memStream = new MemoryStream())
			{

				this.WriteXMLUserSummaryToStream(memStream);
				// The serializer leaves the position at the end, so without the rewind Load would
				// find no content.
				memStream.Position = 0;
				success.Load(memStream);
			}

			using (Stream xslStream = GetUserSummaryXSLTStream(xsltPath))
			{
				XmlDocument xslDoco = new XmlDocument();


				xslDoco.Load(xslStream);


				XslTransform transformer = new XslTransform();
				// With a null XmlResolver, the stylesheet's imports, includes and document()
				// references are not resolved.
				transformer.Load(xslDoco, (XmlResolver)null, this.GetType().Assembly.Evidence);

				transformer.Transform(success, null, userSummaryStream, null); 
			}
		}

		/// <summary>
		/// Returns without raising any event when no recipient is set. The SMTP host is overridden
		/// only when a server address is known; otherwise SmtpClient keeps its configured defaults.
		/// The body is built before sending, so transform errors propagate with no event. A failed
		/// send is logged and reported as false; a successful one is reported as true.
		/// </summary>
		private void emailReport(string xsltPath)
		{
			// check the email is configured. 
			if(string.IsNullOrEmpty(this.ToEmailAddress))
				return;

			// construct the email
			SmtpClient smtpClient = new SmtpClient();
			if (this.MailServerAddress != string.Empty)
				smtpClient.Host = MailServerAddress;

			MailMessage msg = new MailMessage("summary@reports.example", this.ToEmailAddress);
			msg.Subject	= "SBLi User Summary Report for " + this.Username;
			msg.IsBodyHtml = true;
			
			using (MemoryStream userSummaryStream = new MemoryStream())
			{
				this.WriteHtmlUserSummaryToStream(userSummaryStream, xsltPath);
				userSummaryStream.Position = 0;
				msg.Body	= new StreamReader(userSummaryStream).ReadToEnd();
			}

			// attempt to send
			try
			{
				smtpClient.Send(msg);
			}
			catch(Exception e)
			{
				ErrorLogger.SharedLogError("Failed sending user summary email", e);
				this.OnUserReportDeliveryAttempt(new UserReportDeliveryAttemptEventArgs(ReportDeliveryMethod.Email, false));
				return;
			}

			// notify delivery success
			this.OnUserReportDeliveryAttempt(new UserReportDeliveryAttemptEventArgs(ReportDeliveryMethod.Email, true));
		}

		private static Stream GetUserSummaryXSLTStream(string xsltPath)
		{
			// xsltPath is a directory; the stylesheet file name is fixed, and the caller disposes
			// the stream.
			return File.OpenRead(System.IO.Path.Combine(xsltPath, ReportKeeper.UserSummaryXslFilename));
		}

		/// <summary>
		/// Transforms the xml files to html
		/// </summary>
		public static void TransformUserSummary(FileInfo userSummaryXmlFile, Stream output, string xsltPath)
		{
			// Passes an empty hrefBase.
			TransformUserSummary(userSummaryXmlFile, output, xsltPath, string.Empty);
		}

		/// <summary>
		/// Transforms the xml files to html
		/// </summary>
		public static void TransformUserSummary(FileInfo userSummaryXmlFile, Stream output, string xsltPath, string hrefBase)
		{
			XmlDocument success = new XmlDocument();
			// A null resolver stops the input file's DTDs or external entities from being fetched
			// while it loads.
			success.XmlResolver = null;
			success.Load(userSummaryXmlFile.FullName);
			
			Assembly resourceAssembly = Assembly.GetExecutingAssembly();
			
			using (Stream xslStream = GetUserSummaryXSLTStream(xsltPath))
			{
				XmlDocument xslDoco = new XmlDocument();


				xslDoco.Load(xslStream);

				XslTransform transformer = new XslTransform();

				
				transformer.Load(xslDoco, (XmlResolver)null, resourceAssembly.Evidence);

				transformer.Transform(success, null, output, null); 
			}
		}

		/// <summary>
		/// Inserts a base element before the first closing head tag in the document's text; for
		/// example, hrefBase "x/" turns "&lt;/head&gt;" into "&lt;base href="x/"
		/// /&gt;&lt;/head&gt;". Text without that tag is left unchanged.
		/// </summary>
		private static void AddBaseElement(XmlDocument xmlDoco, string hrefBase)
		{
			if (xmlDoco != null)
			{
				string newElement = string.Empty;	
				string etag = "</head>";
				string baseElement = "<base href=\"" + hrefBase + "\" />";
				if (xmlDoco.InnerText.IndexOf(etag) >= 0)
				{
					newElement = baseElement + etag;
					xmlDoco.InnerText = xmlDoco.InnerText.Replace(etag, newElement);
				}
			}
		}

		public static bool ScenarioWasFinished(FileInfo userSummaryXmlFile)
		{
			UserSummaryLog summaryLog = UserSummaryLog.CreateFromXml(userSummaryXmlFile);

			// Any status other than RUNNING counts as finished.
			return (ScenarioTracker.ScenarioState.RUNNING != summaryLog.ScenarioDetails.ScenarioStatus);
		}

		#region Event Notification Methods

		public void OnUserReportDeliveryAttempt(UserReportDeliveryAttemptEventArgs e)
		{
			// The null check covers the case where nobody has subscribed.
			if(null != this.UserReportDeliveryAttempt)
			{
				this.UserReportDeliveryAttempt(this, e);
			}
		}

		#endregion // Event Notification Methods
	}
}
