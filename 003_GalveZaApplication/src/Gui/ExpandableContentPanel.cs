/*
 * Makes a set of panels where expanding one contracts every other panel built so far. While
 * contracted, a panel paints its vertical label text. Expand saves the panel's current bounds,
 * moves it to the bounds set by SetExpandedDimensions, and stops painting the label. Contract
 * restores the saved bounds and starts painting the label again.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GalveZa.Application.Gui
{
	public class ExpandableContentPanel : System.Windows.Forms.UserControl
	{
		private bool expanded = false;
		public bool Expanded
		{
			get 
			{
				return this.expanded;
			}
		}

		/// <summary>
		/// Static, so it is shared by every instance; each constructor adds its panel here, and
		/// Expand walks this list.
		/// </summary>
		private static ArrayList expansionGroup = new ArrayList();
		
		private System.Drawing.Point contractedLocation;
		private System.Drawing.Size contractedSize;

		protected System.Drawing.Point expandedLocation;
		protected System.Drawing.Size expandedSize;
		protected string verticalTextLabel = "";

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ExpandableContentPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			expansionGroup.Add(this);
			this.Paint += new PaintEventHandler(this.ExpandableContentPanel_Paint);
		}

		public virtual void Contract()
		{
			if (this.expanded)
			{
				// This re-subscription pairs with the removal in Expand, so the label handler
				// stays attached once while contracted. Both changes happen only when the expanded
				// state flips.
				this.Paint += new PaintEventHandler(this.ExpandableContentPanel_Paint);
				this.Size = contractedSize;
				this.Location = contractedLocation;
				this.expanded = false;
			}
			this.BringToFront();
			this.Invalidate();
		}

		public virtual void Expand()
		{
			if (!this.expanded)
			{
				// Removal works with a new delegate because delegates with the same target and
				// method compare equal.
				this.Paint -= new PaintEventHandler(this.ExpandableContentPanel_Paint);
				this.contractedSize = this.Size;
				this.contractedLocation = this.Location;
				
				// If SetExpandedDimensions was never called, these are the default empty Size and
				// Point.
				this.Size = this.expandedSize;
				this.Location = this.expandedLocation;
				this.expanded = true;

				// Contract on an already contracted panel skips the resize but still brings that
				// panel to the front.
				foreach (ExpandableContentPanel ecp in expansionGroup)
				{
					if (ecp != this)
						ecp.Contract();
				}
			}
			this.SendToBack();
			this.Invalidate();
		}

		public void SetExpandedDimensions(System.Drawing.Point expandLocation, System.Drawing.Size expandSize)
		{
			this.expandedLocation = expandLocation;
			this.expandedSize = expandSize;
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		}

		private void ExpandableContentPanel_Paint(object sender, PaintEventArgs e)
		{
			FontFamily ff = new FontFamily("Arial");
			Font drawFont = new Font(ff, 12, FontStyle.Regular, GraphicsUnit.Point);
			// The label is drawn 23 pixels in from the right edge, so a 40-pixel-wide panel draws
			// it at x=17, y=10.
			PointF pixelOffset = new PointF((float)this.Width-23, 10f);
			StringFormat sf = new StringFormat();

			sf.FormatFlags = StringFormatFlags.DirectionVertical;
			e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			e.Graphics.DrawString(this.verticalTextLabel, drawFont, Brushes.Black, pixelOffset, sf);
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
	}
}
