namespace GalveZa.Application.Gui
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using ZenneNexPCommon.Application.Context;

	/// <summary>
	/// Right-hand side panel with the various editors on it
	/// </summary>
	public class ZenneNexPTabPanel3 : System.Windows.Forms.UserControl, IRequireAppMan
	{
		private ZenneNexPCommon.Application.Context.ApplicationManager appManager;
				
		private ItemCollector itemCollector;
		private System.Windows.Forms.PictureBox itmCollTab;
		private System.Windows.Forms.PictureBox actnEdTab;
		public ActionEditor actionEditor;

		/// <summary>
		/// Property to tell the interface that it's in builder mode so should allow editing
		/// of all fields.
		/// </summary>
		public bool BuilderMode
		{
			get { return builderMode; }
			// One assignment sets the field and both editors to the same value; the getter reads
			// only the field.
			set { builderMode = actionEditor.BuilderMode = itemCollector.BuilderMode = value;  }
		}
		bool builderMode = true;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Constructor
		/// Initialises the components
		/// </summary>
		public ZenneNexPTabPanel3()
		{
			// The designer adds the action editor to Controls first, which puts it in front of the
			// item collector until a tab is clicked.
			InitializeComponent();
		}

		/// <summary>
		/// Run after constructor, sets the context
		/// Hooks for events sent by the context
		/// </summary>
		public void SetAppManager(ApplicationManager appMan)
		{
			appManager=appMan;
			this.actionEditor.SetAppManager(appManager);
			this.itemCollector.SetAppManager(appManager);

			// Each call adds these handlers again; a repeat only reapplies the same colours or
			// front order.
			this.appManager.StyleConfiguration.StyleChanged +=new EventHandler(StyleConfiguration_StyleChanged);		
			this.appManager.ScenarioTracker.ScenarioStarted +=new EventHandler(ScenarioTracker_ScenarioStarted);
		}


		/// <summary>
		/// Component cleanup
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ZenneNexPTabPanel3));
			this.itemCollector = new GalveZa.Application.Gui.ItemCollector();
			this.actnEdTab = new System.Windows.Forms.PictureBox();
			this.itmCollTab = new System.Windows.Forms.PictureBox();
			this.actionEditor = new GalveZa.Application.Gui.ActionEditor();
			this.SuspendLayout();
			// 
			// itemCollector
			// 
			this.itemCollector.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.itemCollector.BackColor = System.Drawing.Color.LightCyan;
			this.itemCollector.Location = new System.Drawing.Point(0, 0);
			this.itemCollector.Name = "itemCollector";
			this.itemCollector.Size = new System.Drawing.Size(256, 408);
			this.itemCollector.TabIndex = 1;
			// 
			// actnEdTab
			// 
			this.actnEdTab.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.actnEdTab.Cursor = System.Windows.Forms.Cursors.Hand;
			this.actnEdTab.Image = ((System.Drawing.Image)(resources.GetObject("actnEdTab.Image")));
			this.actnEdTab.Location = new System.Drawing.Point(256, 40);
			this.actnEdTab.Name = "actnEdTab";
			this.actnEdTab.Size = new System.Drawing.Size(25, 100);
			this.actnEdTab.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.actnEdTab.TabIndex = 6;
			this.actnEdTab.TabStop = false;
			this.actnEdTab.Click += new System.EventHandler(this.actnsPnlBtn_Click);
			// 
			// itmCollTab
			// 
			this.itmCollTab.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.itmCollTab.Cursor = System.Windows.Forms.Cursors.Hand;
			this.itmCollTab.Image = ((System.Drawing.Image)(resources.GetObject("itmCollTab.Image")));
			this.itmCollTab.Location = new System.Drawing.Point(256, 144);
			this.itmCollTab.Name = "itmCollTab";
			this.itmCollTab.Size = new System.Drawing.Size(25, 100);
			this.itmCollTab.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.itmCollTab.TabIndex = 7;
			this.itmCollTab.TabStop = false;
			this.itmCollTab.Click += new System.EventHandler(this.itmCollPnlBtn_Click);
			// 
			// actionEditor
			// 
			this.actionEditor.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.actionEditor.BackColor = System.Drawing.Color.AntiqueWhite;
			this.actionEditor.BuilderMode = true;
			this.actionEditor.Location = new System.Drawing.Point(0, 0);
			this.actionEditor.Name = "actionEditor";
			this.actionEditor.Size = new System.Drawing.Size(256, 408);
			this.actionEditor.TabIndex = 8;
			// 
			// ZenneNexPTabPanel3
			// 
			this.BackColor = System.Drawing.Color.AliceBlue;
			this.Controls.Add(this.actionEditor);
			this.Controls.Add(this.itmCollTab);
			this.Controls.Add(this.actnEdTab);
			this.Controls.Add(this.itemCollector);
			this.Name = "ZenneNexPTabPanel3";
			this.Size = new System.Drawing.Size(280, 408);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Sets action editor first on the Z-Order in the panel
		/// </summary>
		private void actnsPnlBtn_Click(object sender, System.EventArgs e)
		{
			// Both editors sit at (0,0) with the same 256x408 size, so the z-order alone decides
			// which one shows.
			actionEditor.BringToFront();
		}

		/// <summary>
		/// Sets item collector first on the Z-Order in the panel
		/// </summary>
		private void itmCollPnlBtn_Click(object sender, System.EventArgs e)
		{
			itemCollector.BringToFront();
		}

		/// <summary>
		///  Event handler for when the context sends a message that the style configuration
		///  has changed.
		///  Updates control styles.
		/// </summary>
		private void StyleConfiguration_StyleChanged(object sender, System.EventArgs e)
		{
			// Reads appManager, so this handler works only because it is hooked after appManager
			// is set.
			this.BackColor=appManager.StyleConfiguration.MainInterfaceColour;
			actnEdTab.BackColor=appManager.StyleConfiguration.ActionPanelColour;
			itmCollTab.BackColor=appManager.StyleConfiguration.CollectorPanelColour;
		}

		/// <summary>
		///  Event handler for when the context sends a message that a scenario has been started
		///  Shows the action editor on scenario start
		/// </summary>
		private void ScenarioTracker_ScenarioStarted(object sender, System.EventArgs e)
		{
			actionEditor.BringToFront();
		}
	}
}
