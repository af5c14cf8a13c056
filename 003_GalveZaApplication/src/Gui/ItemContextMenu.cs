/*
 * Context menu for item views that records, each time it pops up, which ItemView opened it and the
 * Item that view holds. The constructor stores the application manager, runs InitializeComponent
 * to subscribe to the Popup event, and then adds one placeholder entry. Disposal releases the
 * designer components container before handing off to the base menu.
 */
using System;
using System.Windows;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;

using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Core;

namespace GalveZa.Application.Gui
{
    /// <summary>
    /// Context menu shown for item views.
    /// </summary>
    public class ItemContextMenu : ContextMenu
    {
        #region Fields
        private ApplicationManager appManager;
        /// <summary>
        /// These two fields are overwritten on every popup, so they describe the control the menu
        /// was most recently shown for. They stay null until the first popup.
        /// </summary>
        private ItemView sourceView;
        private Item sourceData;
        private OpenFileDialog openFileDialog;
        private System.ComponentModel.Container components = null;
        #endregion Fields

        #region Constructors
        public ItemContextMenu(ApplicationManager appManager)
        {
            this.appManager = appManager;

            InitializeComponent();
            
            this.MenuItems.Add(new MenuItem("This menu not used right now", new System.EventHandler(this.changeIconImg)));
        }
        #endregion Constructors

        private void changeIconImg(Object sender, System.EventArgs e)
        {
        }

        private void ItemContextMenu_Popup(object sender, System.EventArgs e)
        {
            // Expects SourceControl to be an ItemView. On the next line, sourceData becomes null
            // whenever the view's data object is not an Item.
            sourceView = this.SourceControl as ItemView;
            sourceData = sourceView.GetDataObj() as Item;

        }

        #region Dispose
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
        #endregion

        #region Component Designer generated code
        ///<summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        ///</summary>
        private void InitializeComponent()
        {
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();

            // Catch pre-display items
            this.Popup += new System.EventHandler(this.ItemContextMenu_Popup);
        }
        #endregion
    }
}
