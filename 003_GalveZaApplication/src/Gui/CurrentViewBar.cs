using System;
using System.Windows.Forms;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Core;
using ZenneNexPCommon.Application.Utils;
using System.Drawing;
using Action = ZenneNexPCommon.Application.Core.Action;

namespace GalveZa.Application.Gui
{
    public class CurrentViewBar : UserControl, IRequireAppMan
    {
        private const int LabelHeightDropDepth = 0;   // set to zero
        private const int LabelHorizontalSpace = 1;   // pixels

        private const String CurrentViewDisplayTxt = "Current view :: ";
        private const String CurrentActionTxt = ">> ";
        private const String CurrentLocationTxt = ">> ";
        private const String CurrentLocationMapTxt = "";
        private const String CurrentItemTxt = ">> ";

        private ApplicationManager appManager;
        private System.ComponentModel.IContainer components = null;
        private Label currItemLbl;
        private Label coverAllMsgLabel;
        private Label currLocationLbl;
        private Label currLocationMapLbl;
        private Label currActionLbl;
        private LinkLabel backALevelLnk;
        private PrettyBar prettyBar1;
        private LinkLabel debriefLnk;
        private PictureBox backALvlBtn;
        private Label currViewDisplayLbl;

        private bool builderMode = true;

        public event EventHandler DebriefLinkClicked;

        public bool BuilderMode
        {
            set
            {
                if ( value != builderMode )
                {
                    builderMode = value;
                }
            }
        }
             
        public CurrentViewBar()
        {
            InitializeComponent();

            this.SuspendLayout();

            currLocationLbl = new Label();
            currLocationMapLbl = new Label();  
            currItemLbl = new Label();
            coverAllMsgLabel = new Label();
            currActionLbl = new Label();
            currViewDisplayLbl = new Label();
            backALevelLnk = new LinkLabel();

           
            // 
            // currLocationLbl
            // 
            currLocationLbl.AutoSize = true;
            currLocationLbl.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // currLocationMapLbl
            // 
            currLocationMapLbl.AutoSize = true;
            currLocationMapLbl.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            // 
            // currItemLbl
            // 
            currItemLbl.AutoSize = true;
            
            currItemLbl.Location = new System.Drawing.Point(0, 0);
           
            // 
            // coverAllMsgLabel
            // 
            coverAllMsgLabel.Dock = DockStyle.None;
            coverAllMsgLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left; 
            coverAllMsgLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            coverAllMsgLabel.Location = new System.Drawing.Point(0, 0);
            coverAllMsgLabel.Size = new System.Drawing.Size(859, 30);
            coverAllMsgLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            coverAllMsgLabel.Visible = false;
            coverAllMsgLabel.BackColor = System.Drawing.Color.Transparent;

            // 
            // currActionLbl
            // 
            currActionLbl.AutoSize = true;
            
            currActionLbl.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold);
            

            // 
            // currViewDisplayLbl
            // 
            currViewDisplayLbl.AutoSize = true;
            currViewDisplayLbl.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            currViewDisplayLbl.Location = new System.Drawing.Point(22, 2);

            // 
            // backALevelLnk
            // 
            backALevelLnk.AutoSize = true;
            backALevelLnk.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            backALevelLnk.TabIndex = 14;
            backALevelLnk.TabStop = true;
            backALevelLnk.Text = "Up a level";
            // 
            // currViewDisplayLbl
            // 
            this.currViewDisplayLbl.Text = CurrentViewBar.CurrentViewDisplayTxt;

            backALevelLnk.Click += new System.EventHandler(backALevelLnk_Click);

            currLocationLbl.Font = currItemLbl.Font = currActionLbl.Font = currViewDisplayLbl.Font;
            backALevelLnk.BackColor = Color.Transparent;
            currActionLbl.BackColor = Color.Transparent;
            currItemLbl.BackColor = Color.Transparent;
            currLocationMapLbl.BackColor = Color.Transparent;
            currLocationLbl.BackColor = Color.Transparent;
            currViewDisplayLbl.BackColor = Color.Transparent;
            this.prettyBar1.BarImageResourceName = "interface_phat_bar.png";
            this.prettyBar1.BarImageResourcePath = "GalveZa.Application.EmbeddedResources.Media.";

