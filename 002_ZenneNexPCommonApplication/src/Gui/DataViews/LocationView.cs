/*
 * Shows one scenario location as a panel with an optional 64x64 icon above a name label, plus a
 * hidden text box that stands in for the label while the name is edited. The constructor hooks the
 * location's name and icon events, lays out the children from UseIcon and sets the window region
 * so only the icon and label are drawn. Mouse events on the children are shifted into panel
 * coordinates and re-raised on the panel, so callers need only handle the panel. Visibility
 * follows ApplyPrereqs, which runs when BuilderMode changes and on the tracker events hooked in
 * AddStateChangeHandlers; highlight colours follow the style configuration.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Utils;
using ZenneNexPCommon.Application.Core;

namespace ZenneNexPCommon.Application.Gui.DataViews
{
	/// <summary>
	/// Summary description for LocationView.
	/// </summary>
	public class LocationView : System.Windows.Forms.Panel, IScenarioDataView, IScenarioIconDisplay
	{
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.TextBox nameBox;
		private System.Windows.Forms.PictureBox iconDisplayPicBox;

		private ApplicationManager appManager;
	
		/// <summary>
		/// The location this view displays, cast from the constructor's data object, so a data
		/// object of another type fails at that cast.
		/// </summary>
		private ZenneNexPCommon.Application.Core.Location locationObj;

		private bool builderMode = true;

		public bool BuilderMode
		{
			set
			{
				// Acts only on an actual change; any open name edit is committed before visibility
				// is recomputed for the new mode.
				if (value != this.builderMode)
				{
					this.builderMode = value;
					if (this.builderMode)
					{
						this.Cursor = null;
					}
					else
					{
						this.Cursor = Cursors.Hand;
					}
					if (this.nameBox.Visible)
					{
						this.finishedNameEdit();
					}
					this.ApplyPrereqs();
				}
			}
		}

		private System.ComponentModel.Container components = null;
		
		public LocationView()
		{
			InitializeComponent();
		}

		public LocationView(ScenarioDataObject dataObject, ApplicationManager appManager)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.appManager = appManager;
			
			this.locationObj = (Location) dataObject;

			this.locationObj.NameChanged += new EventHandler(this.locationObj_NameChanged);
			this.locationObj.UseIconChanged += new EventHandler(this.locationObj_UseIconChanged);
			this.locationObj.IconImageChanged += new EventHandler(this.locationObj_IconImageChanged);

			this.positionControls();

			this.iconDisplayPicBox.Cursor = null;

			// Losing focus commits the edit, which is why the mouse-down handlers call Focus on
			// the panel before forwarding a press.
			this.nameBox.LostFocus += new EventHandler(this.nameBox_LostFocus);

			// Set after InitializeComponent, so this limit of 30 replaces the 64 set in the
			// designer code.
			this.nameBox.MaxLength = 30;
			
			this.nameLabel.Text = locationObj.Name;

			this.setHighlightColours();

			this.appManager.StyleConfiguration.StyleChanged += new EventHandler(this.StyleConfiguration_StyleChanged);
		}
		
		/// <summary>
		/// Commits the edited name to the location and shows the name label again.
		/// </summary>
		private void finishedNameEdit()
		{
			// Only a changed name is written back and the region rebuilt; in both cases the label
			// replaces the text box.
			if (this.nameBox.Text != this.locationObj.Name)
			{
				this.locationObj.Name = this.nameBox.Text;
				this.SetupRegion();
			}
			this.nameLabel.Visible = true;
			this.nameBox.Visible = false;
		}



		/// <summary>
		/// Moves the controls around based on the location's configuration.
		/// </summary>
		private void positionControls()
		{
			// With an icon, the 64-pixel picture sits at x 18, centred in the 100-pixel width
			// ((100-64)/2), and the label starts just below it at y 64; without an icon the label
			// moves up to y 32.
			this.iconDisplayPicBox.Visible = this.locationObj.UseIcon;
			if (locationObj.UseIcon)
			{
				this.iconDisplayPicBox.Location = new Point(18, 0);
				this.nameLabel.Location = new Point(0, 64);
				this.nameBox.Location = new Point(0, 64);
			}
			else
			{
				this.nameLabel.Location = new Point(0, 32);
				this.nameBox.Location = new Point(0, 32);
			}

			this.SetupRegion();
		}

		private void setHighlightColours()
		{
			// A highlighted label uses the style's foreground colour as its background with white
			// text; otherwise it uses the background colour with black text.
			if (this._highlight)
			{
				this.nameLabel.BackColor = appManager.StyleConfiguration.ForegroundColour;
				this.nameLabel.ForeColor = Color.White;
			}
			else
			{
				this.nameLabel.BackColor = appManager.StyleConfiguration.BackgroundColour;
				this.nameLabel.ForeColor = Color.Black;
			}
		}
					


		#region Event Handling
		private void iconDisplayPicBox_MouseDown(object sender, MouseEventArgs e)
		{
			this.Focus(); // We must not leave the name box open if they've clicked elsewhere
			// Adds the picture box's position to the child coordinates so the panel sees panel
			// coordinates: a press at (5,5) on the box at (18,0) arrives as (23,5).
			this.OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, e.X + this.iconDisplayPicBox.Location.X, e.Y + this.iconDisplayPicBox.Location.Y, e.Delta));
		}

		private void iconDisplayPicBox_MouseMove(object sender, MouseEventArgs e)
		{
			this.OnMouseMove(new MouseEventArgs(e.Button, e.Clicks, e.X + this.iconDisplayPicBox.Location.X, e.Y + this.iconDisplayPicBox.Location.Y, e.Delta));
		}

		private void iconDisplayPicBox_MouseUp(object sender, MouseEventArgs e)
		{
			this.OnMouseUp(new MouseEventArgs(e.Button, e.Clicks, e.X + this.iconDisplayPicBox.Location.X, e.Y + this.iconDisplayPicBox.Location.Y, e.Delta));
		}

		private void locationObj_IconImageChanged(object sender, EventArgs e)
		{
			this.Image = locationObj.Icon;
			this.SetupRegion();
		}
		
		private void locationObj_NameChanged(object sender, EventArgs e)
		{
			this.nameLabel.Text = locationObj.Name;
		}
		
		private void locationObj_UseIconChanged(object sender, EventArgs e)
		{
			this.positionControls();
		}

		private void nameLabel_MouseDown(object sender, MouseEventArgs e)
		{
			this.Focus(); // We must not leave the name box open if they've clicked elsewhere
			// Same translation for the label: with an icon the label is at (0,64), so a press at
			// (5,5) arrives as (5,69).
			this.OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, e.X + nameLabel.Location.X, e.Y + nameLabel.Location.Y, e.Delta));
		}

		private void nameLabel_MouseMove(object sender, MouseEventArgs e)
		{
			this.OnMouseMove(new MouseEventArgs(e.Button, e.Clicks, e.X + nameLabel.Location.X, e.Y + nameLabel.Location.Y, e.Delta));
		}

		private void nameLabel_MouseUp(object sender, MouseEventArgs e)
		{
			this.OnMouseUp(new MouseEventArgs(e.Button, e.Clicks, e.X + nameLabel.Location.X, e.Y + nameLabel.Location.Y, e.Delta));
		}

		private void nameLabel_Click(object sender, EventArgs e)
		{
		}

		private void nameBox_KeyPress(object sender, KeyPressEventArgs e)
		{			
			// Enter commits the edit; marking the key handled keeps the text box from processing
			// it further.
			if (e.KeyChar == '\r')
			{
				finishedNameEdit();
				e.Handled = true;
			}

			// escape button
			else if (e.KeyChar == 27)
			{
				// Restoring the stored name first means finishedNameEdit sees no change and only
				// swaps back to the label.
				this.nameBox.Text = this.locationObj.Name;
				this.finishedNameEdit();
				e.Handled = true;
			}
			

		}

		private void nameBox_LostFocus(object sender, EventArgs e)
		{
			this.finishedNameEdit();
		}
		


		private void nameBox_Leave(object sender, EventArgs e)
		{

		}

		private void stateChangeHandler(object sender, ScenarioObjectEventArgs e)
		{
			this.ApplyPrereqs();
		}
		#endregion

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

		#region IScenarioDataView Members

		public ScenarioDataObject GetDataObj()
		{
			return this.locationObj;
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LocationView));
			this.nameLabel = new System.Windows.Forms.Label();
			this.nameBox = new System.Windows.Forms.TextBox();
			this.iconDisplayPicBox = new System.Windows.Forms.PictureBox();

			((System.ComponentModel.ISupportInitialize)(this.iconDisplayPicBox)).BeginInit();
			this.SuspendLayout();
			// 
			// nameLabel
			// 
			this.nameLabel.BackColor = System.Drawing.Color.White;
			this.nameLabel.Cursor = System.Windows.Forms.Cursors.Default;
			this.nameLabel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.nameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.nameLabel.ForeColor = System.Drawing.Color.Black;
			this.nameLabel.Location = new System.Drawing.Point(17, 17);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(100, 24);
			this.nameLabel.TabIndex = 2;
			this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.nameLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.nameLabel_MouseMove);
			this.nameLabel.Click += new EventHandler(this.nameLabel_Click);
			this.nameLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.nameLabel_MouseDown);
			this.nameLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.nameLabel_MouseUp);
			// 
			// nameBox
			// 
			this.nameBox.BackColor = System.Drawing.SystemColors.Window;
			this.nameBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.nameBox.Location = new System.Drawing.Point(17, 54);
			this.nameBox.MaxLength = 64;
			this.nameBox.Name = "nameBox";
			this.nameBox.Size = new System.Drawing.Size(100, 18);
			this.nameBox.TabIndex = 1;
			this.nameBox.Visible = false;
			this.nameBox.Leave += new System.EventHandler(this.nameBox_Leave);
			this.nameBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.nameBox_KeyPress);
			// 
			// iconDisplayPicBox
			// 
			this.iconDisplayPicBox.BackColor = System.Drawing.Color.Transparent;
			this.iconDisplayPicBox.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.iconDisplayPicBox.Image = ((System.Drawing.Image)(resources.GetObject("iconDisplayPicBox.Image")));
			this.iconDisplayPicBox.Location = new System.Drawing.Point(219, 17);
			this.iconDisplayPicBox.Name = "iconDisplayPicBox";
			this.iconDisplayPicBox.Size = new System.Drawing.Size(64, 64);
			this.iconDisplayPicBox.TabIndex = 3;
			this.iconDisplayPicBox.TabStop = false;
			this.iconDisplayPicBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.iconDisplayPicBox_MouseMove);
			this.iconDisplayPicBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.iconDisplayPicBox_MouseDown);
			this.iconDisplayPicBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.iconDisplayPicBox_MouseUp);
			// 
			// LocationView
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.iconDisplayPicBox);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.nameBox);
			this.Size = new System.Drawing.Size(100, 88);
			((System.ComponentModel.ISupportInitialize)(this.iconDisplayPicBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion


		/// <summary>
		/// Shows or hides this location depending on whether its
		/// prerequisites are met.
		/// </summary>
		public void ApplyPrereqs()
		{
			// In builder mode with prerequisites disabled in configuration, the location stays
			// visible without calling AssessPrereqs; otherwise the location's own check against
			// the tracker decides.
			this.Visible = (this.builderMode && appManager.Configuration.DisablePrereqsInBuilder)
				|| locationObj.AssessPrereqs(appManager.ScenarioTracker);
		}

		#region IScenarioDataView Members

		/// <summary>
		/// Adds in state change event handlers for the Location's imposed
		/// state changes.
		/// </summary>
		public void AddStateChangeHandlers()
		{
			// All four object-change events and report submission rerun ApplyPrereqs.
			// RemoveStateChangeHandlers detaches the same set, which works because a new delegate
			// for the same method and instance compares equal.
			this.appManager.ScenarioTracker.ActionChanged += new ScenarioTracker.ScenarioObjectChangeEventHandler(stateChangeHandler);
			this.appManager.ScenarioTracker.ItemChanged += new ScenarioTracker.ScenarioObjectChangeEventHandler(stateChangeHandler);
			this.appManager.ScenarioTracker.LocationChanged += new ScenarioTracker.ScenarioObjectChangeEventHandler(stateChangeHandler);
			this.appManager.ScenarioTracker.LocationMapChanged += new ScenarioTracker.ScenarioObjectChangeEventHandler(stateChangeHandler);
			this.appManager.ScenarioTracker.ReportSubmitted += new EventHandler(this.ScenarioTracker_ReportSubmitted);
		}
		
		/// <summary>
		/// Removes state change event handlers for the Location's imposed state changes.
		/// </summary>
		public void RemoveStateChangeHandlers()
		{
			this.appManager.ScenarioTracker.ActionChanged -= new ScenarioTracker.ScenarioObjectChangeEventHandler(stateChangeHandler);
			this.appManager.ScenarioTracker.ItemChanged -= new ScenarioTracker.ScenarioObjectChangeEventHandler(stateChangeHandler);
			this.appManager.ScenarioTracker.LocationChanged -= new ScenarioTracker.ScenarioObjectChangeEventHandler(stateChangeHandler);
			this.appManager.ScenarioTracker.LocationMapChanged -= new ScenarioTracker.ScenarioObjectChangeEventHandler(stateChangeHandler);
			this.appManager.ScenarioTracker.ReportSubmitted -= new EventHandler(this.ScenarioTracker_ReportSubmitted);
		}

		#endregion

		#region IScenarioIconDisplay Members

		public bool Highlight
		{
			get
			{
				return this._highlight;
			}
			set
			{
				this._highlight = value;
				this.setHighlightColours();
			}
		}

		/// <summary>
		/// Changes only the label's text, not the location's name, rebuilds the region and closes
		/// any open edit.
		/// </summary>
		public void SetDisplayName(string dispName)
		{
			this.nameLabel.Text = dispName;
			this.SetupRegion();
			this.nameLabel.Visible = true;
			this.nameBox.Visible = false;
		}


		/// <summary>
		/// Sets up the region, for drawing this viewport properly.
		/// </summary>
		public void SetupRegion()
		{
			// With an icon, the clip area is the image's shape moved to the picture box's position
			// plus the label rectangle. With the box at (18,0) and a 100x24 label at (0,64), this
			// reaches down to y 88, the panel's designer height. Without an icon only the label
			// rectangle remains.
			if (this.Image != null && this.locationObj.UseIcon)
			{
				Region r = ImageUtils.MakeRegionFromImage(this.Image);
				r.Translate(this.iconDisplayPicBox.Location.X, this.iconDisplayPicBox.Location.Y);
				r.Union(new Rectangle(nameLabel.Location, nameLabel.Size));
				this.Region = r;
			}
			else
			{
				Region r = new Region(new Rectangle(nameLabel.Location, nameLabel.Size));
				this.Region = r;
			}
		}

		public Point GetCenter()
		{
			// Centre of the panel in its parent's coordinates, truncated: at (10,20) with size
			// 100x88 this is (60,64).
			return new Point((int)(this.Location.X + (this.Width / 2.0)), (int)(this.Location.Y + (this.Height / 2.0)));
		}

		public Point GetLocation()
		{
			return this.Location;
		}
		#endregion

		private void ScenarioTracker_ReportSubmitted(object sender, EventArgs e)
		{
			this.ApplyPrereqs();
		}

		private void StyleConfiguration_StyleChanged(object sender, EventArgs e)
		{
			this.setHighlightColours();
		}

		#region Public Properties
		public Image Image
		{
			// The icon is held by the picture box, so this property reads and writes it directly,
			// and SetupRegion tests it for null.
			get { return this.iconDisplayPicBox.Image;}
			set { this.iconDisplayPicBox.Image = value;}
		}
		private bool _highlight = false;
		#endregion Public Properties
	}
}
