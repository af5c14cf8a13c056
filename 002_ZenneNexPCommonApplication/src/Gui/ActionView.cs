/*
 * An abstract panel showing one scenario action as a clickable name link, optional time and cost
 * labels, and rename and delete buttons. It keeps its labels in step by handling the action's
 * name, cost and time change events and the style change, and each label update ends in
 * AdjustControls, which repositions the children and resizes the panel. A left click on the name
 * performs the action through the ScenarioTracker after any confirmation prompts for a final task,
 * the budget margin or the deadline margin. Renaming swaps the label for a text box that commits
 * on Enter or lost focus, and the move menu items reorder the action in the current container's
 * list.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ZenneNexPCommon.Application.Core;
using ZenneNexPCommon.Application.Context;

namespace ZenneNexPCommon.Application.Gui
{
    public abstract class ActionView : Panel, IScenarioDataView
    {
        protected ZenneNexPCommon.Application.Core.Action action;
        protected ApplicationManager appManager;

        /// <summary>
        /// Write-only; shows or hides the rename and delete buttons together. It starts true,
        /// matching buttons that are visible when created.
        /// </summary>
        public bool BuilderMode
        {
            set 
            {
                if (builderMode != value)
                {
                    deleteBtn.Visible = renameBtn.Visible = builderMode = value;
                }
            }
        }

        private bool builderMode = true;

        /// <summary>
        /// Rebuilds the name font from the current one with only the style changed, then re-lays
        /// out because bold text widens the auto-sized label.
        /// </summary>
        public bool Emphasize
        {
            get
            {
                return nameLabel.Font.Bold;
            }
            set
            {
                if (value)
                {
                    nameLabel.Font = new Font(nameLabel.Font, FontStyle.Bold);
                }
                else
                {
                    nameLabel.Font = new Font(nameLabel.Font, FontStyle.Regular);
                }

                AdjustControls();
            }
        }

        private Button deleteBtn;
        private LinkLabel nameLabel;
        private Label costLabel;
        private Label timeLabel;
        private MenuItem moveUpMnuItm;
        private MenuItem moveDownMnuItm;
        private ToolTip toolTip;
        private ContextMenu contextMenu;
        private Button renameBtn;
        private TextBox editBox;

        /// <summary>
        /// Subclasses decide what removing the action does; the constructor wires this to the
        /// delete button.
        /// </summary>
        protected abstract void deleteBtn_Click(object sender, EventArgs e);

        public ZenneNexPCommon.Application.Core.Action Action
        {
            get
            {
                return this.action;
            }
        }

        public event EventHandler OrderUpdate;

        /// <summary>
        /// Lays the children out left to right: in builder mode rename, delete, then the name with
        /// the edit box over it; otherwise the name at zero. Time follows the name, and cost
        /// follows time or takes time's place when time is hidden. The panel width adds the visible
        /// label widths and both button widths: name 80, time 60, cost hidden and buttons 17 each
        /// give 174, with rename at 0, delete at 17, name at 34 and time at 114.
        /// </summary>
        public void AdjustControls()
        {
            editBox.Size = new Size(nameLabel.Width, nameLabel.Height);
            editBox.Text = nameLabel.Text;

            this.Size = new Size(nameLabel.Width + (timeLabel.Visible ? timeLabel.Width : 0) + (costLabel.Visible ? costLabel.Width : 0) + deleteBtn.Width + renameBtn.Width, this.Height);
            
            if (builderMode)
            {
                renameBtn.Location = new Point(0, 0);
                deleteBtn.Location = new Point(renameBtn.Width, 0);
                nameLabel.Location = editBox.Location = new Point(deleteBtn.Location.X + deleteBtn.Width, 0);
            }
            else
                nameLabel.Location = new Point(0,0);

            timeLabel.Location = new Point(nameLabel.Location.X + nameLabel.Width, 0);
            costLabel.Location = new Point(timeLabel.Visible ? timeLabel.Location.X + timeLabel.Width : timeLabel.Location.X, 0);
        }

        /// <summary>
        /// Subscribes to the action's name, cost and time changes and to style changes so the
        /// labels follow them.
        /// </summary>
        public ActionView(ZenneNexPCommon.Application.Core.Action actn, ApplicationManager appManager)
		{
            this.action = actn;
            action.NameChanged += new EventHandler(action_NameChanged);
            action.CostChanged += new EventHandler(action_CostChanged);
            action.TimeChanged += new EventHandler(action_TimeChanged);
            this.appManager = appManager;
            appManager.StyleConfiguration.StyleChanged += new EventHandler(StyleConfiguration_StyleChanged);

            nameLabel = new LinkLabel();
            nameLabel.Text = actn.Name;
            nameLabel.LinkColor = (appManager.StyleConfiguration.ForegroundColour);
            nameLabel.AutoSize = true;
            nameLabel.MouseUp += new MouseEventHandler(nameLabel_MouseUp);
            nameLabel.MouseDown += new MouseEventHandler(nameLabel_MouseDown);

            moveDownMnuItm = new MenuItem();
            moveDownMnuItm.Text = "Move down";
            moveDownMnuItm.Click += new EventHandler(moveDownMnuItm_Click);

            moveUpMnuItm = new MenuItem();
            moveUpMnuItm.Text = "Move up";
            moveUpMnuItm.Click += new EventHandler(moveUpMnuItm_Click);

            contextMenu = new ContextMenu(new MenuItem[] { moveUpMnuItm, moveDownMnuItm });

            costLabel = new Label();
			// Cost and time labels are hidden while their value is zero, here and in the later
			// update handlers.
			costLabel.Visible = (actn.Cost != 0);
            costLabel.Text = "Cost: " + ApplicationManager.MoneySymbol + actn.Cost;
            costLabel.AutoSize = true;
            
            timeLabel = new Label();
            timeLabel.Visible = (actn.Time != 0);
            timeLabel.Text = "Time: " + actn.Time + " mins ";
            timeLabel.AutoSize = true;
            
            deleteBtn = new Button();
			deleteBtn.Text = "X";
			deleteBtn.Font = new Font("Microsoft Sans Serif", 7, FontStyle.Bold, GraphicsUnit.Point, 0);
			deleteBtn.Size = new Size(17, 17);
			deleteBtn.FlatStyle = FlatStyle.Flat;
			deleteBtn.Click +=new EventHandler(deleteBtn_Click);

            renameBtn = new Button();
            renameBtn.Text = "R";
            renameBtn.Font = new Font("Microsoft Sans Serif", 7, FontStyle.Bold, GraphicsUnit.Point, 0);
            renameBtn.Size = new Size(17, 17);
            renameBtn.FlatStyle = FlatStyle.Flat;
            renameBtn.Click += new EventHandler(renameBtn_Click);

            editBox = new TextBox();
            editBox.Visible = false;
            editBox.Text = nameLabel.Text;
            editBox.KeyPress+=new KeyPressEventHandler(editBox_KeyPress);
            editBox.LostFocus += new EventHandler(editBox_LostFocus);
            
            this.toolTip = new ToolTip();
            this.toolTip.SetToolTip(deleteBtn, "Remove action");
            this.toolTip.SetToolTip(renameBtn, "Rename action");
            this.toolTip.SetToolTip(nameLabel, "Perform action");

            this.Controls.Add(nameLabel);
            this.Controls.Add(timeLabel);
            this.Controls.Add(costLabel);
            this.Controls.Add(editBox);
            this.Controls.Add(deleteBtn);
            this.Controls.Add(renameBtn);
        }

		private void setDisplayCost(int cost)
		{
			costLabel.Visible = (cost != 0);
			costLabel.Text = "Cost: " + ApplicationManager.MoneySymbol + cost;
            
            AdjustControls();
        }

		private void setDisplayName(string name)
		{
            nameLabel.Text = name;
            AdjustControls();
        }

        private void setDisplayTime(int mins)
        {
            timeLabel.Visible = (mins != 0);
            timeLabel.Text = "Time: " + mins + " mins ";

            AdjustControls();
        }

        /// <summary>
        /// AutoSize is switched off just long enough to stretch the label to the parent's width
        /// less 45, so AdjustControls sizes the edit box to that width; turning it back on lets the
        /// hidden label shrink to its text again. Needs a parent.
        /// </summary>
        public void FocusEditBox()
        {
            editBox.Visible = true;
            this.nameLabel.Visible = false;

            this.nameLabel.AutoSize = false;
            this.nameLabel.Width = this.Parent.Width - 45;
            this.AdjustControls();
            this.nameLabel.AutoSize = true;

            editBox.Focus();
        }

        /// <summary>
        /// Assigns the name only when it differs, so an unchanged edit doesn't write to the action;
        /// the label text itself is updated by action_NameChanged when the action raises
        /// NameChanged.
        /// </summary>
        private void finishNameEdit()
        {
            if (this.action.Name != editBox.Text)
            {
                this.action.Name = editBox.Text;
            }

            editBox.Visible = false;
            nameLabel.Visible = true;
        }

        private void action_NameChanged(object sender, EventArgs e)
        {
            this.setDisplayName(this.action.Name);
        }

		private void nameLabel_MouseUp(object sender, MouseEventArgs e)
		{
            ScenarioTracker scenarioTracker = appManager.ScenarioTracker;
            
            if (MouseButtons.Left == e.Button)
            {
                // The condition reduces to: outside builder mode, or in builder mode with ending
                // the scenario not disabled there; the confirm box appears only if the scenario
                // asks for a warning on final tasks.
                if (this.action.IsFinalTask && (!this.builderMode || (this.builderMode && !appManager.Configuration.DisableEndScenarioInBuilder)))
                {
                    if (appManager.ScenarioTracker.CurrentScenario.WarnOnFinalTask)
                    {
                        DialogResult result = MessageBox.Show(this.TopLevelControl, "This is a final task, your scenario will end if you complete this task, do you wish to continue?", "Complete a final task?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                        if (result == DialogResult.No) return;
                    }
                }
              
                // Warns only when this action is the one that first crosses the budget less its
                // safe margin: with budget 1000, margin 100 and spend 850, a cost of 100 makes
                // 950, past 900, and prompts, while a spend of 920 is already past and does not. A
                // zero margin turns the warning off.
                if (scenarioTracker.CurrentSpend <= scenarioTracker.CurrentScenario.Budget - scenarioTracker.CurrentScenario.BudgetSafeMargin
                    && scenarioTracker.CurrentSpend + this.action.Cost > scenarioTracker.CurrentScenario.Budget - scenarioTracker.CurrentScenario.BudgetSafeMargin
                    && scenarioTracker.CurrentScenario.BudgetSafeMargin != 0
                    && (!this.builderMode || !appManager.Configuration.DisableEndScenarioInBuilder))
                {
                    DialogResult result = MessageBox.Show(this.TopLevelControl, "Performing this action puts you close to depleting your budget, continue?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    
                    if (result == DialogResult.No) return;
                }

                // Same rule for time, with the TimeSpan holding DeadlineSafeMargin minutes: with
                // deadline 17:00, margin 30 and current time 16:00, a 45-minute action ends at
                // 16:45, past 16:30, so the prompt shows.
                if (scenarioTracker.CurrentTime <= scenarioTracker.CurrentScenario.Deadline.Subtract(new TimeSpan(0,0,scenarioTracker.CurrentScenario.DeadlineSafeMargin,0,0))
                    && scenarioTracker.CurrentTime.AddMinutes(this.action.Time) > scenarioTracker.CurrentScenario.Deadline.Subtract(new TimeSpan(0, 0, scenarioTracker.CurrentScenario.DeadlineSafeMargin, 0, 0))
                    && scenarioTracker.CurrentScenario.DeadlineSafeMargin != 0
                    && (!this.builderMode || !appManager.Configuration.DisableEndScenarioInBuilder))
                {
                    DialogResult result = MessageBox.Show(this.TopLevelControl, "Performing this action puts you close to your deadline date, continue?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    
                    if (result == DialogResult.No) return;
                }

                // Reached only if no prompt was answered No; the action becomes current and the
                // tracker then applies its costs.
                scenarioTracker.CurrentAction = this.action;
                scenarioTracker.ProcessActionCosts(this.action);
            }
            else if (MouseButtons.Right == e.Button)
            {
            }
        }
        private void renameBtn_Click(object sender, EventArgs e)
        {
            this.FocusEditBox();
        }

        private void editBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter commits the typed name; marking the key handled stops the text box processing
            // it further.
            if (e.KeyChar == '\r')
            {
                finishNameEdit();
                e.Handled = true;
            }

            else if (e.KeyChar == (int)Keys.Escape)
            {
                // Escape first puts the current name back, so finishing the edit changes nothing.
                editBox.Text = action.Name;
                finishNameEdit();
                e.Handled = true;
            }
        }

        private void editBox_LostFocus(object sender, EventArgs e)
        {
            Debug.WriteLine("ActionView: " + Name + " Edit box focus lost, sender: " + sender);
            // When focus moved to the delete button the edit is left open, so the delete click
            // runs without first committing the typed name.
            if (deleteBtn.Focused)
                return;

            finishNameEdit(); 
        }

        public ScenarioDataObject GetDataObj()
        {
            return this.action;
        }

        /// <summary>
        /// Swaps the action with the next one in the current container's list, only when it isn't
        /// already last: with three actions, index 2 stays put. The update fired depends on whether
        /// the container is a Location or an Item.
        /// </summary>
        private void moveDownMnuItm_Click(object sender, EventArgs e)
        {
            System.Collections.ArrayList actionList = this.appManager.ScenarioTracker.CurrentActionContainer.Actions();

            int index = actionList.IndexOf(this.action);

            if (actionList.Count - 1 > index)
            {
                actionList.RemoveAt(index);
                actionList.Insert(index + 1, this.action);

                if (this.appManager.ScenarioTracker.CurrentActionContainer is Location)
                    appManager.ScenarioTracker.FireLocationUpdate();

                if (this.appManager.ScenarioTracker.CurrentActionContainer is Item)
                    appManager.ScenarioTracker.FireItemUpdate();
            }

        }

        private void moveUpMnuItm_Click(object sender, EventArgs e)
        {
            System.Collections.ArrayList actionList = this.appManager.ScenarioTracker.CurrentActionContainer.Actions();

            int index = actionList.IndexOf(this.action);

            // Mirror of moving down; index 0 stays at the top.
            if (0 < index)
            {
                actionList.RemoveAt(index);
                actionList.Insert(index - 1, this.action);

                if (this.appManager.ScenarioTracker.CurrentActionContainer is Location)
                    appManager.ScenarioTracker.FireLocationUpdate();

                if (this.appManager.ScenarioTracker.CurrentActionContainer is Item)
                    appManager.ScenarioTracker.FireItemUpdate();
            }
        }

        private void StyleConfiguration_StyleChanged(object sender, EventArgs e)
        {
            this.nameLabel.LinkColor = this.appManager.StyleConfiguration.ForegroundColour;
        }

        private void nameLabel_MouseDown(object sender, MouseEventArgs e)
        {
           // Re-raises the press as the panel's own MouseDown, shifted by the label's position so
           // listeners get panel coordinates: a press at (5, 3) on a label at (34, 0) becomes (39,
           // 3).
           OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, e.X + nameLabel.Location.X, e.Y + nameLabel.Location.Y, e.Delta));
           
        }

		private void action_CostChanged(object sender, EventArgs e)
		{
			this.setDisplayCost(this.action.Cost);
		}

        private void action_TimeChanged(object sender, EventArgs e)
        {
            this.setDisplayTime(this.action.Time);
        }

        /// <summary>
        /// Raised only when a caller invokes this method; nothing else in this class fires
        /// OrderUpdate.
        /// </summary>
        public void FireOrderUpdate()
        {
            if (this.OrderUpdate != null)
                this.OrderUpdate(this, EventArgs.Empty);
        }
    }
}
