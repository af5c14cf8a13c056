#region Usings
using System.ComponentModel;
using System.Drawing;
#endregion

namespace GalveZa.Application.Gui
{
	/// <summary>
	/// A button control for the System Builder.
	/// </summary>
	public class PropertiesAddBtn : PictureBoxButton
	{
		#region Attributes
		private System.ComponentModel.Container components = null;
		#endregion

		#region Construction and destruction
		/// <summary>
		/// Create the User Control.
		/// </summary>
		public PropertiesAddBtn()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
			{
			// Managed components are released only on an explicit Dispose call, not during
			// finalization, when they may already be collected. The base cleanup runs in both
			// cases.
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
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PropertiesAddBtn));
		this.HitImage = ((System.Drawing.Image)(resources.GetObject("$this.HitImage")));
		this.Image = ((System.Drawing.Image)(resources.GetObject("$this.Image")));
		this.NormalImage = ((System.Drawing.Image)(resources.GetObject("$this.NormalImage")));
		this.OverImage = ((System.Drawing.Image)(resources.GetObject("$this.OverImage")));
			}
		#endregion

		#endregion
	}
}
