/*
 * Evaluates and describes one prerequisite whose settings are kept as string-valued entries in the
 * inherited Attributes table, holding the integer codes of the enums below. AssessPrereq reads the
 * target type, target ID and condition, picks the matching history list and current object from
 * the ScenarioTracker, and returns whether the condition holds. It also passes out the row's
 * joining operator and a show flag, so a caller can combine several prereqs. ConstructPrereqString
 * reads the same attributes and renders the row as readable text, including its parenthesis and
 * operator markers.
 */
using System;
using System.Collections;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Utils;

namespace ZenneNexPCommon.Application.Core
{
	/// <summary>
	/// represents a pre-requisite, the conditions that have to be met before something
	/// can be accessed / performed / etc, it denotes an object (eg an Item), the data about the object
	/// (eg, the item HAS been examined / collected) and the condition that is required (eg the item HAS to have been collected.)
	/// </summary>
    public class Prereq : ScenarioDataObject
    {
        public const string XMLTag_Name = "prereq";

        #region AttribKeys

        /// <summary>
        /// These strings are the keys looked up in Attributes. The AttribKey_DependsOnOperator and
        /// parenthesis keys hold the integer codes of DependsOnOperator and DependsOnParenthesis.
        /// </summary>
        public const string AttribKey_DependsOnId = "dependantid";
		public const string AttribKey_Condition = "condition";
		public const string AttribKey_DependOnType = "dependsontype";
		public const string AttribKey_Restrictor = "restrictor";
		public const string AttribKey_DependOnAvailability

 = "dependavailability";
		public const string AttribKey_DependsOnOperator = "dependonOperator";
		public const string AttribKey_DependsOnFirstPranthesis = "DependsOnFirstPranthesis";
		public const string AttribKey_DependsOnLastPranthesis = "DependsOnLastPranthesis";
	
		#endregion AttribKeys


		#region Prereq Condition Enums



		/// <summary>
		/// Both name sets map onto the same seven values 0 to 6. The switches below therefore treat
		/// MustHaveBeenCollected and MustHaveBeenVisited, and likewise their negations, as separate
		/// labels in one shared case.
		/// </summary>
		public enum Condition { MustHaveBeenVisited = 0, MustNotHaveBeenVisited = 1, MustHaveBeenCollected = 2, MustNotHaveBeenCollected = 3, MustScoreAbove = 4, MustNotScoreAbove = 5, MustBeCurrent=6,
			HasBeen = 0, HasNotBeen = 1, HasBeenCollected = 2, HasNotBeenCollected = 3, HasBeenSubmittedAndScoredAbove = 4, HasNotBeenSubmittedAndScoredAbove = 5, IsCurrentlyBeing = 6 };
		public enum DependsOnCondition { IsViewed = 0, NotIsViewed = 1, Collected = 2, NotCollected = 3, ScoredAbove = 4, ScoreBelow = 5, IsCurrentlyExaming = 6 };
		/// <summary>
		/// AssessPrereq falls back to Nothing (2) as the Operator when the attribute is absent.
		/// </summary>
		public enum DependsOnOperator { AND = 0, OR = 1, Nothing = 2, And = 0, Or = 1 };
		public enum DependsOnParenthesis { OpenParenthesis = 0, CloseParenthesis = 1, NoParenthesis = 2, Open = 0, Close = 1, Nothing = 2 };
		// The column order of MultiPreReqBuilder's type list: Map (2) and Location (3) are swapped against DependsOnType.
		public enum DependsOnableType { Action = 0, Item = 1, Map = 2, Location = 3, Report = 4 };
		public enum DependsOnAvailability { Available = 0, NotAvailable = 1 };
		/// <summary>
		/// These are the codes stored under AttribKey_DependOnType and switched on in both public
		/// methods.
		/// </summary>
		public enum DependsOnType { Action=0, Item=1, Location=2, LocationMap=3, Report=4 };
		public enum ItemCondition { MustHaveBeenCollected = 0, MustNotHaveBeenCollected = 1 };
		
		#endregion Prereq Condition Enums

		private string displayString = "";

		#region AttribKeyArray

