using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GalveZa.Application.Gui
{
	/// <summary>
	/// A panel holding floating buttons that the user can drag within its parent.
	/// </summary>
	public class FloatingButtonPanel : System.Windows.Forms.Panel
	{
		private System.Drawing.Point clickedPoint;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		public FloatingButtonPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Trims the panel's region to the regions of its child controls plus a grip strip.
		/// </summary>
		public void TrimRegionToFit()
		{
			// Starts empty so that only the children and the grip strip remain visible and
			// clickable.
			Region r = new System.Drawing.Region();
			r.MakeEmpty();
			
			Region sub;
			foreach(Control c in this.Controls)
			{
				// Every child must have a Region set, because Control.Region is null by default.
				// The clone is moved from the child's coordinates to the panel's, so the child's
				// own region is not shifted.
				sub = c.Region.Clone();
				sub.Translate(c.Location.X, c.Location.Y);
				r.Union(sub);
			}
			// A 20-pixel strip at x 16 to 36, the full panel height, stays visible for dragging.
			// At the default 72x240 size this is 16..36 by 0..240.
			r.Union(new Rectangle(16, 0, 20, Height));
			this.Region = r;

		}

		private void floaterPanel_MouseDown(object sender, MouseEventArgs e)
		{
			// MouseMove is only subscribed while the button is held. clickedPoint is where the
			// panel was grabbed, relative to the panel.
			this.MouseMove += new MouseEventHandler(this.floaterPanel_MouseMove);
			clickedPoint = new Point(e.X,e.Y);
		}
		
		private void floaterPanel_MouseUp(object sender, MouseEventArgs e)
		{
			this.MouseMove -= new MouseEventHandler(this.floaterPanel_MouseMove);
		}
		
		private void floaterPanel_MouseMove(object sender, MouseEventArgs e)
		{
			// Converting the screen cursor to parent coordinates and subtracting the grab offset
			// keeps the grabbed point under the cursor.
			Point mousePos = this.Parent.PointToClient(new Point(Control.MousePosition.X, Control.MousePosition.Y));
			mousePos.Offset(-clickedPoint.X, -clickedPoint.Y);

			// Clamping keeps the panel inside its parent. For a 400-wide parent and a 72-wide
			// panel, X stays in 0..328.
			if (mousePos.X < 0) 
				mousePos.X = 0;
			else if (mousePos.X > this.Parent.Width-this.Width)
				mousePos.X = this.Parent.Width-this.Width;
		
			if (mousePos.Y < 0) 
				mousePos.Y = 0;
			else if (mousePos.Y > this.Parent.Height-this.Height)
				mousePos.Y = this.Parent.Height-this.Height;
			
			this.Location = mousePos;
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
			this.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.Size = new System.Drawing.Size(72, 240);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.floaterPanel_MouseUp);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.floaterPanel_MouseDown);

		}
		#endregion
	}
}
