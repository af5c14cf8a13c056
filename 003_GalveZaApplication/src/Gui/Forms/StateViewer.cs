/*
 * Builds a plain-text snapshot of the scenario tracker held by the application manager and shows
 * it in a read-only multi-line box. OnVisibleChanged calls showState each time the window becomes
 * visible. showState reads the current scenario, location, item, action, time and spend, then
 * lists each tracked collection through appendNames. The text does not follow changes made while
 * the window stays open.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;

using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Core;

namespace GalveZa.Application.Gui.Forms
{
	/// <summary>
	/// Debug window that lists the scenario tracker's state: where the player is, what has been
	/// collected, visited and performed, the time and money used, and the reports submitted.
	/// The text is rebuilt each time the window is shown.
	/// </summary>
	public class StateViewer : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set only by the constructor and read on every show, so it must not be null when the
		/// window is shown.
		/// </summary>
		private ApplicationManager appManager;

		private System.Windows.Forms.TextBox stateTxtBx;
		private System.Windows.Forms.Button closeBtn;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public StateViewer(ApplicationManager appMan)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			appManager = appMan;
		}

		/// <summary>
		/// Reads Name from CurrentScenario, CurrentLocation, CurrentItem and CurrentAction
		/// directly, so each of these must be set when the window is shown.
		/// </summary>
		private void showState()
		{
			ScenarioTracker tracker = appManager.ScenarioTracker;
			StringBuilder state = new StringBuilder();

			state.AppendLine("Scenario: " + tracker.CurrentScenario.Name);
			state.AppendLine("Status: " + tracker.ScenarioStatus);
			state.AppendLine("Location map: " + tracker.CurrentLocationMap);
			state.AppendLine("Location: " + tracker.CurrentLocation.Name);
			state.AppendLine("Item: " + tracker.CurrentItem.Name);
			state.AppendLine("Action: " + tracker.CurrentAction.Name);
			state.AppendLine("Scenario time: " + tracker.CurrentTime);
			// The symbol is prefixed with no space: a symbol of $ and a spend of 12 give "Spent:
			// $12".
			state.AppendLine("Spent: " + ApplicationManager.MoneySymbol + tracker.CurrentSpend);
			state.AppendLine();
			appendNames(state, "Visited locations", tracker.VisitedLocations.Values);
			appendNames(state, "Examined items", tracker.ExaminedItems.Values);
			appendNames(state, "Collected items", tracker.CollectedItems.Values);
			appendNames(state, "Performed actions", tracker.PerformedActions.Values);
			state.AppendLine("Submitted reports: " + tracker.SubmittedReports.Length);

			stateTxtBx.Text = state.ToString();
			// Puts the caret at the start with nothing selected, so the box opens at the top of
			// the text.
			stateTxtBx.Select(0, 0);
		}

		/// <summary>
		/// Writes the heading with the item count, then one indented line per object using its
		/// ToString. An empty collection gives only a line such as "Collected items (0):".
		/// </summary>
		private void appendNames(StringBuilder state, string heading, System.Collections.ICollection objects)
		{
			state.AppendLine(heading + " (" + objects.Count + "):");
			foreach (object o in objects)
			{
				state.AppendLine("    " + o);
			}
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			// Visible already holds the new value here, so the text is rebuilt before the base
			// class raises VisibleChanged.
			if (Visible)
				showState();
			base.OnVisibleChanged(e);
		}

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
			this.stateTxtBx = new System.Windows.Forms.TextBox();
			this.closeBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// stateTxtBx
			// 
			this.stateTxtBx.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.stateTxtBx.Location = new System.Drawing.Point(8, 8);
			this.stateTxtBx.Multiline = true;
			this.stateTxtBx.Name = "stateTxtBx";
			this.stateTxtBx.ReadOnly = true;
			this.stateTxtBx.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.stateTxtBx.Size = new System.Drawing.Size(376, 320);
			this.stateTxtBx.TabIndex = 0;
			this.stateTxtBx.Text = "";
			// 
			// closeBtn
			// 
			this.closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeBtn.Location = new System.Drawing.Point(309, 336);
			this.closeBtn.Name = "closeBtn";
			this.closeBtn.TabIndex = 1;
			this.closeBtn.Text = "Close";
			// 
			// StateViewer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.closeBtn;
			this.ClientSize = new System.Drawing.Size(392, 368);
			this.Controls.Add(this.closeBtn);
			this.Controls.Add(this.stateTxtBx);
			this.MinimizeBox = false;
			this.Name = "StateViewer";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Scenario State";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