		/// <summary>
		/// Lists "id" and the eight prereq keys, nine entries in all, in an order different from
		/// their declarations.
		/// </summary>
		public static string[] AttribKeys = new string[]
		{
			"id",
			AttribKey_DependsOnId,
			AttribKey_Condition,
            AttribKey_Restrictor,
            AttribKey_DependOnType,
			AttribKey_DependOnAvailability,
			AttribKey_DependsOnOperator,
			AttribKey_DependsOnFirstPranthesis,
			AttribKey_DependsOnLastPranthesis
		};

		#endregion AttribKeyArray

		#region constructors

        public Prereq()

        {
        }

        public Prereq(Hashtable attribs) : base(attribs)
		{
		}

		#endregion constructors

		#region Empty prereq object

        /// <summary>
        /// Built with the parameterless constructor, so it carries whatever attributes the base
        /// class gives by default.
        /// </summary>
        public static Prereq Empty = new Prereq();

		#endregion Empty prereq object

		#region public properties

		public string DisplayString
		{
			get { return displayString; }
			set { displayString = value; }
		}
		
        /// <summary>
        /// if this is a report prereq - this is the min score it needs to get above
        /// </summary>
        public int ScoreRestrictor
        {
            get
            {
				int retVal = 0;
				try
				{
					// A missing or non-numeric restrictor lands in the catch, is logged and yields
					// 0; for example, "abc" reads as 0, so MustScoreAbove then needs any score
					// above 0.
					retVal = int.Parse(this.Attributes[AttribKey_Restrictor].ToString());
				}
				catch (Exception e)
				{
					ErrorLogger.SharedLogError("Error getting Score Restrictor: ", e);
				}
				return retVal;
            }
            set
            {
				this.Attributes[AttribKey_Restrictor] = value.ToString();
            }
        }



		#endregion public properties

		#region public methods

