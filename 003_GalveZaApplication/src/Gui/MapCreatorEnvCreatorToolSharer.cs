/*
 * Lays out the map creator and the environment creator side by side below a shared tool strip and
 * keeps the two creators' modes in step. Each tool button's Tag holds a MapCreator tool number,
 * and selectTool checks that button and passes the same number to both creators. Setting
 * BuilderMode switches both creators and the strip's visibility, then calls layoutCreators.
 * layoutCreators splits the client area using DesiredMapCreatorWidth and whether the strip takes
 * space at the top, and each Resize reruns it. SetAppManager must run before MapCreatorSave, which
 * reads the stored manager.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Core;

namespace GalveZa.Application.Gui
{
    /// <summary>
    /// Holds the map creator on the left and the environment creator on the right, with one
    /// tool bar (select, add, remove, move) that sets the tool of both. The tool bar shows only
    /// in builder mode; in player mode the map selects locations and the environment lets the
    /// player look at and collect items.
    /// </summary>
    public class MapCreatorEnvCreatorToolSharer : UserControl, IRequireAppMan
    {
        private ApplicationManager appManager;
        private System.ComponentModel.IContainer components = null;

        public MapCreator mapCreator1;
        public EnvironmentCreator environmentCreator1;
        private ToolStrip toolBar;
        private ToolStripButton selectToolBtn;
        private ToolStripButton addToolBtn;
        private ToolStripButton removeToolBtn;
        private ToolStripButton moveToolBtn;

        /// <summary>
        /// True matches the strip being visible at construction. layoutCreators reads it to decide
        /// whether to leave room at the top for the strip.
        /// </summary>
        private bool builderMode = true;
        /// <summary>
        /// Upper bound on the map pane. layoutCreators clamps it to the control's width.
        /// </summary>
        private int desiredMapCreatorWidth = ZenneNexPCommon.Constants.DefaultMapWindowWidth;

        public MapCreatorEnvCreatorToolSharer()
        {
            InitializeComponent();

            // The tags must be set before selectTool runs, because it casts btn.Tag to int.
            selectToolBtn.Tag = MapCreator.SELECT_TOOL;
            addToolBtn.Tag = MapCreator.ADD_TOOL;
            removeToolBtn.Tag = MapCreator.REMOVE_TOOL;
            moveToolBtn.Tag = MapCreator.MOVE_TOOL;
            selectTool(selectToolBtn);
        }

        /// <summary>
        /// Builder mode shows the tool bar and keeps the chosen tool; player mode hides it and
        /// puts the map in its select tool and the environment in its player tool.
        /// </summary>
        public bool BuilderMode
        {
            set
            {
                builderMode = value;
                mapCreator1.BuilderMode = value;
                environmentCreator1.BuilderMode = value;
                toolBar.Visible = value;

                if (value)
                {
                    // Returning to builder mode resets both creators to the select tool rather
                    // than restoring the earlier tool.
                    selectTool(selectToolBtn);
                }
                else
                {
                    // The tools are set directly, so the hidden buttons keep whatever checked
                    // state they had.
                    mapCreator1.ToolMode = MapCreator.SELECT_TOOL;
                    environmentCreator1.ToolMode = EnvironmentCreator.PLAYER_TOOL;
                }
                // Runs after toolBar.Visible changes, so the creators move up into the strip's
                // space or back down below it.
                layoutCreators();
            }
        }

        /// <summary>
        /// Width of the map pane; the environment takes the rest.
        /// </summary>
        public int DesiredMapCreatorWidth
        {
            get { return desiredMapCreatorWidth; }
            set
            {
                desiredMapCreatorWidth = value;
                layoutCreators();
            }
        }

        /// <summary>
        /// Saves the roads of the current map as the map's background image in the scenario's
        /// Media folder.
        /// </summary>
        public void MapCreatorSave()
        {
            String dir = System.IO.Path.Combine(ApplicationManager.ScenarioDirectory, ApplicationManager.MediaSubDirectory);
            // Needs SetAppManager first and a current location map. The file name comes from that
            // map's BackgroundImageFilename.
            mapCreator1.SaveRoadsToImage(System.IO.Path.Combine(dir, appManager.ScenarioTracker.CurrentLocationMap.BackgroundImageFilename));
        }

	#region IRequireAppMan Members

        public void SetAppManager(ApplicationManager appMan)
        {
            appManager = appMan;
            // The creators are not direct children of the form, so they get the manager here.
            mapCreator1.SetAppManager(appMan);
            environmentCreator1.SetAppManager(appMan);
        }

	#endregion

        private void selectTool(ToolStripButton btn)
        {
            foreach (ToolStripItem i in toolBar.Items)
            {
                // Only buttons are checked or unchecked; any other strip item is skipped.
                if (i is ToolStripButton)
                    ((ToolStripButton)i).Checked = (i == btn);
            }
            // The two creators number their tools alike.
            mapCreator1.ToolMode = (int)btn.Tag;
            environmentCreator1.ToolMode = (int)btn.Tag;
        }

        private void layoutCreators()
        {
            // The strip's height is reserved only in builder mode, where the strip is shown at the
            // top.
            int top = builderMode ? toolBar.Height : 0;
            // Clamped at zero, so a control shorter than the strip gives zero-height panes rather
            // than a negative height.
            int height = Math.Max(0, this.ClientSize.Height - top);
            // With a desired width of 384 and a client width of 877, the map gets 384 and the
            // environment gets 493. With a client width of 300, the map gets all 300 and the
            // environment gets 0.
            int mapWidth = Math.Min(desiredMapCreatorWidth, this.ClientSize.Width);

            this.SuspendLayout();
            mapCreator1.Location = new Point(0, top);
            mapCreator1.Size = new Size(mapWidth, height);
            environmentCreator1.Location = new Point(mapWidth, top);
            environmentCreator1.Size = new Size(this.ClientSize.Width - mapWidth, height);
            // Passing false skips a layout pass, since the bounds were just set by hand.
            this.ResumeLayout(false);
        }

        private void toolBtn_Click(object sender, EventArgs e)
        {
            // All four buttons share this handler, and the sender identifies the chosen tool.
            selectTool((ToolStripButton)sender);
        }

        private void MapCreatorEnvCreatorToolSharer_Resize(object sender, EventArgs e)
        {
            layoutCreators();
        }

        private void InitializeComponent()
        {
            this.mapCreator1 = new GalveZa.Application.Gui.MapCreator();
            this.environmentCreator1 = new GalveZa.Application.Gui.EnvironmentCreator();
            this.toolBar = new System.Windows.Forms.ToolStrip();
            this.selectToolBtn = new System.Windows.Forms.ToolStripButton();
            this.addToolBtn = new System.Windows.Forms.ToolStripButton();
            this.removeToolBtn = new System.Windows.Forms.ToolStripButton();
            this.moveToolBtn = new System.Windows.Forms.ToolStripButton();
            this.toolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            this.toolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectToolBtn,
            this.addToolBtn,
            this.removeToolBtn,
            this.moveToolBtn});
            this.toolBar.Name = "toolBar";
            this.toolBar.TabIndex = 0;
            // 
            // selectToolBtn
            // 
            this.selectToolBtn.Name = "selectToolBtn";
            this.selectToolBtn.Text = "Select";
            this.selectToolBtn.Click += new System.EventHandler(this.toolBtn_Click);
            // 
            // addToolBtn
            // 
            this.addToolBtn.Name = "addToolBtn";
            this.addToolBtn.Text = "Add";
            this.addToolBtn.Click += new System.EventHandler(this.toolBtn_Click);
            // 
            // removeToolBtn
            // 
            this.removeToolBtn.Name = "removeToolBtn";
            this.removeToolBtn.Text = "Remove";
            this.removeToolBtn.Click += new System.EventHandler(this.toolBtn_Click);
            // 
            // moveToolBtn
            // 
            this.moveToolBtn.Name = "moveToolBtn";
            this.moveToolBtn.Text = "Move";
            this.moveToolBtn.Click += new System.EventHandler(this.toolBtn_Click);
            // 
            // mapCreator1
            // 
            this.mapCreator1.Location = new System.Drawing.Point(0, 25);
            this.mapCreator1.Name = "mapCreator1";
            this.mapCreator1.Size = new System.Drawing.Size(384, 223);
            this.mapCreator1.TabIndex = 1;
            // 
            // environmentCreator1
            // 
            this.environmentCreator1.Location = new System.Drawing.Point(384, 25);
            this.environmentCreator1.Name = "environmentCreator1";
            this.environmentCreator1.Size = new System.Drawing.Size(493, 223);
            this.environmentCreator1.TabIndex = 2;
            // 
            // MapCreatorEnvCreatorToolSharer
            // 
            this.Controls.Add(this.environmentCreator1);
            this.Controls.Add(this.mapCreator1);
            this.Controls.Add(this.toolBar);
            this.Name = "MapCreatorEnvCreatorToolSharer";
            this.Size = new System.Drawing.Size(877, 248);
            this.Resize += new System.EventHandler(this.MapCreatorEnvCreatorToolSharer_Resize);
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
