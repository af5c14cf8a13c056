using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GalveZa.Application
{
	/// <summary>
	/// Lays out one caption and one multiline text box per report item, then the submit button
	/// below them.
	/// </summary>
	public class ReportViewer : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Button submitBtn;
		
		private bool builderMode = true;
		public bool BuilderMode
		{
			get {return this.builderMode;}
			set {this.builderMode = value;}
		}

		private const int ControlYGap = 8, TextBoxIndent = 15, TextBoxWidth = 350, TextBoxHeight = 200;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ReportViewer()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public void BuildReport(ArrayList reportItems)
		{
			this.SuspendLayout();
			// This also removes submitBtn, which is re-added after the last item.
			this.Controls.Clear();
			int yTrack = 0;
			
			// The AutoScrollPosition maintains its offset from the TOP, so
			// we have to reset it for this control or the problem "moves" on
			// us. 
			this.AutoScrollPosition=Point.Empty;

			// An empty list leaves only the button, placed at y = 0.
			foreach (object o in reportItems)
			{
				//Label--------------------------------------------------------
				Label l = new Label();
				l.Location = new Point(0, yTrack);
				l.Text = o.ToString();
				l.AutoSize = true;
				// AutoSize is set first so the step uses the label's fitted height. With a
				// 13-pixel label the box starts at y = 21 and the next item at 21 + 200 + 8 = 229.
				yTrack += (l.Size.Height + ControlYGap);

				//TextBox------------------------------------------------------
				TextBox tb = new TextBox();
				tb.AcceptsReturn = true;
				tb.AcceptsTab = true;
				tb.ScrollBars = ScrollBars.Both;
				tb.Location = new Point(TextBoxIndent, yTrack);
				tb.Size = new Size(TextBoxWidth, TextBoxHeight);
				tb.Multiline = true;
				yTrack += (TextBoxHeight + ControlYGap);

				Controls.Add(l);
				Controls.Add(tb);
			}

			//Submit Report Button----------------------------------------------
			this.submitBtn.Location = new Point(TextBoxIndent, yTrack);
			// The button is enabled only outside builder mode.
			submitBtn.Enabled = !this.builderMode;
			Controls.Add(submitBtn);
			this.ResumeLayout(true);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.submitBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// submitBtn
			// 
			this.submitBtn.BackColor = System.Drawing.SystemColors.Control;
			this.submitBtn.Enabled = false;
			this.submitBtn.Location = new System.Drawing.Point(8, 120);
			this.submitBtn.Name = "submitBtn";
			this.submitBtn.Size = new System.Drawing.Size(87, 23);
			this.submitBtn.TabIndex = 10;
			this.submitBtn.Text = "Submit Report";
			this.submitBtn.Click += new System.EventHandler(this.submitBtn_Click);
			// 
			// ReportViewer
			// 
			this.AutoScroll = true;
			this.AutoScrollMargin = new System.Drawing.Size(10, 10);
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.submitBtn);
			this.Name = "ReportViewer";
			this.Size = new System.Drawing.Size(133, 150);
			this.ResumeLayout(false);

		}
		#endregion

		private void submitBtn_Click(object sender, System.EventArgs e)
		{
		
		}
	}
}
