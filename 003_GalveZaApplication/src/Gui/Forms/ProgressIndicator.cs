/*
 * A small form that implements IProgressCallback for a worker thread while the form runs on the UI
 * thread. Every public method hands its work to a private do-method through Invoke, which blocks
 * the caller until the UI thread has run it. Both Begin overloads and SetRange first wait on
 * initEvent, which OnLoad sets, so they block until the form has loaded; SetText, StepTo,
 * Increment and End do not wait and belong after Begin. The cancel button and any close set
 * abortEvent, which IsAborting polls without blocking.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using GalveZa.Application.Core;

namespace GalveZa.Application.Gui.Forms
{
	public class ProgressIndicator : System.Windows.Forms.Form, IProgressCallback
	{
		/// <summary>
		/// Both are manual-reset, so once set they stay set: initEvent releases every later wait,
		/// and abortEvent keeps IsAborting true.
		/// </summary>
		ManualResetEvent initEvent = new ManualResetEvent(false), abortEvent = new ManualResetEvent(false);

		#region IProgressCallback implementation

		public delegate void RangeInvoker(int minimum, int maximum);
		public delegate void StringInvoker(string text);
		public delegate void ValueInvoker(int val);

		/// <summary>
		/// Must come from another thread: waiting here on the UI thread before OnLoad would block
		/// the very thread that sets initEvent.
		/// </summary>
		public void Begin(int minimum, int maximum)
			{ initEvent.WaitOne(); Invoke(new RangeInvoker(this.doBegin), new object[] { minimum, maximum }); }
		public void Begin()
			{ initEvent.WaitOne(); Invoke(new MethodInvoker(this.doBegin)); }
		public void SetRange(int minimum, int maximum)
			{ initEvent.WaitOne(); Invoke(new RangeInvoker(this.doSetRange), new object[] { minimum, maximum }); }
		public void SetText(string text)
			{ Invoke(new StringInvoker(this.doSetText), new object[] { text }); }
		public void StepTo(int val)
			{ Invoke(new ValueInvoker(this.doStepTo), new object[] { val }); }
		public void Increment(int val)
			{ Invoke(new ValueInvoker(this.doIncrement), new object[] { val }); }
		/// <summary>
		/// A zero timeout tests the event and returns at once.
		/// </summary>
		public bool IsAborting
			{ get { return abortEvent.WaitOne(0, false); } }
		public void End()
			{ Invoke(new MethodInvoker(this.doEnd)); }

		#endregion

		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Button abortBtn;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Constructor, Destructor, Initialization

		public ProgressIndicator()
			{ InitializeComponent(); }

		#endregion

		#region Report Actions

		private void doBegin(int minimum, int maximum)
		{
			progressBar1.Minimum = minimum;
			progressBar1.Maximum = maximum;
			progressBar1.Value = minimum;
		}

		/// <summary>
		/// Without a range, a default of 0 to 100 starting at 0 is used.
		/// </summary>
		private void doBegin()
		{
			progressBar1.Minimum = 0;
			progressBar1.Maximum = 100;
			progressBar1.Value = 0;
		}

		private void doSetRange(int minimum, int maximum)
		{
			progressBar1.Minimum = minimum;
			progressBar1.Maximum = maximum;
		}

		private void doSetText(string text)
			{ Text = text; }

		/// <summary>
		/// ProgressBar rejects a value outside Minimum..Maximum with an exception.
		/// </summary>
		private void doStepTo(int val)
			{ progressBar1.Value = val; }

		/// <summary>
		/// ProgressBar.Increment clamps to the range: at 95 of 0–100, Increment(10) gives 100.
		/// </summary>
		private void doIncrement(int val)
			{ progressBar1.Increment(val); }

		/// <summary>
		/// Closing runs OnClosing, so IsAborting reads true after End.
		/// </summary>
		private void doEnd()
			{ Close(); }

		#endregion

		private void abortBtn_Click(object sender, System.EventArgs e)
			{ abortEvent.Set(); }

		/// <summary>
		/// Set after base.OnLoad, when the window handle exists and Invoke can reach the UI thread.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			initEvent.Set();
		}

		/// <summary>
		/// Any close sets abortEvent, so a worker polling IsAborting stops.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			abortEvent.Set();
			base.OnClosing(e);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if(components != null)
					components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.abortBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(16, 16);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(440, 16);
			this.progressBar1.TabIndex = 0;
			// 
			// abortBtn
			// 
			this.abortBtn.Location = new System.Drawing.Point(200, 40);
			this.abortBtn.Name = "abortBtn";
			this.abortBtn.Size = new System.Drawing.Size(75, 23);
			this.abortBtn.TabIndex = 1;
			this.abortBtn.Text = "Cancel";
			this.abortBtn.Click += new System.EventHandler(this.abortBtn_Click);
			// 
			// ProgressIndicator
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(480, 72);
			this.ControlBox = false;
			this.Controls.Add(this.abortBtn);
			this.Controls.Add(this.progressBar1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "ProgressIndicator";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ProgressIndicator";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
