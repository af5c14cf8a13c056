using System;
using System.Drawing;
using System.Windows.Forms;
using ZenneNexPCommon.Application.Assets;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Utils;

namespace ZenneNexPCommon.Application.Core
{
	/// <summary>
	/// This is a control that is used for both actions and locations.  It is
	/// a graphical representation of the object
	/// </summary>
	public abstract class ScenarioIconView : PictureBox
	{
        #region Member Variables

        /// <summary>
        /// Used to edit the name of the location
        /// </summary>
        private TextBox nameBox;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The application manager for the application this ScenarioIconView is in.
        /// </summary>
        protected ApplicationManager appManager;

        /// <summary>
        /// The previous imageRegion that was created for an image.  If
        /// this doesn't match the new region, then the image has changed and
        /// the control should move so that it remained in the same location as
        /// the old image.
        /// </summary>
        protected Region lastImageRegion = null;

        /// <summary>
        /// The data that this ScenListItem represents.
        /// </summary>
        protected ScenarioDataObject dataObject;

        /// <summary>
        /// The name of the Data Represented
        /// </summary>
        protected Label nameLabel;
        #endregion Member Variables
	
		public abstract void ApplyPrereqs();

		protected abstract void applyNameChange( string name );

		/// <summary>
		/// Centre in the parent's coordinates. For location (10, 20) and size 100x84 this gives
		/// (60, 62).
		/// </summary>
		public Point Center
		{
			get
			{
				return new Point(
					(int)(this.Location.X + this.Width / 2.0),
					(int)(this.Location.Y + this.Height / 2.0));
			}
		}

        #region Constructor

