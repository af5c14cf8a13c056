using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Core;


namespace ZenneNexPCommon.Application.Utils
{
	/// <summary>
	/// Retrieves the appropriate Scenario Debriefing Html for the current context. 
	/// </summary>
	/// <remarks>
	/// The scenario debrief will be user created and must adhere to a specific html format. The user will 
	/// indicate where dynamic excerpts of custom debriefing html will be placed and this class will 
	/// construct the custom debriefing that is appropriate for the current ApplicationManager context. 
	/// </remarks>
	public class DebriefManager
	{
		public const string DebriefFilename				= "debrief.html";

		private ScenarioTracker scenarioTracker;
		
		private FileInfo _debriefHtmlFile;
		private ArrayList feedbackDone = new ArrayList();
		private ArrayList feedbackUndone = new ArrayList();

		#region Property logic

		public FileInfo DebriefHtmlFile
		{
			get { return _debriefHtmlFile; }
			set { _debriefHtmlFile = value; }
		}

		/// <summary>
		/// Builds the feedback as table rows, with the done entries before the undone ones. Empty
		/// strings are skipped. The text is inserted as raw HTML, without escaping.
		/// </summary>
		public string TailoredFeedbackHtml
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				sb.Append("<table><thead></thead><tbody>");
				string tmpFb;
				foreach ( Object feedbackObj in this.feedbackDone)
				{
					tmpFb = (string)feedbackObj;
					if (string.Empty != tmpFb)
					{
						// A null entry passes the empty check and produces an empty cell.
						sb.AppendFormat("<tr><td>{0}</td></tr>" + System.Environment.NewLine, tmpFb );
					}

				}
				foreach ( Object feedbackObj in this.feedbackUndone)
				{
					tmpFb = (string)feedbackObj;
					if (string.Empty != tmpFb)
					{
						sb.AppendFormat("<tr><td>{0}</td></tr>" + System.Environment.NewLine, tmpFb );
					}
				}

				sb.Append("</tbody></table>");
				return sb.ToString();
			}
			
		}
		#endregion

		#region Constructor - ScenarioTracker hookup
		public DebriefManager(ScenarioTracker scenTracker)
		{
			if (null == scenTracker)
			{
				throw new ArgumentNullException("scenTracker");
			}

			this.scenarioTracker = scenTracker;
			scenarioTracker.ScenarioEnded += new EventHandler(scenarioTracker_ScenarioEnded);
		}
		#endregion

		#region Debriefing methods

		/// <summary>
		/// Returns an empty string when no file is set, when the file does not exist, or when it
		/// cannot be read.
		/// </summary>
		public string GetDebriefHtml()
		{
			// Exists is cached by FileInfo, so a file created after the FileInfo was first checked
			// may not be seen.
			if ( (this._debriefHtmlFile == null) || (false == this._debriefHtmlFile.Exists))
			{ 
				return string.Empty;
			}
			else
			{	
				try
				{
					using (StreamReader sr = new StreamReader(_debriefHtmlFile.FullName))
					{
						return sr.ReadToEnd();
					}
				}
				catch(Exception e)
				{
					ErrorLogger.SharedLogError("Exception accessing debrief html file.", e);
				}
				return "";

			}
		}

		public string GetCustomisedDebriefHtml()
		{
			string debriefHtml = GetDebriefHtml();
	
			// Inserts the feedback before every closing body tag, matched without regard to case.
			// If there is no such tag, the debrief is returned unchanged.
			Regex re = new Regex(@"</body>", RegexOptions.IgnoreCase);
			return re.Replace(debriefHtml, TailoredFeedbackHtml + "</body>");
		}

		/// <summary>
		/// The lists are replaced rather than cleared, so any previous run's feedback is discarded.
		/// They hold one entry for each action, item and location.
		/// </summary>
		private void populateFeedbackLists()
		{
			this.feedbackDone = new ArrayList();
			this.feedbackUndone = new ArrayList();

			ArrayList actions = scenarioTracker.GetAllActions();
			FeedbackScenDataObj scenDataObject;
			ArrayList tmpList;

			// Actions
			foreach (object actionObj in actions )
			{
				// Each action must be a FeedbackScenDataObj, otherwise the cast throws.
				scenDataObject = (FeedbackScenDataObj) actionObj;
				if (scenarioTracker.PerformedActions.ContainsValue(scenDataObject))
				{
					// Action has been performed 
					feedbackDone.Add(scenDataObject.FeedbackIfDone);
				}
				else
				{
					// Action remains undone
					feedbackUndone.Add(scenDataObject.FeedbackIfNotDone);
				}
				
			}

			// Items
			tmpList = scenarioTracker.GetAllItems();
			foreach ( object itemObj in tmpList)
			{
				scenDataObject = (FeedbackScenDataObj) itemObj;
				if (scenarioTracker.ExaminedItems.ContainsValue(scenDataObject))
				{
					// Item has been examined
					feedbackDone.Add(scenDataObject.FeedbackIfDone);
				}
				else
				{
					// Item hasn't been examined
					feedbackUndone.Add(scenDataObject.FeedbackIfNotDone);
				}
			}

			// Locations
			tmpList = scenarioTracker.GetAllLocations();
			foreach ( Location loc in tmpList )
			{
				// A location counts as visited when it has any non-null entry keyed by its
				// UniqueID.
				if (scenarioTracker.VisitedLocations[loc.UniqueID] != null)
				{
					// Location has been visited
					this.feedbackDone.Add( loc.FeedbackIfDone );
				}
				else
				{
					this.feedbackUndone.Add( loc.FeedbackIfNotDone );
				}
			}
		
		}
		#endregion

		/// <summary>
		/// Feedback is captured only when the scenario ends. Before that, TailoredFeedbackHtml
		/// holds an empty table.
		/// </summary>
		private void scenarioTracker_ScenarioEnded(object sender, EventArgs e)
		{
			populateFeedbackLists();
		}
	}
}
