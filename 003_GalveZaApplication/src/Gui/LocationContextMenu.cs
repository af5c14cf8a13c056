/*
 * Builds a context menu for location views that, each time it pops up, stores the view it was
 * opened on and that view's location data. InitializeComponent hooks the Popup handler that fills
 * those two fields.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Core;
using ZenneNexPCommon.Application.Gui.DataViews;
using GalveZa.Application.Gui;

namespace GalveZa.Application.Gui
{
	public class LocationContextMenu : ContextMenu
	{
		private ApplicationManager appManager;
		LocationView sourceView;
		ZenneNexPCommon.Application.Core.Location sourceData;

		private OpenFileDialog openFileDialog;

		private System.ComponentModel.Container components = null;

		public LocationContextMenu(ApplicationManager appManager)
		{
			this.appManager = appManager;
			// Must run in the constructor, because it wires the Popup handler that sets sourceView
			// and sourceData.
			InitializeComponent();

			this.MenuItems.Add(new MenuItem("This menu not used right now", new EventHandler(changeIconImg)));
		}

		#region Change Icon Image
		private void changeIconImg(Object sender, EventArgs e)
		{

		}
		#endregion

		private void LocationContextMenu_Popup(object sender, System.EventArgs e)
		{
			// Runs on every popup, so both fields always describe the control the menu was last
			// opened on.
			sourceView = SourceControl as LocationView;
			sourceData = sourceView.GetDataObj() as ZenneNexPCommon.Application.Core.Location;
		}

		protected override void Dispose( bool disposing )
		{
			// The component container is released only on explicit disposal, not during
			// finalization.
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
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			// 
			// LocationContextMenu
			// 
			this.Popup += new System.EventHandler(this.LocationContextMenu_Popup);

		}
		#endregion
	}
}
