/*
 * Wraps a WindowSizer control in a fixed dialog and passes its full-scale and scaled size
 * properties straight through. A caller can therefore preload them before showing the dialog and
 * read them back afterward. The percent values are read-only and come from the control. OK and
 * Cancel close the dialog through their DialogResult values, while Reset writes default scaled
 * values into the control without closing it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenneNexPCommon;

namespace GalveZa.Application.Gui.Forms
{
	/// <summary>
	/// Summary description for WindowSizerDialog.
	/// </summary>
	public class WindowSizerDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;
		private GalveZa.Application.Gui.Forms.FormControls.WindowSizer windowSizer;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button resetBtn;

		/// <summary>
		/// Each setter forwards to windowSizer, so values set before showing the dialog replace the
		/// designer defaults of 880 x 600 full scale.
		/// </summary>
		public int FullScaleHeight
		{
			get { return this.windowSizer.FullScaleHeight; }
			set { this.windowSizer.FullScaleHeight = value; }
		}

		public int FullScaleWidth
		{
			get { return this.windowSizer.FullScaleWidth; }
			set { this.windowSizer.FullScaleWidth = value; }
		}

		public int ScaledLowerLeftWidth
		{
			get { return this.windowSizer.ScaledLowerLeftWidth; }
			set { this.windowSizer.ScaledLowerLeftWidth = value; }
		}

		public int ScaledUpperHeight
		{
			get { return this.windowSizer.ScaledUpperHeight; }
			set { this.windowSizer.ScaledUpperHeight = value; }
		}

		public int ScaledUpperLeftWidth
		{
			get { return this.windowSizer.ScaledUpperLeftWidth; }
			set { this.windowSizer.ScaledUpperLeftWidth = value; }
		}

		/// <summary>
		/// Read-only pass-through of the control's value; the dialog offers no setter.
		/// </summary>
		public float UpperHeightPercent
		{
			get { return this.windowSizer.UpperHeightPercent; }
		}

		public float LowerLeftWidthPercent
		{
			get { return this.windowSizer.LowerLeftWidthPercent; }
		}

		public float UpperLeftWidthPercent
		{
			get { return this.windowSizer.UpperLeftWidthPercent; }
		}


		public WindowSizerDialog()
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
				if (components != null) 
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
			this.windowSizer = new GalveZa.Application.Gui.Forms.FormControls.WindowSizer();
			this.resetBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// okBtn
			// 
			this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okBtn.Location = new System.Drawing.Point(128, 248);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(75, 23);
			this.okBtn.TabIndex = 1;
			this.okBtn.Text = "&Ok";
			// 
			// cancelBtn
			// 
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(208, 248);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(75, 23);
			this.cancelBtn.TabIndex = 2;
			this.cancelBtn.Text = "&Cancel";
			// 
			// windowSizer
			// 
			this.windowSizer.FullScaleHeight = 600;
			this.windowSizer.FullScaleWidth = 880;
			this.windowSizer.Location = new System.Drawing.Point(8, 8);
			this.windowSizer.Name = "windowSizer";
			this.windowSizer.ScaledLowerLeftWidth = 284;
			this.windowSizer.ScaledUpperHeight = 310;
			this.windowSizer.ScaledUpperLeftWidth = 491;
			this.windowSizer.Size = new System.Drawing.Size(272, 232);
			this.windowSizer.TabIndex = 3;
			// 
			// resetBtn
			// 
			this.resetBtn.Location = new System.Drawing.Point(8, 248);
			this.resetBtn.Name = "resetBtn";
			this.resetBtn.Size = new System.Drawing.Size(75, 23);
			this.resetBtn.TabIndex = 4;
			this.resetBtn.Text = "&Reset";
			this.resetBtn.UseVisualStyleBackColor = true;
			this.resetBtn.Click += new System.EventHandler(this.resetBtn_Click);
			// 
			// WindowSizerDialog
			// 
			this.AcceptButton = this.okBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelBtn;
			this.ClientSize = new System.Drawing.Size(288, 273);
			this.Controls.Add(this.resetBtn);
			this.Controls.Add(this.windowSizer);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.okBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WindowSizerDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Window Sizer";
			this.ResumeLayout(false);
		}


		#endregion

		/// <summary>
		/// Reset changes only the three scaled values, taking them from ZenneNexPCommon.Constants;
		/// the full-scale width and height stay as they were.
		/// </summary>
		private void resetBtn_Click(object sender, EventArgs e)
		{
			this.ScaledLowerLeftWidth = ZenneNexPCommon.Constants.DefaultTabPanelWidth;
			this.ScaledUpperHeight = ZenneNexPCommon.Constants.DefaultMapWindowHeight;
			this.ScaledUpperLeftWidth = ZenneNexPCommon.Constants.DefaultMapWindowWidth;
		}
	}
}
