using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace GalveZa.Application.Gui
{
	/// <summary>
	/// The base constructor ran with NormalImage null, so InitializeComponent also sets Image from
	/// resources so the button is not blank.
	/// </summary>
	public class PropertiesResetBtn : GalveZa.Application.Gui.PictureBoxButton
	{
		private System.ComponentModel.Container components = null;

		public PropertiesResetBtn()
		{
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PropertiesResetBtn));
			this.HitImage = ((System.Drawing.Image)(resources.GetObject("$this.HitImage")));
			this.Image = ((System.Drawing.Image)(resources.GetObject("$this.Image")));
			this.NormalImage = ((System.Drawing.Image)(resources.GetObject("$this.NormalImage")));
			this.OverImage = ((System.Drawing.Image)(resources.GetObject("$this.OverImage")));
			this.Size = new System.Drawing.Size(60, 30);

		}
		#endregion
	}
}
