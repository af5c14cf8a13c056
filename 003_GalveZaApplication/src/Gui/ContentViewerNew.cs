/*
 * Hosts a web browser that shows scenario content pages and collects report answers typed into
 * them. After SetAppManager, changes reported by ScenarioTracker pick the page to show: the
 * changed action first, then the current item, then the location. Each pick records the matching
 * data object in currentDataObj and navigates through the CurrentContentUrl setter. When a
 * document finishes loading, the control registers itself as the MSHTML UI handler. It then
 * appends tailored feedback if the page is the debrief page, and ticks and locks multichoice boxes
 * that were checked in earlier submissions of the same report. When navigation starts while the
 * focused element is reportSubmitBtn, ProcessReportSubmit reads the page's inputs and textareas
 * into a ReportSubmission, hands it to the tracker, writes feedback HTML to temp.html and loads
 * that file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using mshtml;
using SHDocVw;
using System.Web;

using ZenneNexPCommon.Application.Core;

using Path = System.IO.Path;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Utils;
using GalveZa.Application.Utils;
using System.Diagnostics;
using Action = ZenneNexPCommon.Application.Core.Action;

namespace GalveZa.Application.Gui
{
	/// <summary>
	/// Implements IDocHostUIHandler so MSHTML can use this control for UI callbacks and for
	/// window.external, and implements IRequireAppMan to receive the ApplicationManager.
	/// </summary>
	public class ContentViewerNew : System.Windows.Forms.UserControl, IRequireAppMan, IDocHostUIHandler
	{
		private System.ComponentModel.IContainer components = null;
		private WebBrowser webBrowser1;
		private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem printToolStripMenuItemToolStripMenuItem;
        private WebBrowser WebBrowser1;
        private ToolStripMenuItem printToolStripMenuItem;
		
		public ContentViewerNew()
		{
			//
			// Required for Windows Forms Designer support
			//
			InitializeComponent();
		}
        #region Properties
		/// <summary>
		/// Last URL assigned through CurrentContentUrl; Reload navigates back to it.
		/// </summary>
		string currentContentUrl;
		public string CurrentContentUrl
		{
			get { return currentContentUrl; }
			// Every assignment navigates at once, even when the value is unchanged, so assigning
			// the property is how the handlers below switch pages.
			set
			{
				currentContentUrl = value;
				this.loadUrl(value);
			}
		}

	
		/// <summary>
		/// Stays null until SetAppManager runs; the tracker handlers, the debrief check and report
		/// submission all read it.
		/// </summary>
		ApplicationManager appManager = null;
        #endregion

		#region Clean up any resources being used.

		/// <summary>
		/// webBrowser1 sits in Controls, so base.Dispose releases it; only the designer container
		/// is released here.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.printToolStripMenuItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(448, 371);
            this.webBrowser1.TabIndex = 0;
            this.webBrowser1.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser1_Navigating);
            this.webBrowser1.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printToolStripMenuItemToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip2";
            this.contextMenuStrip1.Size = new System.Drawing.Size(203, 26);
            // 
            // printToolStripMenuItemToolStripMenuItem
            // 
            this.printToolStripMenuItemToolStripMenuItem.Name = "printToolStripMenuItemToolStripMenuItem";
            this.printToolStripMenuItemToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.printToolStripMenuItemToolStripMenuItem.Text = "printToolStripMenuItem";
            this.printToolStripMenuItemToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItemToolStripMenuItem_Click);
            // 
            // ContentViewerNew
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.webBrowser1);
            this.Name = "ContentViewerNew";
            this.Size = new System.Drawing.Size(448, 371);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Calls Navigate directly, so it skips loadUrl's mapping of an empty URL to about:blank
        /// and its exception catch.
        /// </summary>
        public void Reload()
        {
            this.webBrowser1.Navigate(CurrentContentUrl);
        }

        /// <summary>
        /// Builds &lt;ScenarioDirectory&gt;\HTML\debrief.html; with ScenarioDirectory "C:\S" that
        /// gives "C:\S\HTML\debrief.html", the same path CheckDebriefPage looks for.
        /// </summary>
        public void DisplayDebrief()
        {
            FileInfo debriefInfo = new FileInfo(
                Path.Combine(
                Path.Combine(ApplicationManager.ScenarioDirectory, "HTML"),
                "debrief.html"));
            // The setter already starts navigation, and Reload then issues a second Navigate to
            // the same path.
            this.CurrentContentUrl = debriefInfo.FullName;
            this.Reload();
        }
        /// <summary>
        /// Prints the document currently loaded, through the browser's own print path; the context
        /// menu item calls this.
        /// </summary>
        public void PrintContent()
        {
            this.webBrowser1.Print();
        }

		#region IDocHostUIHandler implmentation	

		/// <summary>
		/// Returning 0 (S_OK) tells MSHTML the host has handled the menu, so the browser's own
		/// context menu is not shown.
		/// </summary>
		public uint ShowContextMenu(uint dwID, ref mshtml.tagPOINT ppt, [MarshalAs(UnmanagedType.IUnknown)] object pcmdtReserved, [MarshalAs(UnmanagedType.IDispatch)] object pdispReserved)
		{
			return 0;
		}
		/// <summary>
		/// Leaves pInfo as MSHTML supplied it, so the host adds no display flags.
		/// </summary>
		public void GetHostInfo(ref DOCHOSTUIINFO pInfo)
		{
		}

		/// <summary>
		/// This method and the empty ones after it leave MSHTML's default behaviour in place.
		/// </summary>
		public void ShowUI(uint dwID, IntPtr pActiveObject, IntPtr pCommandTarget, IntPtr pFrame, IntPtr pDoc)
		{
		}

		public void HideUI()
		{
		}

		public void UpdateUI()
		{
		}

		public void EnableModeless(int fEnable)
		{
		}

		public void OnDocWindowActivate(int fActivate)
		{
		}

		public void OnFrameWindowActivate(int fActivate)
		{
		}

		public void ResizeBorder(ref tagRECT prcBorder, [MarshalAs(UnmanagedType.Interface)] IntPtr pUIWindow, int fRameWindow)
		{
		}

		/// <summary>
		/// S_FALSE tells MSHTML the host did not handle the keystroke, so the browser processes it
		/// itself.
		/// </summary>
		public uint TranslateAccelerator(ref tagMSG lpmsg, ref Guid pguidCmdGroup, uint nCmdID)
		{
			return 1; //S_FALSE
		}


		/// <summary>
		/// Leaves pchKey unchanged, so no host-specific option key is supplied.
		/// </summary>
		public void GetOptionKeyPath(ref string pchKey, uint dw)
		{
		}

		/// <summary>
		/// Leaves ppDropTarget unchanged, so the browser keeps its own drop target.
		/// </summary>
		public void GetDropTarget([MarshalAs(UnmanagedType.Interface)] IntPtr pDropTarget, [MarshalAs(UnmanagedType.Interface)] ref IntPtr ppDropTarget)
		{
		}

		/// <summary>
		/// Page script that reads window.external gets this control, for example to call
		/// ZenneNexIsApplicationHost.
		/// </summary>
		public void GetExternal([MarshalAs(UnmanagedType.IDispatch)] out object ppDispatch)
		{
			//Give out ourselves as the external interface
			ppDispatch = this;
		}

		/// <summary>
		/// Leaves the URL untranslated.
		/// </summary>
		public void TranslateUrl(uint dwTranslate, ref ushort pchURLIn, IntPtr ppchURLOut)
		{
		}

		/// <summary>
		/// Leaves ppDORet unset, so clipboard and drag data objects pass through unfiltered.
		/// </summary>
		public void FilterDataObject(System.Windows.Forms.IDataObject pDO, ref System.Windows.Forms.IDataObject ppDORet)
		{
		}
		#endregion

		/// <summary>
		/// Each call adds the three handlers again, so two calls would make every tracker change
		/// navigate twice.
		/// </summary>
		public void SetAppManager(ApplicationManager appMan)
		{
			appManager = appMan;
			
			appManager.ScenarioTracker.LocationChanged += new ScenarioTracker.ScenarioObjectChangeEventHandler(contenteditor_OnLocationChange);
			appManager.ScenarioTracker.ActionChanged += new ScenarioTracker.ScenarioObjectChangeEventHandler(contenteditor_OnActionChange);
			appManager.ScenarioTracker.ItemChanged	+= new ScenarioTracker.ScenarioObjectChangeEventHandler(contenteditor_OnItemChange);
		}
        /// <summary>
        /// Last Location accepted by setLocationControls; the action and item handlers fall back to
        /// it when nothing more specific is selected.
        /// </summary>
        ScenarioDataObject currentLocationData = null;
        /// <summary>
        /// Data object whose page is on screen; rejigReportItems and ProcessReportSubmit read its
        /// report through IReportContainer.
        /// </summary>
        ScenarioDataObject currentDataObj = null;
        /// <summary>
        /// Priority is the changed action, then the tracker's current item, then the location. For
        /// example, clearing the action while an item is selected shows the item's page.
        /// </summary>
        private void contenteditor_OnActionChange(object sender, ScenarioObjectEventArgs e)
        {
            Debug.WriteLine("ContentViewer>> I detect action change: " + e.ChangedObject);
            // The fallbacks are taken only when the changed object equals Action.Empty.
            Action newAction = e.ChangedObject as Action;

            if (newAction != Action.Empty)
            {
                currentDataObj = newAction;
                this.CurrentContentUrl = newAction.ContentPageAbsolutePath;
            }
            else
            {
                if (appManager.ScenarioTracker.CurrentItem != Item.Empty)
                {
                    currentDataObj = appManager.ScenarioTracker.CurrentItem;
                    this.CurrentContentUrl = appManager.ScenarioTracker.CurrentItem.ContentPageAbsolutePath;
                }
                else
                {
                    // The data object comes from the cached location, while the URL comes from the
                    // tracker's CurrentLocation.
                    currentDataObj = currentLocationData;
                    this.CurrentContentUrl = appManager.ScenarioTracker.CurrentLocation.ContentPageAbsolutePath;
                }
            }
        }

		// this function is set to be an event handler of the changed Item event
		private void contenteditor_OnItemChange(object sender, ScenarioObjectEventArgs e)
		{
            Debug.WriteLine("ContentViewer>> I detect item change: " + e.ChangedObject);
            // Same pattern as the action handler, one level down: a real item is shown, and
            // Item.Empty falls back to the location.
            Item newItem = e.ChangedObject as Item;

            if (newItem != Item.Empty)
            {
                currentDataObj = newItem;
                this.CurrentContentUrl = newItem.ContentPageAbsolutePath;
            }
            else
            {
                currentDataObj = currentLocationData;
                this.CurrentContentUrl = appManager.ScenarioTracker.CurrentLocation.ContentPageAbsolutePath;
            }
		}

		// this function is set to be an event handler of the changed location event
		private void contenteditor_OnLocationChange(object sender, ScenarioObjectEventArgs e)
		{
            Debug.WriteLine("ContentViewer>> I detect location change: " + e.ChangedObject);
            // This is a direct cast, unlike the as casts in the other handlers, so a ChangedObject
            // that is not a Location throws InvalidCastException.
            Location newLoc = (Location)e.ChangedObject;
            setLocationControls(newLoc);
		}

		/// <summary>
		/// Acts only when loc differs from the tracker's CurrentLocation under the != operator;
		/// when they are equal, neither the cache nor the page changes.
		/// </summary>
		private void setLocationControls (Location loc)
		{
            if (loc != appManager.ScenarioTracker.CurrentLocation)
            {
                currentLocationData = loc;
                currentDataObj = currentLocationData;
                this.CurrentContentUrl = loc.ContentPageAbsolutePath;
            }
		}

        /// <summary>
        /// Encoding comes before newline conversion so that the markup the conversion adds is not
        /// escaped. For example, "a&lt;b" followed by a newline first becomes "a&amp;lt;b" plus the
        /// newline, and only then is the newline converted.
        /// </summary>
        private string cleanUserInput(string userInput)
        {
            if (userInput == null) return "";
            // if the user's input is null set it to empty
            string resp = userInput;

            // encode the user input so it doesn't contain code
            resp = System.Web.HttpUtility.HtmlEncode(resp);

            // convert new lines to html paragraphs
            resp = HTMLUtils.ConvertPlainTextNewLinesToHtml(resp);
            return resp;
        }

        /// <summary>
        /// Called after each load. It returns quietly when the data object has no report, when the
        /// report has no earlier submissions, or when there is no DOM.
        /// </summary>
        private void rejigReportItems()
        {
            
            if (!(this.currentDataObj is IReportContainer)) return;
            IReportContainer reportContainer = (IReportContainer)this.currentDataObj;
            if (null == reportContainer.Report) return;
            // check to see if this report has already been submitted
            ArrayList matchingReports = new ArrayList();
            // Several earlier submissions can match, because each SubmitReport call adds one more
            // with the same ReportUID.
            foreach (ReportSubmission submRep in appManager.ScenarioTracker.SubmittedReports)
            {
                ReportSubmission s2 = submRep;
                
                if (reportContainer.Report.UniqueID == s2.ReportUID)
                {
                    matchingReports.Add(s2);
                }
            }
            if (0 == matchingReports.Count) return;
            

            // get the web page
            IHTMLDocument2 ihtmlDocument2 = this.webBrowser1.Document?.DomDocument as IHTMLDocument2;
            if (null == ihtmlDocument2) return;
            // we have a match!
            // match the items in the match report with items here
            foreach (ReportItem reportItem in reportContainer.Report.ReportItems)
            {
                // Leaves everything except multichoice items that accumulate choices.
                if ( reportItem.Type != 3 || !reportItem.AccumulateChoices) continue;
                // Type 3 are multichoice questions
                ArrayList checkedBoxList = new ArrayList();
                foreach (ReportSubmission submRep in matchingReports)
                {
                    ReportSubmission s2 = submRep;

                    foreach (CompletedReportItem cRepItem in s2.CompletedReportItems)
                    {
                        if( cRepItem.Name != reportItem.Name ) continue;
                        // we're looking for the matching report item
                        foreach (CompletedMultichoiceOption multiOptA in cRepItem.CompletedMultiChoices)
                        {
                            // go through all the checked answers
                            if (!multiOptA.Checked) continue;
                            // Builds the union of checked options across submissions. If one
                            // submission checked A and a later one checked A and B, the list is
                            // [A, B].
                            if (checkedBoxList.Contains(multiOptA.Name)) continue;
                            checkedBoxList.Add(multiOptA.Name);
                        }
                        
                    }
                }
                // match the checkbox on this page with all the ones checked on the other page
                foreach (string checkBoxName in checkedBoxList)
                {
                    // A new enumerator is taken for each option name, so every form on the page is
                    // searched for every name.
                    IEnumerator fEnum = ihtmlDocument2.forms.GetEnumerator();
                    Debug.WriteLine(checkBoxName);
                    while (fEnum.MoveNext())
                    {
                        IHTMLFormElement fromElem = (IHTMLFormElement)fEnum.Current;
                        // Looks up the first element named ReportItm_<item>_<option>; for item
                        // "Q1" and option "Yes" that is "ReportItm_Q1_Yes". The as cast turns a
                        // non-input element into null.
                        IHTMLInputElement form = fromElem.item("ReportItm_" + reportItem.Name + "_" + checkBoxName, 0) as IHTMLInputElement;
                        if (null == form) continue;

                        // The box is ticked and also disabled, so earlier answers cannot be
                        // unticked on this page.
                        form.@checked = true;
                        form.disabled = true;
                        
                    }
                }
            }
        }
        #region Navigating

        /// <summary>
        /// A null or empty URL loads about:blank. A Navigate exception is only written to debug
        /// output, so the previous page stays.
        /// </summary>
        private void loadUrl(string url)
        {
            try
            {
                // load the url into the editor and into the webbrowser
                string oUrl = url;
                if ( url == null || url == "" )
                {
                    oUrl = "about:blank";
                }
                webBrowser1.Navigate(oUrl);
            }
            catch (System.Exception err)
            {
                Debug.WriteLine(err);
            }
        }

        /// <summary>
        /// Runs on every completed load. The UI handler is set again each time because every new
        /// document needs its own registration.
        /// </summary>
        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            IHTMLDocument2 ihtmlDocument2 = this.webBrowser1.Document?.DomDocument as IHTMLDocument2;
            if (null != ihtmlDocument2)
            {
                ((ICustomDoc)ihtmlDocument2).SetUIHandler((IDocHostUIHandler)(object)this);
                // The tailored feedback is appended before rejigReportItems runs. rejigReportItems
                // runs even without a DOM and returns at its own null check.
                CheckDebriefPage();
            }
            // if this page has a report, fix up the items
            rejigReportItems();
        }

        /// <summary>
        /// Matches when the document URL contains the debrief path, ignoring case. Any exception,
        /// for example a null document or appManager, is swallowed and the page is left as loaded.
        /// </summary>
        private void CheckDebriefPage()
        {
            try
            {
                IHTMLDocument2 ihtmlDocument2 = this.webBrowser1.Document?.DomDocument as IHTMLDocument2;
                string debriefTest = System.IO.Path.Combine(ZenneNexPCommon.Application.Context.ApplicationManager.ScenarioDirectory, "HTML");
                debriefTest = System.IO.Path.Combine(debriefTest, "debrief.html");

                // we're on the debrief
                if (ihtmlDocument2.url.ToLower().IndexOf(debriefTest.ToLower()) != -1)
                {
                    // beforeEnd adds the feedback as the last content of the body. Each load of
                    // the debrief page adds it once to the fresh document.
                    ihtmlDocument2.body.insertAdjacentHTML("beforeEnd", this.appManager.DebriefManager.TailoredFeedbackHtml);
                }
            }
            catch (Exception)
            {
                
            }
        }
        #endregion

        /// <summary>
        /// Handler for the context menu's print item.
        /// </summary>
        private void printToolStripMenuItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PrintContent();
        }

        /// <summary>
        /// Throws ApplicationException when the data object has no report container or no report.
        /// Otherwise it returns true, even if showing the feedback fails.
        /// </summary>
        public bool ProcessReportSubmit()
        {
            Debug.WriteLine("ContentViewer>> Processing report submission.");
            IReportContainer reportContaner = this.currentDataObj as IReportContainer;
            if (null == reportContaner)
            {
                throw new ApplicationException("Could not obtain report container from data object.");
            }
            // get the report object
            Report currentReport = reportContaner.Report;
            if (null == currentReport)
            {
                throw new ApplicationException("Could not obtain report from data object.");
            }
            // this is what we populate then return so we can insert it into the Scenario objects
            ReportSubmission userSubmittedReport = new ReportSubmission(currentReport);

            // Inputs are read first and textareas second; both map to report items by element Id.
            HtmlElementCollection input_elements = webBrowser1.Document.GetElementsByTagName("input");

            // gather user input into the report submission
            // ignore submit type - these are submit buttons
            // Input type is mapped directly from the name in the ReportItm_NAMEOFITEM format in the forms
            foreach (object objA in input_elements)
            {
                // manually cast - bad form :)
                HtmlElement a = (HtmlElement)objA;
                // check attributes of item
                string type = a.GetAttribute("type");
                string answer = a.GetAttribute("value");

                // Submit buttons carry no answer.
                if (type == "submit") { continue; }
                // Removes every "ReportItm_" from the Id, so "ReportItm_Q1" gives "Q1". Radio and
                // checkbox inputs must share their item's Id to reach it.
                string inputName = a.Id.Replace("ReportItm_", "");
                ReportItem reportItm = currentReport.GetReportItemByName(inputName);
                // For text, radio and checkbox inputs these lookups must find an item, because the
                // results are used without a null check.
                CompletedReportItem completedReportItem = userSubmittedReport.GetReportItemByName(inputName);
                
                // A text answer is stored twice: an HTML-encoded copy appended to UserAnswer, and
                // the decoded raw value in UserResponse.
                if (type == "text")
                {
                    // text type is an input type txt
                    if (completedReportItem.UserAnswer == null)
                        completedReportItem.UserAnswer = new List< string>();
                    completedReportItem.UserAnswer.Add(cleanUserInput(answer));
                    completedReportItem.UserResponse = HttpUtility.HtmlDecode(answer);
                }
                else if( type == "radio" || type == "checkbox" ) // multichoice
                {
                    // remove the Html (used by multichoice when displayed on page)
                    string remHtml = HttpUtility.HtmlDecode(answer);
                    // The value is decoded and HTML codes are turned into characters so it
                    // compares equal to the option text stored in the report.
                    remHtml = HTMLUtils.ConvertHtmlCodesToSpecialChars(remHtml);

                    ReportItemMultiOption selectedOption = reportItm.GetMultiOption(remHtml);
                    CompletedMultichoiceOption completedMultiOption = completedReportItem.GetMultiOption(remHtml);

                    // A value with no matching option is logged, and only this input is skipped.
                    if (null == completedMultiOption)
                    {
                        ErrorLogger.SharedLogError("A corresponding multichoice option couldn't be found.");
                        continue;
                    }
                    // work out checked based on attribues of a
                    completedMultiOption.Checked = (a.GetAttribute("checked") != null ? Convert.ToBoolean(a.GetAttribute("checked")) : false);
                    // get and store the response
                    completedMultiOption.Feedback = completedMultiOption.Checked ? selectedOption.SelectedResponse : selectedOption.NotSelectedResponse;
                }
            }


            // now go through the other type of input
            HtmlElementCollection textArea_elements = webBrowser1.Document.GetElementsByTagName("textarea");
            // Textareas are keyed by Id in the same way as the inputs, but only their encoded
            // response is kept.
            foreach (object objB in textArea_elements)
            {
                HtmlElement a = (HtmlElement)objB;
                // check attributes of item
                string type = a.GetAttribute("type");
                string response = a.GetAttribute("value");
                

                // if this is a submitt button ignore it
                if (type == "submit") { continue; }


                string inputName = a.Id.Replace("ReportItm_", "");
                ReportItem reportItm = currentReport.GetReportItemByName(inputName);
                CompletedReportItem completedReportItem = userSubmittedReport.GetReportItemByName(inputName);
                // if this is a textarea populate the user response
                if (type == "textarea")
                {
                    // For a textarea, UserResponse receives the encoded text.
                    completedReportItem.UserResponse = cleanUserInput(response);
                }
            }

            // got to link the report submission into the Scenario information
            this.appManager.ScenarioTracker.SubmitReport(userSubmittedReport);
            
            // if there is no error in the report submission display the feedback
            string tempFile = Path.Combine(ZenneNexPCommon.Application.Context.ApplicationManager.ScenarioDirectory, "temp.html");
            // The scenario stylesheet path is passed into the feedback HTML. temp.html is
            // overwritten on each submission because StreamWriter(path) truncates the file.
            FileInfo cssFileInfo = new FileInfo(Path.Combine(ApplicationManager.ScenarioDirectory, "scenario.css"));
            try
            {
                using (StreamWriter tfStream = new StreamWriter(tempFile))
                {
                    tfStream.Write(userSubmittedReport.GetUserFeedbackHtml( cssFileInfo));
                }
                // The feedback page replaces the report page through loadUrl, which also changes
                // the page that Reload would not return to.
                this.loadUrl("file://" + tempFile);
            }
            catch (Exception ex)
            {
                // The report has already been handed to SubmitReport by this point, so a display
                // failure leaves it submitted; the user sees a localized error.
                ZenneNexPCommon.Application.Utils.ErrorLogger.SharedLogError("Failed to load report feedback: ", ex);
                new MessageBoxUtils(TopLevelControl, appManager).ShowErrorBox(appManager.GetLangString("CouldNotShowReportFeedback"));
            }

            return true;
        }

        /// <summary>
        /// A submit is detected by the focused element's name when navigation starts. The report is
        /// processed before the navigation goes on, and the navigation is not cancelled here.
        /// </summary>
        private void webBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            if (sender is WebBrowser)
            {
                HtmlDocument doc = (sender as WebBrowser).Document;

                if (doc != null && doc.ActiveElement != null)
                {
                    string name = doc.ActiveElement.Name;

                    if (name == "reportSubmitBtn")
                    {
                        ProcessReportSubmit();
                    }
                }
            }
        }


    }
}
