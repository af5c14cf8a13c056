using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using ZenneNexPCommon.Application.Utils;

namespace ZenneNexPCommon.Application.Core
{
	/// <summary>
	/// The question kinds a report item's Type holds (the QuestionType values).
	/// </summary>
	public static class ReportItemType
	{
		public const int Singleline = 0;
		public const int Multiline = 1;
		public const int Multichoice = 2;
		public const int Checked = 3;
		public const int FillInTheBlank = 4;
	}

	/// <summary>
	/// One question of a report. Its Type is a QuestionType value held as an int.
	/// </summary>
	public class ReportItem : ScenarioDataObject, INamed
	{
		/// <summary>
		/// The kind whose choices can accumulate over submissions (check boxes).
		/// </summary>
		public static class ReportItemType
		{
			public const int MultipleChoice = 3;
		}

		#region Constants

		public const string XMLTag_Name = "reportitem";

		public const string AttribKey_Name = "name";
		public const string AttribKey_Question = "question";
		public const string AttribKey_Type = "type";
		public const string AttribKey_FeedbackHeading = "feedbackHeading";
		public const string AttribKey_SampleSolution = "sampleSolution";
		public const string AttribKey_UserResponseHeading = "userResponseHeading";
		public const string AttribKey_PossibleOptionsHeading = "possibleOptionsHeading";
		public const string AttribKey_ResponseWidth = "responseWidth";
		public const string AttribKey_ResponseHeight = "responseHeight";
		public const string AttribKey_AccumulateChoices = "accumulateChoices";
		public const string AttribKey_ShowScores = "showScores";
		public const string AttribKey_Scored = "scored";
		public const string AttribKey_Score = "score";
		public const string AttribKey_FillInTheBlank = "fillInTheBlank";

		public const string HtmlIdPrefix = "ReportItm_";

		public static string[] AttribKeys =
		{
			AttribKey_UniqueID,
			AttribKey_Name,
			AttribKey_Question,
			AttribKey_Type,
			AttribKey_FeedbackHeading,
			AttribKey_SampleSolution,
			AttribKey_UserResponseHeading,
			AttribKey_PossibleOptionsHeading,
			AttribKey_ResponseWidth,
			AttribKey_ResponseHeight,
			AttribKey_AccumulateChoices,
			AttribKey_ShowScores,
			AttribKey_Scored,
			AttribKey_Score,
			AttribKey_FillInTheBlank
		};

		#endregion

		private ArrayList multiOptions = new ArrayList();

		#region Construction

		public ReportItem()
		{
			this.Attributes[AttribKey_Name] = "New Report Item";
			this.Attributes[AttribKey_Type] = Core.ReportItemType.Singleline.ToString();
		}

		public ReportItem(Hashtable attribs) : base(attribs)
		{
		}

		#endregion

		#region Attribute accessors

		private string getString(string key)
		{
			return null == Attributes[key] ? "" : Attributes[key].ToString();
		}

		private bool getBool(string key)
		{
			return null != Attributes[key] && bool.Parse(Attributes[key].ToString());
		}

		public string Name
		{
			get { return getString(AttribKey_Name); }
			set { Attributes[AttribKey_Name] = value; }
		}

		public string ShortenedName
		{
			get { return StringUtils.ShortenString(Name, 30); }
		}

		public string Question
		{
			get { return getString(AttribKey_Question); }
			set { Attributes[AttribKey_Question] = value; }
		}

		/// <summary>
		/// A QuestionType value (see the ReportItemType constants).
		/// </summary>
		public int Type
		{
			get { return StringUtils.ToInt(Attributes[AttribKey_Type], 0); }
			set { Attributes[AttribKey_Type] = value.ToString(); }
		}

		public string FeedbackHeading
		{
			get { return getString(AttribKey_FeedbackHeading); }
			set { Attributes[AttribKey_FeedbackHeading] = value; }
		}

