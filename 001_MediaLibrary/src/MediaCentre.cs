/*
 * Lets a user browse a media library arranged as a category tree. The left pane holds
 * CategoryTreeNode objects, each wrapping a Category. The right pane lists the selected category's
 * MediaItem entries with thumbnails or shared icons. Disk and library-file changes go through a
 * CentreManager, and the control then mirrors each change in the tree nodes, the Category objects
 * and the visible list. Search mode swaps the tree and item list for a search panel and a second
 * list filled from itemsFoundInSearch; ShowingItems tells every item action which list and lookup
 * to use. Start-up runs MediaCentre_Load, which checks install and initialization, then
 * LoadMediaLibrary builds the tree and selecting a node fills the list. Drag and drop moves items
 * or whole categories by importing into the target and then deleting only the sources that
 * arrived.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using MediaLibrary.Model;
using MediaLibrary.Managers;

namespace MediaLibrary
{
    public partial class MediaCentre : UserControl
    {
        /// <summary>
        /// Besides captioning every message box, this text names the library subfolder created by
        /// StartWithEmptyMediaLibrary, and its lowercase form is the root node's key checked by
        /// RootNodeSelected.
        /// </summary>
        private const string MessageBoxCaption = "Media Library";
        /// <summary>
        /// These three indices follow the order in which the designer fills commonSmallIL and
        /// commonLargeIL: audio, movie, then not-found.
        /// </summary>
        private const int AudioImgCommonIdx = 0;
        private const int VideoImgCommonIdx = 1;
        private const int UnavailableImgCommonIdx = 2;
        /// <summary>
        /// -1 marks a shared icon that has not yet been added to mediaItemsLargeIL and
        /// mediaItemsSmallIL for the current listing; as an ImageIndex it means no icon at all.
        /// </summary>
        private const int BadImageIndex = -1;
        /// <summary>
        /// Used as the designer's Panel1MinSize and again by ToggleDisplay as the splitter position
        /// while searching.
        /// </summary>
        private const int DefaultSearchPanelWidth = 215;
        /// <summary>
        /// First entry of the file type combo; while it is chosen, searches apply no format filter.
        /// </summary>
        private const string AllFileTypes = "All";
        /// <summary>
        /// These indices match the subitem order built by BuildListViewItem and the column order of
        /// both lists; mediaItemsLV has only four columns, so CategoryPathColumnIdx matters only
        /// for searchLV.
        /// </summary>
        private const int NameColumnIdx = 0;
        private const int SizeColumnIdx = 1;
        private const int FormatColumnIdx = 2;
        private const int DimensionsColumnIdx = 3;
        private const int CategoryPathColumnIdx = 4;
        
        /// <summary>
        /// Every disk and library-file operation goes through this manager, created in the
        /// constructor; its ProgressChanged event drives the status bar progress.
        /// </summary>
        private CentreManager mediaManager;
        /// <summary>
        /// Some methods assign the field directly rather than the property so that the setter's
        /// reload does not run.
        /// </summary>
        private string mediaLibraryPathField;
        /// <summary>
        /// Positions in the item image lists of the shared audio, video and not-found icons for the
        /// current listing; each listing resets them to BadImageIndex so each icon is added at most
        /// once per listing.
        /// </summary>
        private int audioImageIndex;
        private int videoImageIndex;
        private int unavailableImageIndex;

        // Used in search
        private List<MediaItem> itemsFoundInSearch;

        // Used in drag and drop
        private Category dragSourceCategory;
        /// <summary>
        /// Set by DropItemsIntoCategory and read by ImportItems, which imports here instead of into
        /// the selected category while dragDroppingItems is true.
        /// </summary>
        private Category dragTargetCategory;
        /// <summary>
        /// True only while a drop is in progress; it switches ImportItems into move mode, where it
        /// copies keywords from the source and records each file that arrives.
        /// </summary>
        private bool dragDroppingItems;
        /// <summary>
        /// Filled by ImportItems during a drop; DropItemsIntoCategory deletes a source item only
        /// when its full path appears here.
        /// </summary>
        private List<string> successfullyDroppedFilesField;

        // Used in sorting set up
        private bool itemsOrderedByNameAsc;
        /// <summary>
        /// Each flag holds the last direction used for one column; a click flips it, and since
        /// fields start false the first click on a column sorts ascending.
        /// </summary>
        private bool itemsOrderedBySizeAsc;
        private bool itemsOrderedByFormatAsc;
        private bool itemsOrderedByPathAsc;
        private bool searchOrderedByNameAsc;
        private bool searchOrderedBySizeAsc;
        private bool searchOrderedByFormatAsc;
        private bool searchOrderedByPathAsc;

        /// <summary>
        /// Raised only through FireSetupProgressChanged.
        /// </summary>
        public event MediaSetupProgressEventHandler SetupProgressChanged;
        /// <summary>
        /// Raised by HandleNoMediaLibrary just before the control disables itself, so a host can
        /// react to a missing library.
        /// </summary>
        public event EventHandler MediaLibraryNotFoundEvent;

        /// <summary>
        /// Checks for subscribers first because invoking an event with none attached throws a
        /// NullReferenceException.
        /// </summary>
        private void FireSetupProgressChanged(MediaSetupProgressEventArgs e)
        {
            if (SetupProgressChanged != null)
            {
                SetupProgressChanged(e);
            }
        }

        /// <summary>
        /// Created on first use, so callers can Clear or Add without a null check.
        /// </summary>
        private List<string> SuccessfullyDroppedFiles
        {
            get
            {
                if (successfullyDroppedFilesField == null)
                    successfullyDroppedFilesField = new List<string>();
                return successfullyDroppedFilesField;
            }
        }

        /// <summary>
        /// Asks Utils on every read; nothing is cached here.
        /// </summary>
        public bool LibraryInstalled
        {
            get
            {
                return Utils.GetLibraryInstalled();
            }
        }

        /// <summary>
        /// Setting a non-empty path stores it, passes it to the manager and reloads the whole tree
        /// at once.
        /// </summary>
        public string MediaLibraryPath
        {
            get
            {
                return mediaLibraryPathField;
            }
            set
            {
                // Null or empty values are ignored, leaving the current path and tree in place.
                if (!string.IsNullOrEmpty(value))
                {
                    mediaLibraryPathField = value;
                    // The manager must receive the path before LoadMediaLibrary, because LoadTree
                    // reads the library through it.
                    mediaManager.MediaLibraryPath = value;
                    LoadMediaLibrary();
                }
            }
        }

        /// <summary>
        /// The getter reads only mediaItemsLV; the setter writes both lists so that search results
        /// follow the same selection mode.
        /// </summary>
        public bool MultiSelect
        {
            get
            {
                return mediaItemsLV.MultiSelect;
            }
            set
            {
                mediaItemsLV.MultiSelect = value;
                searchLV.MultiSelect = value;                
            }
        }

        /// <summary>
        /// InitializeComponent must run first, because the progress handler and later methods touch
        /// designer-created controls.
        /// </summary>
        public MediaCentre()
        {
            InitializeComponent();
            mediaManager = new CentreManager();
            mediaManager.ProgressChanged += new MediaLibraryProgressEventHandler(MediaLibraryProgressHandler);
            // Created up front so the status text and selection code can count or search the list
            // before any search has run.
            itemsFoundInSearch = new List<MediaItem>();            
        }

        /// <summary>Gets the selected file names.</summary>
        /// <value>The selected file names (Empty if the control is disabled).</value>
        public List<string> SelectedFileNames
        {
            get
            {                
                // A disabled control, such as after HandleNoMediaLibrary, reports an empty list
                // rather than reading the tree or the lists.
                List<string> fileNames = new List<string>();
                if (this.Enabled)
                {
                    fileNames = GetSelectedFileNames();
                }
                return fileNames;
            }
        }

        /// <summary>
        /// Maps each item from SelectedMediaItems to its FullPath, keeping the same order.
        /// </summary>
        private List<string> GetSelectedFileNames()
        {
            List<string> fileNames = new List<string>();
            foreach (MediaItem mItem in SelectedMediaItems)
            {
                fileNames.Add(mItem.FullPath);
            }
            return fileNames;
        }

        public List<MediaItem> SelectedMediaItems
        {
            get
            {
                return GetSelectedMediaItems();
            }
        }

        /// <summary>
        /// Every list row stores its MediaItem Id in Tag. Category rows are resolved through the
        /// selected node's Category, and search rows through itemsFoundInSearch.
        /// SelectedNode.Category is read before the branch, so a selected tree node is needed in
        /// either mode.
        /// </summary>
        private List<MediaItem> GetSelectedMediaItems()
        {
            List<MediaItem> selectedItems = new List<MediaItem>();
            Category parentCategory = SelectedNode.Category;
            MediaItem item;
            if (ShowingItems)
            {
                foreach (ListViewItem lvItem in this.mediaItemsLV.SelectedItems)
                {
                    // GetItemById looks the row's Id up among the selected category's items, which
                    // are the ones this list was built from.
                    item = parentCategory.GetItemById(lvItem.Tag.ToString());
                    selectedItems.Add(item);
                }
            }
            else
            {
                foreach (ListViewItem lvItem in this.searchLV.SelectedItems)
                {
                    // Need to get actual media item, not simply from the lv item
                    item = itemsFoundInSearch.Single(
                        delegate(MediaItem sItem)
                        {
                            // Single throws InvalidOperationException unless exactly one search
                            // result carries this Id.
                            return sItem.Id == lvItem.Tag.ToString();
                        }
                        );
                    selectedItems.Add(item);
                }
            }
            return selectedItems;
        }

        /// <summary>
        /// The cast relies on the tree holding only CategoryTreeNode objects, as LoadTree,
        /// AddCategory and the import and drop methods add; it returns null when nothing is
        /// selected.
        /// </summary>
        private CategoryTreeNode SelectedNode
        {
            get
            {
                return (CategoryTreeNode)this.categoriesTV.SelectedNode;
            }
        }

        /// <summary>
        /// Only a FileNotFoundException from LoadTree leads to the browse-or-reset question; any
        /// other exception goes to the caller.
        /// </summary>
        public void LoadMediaLibrary()
        {
            try
            {
                LoadTree();
            }
            catch (FileNotFoundException)
            {
                // Yes lets the user pick another library folder; No resets to an empty library in
                // the current or a newly chosen folder.
                if (MessageBox.Show("Could not load the Media Library. Would you like to browse for one?" + Environment.NewLine + "(Choosing No will use a default, empty Media Library)", MessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    LoadNewMediaLibrary();
                }
                else
                {
                    StartWithEmptyMediaLibrary();
                }
            }
        }

        /// <summary>
        /// Reuses the current path when that folder exists; otherwise it asks for one, and a
        /// cancelled dialog gives an empty string, which leads to HandleNoMediaLibrary.
        /// </summary>
        private void StartWithEmptyMediaLibrary()
        {
            if (!Directory.Exists(this.MediaLibraryPath))
            {
                mediaLibraryPathField = AskForMediaLibraryFilePath("Browse for folder for Media Library");
            }
            if (mediaLibraryPathField != string.Empty)
            {
                // Creates the subfolder named by MessageBoxCaption under the chosen folder when it
                // is absent, before the manager resets the library there.
                if (!Directory.Exists(Path.Combine(this.mediaLibraryPathField, MessageBoxCaption)))
                {
                    Directory.CreateDirectory(Path.Combine(this.mediaLibraryPathField, MessageBoxCaption));
                }
                // Order matters: the manager gets the path, ResetMediaLibrary runs, and only then
                // does LoadTree read the fresh library.
                this.mediaManager.MediaLibraryPath = this.mediaLibraryPathField;
                this.mediaManager.ResetMediaLibrary();
                LoadTree();
            }
            else
            {
                HandleNoMediaLibrary();
            }
        }

        /// <summary>
        /// After this runs the control stays disabled, so SelectedFileNames returns an empty list.
        /// </summary>
        private void HandleNoMediaLibrary()
        {
            // Fire MediaLibraryNotFoundEvent
            if (MediaLibraryNotFoundEvent != null)
                MediaLibraryNotFoundEvent(this, new EventArgs());

            this.Enabled = false;
        }

        /// <summary>
        /// A cancelled folder dialog leaves the current library untouched. Any failure while
        /// loading the chosen folder is shown as a message instead of being thrown.
        /// </summary>
        private void LoadNewMediaLibrary()
        {
            string libFilePath = AskForMediaLibraryFilePath("Browse for folder for Media Library");
            if (!string.IsNullOrEmpty(libFilePath))
            {
                try
                {
                    // The path fields are updated before LoadTree, so they already hold the new
                    // folder when the load is attempted.
                    this.mediaLibraryPathField = libFilePath;
                    this.mediaManager.MediaLibraryPath = libFilePath;
                    LoadTree();
                }
                catch (Exception exc)
                {
                    MessageBox.Show("Unable to open the requested media library: " + exc.Message + Environment.NewLine + "Please verify that the folder contains a file named \"Media_Library.xml\".",
                        MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Returns the chosen folder, or an empty string when the dialog is not confirmed with OK;
        /// the dialog is disposed in finally either way.
        /// </summary>
        private string AskForMediaLibraryFilePath(string dialogDesc)
        {
            string libFilePath = string.Empty;
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            try
            { 
                dlg.Description = dialogDesc;
                dlg.ShowNewFolderButton = false;				
                if (dlg.ShowDialog() == DialogResult.OK)
			    {
                    libFilePath = dlg.SelectedPath;
                }
            }
            finally
            {
                dlg.Dispose();
            }
            return libFilePath;
        }

        // 3 cases : 
        // ~ library hasn't been installed (no install directory found) - nothing to do
        // ~ library has been installed but NOT initialized - initialize
        // ~ library has been installed and initialized (normal)
        private bool CheckLibraryIsInitialized()
        {
            // On the normal path the library is already initialized and no dialog appears.
            bool result = Utils.GetLibraryInitialized();

            if (!result)
            {
                // Only an uninitialized library starts the setup, and the setup's outcome becomes
                // the result.
                result = InitializeMediaLibrary();
            }

            return result;
        }

        /// <summary>
        /// Returns true only when the user picks a folder, that folder differs from the default
        /// path (compared lowercase), and the setup form closes with OK and reports
        /// LibraryInitialized.
        /// </summary>
        private bool InitializeMediaLibrary()
        {
            bool result = false;
            string libFilePath = AskForMediaLibraryFilePath("Media Library Setup: Browse for folder to store the Library ");
            if (!string.IsNullOrEmpty(libFilePath))
            {
                // Don't allow backup to be placed in the installation folder
                if (libFilePath.ToLower() != Utils.GetDefaultMediaFilePath().ToLower())
                {
                    // The setup form receives the chosen folder and is disposed in finally
                    // whatever it returns.
                    MediaSetupForm msForm = new MediaSetupForm();
                    try
                    {
                        msForm.NewFilePath = libFilePath;
                        if (msForm.ShowDialog() == DialogResult.OK)
                        {
                            result = msForm.LibraryInitialized;
                        }
                    }
                    finally
                    {
                        msForm.Dispose();
                    }

                }
                else
                {
                    MessageBox.Show("The chosen folder cannot be the same as the original folder", MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            return result;
        }

        /// <summary>
        /// Any value other than "Icons", including empty after both reads, puts both lists in
        /// Details view, so the two lists always start with the same view.
        /// </summary>
        private void SetUpMediaItemsViewType()
        {
            string viewType = Utils.GetLastUsedViewType(false);
            // The stored value is read with false first, and with true only when that read comes
            // back empty.
            if (string.IsNullOrEmpty(viewType))
            {
                // try again assuming we have no input
                viewType = Utils.GetLastUsedViewType(true);
            }
            if (viewType == "Icons")
            {
                this.mediaItemsLV.View = View.LargeIcon;
                this.searchLV.View = View.LargeIcon;
            }
            else
            {
                this.mediaItemsLV.View = View.Details;
                this.searchLV.View = View.Details;
            }
        }

        /// <summary>
        /// Public so a host can store the view of whichever list is visible, typically when
        /// closing; only "Icons" and "Details" are ever written.
        /// </summary>
        public void SaveLastUsedViewType()
        {
            string viewType = "Icons";
            if (ShowingItemsDetails)
                viewType = "Details";
            Utils.SetLastUsedViewType(viewType);
        }

        /// <summary>
        /// Reports the view of the list the user currently sees, so a saved setting follows the
        /// visible list.
        /// </summary>
        private bool ShowingItemsDetails
        {
            get
            {
                if (!ShowingItems)
                    return this.searchLV.View == View.Details;
                return this.mediaItemsLV.View == View.Details;
            }
        }

        /// <summary>
        /// Needs a selected node; the root is recognised by its Name equal to MessageBoxCaption,
        /// lowercased as every CategoryTreeNode key is.
        /// </summary>
        private bool RootNodeSelected
        {
            get
            {
                return (this.SelectedNode.Name == MessageBoxCaption.ToLower());
            }
        }

        /// <summary>
        /// Leaves search mode and clears old results before rebuilding the tree. Selecting the
        /// first node at the end raises AfterSelect, which lists that category's items.
        /// </summary>
        private void LoadTree()
        {            
            ToggleDisplay(false);
            this.searchLV.Items.Clear();
            SetUpMediaItemsViewType();
            this.categoriesTV.Nodes.Clear();
            // The manager builds the whole node tree; a FileNotFoundException raised here reaches
            // LoadMediaLibrary.
            this.categoriesTV.Nodes.Add(GetTreeFromXML());
            // With no custom sorter TreeView.Sort orders nodes by their Text, so sibling
            // categories appear alphabetically.
            this.categoriesTV.Sort();
            // The tree holds one node at this point, the root added just above.
            if (this.categoriesTV.Nodes[0] != null)
            {
                this.categoriesTV.Nodes[0].Expand();
                // This is required to be able to drag categories immediately
                this.categoriesTV.SelectedNode = this.categoriesTV.Nodes[0];
            }            
        }

        /// <summary>
        /// Protected, returning the manager's root node unchanged.
        /// </summary>
        protected TreeNode GetTreeFromXML()
        {                        
            TreeNode rootNode = this.mediaManager.LoadTree(); 
            return rootNode;
        }

        /// <summary>
        /// Items are listed before the disk check, so a category whose folder is gone still shows
        /// its entries, and LoadItemImages gives each the not-found icon.
        /// </summary>
        private void ShowCategory(Category cat)
        {
            try
            {

                ShowItemsForCategory(cat);
                if (!Directory.Exists(cat.FullPath))
                {
                    MessageBox.Show("Category is missing from disk!", MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);                    
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show("Unexpected error: " + exc.Message, MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Checks run in order: empty name, invalid characters and length, the reserved name, then
        /// a sibling key clash; the first failure sets errorMsg and stops the rest.
        /// </summary>
        private bool ValidateCategoryName(TreeNode treeNode, string newName, out string errorMsg)
        {
            bool result = true;
            errorMsg = string.Empty;

            if (string.IsNullOrEmpty(newName))
            {
                result = false;
                errorMsg = "Please enter a valid name. The name of the category cannot be empty!";
            }
            else 
            {
                result = DoWindowsNameValidation(newName, true, out errorMsg);
                if (result)
                {
                    // The reserved check trims and lowercases, so " .THUMBS " is rejected as well.
                    if (newName.Trim().ToLower() == ".thumbs".ToLower())
                    {
                        result = false;
                        errorMsg = "Sorry, that is a reserved category name!";
                    }
                    else
                    {
                        // The root has no parent, so its name is never compared with siblings;
                        // sibling keys are lowercase, so "Beach" clashes with an existing "beach".
                        CategoryTreeNode parentNode = (CategoryTreeNode)treeNode.Parent;
                        if (parentNode != null && parentNode.Nodes.ContainsKey(newName.ToLower()))
                        {
                            result = false;
                            errorMsg = "A sibling category with the same name already exists, please enter another name!";
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Rejects any character from Path.GetInvalidFileNameChars, then checks length. A folder
        /// name may have up to 247 characters (248 fails) and a file name up to 259 (260 fails).
        /// </summary>
        private bool DoWindowsNameValidation(string newName, bool isDir, out string errorMsg)
        {
            bool result = true;
            errorMsg = string.Empty;

            // Make sure we don't have any invalid chars in our string
            char[] invalidChars;
            // A category is one folder name, so separators are as invalid in it as in a file name.
            if (isDir)
                invalidChars = Path.GetInvalidFileNameChars();
            else
                invalidChars = Path.GetInvalidFileNameChars();

            foreach (char c in newName)
            {
                if (invalidChars.Contains(c))
                {
                    result = false;
                    // The message names only the usual characters; the check itself uses the
                    // platform's full invalid set.
                    errorMsg = "A name cannot contain characters like: " + @"\/<>:*?" + "\"";
                    break;
                }
            }
            // Make sure we don't run into the max path limit for the OS (260 characters including the full file path)
            // Only do if if we don't already have a problem (possible optimization)
            if (result)
            {
                if (isDir)
                    result = newName.Length < 248;
                else
                    result = newName.Length < 260;

                if (!result)
                    errorMsg = "The Name exceeds maximum length allowed.";
            }

            return result;
        }

        /// <summary>
        /// Picks the first default name no child of the selected node already uses, creates the
        /// folder through the manager, adds the node under the selected one and opens its label for
        /// editing, so the user's typed name goes through categoriesTV_AfterLabelEdit.
        /// </summary>
        private void AddCategory()
        {
            try
            {
                // Check if already have a category with the default name
                string defaultNewName = "New Category";
                CategoryTreeNode parentNode = SelectedNode;

                // Keys are lowercase, so the clash test lowercases the candidate;
                // Utils.IncreaseDefaultNameNumber produces the next candidate until one is free.
                while (parentNode.Nodes.ContainsKey(defaultNewName.ToLower()))
                {
                    defaultNewName = Utils.IncreaseDefaultNameNumber("New Category", defaultNewName);
                }
                if (!string.IsNullOrEmpty(defaultNewName))
                {
                    // A null result from the manager leaves the tree unchanged.
                    Category newCat = this.mediaManager.AddCategory(defaultNewName, parentNode.Category);
                    if (newCat != null)
                    {
                        CategoryTreeNode newNode = new CategoryTreeNode(newCat);
                        parentNode.Nodes.Add(newNode);
                        parentNode.Expand();
                        // Starting the edit right away lets the user type the real name without
                        // pressing F2.
                        newNode.BeginEdit();
                    }
                }
            }
            catch (Exception exc)
            {                
                MessageBox.Show("Unable to add category: " + exc.Message, MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Steps run in order: choose a folder, answer the subfolder question, confirm any
        /// overwrite, then import. An exception at any step ends in one error message, and the
        /// success message is shown only when the import returns.
        /// </summary>
        private void ImportCategory()
        {
            try
            {
                string dirToImport = GetCategoryToImport();
                if (!string.IsNullOrEmpty(dirToImport))
                {
                    // The subfolder question comes before the overwrite check, so it is asked even
                    // when the user later declines to overwrite.
                    bool includeSubfolders = MessageBox.Show("Do you want to import from subfolders too?", MessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
                    if (WantToOverwriteCategoryIfExists(dirToImport))
                    {
                        DoImportCategory(dirToImport, includeSubfolders);
                        MessageBox.Show("Category successfully imported!", MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception exc)
            {                
                MessageBox.Show("Import failed: " + exc.Message, MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The cursor is restored and the progress bar hidden in finally, so a failed import does
        /// not leave the wait cursor or the bar showing.
        /// </summary>
        private void DoImportCategory(string sourceDir, bool includeSubfolders)
        {            
            Cursor cur = Cursor;
            try
            {
                Cursor = Cursors.WaitCursor;
                ShowProgressBar();
                // The manager reports progress through ProgressChanged, which
                // MediaLibraryProgressHandler sends to the bar during the import.
                CategoryTreeNode newCategory = mediaManager.ImportDirectory(SelectedNode, sourceDir, includeSubfolders);
                // On overwrite the manager can return a node whose name already exists under the
                // selected node; it replaces that node, so the merged items show.
                SelectedNode.Nodes.RemoveByKey(newCategory.Name);
                SelectedNode.Nodes.Add(newCategory);
            }
            finally
            {                
                Cursor = cur;
                HideProgressBar();
            }
        }

        /// <summary>
        /// Compares the folder's last name, lowercased, with the selected node's child keys;
        /// importing C:\Media\Holiday under a node holding "holiday" asks for confirmation, and any
        /// other name returns true without asking.
        /// </summary>
        private bool WantToOverwriteCategoryIfExists(string sourceDir)
        {
            bool result = true;
            string newName = Path.GetFileName(sourceDir);

            if (SelectedNode.Nodes.ContainsKey(newName.ToLower()))
            {
                result = MessageBox.Show("A category with the same name already exists. If you import you will overwrite any existing media items." + Environment.NewLine + 
                            "Do you want to continue?", MessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
            }
            return result;
        }

        /// <summary>
        /// The item count text is cleared and the strip redrawn at once, so the bar shows before
        /// the long UI-thread work that follows; the bar starts at 0.
        /// </summary>
        private void ShowProgressBar()
        {
           numberOfItemslbl.Text = string.Empty;
           this.libraryStatStrip.Refresh();
           progressBarPB.Visible = true;
           progressBarPB.Value = 0;  
        }

        /// <summary>
        /// Hiding the bar puts the item count text back for whichever list is visible.
        /// </summary>
        private void HideProgressBar()
        {
            progressBarPB.Visible = false;
            UpdateStatusStripText();
        }

        /// <summary>
        /// The percentage goes straight into Value, which must lie between the bar's Minimum and
        /// Maximum (0 and 100 by default), or ToolStripProgressBar throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void MediaLibraryProgressHandler(MediaLibraryProgressEventArgs e)
        {
            this.progressBarPB.Value = e.PercentageCompleted;
        }

        /// <summary>
        /// Returns an empty string when no node is selected or the dialog is cancelled; the caption
        /// names the category the import goes into.
        /// </summary>
        private string GetCategoryToImport()
        {
            string dirToImport = string.Empty;
            if (this.SelectedNode != null)
            {
                string curDir = this.SelectedNode.Category.Name;
                this.importFolderDlg.Description = "Import media to \"" + curDir + "\" category";
                if (this.importFolderDlg.ShowDialog() != DialogResult.Cancel)
                {
                    dirToImport = this.importFolderDlg.SelectedPath;
                }
            }
            return dirToImport;
        }

        /// <summary>
        /// The root has no parent, so confirming a delete on it does nothing. For other nodes the
        /// disk contents go first, then the node, and finally the parent is selected so its items
        /// are listed.
        /// </summary>
        private void DeleteCategory()
        {
            try
            {
                CategoryTreeNode selCatNode = this.SelectedNode;
                if (selCatNode != null)
                {
                    if (MessageBox.Show("Are you sure you want to delete the category \"" + selCatNode.Category.Name + "\" ?" + Environment.NewLine +
                            "(This will delete any subcategories and items the category contains)", MessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        CategoryTreeNode parentNode = (CategoryTreeNode)selCatNode.Parent;
                        if (parentNode != null)
                        {
                            // Delete contents from disk
                            mediaManager.DeleteCategory(selCatNode.Category);
                            // Remove from tree
                            parentNode.Nodes.Remove(selCatNode);
                            // Mono's tree selects no other node, so the list would keep the deleted items.
                            this.categoriesTV.SelectedNode = parentNode;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show("Unable to delete category: " + exc.Message, MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Cancelling the file dialog returns an empty array, and then nothing is imported.
        /// </summary>
        private void ImportItemsIntoCategory()
        {
            string[] fileNames = GetItemsToImport();
            if (fileNames.Count() > 0)
            {
                ImportItems(fileNames);
            }
        }

        /// <summary>
        /// Builds one combined filter followed by one filter per type. With types jpg and mp3, the
        /// first part becomes "All supported media items|*.jpg;*.mp3|", and the per-type part
        /// becomes "(*.jpg)|*.jpg|(*.mp3)|*.mp3" once its last bar is cut.
        /// </summary>
        private string[] GetItemsToImport()
        {
            string[] fileNames = new string[0];

            this.importItemsDlg.Multiselect = true;
            string firstFilter = "All supported media items|";
            string secondFilter = "";
            foreach (string mediaType in Utils.GetSupportedFileTypes())
            {
                firstFilter += "*." + mediaType + ";";
                secondFilter += "(*." + mediaType + ")|*." + mediaType + "|";
            }
            // Swaps the trailing ';' for the '|' that separates the combined filter from the
            // per-type ones.
            firstFilter = firstFilter.Substring(0, firstFilter.Length - 1) + "|";
            secondFilter = firstFilter + secondFilter.Substring(0, secondFilter.Length - 1);

            this.importItemsDlg.Filter = secondFilter;
            if (this.importItemsDlg.ShowDialog() == DialogResult.OK)
            {
                fileNames = this.importItemsDlg.FileNames;
            }
            return fileNames;
        }

        /// <summary>
        /// Imports into the drag target during a drop and into the selected category otherwise.
        /// Each file is checked for an existing copy, the replace prompt runs unless an earlier
        /// answer applied to all, Cancel stops the loop, No skips the file, and during a drop each
        /// imported file is recorded.
        /// </summary>
        private void ImportItems(string[] fileNames)
        {
            Category newParent;
            // Starts at Yes so new files import without a prompt; an existing file is prompted for
            // until the user answers YesToAll or NoToAll, after which that answer applies to every
            // later file.
            FileReplaceResult userReplaceOption = FileReplaceResult.Yes;
            if (dragDroppingItems)
                newParent = dragTargetCategory;
            else
                newParent = SelectedNode.Category;

            bool fileAlreadyExists;
            // The placeholders take the file name and the exception message; for several files a
            // Yes/No question is added so the user can stop the batch.
            string errMsg = "Unable to add file {0}: {1}";
            if (fileNames.Count() > 1)
            {
                errMsg += Environment.NewLine + "Would you like to try to add the other selected files?";
            }
            string fName = string.Empty;
            foreach (string fn in fileNames)
            {
                fName = fn;
                try
                {
                    string tempFile = Path.GetFileName(fName);
                    string newFileName = Path.Combine(newParent.FullPath, tempFile);
                    fileAlreadyExists = File.Exists(newFileName);
                    if (fileAlreadyExists && userReplaceOption != FileReplaceResult.YesToAll && userReplaceOption != FileReplaceResult.NoToAll)
                    {
                        FileReplaceFrm frm = new FileReplaceFrm(tempFile);
                        try
                        {
                            frm.ShowDialog();
                            userReplaceOption = frm.OptionSelected;
                        }
                        finally
                        {
                            frm.Dispose();
                        }
                    }
                    if (userReplaceOption == FileReplaceResult.Cancel)
                    {
                        break;
                    }
                    else
                    {
                        // Imports when the file is new, or when it exists and the answer was Yes
                        // or YesToAll; No and NoToAll leave the existing file alone.
                        if (fileAlreadyExists && (userReplaceOption == FileReplaceResult.Yes || userReplaceOption == FileReplaceResult.YesToAll) ||
                            !fileAlreadyExists)
                        {
                            // The third argument tells the manager this is a replacement of a file
                            // already in the category.
                            MediaItem newItem = mediaManager.ImportItemFile(fName, newParent, fileAlreadyExists);
                            if (!fileAlreadyExists)  // the replacement code adds it to the newParent.MediaItems
                                newParent.MediaItems.Add(newItem);
                            if (dragDroppingItems)
                            {
                                // Finds the dragged source item by its full path; Single throws
                                // unless exactly one source item has that path, and the catch
                                // below reports it as a failed file.
                                MediaItem origItem = dragSourceCategory.MediaItems.Single(mItem => mItem.FullPath == fName);
                                // Is it possible that the item was moved before reaching here?
                                if (newItem == null)
                                    // Yep, retrieve it from the target. This is to make sure we "move" the correct item & 
                                    // don't remove the source before we have imported        
                                    newItem = newParent.MediaItems.Single(mItem => mItem.FullPath == newFileName);
                                // We had to preserve the keywords. For this special case we'll use the dropped items keywords instead of the ones in the Library.
                                // We do this because drag&drop is "semantically" the same as a move, while import is "semantically" an import of outside file.
                                // (if the user doesn't like it he can "edit" the keywords, causing its Library version to be updated)                                                                                                
                                UpdateMediaItemKeywords(newItem, origItem.Keywords);
                                // Only files that reach this line count as moved, so
                                // DropItemsIntoCategory deletes just their sources.
                                SuccessfullyDroppedFiles.Add(fName);
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    // A single file gets a plain error; with several, answering No ends the loop
                    // and Yes moves on to the next file.
                    if (fileNames.Count() == 1)
                    {
                        MessageBox.Show(string.Format(errMsg, fName, exc.Message), MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                    else
                    {
                        if (MessageBox.Show(string.Format(errMsg, fName, exc.Message), MessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.No)
                            break;
                    }
                }

            }
        }

        /// <summary>
        /// BeginUpdate and EndUpdate wrap the rebuild, and the inner finally restores the cursor
        /// and the bar even if building a row fails. Progress is the share of items listed: 4 items
        /// report 25, 50, 75 and 100, and an empty category never divides because the loop does not
        /// run.
        /// </summary>
        private void ShowItemsForCategory(Category selectedCat)
        {
            mediaItemsLV.BeginUpdate();
            try
            {                
                double imagesLoaded = 0;
                double totalImages = selectedCat.MediaItems.Count;
                Cursor cur = Cursor;
                Cursor = Cursors.WaitCursor;
                ShowProgressBar();
                 
                try
                {
                    // Rows are cleared before the icon indices are reset, so no old row points at
                    // an icon slot that the new listing will fill.
                    mediaItemsLV.Items.Clear();

                    // reset image indices used in conjunction with the category
                    audioImageIndex = BadImageIndex;
                    videoImageIndex = BadImageIndex;
                    unavailableImageIndex = BadImageIndex;

                    foreach (MediaItem mItem in selectedCat.MediaItems)
                    {
                        mediaItemsLV.Items.Add(BuildListViewItem(mItem));
                        imagesLoaded++;
                        // Division is in double, and Convert.ToInt32 rounds: item 1 of 3 gives
                        // 33.33 and so 33, and item 2 of 3 gives 66.67 and so 67.
                        FireProgressChanged(new MediaLibraryProgressEventArgs(Convert.ToInt32(((imagesLoaded / totalImages) * 100))));                        
                    }
                }
                finally
                {                   
                    Cursor = cur;
                    HideProgressBar();
                }
            }
            finally
            {
                mediaItemsLV.EndUpdate();
            }
        }
        
        /// <summary>
        /// Calls the progress handler directly, so listing progress reaches the bar without passing
        /// through the manager's event.
        /// </summary>
        private void FireProgressChanged(MediaLibraryProgressEventArgs e)
        {                                    
            MediaLibraryProgressHandler(e);
        }
                
        /// <summary>
        /// The lowercase Name is the key that ValidateMediaItemName searches, and Tag carries the
        /// Id used by every lookup back to the MediaItem. Subitems are added in column order: size,
        /// format, dimensions, then path, which only searchLV has a column for.
        /// </summary>
        private ListViewItem BuildListViewItem(MediaItem mItem)
        {
            ListViewItem item = new ListViewItem();
            item.Name = mItem.Name.ToLower();
            item.Text = mItem.Name;
            item.Tag = mItem.Id;
                    
            ListViewItem.ListViewSubItem subItem = new ListViewItem.ListViewSubItem();
            subItem.Text = mItem.ItemSize;
            item.SubItems.Add(subItem);

            subItem = new ListViewItem.ListViewSubItem();
            subItem.Text = mItem.Format;
            item.SubItems.Add(subItem);

            subItem = new ListViewItem.ListViewSubItem();
            subItem.Text = mItem.Dimension;
            item.SubItems.Add(subItem);

            subItem = new ListViewItem.ListViewSubItem();
            subItem.Text = mItem.CategoryPath;
            item.SubItems.Add(subItem);

            // Load item images
            item.ImageIndex = LoadItemImages(mItem);
            return item;
        }

        /// <summary>Gets the 128 & 16  size thumbnails for image files (if they exist) or the generic icons. Adds them to the appropriate media 
        /// ImageLists and returns the index</summary>
        /// <param name="mItem">MediaItem for whose image to load.</param>
        /// <returns>Index of image to load.</returns>
        private int LoadItemImages(MediaItem mItem)
        {
            // An image file whose two thumbnails are not both on disk keeps BadImageIndex and so
            // shows no icon; a missing media file gets the shared not-found icon.
            int imageIndex = BadImageIndex;
            if (File.Exists(mItem.FullPath))
            {
                if (Utils.FormatIsImage(mItem.Format))
                {
                    string thumb128FullPath = Utils.GetThumb128FullPath(mItem.FullPath);
                    string thumb16FullPath = Utils.GetThumb16FullPath(mItem.FullPath);
                    if (File.Exists(thumb128FullPath) && File.Exists(thumb16FullPath))
                    {
                        // Both image lists receive one image each time, so an index in the large
                        // list is the same index in the small list, and one ImageIndex serves both
                        // views.
                        Image im128 = Image.FromFile(thumb128FullPath);
                        Image im16 = Image.FromFile(thumb16FullPath);
                        mediaItemsLargeIL.Images.Add(new Bitmap(im128));
                        mediaItemsSmallIL.Images.Add(new Bitmap(im16));
                        // Count - 1 is the position of the image just added.
                        imageIndex = mediaItemsLargeIL.Images.Count - 1;
                        // Disposing releases the lock Image.FromFile keeps on the thumbnail files; the
                        // lists hold copies, as Mono's ImageList reads its images only later.
                        im128.Dispose();
                        im16.Dispose();
                    }                    
                }
                else if (Utils.FormatIsAudio(mItem.Format))
                {
                    // Just fetch the audio image if we haven't already loaded it
                    if (audioImageIndex == BadImageIndex)
                    {
                        // The shared audio icon is added once per listing; every later audio item
                        // reuses audioImageIndex.
                        mediaItemsLargeIL.Images.Add(Utils.GetThumbnailImage(128, 128, commonLargeIL.Images[AudioImgCommonIdx]));
                        mediaItemsSmallIL.Images.Add(Utils.GetThumbnailImage(16, 16, commonSmallIL.Images[AudioImgCommonIdx]));
                        audioImageIndex = mediaItemsLargeIL.Images.Count - 1;
                    }
                    imageIndex = audioImageIndex;                   
                }
                else // Video                
                {
                    // Just fetch the video image if we haven't already loaded it
                    if (videoImageIndex == BadImageIndex)
                    {
                        // Any format that is neither image nor audio gets the shared video icon.
                        mediaItemsLargeIL.Images.Add(Utils.GetThumbnailImage(128, 128, commonLargeIL.Images[VideoImgCommonIdx]));
                        mediaItemsSmallIL.Images.Add(Utils.GetThumbnailImage(16, 16, commonSmallIL.Images[VideoImgCommonIdx]));
                        videoImageIndex = mediaItemsLargeIL.Images.Count - 1;
                    }
                    imageIndex = videoImageIndex;                    
                }
            }
            else
            {
                // Just fetch the "not found" image if we haven't already loaded it
                if (unavailableImageIndex == BadImageIndex)
                {
                    // The not-found icon is shared in the same way by every item whose file is
                    // missing.
                    mediaItemsLargeIL.Images.Add(Utils.GetThumbnailImage(128, 128, commonLargeIL.Images[UnavailableImgCommonIdx]));
                    mediaItemsSmallIL.Images.Add(Utils.GetThumbnailImage(16, 16, commonSmallIL.Images[UnavailableImgCommonIdx]));
                    unavailableImageIndex = mediaItemsLargeIL.Images.Count - 1;
                }
                imageIndex = unavailableImageIndex;
            }
            return imageIndex;
        }

        /// <summary>Are we showing normal media items? If false we are showing search result.</summary>
        private bool ShowingItems
        {
            // ToggleDisplay keeps mediaItemsLV and searchLV visible in turn, so this also says
            // which list and lookup an item action must use.
            get
            {
                return this.mediaItemsLV.Visible;
            }
        }

        private bool MultipleMediaItemsSelected
        {
            get
            {
                // True only with two or more rows selected in the visible list; the menus use it
                // to turn off rename.
                bool result = false;
                if (ShowingItems)
                    result = this.mediaItemsLV.SelectedItems.Count > 1;
                else
                    result = this.searchLV.SelectedItems.Count > 1;
                return result;
            }
        }

        private MediaItem SelectedMediaItem
        {
            get
            {
                // Reads SelectedItems[0], so at least one row must be selected (an empty selection
                // throws ArgumentOutOfRangeException); with several selected it returns the first
                // in the selected collection.
                MediaItem selectedItem;
                if (ShowingItems)
                {
                    selectedItem = SelectedNode.Category.GetItemById(mediaItemsLV.SelectedItems[0].Tag.ToString());
                }
                else
                {                    
                    selectedItem = this.itemsFoundInSearch.Single(
                        delegate(MediaItem sItem)
                        {
                            return sItem.Id == searchLV.SelectedItems[0].Tag.ToString();
                        }
                        );
                }
                return selectedItem;
            }
        }

        /// <summary>
        /// The file and format checks look only at the first selected item. With several items
        /// selected, only those are previewed, starting at index 0. With one selected, the whole
        /// visible list is previewed, starting at that row: third row of five gives CurrentItemIdx
        /// 2.
        /// </summary>
        private void PreviewMediaItem()
        {
            if (File.Exists(SelectedMediaItem.FullPath))
            {                
                if (Utils.FormatIsSupported(SelectedMediaItem.Format))
                {
                    try
                    {
                        ItemPreview viewPrev = new ItemPreview();
                        try
                        {
                            viewPrev.ParentCentre = this;
                            List<MediaItem> items;
                            int iDx = 0;
                            if (SelectedMediaItems.Count > 1)
                            {
                                items = SelectedMediaItems;
                                // iDx will always 0
                            }
                            else
                            {
                                items = GetItemsToPreview();
                                if (ShowingItems)
                                {
                                    // CurrentItemIdx to just the index of the selection
                                    iDx = mediaItemsLV.SelectedItems[0].Index;
                                }
                                else
                                {
                                    iDx = searchLV.SelectedItems[0].Index;
                                }
                            }
                            viewPrev.CurrentItemIdx = iDx;
                            viewPrev.ItemsToPreview = items;
                            // The preview is modal and is disposed in finally; any exception
                            // during it is answered with the same codec message.
                            viewPrev.ShowDialog();
                        }
                        finally
                        {
                            viewPrev.Dispose();
                        }
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Cannot preview item." + Environment.NewLine +
                            string.Format("Make sure you have DirectX properly installed, and the codec needed for the type of media. {0}" +
                            "Please go to www.microsoft.com to download the current DirectX application and follow the Microsoft installation instructions.",
                            Environment.NewLine),
                            MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else                
                {
                    MessageBox.Show("File format not supported for previewing", MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
               MessageBox.Show("File " + SelectedMediaItem.Name + " could not be found.", MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);                    
            }
        }

        /// <summary>
        /// Walks every row of the visible list in its Items order, so the preview sequence follows
        /// what the user sees, including any sort.
        /// </summary>
        private List<MediaItem> GetItemsToPreview()
        {
            List<MediaItem> itemsToPrev = new List<MediaItem>();
            MediaItem mItem;
            if (ShowingItems)
            {
                foreach (ListViewItem lvItem in mediaItemsLV.Items)
                {
                    // note - we are NOT using mediaItemsLV.SelectedItems[0].Tag.ToString(), in order to show the entire list
                    mItem = SelectedNode.Category.GetItemById(lvItem.Tag.ToString());
                    if (mItem != null)
                        itemsToPrev.Add(mItem);
                }
            }
            else
            {
                foreach (ListViewItem lvItem in searchLV.Items)
                {
                    // note - we are NOT using searchLV.SelectedItems[0].Tag.ToString(), in order to show the entire list
                    mItem = itemsFoundInSearch.Single(
                        delegate(MediaItem sItem)
                        {
                            return sItem.Id == lvItem.Tag.ToString();
                        }
                        );
                    if (mItem != null)
                        itemsToPrev.Add(mItem);
                }
            }
            return itemsToPrev;
        }

        /// <summary>
        /// Public so the preview can save edited keywords. An empty list is stored as an empty
        /// string. The manager saves first, and the in-memory list is replaced only after that
        /// succeeds, so a failed save leaves the MediaItem unchanged.
        /// </summary>
        public void UpdateMediaItemKeywords(MediaItem mItem, List<string> updatedKeywords) 
        {
            string updatedKeywordsList = string.Empty;
            if (updatedKeywords.Count > 0)
            {
                updatedKeywordsList = Utils.GetCommaDelimitedString(updatedKeywords);
            }
            mediaManager.UpdateMediaItemKeywords(mItem.Id, updatedKeywordsList);
            mItem.Keywords.Clear();
            mItem.Keywords.AddRange(updatedKeywords);            
        }

        private void DeleteMediaItems()
        {
            try
            {
                // One confirmation covers every selected row.
                if (MessageBox.Show("Are you sure you want to delete the selected item(s)?", MessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (ShowingItems)
                    {
                        MediaItem mItem;
                        foreach (ListViewItem lvItem in this.mediaItemsLV.SelectedItems)
                        {                            
                            mItem = SelectedNode.Category.GetItemById(lvItem.Tag.ToString());
                            if (mItem != null)
                            {
                                // Removes the file through the manager, then the item from its
                                // Category, then the row, so the three views stay in step.
                                mediaManager.DeleteMediaItem(mItem);
                                SelectedNode.Category.RemoveMediaItem(mItem);
                                mediaItemsLV.Items.Remove(lvItem);
                            }
                        }
                    }
                    else
                    {
                        // Search
                        // Can't remove from the itemsFoundInSearch - as that contains a copy of the items                        
                        MediaItem mItem;
                        foreach (ListViewItem lvItem in this.searchLV.SelectedItems)
                        {                                
                            // Need to get actual media item, not simply from the lv item
                            mItem = itemsFoundInSearch.Single(
                                delegate(MediaItem sItem)
                                {
                                    return sItem.Id == lvItem.Tag.ToString();
                                }
                                );
                            // Search rows do not carry their category, so after the manager
                            // deletes the item, RemoveItemFromTreeCategory walks the tree to find
                            // the Category that still lists it.
                            mediaManager.DeleteMediaItem(mItem);
                            RemoveItemFromTreeCategory(mItem);
                            searchLV.Items.Remove(lvItem);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show("Unable to delete item(s): " + exc.Message, MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The walk starts at the root, so the whole library is searched for the category holding
        /// the item.
        /// </summary>
        private void RemoveItemFromTreeCategory(MediaItem mItem)
        {
            // Recursively search for containing tree node/category
            Category folder = FindContainingTreeCategory(this.categoriesTV.Nodes[0], mItem);
            folder.RemoveMediaItem(mItem);            
        }

        /// <summary>
        /// Checks this node's category first, then recurses into each child in turn and stops at
        /// the first child branch whose returned category contains the item.
        /// </summary>
        private Category FindContainingTreeCategory(TreeNode rootNode, MediaItem mItem)
        {                        
            Category folder = ((CategoryTreeNode)rootNode).Category;             
            if (!folder.MediaItems.Contains(mItem))
            {
                foreach (TreeNode cNode in rootNode.Nodes)
                {
                    folder = FindContainingTreeCategory(cNode, mItem);
                    if (folder.MediaItems.Contains(mItem))
                        break;
                }
            }
            return folder;
        }

        /// <summary>
        /// Opens label editing on the first selected row of the visible list; the edit is committed
        /// by mediaItemsLV_AfterLabelEdit, which both lists use.
        /// </summary>
        private void AllowRenamingOfMediaItem()
        {
            (ShowingItems ? this.mediaItemsLV : this.searchLV).SelectedItems[0].BeginEdit();            
        }

        /// <summary>
        /// Empty names fail first, then invalid characters and length, then a clash with an
        /// existing key in mediaItemsLV, whose keys BuildListViewItem lowercases; "Song.MP3"
        /// clashes with an existing "song.mp3".
        /// </summary>
        private bool ValidateMediaItemName(string newName, out string errorMsg)
        {
            bool result = true;
            errorMsg = string.Empty;

            if (string.IsNullOrEmpty(newName))
            {
                result = false;
                errorMsg = "Please enter a valid name. The name of the media item cannot be empty.";
            }
            else 
            {
                result = DoWindowsNameValidation(newName, false, out errorMsg);
                
                if (result && mediaItemsLV.Items.ContainsKey(newName.ToLower()))
                {  
                    result = false;
                    errorMsg = "A sibling media item with the same name already exists, please enter another name.";
                }

            }
           
            return result;
        }

        /// <summary>
        /// Switches to the search layout first so the text box is visible when it takes focus.
        /// </summary>
        private void SetUpSearch()
        {
            ToggleDisplay(true);
            this.searchTB.Focus();
            LoadSearchFileTypesCombo();
        }        

        /// <summary>
        /// Filled only on first use: "All" first, then the supported types in sorted order, with
        /// "All" selected so a new search starts unfiltered.
        /// </summary>
        private void LoadSearchFileTypesCombo()
        {
            if (this.searchFileTypesCB.Items.Count == 0)
            {
                this.searchFileTypesCB.Items.Add(AllFileTypes);
                List<string> allTypes = Utils.GetSupportedFileTypes();
                allTypes.Sort();
                this.searchFileTypesCB.Items.AddRange(allTypes.ToArray());
                this.searchFileTypesCB.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The combo is a drop-down list, so its text is one of the loaded entries; it is trimmed
        /// before each comparison.
        /// </summary>
        private string SelectedSearchFormat
        {
            get
            {
                return this.searchFileTypesCB.Text.Trim();
            }
        }

        /// <summary>
        /// The search pair and the browse pair are shown in turn and the "No items found" label is
        /// hidden. The status text is refreshed only after the visibility change, because
        /// UpdateStatusStripText branches on ShowingItems.
        /// </summary>
        private void ToggleDisplay(bool searching)
        {            
            this.searchPnl.Visible = searching;
            this.searchLV.Visible = searching;
            
            this.categoriesTV.Visible = !searching;
            this.mediaItemsLV.Visible = !searching;
            this.noItemsFoundLbl.Visible = false;
            
            // Update status strip
            UpdateStatusStripText();

            // We don't want the little panel resizable, so we set the SplitterDistance
            if (searching)
            {                
                this.layoutSC.SplitterDistance = DefaultSearchPanelWidth;
            }
        }

        /// <summary>
        /// Each non-blank keyword is searched across the whole tree and the hits are joined, then
        /// duplicates are dropped. With no keywords, a chosen format lists every item of that
        /// format. With no keywords and "All", the result is empty.
        /// </summary>
        private void SearchMediaItems(List<string> searchKeywords)
        {                    
            itemsFoundInSearch.Clear();
            if (searchKeywords.Count > 0)
            {
                foreach (string keyword in searchKeywords)
                {
                    if (keyword.Trim() != string.Empty)
                    {
                        // Searching starts at the root node, so every category in the library is
                        // visited.
                        itemsFoundInSearch.AddRange(GetMediaItemsWithKeyword((CategoryTreeNode)(categoriesTV.Nodes[0]), keyword.Trim()));                    
                    }
                }
                // Now remove any duplicates and transform the results into a list
                itemsFoundInSearch = itemsFoundInSearch.Distinct().ToList();
            }
            else if (SelectedSearchFormat != AllFileTypes)            
            {
                itemsFoundInSearch.AddRange(GetMediaItemsOfSelectedSearchFormat((CategoryTreeNode)(categoriesTV.Nodes[0])));
            }
            DisplaySearchResults();
        }

        /// <summary>
        /// An item matches when MatchesKeyword accepts it or its name contains the keyword in any
        /// case, so "sun" finds "Sunset.jpg". A chosen format must also match, case-insensitively.
        /// The node's own items come before those of its children.
        /// </summary>
        private List<MediaItem> GetMediaItemsWithKeyword(CategoryTreeNode curNode, string keyword)
        {
            List<MediaItem> results = new List<MediaItem>();
            Category cat = curNode.Category;
            if (SelectedSearchFormat == AllFileTypes)
            {
                results.AddRange(cat.MediaItems.Where(mItem => mItem.MatchesKeyword(keyword) || mItem.Name.ToLower().IndexOf(keyword.ToLower()) >= 0));                
            }
            else
            {
                results.AddRange(cat.MediaItems.Where(mItem =>
                    (mItem.MatchesKeyword(keyword) || mItem.Name.ToLower().IndexOf(keyword.ToLower()) >= 0)                   
                    && mItem.Format.ToLower() == SelectedSearchFormat.ToLower()
                    ));
            }
            foreach (CategoryTreeNode cNode in curNode.Nodes)
            {
                results.AddRange(GetMediaItemsWithKeyword(cNode, keyword));
            }
            return results;
        }

        /// <summary>
        /// Collects every item whose format equals the chosen type, case-insensitively, visiting
        /// each category before its children.
        /// </summary>
        private List<MediaItem> GetMediaItemsOfSelectedSearchFormat(CategoryTreeNode curNode)
        {
            List<MediaItem> results = new List<MediaItem>();            
            Category cat = curNode.Category;          
            results.AddRange(cat.MediaItems.Where( mItem => 
                mItem.Format.ToLower() == SelectedSearchFormat.ToLower()
            ));
            foreach (CategoryTreeNode cNode in curNode.Nodes)
            {
                results.AddRange(GetMediaItemsOfSelectedSearchFormat(cNode));
            }
            return results;
        }

        /// <summary>
        /// Rebuilds searchLV the same way ShowItemsForCategory rebuilds the category list, with the
        /// same shared icon slots reset and the same progress reporting.
        /// </summary>
        private void DisplaySearchResults()
        {
            searchLV.BeginUpdate();
            try
            {
                Cursor cur = Cursor;
                Cursor = Cursors.WaitCursor;
                ShowProgressBar();
                try
                {
                    double itemsLoaded = 0;
                    double imagesTotal = itemsFoundInSearch.Count;
                    // Clear all entries
                    searchLV.Items.Clear();                    

                    // reset image indices used in conjunction with the search results and display
                    audioImageIndex = BadImageIndex;
                    videoImageIndex = BadImageIndex;
                    unavailableImageIndex = BadImageIndex;

                    foreach (MediaItem mItem in itemsFoundInSearch)
                    {
                        searchLV.Items.Add(BuildListViewItem(mItem));
                        itemsLoaded++;                        
                        FireProgressChanged(new MediaLibraryProgressEventArgs(Convert.ToInt32(((itemsLoaded / imagesTotal) * 100))));
                    }
                    // A width of -2 makes the ListView size the path column to fit its contents
                    // and header.
                    searchLV.Columns[CategoryPathColumnIdx].Width = -2;                    
                    // The "No items found" label shows only when the search returned nothing.
                    this.noItemsFoundLbl.Visible = (itemsFoundInSearch.Count < 1);
                }
                finally
                {
                    Cursor = cur;
                    HideProgressBar();
                }
            }
            finally
            {
                searchLV.EndUpdate();
            }
        }

        // Show item count in library
        private void UpdateStatusStripText()
        {
            // Category mode gives "1 Item" or "3 Items", and search mode adds " found", as in "0
            // Items found" or "1 Item found".
            string statusText;
            string statusTextItemPrefix = " Item";
            if (ShowingItems)
            {
                if (SelectedNode != null)
                {
                    if (SelectedNode.Category.MediaItems.Count != 1)
                        statusTextItemPrefix = statusTextItemPrefix + "s";
                    int numItems = SelectedNode.Category.MediaItems.Count;
                    statusText = numItems.ToString() + statusTextItemPrefix;
                }
                else
                {
                    // Before any node is selected, such as during the first load, the count is
                    // shown as zero.
                    statusText = "0 Items";
                }
            }
            else
            {
                if (itemsFoundInSearch.Count != 1)
                    statusTextItemPrefix = statusTextItemPrefix + "s";

                statusText = itemsFoundInSearch.Count.ToString() + statusTextItemPrefix + " found";
            }                        
            numberOfItemslbl.Text = statusText;
        }

        /// <summary>
        /// Selects every row of whichever list is visible; both key handlers call it for Ctrl+A.
        /// </summary>
        private void SelectAllMediaItems()
        {
            if (ShowingItems)
                SelectAllListViewItems(mediaItemsLV);
            else
                SelectAllListViewItems(searchLV);
        }

        private void SelectAllListViewItems(ListView aList)
        {
            foreach (ListViewItem lvItem in aList.Items)
            {
                lvItem.Selected = true;
            }
        }
        
        /// <summary>
        /// The flag is raised before the try, so the finally clears it and the dragged Ids even on
        /// the early return. The dragged items are imported into the target by path, then only the
        /// sources that arrived are deleted, and selecting the target lists its new contents.
        /// </summary>
        private void DropItemsIntoCategory(CategoryTreeNode targetNode)
        {
            dragDroppingItems = true;
            try
            {
                // A drop on the empty space below the nodes has no target and moves nothing.
                if (targetNode == null) return;
                SuccessfullyDroppedFiles.Clear();
                dragTargetCategory = targetNode.Category;
                

                List<string> tmpItems = new List<string>(); 
                List<MediaItem> dragItemRefs = new List<MediaItem>();
                MediaItem mItem;
                // These Ids were recorded by mediaItemsLV_ItemDrag from the source list's selected
                // rows.
                foreach (string itemId in DraggedItemIds)
                {
                    mItem = dragSourceCategory.GetItemById(itemId);
                    dragItemRefs.Add(mItem);
                    tmpItems.Add(mItem.FullPath);
                }
                // Because dragDroppingItems is set, ImportItems uses dragTargetCategory, copies
                // the source keywords and fills SuccessfullyDroppedFiles.
                ImportItems(tmpItems.ToArray());

                // Only remove the source items that were actually dropped
                foreach (MediaItem dragItemRef in dragItemRefs)
                {
                    // Sources are matched by full path, the same value ImportItems records, so a
                    // skipped or failed file keeps its source item.
                    if (SuccessfullyDroppedFiles.Exists(fileName => fileName == dragItemRef.FullPath))
                    {
                        mediaManager.DeleteMediaItem(dragItemRef);
                        dragSourceCategory.RemoveMediaItem(dragItemRef);
                    }
                }
                this.categoriesTV.SelectedNode = targetNode;
            }
            finally
            {
                dragDroppingItems = false;
                DraggedItemIds.Clear();
            }
        }     

        /// <summary>
        /// Stays non-empty from the start of an item drag until its drop finishes;
        /// DraggingMediaItems reads its count to tell an item drag from other drags.
        /// </summary>
        private List<string> draggedItemIdsField;
        private List<string> DraggedItemIds
        {
            get
            {
                if (draggedItemIdsField == null)
                    draggedItemIdsField = new List<string>();
                return draggedItemIdsField;
            }
        }
                
        /// <summary>
        /// The guard rejects drops into the node's own branch. Dragging Root\A onto Root\A\B is
        /// refused because the target path starts with "Root\A" plus the separator, while Root\AB
        /// is accepted, since the separator keeps a longer sibling name from counting as a
        /// descendant.
        /// </summary>
        private void DropCategory(CategoryTreeNode sourceNode, CategoryTreeNode targetNode)
        {            
            // Dropping a category onto itself, onto the empty space below the nodes, onto its own
            // parent (where it already is) or into one of its sub-categories does nothing.
            if (targetNode != null && sourceNode != targetNode && sourceNode.Parent != targetNode &&
                !targetNode.FullPath.StartsWith(sourceNode.FullPath + categoriesTV.PathSeparator))
            {
                bool keepCat = true;
                // Sibling keys are lowercase, so the moved category's name is lowercased before
                // the clash check.
                if (targetNode.Nodes.ContainsKey(sourceNode.Category.Name.ToLower()))
                {
                    keepCat = MessageBox.Show("A category with the same name already exists. If you drop it here you will overwrite any existing media items." + Environment.NewLine +
                                "Do you want to continue?", MessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
                }
                if (keepCat)
                {
                    // The flag is raised for the length of the move and cleared in finally
                    // together with the cursor and the progress bar.
                    dragDroppingItems = true;
                    Cursor cur = Cursor;
                    try
                    {
                        Cursor = Cursors.WaitCursor;
                        ShowProgressBar();
                        string sourceCurDir = sourceNode.Category.FullPath;
                        // The manager may return a node already present under the target, so it
                        // replaces that node. The source node is then detached from its old
                        // parent.
                        CategoryTreeNode newCategory = mediaManager.DropCategory(sourceNode, targetNode);
                        targetNode.Nodes.RemoveByKey(newCategory.Name);
                        targetNode.Nodes.Add(newCategory);
                        // The source node is detached only after the manager has moved the folder
                        // and the new node is in place.
                        sourceNode.Parent.Nodes.Remove(sourceNode);
                    }
                    finally
                    {
                        Cursor = cur;
                        HideProgressBar();
                        dragDroppingItems = false;                                              
                    }
                }
            }
        }

        private bool DraggingMediaItems
        {
            get
            {                
                // True while an item drag is in progress, so DragEnter accepts a drop that carries
                // no category node.
                return this.DraggedItemIds.Count > 0;    
            }
        }

        private bool ItemsSelected
        {
            get
            {
                // Checks the selection of the visible list only, so a leftover selection in the
                // hidden list does not count.
                return (ShowingItems && mediaItemsLV.SelectedItems.Count > 0 || !ShowingItems && searchLV.SelectedItems.Count > 0);
            }
        }

        /// <summary>
        /// The context menu opens only when rows are selected (mediaItemsLVCM_Opening cancels it
        /// otherwise), so only rename needs updating there. The main menu can open at any time, so
        /// each entry is turned on or off.
        /// </summary>
        private void ShowingMediaItemsMenu(bool isContext)
        {
            if (isContext)
            {
                this.itemRenameMI.Enabled = (!MultipleMediaItemsSelected);
            }
            else
            {
                if (this.ItemsSelected)
                {
                    this.itemPreviewTSMI.Enabled = true;
                    this.itemEditKeywordsTSMI.Enabled = true;
                    this.itemRenameTSMI.Enabled = (!MultipleMediaItemsSelected);
                    this.itemDeleteTSMI.Enabled = true;
                }
                else
                {
                    this.itemPreviewTSMI.Enabled = false;
                    this.itemEditKeywordsTSMI.Enabled = false;
                    this.itemRenameTSMI.Enabled = false;
                    this.itemDeleteTSMI.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Rename and delete are disabled for the root node; the check reads SelectedNode, so a
        /// node must be selected.
        /// </summary>
        private void ShowingCategoriesMenu(bool isContext)
        {
            if (isContext)
            {
                this.categoryRenameMI.Enabled = (!this.RootNodeSelected);
                this.categoryDeleteMI.Enabled = this.categoryRenameMI.Enabled;
            }
            else
            {
                this.categoryRenameTSMI.Enabled = (!this.RootNodeSelected);
                this.categoryDeleteTSMI.Enabled = this.categoryRenameTSMI.Enabled;
            }
        }

        /// <summary>
        /// Only Name, Size and Format sort; a Dimensions click does nothing. Clicking Name twice
        /// sorts ascending then descending, and each column has its own flag. Assigning
        /// ListViewItemSorter makes the ListView sort at once. The last argument is true only for
        /// the Size column.
        /// </summary>
        private void SortMediaItemsListView(int sortColumn)
        {
            // If it is one of the columns we are actually sorting
            if (sortColumn <= FormatColumnIdx)
            {
                mediaItemsLV.BeginUpdate();
                Cursor cur = Cursor;
                Cursor = Cursors.WaitCursor;
                try
                {
                    // Toggle the direction of the clicked column
                    int sortDirection = 1;
                    switch (sortColumn)
                    {
                        case NameColumnIdx:
                            itemsOrderedByNameAsc = !itemsOrderedByNameAsc;
                            sortDirection = itemsOrderedByNameAsc ? 1 : -1;
                            break;
                        case SizeColumnIdx:
                            itemsOrderedBySizeAsc = !itemsOrderedBySizeAsc;
                            sortDirection = itemsOrderedBySizeAsc ? 1 : -1;
                            break;
                        case FormatColumnIdx:
                            itemsOrderedByFormatAsc = !itemsOrderedByFormatAsc;
                            sortDirection = itemsOrderedByFormatAsc ? 1 : -1;
                            break;
                        default:
                            break;
                    }
                    // Set the ListViewItemSorter property to a new ListViewItemComparer object.
                    mediaItemsLV.ListViewItemSorter =
                        new MediaItemsListViewComparer(sortColumn, sortDirection, (sortColumn == 1));
                }
                finally
                {
                    mediaItemsLV.EndUpdate();
                    Cursor = cur;
                }
            }
        }

        private void SortSearchListView(int sortColumn)
        {
            // Adds the Path column to the sortable ones; Dimensions stays unsortable here as well.
            if (sortColumn <= FormatColumnIdx || sortColumn == CategoryPathColumnIdx)
            {
                searchLV.BeginUpdate();
                Cursor cur = Cursor;
                Cursor = Cursors.WaitCursor;
                try
                {
                    // Toggle the direction of the clicked column
                    int sortDirection = 1;
                    switch (sortColumn)
                    {
                        case NameColumnIdx:
                            searchOrderedByNameAsc = !searchOrderedByNameAsc;
                            sortDirection = searchOrderedByNameAsc ? 1 : -1;
                            break;
                        case SizeColumnIdx:
                            searchOrderedBySizeAsc = !searchOrderedBySizeAsc;
                            sortDirection = searchOrderedBySizeAsc ? 1 : -1;
                            break;
                        case FormatColumnIdx:
                            searchOrderedByFormatAsc = !searchOrderedByFormatAsc;
                            sortDirection = searchOrderedByFormatAsc ? 1 : -1;
                            break;
                        case CategoryPathColumnIdx:
                            searchOrderedByPathAsc = !searchOrderedByPathAsc;
                            sortDirection = searchOrderedByPathAsc ? 1 : -1;
                            break;
                        default:
                            break;
                    }
                    // Set the ListViewItemSorter property to a new ListViewItemComparer object.
                    searchLV.ListViewItemSorter =
                        new MediaItemsListViewComparer(sortColumn, sortDirection, (sortColumn == 1));
                }
                finally
                {
                    searchLV.EndUpdate();
                    Cursor = cur;
                }
            }
        }

        /// <summary>
        /// Compares the new name's extension, without its dot and lowercased, with the selected
        /// item's format. "beach.JPG" gives "jpg" and passes for a jpg item, while "beach" gives an
        /// empty extension and fails.
        /// </summary>
        private bool FileExtensionRemainsTheSame(string itemName)
        {
            bool result = true;

            // Need to create a "valid" path, otherwise GetExtension chokes.
            string ext = Path.GetExtension(@"c:\" + itemName);
            if (ext != null)
            {
                if (ext.Replace(".", string.Empty).ToLower() != SelectedMediaItem.Format.ToLower())
                    result = false;
            }
            return result;
        }

        /// <summary>
        /// Skips all library work while the control is hosted in the designer. Otherwise a missing
        /// install or a failed setup disables the control, and a working library is loaded.
        /// </summary>
        private void MediaCentre_Load(object sender, EventArgs e)
        {            
            if (this.Site == null || !this.Site.DesignMode)
            {                                
                if (LibraryInstalled)
                {
                    if (CheckLibraryIsInitialized())
                    {
                        LoadMediaLibrary();
                        // We don't want the item counter to be in the middle of the bottom bar
                        numberOfItemslbl.Spring = true;
                    }
                    else
                        HandleNoMediaLibrary();
                }
                else
                    HandleNoMediaLibrary();
            }
        }

        /// <summary>
        /// Each selection lists the category's items and warns if its folder is missing from disk.
        /// </summary>
        private void categoriesTV_AfterSelect(object sender, TreeViewEventArgs e)
        {                                    
            ShowCategory(((CategoryTreeNode)e.Node).Category);
        }

        /// <summary>
        /// The edit is cancelled whenever the selected node is the root.
        /// </summary>
        private void categoriesTV_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Don't allow renaming of the root node
            e.CancelEdit = this.RootNodeSelected;
        }
        
        /// <summary>
        /// The untrimmed label is validated, then the folder is renamed on disk, then the Category
        /// name, the node's lowercase key and the child paths are updated. An error before the disk
        /// rename completes leaves the Category unchanged, and CancelEdit puts the old label back.
        /// </summary>
        private void categoriesTV_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            try 
            {
                // Will be null if ESC key was pressed.
                if (e.Label != null)
                {
                    string errMsg;
                    // Make sure newName doesn't contain any invalid chars or is too long
                    if (ValidateCategoryName(e.Node, e.Label, out errMsg))
                    {
                        // Trim the label now that it's passed validation
                        string newName = e.Label.Trim();

                        // Change the folder on disk
                        CategoryTreeNode renamingNode = (CategoryTreeNode)e.Node;
                        mediaManager.RenameCategory(renamingNode.Category, newName);

                        // Change the category name
                        ((CategoryTreeNode)e.Node).Category.Name = newName;
                        // The node key must stay the lowercase name, because sibling checks and
                        // drops look nodes up by that key.
                        e.Node.Name = newName.ToLower();
                        UpdateSubCategoriesPath(e.Node);
                    }
                    else
                    {
                        e.CancelEdit = true;
                        MessageBox.Show(errMsg, MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    e.CancelEdit = true; 
                }
            }
            catch (Exception exc)
            {
                // Rename failed
                MessageBox.Show("Unable to rename category: " + exc.Message, MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.CancelEdit = true;
            }
        }

        /// <summary>
        /// Works top-down, so each child takes its parent's already-updated FullPath before passing
        /// its own to its children: renaming A to B gives a child the parent path ending in B, and
        /// its grandchild a path through B and the child.
        /// </summary>
        private void UpdateSubCategoriesPath(TreeNode node)
        {
            foreach (CategoryTreeNode child in node.Nodes)
            {
                child.Category.ParentPath = ((CategoryTreeNode)node).Category.FullPath;
                UpdateSubCategoriesPath(child);
            }
        }

        /// <summary>
        /// F2 renames any node except the root, Delete asks before deleting, and Ctrl+A selects
        /// every row of the visible list even though the tree has focus; Ctrl+Shift+A is ignored.
        /// </summary>
        private void categoriesTV_KeyDown(object sender, KeyEventArgs e)
        {            
            switch (e.KeyCode)
            {
                case Keys.F2:
                    if (SelectedNode != null)
                    {
                        if (!RootNodeSelected)
                        {
                            SelectedNode.BeginEdit();
                        }
                    }
                    break;
                case Keys.Delete:
                    DeleteCategory(); 
                    break;
                case Keys.A:
                    if (e.Control && !e.Shift)
                        SelectAllMediaItems();
                    break;
                default:
                    break;
            }                        
        }

        /// <summary>
        /// Selecting the right-clicked node makes the context menu act on it, and the selection
        /// also lists that node's items.
        /// </summary>
        private void categoriesTV_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {              
            // Select node under cursor if right click
            if (e.Button == MouseButtons.Right)
            {                            
                this.categoriesTV.SelectedNode = e.Node;
            }
        }

        private void categoryAddMI_Click(object sender, EventArgs e)
        {            
            AddCategory();
        }

        private void categoryImportFolderMI_Click(object sender, EventArgs e)
        {
            ImportCategory();
        }        

        private void categoryRenameMI_Click(object sender, EventArgs e)
        {
            this.SelectedNode.BeginEdit();
        }

        private void categoryDeleteMI_Click(object sender, EventArgs e)
        {
            DeleteCategory();
        }

        /// <summary>
        /// Imports go into the Category but not into the list, so the selected category is listed
        /// again afterwards.
        /// </summary>
        private void categoryImportItemsMI_Click(object sender, EventArgs e)
        {
            ImportItemsIntoCategory();

            // Repopulate the items list of the selected category.
            ShowItemsForCategory(this.SelectedNode.Category);
        }        

        /// <summary>
        /// Only the visible list changes view; the hidden list keeps its own until it is shown and
        /// switched.
        /// </summary>
        private void itemsLargeIconsTSB_Click(object sender, EventArgs e)
        {
            if (ShowingItems)
                this.mediaItemsLV.View = View.LargeIcon;
            else
                this.searchLV.View = View.LargeIcon;
        }

        private void itemsDetailsTSB_Click(object sender, EventArgs e)
        {            
            if (ShowingItems)
                this.mediaItemsLV.View = View.Details;
            else
                this.searchLV.View = View.Details;
        }

        /// <summary>
        /// The menu opens only when the visible list has a selection; otherwise it is cancelled.
        /// </summary>
        private void mediaItemsLVCM_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (ItemsSelected)
            {
                ShowingMediaItemsMenu(true);
            }
            else
                e.Cancel = true;            
        }

        private void mediaItemsMMI_DropDownOpening(object sender, EventArgs e)
        {
            ShowingMediaItemsMenu(false);
        }

        /// <summary>
        /// Both lists use this handler. The name is validated and its extension checked before the
        /// manager renames the file. Only then is the MediaItem renamed, through the selected
        /// category in browse mode or the category found in the tree in search mode.
        /// </summary>
        private void mediaItemsLV_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {            
            try
            {
                if (e.Label != null)
                {
                    string errMsg;
                    // Make sure newName doesn't contain any invalid chars or is too long
                    if (ValidateMediaItemName(e.Label, out errMsg))
                    {
                        // Trim the label now that it's passed validation
                        string newName = e.Label.Trim();

                        // The file extension must not change, otherwise the media library gets inconsistent
                        if (FileExtensionRemainsTheSame(newName))
                        {
                            // The item's Id does not change on rename, so the later lookups by
                            // SelectedMediaItem.Id still find the same item.
                            mediaManager.RenameMediaItem(SelectedMediaItem, newName);

                            if (ShowingItems)
                            {
                                SelectedNode.Category.RenameMediaItem(SelectedMediaItem.Id, newName);
                            }
                            else
                            {
                                // Recursively search for containing tree node/category
                                Category folder = FindContainingTreeCategory(this.categoriesTV.Nodes[0], SelectedMediaItem);
                                folder.RenameMediaItem(SelectedMediaItem.Id, newName);
                            }
                        }
                        else
                        {
                                MessageBox.Show("File extensions cannot be changed", MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                e.CancelEdit = true;
                        }                        
                    }
                    else
                    {
                        e.CancelEdit = true;
                        MessageBox.Show(errMsg, MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    e.CancelEdit = true;
                }
            }
            catch (Exception exc)
            {
                // Rename failed
                MessageBox.Show("Unable to rename item: " + exc.Message, MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Both lists use this handler: F2 renames and Enter previews when rows are selected,
        /// Delete asks to delete, and Ctrl+A selects every row.
        /// </summary>
        private void mediaItemsLV_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                    case Keys.F2:
                        if (ItemsSelected)
                            AllowRenamingOfMediaItem();
                        break;
                    case Keys.Return:
                        if (ItemsSelected)
                            PreviewMediaItem();
                        break;
                    case Keys.Delete:
                        DeleteMediaItems();
                        break;
                    case Keys.A:
                        if (e.Control && !e.Shift)
                            SelectAllMediaItems();
                        break;
                    default:
                        break;
            }
        }

        private void mediaItemsLV_DoubleClick(object sender, EventArgs e)
        {
            PreviewMediaItem();
        }

        private void itemPreviewMI_Click(object sender, EventArgs e)
        {
            PreviewMediaItem();
        }

        private void itemRenameMI_Click(object sender, EventArgs e)
        {
            AllowRenamingOfMediaItem();
        }

        private void itemDeleteMI_Click(object sender, EventArgs e)
        {
            DeleteMediaItems();
        }

        private void categoriesShowTSB_Click(object sender, EventArgs e)
        {
            ToggleDisplay(false);            
        }

        private void itemsSearchTSB_Click(object sender, EventArgs e)
        {
            SetUpSearch();
        }

        /// <summary>
        /// The trimmed text is split on single spaces, so "sun  beach" gives "sun", an empty string
        /// and "beach"; SearchMediaItems skips the empty one. Empty text searches by format alone.
        /// </summary>
        private void searchBtn_Click(object sender, EventArgs e)
        {
            List<string> searchKeywords = new List<string>();
            string searchText = this.searchTB.Text.Trim();
            if (!string.IsNullOrEmpty(searchText))
            {
                searchKeywords.AddRange(searchText.Split(' '));
            }
            SearchMediaItems(searchKeywords);
        }

        /// <summary>
        /// Enter in the text box runs the same search as the Go button.
        /// </summary>
        private void searchTB_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                searchBtn_Click(this.searchBtn, EventArgs.Empty);                           
            }
        }

        /// <summary>
        /// Records the selected Ids and the source category before the drag starts, because the
        /// drop handler reads these fields instead of the empty drag payload.
        /// </summary>
        private void mediaItemsLV_ItemDrag(object sender, ItemDragEventArgs e)
        {
            DraggedItemIds.Clear();
            foreach (ListViewItem lvItem in mediaItemsLV.SelectedItems)
            {
                DraggedItemIds.Add(lvItem.Tag.ToString());
            }
            dragSourceCategory = SelectedNode.Category;
            mediaItemsLV.DoDragDrop(@"", DragDropEffects.Move);
        }

        private void categoriesTV_DragDrop(object sender, DragEventArgs e)
        {
            // Drop coordinates arrive in screen space and are converted for GetNodeAt, which
            // returns null over empty space.
            Point targetPoint = categoriesTV.PointToClient(new Point(e.X, e.Y));
            CategoryTreeNode targetNode = (CategoryTreeNode)categoriesTV.GetNodeAt(targetPoint);

            // Did we drop a folder or a set of items?
            if (e.Data.GetDataPresent(@"MediaLibrary.Model.CategoryTreeNode", false))
            {
                // FOLDER DROP
                CategoryTreeNode draggedNode = (CategoryTreeNode)e.Data.GetData(@"MediaLibrary.Model.CategoryTreeNode");                
                DropCategory(draggedNode, targetNode);
            }
            else
            {
                // ITEMS DROP
                DropItemsIntoCategory(targetNode);
            }
        }

        /// <summary>
        /// A move is allowed for a dragged category node or while item Ids are recorded; any other
        /// drag keeps the effect it arrived with.
        /// </summary>
        private void categoriesTV_DragEnter(object sender, DragEventArgs e)
        {
            // Are we dragging a category?
            if (e.Data.GetDataPresent(@"MediaLibrary.Model.CategoryTreeNode", false) ||
                DraggingMediaItems)
            {
                // Allow the move
                e.Effect = DragDropEffects.Move;
            }
        }

        private void categoriesTVCM_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ShowingCategoriesMenu(true);
        }

        private void categoriesMMI_DropDownOpening(object sender, EventArgs e)
        {
            ShowingCategoriesMenu(false);
        }
        
        /// <summary>
        /// The root has no parent and cannot be dragged; for other nodes the node itself is the
        /// drag data that categoriesTV_DragDrop reads back.
        /// </summary>
        private void categoriesTV_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (((TreeNode)e.Item).Parent != null)
            {
                categoriesTV.DoDragDrop(e.Item, DragDropEffects.Move);
            }
        }

        private void mediaItemsLV_ColumnClick(object sender, ColumnClickEventArgs e)
        {            
            SortMediaItemsListView(e.Column);
        }

        private void searchLV_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            SortSearchListView(e.Column);
        }

        /// <summary>
        /// Lets the user switch to another library folder from the File menu.
        /// </summary>
        private void mediaLibraryLoadTSMI_Click(object sender, EventArgs e)
        {
            LoadNewMediaLibrary();
        }
    }
}
