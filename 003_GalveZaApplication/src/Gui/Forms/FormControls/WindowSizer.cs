/*
 * Lays out a user control as four colored panels, docked as a top strip split left and right, a
 * horizontal splitter, and a lower area split left and right. The Scaled properties convert panel
 * sizes between the control's real pixels and a fixed full-scale space, 880 by 600 by default.
 * Getters multiply a panel's share of the control by the full-scale size, and setters do the
 * reverse.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GalveZa.Application.Gui.Forms.FormControls {
	public class WindowSizer : System.Windows.Forms.UserControl {


		#region Private Properties

		private System.Windows.Forms.Panel topPnl;
		private System.Windows.Forms.Splitter horzSpltr;
		private System.Windows.Forms.Panel bottomLeftPnl;
		private System.Windows.Forms.Splitter lowerVertSpltr;
		private System.Windows.Forms.Panel bottomRightPnl;
		private System.Windows.Forms.Panel topLeftPnl;
		private System.Windows.Forms.Splitter upperVertSpltr;
		private System.Windows.Forms.Panel topRightPnl;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Changing either full-scale field resizes no panel; it only changes how later Scaled
		/// reads and writes convert.
		/// </summary>
		private int _fullScaleHeight = 600;
		private int _fullScaleWidth = 880;
		#endregion


		#region Properties
		public int FullScaleHeight {
			get {
				return _fullScaleHeight;
			}
			set {
				_fullScaleHeight = value;
			}
		}
		public int FullScaleWidth {
			get {
				return _fullScaleWidth;
			}
			set {
				_fullScaleWidth = value;
			}
		}
		public int ScaledUpperHeight {
			get {
				// At the designer size, 120 / 312 is about 0.385, and times 600 that truncates to
				// 230.
				return (int)((float)(UpperHeightPercent ) * (float)(this._fullScaleHeight));
			}
			set {
				// For example, a value of 300 on a control 312 pixels tall gives 300 * 312 / 600 =
				// 156 pixels.
				topPnl.Height = (int)(((float)value * (float)this.Height) / (float)_fullScaleHeight);
			}
		}
		public int ScaledLowerLeftWidth {
			get {
				return (int)(this.LowerLeftWidthPercent * this._fullScaleWidth);
			}
			set {
				bottomLeftPnl.Width = (int)(value * ((float)Width / (float)(this._fullScaleWidth)));
			}
		}
		public int ScaledUpperLeftWidth {
			get {
				return (int)(this.UpperLeftWidthPercent * this._fullScaleWidth);
			}
			set {
				topLeftPnl.Width = (int)(value * ((float)Width / (float)(this._fullScaleWidth)));
			}
		}
		public  float LowerLeftWidthPercent {
			get {
				// The share is taken against the whole control width, splitters included.
				return (float)bottomLeftPnl.Width / (float)Width;
			}
		}
		public float UpperLeftWidthPercent {
			get {
				return (float)topLeftPnl.Width / (float)Width;
			}
		}
		public float UpperHeightPercent {
			get {
				return (float)topPnl.Height / (float)Height;
			}
		}


		#endregion





		public WindowSizer() {
			InitializeComponent();
		}

		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		#region Component Designer generated code
		private void InitializeComponent() {
			this.topPnl = new System.Windows.Forms.Panel();
			this.topRightPnl = new System.Windows.Forms.Panel();
			this.upperVertSpltr = new System.Windows.Forms.Splitter();
			this.topLeftPnl = new System.Windows.Forms.Panel();
			this.horzSpltr = new System.Windows.Forms.Splitter();
			this.bottomLeftPnl = new System.Windows.Forms.Panel();
			this.lowerVertSpltr = new System.Windows.Forms.Splitter();
			this.bottomRightPnl = new System.Windows.Forms.Panel();
			this.topPnl.SuspendLayout();
			this.SuspendLayout();
			// 
			// topPnl
			// 
			this.topPnl.Controls.Add(this.topRightPnl);
			this.topPnl.Controls.Add(this.upperVertSpltr);
			this.topPnl.Controls.Add(this.topLeftPnl);
			this.topPnl.Dock = System.Windows.Forms.DockStyle.Top;
			this.topPnl.Location = new System.Drawing.Point(0, 0);
			this.topPnl.Name = "topPnl";
			this.topPnl.Size = new System.Drawing.Size(296, 120);
			this.topPnl.TabIndex = 0;
			// 
			// topRightPnl
			// 
			this.topRightPnl.BackColor = System.Drawing.Color.Bisque;
			this.topRightPnl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.topRightPnl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.topRightPnl.Location = new System.Drawing.Point(155, 0);
			this.topRightPnl.Name = "topRightPnl";
			this.topRightPnl.Size = new System.Drawing.Size(141, 120);
			this.topRightPnl.TabIndex = 2;
			// 
			// upperVertSpltr
			// 
			this.upperVertSpltr.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.upperVertSpltr.Location = new System.Drawing.Point(152, 0);
			this.upperVertSpltr.MinExtra = 0;
			this.upperVertSpltr.MinSize = 0;
			this.upperVertSpltr.Name = "upperVertSpltr";
			this.upperVertSpltr.Size = new System.Drawing.Size(3, 120);
			this.upperVertSpltr.TabIndex = 1;
			this.upperVertSpltr.TabStop = false;
			// 
			// topLeftPnl
			// 
			this.topLeftPnl.BackColor = System.Drawing.Color.RosyBrown;
			this.topLeftPnl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.topLeftPnl.Dock = System.Windows.Forms.DockStyle.Left;
			this.topLeftPnl.Location = new System.Drawing.Point(0, 0);
			this.topLeftPnl.Name = "topLeftPnl";
			this.topLeftPnl.Size = new System.Drawing.Size(152, 120);
			this.topLeftPnl.TabIndex = 0;
			// 
			// horzSpltr
			// 
			this.horzSpltr.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.horzSpltr.Dock = System.Windows.Forms.DockStyle.Top;
			this.horzSpltr.Location = new System.Drawing.Point(0, 120);
			this.horzSpltr.MinExtra = 0;
			this.horzSpltr.MinSize = 0;
			this.horzSpltr.Name = "horzSpltr";
			this.horzSpltr.Size = new System.Drawing.Size(296, 3);
			this.horzSpltr.TabIndex = 1;
			this.horzSpltr.TabStop = false;
			// 
			// bottomLeftPnl
			// 
			this.bottomLeftPnl.BackColor = System.Drawing.Color.Thistle;
			this.bottomLeftPnl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.bottomLeftPnl.Dock = System.Windows.Forms.DockStyle.Left;
			this.bottomLeftPnl.Location = new System.Drawing.Point(0, 123);
			this.bottomLeftPnl.Name = "bottomLeftPnl";
			this.bottomLeftPnl.Size = new System.Drawing.Size(88, 189);
			this.bottomLeftPnl.TabIndex = 2;
			// 
			// lowerVertSpltr
			// 
			this.lowerVertSpltr.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lowerVertSpltr.Location = new System.Drawing.Point(88, 123);
			this.lowerVertSpltr.MinExtra = 0;
			this.lowerVertSpltr.MinSize = 0;
			this.lowerVertSpltr.Name = "lowerVertSpltr";
			this.lowerVertSpltr.Size = new System.Drawing.Size(3, 189);
			this.lowerVertSpltr.TabIndex = 3;
			this.lowerVertSpltr.TabStop = false;
			this.lowerVertSpltr.SplitterMoving += new System.Windows.Forms.SplitterEventHandler(this.lowerVertSpltr_SplitterMoving);
			// 
			// bottomRightPnl
			// 
			this.bottomRightPnl.BackColor = System.Drawing.Color.LightBlue;
			this.bottomRightPnl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.bottomRightPnl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.bottomRightPnl.Location = new System.Drawing.Point(91, 123);
			this.bottomRightPnl.Name = "bottomRightPnl";
			this.bottomRightPnl.Size = new System.Drawing.Size(205, 189);
			this.bottomRightPnl.TabIndex = 4;
			// 
			// WindowSizer
			// 
			this.Controls.Add(this.bottomRightPnl);
			this.Controls.Add(this.lowerVertSpltr);
			this.Controls.Add(this.bottomLeftPnl);
			this.Controls.Add(this.horzSpltr);
			this.Controls.Add(this.topPnl);
			this.Name = "WindowSizer";
			this.Size = new System.Drawing.Size(296, 312);
			this.topPnl.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion



		private void bottomLeftPnl_Paint(object sender, PaintEventArgs e) {
			e.Graphics.DrawString(this.LowerLeftWidthPercent.ToString(), new Font("Arial", 8.0f), Brushes.Black, new RectangleF(0, 0, 50, 15), StringFormat.GenericDefault);
		}

		private void lowerVertSpltr_SplitterMoving(object sender, SplitterEventArgs e) {

		}
	}
}
