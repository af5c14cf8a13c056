/*
 * Shows a borderless start-up window whose timer starts once the form loads and closes it after
 * 2500 ms. Clicking the form or either label closes it sooner, and both paths stop the timer
 * before closing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GalveZa.Application.Gui.Forms
{
	/// <summary>
	/// Start-up window with the product name. It closes itself after a few seconds, or at once
	/// when clicked.
	/// </summary>
	public class SplashScreen : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label titleLbl;
		private System.Windows.Forms.Label versionLbl;
		/// <summary>
		/// Runs only after OnLoad starts it, so the countdown begins when the window loads, not
		/// when it is constructed.
		/// </summary>
		private System.Windows.Forms.Timer closeTimer;
		/// <summary>
		/// Owns the timer created in InitializeComponent, so disposing it in Dispose also disposes
		/// the timer.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public SplashScreen()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			closeTimer.Start();
		}

		/// <summary>
		/// Stopping first means no later tick arrives after the window has closed.
		/// </summary>
		private void closeTimer_Tick(object sender, EventArgs e)
		{
			closeTimer.Stop();
			Close();
		}

		/// <summary>
		/// Wired to the form and to both labels, because a click on a label is raised on the label,
		/// not on the form beneath it.
		/// </summary>
		private void splash_Click(object sender, EventArgs e)
		{
			closeTimer.Stop();
			Close();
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
			this.components = new System.ComponentModel.Container();
			this.titleLbl = new System.Windows.Forms.Label();
			this.versionLbl = new System.Windows.Forms.Label();
			this.closeTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// titleLbl
			// 
			this.titleLbl.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.titleLbl.Location = new System.Drawing.Point(16, 48);
			this.titleLbl.Name = "titleLbl";
			this.titleLbl.Size = new System.Drawing.Size(368, 40);
			this.titleLbl.TabIndex = 0;
			this.titleLbl.Text = "SBL Interactive";
			this.titleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.titleLbl.Click += new System.EventHandler(this.splash_Click);
			// 
			// versionLbl
			// 
			this.versionLbl.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.versionLbl.Location = new System.Drawing.Point(16, 96);
			this.versionLbl.Name = "versionLbl";
			this.versionLbl.Size = new System.Drawing.Size(368, 24);
			this.versionLbl.TabIndex = 1;
			this.versionLbl.Text = "Free Edition v2.0.0";
			this.versionLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.versionLbl.Click += new System.EventHandler(this.splash_Click);
			// 
			// closeTimer
			// 
			this.closeTimer.Interval = 2500;
			this.closeTimer.Tick += new System.EventHandler(this.closeTimer_Tick);
			// 
			// SplashScreen
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.LightSteelBlue;
			this.ClientSize = new System.Drawing.Size(400, 176);
			this.Controls.Add(this.versionLbl);
			this.Controls.Add(this.titleLbl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "SplashScreen";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SplashScreen";
			this.Click += new System.EventHandler(this.splash_Click);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
