/*
 * Edits the HTML content page of whichever scenario location, item or action the ScenarioTracker
 * reports as current, using an onlyconnect HtmlEditor in design mode inside a WinForms user
 * control. SetAppManager must be called before use; it subscribes to tracker and style events.
 * Those handlers save the open page with SaveContent and then assign CurrentContentUrl, which
 * reloads the editor through loadContentUrl. Loading turns report-item markup and embedded media
 * markup into editable tags and placeholders, and saving reverses those conversions, cleans the
 * HTML and writes it to disk. The mshtmlBusy flag, waited on while pumping messages, keeps a save
 * and a load from running at the same time. Toolbar buttons, shortcuts and the context menu all
 * route to shared helpers for clipboard, links, tables, media and report items.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using System.Text;
using mshtml;
using onlyconnect;

using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Gui;
using ZenneNexPCommon.Application.Utils;

using ZenneNexPCommon.Application.Core;

using Path = System.IO.Path;
using ZenneNexPCommon.Application.Core.Io;

using GalveZa.Application.Gui.Forms;
using GalveZa.Application.Utils;

using Microsoft.DirectX.AudioVideoPlayback;
using GalveZa.Application.Core;

using Action = ZenneNexPCommon.Application.Core.Action;

namespace GalveZa.Application.Gui
{
    public class ContentEditor4 : UserControl, IRequireAppMan
    {
        private const string CouldNotOpenEditorProcessMessage = "There was a problem opening the external editor specified in preferences, please check the external editor executable path.";
        private const string NullEditorProcessMessage = "Could not start the external editor, if there is already a running instance of the editor please close it and try again.";
        private const string ReportItemNotSupportedMessage = "Report items are not supported for content pages which have been linked to.";
        /// <summary>
        /// Declared static rather than const because it is built with Environment.NewLine;
        /// launchExternalEditor appends the quoted scenario directory before showing it.
        /// </summary>
        private static string WaitDialogMessage = "An external editor has been started, to continue, save your changes in the external editor and close it." +
            Environment.NewLine + Environment.NewLine + "If you have relatively referenced media in your edited changes, you can include them in the scenario by copying them to an appropriate sub-directory here:";

        private const string WaitDialogTitle = "Waiting for external editor: ";
        private const string ErrorOpeningEditor = "Could not open external editor.";
        /// <summary>
        /// Ready-state strings of the editor. waitForHtmlEditorReady accepts "complete" or
        /// "interactive", while SaveContent insists on "complete" before it reads the document.
        /// </summary>
        private const string HtmlEditorReadyString = "complete";
        private const string HtmlEditorLoadingString = "loading";
        private const string HtmlEditorInteractiveString = "interactive";
        private const string FlashEmbedScript = "<BR /><SCRIPT type='text/javascript'>AC_FL_RunContent( 'codebase','http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=7,0,0,0','width','320','height','240','id','FLVPlayer','src','../FLVPlayer_Progressive','flashvars','&MM_ComponentVersion=1&skinName=Clear_Skin_3&streamName={0}&autoPlay=false&autoRewind=false','quality','high','scale','noscale','name','FLVPlayer','salign','lt','pluginspage','http://www.macromedia.com/go/getflashplayer','movie','FLVPlayer_Progressive' );</SCRIPT>";
        private object saveLock = new object();
        /// <summary>
        /// Separator between a report item's base name and its numeric suffix, as in "Q1_2";
        /// GetUniqueReportItemName splits and rebuilds names around it.
        /// </summary>
        private const string ClipboardReportItemIDSeparator = "_";

        /// <summary>
        /// Assigned by SetAppManager. Saving, colouring, dirty tracking and most dialogs
        /// dereference it, so that call has to come before any of them.
        /// </summary>
        private ApplicationManager appManager;
        /// <summary>
        /// The scenario object whose page is being edited. It is cast to IContentProvider by
        /// PrimaryContentIsLoaded and to IReportContainer by every report-item operation.
        /// </summary>
        private ScenarioDataObject currentDataObj;
        private System.ComponentModel.IContainer components;

        #region UI button click handlers...

        /// <summary>
        /// Acts only when the selection is a control range, such as a selected image, whose common
        /// parent has an id starting "ReportItm_". The matching report item is copied into a new
        /// ReportItem through CopyAttributes and held in clipboardReportItem. A text selection
        /// gives no control range and is ignored, so the clipboard item stays as the caller left
        /// it.
        /// </summary>
        private void CopyReportItemToClipboard()
        {
            try
            {
                mshtml.IHTMLControlRange range = EditorDocument.GetSelection().createRange() as mshtml.IHTMLControlRange;
                if (range != null)
                {
                    mshtml.IHTMLElement element = range.commonParentElement();
                    if (element != null && iHtmlElementIsReportItemTagged(element))
                    {
                        // Turns the element id into the report item name, e.g. "ReportItm_Q3"
                        // gives "Q3".
                        string reportItemName = element.id.Replace("ReportItm_", String.Empty);
                        Report report = ((IReportContainer)currentDataObj).Report;
                        ReportItem reportItem = report.GetReportItemByName(reportItemName);
                        // When the report has no item of that name, clipboardReportItem keeps the
                        // null that CopyContent or CutContent set, so a later paste inserts only
                        // the clipboard text.
                        if (reportItem == null)
                            return;
                        clipboardReportItem = new ReportItem();
                        clipboardReportItem.CopyAttributes(reportItem);
                        // Marks the copy as not yet pasted, so the first paste adds this instance
                        // to the report without cloning it.
                        this.freshClipboardReportItem = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error trying to copy to clipboard", "Content Editor", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Clearing first means that copying ordinary text drops any earlier report item, so
        /// stripAndPaste will not re-insert a stale one; the editor's own Copy then handles the
        /// HTML.
        /// </summary>
        private void CopyContent()
        {
            this.clipboardReportItem = null;
            CopyReportItemToClipboard();
            htmlEditor.Copy();
        }

        /// <summary>
        /// Same order as CopyContent: the report item is captured before the editor's own Cut
        /// removes the selected element from the document.
        /// </summary>
        private void CutContent()
        {
            this.clipboardReportItem = null;
            CopyReportItemToClipboard();
            htmlEditor.Cut();
        }

        /// <summary>
        /// Adds the clipboard report item to the current report and inserts its
        /// BuilderRepresentation at the selection. After the first paste freshClipboardReportItem
        /// is false, so a later paste clones the item through RefreshClipboardReportItem and the
        /// report never receives the same object twice. Failures show an error box and leave the
        /// report as far as the steps got.
        /// </summary>
        private void PasteReportItemFromClipboard()
        {
            if(clipboardReportItem != null)
            {
                try
                {
                    if (this.CheckReportContainer())
                    {
                        if (!freshClipboardReportItem)
                        {
                            RefreshClipboardReportItem();
                        }
                        Report report = ((IReportContainer)currentDataObj).Report;
                        // Renames before adding so two items in the report never share a name; a
                        // first paste of "Q1" into a report that still holds "Q1" becomes "Q1_0".
                        clipboardReportItem.Name = GetUniqueReportItemName(report, clipboardReportItem.Name);
                        report.AddReportItem(clipboardReportItem);
                        //place tag into html editcontrol...
                        this.insertHtml(clipboardReportItem.BuilderRepresentation);
                        this.freshClipboardReportItem = false;
                    }
                    else
                    {
                        // Reached when the editor shows a page other than the data object's own
                        // page, or when that object does not implement IReportContainer.
                        MessageBox.Show(ReportItemNotSupportedMessage, "Content Editor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error trying to paste from clipboard", "Content Editor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
        }

        /// <summary>
        /// Returns true only when the loaded page is the data object's own content page and that
        /// object implements IReportContainer. As a side effect it creates a missing report, so
        /// callers can use Report right away.
        /// </summary>
        private bool CheckReportContainer()
        {
            bool descisionState = true;
            IReportContainer reportContainer = currentDataObj as IReportContainer;
            if (!this.PrimaryContentIsLoaded || null == reportContainer)
            {
                descisionState = false;
            }
            else
            {
                if (null == reportContainer.Report)
                {
                    reportContainer.InitialiseReport();
                }
            }
            return descisionState;
        }

        /// <summary>
        /// Builds a fresh ReportItem with the same attributes, going through a temporary copy, so
        /// the next paste hands the report a distinct object. It then marks that object as fresh.
        /// </summary>
        private void RefreshClipboardReportItem()
        {
            if (clipboardReportItem != null)
            {
                ReportItem temp = new ReportItem();
                temp.CopyAttributes(clipboardReportItem);
                clipboardReportItem = new ReportItem();
                clipboardReportItem.CopyAttributes(temp);
                temp = null; 
                freshClipboardReportItem = true; 
            }
        }

        /// <summary>
        /// Strips a trailing numeric suffix after the last "_" and counts upward from it until the
        /// report has no item with the candidate name. A name that does not clash is returned
        /// unchanged. For "Q1_2" when it exists, the base is "Q1" and the count starts at 2: "Q1_2"
        /// is tried again and found, then "Q1_3" is returned if free. "Intro" gives "Intro_0".
        /// "a_b" keeps its whole name as base because "b" is not numeric, and gives "a_b_0".
        /// </summary>
        private string GetUniqueReportItemName(Report reportParent, string reportName)
        {
            string capturedReportName = reportName;
            string innerText = capturedReportName;
            int numberSequence = 0;
            int underScorePos = reportName.LastIndexOf(ClipboardReportItemIDSeparator);
            if (-1 != underScorePos)
            {
                // TryParse sets numberSequence to 0 when it fails, so a non-numeric tail still
                // starts the count at zero.
                if (int.TryParse(innerText.Substring(underScorePos + 1), out numberSequence))
                {
                    innerText = capturedReportName.Substring(0, underScorePos);
                }
            }
            while (reportParent.GetReportItemByName(capturedReportName) != null)
            {
                // The post-increment uses the current number and then advances it, so each pass
                // tries the next suffix in turn.
                capturedReportName = innerText + ClipboardReportItemIDSeparator + numberSequence++;
            }
            return capturedReportName;
        }

        #endregion

        #region properties...

        /// <summary>
        /// Setter only. Leaving builder mode saves first, while builderMode is still true, because
        /// SaveContent returns early outside builder mode. Then the control's visibility follows
        /// the new mode, the page is reloaded (with tag conversion only in builder mode), and
        /// BuilderModeChangeComplete is raised. Setting the current value again does nothing.
        /// </summary>
        public bool BuilderMode
        {
            set
            {
                if (value == builderMode) return;
                if (!value)
                {
                    SaveContent();
                }
                this.Visible = builderMode = value;
                loadContentUrl();
                if (null != BuilderModeChangeComplete)
                    BuilderModeChangeComplete(this, EventArgs.Empty);
            }
        }

        public string CurrentContentUrl
        {
            get
            {
                return currentContentUrl;
            }

            // Every accepted value reloads the editor, even when it equals the current URL.
            set
            {
                // An empty string loads a blank page rather than a file.
                if (value.Length == 0)
                {
                    currentContentUrl = "about:blank";
                }
                else if (!File.Exists(value) && !value.Equals("about:blank", StringComparison.CurrentCultureIgnoreCase))
                {
                    try
                    {
                        HTMLUtils.MakeContentPage(value);
                        currentContentUrl = value;
                    }
                    catch (IOException ioe)
                    {
                        // On an IOException the URL is left unchanged and no reload happens; the
                        // caller receives an ApplicationException wrapping the cause.
                        throw new ApplicationException("Invalid Content URL or No file exists. Failed to create default content file.", ioe);
                    }
                }
                else
                {
                    currentContentUrl = value;
                }
                loadContentUrl();
            }
        }

        /// <summary>
        /// Uses plain string equality with the data object's page path. Once the editor shows
        /// another page, such as debrief.html or a page opened by Alt+click, this is false and
        /// report-item insertion, pasting and saving of report tags are skipped.
        /// </summary>
        private bool PrimaryContentIsLoaded
        {
            get
            {
                return ((IContentProvider)currentDataObj).ContentPageAbsolutePath == currentContentUrl;
            }
        }

        #endregion
        /// <summary>
        /// Starts true; SaveContent and loadContentUrl both check it.
        /// </summary>
        private bool builderMode = true;
        /// <summary>
        /// Guard shared by SaveContent and loadContentUrl. Each waits, pumping messages, while it
        /// is set, because that pumping lets other handlers start a save or load mid-way.
        /// </summary>
        private bool mshtmlBusy = false;
        #region private data..
        private string currentContentUrl = String.Empty;
        private Color SelectedToolBtnColour = Color.DarkOrange;
        private Color UnSelectedToolBtnColour = Color.CornflowerBlue;
        /// <summary>
        /// Location last passed to setLocationControls; it is the fallback data object when an item
        /// or action is deselected.
        /// </summary>
        private Location currentLocationData = ZenneNexPCommon.Application.Core.Location.Empty;
        private ReportItem clipboardReportItem = null;
        private bool freshClipboardReportItem = false; // This is to stop pasting the same report item twice. 

        #endregion
        /// <summary>
        /// Runs after InitializeComponent, so its settings override the designer's, such as
        /// OpenLinksInNewWindow, which the designer sets to true. Each Button on buttonPnl gets
        /// hover colouring. The toolbar stays disabled until setLocationControls receives a
        /// non-empty location.
        /// </summary>
        public ContentEditor4()
        {
            InitializeComponent();
            foreach (Control control in buttonPnl.Controls)
            {
                if (control is System.Windows.Forms.Button)
                {
                    (control as System.Windows.Forms.Button).MouseEnter += new EventHandler(buttonHighlight);
                    (control as System.Windows.Forms.Button).MouseLeave += new EventHandler(buttonUnHighlight);
                }
            }
            this.htmlEditor.OpenLinksInNewWindow = false;
            this.htmlEditor.DocumentEncoding = EncodingType.Utf8NoBom;
            // Turns off active content inside the editing surface.
            this.htmlEditor.IsActiveContentEnabled = false;
            this.htmlEditor.ContentChanged += new EventHandler(htmlEditor_ContentChanged);
            this.buttonPnl.Enabled = false;
        }

        /// <summary>
        /// Writes the editor's document back to currentContentUrl. It returns without saving
        /// outside builder mode, for an empty URL, for about:blank, or when the editor is not fully
        /// "complete"; each of these only writes a debug line. The document is prepared in place,
        /// its source is cleaned and placeholders are turned back into embed markup, the file is
        /// written as UTF-8, and the scenario is marked dirty. Report items are then turned back
        /// into tags so editing can continue.
        /// </summary>
        public void SaveContent()
        {
            if (!this.builderMode)
            {
                Debug.WriteLine("ContentEditor4>> Abandoning SaveContent, we are not in builder mode.");
                return;
            }

            if (currentContentUrl == null || currentContentUrl.Length == 0)
            {
                Debug.WriteLine("ContentEditor4>> Abandoning SaveContent, cannot save to a null or empty URL");
                return;
            }

            if (this.currentContentUrl == "about:blank")
            {
                Debug.WriteLine("ContentEditor4>> Abandoning SaveContent, cannot save 'about:blank'.");
                return;
            }

            // The only pre-check that tells the user: a page whose directory IOUtils cannot ensure
            // is logged and reported with the localised save-failure message.
            if(!IOUtils.EnsureDirectoryExists(this.currentContentUrl))
            {
                ErrorLogger.SharedLogError("Could not ensure content directory exists: " + this.currentContentUrl);
                new MessageBoxUtils(this, appManager).ShowErrorBox(appManager.GetLangString("FailedContentPageSave"));
                return;
            }

            // Stricter than waitForHtmlEditorReady, which also accepts "interactive"; a page that
            // is still loading is not saved half-built.
            if (this.htmlEditor.ReadyState != ContentEditor4.HtmlEditorReadyString || this.htmlEditor.Document == null)
            {
                Debug.WriteLine("ContentEditor4>> Abandoning SaveContent, html editor wasn't ready to save.");
                return;
            }

            Debug.WriteLine("ContentEditor4>> Beginning SaveContent.. ");
            Debug.Indent();


            while (mshtmlBusy) System.Windows.Forms.Application.DoEvents();
            mshtmlBusy = true;
            try
            {
                // Works on the live document before its source is read, so these changes reach the
                // saved file.
                HTMLEngine.EnsureReportFormExists(this.htmlEditor.Document);
                // Report tags become real HTML only on the data object's own page; any other page
                // is saved with its markup as it stands.
                if (PrimaryContentIsLoaded)
                    HTMLEngine.ConvertReportItemTagsToHtml(currentDataObj as IReportContainer, this.EditorDocument);

                String docSource = this.htmlEditor.GetDocumentSource();
                try
                {
                    // Cleans and repairs the HTML, removes absolute references, then turns each
                    // placeholder kind back into embed markup, reversing what loadContentUrl did
                    // on load. If one of these throws an ApplicationException, the error box is
                    // shown and docSource, as far as it got, is still written.
                    docSource = HTMLEngineCommon.CleanAndRepairHtml(docSource);
                    docSource = HTMLEngine.KillAbsoluteReferences(docSource);
                    docSource = HTMLEngine.ConvertFlashVideoPlaceHoldersToHtml(docSource);
                    docSource = HTMLEngine.ConvertFlashSoundPlaceHoldersToHtml(docSource);
                    docSource = HTMLEngine.ConvertSwfVideoPlaceHoldersToHtml(docSource);
                }
                catch (ApplicationException cee)
                {
                    new MessageBoxUtils(this, appManager).ShowErrorBox(appManager.GetLangString("FailedContentPageSave"));
                }
                // Overwrites the page file with the processed source.
                File.WriteAllText(currentContentUrl, docSource, Encoding.UTF8);
                // painful, but it is inevitable, each time the content editor saves, the document becomes dirty 
                // which makes the saving and loading process somewhat annoying..
                appManager.Dirty = true;
                // Restores the editable tags in the live document; the file on disk keeps the
                // converted HTML.
                HTMLEngine.ConvertReportItemHtmltoTags(currentDataObj as IReportContainer, this.EditorDocument);
            }
            catch (Exception ex)
            {
                // Any other failure is logged with the URL and reported; the busy flag is cleared
                // afterwards because the reset follows the catch.
                ErrorLogger.SharedLogError(String.Format("Exception during save content attempt: {0}", currentContentUrl), ex);
                new MessageBoxUtils(this, appManager).ShowErrorBox(appManager.GetLangString("FailedContentPageSave"));

            }
            mshtmlBusy = false;
            Debug.Unindent(); 
            Debug.WriteLine("ContentEditor4>> Done SaveContent.");
        }

        /// <summary>
        /// Wires the control to the application: colours from the style configuration, plus
        /// handlers for location, action, item and location-map changes and for style and
        /// stylesheet events. Each call adds another set of handlers.
        /// </summary>
        public void SetAppManager(ApplicationManager appMan)
        {
            this.appManager = appMan;
            setButtonColours();
            htmlEditContainerPnl.BackColor = appManager.StyleConfiguration.ContentPageBackgroundColour;
            this.appManager.ScenarioTracker.LocationChanged += new ScenarioTracker.ScenarioObjectChangeEventHandler(contenteditor_OnLocationChange);
            this.appManager.ScenarioTracker.ActionChanged += new ScenarioTracker.ScenarioObjectChangeEventHandler(contenteditor_OnActionChange);
            this.appManager.ScenarioTracker.ItemChanged += new ScenarioTracker.ScenarioObjectChangeEventHandler(contenteditor_OnItemChange);
            this.appManager.ScenarioTracker.LocationMapChanged += new ScenarioTracker.ScenarioObjectChangeEventHandler(ScenarioTracker_LocationMapChanged);
            this.appManager.StyleConfiguration.StylesheetRelinkNeeded += new EventHandler(StyleConfiguration_StylesheetRelinkNeeded);
            this.appManager.StyleConfiguration.StyleChanged += new EventHandler(StyleConfiguration_StyleChanged);
        }

        #region utility functions...

        /// <summary>
        /// Returns the href of the anchor that directly contains the text selection, or an empty
        /// string when the selection is a control range or its parent is not an anchor.
        /// linkToExternalResource uses it to prefill the link dialog.
        /// </summary>
        private string GetHyperlinkHRef()
        {
            string ret = String.Empty;

            mshtml.IHTMLTxtRange range = EditorDocument.GetSelection().createRange() as mshtml.IHTMLTxtRange;
            if (range != null)
            {
                mshtml.IHTMLAnchorElement anc = (range.parentElement() as mshtml.IHTMLAnchorElement);
                if (anc != null)
                {
                    ret = anc.href;
                }
            }
            return ret; 
        }

        /// <summary>
        /// Turns the text selection into a link to linkUrl and sets the enclosing element's target.
        /// A selected control is cleared first to get a text range, and a range with no text shows
        /// an error. Afterwards the whole document source goes through HTML/tempfile.html in the
        /// scenario directory and is loaded back so the editor shows the new markup.
        /// </summary>
        private void insertLink(string linkName, string linkUrl, string linkTarget)
        {
            //insert the link style at selection
            object range = EditorDocument.GetSelection().createRange();
            if (range is mshtml.IHTMLControlRange)
            {
                EditorDocument.GetSelection().Clear();
                range = EditorDocument.GetSelection().createRange();
            }
            
            mshtml.IHTMLTxtRange tr = range as mshtml.IHTMLTxtRange;
            if (null == tr)
            {
                Debug.WriteLine("Couldn't get selection range.");
                return;
            }

            if (null == tr.text)
            {
                MessageBox.Show(this, "No text was selected to link from.", "Error");
                return;
            }
            // The browser command wraps the range in an anchor, so the range's parent element is
            // the new anchor when the whole selection was wrapped.
            tr.execCommand("CreateLink", false, linkUrl);

            //set the link target
            mshtml.IHTMLElement parent = tr.parentElement();
            if (null != parent)
            {
                parent.setAttribute("target", linkTarget, 0);
            }

            //end an ugly way to refresh the html editor. :(
            string html = this.htmlEditor.GetDocumentSource();
            string tempFilePath = Path.Combine(Path.Combine(ApplicationManager.ScenarioDirectory, "HTML"), "tempfile.html");
            using (StreamWriter sw = new StreamWriter(tempFilePath))
            {
                sw.Write(html);
            }
            // This load does not go through loadContentUrl, so mshtmlBusy is not claimed and no
            // tag conversions run; the page source already holds the tags. The temp file is
            // deleted once the editor reports interactive or complete.
            this.htmlEditor.LoadUrl(tempFilePath);
            this.waitForHtmlEditorReady();
            File.Delete(tempFilePath);
        }

        /// <summary>
        /// False while a control such as an image is selected, since pasteHTML needs a text range;
        /// EmbedImage then uses the InsertImage command instead, and the media library allows only
        /// one file.
        /// </summary>
        private bool CanInsertHtml
        {
            get
            {
                return EditorDocument.GetSelection().SelectionType != "Control"; // Can't insert html where images/flash are selected.
            }
        }

        /// <summary>
        /// Pastes at the current text selection. When the selection yields no text range, for
        /// example a selected control, nothing is inserted and no error is shown.
        /// </summary>
        private void insertHtml(string html)
        {
            mshtml.IHTMLTxtRange tr = EditorDocument.GetSelection().createRange() as mshtml.IHTMLTxtRange;
            if (tr != null)
            {
                tr.pasteHTML(html);
            }
        }

        //User requested the demo links action...
        private void linkToExternalResource()
        {
            // Same normalisation as insertLink: a selected control is cleared so a text range can
            // be obtained.
            object range = EditorDocument.GetSelection().createRange();
            if (range is mshtml.IHTMLControlRange)
            {
                EditorDocument.GetSelection().Clear();
                range = EditorDocument.GetSelection().createRange();
            }
            
            mshtml.IHTMLTxtRange tr = range as mshtml.IHTMLTxtRange;
            if(tr == null || null == tr.text)
            {
                MessageBoxUtils messageBoxUtils = new MessageBoxUtils(this.ParentForm, appManager);
                messageBoxUtils.ShowInformationBox("You need to select some text to link from before using this function.");
                return;
            }

            // Prefills the dialog with the current link's href. On OK the link opens in a new
            // window through the "_blank" target.
            using (ExternalHyperLinkDialog createHyperlinkUrl = new ExternalHyperLinkDialog())
            {
                createHyperlinkUrl.SetUpHyperlink(this.GetHyperlinkHRef());
                if (DialogResult.OK == createHyperlinkUrl.ShowDialog(this.ParentForm))
                {
                    this.insertLink(createHyperlinkUrl.HyperlinkRef, createHyperlinkUrl.HyperlinkRef, "_blank");
                }
                Debug.WriteLine("ContentViewer2>> External Link Ref: " + createHyperlinkUrl.HyperlinkRef);
            }
        }

        /// <summary>
        /// Links to another page chosen from the dialog's file list using "./" plus its file name,
        /// so the result only resolves for pages in the same folder as the current one; the link
        /// opens in the same window.
        /// </summary>
        private void linkToNewPage()
        {
            if (this.currentContentUrl != null)
            {
                LinkToInternalPageDialog insertNewPageLinkDlg = new LinkToInternalPageDialog();
                insertNewPageLinkDlg.SetAppManager(this.appManager);
                insertNewPageLinkDlg.FillFileList();
                if (DialogResult.OK == insertNewPageLinkDlg.ShowDialog(this.ParentForm))
                {
                   this.insertLink("Link to next page.", "./" + insertNewPageLinkDlg.ChosenFile.Name, "_self");
                }
            }
        }

        /// <summary>
        /// Saves first so the external program opens the latest content, then starts it with the
        /// page path quoted as a single argument. WaitForProcessDialog is shown modally with the
        /// process to monitor, and afterwards the page is reloaded so edits made outside appear
        /// here. An empty editor path in the configuration only shows an error.
        /// </summary>
        private void launchExternalEditor()
        {
            /* Be sure to save the current content before we continue. */
            SaveContent();
            if (String.Empty == this.appManager.Configuration.ExternalHtmlEditorExePath)
            {
                MessageBox.Show(this, CouldNotOpenEditorProcessMessage, ErrorOpeningEditor);
            }
            else
            {
                using (Process extEditorProcess = new Process())
                {
                    ProcessStartInfo psiTxtEdit = new ProcessStartInfo();
                    psiTxtEdit.FileName = this.appManager.Configuration.ExternalHtmlEditorExePath;
                    psiTxtEdit.Arguments = "\"" + currentContentUrl + "\"";
                    extEditorProcess.StartInfo = psiTxtEdit;
                    try
                    {
                        extEditorProcess.Start();
                    }
                    catch (System.ComponentModel.Win32Exception)
                    {
                        MessageBox.Show(this, CouldNotOpenEditorProcessMessage, ErrorOpeningEditor);
                    }

                    string processName = String.Empty;

                    try
                    {
                        // Reading ProcessName can throw, for example if the process has already
                        // exited; the dialog title then has no process name.
                        processName = extEditorProcess.ProcessName;
                    }
                    catch (SystemException)
                    {
                        Debug.WriteLine("ContentEditor4>> Some external editor process information could not be accessed.");
                    }

                    new WaitForProcessDialog()
                    {
                        Title = ContentEditor4.WaitDialogTitle + processName
                            ,
                        Message = WaitDialogMessage + "\"" + ApplicationManager.ScenarioDirectory + "\""
                            ,
                        ProcessToMonitor = extEditorProcess
                    }.ShowDialog(this);
                }
                this.loadContentUrl(); 
            }
        }

        /// <summary>
        /// Loads currentContentUrl, or about:blank when it is empty, into the editor. The editor is
        /// hidden and the parent form disabled for the duration so no input reaches a half-loaded
        /// page. In builder mode, once the body exists, report-item HTML becomes tags and embedded
        /// media markup becomes placeholders, the reverse of the steps in SaveContent.
        /// </summary>
        private void loadContentUrl()
        {
            Debug.WriteLine("ContentEditor4>> Beginning loadContentURL..");
            Debug.Indent();

            while (mshtmlBusy) System.Windows.Forms.Application.DoEvents();
            this.htmlEditor.Visible = false;

            if (null != this.ParentForm)
                this.ParentForm.Enabled = false;

            mshtmlBusy = true;
            // Lets any earlier navigation reach interactive or complete before starting a new one.
            this.waitForHtmlEditorReady();
            if (this.currentContentUrl != String.Empty && null != this.currentContentUrl)
            {
                htmlEditor.LoadUrl(currentContentUrl);
            }
            else
            {
                this.htmlEditor.LoadUrl("about:blank");
            }
            this.waitForHtmlEditorReady();
            // Outside builder mode the page is shown as saved, with no conversions.
            if (this.builderMode && null != this.htmlEditor.Document && null != EditorDocument.GetBody())
            {
                this.waitForHtmlEditorReady();
                // Need to conduct any text replacement, particularly for the Report Item conversion, so we can display the html report items in the html. 
                HTMLEngine.ConvertReportItemHtmltoTags(currentDataObj as IReportContainer, EditorDocument);
                HTMLEngine.ConvertFlashVidScriptToPlaceHolder(EditorDocument);
                HTMLEngine.ConvertFlashSndObjectToPlaceHolder(EditorDocument);
                HTMLEngine.ConvertSwfVideoScriptToPlaceHolder(EditorDocument);
            }
            mshtmlBusy = false;

            if (null != this.ParentForm)
                this.ParentForm.Enabled = true;

            this.htmlEditor.Visible = true;

            Debug.Unindent();
            Debug.WriteLine("ContentEditor4>> Done loadContentURL.");
        }

        /// <summary>
        /// Builds the table markup from the dialog's values and pastes it at the selection. For 2
        /// rows and 3 columns it produces one table tag with width 250, followed by two tr elements
        /// each holding three empty td cells.
        /// </summary>
        private void insertTable()
        {
            using (CreateTableDialog insertNewTable = new CreateTableDialog())
            {
                if (DialogResult.OK == insertNewTable.ShowDialog())
                {
                    string constructedHtml = "<table border=" + insertNewTable.TableBorder + " cellpadding=" + insertNewTable.TableCellPadding +
                       " cellspacing=" + insertNewTable.TableCellSpacing + " width=250>";
                    for (int r = 0; r < insertNewTable.TableRows; r++)
                    {
                        constructedHtml += "<tr>";
                        for (int c = 0; c < insertNewTable.TableColumns; c++)
                        {
                            constructedHtml += "<td></td>";
                        }
                        constructedHtml += "</tr>";
                    }
                    constructedHtml += "</table>";
                    this.insertHtml(constructedHtml);
                }
           }
        }

        /// <summary>
        /// Puts the image into the scenario's Media folder under a name cleaned by
        /// StringUtils.CleanForTidyHtml, then inserts an img tag pointing at it. Extensions in
        /// SBLiImageTypes are copied over any existing file; anything else is re-saved as JPEG with
        /// a ".jpeg" extension, and a failure there shows a message and skips the insert. If the
        /// configuration asks for it, the copy may be resized toward the recommended maximum size.
        /// </summary>
        private void EmbedImage(string fileName)
        {
            bool fileExistsAndOk = true;
            string extension = Path.GetExtension(fileName).Replace(".", "").ToLower();
            string mediaFilePath = Path.Combine(ApplicationManager.ScenarioDirectory, "Media");

            if (!Directory.Exists(mediaFilePath))
            {
                // Creates Media on first use so the copy or conversion has a target.
                Directory.CreateDirectory(mediaFilePath);
            }

            string copyFileName = Path.Combine(
                mediaFilePath,
                    StringUtils.CleanForTidyHtml(Path.GetFileName(fileName))
                    );

            if (Constants.SBLiImageTypes.Contains(extension))
            {
                File.Copy(fileName, copyFileName, true);
            }
            else
            {
                copyFileName = Path.ChangeExtension(copyFileName, ".jpeg");
                try
                {
                    ImageUtils.SaveImageAsJpeg(fileName, copyFileName);
                }
                catch (Exception ex)
                {
                    fileExistsAndOk = false;
                    System.Windows.Forms.MessageBox.Show("Unable to import the image: " + ex.Message, "Import Image", MessageBoxButtons.OK, MessageBoxIcon.Error);

                }
            }
            //attempt a resize if we have too.. and can..
            Size minimumImageSize = new Size
                (
                    appManager.Configuration.RecommendedMaximumImageWidth
                    ,
                    appManager.Configuration.RecommendedMaximumImageHeight
                );
            bool keepAspectRatio = appManager.Configuration.KeepAspectRatioOnResize;
            if (appManager.Configuration.AskToResizeImageIfTooBig)
            {
                CommonUtils.ResizeImageIfNeeded(copyFileName, minimumImageSize, keepAspectRatio, false);
            }

            if(fileExistsAndOk)
            {
                // Pages are referenced from the Media folder via "..", so a file saved as
                // Media/photo.jpeg is inserted as "../Media/photo.jpeg".
                string debugRelativeUrl = Path.Combine(
                    "..",
                        Path.Combine(
                        "Media",
                            Path.GetFileName(copyFileName)
                            ));
                // Path.Combine joins with backslashes on Windows; they become forward slashes for
                // the URL, e.g. "..\Media\a.jpg" becomes "../Media/a.jpg".
                string relativePath = debugRelativeUrl.Replace('\\','/');
                if (this.CanInsertHtml)
                {
                    this.insertHtml("<img src=\"" + relativePath + "\"/>");
                }
                else
                {
                    // With a control selected, pasteHTML cannot be used, so the browser's
                    // InsertImage command places the image instead.
                    EditorDocument.ExecCommand("InsertImage", false, relativePath);
                }
            }
        }

        /// <summary>
        /// Lets the user build a new report item in ReportItemDialog and inserts its
        /// BuilderRepresentation inside a paragraph. It runs only on the data object's own page and
        /// only when that object is a report container, creating its report if needed; otherwise it
        /// shows the not-supported message.
        /// </summary>
        private void insertReportItem()
        {
            if (!PrimaryContentIsLoaded)
            {
                MessageBox.Show(ContentEditor4.ReportItemNotSupportedMessage);
            }
            else
            {
                IReportContainer reportContainer = currentDataObj as IReportContainer;
                if (null == reportContainer)
                {
                    MessageBox.Show(ContentEditor4.ReportItemNotSupportedMessage);
                }
                else
                {
                    if (null == reportContainer.Report)
                    {
                        reportContainer.InitialiseReport();
                    }
                    using (ReportItemDialog insertNewReportItem = new ReportItemDialog())
                    {
                        insertNewReportItem.ParentReport = reportContainer.Report;
                        if (DialogResult.OK == insertNewReportItem.ShowDialog(this.ParentForm))
                        {
                            this.insertHtml("<p>" + insertNewReportItem.ConstructedReportItem.BuilderRepresentation + "</p>");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Inserts a submit button whose onclick calls reportFormSubmitClick only if the page
        /// defines it. It is refused when the editor is not showing the data object's own page.
        /// </summary>
        private void insertReportSubmitBtn()
        {
            if(!PrimaryContentIsLoaded)
            {
                MessageBox.Show(ContentEditor4.ReportItemNotSupportedMessage);
                return;
            }
            insertHtml("<input onclick=\"if(self.reportFormSubmitClick) return reportFormSubmitClick();\" type=\"submit\" value=\"Submit\" name=\"reportSubmitBtn\" />");
        }

        /// <summary>
        /// Takes the hover and normal colours from the style configuration and paints every control
        /// on buttonPnl with the normal one; StyleConfiguration_StyleChanged calls this again.
        /// </summary>
        private void setButtonColours()
        {
            this.SelectedToolBtnColour = appManager.StyleConfiguration.ForegroundColour;
            this.UnSelectedToolBtnColour = appManager.StyleConfiguration.BackgroundColour;
            foreach (Control control in buttonPnl.Controls)
            {
                control.BackColor = this.UnSelectedToolBtnColour;
            }
        }


        /// <summary>
        /// Saves the previous page before switching the data object to the new location; assigning
        /// CurrentContentUrl then reloads the editor. The editor and toolbar are enabled only for a
        /// location other than Location.Empty.
        /// </summary>
        private void setLocationControls(Location loc)
        {
            SaveContent();
             this.currentLocationData = loc;
            this.currentDataObj = this.currentLocationData;
            this.CurrentContentUrl = loc.ContentPageAbsolutePath;

            htmlEditor.Enabled = buttonPnl.Enabled = !(loc == ZenneNexPCommon.Application.Core.Location.Empty);
        }

        /// <summary>
        /// Pastes any clipboard report item first, then replaces the selection with the clipboard's
        /// Unicode text only, so formatting copied from elsewhere is dropped.
        /// </summary>
        private void stripAndPaste()
        {
            PasteReportItemFromClipboard();
            IDataObject iData = Clipboard.GetDataObject();
            string RTF = "";
            if (iData.GetDataPresent("UnicodeText", true))
            {
                RTF = (string)iData.GetData("UnicodeText", true);
            }
            
            object range = EditorDocument.GetSelection().createRange();
            if (range is mshtml.IHTMLControlRange)
            {
                EditorDocument.GetSelection().Clear();
                range = EditorDocument.GetSelection().createRange();
            }
            
            mshtml.IHTMLTxtRange tr = range as mshtml.IHTMLTxtRange;
            if (null == tr)
            {
                Debug.WriteLine("Couldn't get selection range.");
                return;
            }
            // If the clipboard has no Unicode text, an empty string replaces the selection.
            tr.text = RTF;
        }

        /// <summary>
        /// Pumps the message loop until the editor's ready state is interactive or complete; it
        /// returns only when one of these is reached.
        /// </summary>
        private void waitForHtmlEditorReady()
        {
            while (htmlEditor.ReadyState != ContentEditor4.HtmlEditorReadyString &&
                 htmlEditor.ReadyState != ContentEditor4.HtmlEditorInteractiveString)
                System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// A report item element is one whose id begins with "ReportItm_"; the remainder of the id
        /// is the report item name.
        /// </summary>
        private bool iHtmlElementIsReportItemTagged(mshtml.IHTMLElement htmlElement)
        {
            return htmlElement.id != String.Empty && htmlElement.id.StartsWith("ReportItm_");
        }

        #endregion

        #region codedom generated controls

        private onlyconnect.HtmlEditor htmlEditor;
        private Button cutBtn;
        private Button copyBtn;
        private Button pasteBtn;
        private Button italicBtn;
        private Button boldBtn;
        private Button rightAlignBtn;
        private Button centerAlignBtn;
        private Button leftAlignBtn;
        private Button insertTableBtn;
        private Button insertMediaBtn;
        /// <summary>
        /// Shared by bgImgBtn_Click and InsertMediaFromFileSystem; the latter replaces the
        /// designer's image-only filter each time it runs.
        /// </summary>
        private OpenFileDialog openFileOFDlg;
        private Button bulletLstBtn;
        private Button numberdLstBtn;
        private Button unlinkBtn;
        private Button linkBtn;
        private Button newPageBtn;
        private Button insertRprtSbmtBttnBtn;
        private Button insertInptTxtFldBtn;
        private Panel buttonPnl;
        private ToolTip toolTip1;
        private Panel htmlEditContainerPnl;
        private Button underlineBtn;
        private Button removeFormattingBtn;
        private Button externalEditBtn;
        private Button editDebriefBtn;
        private ContextMenuStrip editorMainCMS;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem cutToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripMenuItem insertMediaTSMI;
        private ToolStripMenuItem insertTableToolStripMenuItem;
        private ToolStripMenuItem linkToExternalResourceToolStripMenuItem;
        private ToolStripMenuItem unlinkToolStripMenuItem;
        private ToolStripMenuItem linkToANewPageToolStripMenuItem;
        private ToolStripMenuItem insertReportItemToolStripMenuItem;
        private ToolStripMenuItem insertReportSubmitButtonToolStripMenuItem;
        private ToolStripMenuItem launchExternalEditorToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private Button bgImgBtn;
        /// <summary>
        /// Shown under insertMediaBtn when it is clicked and also used as its right-click menu; its
        /// items share handlers with the Insert Media submenu in editorMainCMS.
        /// </summary>
        private ContextMenuStrip insertMediaCMS;
        private ToolStripMenuItem mediaInsertFromFileSystemMI;
        private ToolStripMenuItem mediaInsertFromMediaLibraryMI;
        private ToolStripMenuItem mediaInsertFromFileSystemTSMI;
        private ToolStripMenuItem mediaInsertFromMediaLibraryTSMI;
        private Button changeFontBtn;

        /// <summary>
        /// Designer-built layout. htmlEditor is in design mode and disabled, with the browser's own
        /// context menu off and editorMainCMS attached in its place; all toolbar buttons sit on
        /// buttonPnl, and bgImgBtn starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContentEditor4));
            this.htmlEditor = new onlyconnect.HtmlEditor();
            this.editorMainCMS = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.insertMediaTSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.mediaInsertFromFileSystemTSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.mediaInsertFromMediaLibraryTSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.insertTableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.linkToExternalResourceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.linkToANewPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.unlinkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.insertReportItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertReportSubmitButtonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.launchExternalEditorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertInptTxtFldBtn = new System.Windows.Forms.Button();
            this.insertRprtSbmtBttnBtn = new System.Windows.Forms.Button();
            this.newPageBtn = new System.Windows.Forms.Button();
            this.unlinkBtn = new System.Windows.Forms.Button();
            this.linkBtn = new System.Windows.Forms.Button();
            this.bulletLstBtn = new System.Windows.Forms.Button();
            this.numberdLstBtn = new System.Windows.Forms.Button();
            this.insertTableBtn = new System.Windows.Forms.Button();
            this.insertMediaBtn = new System.Windows.Forms.Button();
            this.insertMediaCMS = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mediaInsertFromFileSystemMI = new System.Windows.Forms.ToolStripMenuItem();
            this.mediaInsertFromMediaLibraryMI = new System.Windows.Forms.ToolStripMenuItem();
            this.rightAlignBtn = new System.Windows.Forms.Button();
            this.centerAlignBtn = new System.Windows.Forms.Button();
            this.leftAlignBtn = new System.Windows.Forms.Button();
            this.italicBtn = new System.Windows.Forms.Button();
            this.boldBtn = new System.Windows.Forms.Button();
            this.pasteBtn = new System.Windows.Forms.Button();
            this.cutBtn = new System.Windows.Forms.Button();
            this.copyBtn = new System.Windows.Forms.Button();
            this.openFileOFDlg = new System.Windows.Forms.OpenFileDialog();
            this.buttonPnl = new System.Windows.Forms.Panel();
            this.editDebriefBtn = new System.Windows.Forms.Button();
            this.externalEditBtn = new System.Windows.Forms.Button();
            this.changeFontBtn = new System.Windows.Forms.Button();
            this.removeFormattingBtn = new System.Windows.Forms.Button();
            this.underlineBtn = new System.Windows.Forms.Button();
            this.bgImgBtn = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.htmlEditContainerPnl = new System.Windows.Forms.Panel();
            this.editorMainCMS.SuspendLayout();
            this.insertMediaCMS.SuspendLayout();
            this.buttonPnl.SuspendLayout();
            this.SuspendLayout();
            // 
            // htmlEditor
            // 
            this.htmlEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.htmlEditor.ContextMenuStrip = this.editorMainCMS;
            this.htmlEditor.DefaultComposeSettings.BackColor = System.Drawing.Color.White;
            this.htmlEditor.DefaultComposeSettings.DefaultFont = new System.Drawing.Font("Arial", 10F);
            this.htmlEditor.DefaultComposeSettings.Enabled = false;
            this.htmlEditor.DefaultComposeSettings.ForeColor = System.Drawing.Color.Black;
            this.htmlEditor.DefaultPreamble = onlyconnect.EncodingType.Utf8NoBom;
            this.htmlEditor.DocumentEncoding = onlyconnect.EncodingType.Utf8NoBom;
            this.htmlEditor.Enabled = false;
            this.htmlEditor.IsContextMenuEnabled = false;
            this.htmlEditor.IsDesignMode = true;
            this.htmlEditor.Location = new System.Drawing.Point(2, 29);
            this.htmlEditor.Name = "htmlEditor";
            this.htmlEditor.OpenLinksInNewWindow = true;
            this.htmlEditor.SelectionAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.htmlEditor.SelectionBackColor = System.Drawing.Color.Empty;
            this.htmlEditor.SelectionBullets = false;
            this.htmlEditor.SelectionFont = null;
            this.htmlEditor.SelectionForeColor = System.Drawing.Color.Empty;
            this.htmlEditor.SelectionNumbering = false;
            this.htmlEditor.Size = new System.Drawing.Size(611, 351);
            this.htmlEditor.TabIndex = 1;
            this.htmlEditor.TabStop = false;
            this.htmlEditor.Text = "htmlEditor";
            this.htmlEditor.HtmlEvent += new onlyconnect.HtmlEventHandler(this.htmlEditor_HtmlEvent);
            this.htmlEditor.BeforeShortcut += new onlyconnect.BeforeShortcutEventHandler(this.htmlEditor_BeforeShortcut);
            this.htmlEditor.BeforeNavigate += new onlyconnect.BeforeNavigateEventHandler(this.htmlEditor_BeforeNavigate);
            // 
            // editorMainCMS
            // 
            this.editorMainCMS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.toolStripSeparator1,
            this.insertMediaTSMI,
            this.insertTableToolStripMenuItem,
            this.toolStripSeparator2,
            this.linkToExternalResourceToolStripMenuItem,
            this.linkToANewPageToolStripMenuItem,
            this.unlinkToolStripMenuItem,
            this.toolStripSeparator3,
            this.insertReportItemToolStripMenuItem,
            this.insertReportSubmitButtonToolStripMenuItem,
            this.toolStripSeparator4,
            this.launchExternalEditorToolStripMenuItem});
            this.editorMainCMS.Name = "contextMenuStrip1";
            this.editorMainCMS.Size = new System.Drawing.Size(206, 292);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Image = global::GalveZa.Properties.Resources.cut3;
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.cutToolStripMenuItem.Text = "Cut";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Image = global::GalveZa.Properties.Resources.copy2;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Image = global::GalveZa.Properties.Resources.paste2;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(202, 6);
            // 
            // insertMediaTSMI
            // 
            this.insertMediaTSMI.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mediaInsertFromFileSystemTSMI,
            this.mediaInsertFromMediaLibraryTSMI});
            this.insertMediaTSMI.Image = global::GalveZa.Properties.Resources.InsertMedia;
            this.insertMediaTSMI.Name = "insertMediaTSMI";
            this.insertMediaTSMI.Size = new System.Drawing.Size(205, 22);
            this.insertMediaTSMI.Text = "Insert Media";
            // 
            // mediaInsertFromFileSystemTSMI
            // 
            this.mediaInsertFromFileSystemTSMI.Image = global::GalveZa.Properties.Resources.search_system_16x16;
            this.mediaInsertFromFileSystemTSMI.Name = "mediaInsertFromFileSystemTSMI";
            this.mediaInsertFromFileSystemTSMI.Size = new System.Drawing.Size(155, 22);
            this.mediaInsertFromFileSystemTSMI.Text = "From File System";
            this.mediaInsertFromFileSystemTSMI.Click += new System.EventHandler(this.mediaInsertFromFileSystemMI_Click);
            // 
            // mediaInsertFromMediaLibraryTSMI
            // 
            this.mediaInsertFromMediaLibraryTSMI.Image = global::GalveZa.Properties.Resources.media_library_16x16;
            this.mediaInsertFromMediaLibraryTSMI.Name = "mediaInsertFromMediaLibraryTSMI";
            this.mediaInsertFromMediaLibraryTSMI.Size = new System.Drawing.Size(155, 22);
            this.mediaInsertFromMediaLibraryTSMI.Text = "Media Library";
            this.mediaInsertFromMediaLibraryTSMI.Click += new System.EventHandler(this.mediaInsertFromMediaLibraryMI_Click);
            // 
            // insertTableToolStripMenuItem
            // 
            this.insertTableToolStripMenuItem.Image = global::GalveZa.Properties.Resources.Inserttable;
            this.insertTableToolStripMenuItem.Name = "insertTableToolStripMenuItem";
            this.insertTableToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.insertTableToolStripMenuItem.Text = "Insert table";
            this.insertTableToolStripMenuItem.Click += new System.EventHandler(this.insertTableToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(202, 6);
            // 
            // linkToExternalResourceToolStripMenuItem
            // 
            this.linkToExternalResourceToolStripMenuItem.Image = global::GalveZa.Properties.Resources.linkext;
            this.linkToExternalResourceToolStripMenuItem.Name = "linkToExternalResourceToolStripMenuItem";
            this.linkToExternalResourceToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.linkToExternalResourceToolStripMenuItem.Text = "Link to external resource";
            this.linkToExternalResourceToolStripMenuItem.Click += new System.EventHandler(this.linkToExternalResourceToolStripMenuItem_Click);
            // 
            // linkToANewPageToolStripMenuItem
            // 
            this.linkToANewPageToolStripMenuItem.Image = global::GalveZa.Properties.Resources.linknewpage;
            this.linkToANewPageToolStripMenuItem.Name = "linkToANewPageToolStripMenuItem";
            this.linkToANewPageToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.linkToANewPageToolStripMenuItem.Text = "Link to page";
            this.linkToANewPageToolStripMenuItem.Click += new System.EventHandler(this.linkToANewPageToolStripMenuItem_Click);
            // 
            // unlinkToolStripMenuItem
            // 
            this.unlinkToolStripMenuItem.Image = global::GalveZa.Properties.Resources.unlinkext;
            this.unlinkToolStripMenuItem.Name = "unlinkToolStripMenuItem";
            this.unlinkToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.unlinkToolStripMenuItem.Text = "Unlink";
            this.unlinkToolStripMenuItem.Click += new System.EventHandler(this.unlinkToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(202, 6);
            // 
            // insertReportItemToolStripMenuItem
            // 
            this.insertReportItemToolStripMenuItem.Image = global::GalveZa.Properties.Resources.insertreport;
            this.insertReportItemToolStripMenuItem.Name = "insertReportItemToolStripMenuItem";
            this.insertReportItemToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.insertReportItemToolStripMenuItem.Text = "Insert report item";
            this.insertReportItemToolStripMenuItem.Click += new System.EventHandler(this.insertReportItemToolStripMenuItem_Click);
            // 
            // insertReportSubmitButtonToolStripMenuItem
            // 
            this.insertReportSubmitButtonToolStripMenuItem.Image = global::GalveZa.Properties.Resources.submitreport;
            this.insertReportSubmitButtonToolStripMenuItem.Name = "insertReportSubmitButtonToolStripMenuItem";
            this.insertReportSubmitButtonToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.insertReportSubmitButtonToolStripMenuItem.Text = "Insert report submit button";
            this.insertReportSubmitButtonToolStripMenuItem.Click += new System.EventHandler(this.insertReportSubmitButtonToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(202, 6);
            // 
            // launchExternalEditorToolStripMenuItem
            // 
            this.launchExternalEditorToolStripMenuItem.Image = global::GalveZa.Properties.Resources.exteditor;
            this.launchExternalEditorToolStripMenuItem.Name = "launchExternalEditorToolStripMenuItem";
            this.launchExternalEditorToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.launchExternalEditorToolStripMenuItem.Text = "Launch external editor";
            this.launchExternalEditorToolStripMenuItem.Click += new System.EventHandler(this.launchExternalEditorToolStripMenuItem_Click);
            // 
            // insertInptTxtFldBtn
            // 
            this.insertInptTxtFldBtn.BackColor = System.Drawing.Color.CornflowerBlue;
            this.insertInptTxtFldBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.insertInptTxtFldBtn.Font = new System.Drawing.Font("Arial", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.insertInptTxtFldBtn.Image = global::GalveZa.Properties.Resources.insertreport;
            this.insertInptTxtFldBtn.Location = new System.Drawing.Point(523, 0);
            this.insertInptTxtFldBtn.Name = "insertInptTxtFldBtn";
            this.insertInptTxtFldBtn.Size = new System.Drawing.Size(24, 24);
            this.insertInptTxtFldBtn.TabIndex = 21;
            this.toolTip1.SetToolTip(this.insertInptTxtFldBtn, "Insert Report Item");
            this.insertInptTxtFldBtn.UseVisualStyleBackColor = false;
            this.insertInptTxtFldBtn.Click += new System.EventHandler(this.insertInptTxtFldBtn_Click);
            // 
            // insertRprtSbmtBttnBtn
            // 
            this.insertRprtSbmtBttnBtn.BackColor = System.Drawing.Color.CornflowerBlue;
            this.insertRprtSbmtBttnBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.insertRprtSbmtBttnBtn.Font = new System.Drawing.Font("Arial", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.insertRprtSbmtBttnBtn.Image = global::GalveZa.Properties.Resources.submitreport;
            this.insertRprtSbmtBttnBtn.Location = new System.Drawing.Point(547, 0);
            this.insertRprtSbmtBttnBtn.Name = "insertRprtSbmtBttnBtn";
            this.insertRprtSbmtBttnBtn.Size = new System.Drawing.Size(24, 24);
            this.insertRprtSbmtBttnBtn.TabIndex = 20;
            this.toolTip1.SetToolTip(this.insertRprtSbmtBttnBtn, "Insert Report Submit Button");
            this.insertRprtSbmtBttnBtn.UseVisualStyleBackColor = false;
            this.insertRprtSbmtBttnBtn.Click += new System.EventHandler(this.insertRprtSbmtBttnBtn_Click);
            // 
            // newPageBtn
            // 
            this.newPageBtn.BackColor = System.Drawing.Color.CornflowerBlue;
            this.newPageBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.newPageBtn.Font = new System.Drawing.Font("Arial", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.newPageBtn.Image = global::GalveZa.Properties.Resources.linknewpage;
            this.newPageBtn.Location = new System.Drawing.Point(499, 0);
            this.newPageBtn.Name = "newPageBtn";
            this.newPageBtn.Size = new System.Drawing.Size(24, 24);
            this.newPageBtn.TabIndex = 16;
            this.toolTip1.SetToolTip(this.newPageBtn, "Link to page");
            this.newPageBtn.UseVisualStyleBackColor = false;
            this.newPageBtn.Click += new System.EventHandler(this.newPageBtn_Click);
            // 
            // unlinkBtn
            // 
            this.unlinkBtn.BackColor = System.Drawing.Color.CornflowerBlue;
            this.unlinkBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.unlinkBtn.Font = new System.Drawing.Font("Arial", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.unlinkBtn.Image = global::GalveZa.Properties.Resources.unlinkext;
            this.unlinkBtn.Location = new System.Drawing.Point(445, 0);
            this.unlinkBtn.Name = "unlinkBtn";
            this.unlinkBtn.Size = new System.Drawing.Size(24, 24);
            this.unlinkBtn.TabIndex = 14;
            this.toolTip1.SetToolTip(this.unlinkBtn, "UnLink");
            this.unlinkBtn.UseVisualStyleBackColor = false;
            this.unlinkBtn.Click += new System.EventHandler(this.unlinkBtn_Click);
            // 
            // linkBtn
            // 
            this.linkBtn.BackColor = System.Drawing.Color.CornflowerBlue;
            this.linkBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.linkBtn.Font = new System.Drawing.Font("Arial", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkBtn.Image = global::GalveZa.Properties.Resources.linkext;
            this.linkBtn.Location = new System.Drawing.Point(421, 0);
            this.linkBtn.Name = "linkBtn";
            this.linkBtn.Size = new System.Drawing.Size(24, 24);
            this.linkBtn.TabIndex = 13;
            this.toolTip1.SetToolTip(this.linkBtn, "Link to an external resource");
            this.linkBtn.UseVisualStyleBackColor = false;
            this.linkBtn.Click += new System.EventHandler(this.linkBtn_Click);
            // 
            // bulletLstBtn
            // 
            this.bulletLstBtn.BackColor = System.Drawing.Color.CornflowerBlue;
            this.bulletLstBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bulletLstBtn.Font = new System.Drawing.Font("Arial", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bulletLstBtn.Image = global::GalveZa.Properties.Resources.bulletpoint;
            this.bulletLstBtn.Location = new System.Drawing.Point(320, 0);
            this.bulletLstBtn.Name = "bulletLstBtn";
            this.bulletLstBtn.Size = new System.Drawing.Size(24, 24);
            this.bulletLstBtn.TabIndex = 9;
            this.toolTip1.SetToolTip(this.bulletLstBtn, "Bullet List");
            this.bulletLstBtn.UseVisualStyleBackColor = false;
            this.bulletLstBtn.Click += new System.EventHandler(this.bulletLstBtn_Click);
            // 
            // numberdLstBtn
            // 
            this.numberdLstBtn.BackColor = System.Drawing.Color.CornflowerBlue;
            this.numberdLstBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.numberdLstBtn.Font = new System.Drawing.Font("Arial", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numberdLstBtn.Image = global::GalveZa.Properties.Resources.numberlist;
            this.numberdLstBtn.Location = new System.Drawing.Point(296, 0);
            this.numberdLstBtn.Name = "numberdLstBtn";
            this.numberdLstBtn.Size = new System.Drawing.Size(24, 24);
            this.numberdLstBtn.TabIndex = 8;
            this.toolTip1.SetToolTip(this.numberdLstBtn, "Number List");
            this.numberdLstBtn.UseVisualStyleBackColor = false;
            this.numberdLstBtn.Click += new System.EventHandler(this.numberdLstBtn_Click);
            // 
            // insertTableBtn
            // 
            this.insertTableBtn.BackColor = System.Drawing.Color.CornflowerBlue;
            this.insertTableBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.insertTableBtn.Font = new System.Drawing.Font("Arial", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.insertTableBtn.Image = global::GalveZa.Properties.Resources.Inserttable;
            this.insertTableBtn.Location = new System.Drawing.Point(368, 0);
            this.insertTableBtn.Name = "insertTableBtn";
            this.insertTableBtn.Size = new System.Drawing.Size(24, 24);
            this.insertTableBtn.TabIndex = 11;
            this.toolTip1.SetToolTip(this.insertTableBtn, "Insert Table");
            this.insertTableBtn.UseVisualStyleBackColor = false;
            this.insertTableBtn.Click += new System.EventHandler(this.insertTableBtn_Click);
            // 
            // insertMediaBtn
            // 
            this.insertMediaBtn.BackColor = System.Drawing.Color.CornflowerBlue;
            this.insertMediaBtn.ContextMenuStrip = this.insertMediaCMS;
            this.insertMediaBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.insertMediaBtn.Font = new System.Drawing.Font("Arial", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.insertMediaBtn.Image = ((System.Drawing.Image)(resources.GetObject("insertMediaBtn.Image")));
            this.insertMediaBtn.Location = new System.Drawing.Point(344, 0);
            this.insertMediaBtn.Name = "insertMediaBtn";
            this.insertMediaBtn.Size = new System.Drawing.Size(24, 24);
            this.insertMediaBtn.TabIndex = 10;
            this.toolTip1.SetToolTip(this.insertMediaBtn, "Insert Media");
            this.insertMediaBtn.UseVisualStyleBackColor = false;
            this.insertMediaBtn.Click += new System.EventHandler(this.insertMediaBtn_Click);
            // 
            // insertMediaCMS
            // 
            this.insertMediaCMS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mediaInsertFromFileSystemMI,
            this.mediaInsertFromMediaLibraryMI});
            this.insertMediaCMS.Name = "insertMediaCMS";
            this.insertMediaCMS.Size = new System.Drawing.Size(156, 48);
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
            // rightAlignBtn
            // 
            this.rightAlignBtn.BackColor = System.Drawing.Color.CornflowerBlue;
            this.rightAlignBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rightAlignBtn.Font = new System.Drawing.Font("Arial", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rightAlignBtn.Image = global::GalveZa.Properties.Resources.rightalign;
            this.rightAlignBtn.Location = new System.Drawing.Point(264, 0);
            this.rightAlignBtn.Name = "rightAlignBtn";
            this.rightAlignBtn.Size = new System.Drawing.Size(24, 24);
            this.rightAlignBtn.TabIndex = 7;
            this.toolTip1.SetToolTip(this.rightAlignBtn, "Right Align");
            this.rightAlignBtn.UseVisualStyleBackColor = false;
            this.rightAlignBtn.Click += new System.EventHandler(this.rightAlignBtn_Click);
            // 
            // centerAlignBtn
            // 
            this.centerAlignBtn.BackColor = System.Drawing.Color.CornflowerBlue;
            this.centerAlignBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.centerAlignBtn.Font = new System.Drawing.Font("Arial", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.centerAlignBtn.Image = global::GalveZa.Properties.Resources.centeralign;
            this.centerAlignBtn.Location = new System.Drawing.Point(240, 0);
            this.centerAlignBtn.Name = "centerAlignBtn";
            this.centerAlignBtn.Size = new System.Drawing.Size(24, 24);
            this.centerAlignBtn.TabIndex = 6;
            this.toolTip1.SetToolTip(this.centerAlignBtn, "Center Align");
            this.centerAlignBtn.UseVisualStyleBackColor = false;
            this.centerAlignBtn.Click += new System.EventHandler(this.centerAlignBtn_Click);
            // 
            // leftAlignBtn
            // 
            this.leftAlignBtn.BackColor = System.Drawing.Color.CornflowerBlue;
            this.leftAlignBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.leftAlignBtn.Font = new System.Drawing.Font("Arial", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.leftAlignBtn.Image = global::GalveZa.Properties.Resources.leftalign;
            this.leftAlignBtn.Location = new System.Drawing.Point(216, 0);
            this.leftAlignBtn.Name = "leftAlignBtn";
            this.leftAlignBtn.Size = new System.Drawing.Size(24, 24);
            this.leftAlignBtn.TabIndex = 5;
            this.toolTip1.SetToolTip(this.leftAlignBtn, "Left Align");
            this.leftAlignBtn.UseVisualStyleBackColor = false;
            this.leftAlignBtn.Click += new System.EventHandler(this.leftAlignBtn_Click);
            // 
            // italicBtn
            // 
            this.italicBtn.BackColor = System.Drawing.Color.CornflowerBlue;
            this.italicBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.italicBtn.Font = new System.Drawing.Font("Arial", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.italicBtn.Image = global::GalveZa.Properties.Resources.italic2;
            this.italicBtn.Location = new System.Drawing.Point(104, 0);
            this.italicBtn.Name = "italicBtn";
            this.italicBtn.Size = new System.Drawing.Size(24, 24);
            this.italicBtn.TabIndex = 4;
            this.toolTip1.SetToolTip(this.italicBtn, "Italic");
            this.italicBtn.UseVisualStyleBackColor = false;
            this.italicBtn.Click += new System.EventHandler(this.italicBtn_Click);
            // 
            // boldBtn
            // 
            this.boldBtn.BackColor = System.Drawing.Color.CornflowerBlue;
            this.boldBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.boldBtn.Font = new System.Drawing.Font("Arial", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.boldBtn.Image = global::GalveZa.Properties.Resources.bold2;
            this.boldBtn.Location = new System.Drawing.Point(80, 0);
            this.boldBtn.Name = "boldBtn";
            this.boldBtn.Size = new System.Drawing.Size(24, 24);
            this.boldBtn.TabIndex = 3;
            this.toolTip1.SetToolTip(this.boldBtn, "Bold");
            this.boldBtn.UseVisualStyleBackColor = false;
            this.boldBtn.Click += new System.EventHandler(this.boldBtn_Click);
            // 
            // pasteBtn
            // 
            this.pasteBtn.BackColor = System.Drawing.Color.CornflowerBlue;
            this.pasteBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pasteBtn.Font = new System.Drawing.Font("Arial", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pasteBtn.Image = global::GalveZa.Properties.Resources.paste2;
            this.pasteBtn.Location = new System.Drawing.Point(48, 0);
            this.pasteBtn.Name = "pasteBtn";
            this.pasteBtn.Size = new System.Drawing.Size(24, 24);
            this.pasteBtn.TabIndex = 2;
            this.toolTip1.SetToolTip(this.pasteBtn, "Paste");
            this.pasteBtn.UseVisualStyleBackColor = false;
            this.pasteBtn.Click += new System.EventHandler(this.pasteBtn_Click);
            // 
            // cutBtn
            // 
            this.cutBtn.BackColor = System.Drawing.Color.CornflowerBlue;
            this.cutBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cutBtn.Font = new System.Drawing.Font("Arial", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cutBtn.Image = global::GalveZa.Properties.Resources.cut3;
            this.cutBtn.Location = new System.Drawing.Point(24, 0);
            this.cutBtn.Name = "cutBtn";
            this.cutBtn.Size = new System.Drawing.Size(24, 24);
            this.cutBtn.TabIndex = 1;
            this.toolTip1.SetToolTip(this.cutBtn, "Cut");
            this.cutBtn.UseVisualStyleBackColor = false;
            this.cutBtn.Click += new System.EventHandler(this.cutBtn_Click);
            // 
            // copyBtn
            // 
            this.copyBtn.BackColor = System.Drawing.Color.CornflowerBlue;
            this.copyBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.copyBtn.Font = new System.Drawing.Font("Arial", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.copyBtn.Image = global::GalveZa.Properties.Resources.copy2;
            this.copyBtn.Location = new System.Drawing.Point(0, 0);
            this.copyBtn.Name = "copyBtn";
            this.copyBtn.Size = new System.Drawing.Size(24, 24);
            this.copyBtn.TabIndex = 0;
            this.toolTip1.SetToolTip(this.copyBtn, "Copy");
            this.copyBtn.UseVisualStyleBackColor = false;
            this.copyBtn.Click += new System.EventHandler(this.copyBtn_Click);
            // 
            // openFileOFDlg
            // 
            this.openFileOFDlg.Filter = "Image Files (*.jpg, *.gif)|*.jpg;*.gif";
            // 
            // buttonPnl
            // 
            this.buttonPnl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPnl.BackColor = System.Drawing.Color.Transparent;
            this.buttonPnl.Controls.Add(this.editDebriefBtn);
            this.buttonPnl.Controls.Add(this.externalEditBtn);
            this.buttonPnl.Controls.Add(this.changeFontBtn);
            this.buttonPnl.Controls.Add(this.removeFormattingBtn);
            this.buttonPnl.Controls.Add(this.underlineBtn);
            this.buttonPnl.Controls.Add(this.copyBtn);
            this.buttonPnl.Controls.Add(this.cutBtn);
            this.buttonPnl.Controls.Add(this.pasteBtn);
            this.buttonPnl.Controls.Add(this.boldBtn);
            this.buttonPnl.Controls.Add(this.italicBtn);
            this.buttonPnl.Controls.Add(this.leftAlignBtn);
            this.buttonPnl.Controls.Add(this.centerAlignBtn);
            this.buttonPnl.Controls.Add(this.rightAlignBtn);
            this.buttonPnl.Controls.Add(this.insertMediaBtn);
            this.buttonPnl.Controls.Add(this.insertTableBtn);
            this.buttonPnl.Controls.Add(this.numberdLstBtn);
            this.buttonPnl.Controls.Add(this.bulletLstBtn);
            this.buttonPnl.Controls.Add(this.bgImgBtn);
            this.buttonPnl.Controls.Add(this.linkBtn);
            this.buttonPnl.Controls.Add(this.unlinkBtn);
            this.buttonPnl.Controls.Add(this.newPageBtn);
            this.buttonPnl.Controls.Add(this.insertRprtSbmtBttnBtn);
            this.buttonPnl.Controls.Add(this.insertInptTxtFldBtn);
            this.buttonPnl.Location = new System.Drawing.Point(1, 1);
            this.buttonPnl.Name = "buttonPnl";
            this.buttonPnl.Size = new System.Drawing.Size(616, 25);
            this.buttonPnl.TabIndex = 10;
            // 
            // editDebriefBtn
            // 
            this.editDebriefBtn.BackColor = System.Drawing.Color.CornflowerBlue;
            this.editDebriefBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.editDebriefBtn.Font = new System.Drawing.Font("Arial", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.editDebriefBtn.Image = global::GalveZa.Properties.Resources.editdebrief;
            this.editDebriefBtn.Location = new System.Drawing.Point(475, 0);
            this.editDebriefBtn.Name = "editDebriefBtn";
            this.editDebriefBtn.Size = new System.Drawing.Size(24, 24);
            this.editDebriefBtn.TabIndex = 26;
            this.toolTip1.SetToolTip(this.editDebriefBtn, "Edit debrief page");
            this.editDebriefBtn.UseVisualStyleBackColor = false;
            this.editDebriefBtn.Click += new System.EventHandler(this.editDebriefBtn_Click);
            // 
            // externalEditBtn
            // 
            this.externalEditBtn.BackColor = System.Drawing.Color.CornflowerBlue;
            this.externalEditBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.externalEditBtn.Font = new System.Drawing.Font("Arial", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.externalEditBtn.Image = global::GalveZa.Properties.Resources.exteditor;
            this.externalEditBtn.Location = new System.Drawing.Point(579, 0);
            this.externalEditBtn.Name = "externalEditBtn";
            this.externalEditBtn.Size = new System.Drawing.Size(24, 24);
            this.externalEditBtn.TabIndex = 25;
            this.toolTip1.SetToolTip(this.externalEditBtn, "Launch External Editor");
            this.externalEditBtn.UseVisualStyleBackColor = false;
            this.externalEditBtn.Click += new System.EventHandler(this.externalEditBtn_Click);
            // 
            // changeFontBtn
            // 
            this.changeFontBtn.BackColor = System.Drawing.Color.CornflowerBlue;
            this.changeFontBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.changeFontBtn.Font = new System.Drawing.Font("Arial", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.changeFontBtn.Image = global::GalveZa.Properties.Resources.font2;
            this.changeFontBtn.Location = new System.Drawing.Point(184, 0);
            this.changeFontBtn.Name = "changeFontBtn";
            this.changeFontBtn.Size = new System.Drawing.Size(24, 24);
            this.changeFontBtn.TabIndex = 24;
            this.toolTip1.SetToolTip(this.changeFontBtn, "Change Font");
            this.changeFontBtn.UseVisualStyleBackColor = false;
            this.changeFontBtn.Click += new System.EventHandler(this.changeFontBtn_Click);
            // 
            // removeFormattingBtn
            // 
            this.removeFormattingBtn.BackColor = System.Drawing.Color.CornflowerBlue;
            this.removeFormattingBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.removeFormattingBtn.Font = new System.Drawing.Font("Arial", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.removeFormattingBtn.Image = global::GalveZa.Properties.Resources.removeformat2;
            this.removeFormattingBtn.Location = new System.Drawing.Point(160, 0);
            this.removeFormattingBtn.Name = "removeFormattingBtn";
            this.removeFormattingBtn.Size = new System.Drawing.Size(24, 24);
            this.removeFormattingBtn.TabIndex = 23;
            this.toolTip1.SetToolTip(this.removeFormattingBtn, "Remove Formatting");
            this.removeFormattingBtn.UseVisualStyleBackColor = false;
            this.removeFormattingBtn.Click += new System.EventHandler(this.removeFormattingBtn_Click);
            // 
            // underlineBtn
            // 
            this.underlineBtn.BackColor = System.Drawing.Color.CornflowerBlue;
            this.underlineBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.underlineBtn.Font = new System.Drawing.Font("Arial", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.underlineBtn.Image = global::GalveZa.Properties.Resources.underline2;
            this.underlineBtn.Location = new System.Drawing.Point(128, 0);
            this.underlineBtn.Name = "underlineBtn";
            this.underlineBtn.Size = new System.Drawing.Size(24, 24);
            this.underlineBtn.TabIndex = 22;
            this.toolTip1.SetToolTip(this.underlineBtn, "Underline");
            this.underlineBtn.UseVisualStyleBackColor = false;
            this.underlineBtn.Click += new System.EventHandler(this.underlineBtn_Click);
            // 
            // bgImgBtn
            // 
            this.bgImgBtn.BackColor = System.Drawing.Color.CornflowerBlue;
            this.bgImgBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bgImgBtn.Font = new System.Drawing.Font("Arial", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bgImgBtn.Image = ((System.Drawing.Image)(resources.GetObject("bgImgBtn.Image")));
            this.bgImgBtn.Location = new System.Drawing.Point(398, 1);
            this.bgImgBtn.Name = "bgImgBtn";
            this.bgImgBtn.Size = new System.Drawing.Size(24, 24);
            this.bgImgBtn.TabIndex = 12;
            this.toolTip1.SetToolTip(this.bgImgBtn, "Background Image");
            this.bgImgBtn.UseVisualStyleBackColor = false;
            this.bgImgBtn.Visible = false;
            this.bgImgBtn.Click += new System.EventHandler(this.bgImgBtn_Click);
            // 
            // htmlEditContainerPnl
            // 
            this.htmlEditContainerPnl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.htmlEditContainerPnl.BackColor = System.Drawing.Color.White;
            this.htmlEditContainerPnl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.htmlEditContainerPnl.Location = new System.Drawing.Point(0, 27);
            this.htmlEditContainerPnl.Name = "htmlEditContainerPnl";
            this.htmlEditContainerPnl.Size = new System.Drawing.Size(616, 355);
            this.htmlEditContainerPnl.TabIndex = 11;
            // 
            // ContentEditor4
            // 
            this.Controls.Add(this.buttonPnl);
            this.Controls.Add(this.htmlEditor);
            this.Controls.Add(this.htmlEditContainerPnl);
            this.Name = "ContentEditor4";
            this.Size = new System.Drawing.Size(616, 383);
            this.editorMainCMS.ResumeLayout(false);
            this.insertMediaCMS.ResumeLayout(false);
            this.buttonPnl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Hover colour comes from SelectedToolBtnColour, which setButtonColours sets from the
        /// style configuration.
        /// </summary>
        private void buttonHighlight(object sender, EventArgs e)
        {
            (sender as Control).BackColor = SelectedToolBtnColour;
        }

        private void buttonUnHighlight(object sender, EventArgs e)
        {
            (sender as Control).BackColor = UnSelectedToolBtnColour;
        }

        #region BEGIN EVENT HANDLERS

        /// <summary>
        /// Reacts to a new current action. It saves the open page, then moves the page-rename
        /// handler from the tracker's current action to the new one and loads the new action's
        /// page. When the action is cleared, it falls back to the current item if there is one,
        /// otherwise to the last location, and loads that page.
        /// </summary>
        private void contenteditor_OnActionChange(object sender, ScenarioObjectEventArgs e)
        {
            Action originalAction = appManager.ScenarioTracker.CurrentAction;
            Action newAction = (Action)e.ChangedObject;

            Debug.WriteLine("ContentEditor4>> I detect action change from " + originalAction + " to " + newAction);

            SaveContent();

            if (newAction != Action.Empty)
            {
                if (newAction != originalAction)
                {
                    newAction.ContentPageNameChanged += new EventHandler(dataObj_ContentPageNameChanged);
                    // Removing with a new delegate works because delegates compare equal when they
                    // have the same target and method.
                    originalAction.ContentPageNameChanged -= new EventHandler(dataObj_ContentPageNameChanged);
                }
                currentDataObj = newAction;
                CurrentContentUrl = newAction.ContentPageAbsolutePath;
            }
            else
            {
                // Fallback order when no action is selected: the current item first, then the
                // location.
                originalAction.ContentPageNameChanged -= new EventHandler(dataObj_ContentPageNameChanged);
                //load the item stuff..?
                if (appManager.ScenarioTracker.CurrentItem != Item.Empty)
                {
                    currentDataObj = appManager.ScenarioTracker.CurrentItem;
                    appManager.ScenarioTracker.CurrentItem.ContentPageNameChanged += new EventHandler(dataObj_ContentPageNameChanged);
                    CurrentContentUrl = appManager.ScenarioTracker.CurrentItem.ContentPageAbsolutePath;
                }
                else
                {
                    currentDataObj = currentLocationData;
                    appManager.ScenarioTracker.CurrentLocation.ContentPageNameChanged += new EventHandler(dataObj_ContentPageNameChanged);
                    CurrentContentUrl = appManager.ScenarioTracker.CurrentLocation.ContentPageAbsolutePath;
                }
            }
        }

        /// <summary>
        /// Same pattern as the action handler: save, move the rename subscription, and load the new
        /// item's page, or return to the location's page when the item is cleared.
        /// </summary>
        private void contenteditor_OnItemChange(object sender, ScenarioObjectEventArgs e)
        {
            Item originalItem = appManager.ScenarioTracker.CurrentItem;
            Item newItem = (Item)e.ChangedObject;

            Debug.WriteLine("ContentEditor4>> I detect item change from " + originalItem + " to " + newItem);

            SaveContent();
 
            if (newItem != Item.Empty)
            {
                if (newItem != originalItem)
                {
                    newItem.ContentPageNameChanged += new EventHandler(dataObj_ContentPageNameChanged);
                    originalItem.ContentPageNameChanged -= new EventHandler(dataObj_ContentPageNameChanged);
                }
                currentDataObj = newItem;
                CurrentContentUrl = newItem.ContentPageAbsolutePath;
            }
            else
            {
                originalItem.ContentPageNameChanged -= new EventHandler(dataObj_ContentPageNameChanged);
                appManager.ScenarioTracker.CurrentLocation.ContentPageNameChanged += new EventHandler(dataObj_ContentPageNameChanged);
                currentDataObj = currentLocationData;
                CurrentContentUrl = appManager.ScenarioTracker.CurrentLocation.ContentPageAbsolutePath;
            }
        }

        /// <summary>
        /// Acts only when the location actually changes. The rename subscription moves from the old
        /// location to the new one, and setLocationControls saves and loads the new page.
        /// </summary>
        private void contenteditor_OnLocationChange(object sender, ScenarioObjectEventArgs e)
        {
            Location newLoc = (Location)e.ChangedObject;
            Location oldLoc = appManager.ScenarioTracker.CurrentLocation;
            Debug.WriteLine("ContentEditor4>> I detect location change from " + oldLoc + " to " + newLoc);

            if (newLoc != oldLoc)
            {
                //take em off..
                oldLoc.ContentPageNameChanged -= new EventHandler(dataObj_ContentPageNameChanged);
                //stick em on..
                newLoc.ContentPageNameChanged += new EventHandler(dataObj_ContentPageNameChanged);
                setLocationControls(newLoc);
            }
        }

        /// <summary>
        /// Raised when the edited object's page name changes. The page is saved to the old path
        /// first, then the new path is loaded; the CurrentContentUrl setter creates a default page
        /// there if no file exists yet.
        /// </summary>
        private void dataObj_ContentPageNameChanged(object sender, EventArgs e)
        {
            SaveContent();
            this.CurrentContentUrl = ((IContentProvider)sender).ContentPageAbsolutePath;
        }

        /// <summary>
        /// Copies the chosen file into Media, overwriting a file of the same name, and sets the
        /// body's background attribute to "../Media/" plus the file name. Cancelling leaves
        /// FileName empty, so nothing happens.
        /// </summary>
        private void bgImgBtn_Click(object sender, EventArgs e)
        {
            openFileOFDlg.FileName = string.Empty;
            openFileOFDlg.ShowDialog();
            string sourcefile = openFileOFDlg.FileName;
            if (sourcefile != "")
            {
                System.IO.FileInfo si = new System.IO.FileInfo(sourcefile);
                string mediaFilePath = Path.Combine(ApplicationManager.ScenarioDirectory, "Media");
                System.IO.FileInfo ti = new System.IO.FileInfo(Path.Combine(mediaFilePath, si.Name));
                si.CopyTo(ti.FullName, true);
                string dest = "../Media/" + ti.Name;
                this.EditorDocument.GetBody().SetAttribute("background", dest, 0);
            }
        }

        /// <summary>
        /// Video whose extension is in SBLiVideoTypes is copied and embedded directly through
        /// EmbedFlash; any other video goes through the transcoder first.
        /// </summary>
        private void EmbedVideo(string fileName)
        {
            string originalExtension = Path.GetExtension(fileName).Replace(".", "").ToLower();
            if (!Constants.SBLiVideoTypes.Contains(originalExtension))
            {
                this.TranscodeAndEmbedVideo(fileName);
                return;
            }
            this.EmbedFlash(fileName);
        }

        /// <summary>
        /// Asks for a transcoder when the configured path is empty or missing; cancelling stops
        /// here. The chosen size from VideoOptionsDialog drives the transcode, whose output
        /// replaces the source extension with ".flv" in Media, e.g. "clip.avi" becomes "clip.flv"
        /// after name cleaning. Success is judged only by whether that output file exists
        /// afterwards.
        /// </summary>
        private void TranscodeAndEmbedVideo(string fileName)
        {
            if (String.Empty == appManager.Configuration.TranscoderExePath || !File.Exists(appManager.Configuration.TranscoderExePath))
            {
                BrowseForEncoderDialog browseForApp = new BrowseForEncoderDialog();
                browseForApp.SetAppManager(appManager);
                if (DialogResult.Cancel == browseForApp.ShowDialog(this.ParentForm)) return;             
            }

            FileInfo sourceFileInfo = new FileInfo(fileName);
            string mediaFilePath = Path.Combine(ApplicationManager.ScenarioDirectory, "Media");

            VideoOptionsDialog videoOptions = new VideoOptionsDialog();

            videoOptions.ShowDialog(this.ParentForm);

            FileInfo destFileInfo = new FileInfo(Path.Combine(mediaFilePath, StringUtils.CleanForTidyHtml(sourceFileInfo.Name.Replace(sourceFileInfo.Extension, ".flv"))));

            Transcoding encoder = new Transcoding();

            encoder.TranscodeFile(appManager, this.ParentForm, sourceFileInfo, destFileInfo, videoOptions.ChosenHeight, videoOptions.ChosenWidth);

            // FileInfo caches file state when it is created, so Refresh is needed to see the file
            // the transcoder has just written.
            destFileInfo.Refresh();
            if (!destFileInfo.Exists)
            {                
                MessageBoxUtils messageBoxUtils = new MessageBoxUtils(this.ParentForm, appManager);
                messageBoxUtils.ShowInformationBox("Unfortunately, SBL Interactive was unable to convert your video to Flash Video using this transcoder. It may not have been a supported video format.");
            }
            else
            {
                /* Now Produce some HTML to embed the video */
                string debugRelativeUrl = "../Media/" + destFileInfo.Name;
                insertHtml(HTMLEngine.GetFlashVideoPlaceHolder(debugRelativeUrl,videoOptions.ChosenHeight,videoOptions.ChosenWidth));
            }
        }

        /// <summary>
        /// Audio whose extension is in SBLiAudioTypes is copied into Media under a cleaned name and
        /// embedded as a sound placeholder; a failed copy is only logged, and the placeholder is
        /// still inserted. Any other audio is sent to TranscodeAndEmbedAudio.
        /// </summary>
        private void EmbedAudio(string fileName)
        {
            FileInfo sourceFileInfo = new FileInfo(fileName);
            string mediaFilePath = Path.Combine(ApplicationManager.ScenarioDirectory, "Media");
            string cleanName = StringUtils.CleanForTidyHtml(sourceFileInfo.Name);
            FileInfo destFileInfo = new FileInfo(
                     Path.Combine(
                         mediaFilePath, cleanName
                         )
                     );
            if (Constants.SBLiAudioTypes.Contains(Path.GetExtension(fileName).Replace(".", "").ToLower()))
            {
                /* Just in case it isn't already in there.. */
                try
                {
                    sourceFileInfo.CopyTo(destFileInfo.FullName, true);
                }
                catch (IOException ioe)
                {
                    ErrorLogger.SharedLogError("Could not copy MP3 to working directory."); 
                }

                string debugRelativeUrl = "../Media/" + destFileInfo.Name;
                this.insertHtml(HTMLEngine.GetFlashSoundPlaceHolder(debugRelativeUrl));
            }
            else
            {
                TranscodeAndEmbedAudio(fileName);
            }
        }

        /// <summary>
        /// Mirrors TranscodeAndEmbedVideo for audio without a size dialog: the output is the source
        /// name with ".mp3" in Media, and the placeholder is inserted only if that file exists
        /// after transcoding.
        /// </summary>
        private void TranscodeAndEmbedAudio(string fileName)
        {
            if (String.Empty == appManager.Configuration.TranscoderExePath || !File.Exists(appManager.Configuration.TranscoderExePath))
            {
                BrowseForEncoderDialog browseForApp = new BrowseForEncoderDialog();
                browseForApp.SetAppManager(appManager);
                if (DialogResult.Cancel == browseForApp.ShowDialog(this.ParentForm)) return;
            }

            FileInfo sourceFileInfo = new FileInfo(fileName);
            string mediaFilePath = Path.Combine(ApplicationManager.ScenarioDirectory, "Media");

            FileInfo destFileInfo = new FileInfo(Path.Combine(mediaFilePath, StringUtils.CleanForTidyHtml(sourceFileInfo.Name.Replace(sourceFileInfo.Extension, ".mp3"))));

            Transcoding encoder = new Transcoding();

            encoder.TranscodeAudioFile(appManager, this.ParentForm, sourceFileInfo, destFileInfo);

            destFileInfo.Refresh();
            if (!destFileInfo.Exists)
            {
                MessageBoxUtils messageBoxUtils = new MessageBoxUtils(this.ParentForm, appManager);
                messageBoxUtils.ShowInformationBox("Unfortunately, SBL Interactive was unable to convert your audio to mp3 using this transcoder. It may not have been a supported audio format.");
            }
            else
            {
                /* Now Produce some HTML to embed the audio */
                string debugRelativeUrl = "../Media/" + destFileInfo.Name;
                this.insertHtml(HTMLEngine.GetFlashSoundPlaceHolder(debugRelativeUrl));
            }
        }

        /// <summary>
        /// Copies the file into Media, asks for display size, and inserts a placeholder. For ".swf"
        /// the URL is lower-cased and its ".swf" removed, so "../Media/Intro.SWF" becomes
        /// "../media/intro". Other files get a video placeholder with the URL unchanged.
        /// </summary>
        private void EmbedFlash(string fileName)
        {
            FileInfo sourceFileInfo = new FileInfo(fileName);
            string mediaFilePath = Path.Combine(ApplicationManager.ScenarioDirectory, "Media");
            string cleanName = StringUtils.CleanForTidyHtml(sourceFileInfo.Name);
            FileInfo destFileInfo = new FileInfo(
                     Path.Combine(
                         mediaFilePath, cleanName
                         )
                     );

            /* Just in case it isn't already in there.. */
            try
            {
                sourceFileInfo.CopyTo(destFileInfo.FullName, true);
            }
            catch (IOException ioe)
            {
                ErrorLogger.SharedLogError("Could not copy FLV to working directory.");
            }

            string debugRelativeUrl = "../Media/" + destFileInfo.Name;
            VideoOptionsDialog videoOptions = new VideoOptionsDialog();
            videoOptions.ShowDialog(this.ParentForm);

            if (Path.GetExtension(fileName).Replace(".", "").ToLower() == "swf")
            {
                insertHtml(HTMLEngine.GetSwfVideoPlaceHolder(debugRelativeUrl.ToLower().Replace(".swf",""), videoOptions.ChosenHeight, videoOptions.ChosenWidth));
            }
            else
            {
                insertHtml(HTMLEngine.GetFlashVideoPlaceHolder(debugRelativeUrl, videoOptions.ChosenHeight, videoOptions.ChosenWidth));
            }

        }

        /// <summary>
        /// Builds the open-file filter from the video, audio and image type lists. With one type in
        /// each, such as flv, mp3 and jpg, the result is "Media Files|*.flv;*.mp3;*.jpg;". A chosen
        /// file with no extension is ignored.
        /// </summary>
        private void InsertMediaFromFileSystem()
        {
            string destFilter = "Media Files|";
            foreach (string curMedExt in Constants.VideoTypes)
                destFilter += "*." + curMedExt + ";";
            foreach (string curMedExt in Constants.AudioTypes)
                destFilter += "*." + curMedExt + ";";
            foreach (string curMedExt in Constants.ImageTypes)
                destFilter += "*." + curMedExt + ";";

            this.openFileOFDlg.Filter = destFilter;
            this.openFileOFDlg.FileName = string.Empty;
            if (openFileOFDlg.ShowDialog() == DialogResult.OK)
            {
                string fileName = openFileOFDlg.FileName;
                if (!String.IsNullOrEmpty(fileName) && Path.GetExtension(openFileOFDlg.FileName).Replace(".", "").Trim() != String.Empty)
                {
                    this.EmbedMedia(fileName);
                }
            }
        }

        /// <summary>
        /// Multi-select is offered only when HTML can be pasted, because several files need
        /// pasteHTML for the spacing between them. Each selected file is embedded in turn with four
        /// non-breaking spaces between files, so three files get two separators. The cursor is
        /// restored and the dialog disposed even if embedding throws.
        /// </summary>
        private void InsertMediaFromMediaLibrary()
        {
            MediaLibraryDialog mediaLibraryDialog = new MediaLibraryDialog();
            mediaLibraryDialog.MultiSelect = this.CanInsertHtml;
            try
            {
                if (mediaLibraryDialog.ShowDialog() == DialogResult.OK)
                {
                    Cursor origCursor = this.Cursor;
                    this.Cursor = Cursors.WaitCursor;
                    try
                    {
                        var selectedFiles = mediaLibraryDialog.SelectedFiles;
                        for (int fileCounter = 0; fileCounter < selectedFiles.Count; fileCounter++)
                        {
                            string selectedFile = selectedFiles[fileCounter];
                            this.EmbedMedia(selectedFile);
                            if (selectedFiles.Count > 1 && fileCounter < selectedFiles.Count - 1)
                            {
                                insertHtml("&nbsp;&nbsp;&nbsp;&nbsp;"); // Just in case we have more than one file.
                            }
                        }
                    }
                    finally
                    {
                        this.Cursor = origCursor;
                    }
                }
            }
            finally
            {
                mediaLibraryDialog.Dispose();
            }
        }

        /// <summary>
        /// Dispatches on the lower-cased extension, checking video, then audio, then image types;
        /// an extension in none of them is ignored without a message.
        /// </summary>
        private void EmbedMedia(string fileName)
        {
            string fileExtension = Path.GetExtension(fileName).Replace(".", "").ToLower();
            if (Constants.VideoTypes.Contains(fileExtension))
            {
                EmbedVideo(fileName);
            }
            else if (Constants.AudioTypes.Contains(fileExtension))
            {
                EmbedAudio(fileName);
            }
            else if (Constants.ImageTypes.Contains(fileExtension))
            {
                EmbedImage(fileName);
            }
        }

        private void boldBtn_Click(object sender, EventArgs e)
        {
            htmlEditor.SetSelectionBold();
        }

        private void bulletLstBtn_Click(object sender, EventArgs e)
        {
            htmlEditor.SelectionBullets = !htmlEditor.SelectionBullets;
        }

        private void centerAlignBtn_Click(object sender, EventArgs e)
        {
            htmlEditor.SelectionAlignment = HorizontalAlignment.Center;
        }

        /// <summary>
        /// Applies the chosen font to the selection. Existing formatting is removed first, then
        /// size, name, bold and italic are applied. The FontSize command takes the browser's 1 to 7
        /// scale, derived here as point size divided by 7, so 14 pt gives 2.
        /// </summary>
        private void changeFontBtn_Click(object sender, EventArgs e)
        {
            using (FontDialog fontDialog = new FontDialog())
            {
                fontDialog.ShowEffects = false;
                fontDialog.ShowColor = true;
                fontDialog.AllowScriptChange = false;
                fontDialog.ScriptsOnly = false;
                fontDialog.ShowHelp = false;

                if (fontDialog.ShowDialog() == DialogResult.OK)
                {
                    EditorDocument.ExecCommand("RemoveFormat", false, null);

                    EditorDocument.ExecCommand("FontSize", false, fontDialog.Font.Size / 7F);
                    EditorDocument.ExecCommand("FontName", false, fontDialog.Font.Name);

                    if (fontDialog.Font.Bold)
                    {
                        EditorDocument.ExecCommand("Bold", false, null);
                    }

                    if (fontDialog.Font.Italic)
                    {
                        EditorDocument.ExecCommand("Italic", false, null);
                    }
                }
            }
            
        }

        private void copyBtn_Click(object sender, EventArgs e)
        {
            CopyContent();
        }

        private void cutBtn_Click(object sender, EventArgs e)
        {
            CutContent();
        }

        private void debreifBtn_Click(object sender, EventArgs e)
        {
            this.insertLink("Link to debreifing.", "debrief.html", "_self");
        }

        /// <summary>
        /// Saves the current page, creates the scenario's HTML/debrief.html through ScenarioLoader
        /// if it is missing, and opens it. The data object stays the same, so
        /// PrimaryContentIsLoaded is false there and report-item insertion is refused.
        /// </summary>
        private void editDebriefBtn_Click(object sender, EventArgs e)
        {
            /* Be sure to save the current content before we continue. */
            SaveContent();
            string debriefPath = Path.Combine(Path.Combine(ApplicationManager.ScenarioDirectory, "HTML"), "debrief.html");
            if (!File.Exists(debriefPath))
            {
                ScenarioLoader.makeDebriefPage(); 
            }
            CurrentContentUrl = debriefPath; 
        }

        private void externalEditBtn_Click(object sender, EventArgs e)
        {
            launchExternalEditor();
        }

        private void htmlEditor_BeforeNavigate(object s, BeforeNavigateEventArgs e)
        {

        }

        /// <summary>
        /// Takes over C, X and V from the editor and cancels its own handling, so copy and cut also
        /// capture report items, and paste goes through stripAndPaste as plain text.
        /// </summary>
        private void htmlEditor_BeforeShortcut(HtmlEditor h, BeforeShortcutEventArgs e)
        {
            if (Keys.C == e.Key)
            {
                CopyContent();
                e.Cancel = true;
            }
            else
            {
                if (Keys.X == e.Key)
                {
                    CutContent();
                    e.Cancel = true;
                }
                else
                {
                    if (Keys.V == e.Key)
                    {
                        stripAndPaste();
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Any edit in the editor marks the scenario dirty; this needs appManager to be set
        /// already.
        /// </summary>
        private void htmlEditor_ContentChanged(object sender, EventArgs e)
        {
            appManager.Dirty = true;
        }

        /// <summary>
        /// Handles clicks in builder mode only. Alt+click walks up from the clicked element to the
        /// nearest anchor, giving up at the body or a null parent, and saves before acting. A plain
        /// click on an image tagged as a report item opens ReportItemDialog to edit that item.
        /// </summary>
        private void htmlEditor_HtmlEvent(object s, HtmlEventArgs e)
        {
            Debug.WriteLine("Event type:" + e.Event.EventType);
            if (builderMode)
            {
                if (e.Event.EventType == "click" && e.Event.AltKey)
                {
                    //clear selection..
                    EditorDocument.GetSelection().Empty();

                    onlyconnect.IHTMLElement elem = e.Event.SrcElement;
                    while (!(elem is mshtml.IHTMLAnchorElement))
                    {
                        if (elem == null || elem is mshtml.IHTMLBodyElement)
                            return;
                        elem = elem.parentElement;
                    }

                    SaveContent();

                    string href = ((mshtml.IHTMLAnchorElement)elem).href;
                    if (href.IndexOf("file://") != -1 && (href.IndexOf(".html") != -1 || href.IndexOf(".htm") != -1))
                    {
                        this.CurrentContentUrl = new Uri(href).LocalPath;
                    }

                    // Stops the click from propagating further through the page once it has been
                    // handled here.
                    e.Event.CancelBubble = true;
                }
                else
                {
                    if (e.Event.EventType == "click")
                    {
                        // A clicked image tagged as a report item is looked up in the report by
                        // its id minus "ReportItm_", and on OK the image is replaced by the
                        // edited item's markup.
                        if (e.Event.SrcElement is mshtml.IHTMLImgElement && iHtmlElementIsReportItemTagged((mshtml.IHTMLElement)e.Event.SrcElement))
                        {
                            //clear selection..
                            EditorDocument.GetSelection().Empty();

                            mshtml.IHTMLElement reportItemImg = (mshtml.IHTMLElement)e.Event.SrcElement;
                            string reportItmId = reportItemImg.id.Replace("ReportItm_", string.Empty);
                            IReportContainer reportContainer = currentDataObj as IReportContainer;
                            Report report = reportContainer == null ? null : reportContainer.Report;
                            ReportItem reportItem = report == null ? null : report.GetReportItemByName(reportItmId);
                            if (reportItem == null)
                                return;

                            using (ReportItemDialog insertReportItemDialog = new ReportItemDialog())
                            {
                                insertReportItemDialog.ParentReport = report;
                                insertReportItemDialog.EditReportItem(reportItem);
                                if (DialogResult.OK == insertReportItemDialog.ShowDialog(this.ParentForm))
                                {
                                    reportItemImg.outerHTML = insertReportItemDialog.ConstructedReportItem.BuilderRepresentation;
                                }
                            }
                            
                            e.Event.CancelBubble = true;
                        }
                    }
                }
            }
        }

        private void italicBtn_Click(object sender, EventArgs e)
        {
            htmlEditor.SetSelectionItalic();
        }

        private void insertInptTxtFldBtn_Click(object sender, EventArgs e)
        {
            insertReportItem();
        }

        private void insertMediaBtn_Click(object sender, EventArgs e)
        {
            insertMediaCMS.Show(insertMediaBtn, 0, insertMediaBtn.Bottom);
        }

        private void insertRprtSbmtBttnBtn_Click(object sender, EventArgs e)
        {
            insertReportSubmitBtn();
        }

        private void insertTableBtn_Click(object sender, EventArgs e)
        {
            insertTable();
        }

        private void leftAlignBtn_Click(object sender, EventArgs e)
        {
            htmlEditor.SelectionAlignment = HorizontalAlignment.Left;
        }

        private void linkBtn_Click(object sender, EventArgs e)
        {
            linkToExternalResource();
        }

        private void newPageBtn_Click(object sender, EventArgs e)
        {
            linkToNewPage();
        }

        private void numberdLstBtn_Click(object sender, EventArgs e)
        {
            htmlEditor.SelectionNumbering = !htmlEditor.SelectionNumbering;
        }

        private void pasteBtn_Click(object sender, EventArgs e)
        {
            stripAndPaste();
        }

        private void removeFormattingBtn_Click(object sender, EventArgs e)
        {
            htmlEditor.ClearSelectionFormatting();
        }

        private void rightAlignBtn_Click(object sender, EventArgs e)
        {
            htmlEditor.SelectionAlignment = HorizontalAlignment.Right;
        }

        /// <summary>
        /// Only writes a debug line; the location-map change does not alter the editor.
        /// </summary>
        private void ScenarioTracker_LocationMapChanged(object sender, ScenarioObjectEventArgs e)
        {
            Debug.WriteLine("ContentEditor4>> I detect locationmap change: " + e.ChangedObject);
        }

        /// <summary>
        /// Re-applies toolbar and page-background colours after a style change.
        /// </summary>
        private void StyleConfiguration_StyleChanged(object sender, EventArgs e)
        {
            setButtonColours();
            this.htmlEditContainerPnl.BackColor = appManager.StyleConfiguration.ContentPageBackgroundColour;
        }

        /// <summary>
        /// Saves and then reloads the page from disk after updating the background colour.
        /// </summary>
        private void StyleConfiguration_StylesheetRelinkNeeded(object sender, EventArgs e)
        {
            this.htmlEditContainerPnl.BackColor = appManager.StyleConfiguration.ContentPageBackgroundColour;
            SaveContent();
            loadContentUrl();
        }

        private void underlineBtn_Click(object sender, EventArgs e)
        {
            EditorDocument.ExecCommand("Underline", false, null);
        }

        private void unlinkBtn_Click(object sender, EventArgs e)
        {
            EditorDocument.ExecCommand("unlink", false, null);
        }

        #region Edit control context menu

        /// <summary>
        /// Disposes the components container, which holds the context menus and tooltip, before the
        /// base class disposes the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Context-menu handlers call the same helpers as the matching toolbar buttons, so both
        /// paths behave alike.
        /// </summary>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyContent();
        }

        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CutContent();
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.stripAndPaste();
        }

        private void insertTableToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.insertTable();
        }

        private void linkToExternalResourceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.linkToExternalResource();
        }

        private void linkToANewPageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.linkToNewPage();
        }

        private void unlinkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EditorDocument.ExecCommand("unlink", false, null);
        }

        private void insertReportItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.insertReportItem();
        }

        private void insertReportSubmitButtonToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.insertReportSubmitBtn();
        }

        private void launchExternalEditorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.launchExternalEditor();
        }

        private void mediaInsertFromFileSystemMI_Click(object sender, EventArgs e)
        {
            InsertMediaFromFileSystem();
        }

        private void mediaInsertFromMediaLibraryMI_Click(object sender, EventArgs e)
        {
            InsertMediaFromMediaLibrary();
        }

        #endregion

        /// <summary>
        /// The live document cast to onlyconnect's document interface. Selection and command
        /// helpers use it without a null check, so they rely on a document having been loaded.
        /// </summary>
        public onlyconnect.IHTMLDocument2 EditorDocument
        {
            get
            {
                return (onlyconnect.IHTMLDocument2)this.htmlEditor.Document;
            }
        }

        /// <summary>
        /// Raised at the end of the BuilderMode setter, after the page has been reloaded for the
        /// new mode.
        /// </summary>
        public event EventHandler BuilderModeChangeComplete;

    }
}