            this.prettyBar1.Controls.Add(this.currViewDisplayLbl);

            this.prettyBar1.Controls.Add(this.currLocationLbl);
            this.prettyBar1.Controls.Add(this.currLocationMapLbl);
            this.prettyBar1.Controls.Add(this.currItemLbl);
            this.prettyBar1.Controls.Add(this.currActionLbl);
            this.prettyBar1.Controls.Add(coverAllMsgLabel);
            this.prettyBar1.Controls.Add(this.backALevelLnk);
            backALvlBtn.Visible = false;

            this.coverAllMsgLabel.Controls.Add(this.debriefLnk);

            this.ResumeLayout(false);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CurrentViewBar));
            this.debriefLnk = new System.Windows.Forms.LinkLabel();
            this.backALvlBtn = new System.Windows.Forms.PictureBox();
            this.prettyBar1 = new PrettyBar();
            ((System.ComponentModel.ISupportInitialize)(this.backALvlBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.prettyBar1)).BeginInit();
            this.SuspendLayout();
            // 
            // debriefLnk
            // 
            this.debriefLnk.BackColor = System.Drawing.Color.Transparent;
            this.debriefLnk.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.debriefLnk.Location = new System.Drawing.Point(712, 0);
            this.debriefLnk.Name = "debriefLnk";
            this.debriefLnk.Size = new System.Drawing.Size(145, 30);
            this.debriefLnk.TabIndex = 1;
            this.debriefLnk.TabStop = true;
            this.debriefLnk.Text = "Go to Debriefing";
            this.debriefLnk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.debriefLnk.Visible = false;
            this.debriefLnk.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.debriefLnk_LinkClicked);
            // 
            // backALvlBtn
            // 
            this.backALvlBtn.BackColor = System.Drawing.Color.Transparent;
            this.backALvlBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.backALvlBtn.Image = ((System.Drawing.Image)(resources.GetObject("backALvlBtn.Image")));
            this.backALvlBtn.Location = new System.Drawing.Point(636, 8);
            this.backALvlBtn.Name = "backALvlBtn";
            this.backALvlBtn.Size = new System.Drawing.Size(25, 25);
            this.backALvlBtn.TabIndex = 2;
            this.backALvlBtn.TabStop = false;
            this.backALvlBtn.Click += new System.EventHandler(this.backALvlBtn_Click);
            // 
            // prettyBar1
            // 
            this.prettyBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.prettyBar1.Location = new System.Drawing.Point(0, 0);
            this.prettyBar1.Name = "prettyBar1";
            this.prettyBar1.Size = new System.Drawing.Size(859, 52);
            this.prettyBar1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.prettyBar1.TabIndex = 0;
            this.prettyBar1.TabStop = false;
            // 
            // CurrentViewBar
            // 
            this.Controls.Add(this.backALvlBtn);
            this.Controls.Add(this.debriefLnk);
            this.Controls.Add(this.prettyBar1);
            this.Name = "CurrentViewBar";
            this.Size = new System.Drawing.Size(859, 52);
            ((System.ComponentModel.ISupportInitialize)(this.backALvlBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.prettyBar1)).EndInit();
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

        void backALvlBtn_Click(object sender, EventArgs e)
        {
            if (Action.Empty != appManager.ScenarioTracker.CurrentAction)
            {
                appManager.ScenarioTracker.CurrentAction = Action.Empty;
            }
            else if (Item.Empty != appManager.ScenarioTracker.CurrentItem)
            {
                appManager.ScenarioTracker.CurrentItem = Item.Empty;
            }
        }

	#region IRequireAppMan Members

        public void SetAppManager(ApplicationManager appMan)
        {
            appManager = appMan;
            // set the same app manger object for my pretty bar
            prettyBar1.SetAppManager(appMan);
            backALevelLnk.LinkColor = appManager.StyleConfiguration.NormalisedForegroundColour;

            // hook onto events to change the display when objects change and the scenario runs.
            appManager.ScenarioTracker.ScenarioDataObjectPostChange += new EventHandler(ScenarioTracker_ScenarioDataObjectPostChange);
            appManager.ScenarioTracker.ScenarioStarted += new EventHandler(ScenarioTracker_ScenarioStarted);
            appManager.ScenarioTracker.ScenarioEnded += new EventHandler(ScenarioTracker_ScenarioEnded);
            appManager.StyleConfiguration.StyleChanged += new EventHandler(StyleConfiguration_StyleChanged);
            appManager.ScenarioTracker.ActionChanged += new ScenarioTracker.ScenarioObjectChangeEventHandler(ScenarioTracker_ActionChanged);
            appManager.ScenarioTracker.ItemChanged += new ScenarioTracker.ScenarioObjectChangeEventHandler(ScenarioTracker_ItemChanged);
            appManager.ScenarioTracker.LocationChanged += new ScenarioTracker.ScenarioObjectChangeEventHandler(ScenarioTracker_LocationChanged);
            appManager.ScenarioTracker.LocationMapChanged += new ScenarioTracker.ScenarioObjectChangeEventHandler(ScenarioTracker_LocationMapChanged);

        }

	#endregion

        private void buildCurrentViewDisplay()
        {
            
            currLocationMapLbl.Text = (appManager.ScenarioTracker.CurrentLocationMap+"");
            currLocationLbl.Text = CurrentLocationTxt + appManager.ScenarioTracker.CurrentLocation.Name;
            currActionLbl.Text = CurrentActionTxt + appManager.ScenarioTracker.CurrentAction.Name;
            currItemLbl.Text = CurrentItemTxt + appManager.ScenarioTracker.CurrentItem.Name;

            currItemLbl.Visible = (Item.Empty != appManager.ScenarioTracker.CurrentItem);
            currActionLbl.Visible = (Action.Empty != appManager.ScenarioTracker.CurrentAction);
            backALevelLnk.Visible = (currItemLbl.Visible || currActionLbl.Visible);

            
            System.Drawing.Point newLabelStart = currViewDisplayLbl.Location;
            newLabelStart.Offset(currViewDisplayLbl.Width, LabelHeightDropDepth);
            currLocationMapLbl.Location = newLabelStart;
            newLabelStart.Offset(currLocationMapLbl.Width, LabelHeightDropDepth);
            currLocationLbl.Location = newLabelStart;
            newLabelStart.Offset(currLocationLbl.Width + LabelHorizontalSpace, LabelHeightDropDepth);
            if (Item.Empty == appManager.ScenarioTracker.CurrentItem)
            {
                currActionLbl.Location = newLabelStart;
                newLabelStart.Offset(currActionLbl.Width + LabelHorizontalSpace, LabelHeightDropDepth);
            }
            else
            {
                currItemLbl.Location = newLabelStart;
                if (Action.Empty == appManager.ScenarioTracker.CurrentAction)
                {
                    newLabelStart.Offset(currItemLbl.Width + LabelHorizontalSpace, LabelHeightDropDepth);
                }
                else
                {
                    newLabelStart.Offset(currItemLbl.Width + LabelHorizontalSpace, LabelHeightDropDepth);
                    currActionLbl.Location = newLabelStart;
                    newLabelStart.Offset(currActionLbl.Width + LabelHorizontalSpace, LabelHeightDropDepth);
                }
            }
            backALevelLnk.Location = newLabelStart;
            
        }

        private void backALevelLnk_Click(object sender, EventArgs e)
        {
            if ( Action.Empty != appManager.ScenarioTracker.CurrentAction)
            {
                appManager.ScenarioTracker.CurrentAction = Action.Empty;
            }
            else if ( Item.Empty != appManager.ScenarioTracker.CurrentItem)
            {
                appManager.ScenarioTracker.CurrentItem = Item.Empty;
            }
        }

	private void scenarioDataObject_NameChanged(object sender, EventArgs e)
        {
            buildCurrentViewDisplay();
        }

        private void ScenarioTracker_ActionChanged(object sender, ScenarioObjectEventArgs e)
        {
            appManager.ScenarioTracker.CurrentAction.NameChanged -= new EventHandler(scenarioDataObject_NameChanged);
            ((Action)e.ChangedObject).NameChanged += new EventHandler(scenarioDataObject_NameChanged);
        }

        private void ScenarioTracker_ItemChanged(object sender, ScenarioObjectEventArgs e)
        {
            appManager.ScenarioTracker.CurrentItem.NameChanged -= new EventHandler(scenarioDataObject_NameChanged);
            ((Item)e.ChangedObject).NameChanged += new EventHandler(scenarioDataObject_NameChanged);
        }

        private void ScenarioTracker_LocationChanged(object sender, ScenarioObjectEventArgs e)
        {
            appManager.ScenarioTracker.CurrentLocation.NameChanged -= new EventHandler(scenarioDataObject_NameChanged);
            ((Location)e.ChangedObject).NameChanged += new EventHandler(scenarioDataObject_NameChanged);
        }

        private void ScenarioTracker_LocationMapChanged(object sender, ScenarioObjectEventArgs e)
        {
            LocationMap lm = appManager.ScenarioTracker.CurrentLocationMap;
            if (lm != null)
                lm.NameChanged -= new EventHandler(scenarioDataObject_NameChanged);
            ((LocationMap)e.ChangedObject).NameChanged += new EventHandler(scenarioDataObject_NameChanged);
        }

        private void ScenarioTracker_ScenarioDataObjectPostChange(object sender, EventArgs e)
        {
#if DEBUG
            System.Diagnostics.Debug.WriteLine("CurrentViewBar>> I detect scenario data object post change. ");
#endif
            // the current type in the scenario has been changed
            buildCurrentViewDisplay();
        }

        private void ScenarioTracker_ScenarioEnded(object sender, EventArgs e)
        {
#if DEBUG
            System.Diagnostics.Debug.WriteLine("CurrentViewBar>> I detect scenario end.");
#endif
            // the scenario has ended
            if (!builderMode || (builderMode && !appManager.Configuration.DisableEndScenarioInBuilder))
            {
                coverAllMsgLabel.Text = "The scenario has ended. ";

                switch (appManager.ScenarioTracker.ScenarioStatus)
                {
                    case ScenarioTracker.ScenarioState.BudgetExceeded:
                        debriefLnk.Visible = appManager.ScenarioTracker.CurrentScenario.LinkDebriefOnOverBudget;
                        coverAllMsgLabel.Text += appManager.ScenarioTracker.CurrentScenario.BudgetExceededMessage;
                        break;
                    case ScenarioTracker.ScenarioState.DeadlineExceeded:
                        debriefLnk.Visible = appManager.ScenarioTracker.CurrentScenario.LinkDebriefOnOverDeadline;
                        coverAllMsgLabel.Text += appManager.ScenarioTracker.CurrentScenario.DeadlineExceededMessage;
                        break;
                    case ScenarioTracker.ScenarioState.FinalActionCalled:
                        debriefLnk.Visible = appManager.ScenarioTracker.CurrentScenario.LinkDebriefOnFinalAction;
                        coverAllMsgLabel.Text += " A final action was performed.";
                        break;
                    default:
                        break;
                }

                coverAllMsgLabel.Visible = true;
                coverAllMsgLabel.BringToFront();
            }
        }

        private void debriefLnk_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (null != DebriefLinkClicked)
            {
                DebriefLinkClicked(sender, EventArgs.Empty);
            }
        }

        private void ScenarioTracker_ScenarioStarted(Object sender, EventArgs e)
        {
#if DEBUG
            System.Diagnostics.Debug.WriteLine("CurrentViewBar>> I detect scenario start.");
#endif
            // the scenario has started
            // hide the cover all msg label
            coverAllMsgLabel.Visible = false;
        }

        void StyleConfiguration_StyleChanged(object sender, EventArgs e)
        {
            // use style change to set the look and feel.
            backALevelLnk.LinkColor = ImageUtils.AdjustBrightness(
                appManager.StyleConfiguration.ForegroundColour, -80);
        }
    }
}