		public string SampleSolution
		{
			get { return getString(AttribKey_SampleSolution); }
			set { Attributes[AttribKey_SampleSolution] = value; }
		}

		public string UserResponseHeading
		{
			get { return getString(AttribKey_UserResponseHeading); }
			set { Attributes[AttribKey_UserResponseHeading] = value; }
		}

		public string PossibleOptionsHeading
		{
			get { return getString(AttribKey_PossibleOptionsHeading); }
			set { Attributes[AttribKey_PossibleOptionsHeading] = value; }
		}

		public string ResponseWidth
		{
			get { return getString(AttribKey_ResponseWidth); }
			set { Attributes[AttribKey_ResponseWidth] = value; }
		}

		public string ResponseHeight
		{
			get { return getString(AttribKey_ResponseHeight); }
			set { Attributes[AttribKey_ResponseHeight] = value; }
		}

		public bool AccumulateChoices
		{
			get { return getBool(AttribKey_AccumulateChoices); }
			set { Attributes[AttribKey_AccumulateChoices] = value.ToString(); }
		}

		public bool ShowScores
		{
			get { return getBool(AttribKey_ShowScores); }
			set { Attributes[AttribKey_ShowScores] = value.ToString(); }
		}

		public bool Scored
		{
			get { return getBool(AttribKey_Scored); }
			set { Attributes[AttribKey_Scored] = value.ToString(); }
		}

		/// <summary>
		/// The points for each correctly filled blank.
		/// </summary>
		public int Score
		{
			get { return StringUtils.ToInt(Attributes[AttribKey_Score], 0); }
			set { Attributes[AttribKey_Score] = value.ToString(); }
		}

		/// <summary>
		/// The fill-in-the-blank text, each answer marked as ~answer~.
		/// </summary>
		public string FillInTheBlankString
		{
			get { return getString(AttribKey_FillInTheBlank); }
			set { Attributes[AttribKey_FillInTheBlank] = value; }
		}

		/// <summary>
		/// The ~answer~ parts of FillInTheBlankString, in order.
		/// </summary>
		public List<string> FillInTheBlankAnswer
		{
			get
			{
				List<string> answers = new List<string>();
				string[] parts = FillInTheBlankString.Split('~');
				for (int i = 1; i < parts.Length - 1; i += 2)
					answers.Add(parts[i]);
				return answers;
			}
		}

		/// <summary>
		/// A new empty list for the player's answers.
		/// </summary>
		public List<string> UserAnswersList
		{
			get { return new List<string>(); }
		}

		#endregion

		#region Options

		public void AddUserMultiResponse(ReportItemMultiOption option)
		{
			multiOptions.Add(option);
		}

		public ReportItemMultiOption[] GetUserMultiResponses()
		{
			return (ReportItemMultiOption[])multiOptions.ToArray(typeof(ReportItemMultiOption));
		}

		/// <summary>
		/// Matches as CompletedReportItem.GetMultiOption does.
		/// </summary>
		public ReportItemMultiOption GetMultiOption(string name)
		{
			string idName = StringUtils.ConvertStringToSingleSpacing(HTMLUtils.ConvertHtmlCodesToSpecialChars(name)).Trim();
			foreach (ReportItemMultiOption opt in multiOptions)
			{
				string optionName = StringUtils.ConvertStringToSingleSpacing(HTMLUtils.ConvertHtmlCodesToSpecialChars(opt.Name)).Trim();
				if (String.Compare(optionName, idName, StringComparison.CurrentCultureIgnoreCase) == 0)
				{
					return opt;
				}
			}
			return null;
		}

		/// <summary>
		/// Copies every attribute but the id, and copies the options.
		/// </summary>
		public void CopyAttributes(ReportItem source)
		{
			foreach (DictionaryEntry entry in source.Attributes)
			{
				if (AttribKey_UniqueID != (string)entry.Key)
					this.Attributes[entry.Key] = entry.Value;
			}
			multiOptions = new ArrayList();
			foreach (ReportItemMultiOption opt in source.multiOptions)
			{
				ReportItemMultiOption copy = new ReportItemMultiOption();
				copy.CopyAttributes(opt);
				multiOptions.Add(copy);
			}
		}

