/*
 * A user control that edits one selectable option: a name, a response for selected and one for not
 * selected, a score and a remove button. It starts with placeholder texts and the response boxes
 * disabled; the first edit of the name enables them and, unless the values came from SetControls,
 * raises SolutionTextChanged once. ConstructedMultiOption reads the boxes back into a new model
 * object, and removing asks for confirmation before raising RemoveConfirmed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ZenneNexPCommon.Application.Core;

namespace GalveZa.Application.Gui.Forms.FormControls
{
	/// <summary>
	/// Summary description for ReportItemMultiOptionPanel.
	/// </summary>
	public class ReportItemMultiOptionPanel : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Each read builds a new object; a box whose Modified flag is false yields "" so
		/// placeholder text is never saved. Underscores are stripped from the name ("a_b" becomes
		/// "ab"), and Int32.Parse throws when the score is empty or not a plain integer, such as
		/// "+" or "1,2".
		/// </summary>
		public ReportItemMultiOption ConstructedMultiOption
			{ get { return new ReportItemMultiOption()
									{
									 Name = solNameTxtBox.Modified ? solNameTxtBox.Text.Replace("_", "") : "",
									 SelectedResponse = solSeltdRespTxtBox.Modified ? solSeltdRespTxtBox.Text : "",
									 NotSelectedResponse = solNotSeltdRespTxtBox.Modified ? solNotSeltdRespTxtBox.Text : "",
									 Score = Int32.Parse(score.Text)
									}; }
			}

		public event EventHandler SolutionTextChanged;
		/// <summary>
		/// Becomes true on the first name edit, including the one SetControls causes.
		/// </summary>
		public bool OptionDataEntered
			{ get { return !firstTextChange; } }

		public event EventHandler RemoveConfirmed;
		public bool ScoreEnabled
			{ get { return score.Enabled; } set { score.Enabled = value; } }

		private System.Windows.Forms.TextBox solNameTxtBox;
		private System.Windows.Forms.TextBox solSeltdRespTxtBox;
		private System.Windows.Forms.TextBox solNotSeltdRespTxtBox;
		private System.Windows.Forms.Button removeBtn;
		private System.Windows.Forms.TextBox score;
		private System.Windows.Forms.Label scoreLbl;

		/// <summary>
		/// Stays true until the name box first raises TextChanged; the designer sets the
		/// placeholder text before subscribing the handler, so that assignment does not count.
		/// </summary>
		bool firstTextChange = true;
		/// <summary>
		/// Cleared by SetControls so loading stored values does not raise SolutionTextChanged.
		/// </summary>
		bool triggerAddOption = true;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ReportItemMultiOptionPanel()
			{ InitializeComponent(); }

		/// <summary>
		/// Modified is set after each Text assignment because setting Text in code resets it to
		/// false, which would make ConstructedMultiOption return "" for loaded values.
		/// </summary>
		public void SetControls(ReportItemMultiOption multiOpt)
		{
			triggerAddOption = false;

			solNameTxtBox.Text = multiOpt.Name;
			solNameTxtBox.Modified = true;

			solSeltdRespTxtBox.Text = multiOpt.SelectedResponse;
			solSeltdRespTxtBox.Modified = true;

			solNotSeltdRespTxtBox.Text = multiOpt.NotSelectedResponse;
			solNotSeltdRespTxtBox.Modified = true;

			score.Text = multiOpt.Score.ToString();

			removeBtn.Enabled = true;
		}

		#region Events

		#region Remove button

		/// <summary>
		/// The panel does not remove itself; answering No returns, Yes only raises RemoveConfirmed
		/// for the container to act on.
		/// </summary>
		private void removeBtn_Click(object sender, System.EventArgs e)
		{
			if (DialogResult.No == MessageBox.Show(ParentForm, "Data associated with this option will be lost. Are you sure you wish to remove this option?",
				"Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
				return;

			if (null != RemoveConfirmed)
				RemoveConfirmed(this, EventArgs.Empty);
		}

		#endregion

		#region Text fields

		/// <summary>
		/// Runs its body once: later edits change nothing here.
		/// </summary>
		private void solNameTxtBox_TextChanged(object sender, System.EventArgs e)
		{
			if (firstTextChange)
			{
				solSeltdRespTxtBox.Enabled = solNotSeltdRespTxtBox.Enabled = true;
				if (triggerAddOption && null != SolutionTextChanged)
					SolutionTextChanged(this, EventArgs.Empty);
				removeBtn.Enabled = true;
				firstTextChange = false;
			}
		}

		#endregion

		/// <summary>
		/// Keeps only digits, commas, plus and minus, e.g. "12a3" becomes "123"; the reassignment
		/// fires this handler again, but the second pass changes nothing, so it stops.
		/// </summary>
		private void score_TextChanged(object sender, System.EventArgs e)
		{
			score.Text = System.Text.RegularExpressions.Regex.Replace(score.Text, @"[^0-9,+,-]",""); 
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
			{
			if( disposing )
				{ if(components != null) components.Dispose(); }
			base.Dispose( disposing );
			}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ReportItemMultiOptionPanel));
			this.solNameTxtBox = new System.Windows.Forms.TextBox();
			this.solSeltdRespTxtBox = new System.Windows.Forms.TextBox();
			this.solNotSeltdRespTxtBox = new System.Windows.Forms.TextBox();
			this.removeBtn = new System.Windows.Forms.Button();
			this.score = new System.Windows.Forms.TextBox();
			this.scoreLbl = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// solNameTxtBox
			// 
			this.solNameTxtBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.solNameTxtBox.Location = new System.Drawing.Point(8, 8);
			this.solNameTxtBox.Name = "solNameTxtBox";
			this.solNameTxtBox.Size = new System.Drawing.Size(128, 20);
			this.solNameTxtBox.TabIndex = 0;
			this.solNameTxtBox.Text = "Type here to add a selection";
			this.solNameTxtBox.TextChanged += new System.EventHandler(this.solNameTxtBox_TextChanged);
			// 
			// solSeltdRespTxtBox
			// 
			this.solSeltdRespTxtBox.AcceptsReturn = true;
			this.solSeltdRespTxtBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.solSeltdRespTxtBox.AutoSize = false;
			this.solSeltdRespTxtBox.Enabled = false;
			this.solSeltdRespTxtBox.Location = new System.Drawing.Point(144, 8);
			this.solSeltdRespTxtBox.Multiline = true;
			this.solSeltdRespTxtBox.Name = "solSeltdRespTxtBox";
			this.solSeltdRespTxtBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.solSeltdRespTxtBox.Size = new System.Drawing.Size(192, 200);
			this.solSeltdRespTxtBox.TabIndex = 1;
			this.solSeltdRespTxtBox.Text = "Response if this option selected.";
			// 
			// solNotSeltdRespTxtBox
			// 
			this.solNotSeltdRespTxtBox.AcceptsReturn = true;
			this.solNotSeltdRespTxtBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.solNotSeltdRespTxtBox.AutoSize = false;
			this.solNotSeltdRespTxtBox.Enabled = false;
			this.solNotSeltdRespTxtBox.Location = new System.Drawing.Point(344, 8);
			this.solNotSeltdRespTxtBox.Multiline = true;
			this.solNotSeltdRespTxtBox.Name = "solNotSeltdRespTxtBox";
			this.solNotSeltdRespTxtBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.solNotSeltdRespTxtBox.Size = new System.Drawing.Size(184, 200);
			this.solNotSeltdRespTxtBox.TabIndex = 2;
			this.solNotSeltdRespTxtBox.Text = "Response if this option not selected.";
			// 
			// removeBtn
			// 
			this.removeBtn.Enabled = false;
			this.removeBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.removeBtn.Image = ((System.Drawing.Image)(resources.GetObject("removeBtn.Image")));
			this.removeBtn.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
			this.removeBtn.Location = new System.Drawing.Point(8, 32);
			this.removeBtn.Name = "removeBtn";
			this.removeBtn.Size = new System.Drawing.Size(24, 23);
			this.removeBtn.TabIndex = 3;
			this.removeBtn.Click += new System.EventHandler(this.removeBtn_Click);
			// 
			// score
			// 
			this.score.Enabled = false;
			this.score.Location = new System.Drawing.Point(88, 38);
			this.score.Name = "score";
			this.score.Size = new System.Drawing.Size(32, 20);
			this.score.TabIndex = 4;
			this.score.Text = "0";
			this.score.TextChanged += new System.EventHandler(this.score_TextChanged);
			// 
			// scoreLbl
			// 
			this.scoreLbl.AutoSize = true;
			this.scoreLbl.Location = new System.Drawing.Point(48, 40);
			this.scoreLbl.Name = "scoreLbl";
			this.scoreLbl.Size = new System.Drawing.Size(34, 16);
			this.scoreLbl.TabIndex = 5;
			this.scoreLbl.Text = "Score";
			//
			// ReportItemMultiOptionPanel
			//
			this.Controls.Add(this.scoreLbl);
			this.Controls.Add(this.score);
			this.Controls.Add(this.removeBtn);
			this.Controls.Add(this.solNotSeltdRespTxtBox);
			this.Controls.Add(this.solSeltdRespTxtBox);
			this.Controls.Add(this.solNameTxtBox);
			this.Name = "ReportItemMultiOptionPanel";
			this.Size = new System.Drawing.Size(536, 216);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
