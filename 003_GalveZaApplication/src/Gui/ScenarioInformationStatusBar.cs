/*
 * Keeps a one-line summary of the current scenario and rewrites it whenever the scenario tracker
 * reports a data change, a scenario start or a time change. The button flips its own label between
 * Expand and Contract and raises ExpandContractClicked, leaving any resizing to the handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Core;

namespace GalveZa.Application.Gui
{
    /// <summary>
    /// Status bar along the bottom of the main window: the scenario's name, its time against the
    /// deadline and its spend against the budget, and a button that expands the content area
    /// over the map or contracts it again.
    /// </summary>
    public class ScenarioInformationStatusBar : UserControl, IRequireAppMan
    {
        private const String ExpandTxt = "Expand";
        private const String ContractTxt = "Contract";

        private ApplicationManager appManager;
        private System.ComponentModel.IContainer components = null;
        private Label scenarioInfoLbl;
        private Button expandContractBtn;

        /// <summary>
        /// Starts false to match the initial "Expand" label. The event carries no state, so
        /// handlers must toggle in step with it.
        /// </summary>
        private bool expanded = false;

        public event EventHandler ExpandContractClicked;

        public ScenarioInformationStatusBar()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.scenarioInfoLbl = new System.Windows.Forms.Label();
            this.expandContractBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // scenarioInfoLbl
            // 
            this.scenarioInfoLbl.BackColor = System.Drawing.Color.Transparent;
            this.scenarioInfoLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scenarioInfoLbl.Name = "scenarioInfoLbl";
            this.scenarioInfoLbl.TabIndex = 0;
            this.scenarioInfoLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // expandContractBtn
            // 
            this.expandContractBtn.Dock = System.Windows.Forms.DockStyle.Right;
            this.expandContractBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.expandContractBtn.Name = "expandContractBtn";
            this.expandContractBtn.Size = new System.Drawing.Size(72, 22);
            this.expandContractBtn.TabIndex = 1;
            this.expandContractBtn.Text = ExpandTxt;
            this.expandContractBtn.Click += new System.EventHandler(this.expandContractBtn_Click);
            // 
            // ScenarioInformationStatusBar
            // 
            this.Controls.Add(this.scenarioInfoLbl);
            this.Controls.Add(this.expandContractBtn);
            this.Name = "ScenarioInformationStatusBar";
            this.Size = new System.Drawing.Size(872, 22);
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

	#region IRequireAppMan Members

        public void SetAppManager(ApplicationManager appMan)
        {
            appManager = appMan;

            // The label stays empty until one of these three tracker events first fires.
            appManager.ScenarioTracker.ScenarioDataObjectPostChange += new EventHandler(ScenarioTracker_Changed);
            appManager.ScenarioTracker.ScenarioStarted += new EventHandler(ScenarioTracker_Changed);
            appManager.ScenarioTracker.ScenarioTimeChanged += new EventHandler(ScenarioTracker_Changed);
        }

	#endregion

        private void showScenarioInformation()
        {
            Scenario scen = appManager.ScenarioTracker.CurrentScenario;

            // Needs a current scenario. {1:g} and {2:g} use the short general date and time
            // format, and {3} puts the money symbol before both amounts. For example, a spend of
            // 250 against a budget of 1000 with "$" reads "Spent: $250 of $1000".
            scenarioInfoLbl.Text = String.Format("  {0}    Time: {1:g} (deadline {2:g})    Spent: {3}{4} of {3}{5}",
                scen.Name, appManager.ScenarioTracker.CurrentTime, scen.Deadline,
                ApplicationManager.MoneySymbol, appManager.ScenarioTracker.CurrentSpend, scen.Budget);
        }

        private void ScenarioTracker_Changed(object sender, EventArgs e)
        {
            showScenarioInformation();
        }

        private void expandContractBtn_Click(object sender, EventArgs e)
        {
            expanded = !expanded;
            expandContractBtn.Text = expanded ? ContractTxt : ExpandTxt;

            // With no subscribers nothing is raised, but the label still flips.
            if (null != ExpandContractClicked)
            {
                ExpandContractClicked(this, EventArgs.Empty);
            }
        }
    }
}
