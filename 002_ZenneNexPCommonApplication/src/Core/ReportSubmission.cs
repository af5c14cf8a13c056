/*
 * A user's filled-in copy of a Report, built by wrapping each ReportItem in a CompletedReportItem
 * and recording the report's name and unique id. CanBeScored and Score are worked out afresh on
 * every read from the completed items. GetUserFeedbackHtml assembles an HTML feedback page from
 * each item's UserFeedbackHtml, styled with the scenario stylesheet or an embedded fallback, and
 * as a side effect sets TotalScore. Collections are exposed as public array properties whose
 * getters return a new array and whose setters copy into a new list.
 */
using System;
using System.Collections;
using System.Media;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using ZenneNexPCommon.Application.Utils;
using ZenneNexPCommon.Application.Core;
using ZenneNexPCommon.Application.Core.Io;

namespace ZenneNexPCommon.Application.Core
{
    /// <summary>
    /// Summary description for ReportSubmission.
    /// </summary>
    public class ReportSubmission
    {
        private string _reportName;
        private string _reportUID;

        public bool CanBeScored
        {
            get
            {
                bool _scoreable = false;
                // True as soon as one item is Multichoice or Checkedchoice; an empty submission
                // gives false.
                foreach (CompletedReportItem item in completedReportItems)
                {
                    if (item.Type == QuestionType.Multichoice || item.Type == QuestionType.Checkedchoice)
                    {
                        _scoreable = true;
                        break;
                    }
                }

                return _scoreable;
            }
        }

        public string ReportName
        {
            get { return _reportName; }
            set { _reportName = value; }
        }

        public string ReportUID
        {
            get { return _reportUID; }
            set { _reportUID = value; }
        }

        public int Score
        {
            get
            {
                int total_Score = 0;
                foreach (CompletedReportItem item in completedReportItems)
                {
                    // Only items of those two types that have Scored set count, and only their
                    // checked options add to the sum; e.g. checked options worth 2 and 3 plus an
                    // unchecked one worth 4 give 5.
                    if ((item.Type == QuestionType.Multichoice || item.Type == QuestionType.Checkedchoice) && item.Scored)
                    {
                        foreach (CompletedMultichoiceOption opt in item.CompletedMultiChoices)
                        {
                            if (opt.Checked)
                            {
                                total_Score += opt.Score;
                            }
                        }
                    }
                }

                return total_Score;
            }
            set { }

        }

        /// <summary>
        /// A stored value, apart from Score, filled from each item's Score by GetUserFeedbackHtml.
        /// </summary>
        private int _totalScore;
        public int TotalScore
        {
            get { return _totalScore; }
            set { _totalScore = value; }
        }


        public string GetUserFeedbackHtml(FileInfo scenarioCss)
        {
            string styleContent = "";
            /* Try using the scenario CSS
             */
            try
            {
                // Any failure here, such as a missing file or a null FileInfo, drops through to
                // the embedded stylesheet.
                using (StreamReader getCSS = new StreamReader(scenarioCss.OpenRead()))
                {
                    styleContent = getCSS.ReadToEnd();
                }

            }
            catch (Exception)
            {
                try
                {
                    // If the resource name is not found GetManifestResourceStream returns null,
                    // the StreamReader constructor throws, and the catch below handles it.
                    using (
                        Stream cssResource =
                            GetType().Assembly.GetManifestResourceStream(
                                @"ZenneNexPCommon.Application.EmbeddedResources.Media.scenario.css"))
                    using (StreamReader cssStreamReader = new StreamReader(cssResource))
                        styleContent = cssStreamReader.ReadToEnd();
                }
                catch (Exception cssEx)
                {
                    // Logged and not rethrown, so the page is still built with an empty style
                    // block.
                    ErrorLogger.SharedLogError("Reading stylesheet for user feedback html failed.", cssEx);
                }
            }

            string _html = "<html>" +
                "	<head>       <META http-equiv=Content-Type content='text/html; charset=utf-8'>   " +
                "		<style type='text/css'>" + styleContent + "</style>" +
                "	</head>" +
                "	<body class='ContentBody'>" +
                "		Submission Accepted. The following feedback is provided." +
                "<br>";
            TotalScore = 0;
            foreach (CompletedReportItem repItm in completedReportItems)
            {
                // Feedback appears in the order the items were added, each followed by a line
                // break.
                _html += repItm.UserFeedbackHtml + "<br>";
                // TotalScore is rebuilt from zero on each call, so calling this method twice on one
                // submission gives the same total.
                if (repItm.ShowScores) TotalScore += repItm.Score;
            }
            // The score line is added only for a positive total, so a total of 0 leaves it out.
            if (TotalScore > 0)
            {
                _html += "<p>---------------------------------</p><p>Your score for all items : " + TotalScore + "</p>";
            }
            _html += "	</body></html>";

            return _html;
        }


        public CompletedReportItem[] CompletedReportItems
        {
            // Returns a new array, so changing its elements' order or length does not alter the
            // submission.
            get { return (CompletedReportItem[])completedReportItems.ToArray(typeof(CompletedReportItem)); }
            set { completedReportItems = new ArrayList(value); }
        }

        private ArrayList completedReportItems = new ArrayList();
        public ReportSubmission()
        {
        }
        /// <summary>
        /// Report items are copied in the report's order, so feedback and scoring follow that
        /// order.
        /// </summary>
        public ReportSubmission(Report r)
        {
            ReportName = r.Name;
            ReportUID = r.UniqueID;
            foreach (ReportItem loopItem in r.ReportItems)
            {
                completedReportItems.Add(new CompletedReportItem(loopItem));
            }

        }
        public void AddCompletedReportItem(CompletedReportItem repItm)
        {
            completedReportItems.Add(repItm);
        }
		/// <summary>
		/// Case-insensitive, with no trimming, returning the first match or null when none matches.
		/// </summary>
		public CompletedReportItem GetReportItemByName(string name)
		{
			foreach(CompletedReportItem reportItm in completedReportItems)
			{
				if(string.Compare(reportItm.Name,name,true) == 0)
				{
					return reportItm;
				}
			}
			return null;
		}


    }
}