		#endregion

		#region Html

		/// <summary>
		/// The placeholder image that stands for this item in the page editor.
		/// </summary>
		public string BuilderRepresentation
		{
			get
			{
				return "<img id=\"" + HtmlIdPrefix + HttpUtility.HtmlEncode(Name) + "\" alt=\"" + HttpUtility.HtmlEncode(Name)
					+ "\" src=\"../Media/InfoDefault.gif\" />";
			}
		}

		/// <summary>
		/// The question and the form controls the player answers with; ContentViewerNew reads the controls back by their ids.
		/// </summary>
		public string PlayerRepresentation
		{
			get
			{
				string id = HtmlIdPrefix + HttpUtility.HtmlEncode(Name);
				StringBuilder html = new StringBuilder();
				string size = (ResponseWidth != "" ? " style=\"width:" + ResponseWidth + ";" + (ResponseHeight != "" ? "height:" + ResponseHeight + ";" : "") + "\"" : "");

				// One element with the item's id holds all of it, so the page editor swaps it whole for BuilderRepresentation.
				html.Append("<span id=\"" + id + "\">");
				if (Core.ReportItemType.FillInTheBlank != Type)
					html.Append("<span class=\"" + CssManager.ReportItemQuestion + "\">" + Question + "</span><br />");

				switch (Type)
				{
					case Core.ReportItemType.Singleline:
						html.Append("<input type=\"text\" class=\"" + CssManager.SingleLineTxBx + "\" id=\"" + id + "\" name=\"" + id + "\"" + size + " />");
						break;
					case Core.ReportItemType.Multiline:
						html.Append("<textarea class=\"" + CssManager.MultiLineTxBx + "\" id=\"" + id + "\" name=\"" + id + "\"" + size + "></textarea>");
						break;
					case Core.ReportItemType.Multichoice:
					case Core.ReportItemType.Checked:
						foreach (ReportItemMultiOption option in multiOptions)
						{
							string value = HTMLUtils.ConvertSpecialCharsToHtmlCodes(option.Name);
							if (Core.ReportItemType.Multichoice == Type)
								html.Append("<input type=\"radio\" id=\"" + id + "\" name=\"" + id + "\" value=\"" + value + "\" />");
							else
								html.Append("<input type=\"checkbox\" id=\"" + id + "\" name=\"" + id + "_" + value + "\" value=\"" + value + "\" />");
							html.Append(option.Name + "<br />");
						}
						break;
					case Core.ReportItemType.FillInTheBlank:
						// one text box in place of each ~answer~
						html.Append("<span class=\"" + CssManager.ReportItemFillInTheBlankQuestion + "\">");
						string[] parts = FillInTheBlankString.Split('~');
						for (int i = 0; i < parts.Length; i++)
						{
							if (i % 2 == 0 || i == parts.Length - 1)
								html.Append(parts[i]);
							else
								html.Append("<input type=\"text\" class=\"" + CssManager.SingleLineTxBx + "\" id=\"" + id + "\" name=\"" + id + "\"" + size + " />");
						}
						html.Append("</span>");
						break;
				}
				return html.Append("</span>").ToString();
			}
		}

		#endregion

		#region SVM methods

		public override void Assimilate(ScenarioDataObject obj)
		{
			if (obj is ReportItemMultiOption)
				multiOptions.Add(obj);
			else
				base.Assimilate(obj);
		}

		public override ArrayList Diseminate()
		{
			ArrayList list = base.Diseminate();
			list.AddRange(multiOptions);
			return list;
		}

		#endregion

		public override string ToString()
		{
			return Name;
		}
	}
}
