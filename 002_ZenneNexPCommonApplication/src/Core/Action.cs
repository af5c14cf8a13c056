/*
 * Holds one player action as text values in the inherited Attributes table. Typed properties parse
 * those values on read, write them back as text on set, and then raise a change event. The report
 * and the prerequisites are child objects: Assimilate takes them in while loading, and Diseminate
 * hands them back out after the base object's own children. The content page is made lazily,
 * because the first read of any content-page property creates an HTML page named from the unique
 * ID. Whether the action is offered is decided by passing the prerequisite list to
 * Location.AssessPrereqs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZenneNexPCommon.Application.Utils;
using ZenneNexPCommon.Application.Context;


namespace ZenneNexPCommon.Application.Core
{
	/// <summary>
	/// Something the player can do at a location or with an item. Doing it costs money and scenario
	/// time, and a final task ends the scenario.
	/// </summary>
	public class Action : FeedbackScenDataObj, IContentProvider, IReportContainer, IPrereqContainer, INamed
	{
		#region Constants

		public const string XMLTag_Name = "action";

		/// <summary>
		/// Keys into the inherited Attributes table, where every value is stored as text; the typed
		/// properties below convert on each read and write.
		/// </summary>
		public const string AttribKey_Name = "name";
		public const string AttribKey_ContentPage = "contentpage";
		public const string AttribKey_Cost = "cost";
		public const string AttribKey_Time = "time";
		public const string AttribKey_FinalTask = "finaltask";

		/// <summary>
		/// Name given only to the shared Empty instance.
		/// </summary>
		private const string EMPTY_ACTN_NAME = "The Empty Action";

		/// <summary>
		/// Every attribute key an action carries: its own keys plus the unique ID and the two
		/// feedback texts of the base object.
		/// </summary>
		public static string[] AttribKeys =
		{
			AttribKey_UniqueID,
			AttribKey_Name,
			AttribKey_ContentPage,
			AttribKey_Cost,
			AttribKey_Time,
			AttribKey_FinalTask,
			AttribKey_FeedbackIfDone,
			AttribKey_FeedbackIfNotDone
		};

		/// <summary>
		/// Action.Empty is one shared instance, compared by reference.
		/// </summary>
		public static Action Empty = new Action(EMPTY_ACTN_NAME);

		#endregion

		#region Fields

		/// <summary>
		/// Conditions that must hold for the action to be offered; saved through Diseminate and
		/// filled through Assimilate while loading.
		/// </summary>
		public List<Prereq> Prereqs = new List<Prereq>();
		/// <summary>
		/// Stays null until InitialiseReport runs or a Report is assimilated; the Name setter and
		/// Diseminate skip it while it is null.
		/// </summary>
		private Report report;

		/// <summary>
		/// The view that shows this action in the action list; not saved.
		/// </summary>
		public ZenneNexPCommon.Application.Gui.ActionView ActionView;

		#endregion

		#region Construction

		public Action() : this("New Action")
		{
		}

		/// <summary>
		/// Seeds defaults: zero cost and time, not final, and an empty content page, so the first
		/// content-page read creates a page. Hashtable.Add throws if a key is already in the table.
		/// </summary>
		public Action(string name)
		{
			this.Attributes.Add(AttribKey_Name, name);
			this.Attributes.Add(AttribKey_Cost, "0");
			this.Attributes.Add(AttribKey_Time, "0");
			this.Attributes.Add(AttribKey_FinalTask, false.ToString());
			this.Attributes.Add(AttribKey_ContentPage, "");
		}

		/// <summary>
		/// Takes the loaded attributes as they are, with no defaults added; Cost and Time read 0
		/// and IsFinalTask reads false when their keys are absent.
		/// </summary>
		public Action(Hashtable attribs) : base(attribs)
		{
		}

		#endregion

		#region Events

		public event System.EventHandler NameChanged;
		public event System.EventHandler CostChanged;
		public event System.EventHandler TimeChanged;
		public event System.EventHandler IsFinalTaskChanged;
		public event System.EventHandler PrereqsChanged;
		public event System.EventHandler ContentPageNameChanged;

		#endregion

		#region Properties

		public string Name
		{
			get { return this.Attributes[AttribKey_Name].ToString(); }
			set
			{
				this.Attributes[AttribKey_Name] = value;
				if (null != this.report)
				{
					// Keeps the report's name tied to the action's name: an action renamed Pay
					// gives a report named Pay followed by Report.ReportNameSuffix.
					this.report.Name = this.Name + Report.ReportNameSuffix;
				}
				// The event fires after the attribute is stored, so handlers read the new value;
				// the other setters keep the same order.
				if (null != this.NameChanged)
				{
					this.NameChanged(this, System.EventArgs.Empty);
				}
			}
		}

		public string ShortenedName
		{
			get { return StringUtils.ShortenString(Name, 30); }
		}

		/// <summary>
		/// The money the action costs.
		/// </summary>
		public int Cost
		{
			// Text that StringUtils.ToInt cannot turn into a number reads as the fallback 0 passed
			// here.
			get { return StringUtils.ToInt(this.Attributes[AttribKey_Cost], 0); }
			set
			{
				this.Attributes[AttribKey_Cost] = value.ToString();
				if (null != this.CostChanged)
				{
					this.CostChanged(this, System.EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// The scenario time the action takes, in minutes.
		/// </summary>
		public int Time
		{
			get { return StringUtils.ToInt(this.Attributes[AttribKey_Time], 0); }
			set
			{
				this.Attributes[AttribKey_Time] = value.ToString();
				if (null != this.TimeChanged)
				{
					this.TimeChanged(this, System.EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Doing a final task ends the scenario.
		/// </summary>
		public bool IsFinalTask
		{
			// A missing entry reads as false. Otherwise bool.Parse takes the True or False text
			// the setter writes, in any letter case, and throws FormatException on any other text.
			get { return null != this.Attributes[AttribKey_FinalTask] && bool.Parse(this.Attributes[AttribKey_FinalTask].ToString()); }
			set
			{
				this.Attributes[AttribKey_FinalTask] = value.ToString();
				if (null != this.IsFinalTaskChanged)
				{
					this.IsFinalTaskChanged(this, System.EventArgs.Empty);
				}
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Whether the action is available to the player; the same evaluation as Location.AssessPrereqs.
		/// </summary>
		public bool AssessPrereqs(ScenarioTracker scenTracker)
		{
			// Passes the live Prereqs list, so edits made through the IPrereqContainer methods
			// count at once.
			return Location.AssessPrereqs(Prereqs, scenTracker);
		}

		private void setupContentPage()
		{
			// A missing attribute counts as having no page.
			string contentPageRelativePath = this.Attributes[AttribKey_ContentPage] == null ? "" : this.Attributes[AttribKey_ContentPage].ToString();
			if (contentPageRelativePath == "")
			{
				// create a new content file
				string tmpFileName = "actcontent" + UniqueID + ".html";
				HTMLUtils.MakeContentPage(tmpFileName);
				Attributes[AttribKey_ContentPage] = System.IO.Path.Combine("HTML", tmpFileName);
			}
		}

		/// <summary>
		/// The name, so lists and combos show the action by name.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}

		#endregion

		#region SVM methods

		/// <summary>
		/// A later Report replaces an earlier one, and each Prereq is appended with no duplicate
		/// check; anything else goes to the base class.
		/// </summary>
		public override void Assimilate(ScenarioDataObject obj)
		{
			if (obj is Report)
				this.report = obj as Report;
			else if (obj is Prereq)
				this.Prereqs.Add((Prereq)obj);
			else
				base.Assimilate(obj);
		}

		public override ArrayList Diseminate()
		{
			// Children come out in save order: the base object's first, then the report if there
			// is one, then the prerequisites in list order.
			ArrayList list = base.Diseminate();

			if (null != this.report) list.Add(this.report);
			list.AddRange(this.Prereqs);

			return list;
		}

		#endregion

		#region IReportContainer

		public Report Report
		{
			get { return this.report; }
		}

		public void InitialiseReport()
		{
			// Replaces any report already held.
			this.report = new Report(this.Name + Report.ReportNameSuffix);
		}

		#endregion

		#region IContentProvider

		public string ContentPageAbsolutePath
		{
			get
			{
				// Empty is shared, so it never gets a content page: all its content-page
				// properties return an empty string and the setter does nothing.
				if (this == Empty)
					return "";
				this.setupContentPage();
				// Reading this property can create the page file as a side effect, through
				// setupContentPage.
				return System.IO.Path.Combine(ApplicationManager.ScenarioDirectory, this.Attributes[AttribKey_ContentPage].ToString());
			}
		}

		public string ContentPageRelativePath
		{
			get
			{
				if (this == Empty)
					return "";
				this.setupContentPage();
				// Backslashes become forward slashes, the form used inside HTML.
				return HTMLUtils.BackslashToForwardslash(this.Attributes[AttribKey_ContentPage].ToString());
			}
		}

		/// <summary>
		/// The content page file name without its folder, e.g. actcontent12.html.
		/// </summary>
		public string ContentPageName
		{
			get
			{
				if (this == Empty)
					return "";
				this.setupContentPage();
				string relativeContentPath = HTMLUtils.BackslashToForwardslash(this.Attributes[AttribKey_ContentPage].ToString());
				// Returns the text after the last slash; with no slash LastIndexOf gives -1, so
				// the whole path comes back.
				return relativeContentPath.Substring(relativeContentPath.LastIndexOf("/") + 1);
			}
			set
			{
				if (this == Empty)
					return;
				// Only the stored path changes, to the HTML folder joined with the given file
				// name; no file is made or renamed here.
				this.Attributes[AttribKey_ContentPage] = System.IO.Path.Combine("HTML", value);

				if (null != this.ContentPageNameChanged)
				{
					this.ContentPageNameChanged(this, System.EventArgs.Empty);
				}
			}
		}

		#endregion

		#region IPrereqContainer Members

		/// <summary>
		/// Replaces the whole list with the contents of p and returns its last entry, or null when
		/// p is empty; raises no PrereqsChanged.
		/// </summary>
		public Prereq AddPrereq(List<Prereq> p)
		{
			Prereqs.Clear();
			Prereqs.AddRange(p);
			return Prereqs.LastOrDefault();
		}

		public List<Prereq> UpdatePrereq(Prereq p)
		{
			// Matched by UniqueID. With no match nothing is replaced, yet PrereqsChanged is still
			// raised.
			Prereq preReq = Prereqs.Find(pre => pre.UniqueID == p.UniqueID);
			if (preReq != null)
			{
				Prereqs[Prereqs.IndexOf(preReq)] = p;
			}

			if (null != PrereqsChanged)
				PrereqsChanged(this, System.EventArgs.Empty);

			return Prereqs;
		}

		public List<Prereq> RemovePrereq(Prereq p)
		{
			// PrereqsChanged is raised even when p was not in the list.
			Prereqs.Remove(p);
			if (null != PrereqsChanged)
				PrereqsChanged(this, System.EventArgs.Empty);
			return Prereqs;
		}

		public void RemoveAll(List<Prereq> prereqs)
		{
			// Clears whatever list is passed in, which is this action's Prereqs only when the
			// caller passes that list; no event is raised.
			prereqs.Clear();
		}

		public List<Prereq> GetPrereqArray()
		{
			// Hands out the live list, so changes made through it raise no PrereqsChanged.
			return Prereqs;
		}

		#endregion
	}
}