		/// <summary>
		/// The DependOnType, DependsOnId and Condition attributes must be present and, where
		/// parsed, numeric, because they are read without null checks. isShow is true when the
		/// availability attribute is absent or equals 0 (Available), and false for any other
		/// number.
		/// </summary>
		public bool AssessPrereq(ScenarioTracker scenTracker, out int Operator, out bool isShow)
		{
			isShow = true;

			if (Attributes[AttribKey_DependOnAvailability] != null)
				isShow = int.Parse(Attributes[AttribKey_DependOnAvailability].ToString()) == 0 ? true : false;
			
            Operator = Attributes[AttribKey_DependsOnOperator] != null ? int.Parse(Attributes[AttribKey_DependsOnOperator].ToString()) : 2;
			
			int dependOnID = int.Parse(this.Attributes[AttribKey_DependOnType].ToString());
			string triggerID = this.Attributes[AttribKey_DependsOnId].ToString();
			int tempCondition = int.Parse(this.Attributes[AttribKey_Condition].ToString());

			ArrayList prereqName = null;
			ScenarioDataObject dataObj = null;
			switch (dependOnID)
			{
				case (int)DependsOnType.Action:
					prereqName = new ArrayList(scenTracker.PerformedActions.Keys);
					dataObj = scenTracker.CurrentAction;
					break;
				// Conditions 2 and 3 check the collected list, and every other condition checks
				// the examined list. So an Item prereq with MustHaveBeenVisited (0) tests whether
				// the item was examined.
				case (int)DependsOnType.Item:
					if (tempCondition == (int)Prereq.Condition.MustHaveBeenCollected || tempCondition == (int)Prereq.Condition.MustNotHaveBeenCollected)
						prereqName = new ArrayList(scenTracker.CollectedItems.Keys);
					else
						prereqName = new ArrayList(scenTracker.ExaminedItems.Keys);
					
					dataObj = scenTracker.CurrentItem;
					break;
				case (int)DependsOnType.Location:
					prereqName = new ArrayList(scenTracker.VisitedLocations.Keys);
					dataObj = scenTracker.CurrentLocation;
					break;
				case (int)DependsOnType.LocationMap:
					prereqName = new ArrayList(scenTracker.ViewedLocationMaps.Keys);
					dataObj = scenTracker.CurrentLocationMap;
					break;
				case (int)DependsOnType.Report:
					// For reports there is no current object, so dataObj stays null and
					// MustBeCurrent is false for a report prereq.
					prereqName = new ArrayList();

					foreach (ReportSubmission sub in scenTracker.SubmittedReports)
					{
						prereqName.Add(sub.ReportUID);
					}
					break;
			}
			bool OneTrue = false;
			// Any condition case that does not assign OneTrue leaves it false, so an unknown
			// condition also gives false after logging.
			switch (tempCondition)
			{
                case (int)Prereq.Condition.MustBeCurrent:
                    {
                        OneTrue = (dataObj != null && triggerID == dataObj.UniqueID);
                        break;
                    }
				case (int)Prereq.Condition.MustHaveBeenCollected:
				case (int)Prereq.Condition.MustHaveBeenVisited:
					{
						OneTrue = prereqName.Contains(triggerID);
						
						break;
					}
				case (int)Prereq.Condition.MustNotHaveBeenCollected:
				case (int)Prereq.Condition.MustNotHaveBeenVisited:
					{
                        OneTrue = !prereqName.Contains(triggerID);
						break;
					}
				// A report that was never submitted fails here. Example: restrictor 50 and best
				// score 60 gives true, while a best score of 50 gives false because the test is
				// strictly greater.
				case (int)Prereq.Condition.MustScoreAbove:
					{
						if (prereqName.Contains(triggerID))
						{
							int triggerScore = scenTracker.GetBestScoreForReport(triggerID);
							OneTrue = (triggerScore > this.ScoreRestrictor) ? true : false;
						}
						break;
					}
				// This is the inverse of the case above. An unsubmitted report passes, and a best
				// score equal to the restrictor passes too: 50 with restrictor 50 gives true.
				case (int)Prereq.Condition.MustNotScoreAbove:
					{
						if (prereqName.Contains(triggerID))
						{
							int triggerScore = scenTracker.GetBestScoreForReport(triggerID);
							OneTrue = (triggerScore <= this.ScoreRestrictor) ? true : false;
						}
						else
						{
							OneTrue = true;
						}
						break;
					}
				default:
					{
						ErrorLogger.SharedLogError("Apply Prereqs: Unexpected prereq condition encountered.");
						break;
					}
			}
            return OneTrue;
		}

