/*
 * Dialog for building the dependency conditions of one scenario object. Each grid row holds an
 * object type, an object, a condition phrase, a what's-done phrase, an optional score, parentheses
 * and a joining operator. The grid is bound through bsConditions to the public Conditions list, so
 * cell edits land directly in DependsOnCondition objects that the Save handler later reads. A
 * PrereqsPanel supplies the object's name and type and receives the results. The ScenarioTracker
 * of the ApplicationManager supplies the objects offered in the name column. Cell-edit handlers
 * swap the shared combo-column lists, store object ids instead of names, rebuild the sentence
 * preview and enable or disable Save and Add; Save turns each row into a Prereq of numeric codes
 * plus the score text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using GalveZa.Application.Gui.Forms;
using ZenneNexPCommon.Application.Core;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Utils;




namespace GalveZa.Application.Gui.Forms
{
    /// <summary>
    /// MultiPrereqBuilder is the canonical prerequisites, or dependants, 
    /// builder for the ScenarioBuilder Authoring Tool. Use this class
    /// to create new prerequisites, but note that it expects its client
    /// class to provide it with the ability to check scenario objects
    /// for addition or deletion to internal structures in a way that
    /// makes sense for their client class. To do this, the client class
    /// should implement several helper functions that ask detailed
    /// questions about what to do with scenario objects, which objects
    /// to list, and how to evaluate prerequisite conditions when the
    /// user is finished working with the builder tool.
    /// </summary>
    public partial class MultiPreReqBuilder : System.Windows.Forms.Form
    {
        #region Fields

        private const int DependsOnActionIdx = 0;
        private const int DependsOnItemIdx = 1;
        private const int DependsOnLocationMapIdx = 2;
        private const int DependsOnLocationIdx = 3;
        private const int DependsOnReportIdx = 4;
        private const int DependsOnavailabilityAIdx = 5;
        private const int DependsOnOperatorIdx = 6;

        protected ScenarioDataObject currentScenObj;
        private PrereqsPanel prereqPanel;
        private ApplicationManager appManager;
        private string scenObjName;
        private string scenObjType;

        /// <summary>
        /// Rows of the grid. The Load handler binds bsConditions to this list. The editing
        /// constructor replaces it with the caller's list, so grid edits change the caller's
        /// DependsOnCondition objects in place.
        /// </summary>
        public List<DependsOnCondition> Conditions = new List<DependsOnCondition>();
        
        /// <summary>
        /// These lists serve as DataSource of the combo columns. They are cleared and refilled in
        /// place, so every column that already points at one of them sees the new contents.
        /// </summary>
        private List<String> itemsWhatsDone = new List<String>();
        private List<String> itemsOprator = new List<String>();
        private List<String> itemsOperator = new List<String>();
        private List<String> itemsParanthesis = new List<String>();
        /// <summary>
        /// Only ever cleared in this class, so setFirstValues writes null into the name cell.
        /// </summary>
        private List<ScenarioDataObject> itemsName = new List<ScenarioDataObject>();
        private List<Object> itemsCondition = new List<Object>();
        /// <summary>
        /// Rebuilt from scratch on every Save click before it is handed to the panel.
        /// </summary>
        private List<Prereq> lstPrereq =  new List<Prereq>();
        /// <summary>
        /// Set only by the editing constructor. On Save it makes prereqPanel.RemoveAll run before
        /// the rebuilt list is added.
        /// </summary>
        private bool editingPrereq = false;


        // this flag signals whether anything has changed
        // since the prerequisite builder was instantiated.
        private bool IsModified = false;

        // the value of the name cell when its edit began.
        private string oldValue = String.Empty;
        
        #endregion Fields

        #region Default Constructor

        /// <summary>
        /// Both other constructors chain here. Rows are sized to all their cells and may be resized
        /// by the user, and the availability choice starts at "available".
        /// </summary>
        public MultiPreReqBuilder()
        {
            InitializeComponent();
            this.ShowIcon = false;
            this.grdConditions.AutoGenerateColumns = false;
            this.grdConditions.AllowUserToResizeRows = true;
            this.grdConditions.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            
            //make every row resizable
            foreach (DataGridViewRow row in grdConditions.Rows)
            { 
                row.Resizable = DataGridViewTriState.True; 
            }
            this.dependsOnAvailabilityCmbo.SelectedItem = "available";
        }

        #endregion default constructor

        #region OverloadedConstructors

        /// <summary>
        /// Used for a new prerequisite: Conditions stays empty and Save stays disabled until
        /// setButtons finds a complete condition. The label text formatted here is overwritten by
        /// the Load handler.
        /// </summary>
        public MultiPreReqBuilder(PrereqsPanel prPanel, ApplicationManager appMan) : this()
        {
            appManager = appMan;
            prereqPanel = prPanel;
            scenObjName = prereqPanel.GetScenObjShortName();
            scenObjType = prereqPanel.GetScenObjType();
            prSentenceLbl1.Text = string.Format(prSentenceLbl1.Text, this.scenObjType, this.scenObjName);
        }



        /// <summary>
        /// Opens the builder on existing conditions with Save enabled at once. The caller's list is
        /// normalised in place: every row but the last gets an operator, and every empty
        /// parenthesis cell gets "-".
        /// </summary>
        public MultiPreReqBuilder(List<DependsOnCondition> conditions,
                              PrereqsPanel prPanel,
                              ApplicationManager appMan,
                              Prereq editPrereq,
                              string Availability)
            : this()
        {
            appManager = appMan;
            prereqPanel = prPanel;
            scenObjName = prereqPanel.GetScenObjShortName();
            scenObjType = prereqPanel.GetScenObjType();

            // Index 0 is "available". Only an Availability string equal to the NotAvailable
            // member's name selects index 1; any other string, null included, keeps 0.
            dependsOnAvailabilityCmbo.SelectedIndex = 0;
            if (Availability == ((Prereq.DependsOnAvailability)Prereq.DependsOnAvailability.NotAvailable)
                                                                               .ToString()) 
            dependsOnAvailabilityCmbo.SelectedIndex = 1;
            
            // Runs before the normalisation loops below, so the first preview shows the conditions
            // exactly as passed in. It runs after the availability choice, so the sentence reads
            // the right availability.
            setadjustedSentence(conditions);

            editingPrereq = true;
            okBtn.Text = "Save changes";
            okBtn.Enabled = true;
            cancelBtn.Text = "Cancel changes";
            Conditions = conditions;



            //get attributes for editing
            int opr = 1;
            // opr counts from 1, so the test opr != conditions.Count spares the last condition.
            // Example: with three conditions whose operators are all "-", the first two get the
            // And member's name and the third keeps "-".
            foreach (DependsOnCondition condition in conditions)
            {
                DependsOnCondition currentPrereq = condition;
                if ((opr != conditions.Count) && (currentPrereq.Operator == "-"))
                    currentPrereq.Operator = ((Prereq.DependsOnOperator)Prereq.DependsOnOperator.And).ToString();
                opr++;
            }

            // Empty or null parentheses become "-", which is one of the values in the parenthesis
            // columns' lists.
            foreach (DependsOnCondition condition in conditions)
            {
                DependsOnCondition currentPrereq = condition;
                if ((String.IsNullOrEmpty(currentPrereq.FirstParanthesis)))
                    currentPrereq.FirstParanthesis = "-";
                if ((String.IsNullOrEmpty(currentPrereq.LastParanthesis)))
                    currentPrereq.LastParanthesis = "-";
            }
        }

       #endregion OverloadedConstructors

        #region Public_methods

        /// <summary>
        /// SetAllConditions fills the what's-done and condition columns with every phrase before
        /// binding. Stored values of rows of any type are then found in the column lists instead of
        /// raising grdConditions_DataError.
        /// </summary>
        private void MultiPreReqBuilder_Load(object sender, EventArgs e)
        {
            prSentenceLbl1.Text = prSentenceLbl1.Text = string.Format("I want this  {0} : {1}", this.scenObjType, this.scenObjName);
            SetAllConditions();
            // bsConditions wraps the same Conditions list object, so the navigator's add and
            // delete buttons change that list directly.
            bsConditions.DataSource = Conditions;
            // Mono ties the grid's columns to the row properties only when the grid itself is bound.
            grdConditions.DataSource = null;
            grdConditions.DataSource = bsConditions;
            
        }

        /// <summary>
        /// Checks the parentheses, rebuilds lstPrereq from Conditions row by row and passes it to
        /// the panel. When the parentheses do not balance, only a message is shown and the dialog
        /// stays open.
        /// </summary>
        private void okBtn_Click(object sender, EventArgs e)
        {

            int scoreAs;
            lstPrereq.Clear();

            int closedParanthesis = 0;
            int openParanthesis = 0;

            // Counts "(" and ")" across both parenthesis columns of all rows and compares only the
            // totals, not their order. Example: a row with "(" first and a later row with ")" last
            // give one open and one closed, which passes.
            foreach (DependsOnCondition condition in Conditions)
            {
                if (condition.FirstParanthesis == ")") closedParanthesis++;
                if (condition.LastParanthesis == ")") closedParanthesis++;
                if (condition.FirstParanthesis == "(") openParanthesis++;
                if (condition.LastParanthesis == "(") openParanthesis++;
            }

            if (closedParanthesis == openParanthesis)
            {
                if(editingPrereq) prereqPanel.RemoveAll();
                for (int itemIndex = 0; itemIndex < Conditions.Count; itemIndex++)
                {
                    DependsOnCondition currentPrereq = Conditions[itemIndex];

                    Prereq newPrereq = new Prereq();
                    // The score is read from the grid cell at the same index as the condition, so
                    // grid rows must stay in Conditions order. An empty cell becomes the empty
                    // string.
                    object restrictor = grdConditions["colScoredAbove", itemIndex].Value == null ?
                        String.Empty : grdConditions["colScoredAbove", itemIndex].Value;

                    newPrereq.Attributes["restrictor"] = restrictor.ToString(); //gets score
                    newPrereq.Attributes["dependsontype"] = getAttribKeyDependOnType(currentPrereq.Type); //get value of depend type
                    newPrereq.Attributes["DependsOnFirstPranthesis"] = getAttribKeyDependsOnParanthesis(currentPrereq.FirstParanthesis);
                    //get availability
                    newPrereq.Attributes["dependavailability"] = getAttribKeyDependOnAvailability(dependsOnAvailabilityCmbo.SelectedIndex);
                    
                    scoreAs = 0;//for restrictor
                    // Condition and WhatsDone together pick one code; the score text is passed so
                    // that "scored above" rows can parse it.
                    newPrereq.Attributes["condition"] = getAttribKeyCondition(currentPrereq.Condition,
                                                                                        currentPrereq.WhatsDone, 
                                                                                        restrictor.ToString(), 
                                                                                        out scoreAs);
                    // Only rows before the last get a real operator code. The last row always gets
                    // Nothing, whatever its operator cell shows.
                    newPrereq.Attributes["dependonOperator"] = getAttribKeyDependsOnOperator(currentPrereq.Operator, 
                                                                                               itemIndex < (Conditions.Count - 1));
                    newPrereq.Attributes["DependsOnLastPranthesis"] = getAttribKeyDependsOnParanthesis(currentPrereq.LastParanthesis);
                    // ObjectName holds the UniqueID string once grdConditions_CellEndEdit has
                    // mapped it. It is matched against the tracker's objects of the row's type,
                    // and the result is 0 when nothing matches.
                    newPrereq.Attributes["dependantid"] = getAttribKeyDependOnId(currentPrereq);
                    lstPrereq.Add(newPrereq);
                }


                // The panel receives the whole list in one call. Its list box is then updated with
                // the availability text as shown in the combo.
                prereqPanel.AddPrereqs(this.scenObjName, lstPrereq);
                prereqPanel.ModifyPrerequisiteListBox(this.scenObjName, dependsOnAvailabilityCmbo.SelectedItem.ToString());
                
                this.Close();
            }
            else
                MessageBox.Show("Error in Paranthesises !");

        }

        /// <summary>
        /// Closes without calling the panel. Values already edited in the grid remain in the
        /// DependsOnCondition objects, which the editing constructor shares with its caller.
        /// </summary>
        private void cancelBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Before a name or what's-done cell opens, narrows that column's list to the type in
        /// column 1. Column indices: 0 first parenthesis, 1 type, 2 name, 3 condition, 4 what's
        /// done, 5 score, 6 last parenthesis, 7 operator.
        /// </summary>
        private void grdConditions_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // This function is to prevent the need for users to scroll to see
            // all available options for the contents of fields they're trying
            // to edit.

            oldValue = e.ColumnIndex == 2 ? grdConditions[e.ColumnIndex, e.RowIndex].Value as String : "";
            // Narrowing happens only when the edited cell already holds a value. An empty name or
            // what's-done cell keeps the column's current list.
            if (grdConditions[e.ColumnIndex, e.RowIndex].Value != null)
            {
                if (e.ColumnIndex == 2)
                    getNamesByType(grdConditions[1, e.RowIndex].Value as String);
                else if (e.ColumnIndex == 4)
                    getConditionByType(grdConditions[1, e.RowIndex].Value as String);
            }
            // Mono gives a column's DataSource to its template only, not to its cells as .NET does.
            DataGridViewComboBoxColumn column = grdConditions.Columns[e.ColumnIndex] as DataGridViewComboBoxColumn;
            if (null != column && null != column.DataSource)
            {
                DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)grdConditions[e.ColumnIndex, e.RowIndex];
                cell.DisplayMember = column.DisplayMember;
                cell.ValueMember = column.ValueMember;
                cell.DataSource = column.DataSource;
            }
        }
               
        /// <summary>
        /// Acts on the finished edit by column. Then, for every column, it refreshes the buttons
        /// and the sentence preview and widens the phrase lists again.
        /// </summary>
        private void grdConditions_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 1)
            {
                string type = grdConditions[e.ColumnIndex, e.RowIndex].Value as String;
                if (!string.IsNullOrEmpty(type))
                {

                    // i is the type's position in colType's list: "the action" 0, "the item" 1,
                    // "the location map" 2, "the location" 3, "the report" 4. It is passed on as a
                    // DependsOnableType value.
                    int i = this.colType.Items.IndexOf(grdConditions[e.ColumnIndex, e.RowIndex].Value);
                    // The rows are captured before the column lists are swapped and written back
                    // afterwards. Then the edited row is reset to the first choice of each
                    // narrowed list.
                    var rowsItems = GetRowValues();
                    FillNameAndWhatsDoneAndConditionValues(i);
                    ModifyCells(rowsItems);
                    setFirstValues(e.RowIndex);
                }
            }

            // Mono's combo cell keeps the name shown, not its ValueMember: the name is turned back into the id.
            if (e.ColumnIndex == 2)
            {
                // Looks up the shown name among the pairs for the row's type. FirstOrDefault
                // yields a pair with a null Key when none matches, and the cell is then left as it
                // is.
                var named = GetNamesList(colType.Items.IndexOf(grdConditions[1, e.RowIndex].Value)).FirstOrDefault(i => i.Key == grdConditions[2, e.RowIndex].Value as string);
                if (named.Key != null) grdConditions[2, e.RowIndex].Value = named.Value;
            }

            // hnadle the restrictor, in this case the score that tells whether a user will essentially receive credit for an activity
            if (e.ColumnIndex == 5) Conditions[e.RowIndex].Restrictor = grdConditions[e.ColumnIndex, e.RowIndex].Value as string;
            
            // Runs after every edit. setButtons may turn missing operators into And before the
            // preview is rebuilt. SetAllConditions then widens the what's-done and condition lists
            // again, undoing any narrowing the edit caused.
            setButtons();
            setadjustedSentence(Conditions);
            SetAllConditions();
        }

        private void grdConditions_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Adding stays disabled after entering a row until setButtons finds every condition
            // complete.
            bindingNavigatorAddNewItem.Enabled = false;
            try
            {
                // IsModified is never reset in this class. The cell rewrite therefore runs on the
                // first row entry only, and not at all once a delete has set the flag.
                if (!IsModified)
                {
                    IsModified = true;
                    var rowsItems = GetRowValues();
                    ModifyCells(rowsItems);
                }
            }
            catch { }
         }

        /// <summary>
        /// Handling this event keeps the grid's own error dialog from appearing, for example for a
        /// combo value absent from its column's list. Cancel also abandons the operation that
        /// failed.
        /// </summary>
        private void grdConditions_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// Name cells store the UniqueID string, and this handler shows the matching name instead.
        /// Example: a stored id whose pair is (Lamp, id) displays Lamp; an id not among that type's
        /// objects is shown as stored.
        /// </summary>
        private void grdConditions_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == 2)
            {
                if (grdConditions[1, e.RowIndex].Value != null)
                {
                    List<KeyValuePair<string, string>> namesList =
                        GetNamesList(colType.Items.IndexOf(grdConditions[1, e.RowIndex].Value));
                    var item =
                        namesList.SingleOrDefault(
                            i => i.Value == (string)grdConditions[e.ColumnIndex, e.RowIndex].Value);
                    if (item.Key != null)
                        e.Value = item.Key;
                }
            }
        }

        /// <summary>
        /// The BindingNavigator adds the new row through bsConditions itself, and this handler then
        /// re-checks the conditions. With one condition or none it changes nothing. Otherwise any
        /// condition with an empty field disables both Add and Save, and Save ends up enabled only
        /// when every condition is filled.
        /// </summary>
        private void bindingNavigatorAddNewItem_Click(object sender, EventArgs e)
        {
            var allRows = Conditions.Select(
                    c => new
                    {
                        c.Type,
                        c.WhatsDone,
                        c.Operator,
                        c.ObjectName,
                        c.Condition
                    }
                    ).ToList();
            if (allRows.Count > 1)
            {
                foreach (var item in allRows)
                {
                    if (String.IsNullOrEmpty(item.Condition) ||
                        String.IsNullOrEmpty(item.Type) ||
                        String.IsNullOrEmpty(item.ObjectName) ||
                        String.IsNullOrEmpty(item.WhatsDone) ||
                        String.IsNullOrEmpty(item.Operator))
                    {
                        bindingNavigatorAddNewItem.Enabled = false;
                        okBtn.Enabled = false;
                        return;
                    }
                    else okBtn.Enabled = true;
                }
            }
        }

        /// <summary>
        /// The navigator removes the current condition itself. The flag set here stops later row
        /// entries from rewriting cells in grdConditions_RowEnter.
        /// </summary>
        private void bindingNavigatorDeleteItem_Click(object sender, EventArgs e)
        {
            IsModified = true;
        }
        #endregion Public_methods

        #region Private methods

        /// <summary>
        /// Builds (name, UniqueID string) pairs sorted by name from the tracker list chosen by a
        /// DependsOnableType value. A value that matches no case, such as -1 from IndexOf on an
        /// unknown or null type, gives an empty list.
        /// </summary>
        private List<KeyValuePair<string, string>> GetNamesList(int dependsOnTypeValue)
        {
            var listResult = new List<ScenarioDataObject>();
            switch (dependsOnTypeValue)
            {
                case (int)Prereq.DependsOnableType.Location:
                {
                    var listAllLoc = appManager.ScenarioTracker.GetAllLocations();
                    
                    foreach (Location locItem in listAllLoc)
                        if(locItem.PortalLocationMapId == "") 
                            listResult.Add(locItem);

                    break;
                }
                case (int)Prereq.DependsOnableType.Item:
                {
                    var listAllItem = appManager.ScenarioTracker.GetAllItems().ToArray();
                    foreach (var itemEl in listAllItem)
                    {
                        var currentItem = (ScenarioDataObject)itemEl;
                        listResult.Add(currentItem);
                    }

                    break;
                }
                case (int)Prereq.DependsOnableType.Action:
                {
                    var listAllActions = appManager.ScenarioTracker.GetAllActions().ToArray();
                    foreach (var item in listAllActions)
                    {
                        var currentAction = (ScenarioDataObject)item;
                        listResult.Add(currentAction);
                    }
                    break;
                }
                case (int)Prereq.DependsOnableType.Map:
                {
                    var listAllMaps = appManager.ScenarioTracker.GetAllLocationMaps().ToArray();
                    foreach (var itemMap in listAllMaps)
                    {
                        var currentItem = (ScenarioDataObject)itemMap;
                        listResult.Add(currentItem);
                    }
                    break;
                }
                case (int)Prereq.DependsOnableType.Report:
                {
                    var listAllReports = appManager.ScenarioTracker.GetAllReports().ToArray();
                    foreach (var itemReport in listAllReports)
                    {
                        var currentItem = (ScenarioDataObject)itemReport;
                        listResult.Add(currentItem);
                    }
                    break;
                }

            }

            var listResultToList = (List<KeyValuePair<string, string>>)listResult.Cast<ScenarioDataObject>().Select(o => new KeyValuePair<string, string>(o.Attributes["name"].ToString(),
                       o.UniqueID.ToString())).OrderBy(o => o.Key).ToList();

            return listResultToList;
        }

        /// <summary>
        /// Refills the shared lists and points every combo column except Type at them, narrowed for
        /// one object type. The condition, operator and parenthesis lists are the same for every
        /// type, except that reports drop "is currently being".
        /// </summary>
        private void FillNameAndWhatsDoneAndConditionValues(int dependsOnTypeValue)
        {
            itemsName.Clear();
            itemsParanthesis.Clear();
            itemsWhatsDone.Clear();
            itemsOperator.Clear();
            itemsCondition.Clear();
            this.colScoredAbove.ReadOnly = false;

            itemsCondition.Add("has been");
            itemsCondition.Add("has not been");
            itemsCondition.Add("is currently being");

            itemsOperator.Add("-");
            itemsOperator.Add("AND");
            itemsOperator.Add("OR");

            itemsParanthesis.Add("-");
            itemsParanthesis.Add("(");
            itemsParanthesis.Add(")");

            switch (dependsOnTypeValue)
            {
                case (int)Prereq.DependsOnableType.Location:
                {
                    itemsWhatsDone.Add("viewed");
                    break;
                }
                case (int)Prereq.DependsOnableType.Item:
                {
                    itemsWhatsDone.Add("examined");
                    itemsWhatsDone.Add("collected");
                    break;
                }
                case (int)Prereq.DependsOnableType.Action:
                {
                    itemsWhatsDone.Add("performed");
                    break;
                }
                case (int)Prereq.DependsOnableType.Map:
                {
                    itemsWhatsDone.Add("visited");
                    break;
                }
                case (int)Prereq.DependsOnableType.Report:
                {
                    itemsWhatsDone.Add("submitted");
                    itemsWhatsDone.Add("scored above");
                    itemsCondition.Remove("is currently being") ;
                    this.colScoredAbove.ReadOnly=false;
                    break;
                }
            }

            // these functions set up our widget so that it displays the
            // names of items the user can use to build a prerequisite
            this.colName.DataSource = GetNamesList(dependsOnTypeValue);
            // Always true right after the assignment, so the name column shows Key and stores
            // Value, the UniqueID string.
            if (this.colName.DataSource != null)
            {
                this.colName.DisplayMember = "Key";
                this.colName.ValueMember = "Value";
            }

            this.colCondition.DataSource = itemsCondition;
            this.colWhatsDone.DataSource = itemsWhatsDone;
            this.colOperator.DataSource = itemsOperator;
            // Both parenthesis columns share one list object, so refilling it changes the choices
            // of both.
            this.colFirstParanthesis.DataSource = itemsParanthesis;
            this.colLastParanthesis.DataSource = itemsParanthesis;
        }

        /// <summary>
        /// Collects every grid row except the last one, as the grid's own DataGridViewRow objects
        /// rather than copies of their values.
        /// </summary>
        private List<DataGridViewRow> GetRowValues()
        {
            List<DataGridViewRow> listRowsItems = new List<DataGridViewRow>();
            for (int index = 0; index < grdConditions.Rows.Count - 1; index++)
            {
                listRowsItems.Add(grdConditions.Rows[index]);
            }
            return listRowsItems;
        }

        /// <summary>
        /// Writes the cells of each captured row, by position 0 to 7, back into the grid row with
        /// the same index. Because GetRowValues returns the grid's own rows, each cell is given the
        /// value it already holds.
        /// </summary>
        private void ModifyCells(List<DataGridViewRow> rowsItems)
        {
            for (int i = 0; i < rowsItems.Count; i++)
            {
                grdConditions["colFirstParanthesis", i].Value = rowsItems[i].Cells[0].Value;
                grdConditions["colType", i].Value = rowsItems[i].Cells[1].Value;
                grdConditions["colName", i].Value = rowsItems[i].Cells[2].Value;
                grdConditions["colCondition", i].Value = rowsItems[i].Cells[3].Value;
                grdConditions["colWhatsDone", i].Value = rowsItems[i].Cells[4].Value;
                grdConditions["colScoredAbove", i].Value = rowsItems[i].Cells[5].Value;
                grdConditions["colLastParanthesis", i].Value = rowsItems[i].Cells[6].Value;
                grdConditions["colOperator", i].Value = rowsItems[i].Cells[7].Value;
            }
        }

        /// <summary>
        /// Resets a row after a type change. The name becomes null, condition "has been", what's
        /// done the type's first phrase (for example "examined" for an item), and operator and last
        /// parenthesis "-". The first parenthesis and score cells keep their values.
        /// </summary>
        private void setFirstValues(int RowIndex)
        {
            grdConditions["colName", RowIndex].Value = itemsName.FirstOrDefault();
            grdConditions["colCondition", RowIndex].Value = itemsCondition.FirstOrDefault();
            grdConditions["colWhatsDone", RowIndex].Value = itemsWhatsDone.FirstOrDefault();
            grdConditions["colOperator", RowIndex].Value = itemsOperator.FirstOrDefault();
            grdConditions["colLastParanthesis", RowIndex].Value = itemsParanthesis.FirstOrDefault();
        }

        /// <summary>
        /// Maps the type phrase to its DependsOnableType and reloads colName. An unknown phrase
        /// leaves the current DataSource in place, and the display and value members are set again
        /// either way.
        /// </summary>
        private void getNamesByType(String cellvalue)
        {
            switch (cellvalue)
            {
                case "the item":
                    {
                        colName.DataSource = GetNamesList((int)Prereq.DependsOnableType.Item);
                        break;
                    }

                case "the location map":
                    {
                        colName.DataSource = GetNamesList((int)Prereq.DependsOnableType.Map);
                        break;
                    }

                case "the location":
                    {
                        colName.DataSource = GetNamesList((int)Prereq.DependsOnableType.Location);
                        break;
                    }

                case "the action":
                    {
                        colName.DataSource = GetNamesList((int)Prereq.DependsOnableType.Action);
                        break;
                    }

                case "the report":
                    {
                        colName.DataSource = GetNamesList((int)Prereq.DependsOnableType.Report);
                        break;
                    }
            }
            if (colName.DataSource != null)
            {
                colName.DisplayMember = "Key";
                colName.ValueMember = "Value";
            }
        }

        /// <summary>
        /// Rebuilds itemsWhatsDone in place for one type phrase, and an unknown phrase leaves it
        /// empty. The report case also keeps the score column editable.
        /// </summary>
        private void getConditionByType(String cellvalue)
        {
            itemsWhatsDone.Clear();
            switch (cellvalue)
            {
                case "the location":
                    {
                        itemsWhatsDone.Add("viewed");
                        break;
                    }
                case "the item":
                    {
                        itemsWhatsDone.Add("examined");
                        itemsWhatsDone.Add("collected");
                        break;
                    }
                case "the action":
                    {
                        itemsWhatsDone.Add("performed");
                        break;
                    }
                case "the location map":
                    {
                        itemsWhatsDone.Add("visited");
                        break;
                    }
                case "the report":
                    {
                        itemsWhatsDone.Add("submitted");
                        itemsWhatsDone.Add("scored above");
                        this.colScoredAbove.ReadOnly = false;
                        break;
                    }
            }

            colWhatsDone.DataSource = itemsWhatsDone;
        }

        /// <summary>
        /// Gives the what's-done and condition columns every phrase that any type uses, so each
        /// row's stored phrase is in the list whatever its type. It is called on Load and after
        /// each cell edit.
        /// </summary>
        private void SetAllConditions()
        {
            itemsWhatsDone.Clear();
            itemsWhatsDone.Add("viewed");
            itemsWhatsDone.Add("examined");
            itemsWhatsDone.Add("collected");
            itemsWhatsDone.Add("performed");
            itemsWhatsDone.Add("visited");
            itemsWhatsDone.Add("submitted");
            itemsWhatsDone.Add("scored above");

            colWhatsDone.DataSource = itemsWhatsDone;

            itemsCondition.Clear();
            itemsCondition.Add("has been");
            itemsCondition.Add("has not been");
            itemsCondition.Add("is currently being");
            colCondition.DataSource = itemsCondition;
        }

        /// <summary>
        /// Turns the type phrase into the code saved under "dependsontype". A null or unknown
        /// phrase falls through to the Action code.
        /// </summary>
        private static Int32 getAttribKeyDependOnType(string conditionType)
        {
            switch (conditionType)
            {
                #region Actual code
                    
                case "the action":
                    return (int)Prereq.DependsOnableType.Action;

                case "the item":
                    return (int)Prereq.DependsOnableType.Item;

                case "the location map":
                    return (int)Prereq.DependsOnableType.Location;

                case "the location":
                    return (int)Prereq.DependsOnableType.Map;

                case "the report":
                    return (int)Prereq.DependsOnableType.Report;

                #endregion
            }

            return (int)Prereq.DependsOnableType.Action;
        }

        /// <summary>
        /// Index 0 of the combo gives Available. Any other index, including -1 with nothing
        /// selected, gives NotAvailable.
        /// </summary>
        private static Int32 getAttribKeyDependOnAvailability(int availability)
        {
            return availability.Equals(0) ? (int)Prereq.DependsOnAvailability.Available : (int)Prereq.DependsOnAvailability.NotAvailable;
        }

        private static Int32 getAttribKeyCondition(string cond, string whatsDone, string scoreText, out int score)
        {
            // An unknown or null condition phrase returns 0 with score 0. "is currently being"
            // gives IsCurrentlyExaming whatever was done.
            int res = 0;
            score = 0;

            switch (cond)
            {
                #region Actual code
                // "has been" gives Collected, ScoredAbove or IsViewed, and "has not been" mirrors
                // it with NotCollected, ScoreBelow or NotIsViewed. Phrases such as "examined",
                // "viewed" or "submitted" all fall to the viewed codes.
                case "has been":
                    if (whatsDone == "collected")
                    {
                        res = (int)Prereq.DependsOnCondition.Collected;
                    }
                    else
                    {
                        if (whatsDone == "scored above")
                        {
                            res = (int)Prereq.DependsOnCondition.ScoredAbove;
                            // Example: "has been" with "scored above" and the text "75" gives
                            // ScoredAbove and score 75. Text that does not parse, such as "" or
                            // "7a", leaves score at 0.
                            int.TryParse(scoreText, out score);
                        }
                        else
                            res = (int)Prereq.DependsOnCondition.IsViewed;
                    }
                    break;

                case "has not been":
                    if (whatsDone == "collected")
                    {
                        res = (int)Prereq.DependsOnCondition.NotCollected;
                    }
                    else
                    {
                        if (whatsDone == "scored above")
                        {
                            res = (int)Prereq.DependsOnCondition.ScoreBelow;
                            int.TryParse(scoreText, out score);
                        }
                        else
                            res = (int)Prereq.DependsOnCondition.NotIsViewed;
                    }
                    break;

                case "is currently being":
                    res = (int)Prereq.DependsOnCondition.IsCurrentlyExaming;
                    break;

                #endregion
            }

            return res;
        }

        /// <summary>
        /// Example with three conditions: indices 0 and 1 pass true, so "AND" and "OR" map to their
        /// codes and any other text, "-" included, gives Nothing. Index 2 passes false and always
        /// gets Nothing.
        /// </summary>
        private static Int32 getAttribKeyDependsOnOperator(string op, bool shouldAddOperator)
        {
            if (shouldAddOperator)
            {
                switch (op)
                {
                    case "AND":
                        return (int)Prereq.DependsOnOperator.And;

                    case "OR":
                        return (int)Prereq.DependsOnOperator.Or;

                    default:
                        return (int)Prereq.DependsOnOperator.Nothing;

                }
            }
            return (int)Prereq.DependsOnOperator.Nothing;
        }

        /// <summary>
        /// Anything other than "(" or ")", such as "-" or null, is saved as Nothing.
        /// </summary>
        private static Int32 getAttribKeyDependsOnParanthesis(string op)
        {
            switch (op)
            {
                case "(":
                    return (int)Prereq.DependsOnParenthesis.Open;

                case ")":
                    return (int)Prereq.DependsOnParenthesis.Close;
            }
            return (int)Prereq.DependsOnParenthesis.Nothing;
        }

        /// <summary>
        /// ObjectName is compared with each pair's Value, the UniqueID string, and a match is
        /// parsed with StringUtils.ToInt defaulting to 0. When nothing matches, the result is also
        /// 0.
        /// </summary>
        private int getAttribKeyDependOnId(DependsOnCondition condition)
        {
            var namesList = GetNamesList(colType.Items.IndexOf(condition.Type));
            var nameSelected =
                namesList.SingleOrDefault(
                    i => i.Value == condition.ObjectName.ToString());
            if (nameSelected.Key != null)
                return StringUtils.ToInt(nameSelected.Value, 0);
            return 0;
        }

//The results of the function is to set the sentence display to show the prerequisite
//for the user to see as the user is constructing the prerequisite.
        private void setadjustedSentence(List<DependsOnCondition> conditions)
        {
            // The sentence follows the combo index: 0 reads "available", and anything else reads
            // "not available".
            var availability = StringUtils.ToInt(dependsOnAvailabilityCmbo.SelectedIndex) == 0 ? "available" : "not available";
            string adjustedSentece = scenObjType + " is ";
            adjustedSentece = adjustedSentece + availability + " if ";

            // Each condition becomes one line. Example: scenObjType "report", available, and a row
            // with "(", an item named Lamp, "has been", "collected", last parenthesis "-" and
            // operator "AND" yields "report is available if  ( Lamp has been collected AND "
            // followed by a line break.
            foreach (var item in conditions)
            {
                // add paren
                switch (item.FirstParanthesis)
                {
                    case "(":
                        {
                            adjustedSentece += " ( ";
                            break;
                        }
                    case ")":
                        {
                            adjustedSentece += " ) ";
                            break;
                        }
                }

                // if the objType the condition is about is empty, skip it
                if (item.Type != null)
                {                    
                    // add construct around, the name of, the thing the contituions talks about
                    var namesList = GetNamesList(colType.Items.IndexOf(item.Type));
                    // A name not found among the type's objects adds nothing, so the condition
                    // phrase follows the previous text directly.
                    var nameSelected = namesList.SingleOrDefault(i => i.Value == item.ObjectName);
                    if (nameSelected.Key != null)
                        adjustedSentece = adjustedSentece + nameSelected.Key;
                }
               
                // add rest of sentence, the thing the thing the condition talks about
                adjustedSentece = adjustedSentece + " " + item.Condition + " "
                                                      + item.WhatsDone + " ";
                
                // if it's a scored above condition, add the thing
                if (!string.IsNullOrEmpty(item.Restrictor)
                    && item.WhatsDone == "scored above")
                {
                    // The score appears only on "scored above" rows with a restrictor, giving for
                    // example "has been scored above  80".
                    adjustedSentece = adjustedSentece + " " + item.Restrictor + " ";
                }

                //add paren
                switch (item.LastParanthesis)
                {
                    case "(": adjustedSentece += " ( "; break;
                    case ")": adjustedSentece += " ) "; break;
                }
                // add and/or/etc
                if (item.Operator != "-")
                    adjustedSentece = adjustedSentece + item.Operator + " ";

                //make new line in adjusted sentence panel
                adjustedSentece += "\r\n";
            }
            
            panelSentence.AutoScroll = true;
            adjustedSentence.Text = adjustedSentece;
            
        }

        /// <summary>
        /// The buttons are enabled only while every condition is complete: the loop stops at the
        /// first incomplete one. "-" counts as a filled operator.
        /// </summary>
        private void setButtons()
        {
            //if no conditions nothing to do so return
            if (Conditions.Count <= 0) return;
            //if more then one set operators by default
            if (Conditions.Count > 1) if (!ValidateOprator(Conditions)) return;

            //if not enough conditions, there cannot be a save or a new condition
            if (Conditions.Count < 1) return;

            //then test for incomplete conditions
            foreach (DependsOnCondition cond in Conditions)
            {
                // With two or more conditions, ValidateOprator has already replaced "-" with And
                // on every row but the last. So only empty fields stop this loop.
                if (String.IsNullOrEmpty(cond.Condition) |
                String.IsNullOrEmpty(cond.Type) |
                String.IsNullOrEmpty(cond.ObjectName) |
                String.IsNullOrEmpty(cond.WhatsDone) |
                String.IsNullOrEmpty(cond.Operator))
                {
                    bindingNavigatorAddNewItem.Enabled = false;
                    okBtn.Enabled = false;
                    break;
                }
                else
                {
                    okBtn.Enabled = true;
                    bindingNavigatorAddNewItem.Enabled = true;
                }
            }
        }

        //makes sure that every condition but the last carries an operator,
        //disabling saving and adding while one was missing.
        //
        //The final return value is always true.
        private bool ValidateOprator(List<DependsOnCondition> rowList)
        {
            // current is the 1-based position, so the last element is exempt. Example: operators
            // "-", "OR", "-" become And, "OR", "-", and both buttons are disabled because one
            // operator was filled in; setButtons' loop may enable them again.
            int current = 1;
            foreach (DependsOnCondition element in rowList)
            {
                if ((element.Operator == "-") &
                    (current < rowList.Count) &
                    (rowList.Count > 1))
                {
                    bindingNavigatorAddNewItem.Enabled = false;
                    okBtn.Enabled = false;
                    element.Operator =
                        ((Prereq.DependsOnOperator)Prereq.DependsOnOperator.And).ToString();
                }
                current++;
            }
            return true;
        }
        #endregion Private Methods
    }
}
