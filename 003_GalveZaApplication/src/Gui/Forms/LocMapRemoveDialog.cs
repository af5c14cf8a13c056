using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Core;

namespace GalveZa.Application.Gui.Forms
{
	/// <summary>
	/// Dialog that asks which location map to remove, and which other map, if any, takes over its
	/// locations and roads. The caller removes the map.
	/// </summary>
	public class LocMapRemoveDialog : System.Windows.Forms.Form, IRequireAppMan
	{
		private const string DontMoveEntry = "(none - remove its locations too)";

		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;
		private System.Windows.Forms.ComboBox locMapCmbBx;
		private System.Windows.Forms.ComboBox moveToCmbBx;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private ApplicationManager appManager;

		/// <summary>
		/// The location map to remove.
		/// </summary>
		public LocationMap SelectedLocationMap
		{
			get
			{
				return locMapCmbBx.SelectedItem as LocationMap;
			}
		}

		/// <summary>
		/// The location map that receives the removed map's locations, or null to remove them.
		/// </summary>
		public LocationMap SelectedMoveToLocationMap
		{
			get
			{
				return moveToCmbBx.SelectedItem as LocationMap;
			}
		}

		/// <summary>
		/// Construct a new instance of the <see cref="LocMapRemoveDialog"/> class.
		/// </summary>
		public LocMapRemoveDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region IRequireAppMan Members

		/// <summary>
		/// Lists the scenario's maps, with the current map chosen for removal.
		/// </summary>
		public void SetAppManager(ApplicationManager appMan)
		{
			appManager = appMan;

			locMapCmbBx.Items.Clear();
			foreach (LocationMap map in appManager.ScenarioTracker.CurrentScenario.GetAllLocationMaps())
			{
				locMapCmbBx.Items.Add(map);
			}
			locMapCmbBx.SelectedItem = appManager.ScenarioTracker.CurrentLocationMap;
		}

		#endregion
	
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.locMapCmbBx = new System.Windows.Forms.ComboBox();
			this.moveToCmbBx = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(280, 16);
			this.label1.TabIndex = 4;
			this.label1.Text = "Choose the location map to remove";
			// 
			// locMapCmbBx
			// 
			this.locMapCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.locMapCmbBx.Location = new System.Drawing.Point(8, 24);
			this.locMapCmbBx.Name = "locMapCmbBx";
			this.locMapCmbBx.Size = new System.Drawing.Size(280, 21);
			this.locMapCmbBx.TabIndex = 0;
			this.locMapCmbBx.SelectedIndexChanged += new System.EventHandler(this.locMapCmbBx_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(280, 16);
			this.label2.TabIndex = 5;
			this.label2.Text = "Move its locations and roads to";
			// 
			// moveToCmbBx
			// 
			this.moveToCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.moveToCmbBx.Location = new System.Drawing.Point(8, 72);
			this.moveToCmbBx.Name = "moveToCmbBx";
			this.moveToCmbBx.Size = new System.Drawing.Size(280, 21);
			this.moveToCmbBx.TabIndex = 1;
			// 
			// okBtn
			// 
			this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okBtn.Enabled = false;
			this.okBtn.Location = new System.Drawing.Point(120, 104);
			this.okBtn.Name = "okBtn";
			this.okBtn.TabIndex = 2;
			this.okBtn.Text = "Remove";
			// 
			// cancelBtn
			// 
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(208, 104);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.TabIndex = 3;
			this.cancelBtn.Text = "Cancel";
			// 
			// LocMapRemoveDialog
			// 
			this.AcceptButton = this.okBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelBtn;
			this.ClientSize = new System.Drawing.Size(292, 136);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.locMapCmbBx);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.moveToCmbBx);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.okBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LocMapRemoveDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Remove a location map";
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion

		private void locMapCmbBx_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The maps that can take the locations are all the others.
			moveToCmbBx.Items.Clear();
			moveToCmbBx.Items.Add(DontMoveEntry);
			foreach (LocationMap map in locMapCmbBx.Items)
			{
				if (map != SelectedLocationMap)
					moveToCmbBx.Items.Add(map);
			}
			moveToCmbBx.SelectedIndex = 0;

			okBtn.Enabled = null != SelectedLocationMap;
		}
	}
}