		/// <summary>
		/// Looks up the display name by a linear scan over all objects of the target type and takes
		/// the first match; if no ID matches, the name stays empty. Example: Item "Key", condition
		/// 2, first parenthesis 0, last parenthesis 2, operator 0, not the last row gives " ( Key
		/// has been collected  AND ".
		/// </summary>
		public string ConstructPrereqString(ScenarioTracker scenTrkr, bool islastrow)
		{
			int dependOnID =  int.Parse(this.Attributes[AttribKey_DependOnType].ToString());
			string triggerID = this.Attributes[AttribKey_DependsOnId].ToString();
			int tempCondition = int.Parse(this.Attributes[AttribKey_Condition].ToString());
			
			string dependObject = string.Empty;
			string PrereqName;
			string actionDescription = string.Empty;

			switch (dependOnID)
			{
				case (int)DependsOnType.Action:
					PrereqName = "Action: ";
					foreach(Action pAction in scenTrkr.GetAllActions())
					{

						if (pAction.UniqueID == triggerID)
						{
							dependObject = pAction.Name;
							break;
						}
					}

					actionDescription = "performed";
					break;
				case (int)DependsOnType.Item:
					PrereqName = "Item: ";
					actionDescription = "examined";

					foreach (Item pItem in scenTrkr.GetAllItems())
					{

						if (pItem.UniqueID == triggerID)
						{
							dependObject = pItem.Name;
							break;
						}
					}

					// Item wording matches the list AssessPrereq checks: "collected" for
					// conditions 2 and 3, "examined" otherwise.
					if (tempCondition == (int)Prereq.Condition.MustHaveBeenCollected || tempCondition == (int)Prereq.Condition.MustNotHaveBeenCollected)
						actionDescription = "collected";

					break;
				case (int)DependsOnType.Location:
					PrereqName = "Location: ";
					actionDescription = "viewed";

					foreach (Location pLoc in scenTrkr.GetAllLocations())
					{

						if (pLoc.UniqueID == triggerID)
						{
							dependObject = pLoc.Name;
							break;
						}
					}
					break;
				case (int)DependsOnType.LocationMap:
					PrereqName = "Location Map: ";
					actionDescription = "visited";

					foreach (LocationMap pLoc in scenTrkr.GetAllLocationMaps())
					{

						if (pLoc.UniqueID == triggerID)
						{
							dependObject = pLoc.Name;
							break;
						}
					}
					break;
				case (int)DependsOnType.Report:
					PrereqName = "Report: ";
					actionDescription = "submitted";

					foreach (Report r in scenTrkr.GetAllReports())
					{

						if (r.UniqueID == triggerID)
						{
							dependObject = r.Name;
							break;
						}
					}

					break;
			}
			string tstActDesc = "";
			switch (tempCondition)
			{
                case (int)Prereq.Condition.MustBeCurrent:
                    tstActDesc = "is currently being ";
                    break;
				case (int)Prereq.Condition.MustHaveBeenCollected:
				case (int)Prereq.Condition.MustHaveBeenVisited:
					tstActDesc = "has been ";
					break;
				case (int)Prereq.Condition.MustNotHaveBeenCollected:
				case (int)Prereq.Condition.MustNotHaveBeenVisited:
					tstActDesc = "hasn't been ";
					break;
				// For score conditions the verb is replaced by the raw restrictor text rather than
				// ScoreRestrictor, so "has been scored above 50" shows exactly what is stored.
				case (int)Prereq.Condition.MustScoreAbove:
					tstActDesc = "has been ";
					actionDescription = "scored above " + this.Attributes[AttribKey_Restrictor].ToString();
					break;
				case (int)Prereq.Condition.MustNotScoreAbove:
					tstActDesc = "hasn't been ";
					actionDescription = "scored above " + this.Attributes[AttribKey_Restrictor].ToString();
					break;
			}

			string operatorused = "";

			// The last row always ends with " - ", whatever operator it stores.
			if(islastrow) //last row then no operator
			{
					operatorused = " - ";
			}
			else
			{
                switch (Application.Utils.StringUtils.ToInt(Attributes[AttribKey_DependsOnOperator]))
				{
					case (int)Prereq.DependsOnOperator.AND:
						operatorused = " AND ";
						break;
					case (int)Prereq.DependsOnOperator.OR:
						operatorused = " OR ";
						break;
					case (int)Prereq.DependsOnOperator.Nothing:
						operatorused = " - ";
						break;
					// Any code outside 0 to 2 renders as " AND ".
					default:
						operatorused = " AND ";
						break;
				}
			}

			string parOne = string.Empty;
            switch (Application.Utils.StringUtils.ToInt(Attributes[AttribKey_DependsOnFirstPranthesis]))
			{
				case (int)Prereq.DependsOnParenthesis.OpenParenthesis:
					parOne = " ( ";
					break;
				case (int)Prereq.DependsOnParenthesis.CloseParenthesis:
					parOne = " ) ";
					break;
				case (int)Prereq.DependsOnParenthesis.NoParenthesis:
					parOne = " ";
					break;
				// Codes outside 0 to 2 add no marker at all, unlike NoParenthesis, which adds a
				// single space.
				default:
					parOne = "";
					break;
			}
			string parTwo = string.Empty;
            switch (Application.Utils.StringUtils.ToInt(Attributes[AttribKey_DependsOnLastPranthesis]))
			{
				case (int)Prereq.DependsOnParenthesis.OpenParenthesis:
					parTwo = " ( ";
					break;
				case (int)Prereq.DependsOnParenthesis.CloseParenthesis:
					parTwo = " ) ";
					break;
				case (int)Prereq.DependsOnParenthesis.NoParenthesis:
					parTwo = " ";
					break;
				default:
					parTwo = "";
					break;
			}

			return parOne + dependObject + " " + tstActDesc + actionDescription + parTwo + operatorused;
		}

		#endregion public methods

	} // class prereq
}
