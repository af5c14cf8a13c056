using System;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GalveZa.Application.Gui.Forms
{
	/// <summary>
	/// Modal window shown while an external program runs. It closes itself when the process it
	/// monitors has exited, so the caller continues only after that.
	/// </summary>
	public class WaitForProcessDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label messageLbl;
		private System.Windows.Forms.Timer processTimer;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private Process processToMonitor;

		public string Title
		{
			get { return Text; }
			set { Text = value; }
		}

		public string Message
		{
			get { return messageLbl.Text; }
			set { messageLbl.Text = value; }
		}

		public Process ProcessToMonitor
		{
			get { return processToMonitor; }
			set { processToMonitor = value; }
		}

		/// <summary>
		/// Construct a new instance of the <see cref="WaitForProcessDialog"/> class.
		/// </summary>
		public WaitForProcessDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			this.messageLbl = new System.Windows.Forms.Label();
			this.processTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// messageLbl
			// 
			this.messageLbl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.messageLbl.Name = "messageLbl";
			this.messageLbl.Padding = new System.Windows.Forms.Padding(8);
			this.messageLbl.TabIndex = 0;
			this.messageLbl.Text = "";
			// 
			// processTimer
			// 
			this.processTimer.Interval = 250;
			this.processTimer.Tick += new System.EventHandler(this.processTimer_Tick);
			// 
			// WaitForProcessDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(400, 120);
			this.Controls.Add(this.messageLbl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WaitForProcessDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "";
			this.Load += new System.EventHandler(this.WaitForProcessDialog_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void WaitForProcessDialog_Load(object sender, EventArgs e)
		{
			processTimer.Start();
		}

		private void processTimer_Tick(object sender, EventArgs e)
		{
			if (ProcessHasExited)
			{
				processTimer.Stop();
				Close();
			}
		}

		/// <summary>
		/// A process that was never set or never started counts as exited.
		/// </summary>
		private bool ProcessHasExited
		{
			get
			{
				try
				{
					return null == processToMonitor || processToMonitor.HasExited;
				}
				catch (InvalidOperationException)
				{
					return true;
				}
			}
		}
	}
}
