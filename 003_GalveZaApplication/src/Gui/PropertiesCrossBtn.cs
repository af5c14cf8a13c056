using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GalveZa.Application.Gui
{
	/// <summary>
	/// Image button that closes the properties pane. This class only loads its images.
	/// </summary>
	public class PropertiesCrossBtn : PictureBoxButton
	{

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The images come from the resource file tied to this type, and a missing key yields a
		/// null image.
		/// </summary>
		public PropertiesCrossBtn() : base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PropertiesCrossBtn));
			this.HitImage = ((System.Drawing.Image)(resources.GetObject("$this.HitImage")));
			this.Image = ((System.Drawing.Image)(resources.GetObject("$this.Image")));
			this.NormalImage = ((System.Drawing.Image)(resources.GetObject("$this.NormalImage")));
		    this.OverImage = ((System.Drawing.Image)(resources.GetObject("$this.OverImage")));
		}
		#endregion
	}
}
