using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using ZenneNexPCommon.Application.Utils;
using ZenneNexPCommon.Application.Context;
using System.Linq;


namespace ZenneNexPCommon.Application.Core
{
	public class Item : FeedbackScenDataObj, IActionContainer, IReportContainer,
		IContentProvider, IPrereqContainer, INamed
	{
		#region Constants

		public const string XMLTag_Name = "item";

		public const string AttribKey_Name = "name";
		public const string AttribKey_ContentPage = "contentpage";
		public const string AttribKey_Collectable = "collectable";
		public const string AttribKey_IconImage = "iconimage";
		public const string AttribKey_PosX = "posx";
		public const string AttribKey_PosY = "posy";

        // Item.cs - holds item properties and behaviours.

        // const for an empty item (POI's generally have no item)
        private const string EMPTY_ITM_NAME = "The Empty Item";
        public static string[] AttribKeys =
		{
			AttribKey_Name,
			AttribKey_ContentPage,
			AttribKey_Collectable,
			AttribKey_IconImage,
			AttribKey_PosX,
			AttribKey_PosY,
						
			Action.AttribKey_FeedbackIfDone,
			Action.AttribKey_FeedbackIfNotDone,
			//Added to suport Prerequisites
			AttribKey_UniqueID
		};
		/// <summary>
		/// Item.Empty is one shared instance. The content-page members compare against it by
		/// reference and return "" or do nothing for it.
		/// </summary>
		public static Item Empty = new Item(EMPTY_ITM_NAME);

		public System.Drawing.Image Icon;

		#endregion

		#region Fields

		// Added collection of Action objects, and was initialised locally (was dodgy coding)
		private ArrayList actions = new ArrayList();

		/// <summary>
		/// Collects  prerequisites
		/// </summary>
		public List<Prereq> Prereqs = new List<Prereq>();
		private Report report;
		private ItemView itemView = null;

		#endregion

		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="Item"/> class.
		/// </summary>
		public Item() : this("New Item")
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Item"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		public Item(string name)
		{
			this.Attributes.Add(AttribKey_Name, name);
			this.Attributes.Add(AttribKey_Collectable, "true");
			this.Attributes.Add(AttribKey_IconImage, "");
			this.Attributes.Add(AttribKey_ContentPage, "");
			this.Attributes.Add(AttribKey_PosX, "0");
			this.Attributes.Add(AttribKey_PosY, "0");
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Item"/> class.
		/// </summary>
		/// <param name="attribs">The attribs.</param>
		public Item(Hashtable attribs) : base(attribs)
		{
		}

		#endregion

		#region Test for Prerequisites
		/// <summary>
		/// Assesses the prereqs.
		/// </summary>
		/// <param name="scenTracker">The scenario tracker.</param>
		/// <returns></returns>
		public bool AssessPrereqs(ScenarioTracker scenTracker)
		{
			// With no prereqs the item is available. The result is inverted when the last
			// evaluated prereq sets showFeedbackIfDone to false.
			bool available = true;
			bool showFeedbackIfDone = true;

			// Asses single Prerequisite requirement
			if (Prereqs.Count > 0)
			{
				int dependOn, nextdependOn;
				bool evalNextPreq = false;
				int i=1, m =0;
				List<Paranthesis> preqs = new List<Paranthesis>();
				available = Prereqs[0].AssessPrereq(scenTracker, out dependOn, out showFeedbackIfDone);
				// First pass: each run of prereqs from a "DependsOnFirstPranthesis" marker to a
				// "DependsOnLastPranthesis" marker is folded into one Paranthesis. It stores the
				// group's value and the operator that joins it to the next group.
				while (i <= Prereqs.Count)
				{
					Paranthesis prv = new Paranthesis();
					if (StringUtils.ToInt(Prereqs[m].Attributes["DependsOnFirstPranthesis"], 0) == 0)
					{
						available = Prereqs[m].AssessPrereq(scenTracker, out dependOn, out showFeedbackIfDone);
						bool itrNeeded = false;
						while (StringUtils.ToInt(Prereqs[m].Attributes["DependsOnLastPranthesis"], 0) != 1)
						{
							if (i == Prereqs.Count)
								break;
							dependOn = Prereqs[m].Attributes["dependonOperator"] != null ? StringUtils.ToInt(Prereqs[m].Attributes["dependonOperator"], 0) : 0;
							evalNextPreq = Prereqs[m + 1].AssessPrereq(scenTracker, out nextdependOn, out showFeedbackIfDone);
							// Operator 0 combines values with AND and operator 1 with OR. For
							// example, true then false gives false under 0 and true under 1.
							if (dependOn == 0)
								available = evalNextPreq == true ? (available == true ? true : false) : false;
							else if (dependOn == 1)
								available = evalNextPreq == true ? true : (available == true ? true : false);
						    
							i++; m++; itrNeeded = true;
						}
						prv.availble = available;
						Prereqs[m].AssessPrereq(scenTracker, out nextdependOn, out showFeedbackIfDone);
						prv.oprator = nextdependOn;
						preqs.Add(prv);
						if (!itrNeeded)
						{
							i++;
							m++;
						}
						if (itrNeeded)
						{
							i++;
							m++;
						}
					}
					else
					{
						if (StringUtils.ToInt(Prereqs[m].Attributes["DependsOnLastPranthesis"], 0) != 1)
						{
							prv.availble = Prereqs[i - 1].AssessPrereq(scenTracker, out nextdependOn, out showFeedbackIfDone);
							prv.oprator = Prereqs[i - 1].Attributes["dependonOperator"] != null ? StringUtils.ToInt(Prereqs[i - 1].Attributes["dependonOperator"], 0) : 0;
							preqs.Add(prv);
							i++;
							m++;
						}
						else
						{
							i++; m++;
						}
					}
				}
				// Second pass: the group results are folded from left to right. Each group's
				// operator joins it to the group that follows. If the first pass added no groups,
				// preqs[0] throws.
				available = preqs[0].availble;
				i = 1;
				while (i <= (preqs.Count - 1))
				{
					evalNextPreq = preqs[i].availble;
					dependOn = preqs[i-1].oprator;
					if (dependOn == 0)
						available = evalNextPreq == true ? (available == true ? true : false) : false;
					else if (dependOn == 1)
						available = evalNextPreq == true ? true : (available == true ? true : false);  
					i++;
				};                
			}
			if (showFeedbackIfDone)
				return available;
			else
				return !available;
        }

		#endregion

		#region Methods

		/// <summary>
		/// Returns the item's visual representation
		/// </summary>
		/// <returns></returns>
		public IScenarioIconDisplay GetView()
		{
			return itemView;
		}

        public Action GetActionById(string uniqueId) 
		{
            Action result = null;
            foreach(Action ac in this.actions) 
			{
                if(ac.UniqueID == uniqueId) 
				{
                    result = ac;
                    break;
                }
            }

			if (null == result) 
			{
				throw new ArgumentException("An Action with that id does not belong to this Item.", "uniqueId");
			}
            return result;
        }

		public void SetIconImage(string relativeImgPath, Image iconImage)
		{
			this.Attributes[AttribKey_IconImage] = relativeImgPath;
			this.Icon = iconImage;

			if(null != this.IconChanged) {
				this.IconChanged(this, System.EventArgs.Empty);
			}
		}

		/// <summary>
		/// Creates this item's visual representation and registers event handler for image loading
		/// </summary>
		public void SetupView(ApplicationManager appMan)
		{
			itemView = new ItemView(this, appMan);

			//  show icon image instead of number if there is one
			string iconImagePath = this.Attributes[AttribKey_IconImage].ToString();
			// An empty icon path means the view shows no icon image.
			if (iconImagePath != "")
                itemView.Image = ApplicationManager.LoadInternalIconImage(iconImagePath);
            
			// initialise region properties and link link region
			itemView.SetupRegion();
            // PosX and PosY must hold integer text, otherwise int.Parse throws.
            itemView.Location = new Point(int.Parse(this.Attributes[AttribKey_PosX].ToString()), int.Parse(this.Attributes[AttribKey_PosY].ToString()));
		}

		private void setupContentPage()
		{
			string contentPageRelativePath = Convert.ToString(this.Attributes[AttribKey_ContentPage]);
			if (contentPageRelativePath == "")
			{
				// create a new content file
				string tmpFileName = "itmcontent" + UniqueID + ".html";
				HTMLUtils.MakeContentPage(tmpFileName);
				Attributes[AttribKey_ContentPage] = System.IO.Path.Combine("HTML", tmpFileName);
			}
		}

		/// <summary>
		/// Override the string method so we get a meaningful Item name in listboxes
		/// </summary>
		/// <returns>The Items name</returns>
		public override string ToString()
		{
			return Name;
		}

		#endregion

		#region SVM methods
		public override void Assimilate(ScenarioDataObject obj)
		{
			if(obj is Action)
				this.actions.Add(obj);
			else if(obj is Report)
				this.report = obj as Report;
			else if(obj is Prereq)
				this.Prereqs.Add((Prereq)obj);
			else
				base.Assimilate (obj);
		}
 
		public override ArrayList Diseminate()
		{
			ArrayList list = base.Diseminate(); 

			// The report is written first, then the prereqs, then the actions.
			if (null != this.report) list.Add(this.report);
			list.AddRange(this.Prereqs);
			list.AddRange(this.actions);

			return list;
		}

		/// <summary>
		/// Action accessor 
		/// </summary>
		/// <returns></returns>
		public ArrayList Actions() 
		{
			return this.actions;
		}

		#region IReportContainer

		public Report Report
		{
			get { return this.report; }
		}

		public void InitialiseReport()
		{
			this.report = new Report(this.Name + "_Report");
		}
		#endregion

		#region IContentProvider

		public string ContentPageAbsolutePath
		{
			get { 
				// Reading any content-page property on an item with no page creates the HTML file
				// and stores its path, so a getter can write to disk.
				if(this == Empty)
					return "";
				else 
				{
					if(null == this.Attributes[AttribKey_ContentPage] || string.Empty == (string)this.Attributes[AttribKey_ContentPage]) 
					{
						this.setupContentPage();
					}
				
					return System.IO.Path.Combine(ApplicationManager.ScenarioDirectory, this.Attributes[AttribKey_ContentPage].ToString());
				}

			}
		}

		public string ContentPageRelativePath
		{
			get { 
				if(this == Empty)
					return "";
				else 
				{
					if(null == this.Attributes[AttribKey_ContentPage] || string.Empty == (string)this.Attributes[AttribKey_ContentPage]) 
					{
						this.setupContentPage();
					}
					return HTMLUtils.BackslashToForwardslash(this.Attributes[AttribKey_ContentPage].ToString());
				}
			}
		}

		/// <summary>
		/// Returns the content page name (eg, itmcontent12455.html is the item content page (but doesn't include the path)
		/// </summary>
		public string ContentPageName
		{
			get { 
				if(this == Empty)
					return "";
                else
                {
                    if (null == this.Attributes[AttribKey_ContentPage] || string.Empty == (string)this.Attributes[AttribKey_ContentPage])
                    {
                        this.setupContentPage();
                    }

                    string relativeContentPath = this.Attributes[AttribKey_ContentPage].ToString();
                    // shave off the beginning path, return
                    int backslash = relativeContentPath.LastIndexOfAny(new[] { '\\', '/' });
                    if (-1 == backslash)
                    {
                        return relativeContentPath;
                    }
                    else
                        return relativeContentPath.Substring(backslash + 1, relativeContentPath.Length - backslash - 1);
                }
			}
			set
			{
				if(this == Empty)
					return;
				// The setter stores the value under the HTML folder, so it expects a bare file
				// name.
				this.Attributes[AttribKey_ContentPage] = System.IO.Path.Combine("HTML", value);

				if(null != this.ContentPageNameChanged)
				{
					this.ContentPageNameChanged(this, System.EventArgs.Empty);
				}
			}
		}

        public event System.EventHandler ContentPageNameChanged;

		#endregion

		#region INamed accessors

		/// <summary>Property to retrieve the Item's presentable name</summary>
		/// <value>Item's presentable name</value>
		public string Name
		{
			get { return this.Attributes[AttribKey_Name].ToString(); }
			set 
			{
				this.Attributes[AttribKey_Name] = value;
                if (null != this.report) {
				    this.report.Name = this.Name + "_Report";
                }
				if(null != this.NameChanged) {
					this.NameChanged(this, System.EventArgs.Empty);
				}
			}
		}
        
        /// <summary>Get a potentially shortened version of the name, for display applications.</summary>
        /// <value>Name, shortened if required to be &lt;= 30 characters long. Shortened name will end with ...</value>
        public string ShortenedName {
            get { return StringUtils.ShortenString(Name, 30); }
        }

        /// <summary>
        /// Called when the name is changed
        /// </summary>
        public event System.EventHandler NameChanged;

		#endregion

		/// <summary>
		/// Property for accessing the icon image path
		/// Gets the relative Icon image path.
		/// </summary>
		public string IconImagePath
		{
			get { return this.Attributes[AttribKey_IconImage].ToString(); }
		}

		/// <summary>
		/// Exports relative image path as a web-viewable format
		/// </summary>
		public string IconImageWebPath
		{
			get { return HTMLUtils.BackslashToForwardslash(this.Attributes[AttribKey_IconImage].ToString()); }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="Collectable"/> is collectable.
		/// </summary>
		/// <value><c>true</c> if collectable; otherwise, <c>false</c>.</value>
		public bool Collectable
		{
			set
			{
				this.Attributes[AttribKey_Collectable] = value.ToString();

				if(null != this.CollectableChanged) {
					this.CollectableChanged(this, System.EventArgs.Empty);
				}
			}
			// Collectable is stored as "True" or "False" text. bool.Parse accepts both cases.
			get{ return bool.Parse(this.Attributes[AttribKey_Collectable].ToString()); }
		}

        public event System.EventHandler CollectableChanged;

        public event System.EventHandler IconChanged;

		/// <summary>
		/// Gets or sets the Item's position
		/// </summary>
		/// <value>The Item's position</value>
		public override Point Position
		{
			get { return new Point(int.Parse(this.Attributes[AttribKey_PosX].ToString()),
                                   int.Parse(this.Attributes[AttribKey_PosY].ToString())); }
			set 
			{ 
                // The positions are stored as boxed ints, while the getter parses their text form.
                this.Attributes[AttribKey_PosX] = value.X;
                this.Attributes[AttribKey_PosY] = value.Y;
			}
		}

		#endregion

		#region IPrereqContainer Members
		/// <summary>
		/// Adds the prereq.
		/// </summary>
		/// <param name="p">Prereq by ref</param>
		/// <returns></returns>
		public Prereq AddPrereq(List<Prereq> p)
        {
            // AddPrereq replaces the whole list. It returns the last prereq, or null when p is
            // empty.
            Prereqs.Clear();
            Prereqs.AddRange(p);

            // We'll just return the last item added, if blank, then there is an error
            // adding the prerequisite
            return Prereqs.LastOrDefault();

        }

        public List<Prereq> UpdatePrereq(Prereq p) {
            Prereq preReq;

            Prereqs = GetPrereqArray();
            // Prereqs are matched by comparing their "id" attributes. Because the attributes are
            // typed object, they are compared with Equals so string contents match. A prereq with no match is
            // not added.
            preReq = Prereqs.Find(pre => object.Equals(pre.Attributes["id"], p.Attributes["id"]));
            // found, replace in place
            if (preReq != null)
            {
                int preReqIndex = Prereqs.IndexOf(preReq);
                Prereqs[preReqIndex] = p;
            }

            if (null != PrereqsChanged)
                PrereqsChanged(this, System.EventArgs.Empty);

            return Prereqs;
        }

        public event System.EventHandler PrereqsChanged;

        public List<Prereq> RemovePrereq(Prereq p) {
            Prereqs.Remove(p);
            if (null != PrereqsChanged)
                PrereqsChanged(this, System.EventArgs.Empty);
            return Prereqs;
        }

        public void RemoveAll(List<Prereq> prereqs)
        {
            // This clears the list that is passed in, which may be the item's own Prereqs.
            prereqs.Clear();
        }

        public List<Prereq> GetPrereqArray()
        {
            return Prereqs;
        }
		#endregion
    }
}
