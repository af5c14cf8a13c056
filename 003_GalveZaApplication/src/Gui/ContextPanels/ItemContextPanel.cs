/*
 * Edits one scenario item: its name, collectable flag, icon, the two feedback texts, its
 * prerequisites and its content page. Assigning SelectedItem unhooks the panel from the previous
 * item's change events, hooks it to the new item and refills every control. Edits then flow both
 * ways: control handlers write to the item on Enter or on leaving a box, and the item's events
 * write back into the controls. The content page list comes from HTML files under the scenario
 * directory. SetAppManager must be called before a non-empty item is selected, because filling the
 * controls reads appManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GalveZa.Application.Gui.Forms;
using GalveZa.Application.Utils;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Core;
using Path = System.IO.Path;
using ZenneNexPCommon.Application.Utils;
using GalveZa.Properties;

namespace GalveZa.Application.Gui.ContextPanels
{
    /// <summary>
    /// Implements IRequireAppMan through SetAppManager, which also hands the manager to the nested
    /// prerequisites panel.
    /// </summary>
    public class ItemContextPanel : UserControl, IRequireAppMan
    {
        private ApplicationManager appManager;
        private IContainer components;
        private OpenFileDialog openFileDialog;
        private ToolTip toolTip1;
        private ItemPrereqsPanel itemPrereqsPanel;
        private System.Windows.Forms.CheckBox collctChkBox;
        private System.Windows.Forms.Label itmNameLabel;
        private System.Windows.Forms.Label itmIconLabel;
        private System.Windows.Forms.PictureBox itmIconPicBox;
        private System.Windows.Forms.TextBox itmNameBox;
        private System.Windows.Forms.TextBox feedbackIfNot;
        private System.Windows.Forms.TextBox feedbackIf;
        private System.Windows.Forms.Label feedbackIfLbl;
        private System.Windows.Forms.Label feedbackIfNotLbl;
        private PropertiesCrossBtn resetIconBtn;
        private PropertiesAddBtn changeIconBtn;
        private System.Windows.Forms.Button contentPgRnBtn;
        private System.Windows.Forms.Label contentPgLbl;
        private System.Windows.Forms.ComboBox contentPgCmbBx;
        private ContextMenuStrip insertMediaCMS;
        private ToolStripMenuItem mediaInsertFromFileSystemMI;
        private ToolStripMenuItem mediaInsertFromMediaLibraryMI;

        public Item SelectedItem
        {
            get { return _item; }
            // Listeners come off before _item is replaced. Otherwise the old item's events would
            // stay hooked and keep writing into these controls after the selection moves on.
            set
            {
                removeListeners();

                _item = value;

                addListeners();
                fillControls();
            }
        }

        /// <summary>
        /// Starts as Item.Empty so the listener guards skip it until a real item is assigned.
        /// </summary>
        private Item _item = Item.Empty;

        public ItemContextPanel()
        {
            InitializeComponent();
            initComponents();
        }

        public void SetAppManager(ApplicationManager appManager)
        {
            this.appManager = appManager;
            itemPrereqsPanel.SetAppManager(appManager);
        }

        public void SetFocusNameBox()
        {
            itmNameBox.Focus();
        }

        private void addListeners()
        {
            // Empty and null items are never subscribed. This guard matches the one in
            // removeListeners, so every add is paired with a remove.
            if (Item.Empty == _item || null == _item) return;

            _item.CollectableChanged += _item_CollectableChanged;
            _item.NameChanged += _item_NameChanged;
            _item.IconChanged += _item_IconChanged;
            _item.PrereqsChanged += _item_PrereqsChanged;
            _item.FeedbackIfDoneChanged += _item_FeedbackIfDoneChanged;
            _item.FeedbackIfNotDoneChanged += _item_FeedbackIfNotDoneChanged;
        }

        private void fillContentPageCmbBx()
        {
            //Disable listener while filling combo box.
            contentPgCmbBx.SelectedIndexChanged -= contentPgCmbBx_SelectedIndexChanged;
			
			// Searches every subfolder for *.htm*, which matches both .htm and .html files.
			DirectoryInfo contentDir = new DirectoryInfo(Path.Combine(ApplicationManager.ScenarioDirectory, "HTML"));
            FileInfo originalContentPage = new FileInfo(_item.ContentPageAbsolutePath);

            List<FileInfo> contentPages = new List<FileInfo>(contentDir.GetFiles("*.htm*", SearchOption.AllDirectories));

            // The break right after Remove is required, because changing the list inside foreach
            // would make the next iteration throw.
            foreach (FileInfo f in contentPages)
            {
                if (f.Name == "debrief.html")
                {
                    contentPages.Remove(f);
                    break;
                }
            }

            // When repeats are not allowed, a page already used by another content provider is not
            // offered. For example, if another item uses intro.html, that page disappears from
            // this list. The item's own page stays because self is skipped.
            if (!appManager.AllowRepeatedContentPages)
            {
                foreach (IContentProvider cp in appManager.ScenarioTracker.GetAllContentProviders())
                {
                    //Ignore self
                    if (cp == SelectedItem) continue;

                    foreach (FileInfo f in contentPages)
                    {
                        if (cp.ContentPageName == f.Name)
                        {
                            contentPages.Remove(f);
                            break;
                        }
                    }
                }
            }

            // Binding is refused on a sorted combo, so the list is sorted here instead.
            contentPages.Sort(delegate(FileInfo a, FileInfo b) { return String.Compare(a.Name, b.Name); });
            contentPgCmbBx.Sorted = false;
            // Binding can select the first entry. The handler is detached at this point, so that
            // selection does not write to the item.
            contentPgCmbBx.DataSource = contentPages;
            contentPgCmbBx.DisplayMember = "Name";

            // Reselects the item's page by file name. If the page is not in the list, the
            // selection is left as binding set it.
            foreach (FileInfo f in contentPages)
            {
                if (f.Name == originalContentPage.Name)
                {
                    contentPgCmbBx.SelectedItem = f;
                    break;
                }
            }

            // Reattached only after the list and selection are final, so later changes come from
            // the user.
            contentPgCmbBx.SelectedIndexChanged += contentPgCmbBx_SelectedIndexChanged;
        }

        /// <summary>
        /// Null returns without touching anything. Item.Empty clears the text fields and disables
        /// the whole panel.
        /// </summary>
        private void fillControls()
        {
            if (null == _item) return;

            bool empty = (_item == Item.Empty);

            SuspendLayout();

            if (!empty)
            {
                // The item's view is created on first display, using appManager.
                if (_item.GetView() == null) _item.SetupView(appManager);

                itmIconPicBox.Image = ((_item.GetView() as ItemView).Image);
                collctChkBox.Checked = _item.Collectable;
                itmNameBox.Text = _item.Name;
                feedbackIf.Text = _item.FeedbackIfDone;
                feedbackIfNot.Text = _item.FeedbackIfNotDone;

                this.itemPrereqsPanel.UpdateScenDataObj(_item);

                itemPrereqsPanel.UpdatePrereqs(_item.Name);

                // Finds the list box inside the prerequisites panel by its control name, so this
                // depends on that name staying "prereqsListBox".
                ListBox prereqsListBox = itemPrereqsPanel.Controls["prereqsListBox"] as ListBox;

                for (int i = 0; i < prereqsListBox.Items.Count; i++)
                {
                    Prereq p = prereqsListBox.Items[i] as Prereq;

                    // Missing attributes default to 0. Each entry is then pushed back through
                    // UpdatePrerequisite so the panel reflects those defaults.
                    if (p.Attributes["dependavailability"] == null)
                        p.Attributes["dependavailability"] = (int)0;

                    //skip first Item
                    if (i != 0)
                    {
                        if (p.Attributes["dependonOperator"] == null)
                            p.Attributes["dependonOperator"] = (int)0;
                    }

                    itemPrereqsPanel.UpdatePrerequisite(p);
                }

                fillContentPageCmbBx();
            }
            else
            {
                itmNameBox.Text = "";
                itmIconPicBox.Image = null;
                feedbackIf.Text = "";
                feedbackIfNot.Text = "";
            }
            Enabled = !empty;

            // Passing false resumes layout without forcing an immediate layout pass.
            ResumeLayout(false);
        }

        private void initComponents()
        {
        }

        /// <summary>
        /// Public so the owner can detach this panel from the current item without selecting
        /// another one.
        /// </summary>
        public void removeListeners()
        {
            if (Item.Empty == _item || null == _item) return;

            _item.CollectableChanged -= _item_CollectableChanged;
            _item.NameChanged -= _item_NameChanged;
            _item.IconChanged -= _item_IconChanged;
            _item.PrereqsChanged -= _item_PrereqsChanged;
            _item.FeedbackIfDoneChanged -= _item_FeedbackIfDoneChanged;
            _item.FeedbackIfNotDoneChanged -= _item_FeedbackIfNotDoneChanged;
        }

        private void _item_FeedbackIfDoneChanged(object sender, EventArgs e)
        {
            this.feedbackIf.Text = _item.FeedbackIfDone;
        }

        private void _item_FeedbackIfNotDoneChanged(object sender, EventArgs e)
        {
            this.feedbackIfNot.Text = _item.FeedbackIfNotDone;
        }

        private void contentPgCmbBx_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Warn user if changing content page would will result in location loosing its report items.
            if (_item.Report != null && _item.Report.ReportItems.Length > 0)
            {
                MessageBoxUtils mbUtils = new MessageBoxUtils(ParentForm, appManager);
                DialogResult result = mbUtils.ShowYesNoQuestionBox("The current content page contains report items, selecting a differant content page will cause you to lose these report items, do you wish to continue?");

                if (result == DialogResult.No)
                {
                    //Find original item and select it in the combo box.
                    foreach (FileInfo f in contentPgCmbBx.Items)
                    {
                        if (f.Name == _item.ContentPageName)
                        {
                            //Disable listener while filling combo box.
                            contentPgCmbBx.SelectedIndexChanged -= contentPgCmbBx_SelectedIndexChanged;
                            contentPgCmbBx.SelectedItem = f;
                            contentPgCmbBx.SelectedIndexChanged += contentPgCmbBx_SelectedIndexChanged;
                            break;
                        }
                    }

                    return;
                }

                //User clicked yes, proceed with update.
                _item.Report.ReplaceAllReportItems(new ArrayList());
            }

            // Reached when there are no report items or the user chose Yes.
            _item.ContentPageName = ((FileInfo)contentPgCmbBx.SelectedItem).Name;
        }

        /// <summary>
        /// Renames in three steps: copy, repoint references, delete. A failed copy stops before any
        /// reference changes. A failed delete is only logged and returns before the combo box is
        /// refilled.
        /// </summary>
        private void contentPgRnBtn_Click(object sender, EventArgs e)
        {
            RenameFileDialog renameDlg = new RenameFileDialog();

            renameDlg.FileToRename = (FileInfo)contentPgCmbBx.SelectedItem;

            DialogResult result = renameDlg.ShowDialog(ParentForm);

            if (DialogResult.OK == result)
            {
                // This is the folder holding the page, so the renamed copy lands beside the
                // original.
                string oldPath = renameDlg.FileToRename.DirectoryName;
                string newPath = Path.Combine(oldPath, renameDlg.NewFilename);

                MessageBoxUtils mbUtils = new MessageBoxUtils(ParentForm, appManager);
                // Refuses to overwrite an existing file. For example, renaming intro.html to
                // intro2.html stops here if intro2.html already exists.
                if (File.Exists(newPath))
                {
                    mbUtils.ShowErrorBox("A file with that name already exists.");
                    return;
                }

                try
                {
                    renameDlg.FileToRename.CopyTo(newPath);
                }
                catch (SystemException ex)
                {
                    mbUtils.ShowErrorBox("A problem occurred whilst trying to rename the file.");
                    ErrorLogger.SharedLogError("Failed copying file, ", ex);
                    return;
                }

                //Collect all Locations, Items and Actions in the Scenario. Then update their content path from old path to new path.
                ArrayList cps = new ArrayList();
                cps.AddRange(appManager.ScenarioTracker.GetAllActions());
                cps.AddRange(appManager.ScenarioTracker.GetAllItems());
                cps.AddRange(appManager.ScenarioTracker.GetAllLocations());

                // Matches on file name only, so every action, item and location that names the old
                // file is switched to the new name.
                foreach (IContentProvider cp in cps)
                {
                    if (renameDlg.FileToRename.Name == cp.ContentPageName)
                        cp.ContentPageName = renameDlg.NewFilename;
                }

                //Delete original file (once content references stored in Scenario have been updated).
                try
                {
                    renameDlg.FileToRename.Delete();
                }
                catch (SystemException ex)
                {
                    ErrorLogger.SharedLogError("Failed deleteing file, ", ex);
                    return;
                }

                //Fill cmb box with new data.
                fillContentPageCmbBx();
            }
        }

        /// <summary>
        /// Setting Checked from fillControls or from the item's event also runs this handler, which
        /// writes the value back to the item.
        /// </summary>
        private void collctChkBox_CheckedChanged(object sender, EventArgs e)
        {
            _item.Collectable = collctChkBox.Checked;
        }


        /// <summary>
        /// Leaving the box commits the text, just as Enter does in the KeyPress handler.
        /// </summary>
        private void feedbackIf_Leave(object sender, EventArgs e)
        {
            _item.FeedbackIfDone = feedbackIf.Text;
        }

        private void feedbackIf_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter commits the text, and Handled stops the multiline box from inserting a
            // newline. Escape (char 27) discards the edit by reloading the item's stored text.
            if (e.KeyChar == (char)Keys.Return)
            {
                _item.FeedbackIfDone = feedbackIf.Text;
                e.Handled = true;
            }
            else if (e.KeyChar == (char)27)
            {
                feedbackIf.Text = _item.FeedbackIfDone;
                e.Handled = true;
            }
        }

        private void feedbackIfNot_Leave(object sender, EventArgs e)
        {
            _item.FeedbackIfNotDone = feedbackIfNot.Text;
        }

        private void feedbackIfNot_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same Enter-commits, Escape-reverts rule as feedbackIf_KeyPress.
            if (e.KeyChar == (char)Keys.Return)
            {
                _item.FeedbackIfNotDone = feedbackIfNot.Text;
                e.Handled = true;
            }
            else if (e.KeyChar == (char)27)
            {
                feedbackIfNot.Text = _item.FeedbackIfNotDone;
                e.Handled = true;
            }
        }

        #region Events
        private void _item_CollectableChanged(object sender, EventArgs e)
        {
            collctChkBox.Checked = _item.Collectable;
        }

        private void _item_NameChanged(object sender, EventArgs e)
        {
            itmNameBox.Text = _item.Name;
        }

        private void _item_IconChanged(object sender, EventArgs e)
        {
            this.itmIconPicBox.Image = _item.Icon;
        }

        private void _item_PrereqsChanged(object sender, System.EventArgs e)
        {
            // Passes the sender's ToString result as the name, whereas fillControls passes
            // _item.Name.
            itemPrereqsPanel.UpdatePrereqs(sender.ToString());
        }

        private void itmChngeIconBtn_Click(object sender, System.EventArgs e)
        {
            // Opens the source menu just below the change-icon button. Each menu entry leads to
            // ChangeIcon.
            insertMediaCMS.Show(changeIconBtn, 0, changeIconBtn.Height);
        }

        private void ChangeIconFromFileSystem()
        {
            //Get image from user.
            openFileDialog.Filter = CommonUtils.GetImageFilesFilter();
            openFileDialog.Multiselect = false;

            // Nothing changes unless the user confirms a file.
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                ChangeIcon(openFileDialog.FileName);
            }
        }

        private void ChangeIconFromMediaLibrary()
        {
            // The finally block disposes the dialog even if ChangeIcon throws. Only the first
            // selected file is used, since MultiSelect is off.
            MediaLibraryDialog md = new MediaLibraryDialog();
            try
            {
                md.MultiSelect = false;

                if (md.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ChangeIcon(md.SelectedFiles[0]);
                }
            }
            finally
            {
                md.Dispose();
            }
        }

        private void mediaInsertFromFileSystemMI_Click(object sender, EventArgs e)
        {
            ChangeIconFromFileSystem();
        }

        private void mediaInsertFromMediaLibraryMI_Click(object sender, EventArgs e)
        {
            ChangeIconFromMediaLibrary();
        }

        /// <summary>
        /// Stores a relative path under Media/Icons with a .gif extension, whatever the source
        /// type. For example, C:\pics\key.png is stored as Media\Icons\key.gif, together with the
        /// loaded image.
        /// </summary>
        private void ChangeIcon(string fileName)
        {
            FileInfo fi = new FileInfo(fileName);

            Image im = ApplicationManager.LoadExternalIconImage(fileName);
            string iconSubDir = Path.Combine("Media", "Icons");

            _item.SetIconImage(Path.Combine(iconSubDir, Path.ChangeExtension(Path.GetFileName(fileName), ".gif")), im);

            itmIconPicBox.Image = im;
        }

        private void itmNameBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Enter commits the name and Escape restores the item's current name. Handled
            // suppresses further processing of the key.
            if (e.KeyChar == (char)Keys.Return)
            {
                _item.Name = this.itmNameBox.Text;
                e.Handled = true;
            }
            else if (e.KeyChar == (char)27)
            {
                itmNameBox.Text = _item.Name;
                e.Handled = true;
            }
        }

        private void itmNameBox_Leave(object sender, System.EventArgs e)
        {
            // Leaving the box commits the name, so the name is applied even without pressing
            // Enter.
            _item.Name = this.itmNameBox.Text;
        }

        private void itmResetIconBtn_Click(object sender, System.EventArgs e)
        {
            // The default icon is read from the resources of the assembly that defines ItemView.
            const string DEFAULT_ICON_RESOURCE = "ZenneNexPCommon.Application.EmbeddedResources.Media.DefaultItem.gif";

            using (Stream imStream = typeof(ItemView).Assembly.GetManifestResourceStream(DEFAULT_ICON_RESOURCE))
            {
                // If the resource is missing, the reset does nothing.
                if (null == imStream) return;
                Image im;
                using (Bitmap src = new Bitmap(imStream))
                {
                    // The image is copied into a new Bitmap so it no longer depends on the stream,
                    // which is closed when the using block ends.
                    im = new Bitmap(src);
                }

                this.itmIconPicBox.Image = im;
                // The empty path goes to SetIconImage together with the default image.
                _item.SetIconImage("", im);
            }
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's container only when called from Dispose(); base disposal
            // always runs.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemContextPanel));
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.contentPgRnBtn = new System.Windows.Forms.Button();
            this.resetIconBtn = new PropertiesCrossBtn();
            this.collctChkBox = new System.Windows.Forms.CheckBox();
            this.itmNameLabel = new System.Windows.Forms.Label();
            this.itmIconLabel = new System.Windows.Forms.Label();
            this.itmIconPicBox = new System.Windows.Forms.PictureBox();
            this.itmNameBox = new System.Windows.Forms.TextBox();
            this.feedbackIfNot = new System.Windows.Forms.TextBox();
            this.feedbackIf = new System.Windows.Forms.TextBox();
            this.feedbackIfLbl = new System.Windows.Forms.Label();
            this.feedbackIfNotLbl = new System.Windows.Forms.Label();
            this.contentPgLbl = new System.Windows.Forms.Label();
            this.contentPgCmbBx = new System.Windows.Forms.ComboBox();
            this.changeIconBtn = new PropertiesAddBtn();
            this.itemPrereqsPanel = new ItemPrereqsPanel();
            this.insertMediaCMS = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mediaInsertFromFileSystemMI = new System.Windows.Forms.ToolStripMenuItem();
            this.mediaInsertFromMediaLibraryMI = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.resetIconBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itmIconPicBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.changeIconBtn)).BeginInit();
            this.insertMediaCMS.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPgRnBtn
            // 
            this.contentPgRnBtn.Location = new System.Drawing.Point(169, 436);
            this.contentPgRnBtn.Name = "contentPgRnBtn";
            this.contentPgRnBtn.Size = new System.Drawing.Size(20, 21);
            this.contentPgRnBtn.TabIndex = 46;
            this.contentPgRnBtn.Text = "R";
            this.toolTip1.SetToolTip(this.contentPgRnBtn, "Rename Content Page");
            this.contentPgRnBtn.UseVisualStyleBackColor = true;
            this.contentPgRnBtn.Click += new System.EventHandler(this.contentPgRnBtn_Click);
            // 
            // resetIconBtn
            // 
            this.resetIconBtn.BackColor = System.Drawing.Color.Transparent;
            this.resetIconBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.resetIconBtn.HitImage = ((System.Drawing.Image)(resources.GetObject("resetIconBtn.HitImage")));
            this.resetIconBtn.Image = ((global::System.Drawing.Image)(resources.GetObject("resetIconBtn.Image")));
            this.resetIconBtn.Location = new System.Drawing.Point(120, 96);
            this.resetIconBtn.Name = "resetIconBtn";
            this.resetIconBtn.NormalImage = ((System.Drawing.Image)(resources.GetObject("resetIconBtn.NormalImage")));
            this.resetIconBtn.OverImage = ((System.Drawing.Image)(resources.GetObject("resetIconBtn.OverImage")));
            this.resetIconBtn.Size = new System.Drawing.Size(32, 32);
            this.resetIconBtn.TabIndex = 40;
            this.resetIconBtn.TabStop = false;
            this.toolTip1.SetToolTip(this.resetIconBtn, "Reset icon");
            this.resetIconBtn.Click += new System.EventHandler(this.itmResetIconBtn_Click);
            // 
            // collctChkBox
            // 
            this.collctChkBox.BackColor = System.Drawing.Color.Transparent;
            this.collctChkBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.collctChkBox.Checked = true;
            this.collctChkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.collctChkBox.Location = new System.Drawing.Point(8, 40);
            this.collctChkBox.Name = "collctChkBox";
            this.collctChkBox.Size = new System.Drawing.Size(192, 16);
            this.collctChkBox.TabIndex = 2;
            this.collctChkBox.Text = "Can be collected:";
            this.collctChkBox.UseVisualStyleBackColor = false;
            this.collctChkBox.CheckedChanged += new System.EventHandler(this.collctChkBox_CheckedChanged);
            // 
            // itmNameLabel
            // 
            this.itmNameLabel.BackColor = System.Drawing.Color.Transparent;
            this.itmNameLabel.Location = new System.Drawing.Point(8, 8);
            this.itmNameLabel.Name = "itmNameLabel";
            this.itmNameLabel.Size = new System.Drawing.Size(56, 16);
            this.itmNameLabel.TabIndex = 14;
            this.itmNameLabel.Text = "Name:";
            // 
            // itmIconLabel
            // 
            this.itmIconLabel.BackColor = System.Drawing.Color.Transparent;
            this.itmIconLabel.Location = new System.Drawing.Point(8, 64);
            this.itmIconLabel.Name = "itmIconLabel";
            this.itmIconLabel.Size = new System.Drawing.Size(32, 16);
            this.itmIconLabel.TabIndex = 16;
            this.itmIconLabel.Text = "Icon:";
            // 
            // itmIconPicBox
            // 
            this.itmIconPicBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.itmIconPicBox.Location = new System.Drawing.Point(56, 64);
            this.itmIconPicBox.Name = "itmIconPicBox";
            this.itmIconPicBox.Size = new System.Drawing.Size(64, 64);
            this.itmIconPicBox.TabIndex = 17;
            this.itmIconPicBox.TabStop = false;
            // 
            // itmNameBox
            // 
            this.itmNameBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.itmNameBox.Location = new System.Drawing.Point(72, 8);
            this.itmNameBox.Name = "itmNameBox";
            this.itmNameBox.Size = new System.Drawing.Size(128, 20);
            this.itmNameBox.TabIndex = 1;
            this.itmNameBox.Leave += new System.EventHandler(this.itmNameBox_Leave);
            this.itmNameBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itmNameBox_KeyPress);
            // 
            // feedbackIfNot
            // 
            this.feedbackIfNot.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.feedbackIfNot.Location = new System.Drawing.Point(8, 352);
            this.feedbackIfNot.Multiline = true;
            this.feedbackIfNot.Name = "feedbackIfNot";
            this.feedbackIfNot.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.feedbackIfNot.Size = new System.Drawing.Size(192, 64);
            this.feedbackIfNot.TabIndex = 7;
            this.feedbackIfNot.Leave += new System.EventHandler(this.feedbackIfNot_Leave);
            this.feedbackIfNot.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.feedbackIfNot_KeyPress);
            // 
            // feedbackIf
            // 
            this.feedbackIf.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.feedbackIf.Location = new System.Drawing.Point(8, 264);
            this.feedbackIf.Multiline = true;
            this.feedbackIf.Name = "feedbackIf";
            this.feedbackIf.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.feedbackIf.Size = new System.Drawing.Size(192, 64);
            this.feedbackIf.TabIndex = 6;
            this.feedbackIf.Leave += new System.EventHandler(this.feedbackIf_Leave);
            this.feedbackIf.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.feedbackIf_KeyPress);
            // 
            // feedbackIfLbl
            // 
            this.feedbackIfLbl.BackColor = System.Drawing.Color.Transparent;
            this.feedbackIfLbl.Location = new System.Drawing.Point(8, 248);
            this.feedbackIfLbl.Name = "feedbackIfLbl";
            this.feedbackIfLbl.Size = new System.Drawing.Size(120, 16);
            this.feedbackIfLbl.TabIndex = 23;
            this.feedbackIfLbl.Text = "Feedback if examined";
            // 
            // feedbackIfNotLbl
            // 
            this.feedbackIfNotLbl.BackColor = System.Drawing.Color.Transparent;
            this.feedbackIfNotLbl.Location = new System.Drawing.Point(8, 336);
            this.feedbackIfNotLbl.Name = "feedbackIfNotLbl";
            this.feedbackIfNotLbl.Size = new System.Drawing.Size(136, 16);
            this.feedbackIfNotLbl.TabIndex = 22;
            this.feedbackIfNotLbl.Text = "Feedback if not examined";
            // 
            // contentPgLbl
            // 
            this.contentPgLbl.BackColor = System.Drawing.Color.Transparent;
            this.contentPgLbl.Location = new System.Drawing.Point(8, 420);
            this.contentPgLbl.Name = "contentPgLbl";
            this.contentPgLbl.Size = new System.Drawing.Size(136, 16);
            this.contentPgLbl.TabIndex = 45;
            this.contentPgLbl.Text = "Content Page";
            // 
            // contentPgCmbBx
            // 
            this.contentPgCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.contentPgCmbBx.FormattingEnabled = true;
            this.contentPgCmbBx.Location = new System.Drawing.Point(8, 436);
            this.contentPgCmbBx.Name = "contentPgCmbBx";
            this.contentPgCmbBx.Size = new System.Drawing.Size(157, 21);
            this.contentPgCmbBx.Sorted = true;
            this.contentPgCmbBx.TabIndex = 44;
            this.contentPgCmbBx.SelectedIndexChanged += new System.EventHandler(this.contentPgCmbBx_SelectedIndexChanged);
            // 
            // changeIconBtn
            // 
            this.changeIconBtn.BackColor = System.Drawing.Color.Transparent;
            this.changeIconBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.changeIconBtn.HitImage = ((System.Drawing.Image)(resources.GetObject("changeIconBtn.HitImage")));
            this.changeIconBtn.Image = ((global::System.Drawing.Image)(resources.GetObject("changeIconBtn.Image")));
            this.changeIconBtn.Location = new System.Drawing.Point(120, 64);
            this.changeIconBtn.Name = "changeIconBtn";
            this.changeIconBtn.NormalImage = ((System.Drawing.Image)(resources.GetObject("changeIconBtn.NormalImage")));
            this.changeIconBtn.OverImage = ((System.Drawing.Image)(resources.GetObject("changeIconBtn.OverImage")));
            this.changeIconBtn.Size = new System.Drawing.Size(32, 32);
            this.changeIconBtn.TabIndex = 41;
            this.changeIconBtn.TabStop = false;
            this.changeIconBtn.Click += new System.EventHandler(this.itmChngeIconBtn_Click);
            // 
            // itemPrereqsPanel
            // 
            this.itemPrereqsPanel.BackColor = System.Drawing.Color.OldLace;
            this.itemPrereqsPanel.Location = new System.Drawing.Point(8, 136);
            this.itemPrereqsPanel.Name = "itemPrereqsPanel";
            this.itemPrereqsPanel.Size = new System.Drawing.Size(192, 112);
            this.itemPrereqsPanel.TabIndex = 5;
            // 
            // insertMediaCMS
            // 
            this.insertMediaCMS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mediaInsertFromFileSystemMI,
            this.mediaInsertFromMediaLibraryMI});
            this.insertMediaCMS.Name = "insertMediaCMS";
            this.insertMediaCMS.Size = new System.Drawing.Size(156, 70);
            // 
            // mediaInsertFromFileSystemMI
            // 
            this.mediaInsertFromFileSystemMI.Image = global::GalveZa.Properties.Resources.search_system_16x16;
            this.mediaInsertFromFileSystemMI.Name = "mediaInsertFromFileSystemMI";
            this.mediaInsertFromFileSystemMI.Size = new System.Drawing.Size(155, 22);
            this.mediaInsertFromFileSystemMI.Text = "From File System";
            this.mediaInsertFromFileSystemMI.Click += new System.EventHandler(this.mediaInsertFromFileSystemMI_Click);
            // 
            // mediaInsertFromMediaLibraryMI
            // 
            this.mediaInsertFromMediaLibraryMI.Image = global::GalveZa.Properties.Resources.media_library_16x16;
            this.mediaInsertFromMediaLibraryMI.Name = "mediaInsertFromMediaLibraryMI";
            this.mediaInsertFromMediaLibraryMI.Size = new System.Drawing.Size(155, 22);
            this.mediaInsertFromMediaLibraryMI.Text = "Media Library";
            this.mediaInsertFromMediaLibraryMI.Click += new System.EventHandler(this.mediaInsertFromMediaLibraryMI_Click);
            // 
            // ItemContextPanel
            // 
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.contentPgRnBtn);
            this.Controls.Add(this.contentPgLbl);
            this.Controls.Add(this.contentPgCmbBx);
            this.Controls.Add(this.resetIconBtn);
            this.Controls.Add(this.changeIconBtn);
            this.Controls.Add(this.itemPrereqsPanel);
            this.Controls.Add(this.collctChkBox);
            this.Controls.Add(this.itmNameLabel);
            this.Controls.Add(this.itmIconLabel);
            this.Controls.Add(this.itmIconPicBox);
            this.Controls.Add(this.itmNameBox);
            this.Controls.Add(this.feedbackIfNot);
            this.Controls.Add(this.feedbackIf);
            this.Controls.Add(this.feedbackIfLbl);
            this.Controls.Add(this.feedbackIfNotLbl);
            this.Name = "ItemContextPanel";
            this.Size = new System.Drawing.Size(208, 462);
            ((System.ComponentModel.ISupportInitialize)(this.resetIconBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itmIconPicBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.changeIconBtn)).EndInit();
            this.insertMediaCMS.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
