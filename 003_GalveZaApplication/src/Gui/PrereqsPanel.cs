/*
 * Reads the current object's prerequisites through IPrereqContainer, copies them into the list box
 * in stored order, and rebuilds each item's DisplayString through Prereq.ConstructPrereqString
 * with the scenario tracker. Add and Edit open a modal MultiPreReqBuilder. The panel passes itself
 * to the builder, and the public methods below are how stored prerequisites get replaced, appended
 * or given a new availability. Editing turns each stored Prereq into a builder row of column texts
 * with GetCondition. Both fields, appManager and currentScenObj, must be set before the buttons or
 * the modifying methods are used. Changes that alter prerequisites set appManager.Dirty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GalveZa.Application.Gui.Forms;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Core;
using ZenneNexPCommon.Application.Utils;

namespace GalveZa.Application.Gui
{
    /// <summary>
    /// Lists the prerequisites of one scenario object and adds, edits and removes them through the
    /// prerequisite builder. The subclasses say which kind of object it is and where it comes
    /// from. The list is the child control "prereqsListBox" and holds the Prereq objects.
    /// </summary>
    public abstract class PrereqsPanel : UserControl
    {
        #region Fields

        /// <summary>
        /// Set only through SetAppManager. UpdatePrerequisite reads its ScenarioTracker, and
        /// AddPrereqs and Remove set Dirty, so while it is null those calls throw.
        /// </summary>
        protected ApplicationManager appManager;
        /// <summary>
        /// The object whose prerequisites are shown. This class never assigns it, so subclasses
        /// must. UpdatePrereqs accepts an object that is not an IPrereqContainer and shows an empty
        /// list. The other methods cast it directly and throw in that case.
        /// </summary>
        protected ScenarioDataObject currentScenObj;

        private Label prereqsLbl;
        private ListBox prereqsListBox;
        private Panel buttonPnl;
        private Button addBtn;
        private Button editBtn;
        private Button removeBtn;

        #endregion

        #region Constructors

        /// <summary>
        /// Protected, so only subclasses create the panel. The Edit and Remove buttons start
        /// disabled until UpdatePrereqs or a selection enables them.
        /// </summary>
        protected PrereqsPanel()
        {
            InitializeComponent();
        }

        #endregion

        #region AppMan Pass Throughs

        /// <summary>
        /// Virtual, so a subclass can do more when the manager arrives. It should still call this
        /// to store it.
        /// </summary>
        public virtual void SetAppManager(ApplicationManager appMan)
        {
            appManager = appMan;
        }

        #endregion

        #region Abstract Methods - implemented by each kind of panel

        public abstract string GetScenObjShortName();

        public abstract string GetScenObjName();

        public abstract string GetScenObjType();

        public abstract void UpdateScenDataObj(ScenarioDataObject scenDataObj);

        #endregion

        #region Public Methods

        /// <summary>
        /// Fills the list with the prerequisites of the current object.
        /// </summary>
        public void UpdatePrereqs(string objName)
        {
            prereqsListBox.Items.Clear();
            // The "as" cast leaves the list empty and the label at "Prerequisites" when the object
            // holds no prerequisites of this kind.
            IPrereqContainer container = currentScenObj as IPrereqContainer;
            if (null != container)
            {
                foreach (Prereq prereq in container.GetPrereqArray())
                {
                    prereqsListBox.Items.Add(prereq);
                }
                // This is a second pass because each display string depends on the item's index
                // and on whether it is the last item, which is only right once every item is in
                // the list. With three prerequisites, the first pass fills items 0 to 2, and only
                // item 2 is then built as the last.
                foreach (Prereq prereq in container.GetPrereqArray())
                {
                    UpdatePrerequisite(prereq);
                }
            }

            // The availability is the same for all of an object's prerequisites.
            if (0 == prereqsListBox.Items.Count)
                prereqsLbl.Text = "Prerequisites";
            else if (StringUtils.ToInt(((Prereq)prereqsListBox.Items[0]).Attributes[Prereq.AttribKey_DependOnAvailability], 0) == (int)Prereq.DependsOnAvailability.Available)
                prereqsLbl.Text = "Available if:";
            else
                prereqsLbl.Text = "Not available if:";

            // Edit works on the whole set even with nothing selected (it falls back to item 0), so
            // it only needs a non-empty list.
            editBtn.Enabled = prereqsListBox.Items.Count > 0;
            // Clearing and refilling the list drops the selection, so Remove waits until
            // SelectedIndexChanged sees a selected item again.
            removeBtn.Enabled = false;
        }

        /// <summary>
        /// Rebuilds the sentence shown for one prerequisite of the list.
        /// </summary>
        public void UpdatePrerequisite(Prereq prereq)
        {
            // If the prerequisite is not in the list, this returns without touching it.
            int index = prereqsListBox.Items.IndexOf(prereq);
            if (index < 0) return;

            // The second argument is true only for the final list item, so adding or removing
            // items changes which item gets it.
            prereq.DisplayString = prereq.ConstructPrereqString(appManager.ScenarioTracker, index == prereqsListBox.Items.Count - 1);
            // Setting the item again makes the list redraw it with the new text.
            prereqsListBox.Items[index] = prereq;
        }

        /// <summary>
        /// Removes every prerequisite of the current object (the builder does this before it saves
        /// an edited set).
        /// </summary>
        public void RemoveAll()
        {
            // The cast throws if the object is not a container. This method neither sets Dirty nor
            // refreshes the list.
            IPrereqContainer container = (IPrereqContainer)currentScenObj;
            container.RemoveAll(container.GetPrereqArray());
        }

        /// <summary>
        /// Adds the prerequisites made by the builder after the current object's own ones, joined
        /// to them with AND.
        /// </summary>
        public void AddPrereqs(string objName, List<Prereq> prereqs)
        {
            IPrereqContainer container = (IPrereqContainer)currentScenObj;
            List<Prereq> allPrereqs = new List<Prereq>(container.GetPrereqArray());
            // The join happens only when both sides are non-empty. The existing last prerequisite
            // gets AND only if it has no operator; one missing or unreadable is read as Nothing.
            // For existing [A (no operator)] plus new [B], the result is [A AND, B]. An existing
            // OR is kept.
            if (allPrereqs.Count > 0 && prereqs.Count > 0)
            {
                Prereq last = allPrereqs[allPrereqs.Count - 1];
                if (StringUtils.ToInt(last.Attributes[Prereq.AttribKey_DependsOnOperator], (int)Prereq.DependsOnOperator.Nothing) == (int)Prereq.DependsOnOperator.Nothing)
                    last.Attributes[Prereq.AttribKey_DependsOnOperator] = (int)Prereq.DependsOnOperator.AND;
            }
            allPrereqs.AddRange(prereqs);
            // The container receives the whole combined list, its own prerequisites included, not
            // just the new ones. The list box is not refreshed here.
            container.AddPrereq(allPrereqs);
            appManager.Dirty = true;
        }

        /// <summary>
        /// Gives all of the object's prerequisites the availability chosen in the builder
        /// ("available" or "not available") and shows them again.
        /// </summary>
        public void ModifyPrerequisiteListBox(string objName, string availability)
        {
            // Only the exact lowercase string "available" selects Available. Any other text,
            // including "Available" or null, gives NotAvailable.
            int availabilityValue = "available" == availability ?
                (int)Prereq.DependsOnAvailability.Available : (int)Prereq.DependsOnAvailability.NotAvailable;
            IPrereqContainer container = (IPrereqContainer)currentScenObj;
            foreach (Prereq prereq in container.GetPrereqArray())
            {
                // Every prerequisite gets the same value, which keeps the rule UpdatePrereqs
                // relies on when it reads the label from item 0.
                prereq.Attributes[Prereq.AttribKey_DependOnAvailability] = availabilityValue;
            }
            // Refilling the list also resets the label to match the new availability.
            UpdatePrereqs(objName);
        }

        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.prereqsLbl = new System.Windows.Forms.Label();
            this.prereqsListBox = new System.Windows.Forms.ListBox();
            this.buttonPnl = new System.Windows.Forms.Panel();
            this.addBtn = new System.Windows.Forms.Button();
            this.editBtn = new System.Windows.Forms.Button();
            this.removeBtn = new System.Windows.Forms.Button();
            this.buttonPnl.SuspendLayout();
            this.SuspendLayout();
            // 
            // prereqsLbl
            // 
            this.prereqsLbl.Dock = System.Windows.Forms.DockStyle.Top;
            this.prereqsLbl.Name = "prereqsLbl";
            this.prereqsLbl.Size = new System.Drawing.Size(192, 16);
            this.prereqsLbl.TabIndex = 0;
            this.prereqsLbl.Text = "Prerequisites";
            // 
            // prereqsListBox
            // 
            this.prereqsListBox.DisplayMember = "DisplayString";
            this.prereqsListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.prereqsListBox.HorizontalScrollbar = true;
            this.prereqsListBox.IntegralHeight = false;
            this.prereqsListBox.Name = "prereqsListBox";
            this.prereqsListBox.TabIndex = 1;
            this.prereqsListBox.SelectedIndexChanged += new System.EventHandler(this.prereqsListBox_SelectedIndexChanged);
            this.prereqsListBox.DoubleClick += new System.EventHandler(this.editBtn_Click);
            // 
            // buttonPnl
            // 
            this.buttonPnl.Controls.Add(this.removeBtn);
            this.buttonPnl.Controls.Add(this.editBtn);
            this.buttonPnl.Controls.Add(this.addBtn);
            this.buttonPnl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonPnl.Name = "buttonPnl";
            this.buttonPnl.Size = new System.Drawing.Size(192, 24);
            this.buttonPnl.TabIndex = 2;
            // 
            // addBtn
            // 
            this.addBtn.Location = new System.Drawing.Point(0, 1);
            this.addBtn.Name = "addBtn";
            this.addBtn.Size = new System.Drawing.Size(62, 22);
            this.addBtn.TabIndex = 0;
            this.addBtn.Text = "Add...";
            this.addBtn.Click += new System.EventHandler(this.addBtn_Click);
            // 
            // editBtn
            // 
            this.editBtn.Enabled = false;
            this.editBtn.Location = new System.Drawing.Point(65, 1);
            this.editBtn.Name = "editBtn";
            this.editBtn.Size = new System.Drawing.Size(62, 22);
            this.editBtn.TabIndex = 1;
            this.editBtn.Text = "Edit...";
            this.editBtn.Click += new System.EventHandler(this.editBtn_Click);
            // 
            // removeBtn
            // 
            this.removeBtn.Enabled = false;
            this.removeBtn.Location = new System.Drawing.Point(130, 1);
            this.removeBtn.Name = "removeBtn";
            this.removeBtn.Size = new System.Drawing.Size(62, 22);
            this.removeBtn.TabIndex = 2;
            this.removeBtn.Text = "Remove";
            this.removeBtn.Click += new System.EventHandler(this.removeBtn_Click);
            // 
            // PrereqsPanel
            // 
            // The list fills what the label and the buttons leave, so it is added first.
            this.Controls.Add(this.prereqsListBox);
            this.Controls.Add(this.prereqsLbl);
            this.Controls.Add(this.buttonPnl);
            this.Name = "PrereqsPanel";
            this.Size = new System.Drawing.Size(192, 112);
            this.buttonPnl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Remove is usable only while an item is selected.
        /// </summary>
        private void prereqsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            removeBtn.Enabled = null != prereqsListBox.SelectedItem;
        }

        private void addBtn_Click(object sender, EventArgs e)
        {
            // This constructor passes no existing conditions, so the builder starts empty for new
            // prerequisites. The dialog is modal and is disposed once it closes.
            using (MultiPreReqBuilder builder = new MultiPreReqBuilder(this, appManager))
            {
                builder.ShowDialog(ParentForm);
            }
        }

        /// <summary>
        /// The builder edits the object's whole set of prerequisites, one condition per row.
        /// </summary>
        private void editBtn_Click(object sender, EventArgs e)
        {
            // Needed because double-clicking the list also runs this handler and bypasses the
            // disabled Edit button.
            if (0 == prereqsListBox.Items.Count) return;

            // One builder row per list item, in list order.
            List<DependsOnCondition> conditions = new List<DependsOnCondition>();
            foreach (Prereq prereq in prereqsListBox.Items)
            {
                conditions.Add(GetCondition(prereq));
            }
            // The item to open is the selected one, or the first item when nothing is selected.
            Prereq editPrereq = (prereqsListBox.SelectedItem ?? prereqsListBox.Items[0]) as Prereq;
            // Passed as the enum's name, read from item 0 alone since all items share it. A
            // missing or unreadable value is read as 0 before the cast.
            string availability = ((Prereq.DependsOnAvailability)StringUtils.ToInt(
                ((Prereq)prereqsListBox.Items[0]).Attributes[Prereq.AttribKey_DependOnAvailability], 0)).ToString();

            using (MultiPreReqBuilder builder = new MultiPreReqBuilder(conditions, this, appManager, editPrereq, availability))
            {
                builder.ShowDialog(ParentForm);
            }
        }

        /// <summary>
        /// Removes only the selected prerequisite, marks the scenario changed and refills the list.
        /// The refill clears the selection, which disables Remove again.
        /// </summary>
        private void removeBtn_Click(object sender, EventArgs e)
        {
            Prereq prereq = prereqsListBox.SelectedItem as Prereq;
            if (null == prereq) return;

            ((IPrereqContainer)currentScenObj).RemovePrereq(prereq);
            appManager.Dirty = true;
            UpdatePrereqs(GetScenObjName());
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The builder's row for a stored prerequisite: the texts of its columns, the inverse of
        /// what the builder stores when it saves.
        /// </summary>
        private static DependsOnCondition GetCondition(Prereq prereq)
        {
            // Stored numbers become the builder's column texts. The type chooses the noun and a
            // verb that several conditions reuse. For example, Location with NotIsViewed gives
            // "the location", "has not been", "viewed".
            DependsOnCondition condition = new DependsOnCondition();

            string verb;
            // Any type value not matched here falls to the action row ("the action", "performed").
            switch (StringUtils.ToInt(prereq.Attributes[Prereq.AttribKey_DependOnType], 0))
            {
                case (int)Prereq.DependsOnType.Item:
                    condition.Type = "the item";
                    verb = "examined";
                    break;
                case (int)Prereq.DependsOnType.Location:
                    condition.Type = "the location";
                    verb = "viewed";
                    break;
                case (int)Prereq.DependsOnType.LocationMap:
                    condition.Type = "the location map";
                    verb = "visited";
                    break;
                case (int)Prereq.DependsOnType.Report:
                    condition.Type = "the report";
                    verb = "submitted";
                    break;
                default:
                    condition.Type = "the action";
                    verb = "performed";
                    break;
            }

            // The collected and score conditions use fixed words whatever the type. ScoreBelow is
            // shown as "has not been" plus "scored above". An unmatched value gives "has been"
            // plus the type's verb.
            switch (StringUtils.ToInt(prereq.Attributes[Prereq.AttribKey_Condition], 0))
            {
                case (int)Prereq.DependsOnCondition.NotIsViewed:
                    condition.Condition = "has not been";
                    condition.WhatsDone = verb;
                    break;
                case (int)Prereq.DependsOnCondition.Collected:
                    condition.Condition = "has been";
                    condition.WhatsDone = "collected";
                    break;
                case (int)Prereq.DependsOnCondition.NotCollected:
                    condition.Condition = "has not been";
                    condition.WhatsDone = "collected";
                    break;
                case (int)Prereq.DependsOnCondition.ScoredAbove:
                    condition.Condition = "has been";
                    condition.WhatsDone = "scored above";
                    break;
                case (int)Prereq.DependsOnCondition.ScoreBelow:
                    condition.Condition = "has not been";
                    condition.WhatsDone = "scored above";
                    break;
                case (int)Prereq.DependsOnCondition.IsCurrentlyExaming:
                    condition.Condition = "is currently being";
                    condition.WhatsDone = verb;
                    break;
                default:
                    condition.Condition = "has been";
                    condition.WhatsDone = verb;
                    break;
            }

            // A missing or unreadable operator is read as Nothing, and any operator other than AND
            // or OR is shown as "-".
            switch (StringUtils.ToInt(prereq.Attributes[Prereq.AttribKey_DependsOnOperator], (int)Prereq.DependsOnOperator.Nothing))
            {
                case (int)Prereq.DependsOnOperator.AND:
                    condition.Operator = "AND";
                    break;
                case (int)Prereq.DependsOnOperator.OR:
                    condition.Operator = "OR";
                    break;
                default:
                    condition.Operator = "-";
                    break;
            }

            condition.FirstParanthesis = GetParanthesis(prereq.Attributes[Prereq.AttribKey_DependsOnFirstPranthesis]);
            condition.LastParanthesis = GetParanthesis(prereq.Attributes[Prereq.AttribKey_DependsOnLastPranthesis]);
            // Convert.ToString turns a null attribute into an empty string, so the row never holds
            // null here.
            condition.ObjectName = Convert.ToString(prereq.Attributes[Prereq.AttribKey_DependsOnId]);
            condition.Restrictor = Convert.ToString(prereq.Attributes[Prereq.AttribKey_Restrictor]);

            return condition;
        }

        /// <summary>
        /// Open gives "(" and Close gives ")". Any other value, including one missing or unreadable
        /// (read as Nothing), gives "-".
        /// </summary>
        private static string GetParanthesis(object value)
        {
            switch (StringUtils.ToInt(value, (int)Prereq.DependsOnParenthesis.Nothing))
            {
                case (int)Prereq.DependsOnParenthesis.Open:
                    return "(";
                case (int)Prereq.DependsOnParenthesis.Close:
                    return ")";
            }
            return "-";
        }

        #endregion
    }
}
