namespace MediaLibrary
{
    partial class MediaCentre
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MediaCentre));
            this.topPnl = new System.Windows.Forms.Panel();
            this.menuTS = new System.Windows.Forms.ToolStrip();
            this.se = new System.Windows.Forms.ToolStripDropDownButton();
            this.mediaLibraryLoadTSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.categoriesMMI = new System.Windows.Forms.ToolStripDropDownButton();
            this.categoryAddTSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.categoryImportFolderTSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.categoryRenameTSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.categoryDeleteTSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.categoryImportItemsTSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.mediaItemsMMI = new System.Windows.Forms.ToolStripDropDownButton();
            this.itemPreviewTSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.itemEditKeywordsTSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.itemRenameTSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.itemDeleteTSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTSSep = new System.Windows.Forms.ToolStripSeparator();
            this.categoriesShowTSB = new System.Windows.Forms.ToolStripButton();
            this.itemsSearchTSB = new System.Windows.Forms.ToolStripButton();
            this.searchTSSep = new System.Windows.Forms.ToolStripSeparator();
            this.itemsLargeIconsTSB = new System.Windows.Forms.ToolStripButton();
            this.itemsDetailsTSB = new System.Windows.Forms.ToolStripButton();
            this.itemsTSSep = new System.Windows.Forms.ToolStripSeparator();
            this.categoryImportItemsTSB = new System.Windows.Forms.ToolStripButton();
            this.layoutSC = new System.Windows.Forms.SplitContainer();
            this.categoriesTV = new System.Windows.Forms.TreeView();
            this.categoriesTVCM = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.categoryAddMI = new System.Windows.Forms.ToolStripMenuItem();
            this.categoryImportFolderMI = new System.Windows.Forms.ToolStripMenuItem();
            this.categoryRenameMI = new System.Windows.Forms.ToolStripMenuItem();
            this.categoryDeleteMI = new System.Windows.Forms.ToolStripMenuItem();
            this.categoriesSepMI = new System.Windows.Forms.ToolStripSeparator();
            this.categoryImportItemsMI = new System.Windows.Forms.ToolStripMenuItem();
            this.categoriesIL = new System.Windows.Forms.ImageList(this.components);
            this.searchPnl = new System.Windows.Forms.Panel();
            this.searchFileTypesCB = new System.Windows.Forms.ComboBox();
            this.typeComboLbl = new System.Windows.Forms.Label();
            this.noItemsFoundLbl = new System.Windows.Forms.Label();
            this.searchBtn = new System.Windows.Forms.Button();
            this.searchTB = new System.Windows.Forms.TextBox();
            this.searchCaptionLbl = new System.Windows.Forms.Label();
            this.mediaItemsLV = new System.Windows.Forms.ListView();
            this.nameCH = new System.Windows.Forms.ColumnHeader();
            this.sizeCH = new System.Windows.Forms.ColumnHeader();
            this.formatCH = new System.Windows.Forms.ColumnHeader();
            this.dimensionCH = new System.Windows.Forms.ColumnHeader();
            this.mediaItemsLVCM = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemPreviewMI = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSep1TSP = new System.Windows.Forms.ToolStripSeparator();
            this.itemEditKeywordsMI = new System.Windows.Forms.ToolStripMenuItem();
            this.itemRenameMI = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSep2TSP = new System.Windows.Forms.ToolStripSeparator();
            this.itemDeleteMI = new System.Windows.Forms.ToolStripMenuItem();
            this.mediaItemsLargeIL = new System.Windows.Forms.ImageList(this.components);
            this.mediaItemsSmallIL = new System.Windows.Forms.ImageList(this.components);
            this.searchLV = new System.Windows.Forms.ListView();
            this.searchNameCH = new System.Windows.Forms.ColumnHeader();
            this.searchSizeCH = new System.Windows.Forms.ColumnHeader();
            this.searchFormatCH = new System.Windows.Forms.ColumnHeader();
            this.searchDimensionCH = new System.Windows.Forms.ColumnHeader();
            this.searchPathCH = new System.Windows.Forms.ColumnHeader();
            this.importItemsDlg = new System.Windows.Forms.OpenFileDialog();
            this.importFolderDlg = new System.Windows.Forms.FolderBrowserDialog();
            this.commonSmallIL = new System.Windows.Forms.ImageList(this.components);
            this.commonLargeIL = new System.Windows.Forms.ImageList(this.components);
            this.libraryStatStrip = new System.Windows.Forms.StatusStrip();
            this.numberOfItemslbl = new System.Windows.Forms.ToolStripStatusLabel();
            this.progressBarPB = new System.Windows.Forms.ToolStripProgressBar();
            this.topPnl.SuspendLayout();
            this.menuTS.SuspendLayout();
            this.layoutSC.Panel1.SuspendLayout();
            this.layoutSC.Panel2.SuspendLayout();
            this.layoutSC.SuspendLayout();
            this.categoriesTVCM.SuspendLayout();
            this.searchPnl.SuspendLayout();
            this.mediaItemsLVCM.SuspendLayout();
            this.libraryStatStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // topPnl
            // 
            this.topPnl.Controls.Add(this.menuTS);
            this.topPnl.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPnl.Location = new System.Drawing.Point(0, 0);
            this.topPnl.Name = "topPnl";
            this.topPnl.Size = new System.Drawing.Size(900, 30);
            this.topPnl.TabIndex = 0;
            // 
            // menuTS
            // 
            this.menuTS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.se,
            this.categoriesMMI,
            this.mediaItemsMMI,
            this.menuTSSep,
            this.categoriesShowTSB,
            this.itemsSearchTSB,
            this.searchTSSep,
            this.itemsLargeIconsTSB,
            this.itemsDetailsTSB,
            this.itemsTSSep,
            this.categoryImportItemsTSB});
            this.menuTS.Location = new System.Drawing.Point(0, 0);
            this.menuTS.Name = "menuTS";
            this.menuTS.Size = new System.Drawing.Size(900, 29);
            this.menuTS.TabIndex = 0;
            this.menuTS.Text = "toolStrip1";
            // 
            // se
            // 
            this.se.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.se.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mediaLibraryLoadTSMI});
            this.se.Image = ((System.Drawing.Image)(resources.GetObject("se.Image")));
            this.se.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.se.Name = "se";
            this.se.Size = new System.Drawing.Size(36, 26);
            this.se.Text = "&File";
            // 
            // mediaLibraryLoadTSMI
            // 
            this.mediaLibraryLoadTSMI.Image = global::MediaLibrary.Properties.Resources.media_library_16x16;
            this.mediaLibraryLoadTSMI.Name = "mediaLibraryLoadTSMI";
            this.mediaLibraryLoadTSMI.Size = new System.Drawing.Size(164, 22);
            this.mediaLibraryLoadTSMI.Text = "&Load Media Library";
            this.mediaLibraryLoadTSMI.Click += new System.EventHandler(this.mediaLibraryLoadTSMI_Click);
            // 
            // categoriesMMI
            // 
            this.categoriesMMI.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.categoriesMMI.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.categoryAddTSMI,
            this.categoryImportFolderTSMI,
            this.categoryRenameTSMI,
            this.categoryDeleteTSMI,
            this.toolStripSeparator2,
            this.categoryImportItemsTSMI});
            this.categoriesMMI.Image = ((System.Drawing.Image)(resources.GetObject("categoriesMMI.Image")));
            this.categoriesMMI.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.categoriesMMI.Name = "categoriesMMI";
            this.categoriesMMI.Size = new System.Drawing.Size(72, 26);
            this.categoriesMMI.Text = "&Categories";
            this.categoriesMMI.DropDownOpening += new System.EventHandler(this.categoriesMMI_DropDownOpening);
            // 
            // categoryAddTSMI
            // 
            this.categoryAddTSMI.Image = global::MediaLibrary.Properties.Resources.add_category;
            this.categoryAddTSMI.Name = "categoryAddTSMI";
            this.categoryAddTSMI.Size = new System.Drawing.Size(167, 22);
            this.categoryAddTSMI.Text = "&Add Category";
            this.categoryAddTSMI.ToolTipText = "Adds a new category";
            this.categoryAddTSMI.Click += new System.EventHandler(this.categoryAddMI_Click);
            // 
            // categoryImportFolderTSMI
            // 
            this.categoryImportFolderTSMI.Image = global::MediaLibrary.Properties.Resources.import_folder;
            this.categoryImportFolderTSMI.Name = "categoryImportFolderTSMI";
            this.categoryImportFolderTSMI.Size = new System.Drawing.Size(167, 22);
            this.categoryImportFolderTSMI.Text = "Import &Folder";
            this.categoryImportFolderTSMI.ToolTipText = "Imports a folder into the library";
            this.categoryImportFolderTSMI.Click += new System.EventHandler(this.categoryImportFolderMI_Click);
            // 
            // categoryRenameTSMI
            // 
            this.categoryRenameTSMI.Image = global::MediaLibrary.Properties.Resources.rename;
            this.categoryRenameTSMI.Name = "categoryRenameTSMI";
            this.categoryRenameTSMI.Size = new System.Drawing.Size(167, 22);
            this.categoryRenameTSMI.Text = "&Rename Category";
            this.categoryRenameTSMI.ToolTipText = "(F2) Changes the name of a category";
            this.categoryRenameTSMI.Click += new System.EventHandler(this.categoryRenameMI_Click);
            // 
            // categoryDeleteTSMI
            // 
            this.categoryDeleteTSMI.Image = global::MediaLibrary.Properties.Resources.delete;
            this.categoryDeleteTSMI.Name = "categoryDeleteTSMI";
            this.categoryDeleteTSMI.Size = new System.Drawing.Size(167, 22);
            this.categoryDeleteTSMI.Text = "&Delete Category";
            this.categoryDeleteTSMI.ToolTipText = "Deletes a category from the library";
            this.categoryDeleteTSMI.Click += new System.EventHandler(this.categoryDeleteMI_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(164, 6);
            // 
            // categoryImportItemsTSMI
            // 
            this.categoryImportItemsTSMI.Image = global::MediaLibrary.Properties.Resources.import_media;
            this.categoryImportItemsTSMI.Name = "categoryImportItemsTSMI";
            this.categoryImportItemsTSMI.Size = new System.Drawing.Size(167, 22);
            this.categoryImportItemsTSMI.Text = "&Import Media Items";
            this.categoryImportItemsTSMI.ToolTipText = "Imports one or more media items into the selected category ";
            this.categoryImportItemsTSMI.Click += new System.EventHandler(this.categoryImportItemsMI_Click);
            // 
            // mediaItemsMMI
            // 
            this.mediaItemsMMI.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.mediaItemsMMI.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemPreviewTSMI,
            this.toolStripSeparator1,
            this.itemEditKeywordsTSMI,
            this.itemRenameTSMI,
            this.toolStripSeparator3,
            this.itemDeleteTSMI});
            this.mediaItemsMMI.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.mediaItemsMMI.Image = global::MediaLibrary.Properties.Resources.preview;
            this.mediaItemsMMI.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mediaItemsMMI.Name = "mediaItemsMMI";
            this.mediaItemsMMI.Size = new System.Drawing.Size(78, 26);
            this.mediaItemsMMI.Text = "Media &Items";
            this.mediaItemsMMI.DropDownOpening += new System.EventHandler(this.mediaItemsMMI_DropDownOpening);
            // 
            // itemPreviewTSMI
            // 
            this.itemPreviewTSMI.Image = global::MediaLibrary.Properties.Resources.preview;
            this.itemPreviewTSMI.Name = "itemPreviewTSMI";
            this.itemPreviewTSMI.Size = new System.Drawing.Size(142, 22);
            this.itemPreviewTSMI.Text = "&Preview";
            this.itemPreviewTSMI.ToolTipText = "Previews the selected media items";
            this.itemPreviewTSMI.Click += new System.EventHandler(this.itemPreviewMI_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(139, 6);
            // 
            // itemEditKeywordsTSMI
            // 
            this.itemEditKeywordsTSMI.Image = global::MediaLibrary.Properties.Resources.edit_keywords_16x16;
            this.itemEditKeywordsTSMI.Name = "itemEditKeywordsTSMI";
            this.itemEditKeywordsTSMI.Size = new System.Drawing.Size(142, 22);
            this.itemEditKeywordsTSMI.Text = "Edit &Keywords";
            this.itemEditKeywordsTSMI.ToolTipText = "Edits the keywords of the selected media items";
            this.itemEditKeywordsTSMI.Click += new System.EventHandler(this.itemPreviewMI_Click);
            // 
            // itemRenameTSMI
            // 
            this.itemRenameTSMI.Image = global::MediaLibrary.Properties.Resources.rename;
            this.itemRenameTSMI.Name = "itemRenameTSMI";
            this.itemRenameTSMI.Size = new System.Drawing.Size(142, 22);
            this.itemRenameTSMI.Text = "&Rename";
            this.itemRenameTSMI.ToolTipText = "(F2) Changes the name of the selected media item";
            this.itemRenameTSMI.Click += new System.EventHandler(this.itemRenameMI_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(139, 6);
            // 
            // itemDeleteTSMI
            // 
            this.itemDeleteTSMI.Image = global::MediaLibrary.Properties.Resources.delete;
            this.itemDeleteTSMI.Name = "itemDeleteTSMI";
            this.itemDeleteTSMI.Size = new System.Drawing.Size(142, 22);
            this.itemDeleteTSMI.Text = "&Delete";
            this.itemDeleteTSMI.ToolTipText = "Deletes the selected media items";
            this.itemDeleteTSMI.Click += new System.EventHandler(this.itemDeleteMI_Click);
            // 
            // menuTSSep
            // 
            this.menuTSSep.Name = "menuTSSep";
            this.menuTSSep.Size = new System.Drawing.Size(6, 29);
            // 
            // categoriesShowTSB
            // 
            this.categoriesShowTSB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.categoriesShowTSB.Image = global::MediaLibrary.Properties.Resources.Category22;
            this.categoriesShowTSB.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.categoriesShowTSB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.categoriesShowTSB.Name = "categoriesShowTSB";
            this.categoriesShowTSB.Size = new System.Drawing.Size(26, 26);
            this.categoriesShowTSB.ToolTipText = "Show Categories";
            this.categoriesShowTSB.Click += new System.EventHandler(this.categoriesShowTSB_Click);
            // 
            // itemsSearchTSB
            // 
            this.itemsSearchTSB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.itemsSearchTSB.Image = global::MediaLibrary.Properties.Resources.search;
            this.itemsSearchTSB.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.itemsSearchTSB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.itemsSearchTSB.Name = "itemsSearchTSB";
            this.itemsSearchTSB.Size = new System.Drawing.Size(26, 26);
            this.itemsSearchTSB.ToolTipText = "Search for Media Items";
            this.itemsSearchTSB.Click += new System.EventHandler(this.itemsSearchTSB_Click);
            // 
            // searchTSSep
            // 
            this.searchTSSep.Name = "searchTSSep";
            this.searchTSSep.Size = new System.Drawing.Size(6, 29);
            // 
            // itemsLargeIconsTSB
            // 
            this.itemsLargeIconsTSB.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.itemsLargeIconsTSB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.itemsLargeIconsTSB.Image = global::MediaLibrary.Properties.Resources.thumbnail;
            this.itemsLargeIconsTSB.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.itemsLargeIconsTSB.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.itemsLargeIconsTSB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.itemsLargeIconsTSB.Name = "itemsLargeIconsTSB";
            this.itemsLargeIconsTSB.Size = new System.Drawing.Size(23, 26);
            this.itemsLargeIconsTSB.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.itemsLargeIconsTSB.ToolTipText = "Thumbnails";
            this.itemsLargeIconsTSB.Click += new System.EventHandler(this.itemsLargeIconsTSB_Click);
            // 
            // itemsDetailsTSB
            // 
            this.itemsDetailsTSB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.itemsDetailsTSB.Image = global::MediaLibrary.Properties.Resources.details;
            this.itemsDetailsTSB.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.itemsDetailsTSB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.itemsDetailsTSB.Name = "itemsDetailsTSB";
            this.itemsDetailsTSB.Size = new System.Drawing.Size(26, 26);
            this.itemsDetailsTSB.ToolTipText = "Details";
            this.itemsDetailsTSB.Click += new System.EventHandler(this.itemsDetailsTSB_Click);
            // 
            // itemsTSSep
            // 
            this.itemsTSSep.Name = "itemsTSSep";
            this.itemsTSSep.Size = new System.Drawing.Size(6, 29);
            // 
            // categoryImportItemsTSB
            // 
            this.categoryImportItemsTSB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.categoryImportItemsTSB.Image = global::MediaLibrary.Properties.Resources.import_media22;
            this.categoryImportItemsTSB.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.categoryImportItemsTSB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.categoryImportItemsTSB.Name = "categoryImportItemsTSB";
            this.categoryImportItemsTSB.Size = new System.Drawing.Size(26, 26);
            this.categoryImportItemsTSB.ToolTipText = "Imports one or more media items into the selected category ";
            this.categoryImportItemsTSB.Click += new System.EventHandler(this.categoryImportItemsMI_Click);
            // 
            // layoutSC
            // 
            this.layoutSC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutSC.Location = new System.Drawing.Point(0, 30);
            this.layoutSC.Name = "layoutSC";
            // 
            // layoutSC.Panel1
            // 
            this.layoutSC.Panel1.Controls.Add(this.categoriesTV);
            this.layoutSC.Panel1.Controls.Add(this.searchPnl);
            this.layoutSC.Panel1MinSize = DefaultSearchPanelWidth;
            // 
            // layoutSC.Panel2
            // 
            this.layoutSC.Panel2.Controls.Add(this.searchLV);
            this.layoutSC.Panel2.Controls.Add(this.mediaItemsLV);
            this.layoutSC.Size = new System.Drawing.Size(900, 568);
            this.layoutSC.SplitterDistance = 300;
            this.layoutSC.TabIndex = 1;
            // 
            // categoriesTV
            // 
            this.categoriesTV.AllowDrop = true;
            this.categoriesTV.ContextMenuStrip = this.categoriesTVCM;
            this.categoriesTV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.categoriesTV.HideSelection = false;
            this.categoriesTV.ImageIndex = 0;
            this.categoriesTV.ImageList = this.categoriesIL;
            this.categoriesTV.LabelEdit = true;
            this.categoriesTV.Location = new System.Drawing.Point(0, 0);
            this.categoriesTV.Name = "categoriesTV";
            this.categoriesTV.SelectedImageIndex = 0;
            this.categoriesTV.Size = new System.Drawing.Size(300, 568);
            this.categoriesTV.TabIndex = 0;
            this.categoriesTV.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.categoriesTV_AfterLabelEdit);
            this.categoriesTV.DragDrop += new System.Windows.Forms.DragEventHandler(this.categoriesTV_DragDrop);
            this.categoriesTV.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.categoriesTV_AfterSelect);
            this.categoriesTV.DragEnter += new System.Windows.Forms.DragEventHandler(this.categoriesTV_DragEnter);
            this.categoriesTV.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.categoriesTV_NodeMouseClick);
            this.categoriesTV.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.categoriesTV_BeforeLabelEdit);
            this.categoriesTV.KeyDown += new System.Windows.Forms.KeyEventHandler(this.categoriesTV_KeyDown);
            this.categoriesTV.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.categoriesTV_ItemDrag);
            // 
            // categoriesTVCM
            // 
            this.categoriesTVCM.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.categoryAddMI,
            this.categoryImportFolderMI,
            this.categoryRenameMI,
            this.categoryDeleteMI,
            this.categoriesSepMI,
            this.categoryImportItemsMI});
            this.categoriesTVCM.Name = "TreeContextMenu";
            this.categoriesTVCM.Size = new System.Drawing.Size(168, 120);
            this.categoriesTVCM.Opening += new System.ComponentModel.CancelEventHandler(this.categoriesTVCM_Opening);
            // 
            // categoryAddMI
            // 
            this.categoryAddMI.Image = global::MediaLibrary.Properties.Resources.add_category;
            this.categoryAddMI.Name = "categoryAddMI";
            this.categoryAddMI.Size = new System.Drawing.Size(167, 22);
            this.categoryAddMI.Text = "Add Category";
            this.categoryAddMI.ToolTipText = "Adds a new category";
            this.categoryAddMI.Click += new System.EventHandler(this.categoryAddMI_Click);
            // 
            // categoryImportFolderMI
            // 
            this.categoryImportFolderMI.Image = global::MediaLibrary.Properties.Resources.import_folder;
            this.categoryImportFolderMI.Name = "categoryImportFolderMI";
            this.categoryImportFolderMI.Size = new System.Drawing.Size(167, 22);
            this.categoryImportFolderMI.Text = "Import Folder";
            this.categoryImportFolderMI.ToolTipText = "Imports a folder into the library";
            this.categoryImportFolderMI.Click += new System.EventHandler(this.categoryImportFolderMI_Click);
            // 
            // categoryRenameMI
            // 
            this.categoryRenameMI.Image = global::MediaLibrary.Properties.Resources.rename;
            this.categoryRenameMI.Name = "categoryRenameMI";
            this.categoryRenameMI.Size = new System.Drawing.Size(167, 22);
            this.categoryRenameMI.Text = "Rename Category";
            this.categoryRenameMI.ToolTipText = "(F2) Changes the name of a category";
            this.categoryRenameMI.Click += new System.EventHandler(this.categoryRenameMI_Click);
            // 
            // categoryDeleteMI
            // 
            this.categoryDeleteMI.Image = global::MediaLibrary.Properties.Resources.delete;
            this.categoryDeleteMI.Name = "categoryDeleteMI";
            this.categoryDeleteMI.Size = new System.Drawing.Size(167, 22);
            this.categoryDeleteMI.Text = "Delete Category";
            this.categoryDeleteMI.ToolTipText = "Deletes a category from the library";
            this.categoryDeleteMI.Click += new System.EventHandler(this.categoryDeleteMI_Click);
            // 
            // categoriesSepMI
            // 
            this.categoriesSepMI.Name = "categoriesSepMI";
            this.categoriesSepMI.Size = new System.Drawing.Size(164, 6);
            // 
            // categoryImportItemsMI
            // 
            this.categoryImportItemsMI.Image = global::MediaLibrary.Properties.Resources.import_media;
            this.categoryImportItemsMI.Name = "categoryImportItemsMI";
            this.categoryImportItemsMI.RightToLeftAutoMirrorImage = true;
            this.categoryImportItemsMI.Size = new System.Drawing.Size(167, 22);
            this.categoryImportItemsMI.Text = "Import Media Items";
            this.categoryImportItemsMI.ToolTipText = "Imports one or more media items into the selected category ";
            this.categoryImportItemsMI.Click += new System.EventHandler(this.categoryImportItemsMI_Click);
            // 
            // categoriesIL
            // 
            this.categoriesIL.Images.AddRange(new System.Drawing.Image[] { new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16) });
            this.categoriesIL.TransparentColor = System.Drawing.Color.Transparent;
            this.categoriesIL.Images.SetKeyName(0, "Category.png");
            this.categoriesIL.Images.SetKeyName(1, "Category_not_found.png");
            // 
            // searchPnl
            // 
            this.searchPnl.Controls.Add(this.searchFileTypesCB);
            this.searchPnl.Controls.Add(this.typeComboLbl);
            this.searchPnl.Controls.Add(this.noItemsFoundLbl);
            this.searchPnl.Controls.Add(this.searchBtn);
            this.searchPnl.Controls.Add(this.searchTB);
            this.searchPnl.Controls.Add(this.searchCaptionLbl);
            this.searchPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchPnl.Location = new System.Drawing.Point(0, 0);
            this.searchPnl.MinimumSize = new System.Drawing.Size(300, 150);
            this.searchPnl.Name = "searchPnl";
            this.searchPnl.Size = new System.Drawing.Size(300, 568);
            this.searchPnl.TabIndex = 1;
            this.searchPnl.Visible = false;
            // 
            // searchFileTypesCB
            // 
            this.searchFileTypesCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.searchFileTypesCB.FormattingEnabled = true;
            this.searchFileTypesCB.Location = new System.Drawing.Point(12, 88);
            this.searchFileTypesCB.MaxDropDownItems = 15;
            this.searchFileTypesCB.Name = "searchFileTypesCB";
            this.searchFileTypesCB.Size = new System.Drawing.Size(121, 21);
            this.searchFileTypesCB.TabIndex = 5;
            // 
            // typeComboLbl
            // 
            this.typeComboLbl.AutoSize = true;
            this.typeComboLbl.Location = new System.Drawing.Point(9, 72);
            this.typeComboLbl.Name = "typeComboLbl";
            this.typeComboLbl.Size = new System.Drawing.Size(54, 13);
            this.typeComboLbl.TabIndex = 4;
            this.typeComboLbl.Text = "File types:";
            // 
            // noItemsFoundLbl
            // 
            this.noItemsFoundLbl.AutoSize = true;
            this.noItemsFoundLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.noItemsFoundLbl.Location = new System.Drawing.Point(12, 156);
            this.noItemsFoundLbl.Name = "noItemsFoundLbl";
            this.noItemsFoundLbl.Size = new System.Drawing.Size(117, 17);
            this.noItemsFoundLbl.TabIndex = 3;
            this.noItemsFoundLbl.Text = "No items found";
            this.noItemsFoundLbl.Visible = false;
            // 
            // searchBtn
            // 
            this.searchBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.searchBtn.Location = new System.Drawing.Point(168, 31);
            this.searchBtn.Name = "searchBtn";
            this.searchBtn.Size = new System.Drawing.Size(35, 23);
            this.searchBtn.TabIndex = 2;
            this.searchBtn.Text = "&Go";
            this.searchBtn.UseVisualStyleBackColor = true;
            this.searchBtn.Click += new System.EventHandler(this.searchBtn_Click);
            // 
            // searchTB
            // 
            this.searchTB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.searchTB.Location = new System.Drawing.Point(12, 33);
            this.searchTB.Name = "searchTB";
            this.searchTB.Size = new System.Drawing.Size(150, 20);
            this.searchTB.TabIndex = 1;
            this.searchTB.KeyDown += new System.Windows.Forms.KeyEventHandler(this.searchTB_KeyDown);
            // 
            // searchCaptionLbl
            // 
            this.searchCaptionLbl.AutoSize = true;
            this.searchCaptionLbl.Location = new System.Drawing.Point(12, 15);
            this.searchCaptionLbl.Name = "searchCaptionLbl";
            this.searchCaptionLbl.Size = new System.Drawing.Size(59, 13);
            this.searchCaptionLbl.TabIndex = 0;
            this.searchCaptionLbl.Text = "Search for:";
            // 
            // mediaItemsLV
            // 
            this.mediaItemsLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameCH,
            this.sizeCH,
            this.formatCH,
            this.dimensionCH});
            this.mediaItemsLV.ContextMenuStrip = this.mediaItemsLVCM;
            this.mediaItemsLV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mediaItemsLV.HideSelection = false;
            this.mediaItemsLV.LabelEdit = true;
            this.mediaItemsLV.LargeImageList = this.mediaItemsLargeIL;
            this.mediaItemsLV.Location = new System.Drawing.Point(0, 0);
            this.mediaItemsLV.Name = "mediaItemsLV";
            this.mediaItemsLV.Size = new System.Drawing.Size(596, 568);
            this.mediaItemsLV.SmallImageList = this.mediaItemsSmallIL;
            this.mediaItemsLV.TabIndex = 0;
            this.mediaItemsLV.UseCompatibleStateImageBehavior = false;
            this.mediaItemsLV.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.mediaItemsLV_AfterLabelEdit);
            this.mediaItemsLV.DoubleClick += new System.EventHandler(this.mediaItemsLV_DoubleClick);
            this.mediaItemsLV.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.mediaItemsLV_ColumnClick);
            this.mediaItemsLV.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mediaItemsLV_KeyDown);
            this.mediaItemsLV.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.mediaItemsLV_ItemDrag);
            // 
            // nameCH
            // 
            this.nameCH.Text = "Name";
            this.nameCH.Width = 300;
            // 
            // sizeCH
            // 
            this.sizeCH.Text = "Size";
            this.sizeCH.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // formatCH
            // 
            this.formatCH.Text = "Format";
            this.formatCH.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // dimensionCH
            // 
            this.dimensionCH.Text = "Dimensions";
            this.dimensionCH.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.dimensionCH.Width = 80;
            // 
            // mediaItemsLVCM
            // 
            this.mediaItemsLVCM.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemPreviewMI,
            this.itemSep1TSP,
            this.itemEditKeywordsMI,
            this.itemRenameMI,
            this.itemSep2TSP,
            this.itemDeleteMI});
            this.mediaItemsLVCM.Name = "mediaItemsLVCM";
            this.mediaItemsLVCM.Size = new System.Drawing.Size(143, 104);
            this.mediaItemsLVCM.Opening += new System.ComponentModel.CancelEventHandler(this.mediaItemsLVCM_Opening);
            // 
            // itemPreviewMI
            // 
            this.itemPreviewMI.Image = global::MediaLibrary.Properties.Resources.preview;
            this.itemPreviewMI.Name = "itemPreviewMI";
            this.itemPreviewMI.Size = new System.Drawing.Size(142, 22);
            this.itemPreviewMI.Text = "Preview";
            this.itemPreviewMI.ToolTipText = "Previews the selected media items";
            this.itemPreviewMI.Click += new System.EventHandler(this.itemPreviewMI_Click);
            // 
            // itemSep1TSP
            // 
            this.itemSep1TSP.Name = "itemSep1TSP";
            this.itemSep1TSP.Size = new System.Drawing.Size(139, 6);
            // 
            // itemEditKeywordsMI
            // 
            this.itemEditKeywordsMI.Image = global::MediaLibrary.Properties.Resources.edit_keywords_16x16;
            this.itemEditKeywordsMI.Name = "itemEditKeywordsMI";
            this.itemEditKeywordsMI.Size = new System.Drawing.Size(142, 22);
            this.itemEditKeywordsMI.Text = "Edit Keywords";
            this.itemEditKeywordsMI.ToolTipText = "Edits the keywords of the selected media items";
            this.itemEditKeywordsMI.Click += new System.EventHandler(this.itemPreviewMI_Click);
            // 
            // itemRenameMI
            // 
            this.itemRenameMI.Image = global::MediaLibrary.Properties.Resources.rename;
            this.itemRenameMI.Name = "itemRenameMI";
            this.itemRenameMI.Size = new System.Drawing.Size(142, 22);
            this.itemRenameMI.Text = "Rename";
            this.itemRenameMI.ToolTipText = "(F2) Changes the name of the selected media item";
            this.itemRenameMI.Click += new System.EventHandler(this.itemRenameMI_Click);
            // 
            // itemSep2TSP
            // 
            this.itemSep2TSP.Name = "itemSep2TSP";
            this.itemSep2TSP.Size = new System.Drawing.Size(139, 6);
            // 
            // itemDeleteMI
            // 
            this.itemDeleteMI.Image = global::MediaLibrary.Properties.Resources.delete;
            this.itemDeleteMI.Name = "itemDeleteMI";
            this.itemDeleteMI.Size = new System.Drawing.Size(142, 22);
            this.itemDeleteMI.Text = "Delete";
            this.itemDeleteMI.ToolTipText = "Deletes the selected media items";
            this.itemDeleteMI.Click += new System.EventHandler(this.itemDeleteMI_Click);
            // 
            // mediaItemsLargeIL
            // 
            this.mediaItemsLargeIL.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.mediaItemsLargeIL.ImageSize = new System.Drawing.Size(128, 128);
            this.mediaItemsLargeIL.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // mediaItemsSmallIL
            // 
            this.mediaItemsSmallIL.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.mediaItemsSmallIL.ImageSize = new System.Drawing.Size(16, 16);
            this.mediaItemsSmallIL.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // searchLV
            // 
            this.searchLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.searchNameCH,
            this.searchSizeCH,
            this.searchFormatCH,
            this.searchDimensionCH,
            this.searchPathCH});
            this.searchLV.ContextMenuStrip = this.mediaItemsLVCM;
            this.searchLV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchLV.HideSelection = false;
            this.searchLV.LabelEdit = true;
            this.searchLV.LargeImageList = this.mediaItemsLargeIL;
            this.searchLV.Location = new System.Drawing.Point(0, 0);
            this.searchLV.Name = "searchLV";
            this.searchLV.Size = new System.Drawing.Size(596, 568);
            this.searchLV.SmallImageList = this.mediaItemsSmallIL;
            this.searchLV.TabIndex = 1;
            this.searchLV.UseCompatibleStateImageBehavior = false;
            this.searchLV.Visible = false;
            this.searchLV.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.mediaItemsLV_AfterLabelEdit);
            this.searchLV.DoubleClick += new System.EventHandler(this.mediaItemsLV_DoubleClick);
            this.searchLV.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.searchLV_ColumnClick);
            this.searchLV.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mediaItemsLV_KeyDown);
            // 
            // searchNameCH
            // 
            this.searchNameCH.Text = "Name";
            this.searchNameCH.Width = 300;
            // 
            // searchSizeCH
            // 
            this.searchSizeCH.Text = "Size";
            this.searchSizeCH.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // searchFormatCH
            // 
            this.searchFormatCH.Text = "Format";
            this.searchFormatCH.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // searchDimensionCH
            // 
            this.searchDimensionCH.Text = "Dimensions";
            this.searchDimensionCH.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.searchDimensionCH.Width = 80;
            // 
            // searchPathCH
            // 
            this.searchPathCH.Text = "Path";
            this.searchPathCH.Width = 78;
            // 
            // importItemsDlg
            // 
            this.importItemsDlg.Title = "Browse for Media Library Items";
            // 
            // importFolderDlg
            // 
            this.importFolderDlg.ShowNewFolderButton = false;
            // 
            // commonSmallIL
            // 
            this.commonSmallIL.Images.AddRange(new System.Drawing.Image[] { new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16) });
            this.commonSmallIL.TransparentColor = System.Drawing.Color.Transparent;
            this.commonSmallIL.Images.SetKeyName(0, "audio16x16.png");
            this.commonSmallIL.Images.SetKeyName(1, "movie16x16.png");
            this.commonSmallIL.Images.SetKeyName(2, "cant_be_found16x16.png");
            // 
            // commonLargeIL
            // 
            this.commonLargeIL.ImageSize = new System.Drawing.Size(128, 128);
            this.commonLargeIL.Images.AddRange(new System.Drawing.Image[] { new System.Drawing.Bitmap(128, 128), new System.Drawing.Bitmap(128, 128), new System.Drawing.Bitmap(128, 128) });
            this.commonLargeIL.TransparentColor = System.Drawing.Color.Transparent;
            this.commonLargeIL.Images.SetKeyName(0, "audio128x128.png");
            this.commonLargeIL.Images.SetKeyName(1, "movie128x128.png");
            this.commonLargeIL.Images.SetKeyName(2, "cant_be_found128x128.png");
            // 
            // libraryStatStrip
            // 
            this.libraryStatStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.numberOfItemslbl,
            this.progressBarPB});
            this.libraryStatStrip.Location = new System.Drawing.Point(0, 598);
            this.libraryStatStrip.Name = "libraryStatStrip";
            this.libraryStatStrip.Size = new System.Drawing.Size(900, 22);
            this.libraryStatStrip.SizingGrip = false;
            this.libraryStatStrip.TabIndex = 2;
            // 
            // numberOfItemslbl
            // 
            this.numberOfItemslbl.Name = "numberOfItemslbl";
            this.numberOfItemslbl.Size = new System.Drawing.Size(43, 17);
            this.numberOfItemslbl.Text = "0 Items";
            this.numberOfItemslbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressBarPB
            // 
            this.progressBarPB.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.progressBarPB.Name = "progressBarPB";
            this.progressBarPB.Size = new System.Drawing.Size(200, 16);
            this.progressBarPB.Visible = false;
            // 
            // MediaCentre
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutSC);
            this.Controls.Add(this.topPnl);
            this.Controls.Add(this.libraryStatStrip);
            this.Name = "MediaCentre";
            this.Size = new System.Drawing.Size(900, 620);
            this.Load += new System.EventHandler(this.MediaCentre_Load);
            this.topPnl.ResumeLayout(false);
            this.topPnl.PerformLayout();
            this.menuTS.ResumeLayout(false);
            this.menuTS.PerformLayout();
            this.layoutSC.Panel1.ResumeLayout(false);
            this.layoutSC.Panel2.ResumeLayout(false);
            this.layoutSC.ResumeLayout(false);
            this.categoriesTVCM.ResumeLayout(false);
            this.searchPnl.ResumeLayout(false);
            this.searchPnl.PerformLayout();
            this.mediaItemsLVCM.ResumeLayout(false);
            this.libraryStatStrip.ResumeLayout(false);
            this.libraryStatStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel topPnl;
        private System.Windows.Forms.StatusStrip libraryStatStrip;
        private System.Windows.Forms.SplitContainer layoutSC;
        private System.Windows.Forms.TreeView categoriesTV;
        private System.Windows.Forms.ListView mediaItemsLV;
        private System.Windows.Forms.ColumnHeader nameCH;
        private System.Windows.Forms.ColumnHeader sizeCH;
        private System.Windows.Forms.ColumnHeader formatCH;
        private System.Windows.Forms.ImageList mediaItemsLargeIL;
        private System.Windows.Forms.ImageList mediaItemsSmallIL;
        private System.Windows.Forms.ToolStrip menuTS;
        private System.Windows.Forms.ToolStripButton itemsLargeIconsTSB;
        private System.Windows.Forms.ToolStripButton itemsDetailsTSB;
        private System.Windows.Forms.ContextMenuStrip categoriesTVCM;
        private System.Windows.Forms.ToolStripMenuItem categoryRenameMI;
        private System.Windows.Forms.ToolStripMenuItem categoryAddMI;
        private System.Windows.Forms.ToolStripMenuItem categoryImportItemsMI;
        private System.Windows.Forms.ToolStripMenuItem categoryImportFolderMI;
        private System.Windows.Forms.OpenFileDialog importItemsDlg;
        private System.Windows.Forms.FolderBrowserDialog importFolderDlg;
        private System.Windows.Forms.ToolStripMenuItem categoryDeleteMI;
        private System.Windows.Forms.ToolStripSeparator categoriesSepMI;
        private System.Windows.Forms.ContextMenuStrip mediaItemsLVCM;
        private System.Windows.Forms.ToolStripMenuItem itemPreviewMI;
        private System.Windows.Forms.ImageList commonSmallIL;
        private System.Windows.Forms.ToolStripSeparator itemSep1TSP;
        private System.Windows.Forms.ToolStripMenuItem itemRenameMI;
        private System.Windows.Forms.ToolStripSeparator itemSep2TSP;
        private System.Windows.Forms.ToolStripMenuItem itemDeleteMI;
        private System.Windows.Forms.ToolStripButton itemsSearchTSB;
        private System.Windows.Forms.ToolStripSeparator searchTSSep;
        private System.Windows.Forms.Panel searchPnl;
        private System.Windows.Forms.ListView searchLV;
        private System.Windows.Forms.Label searchCaptionLbl;
        private System.Windows.Forms.TextBox searchTB;
        private System.Windows.Forms.Button searchBtn;
        private System.Windows.Forms.ColumnHeader searchNameCH;
        private System.Windows.Forms.ColumnHeader searchSizeCH;
        private System.Windows.Forms.ColumnHeader searchFormatCH;
        private System.Windows.Forms.ToolStripButton categoriesShowTSB;
        private System.Windows.Forms.ImageList commonLargeIL;
        private System.Windows.Forms.Label noItemsFoundLbl;
        private System.Windows.Forms.ToolStripStatusLabel numberOfItemslbl;
        private System.Windows.Forms.ComboBox searchFileTypesCB;
        private System.Windows.Forms.Label typeComboLbl;
        private System.Windows.Forms.ToolStripMenuItem itemEditKeywordsMI;
        private System.Windows.Forms.ImageList categoriesIL;
        private System.Windows.Forms.ToolStripProgressBar progressBarPB;
        private System.Windows.Forms.ToolStripDropDownButton categoriesMMI;
        private System.Windows.Forms.ToolStripMenuItem categoryAddTSMI;
        private System.Windows.Forms.ToolStripMenuItem categoryImportFolderTSMI;
        private System.Windows.Forms.ToolStripMenuItem categoryRenameTSMI;
        private System.Windows.Forms.ToolStripMenuItem categoryDeleteTSMI;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem categoryImportItemsTSMI;
        private System.Windows.Forms.ToolStripDropDownButton mediaItemsMMI;
        private System.Windows.Forms.ToolStripSeparator menuTSSep;
        private System.Windows.Forms.ToolStripMenuItem itemPreviewTSMI;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem itemEditKeywordsTSMI;
        private System.Windows.Forms.ToolStripMenuItem itemRenameTSMI;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem itemDeleteTSMI;
        private System.Windows.Forms.ToolStripSeparator itemsTSSep;
        private System.Windows.Forms.ToolStripButton categoryImportItemsTSB;
        private System.Windows.Forms.ToolStripDropDownButton se;
        private System.Windows.Forms.ToolStripMenuItem mediaLibraryLoadTSMI;
        private System.Windows.Forms.ColumnHeader dimensionCH;
        private System.Windows.Forms.ColumnHeader searchDimensionCH;
        private System.Windows.Forms.ColumnHeader searchPathCH;
    }
}
