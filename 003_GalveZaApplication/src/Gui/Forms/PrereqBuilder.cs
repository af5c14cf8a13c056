/*
 * Lets the user build or edit one prerequisite for a scenario object, shown as a header sentence
 * above a grid whose columns hold type, name, condition, verb, AND/OR and score. The constructors
 * read the object's name and type from a PrereqsPanel, fill in the header, and either create a new
 * Prereq or take an existing one. While the grid is edited, RowEnter and CellBeginEdit record the
 * current row and column, and EditingControlShowing attaches PrereqBuilder_SelectedIndexChanged to
 * the editing combo box. That handler uses the recorded column to choose the update: the name and
 * verb lists are refilled from appManager.ScenarioTracker, and the condition list from the chosen
 * verb.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Core;
using ZenneNexPCommon.Application.Utils;

namespace GalveZa.Application.Gui.Forms
{
    /// <summary>
    /// Summary description for PrereqBuilder.
    /// </summary>
    public partial class PrereqBuilder : System.Windows.Forms.Form
    {
        /// <summary>
        /// Both other constructors chain here through ": this()", so the designer controls exist
        /// before they assign to them.
        /// </summary>
        public PrereqBuilder()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        public PrereqBuilder(PrereqsPanel prPanel, ApplicationManager appMan, bool Visibility)
            : this()
        {
            appManager = appMan;
            prereqPanel = prPanel;
            // The header sentence needs the panel's short name and type for the scenario object.
            scenObjName = prereqPanel.GetScenObjShortName();
            scenObjType = prereqPanel.GetScenObjType();

            currentPrereq = new Prereq();

            prSentenceLbl1.Text = string.Format(prSentenceLbl1.Text, scenObjType, scenObjName);
            // prSentenceLbl1 is AutoSize, so its Width already matches the formatted text, and the
            // sentence panel starts at the label's right edge on the same line.
            sentencePnl.Location = new Point(prSentenceLbl1.Location.X + prSentenceLbl1.Width, prSentenceLbl1.Location.Y);
            showAdjusted();

            // The grid shows the prereq's Attributes. The type column's DataPropertyName is
            // changed from the designer value to "dependsontype", the same key that
            // PrereqBuilder_SelectedIndexChanged writes.
            PrereqGridView.DataSource = currentPrereq.Attributes;
            dependsOnTypeCmbo.DataPropertyName = "dependsontype";
        }

        public PrereqBuilder(PrereqsPanel prPanel, ApplicationManager appMan, Prereq editPrereq, bool OperatorVisibility)
            : this()
        {
            appManager = appMan;
            prereqPanel = prPanel;
            scenObjName = prereqPanel.GetScenObjShortName();
            scenObjType = prereqPanel.GetScenObjType();
            // The prereq passed in is stored and edited here, and editingPrereq marks this form as
            // being in edit mode.
            currentPrereq = editPrereq;
            editingPrereq = true;

            okBtn.Text = "Save changes";
            cancelBtn.Text = "Cancel changes";

            prSentenceLbl1.Text = string.Format(prSentenceLbl1.Text, scenObjType, scenObjName);
            sentencePnl.Location = new Point(prSentenceLbl1.Location.X + prSentenceLbl1.Width, prSentenceLbl1.Location.Y);

            // With OperatorVisibility false, the availability combo is set to index 0
            // ("available"), which raises its SelectedIndexChanged and so calls showAdjusted.
            if (OperatorVisibility == false)
                dependsOnAvailabilityCmbo2.SelectedIndex = 0;
            else
            {
                // Writes the stored operator into the row held by RowIndex, which starts at 0.
                AdjustDependsOnOperator();
            }

            adjustToPrereq();
            showAdjusted();
        }

        /// <summary>
        /// Setup the prereq pane to edit an existing prereq.
        /// </summary>
        private void adjustToPrereq()
        {
        }

        private void AdjustDependsOnAvailability()
        {
            // The stored number is used directly as the combo index: 0 is "available" and 1 is
            // "not available". Convert.ToInt32 returns 0 for a null object, so a missing attribute
            // selects "available".
            dependsOnAvailabilityCmbo2.SelectedIndex = Convert.ToInt32(currentPrereq.Attributes["dependavailability"]);
        }

        private void AdjustDependsOnOperator()
        {
            // Column 4 is AND/OR. Following the column's item order, 0 means AND and 1 means OR.
            PrereqGridView[4, RowIndex].Value = Convert.ToInt32(currentPrereq.Attributes["dependonOperator"]);
        }

        private void AdjustDependsOnType()
        {

            // Maps Prereq.DependsOnType to a position in the type column's list, which reads
            // action, item, location map, location, report. That is why Location becomes 3 and
            // LocationMap becomes 2. A value matching no case leaves the cell unchanged.
            switch (Convert.ToInt32(currentPrereq.Attributes["dependsontype"]))
            {
                case (int)Prereq.DependsOnType.Action:
                    PrereqGridView[0, RowIndex].Value = 0;
                    break;
                case (int)Prereq.DependsOnType.Item:
                    PrereqGridView[0, RowIndex].Value = 1;
                    break;
                case (int)Prereq.DependsOnType.Location:
                    PrereqGridView[0, RowIndex].Value = 3;
                    break;
                case (int)Prereq.DependsOnType.LocationMap:
                    PrereqGridView[0, RowIndex].Value = 2;
                    break;
                case (int)Prereq.DependsOnType.Report:
                    PrereqGridView[0, RowIndex].Value = 4;
                    break;
            }
        }

        private void AdjustDependsOnName()
        {

            object dependantId = currentPrereq.Attributes["dependantid"];

            foreach (var depItem in dependsOnTypeCmbo.Items)
            {
                ScenarioDataObject item = depItem as ScenarioDataObject;
            }
        }

        /// <summary>
        /// Write the condition
        /// </summary>
        private void AdjustCondition()
        {
            // A missing "condition" attribute becomes 0 through Convert.ToInt32(null) before the
            // cast.
            Prereq.Condition prereqCondition = (Prereq.Condition)Convert.ToInt32(currentPrereq.Attributes["condition"]);

            string selectedConditionItem = string.Empty;
            // Keeps only the polarity of the condition: the three positive conditions give "has
            // been" and the three negative ones give "has not been". Any unmatched value leaves an
            // empty string.
            switch (prereqCondition)
            {
                case Prereq.Condition.HasBeen:                                          //..I done
                case Prereq.Condition.HasBeenCollected:                                 //..I collected
                case Prereq.Condition.HasBeenSubmittedAndScoredAbove:                   //..I want this report score >
                    selectedConditionItem = "has been";
                    break;
                case Prereq.Condition.HasNotBeen:                                       //..I want this item available if I have not examined it
                case Prereq.Condition.HasNotBeenCollected:                              //..I want this item available if I have not collected it
                case Prereq.Condition.HasNotBeenSubmittedAndScoredAbove:                //..I want this report to be available if I have not submitted it and score it above
                    selectedConditionItem = "has not been";
                    break;
                case Prereq.Condition.IsCurrentlyBeing:
                    selectedConditionItem = "is currently being";
                    break;
            }

            PrereqGridView[2, RowIndex].Value = selectedConditionItem;
        }

        private int DependsOnTypeIdx
        {
            // Reads the cell at the last recorded edit column of the current row, not a fixed
            // column, and converts it with StringUtils.ToInt.
            get { return StringUtils.ToInt(this.PrereqGridView[ColumnIndex, RowIndex].Value, 0); }
        }
        
        /// <summary>
        /// Write the condition
        /// </summary>
        private void AdjustWhatsDoneCombo()
        {
            
            Prereq.Condition prereqCondition = (Prereq.Condition)Convert.ToInt32(currentPrereq.Attributes["condition"]);
            
            string selectedConditionItem = string.Empty;
            // Picks the verb for the condition. Both collected conditions give "collected", and
            // both score conditions give "scored above". The plain conditions take the verb from
            // DependsOnTypeIdx; for example, 4 gives "submitted", while 3 (location) or any other
            // value falls to "visited".
            switch (prereqCondition)
            {

                case Prereq.Condition.HasBeenCollected:
                case Prereq.Condition.HasNotBeenCollected:                              //..I want this item available if I have not collected it
                    selectedConditionItem = "collected";
                    break;

                case Prereq.Condition.HasBeen:                                          //..I done
                case Prereq.Condition.HasNotBeen:                                       //..I want this item available if I have not examined it
                case Prereq.Condition.IsCurrentlyBeing:
                    switch (DependsOnTypeIdx)
                    {
                        case DependsOnItemIdx:
                            selectedConditionItem = "examined";
                            break;
                        case DependsOnActionIdx:
                            selectedConditionItem = "performed";
                            break;
                        case DependsOnLocationMapIdx:
                            selectedConditionItem = "viewed";
                            break;
                        case DependsOnReportIdx:
                            selectedConditionItem = "submitted";
                            break;
                        default:
                            selectedConditionItem = "visited";
                            break;
                    }
                    break;

                case Prereq.Condition.HasBeenSubmittedAndScoredAbove:                //..I want this report to be available if I have not submitted it and score it above   
                case Prereq.Condition.HasNotBeenSubmittedAndScoredAbove:
                    selectedConditionItem = "scored above";
                    break;
            }

            PrereqGridView[2, RowIndex].Value = selectedConditionItem;

        }

        private void showAdjusted()
        {
            string prereqSentence = string.Empty;
            // Index 0 starts the sentence with "to be available if " and any other selection with
            // "not available if ". The null check covers a combo with nothing selected.
            if (dependsOnAvailabilityCmbo2.SelectedItem != null)                    //..sanity check
                prereqSentence = dependsOnAvailabilityCmbo2.SelectedIndex.Equals(0) ? "to be available if " : "not available if ";

        }

        #region Windows Event Handlers
        private void all_SelectedIndexChanged(object sender, EventArgs e)
        {
            showAdjusted();
        }


        private void cancelBtn_Click(object sender, EventArgs e)
        {
            // The designer makes cancelBtn the form's CancelButton, so pressing Escape also clicks
            // it and reaches this handler.
            Dispose();
        }



        private void dependsOnAvailabilityCmbo_SelectedIndexChanged(object sender, EventArgs e)
        {
            showAdjusted();
        }

        private void dependsOnNameCmboSelectedIndexChanged(int dependsOnNameCmboItem)
        {
            // "collected" stays in the verb column's list only while this row's type cell holds
            // the item index (1). The Contains checks keep the entry from being added twice or
            // removed when absent.
            PrereqGridView.BeginEdit(true);
            
            //..add or remove collected under item
            bool isItemType = StringUtils.ToInt(this.PrereqGridView[0, RowIndex].Value, 0) == DependsOnItemIdx;
            if (isItemType && !whatsDoneCmbo.Items.Contains("collected"))
                whatsDoneCmbo.Items.Add("collected");
            else if (!isItemType && whatsDoneCmbo.Items.Contains("collected"))
                whatsDoneCmbo.Items.Remove("collected");

            showAdjusted();

        }

        private void dependsOnTypeCmboSelectedIndexChanged(int dependsOnTypeCmboitem)
        {
            // The column's Items list is shared by every row, so the old type's verbs and names
            // are cleared before the lists for the new type are added.
            PrereqGridView.BeginEdit(true);
            // Clears the verbs and names left from the previous type so they do not pile up.
            whatsDoneCmbo.Items.Clear();
            dependsOnNameCmbo.Items.Clear();

            if (DependsOnLocationIdx == dependsOnTypeCmboitem)
            {
                ArrayList locationItemStates = appManager.ScenarioTracker.GetAllLocations();

                foreach (Location location in locationItemStates)
                {
                    // Only locations whose PortalLocationMapId is an empty string are offered as
                    // names.
                    if (location.PortalLocationMapId == string.Empty)
                    {
                        dependsOnNameCmbo.Items.Add(location);
                    }
                }

                whatsDoneCmbo.Items.Add("visited");
            }
            else if (DependsOnItemIdx == dependsOnTypeCmboitem)
            {
                dependsOnNameCmbo.Items.AddRange(appManager.ScenarioTracker.GetAllItems().ToArray());

                // The verb list was just cleared, so the Contains test is false and "collected" is
                // added after "examined".
                whatsDoneCmbo.Items.Add("examined");
                //..add or remove collected under item
                if(!whatsDoneCmbo.Items.Contains("collected"))
                    whatsDoneCmbo.Items.Add("collected");
                else if (whatsDoneCmbo.Items.Contains("collected"))
                    whatsDoneCmbo.Items.Remove("collected");
            }
            else if (DependsOnActionIdx == dependsOnTypeCmboitem)
            {
                dependsOnNameCmbo.Items.AddRange(appManager.ScenarioTracker.GetAllActions().ToArray());

                whatsDoneCmbo.Items.Add("performed");
            }
            else if (DependsOnLocationMapIdx == dependsOnTypeCmboitem)
            {
                dependsOnNameCmbo.Items.AddRange(appManager.ScenarioTracker.GetAllLocationMaps().ToArray());

                whatsDoneCmbo.Items.Add("viewed");
            }
            else if (DependsOnReportIdx == dependsOnTypeCmboitem)
            {
                dependsOnNameCmbo.Items.AddRange(appManager.ScenarioTracker.GetAllReports().ToArray());

                // Reports get two verbs. Choosing "scored above" later reveals scoreTB for the
                // score threshold.
                whatsDoneCmbo.Items.Add("submitted");
                whatsDoneCmbo.Items.Add("scored above");
            }

            // When there are names, the row's name cell gets 0. The type cell then gets the chosen
            // index, and EndEdit commits the row.
            if (dependsOnNameCmbo.Items.Count > 0)
                this.PrereqGridView[1, RowIndex].Value = 0;

            this.PrereqGridView[0, RowIndex].Value = dependsOnTypeCmboitem;

            PrereqGridView.EndEdit();

        }


        private void okBtn_Click(object sender, EventArgs e)
        {

        }

        private void DependsOnOperatorCmbo_SelectedIndexChanged(object sender, EventArgs e)
        {
            showAdjusted();
        }

        private void whatsDoneCmboSelectedIndexChanged(string selectedItem)
        {
            PrereqGridView.BeginEdit(true);
            // scoreTB is hidden first, so it stays visible only when a score verb is chosen.
            scoreTB.Visible = false;  //..set the scoreTB field invisible

            switch (selectedItem)
            {

                case "scored below":
                case "scored above":                  //..start of report restrictor
                    scoreTB.Visible = true;
                    
                    // A stored "restrictor" is shown in the score box; without one, the box keeps
                    // its current text.
                    if (currentPrereq.Attributes["restrictor"] != null)
                    {
                        scoreTB.Text = currentPrereq.Attributes["restrictor"].ToString();
                    }
                    break;

                case "collected":
                case "submitted":
                    // "collected" and "submitted" offer two conditions. The observation verbs
                    // below also offer "is currently being". Any other verb leaves conditionCmbo
                    // unchanged.
                    conditionCmbo.Items.Clear();
                    conditionCmbo.Items.Add("has been");
                    conditionCmbo.Items.Add("has not been");
                    break;

                case "viewed":
                case "visited":
                case "examined":
                case "performed":
                    conditionCmbo.Items.Clear();
                    conditionCmbo.Items.Add("has been");
                    conditionCmbo.Items.Add("has not been");
                    conditionCmbo.Items.Add("is currently being");

                    break;

                default:
                    break;

            }

        }
        #endregion    //..windows event handlers


        private void score_TextChanged(object sender, EventArgs e)
        {
            // Removes every character that is not a digit, comma, plus or minus; for example,
            // "12a-" becomes "12-".
            scoreTB.Text = Regex.Replace(scoreTB.Text, "[^0-9,+,-]", "");
        }

        private void PrereqBuilder_SelectedIndexChanged(object sender, EventArgs e)
        {
            // sender is the grid's editing ComboBox, and the column comes from CellBeginEdit.
            // Column 0 refreshes the lists and stores the type index under "dependsontype". Column
            // 1 updates the verbs. Column 3 passes the chosen verb text, and other columns change
            // nothing here.
            switch (ColumnIndex)
            {
                case 0:
                    dependsOnTypeCmboSelectedIndexChanged(StringUtils.ToInt((sender as ComboBox).SelectedIndex, 0));
                    currentPrereq.Attributes["dependsontype"] = StringUtils.ToInt((sender as ComboBox).SelectedIndex, 0);
                    break;
                case 1:
                    dependsOnNameCmboSelectedIndexChanged(StringUtils.ToInt((sender as ComboBox).SelectedIndex, 0));
                    break;

                case 3:
                    if ((sender as ComboBox).SelectedItem != null)
                        whatsDoneCmboSelectedIndexChanged((sender as ComboBox).SelectedItem.ToString());
                    break;

                case 4:
                    break;
            }

            adjustToPrereq();
            showAdjusted();

        }


        private void PrereqGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The grid may hand back the same editing control for later cells, so the handler is
            // removed before it is added. This keeps a single subscription.
            if (e.Control is ComboBox)
            {
                (e.Control as ComboBox).SelectedIndexChanged -=
                    PrereqBuilder_SelectedIndexChanged;
                (e.Control as ComboBox).SelectedIndexChanged +=
                    PrereqBuilder_SelectedIndexChanged;
            }
        }

        private void PrereqGridView_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // This row is the one the Adjust methods and the type handlers write to through
            // RowIndex.
            RowIndex = e.RowIndex;
        }


        private void PrereqGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // This column is what PrereqBuilder_SelectedIndexChanged and DependsOnTypeIdx read
            // through ColumnIndex.
            ColumnIndex = e.ColumnIndex;
        }

        private void PrereqGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Starting the edit on a click shows the editing control, which then gets the handler
            // attached in PrereqGridView_EditingControlShowing.
            PrereqGridView.BeginEdit(true);
        }
        }
}