        /// <summary>
        /// This should never be used
        /// </summary>
        public ScenarioIconView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This constructor creates a new ScenarioIconView using the dataObject
        /// 
        /// This method is from when ScenarioIconView was designed so that it could be used generically for Location and Action
        /// </summary>
        public ScenarioIconView( ScenarioDataObject dataObject, ApplicationManager appManager )
        {
            InitializeComponent();
            this.appManager = appManager;
            // Label and edit box share one spot at y = 64, in the strip below the image of the
            // 100x84 control, so the box can stand in for the label while editing.
            nameLabel.Location = new Point( 0, 64 );
            nameBox.Location = new Point( 0, 64 );
            this.Cursor = Cursors.Hand;
            this.dataObject = dataObject;
            this.Controls.Add( nameBox );
            this.Controls.Add( nameLabel );
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Changes the name of the label and displays, given the name
        /// It also sizes the control
        /// </summary>
        /// <param name="dispName">The name to display for the data</param>
        public virtual void SetDisplayName( string dispName )
        {
            nameLabel.Text = dispName;
            // SetupRegion must run after the text changes, because the auto-sized label's new
            // width decides the clickable region.
            SetupRegion();
            nameLabel.Visible = true;
            nameBox.Visible = false;
        }

        /// <summary>
        /// Highlights the list Item
        /// </summary>
        public void Highlight()
        {
            // Swaps fore and back colours, so a second call restores the original look.
            Color temp = nameLabel.BackColor;
            nameLabel.BackColor = nameLabel.ForeColor;
            nameLabel.ForeColor = temp;
        }

        #region TrackerEvent Methods

        /// <summary>
        /// Must be paired with RemoveStateChangeHandlers. Until then the tracker holds this control
        /// and calls ApplyPrereqs on every action, item, location or map change.
        /// </summary>
        public void AddStateChangeHandlers()
        {
            appManager.ScenarioTracker.ActionChanged += new ScenarioTracker.ScenarioObjectChangeEventHandler( stateChangeHandler );
            appManager.ScenarioTracker.ItemChanged += new ScenarioTracker.ScenarioObjectChangeEventHandler( stateChangeHandler );
            appManager.ScenarioTracker.LocationChanged += new ScenarioTracker.ScenarioObjectChangeEventHandler( stateChangeHandler );
            appManager.ScenarioTracker.LocationMapChanged += new ScenarioTracker.ScenarioObjectChangeEventHandler( stateChangeHandler );
        }

        public void RemoveStateChangeHandlers()
        {
            // Removing with a new delegate works because delegates compare equal on target and
            // method.
            appManager.ScenarioTracker.ActionChanged -= new ScenarioTracker.ScenarioObjectChangeEventHandler( stateChangeHandler );
            appManager.ScenarioTracker.ItemChanged -= new ScenarioTracker.ScenarioObjectChangeEventHandler( stateChangeHandler );
            appManager.ScenarioTracker.LocationChanged -= new ScenarioTracker.ScenarioObjectChangeEventHandler( stateChangeHandler );
            appManager.ScenarioTracker.LocationMapChanged -= new ScenarioTracker.ScenarioObjectChangeEventHandler( stateChangeHandler );
        }
        #endregion TrackerEvent Methods

        /// <summary>
        /// Returns the dataObject that is represented
        /// by this control
        /// </summary>
        public ScenarioDataObject GetData()
        {
            return dataObject;
        }

        /// <summary>
        /// Resizes the control to match the new image and
        /// label size.
        /// </summary>
        public void SetupRegion()
        {
            // With no image the region is left as it was.
            if ( this.Image != null )
            {
                // The region is the image's shape plus the label rectangle, so clicks elsewhere in
                // the control's bounds do not reach it.
                Region r = ImageUtils.MakeRegionFromImage( this.Image );
                r.Union( new Rectangle( nameLabel.Location, nameLabel.Size ) );
                this.Region = r;
            }
        }
        #endregion Public Methods

        #region Name Editting Events

        /// <summary>
        /// Runs both on Return and when the box loses focus, so leaving the box commits the typed
        /// name.
        /// </summary>
        protected virtual void finishedNameEdit()
        {
            nameLabel.Text = nameBox.Text;
            this.applyNameChange( nameBox.Text );
            this.SetupRegion();
            nameLabel.Visible = true;
            nameBox.Visible = false;
        }

        #endregion Name Editting Events

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.nameBox = new System.Windows.Forms.TextBox();
			this.nameLabel = new System.Windows.Forms.Label();
			// 
			// nameBox
			// 
			this.nameBox.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right);
			this.nameBox.AutoSize = false;
			this.nameBox.BackColor = System.Drawing.SystemColors.Window;
			this.nameBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.nameBox.Location = new System.Drawing.Point(122, 17);
			this.nameBox.Name = "nameBox";
			this.nameBox.TabIndex = 0;
			this.nameBox.Text = "";
			this.nameBox.Visible = false;
			this.nameBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.nameBox_KeyDown);
			this.nameBox.Leave += new System.EventHandler(this.nameBox_Leave);
			// 
			// nameLabel
			// 
			this.nameLabel.AutoSize = true;
			this.nameLabel.BackColor = System.Drawing.Color.White;
			this.nameLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.nameLabel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.nameLabel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.nameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.nameLabel.ForeColor = System.Drawing.Color.Black;
			this.nameLabel.Location = new System.Drawing.Point(17, 17);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(0, 19);
			this.nameLabel.TabIndex = 0;
			this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.nameLabel.Click += new System.EventHandler(this.nameLabel_Click);
			// 
			// ScenarioIconView
			// 
			this.BackColor = System.Drawing.Color.Transparent;
			this.Size = new System.Drawing.Size(100, 84);
		}

        private void nameLabel_Click(object sender, EventArgs e)
        {
            nameLabel.Visible = false;
            // The edit starts from the currently shown name.
            nameBox.Text = nameLabel.Text;
            nameBox.Visible = true;
            nameBox.Focus();
        }

        private void nameBox_KeyDown( object sender, KeyEventArgs e )
        {
            if ( e.KeyCode == Keys.Return )
                this.finishedNameEdit();
            else if ( e.KeyCode == Keys.Escape )
            {
                // Escape puts the old name back in the box before swapping visibility, so
                // the typed text is discarded even when hiding the box fires Leave.
                nameBox.Text = nameLabel.Text;
                nameLabel.Visible = true;
                nameBox.Visible = false;
            }
            e.Handled = true;
        }

        private void nameBox_Leave( object sender, EventArgs e )
        {
            this.finishedNameEdit();
        }

        #region State Change
        private void stateChangeHandler(object sender, ScenarioObjectEventArgs e)
        {
            ApplyPrereqs();
        }
        #endregion State Change
        #endregion

        #region Dispose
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
        #endregion
    }
}
