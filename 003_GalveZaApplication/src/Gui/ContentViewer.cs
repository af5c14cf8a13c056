using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Web;
using System.IO;
using System.Diagnostics;


using AxSHDocVw;
using mshtml;

using ZenneNexPCommon.Application.Core;
using ZenneNexPCommon.Application.Utils;
using ZenneNexPCommon.Application.Context;

using HtmlEditor;

namespace GalveZa.Application.Gui
{
	/// <summary>
	/// Shows the page for the tracker's current location, item or action in an embedded browser,
	/// and reworks each loaded document (debrief feedback, locked report choices).
	/// </summary>
	public class ContentViewer : System.Windows.Forms.UserControl, ITest, IDocHostUIHandler, ZenneNexPCommon.Application.Context.IRequireAppMan
	{

		#region fields

		string currentContentUrl;

		private ApplicationManager appManager;
		private AxSHDocVw.AxWebBrowser axWebBrowser1;
		private ScenarioDataObject currentLocationData;
		private ZenneNexPCommon.Application.Core.ScenarioDataObject currentDataObj;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
		private System.ComponentModel.IContainer components;

		#endregion fields

		#region Properties

		public string CurrentContentUrl
		{
			get { return currentContentUrl; }
			set 
			{
				currentContentUrl = value;
				// Every assignment navigates, even to the same URL, so this also serves as a
				// reload.
				this.loadUrl(value);
			}
		}

		#endregion Properties

		public ContentViewer()
		{
			
			InitializeComponent();
		}


		public void DisplayDebrief()
		{
			FileInfo fi = new FileInfo(Path.Combine(Path.Combine(ApplicationManager.ScenarioDirectory, "HTML"), "debrief.html"));
			this.CurrentContentUrl = fi.FullName;
		}

		public void SetAppManager(ApplicationManager appMan)
		{
			this.appManager = appMan;
			appManager.ScenarioTracker.LocationChanged += new ZenneNexPCommon.Application.Context.ScenarioTracker.ScenarioObjectChangeEventHandler(contenteditor_OnLocationChange);
			appManager.ScenarioTracker.ActionChanged += new ZenneNexPCommon.Application.Context.ScenarioTracker.ScenarioObjectChangeEventHandler(contenteditor_OnActionChange);
			appManager.ScenarioTracker.ItemChanged += new ZenneNexPCommon.Application.Context.ScenarioTracker.ScenarioObjectChangeEventHandler(contenteditor_OnItemChange);
		}

		public bool ZenneNexIsApplicationHost() // For PBL Interactive
		{
			return true;
		}



		public void Reload()
		{
			this.loadUrl(this.currentContentUrl);
		}


		private void loadUrl(string url) 
		{
			try 
			{
				Object o = null;
			    Object contentUrl = url;
			    // A null or empty URL shows a blank page instead of reaching Navigate2.
			    if (url == null || url == "") 
				{
			       contentUrl = "about:blank";
			    }
			    
			    axWebBrowser1.Navigate2(ref contentUrl, ref o, ref o, ref o, ref o);
			    
			    
			} 
			catch (Exception ex) 
			{
				// Navigation failures go only to debug output; the previous page stays shown.
				System.Diagnostics.Debug.WriteLine(ex);
			}
		}

		private void setLocationControls(Location loc)
		{
			if(loc != this.appManager.ScenarioTracker.CurrentLocation)
			{
				this.currentLocationData = loc;
				this.currentDataObj = this.currentLocationData;
				this.CurrentContentUrl = loc.ContentPageAbsolutePath;
			}
		}


		private bool iHtmlElementIsReportItemTagged(mshtml.IHTMLElement htmlElement)
		{
			return htmlElement.id != string.Empty && htmlElement.id.StartsWith("ReportItm_");
		}


		private string cleanUserInput(string userInput)
		{

			if(userInput == null) return "";
			
			string data = userInput;
			
			data = HttpUtility.HtmlEncode(data);
			data = HTMLUtils.ConvertPlainTextNewLinesToHtml(data);
			
			return data;
		}

		/// <summary>
		/// Runs on every DocumentComplete. The UI handler is set on each new document because it is
		/// attached to that document, not to the browser.
		/// </summary>
		private void axWebBrowser1_DocumentComplete(object sender, AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEvent e)
		{
			mshtml.IHTMLDocument2 ihtmlDocument = (mshtml.IHTMLDocument2)this.axWebBrowser1.Document;
			if(ihtmlDocument != null)
			{
				((ICustomDoc)ihtmlDocument).SetUIHandler(this);
				this.CheckDebriefPage();
			}

			// This runs even when the document is null; rejigReportItems checks for that itself.
			this.rejigReportItems();
		}


		/// <summary>
		/// For a report container whose report has earlier submissions, ticks and disables every
		/// multiple-choice option with AccumulateChoices that was checked in any of them. With item
		/// "Q1" and option "B", the checkbox named "ReportItm_Q1_B" is ticked.
		/// </summary>
		private void rejigReportItems()
		{
			

			// is the current data object a report container? if not bail.
			if(!(this.currentDataObj is ZenneNexPCommon.Application.Core.IReportContainer))
				return;

			ZenneNexPCommon.Application.Core.IReportContainer reportContainer = (ZenneNexPCommon.Application.Core.IReportContainer)this.currentDataObj;

			// Container must have a report bound to it, if not bail
			if(null == reportContainer.Report)
				return;


			// find if there is any submitted reports that match an report bound
			// to the report container. If not bail.
			ArrayList relevantSubmits = new ArrayList();

			foreach(ZenneNexPCommon.Application.Core.ReportSubmission subm in this.appManager.ScenarioTracker.SubmittedReports)
			{
				ZenneNexPCommon.Application.Core.ReportSubmission reportSubmission = subm;
				if(reportContainer.Report.UniqueID == reportSubmission.ReportUID)
				{
					relevantSubmits.Add(reportSubmission);
				} // else - irrelevant submit.
			} // end of foreach

			if(0 == relevantSubmits.Count)
				return;

			IHTMLDocument2 doc = this.axWebBrowser1.Document as IHTMLDocument2;
			if(null == doc) 
				return;



			// go through each report item, for each multichoice option check to see 
			// if it was choosen in a previous report submit and we need to accumulate choices.
			foreach(ZenneNexPCommon.Application.Core.ReportItem reportItem in reportContainer.Report.ReportItems)
			{
				// if report item isnt multichoice or doesnt have accumulate choices, its
				// of no concern.
				if(reportItem.Type != ZenneNexPCommon.Application.Core.ReportItem.ReportItemType.MultipleChoice
					|| !reportItem.AccumulateChoices)
				{ // no need to accumulate then do nothing.
				}
				else
				{
					// apparently we do have to accumulate. We've already established what
					// reports we must accumulate from, we now need to go into the html document
					// we've been shown and match up any checked options that are subjected
					// to accumulation.
					ArrayList chosenOptionsToDisplay = new ArrayList();

					foreach(ZenneNexPCommon.Application.Core.ReportSubmission subm in relevantSubmits)
					{
						ZenneNexPCommon.Application.Core.ReportSubmission reportSubmission = subm;
						
						// a report submission takes a number of completed report items, for
						// each completed report item that matches up with the multiple choice
						// element we are actually dealing with, check to see if any options are
						// selected, if they are add them to the chosen options to display.
						foreach(ZenneNexPCommon.Application.Core.CompletedReportItem compItem in reportSubmission.CompletedReportItems)
						{
							if(compItem.Name != reportItem.Name) continue;
							
							foreach(ZenneNexPCommon.Application.Core.CompletedMultichoiceOption completedOption in compItem.CompletedMultiChoices)
							{
								if(!completedOption.Checked) continue;
								
								// Options are collected as a union over all submissions, so each
								// name is applied once even if checked in several.
								if(!chosenOptionsToDisplay.Contains(completedOption.Name))
								{ // haven't encountered this chosen option, add to the list
									// to display linked to the currently open document.
									chosenOptionsToDisplay.Add(completedOption.Name);
								}
							} // end of foreach completedOption
						} // end of foreach compItem
					} // end of foreach subm




					// we now have to wander into the html document that is being displayed,
					// find the checkboxes of the chosen options in each form, check them
					// and grey them out.
					foreach(string chosenOptionName in chosenOptionsToDisplay)
					{
						// A new enumerator is needed for each option because the previous one has
						// already been run to its end.
						IEnumerator formenum = doc.forms.GetEnumerator();
						System.Diagnostics.Debug.WriteLine(chosenOptionName);
						while(formenum.MoveNext())
						{
							IHTMLFormElement formElement = (IHTMLFormElement)formenum.Current;
							// item(name, 0) returns the first element with that name in this form.
							// Elements that are not inputs cast to null and are skipped.
							IHTMLInputElement checkBox = formElement.item("ReportItm_" + reportItem.Name + "_" + chosenOptionName, 0) as IHTMLInputElement;
							if(null == checkBox)
								continue;
							
							checkBox.@checked = true;
							checkBox.disabled = true;
						}
					} // end of foreach

				} // end of user wants to accumulate
			} // end of foreach that wanders through all report items looking for
			  // multichoice options that have accumulate choices = true
			
		}



		/// <summary>
		/// Adds tailored feedback to the end of the body when the loaded URL contains the debrief
		/// file path, compared without regard to case. Each load of the page adds it once, since a
		/// reload brings a fresh document. Non-HTML documents throw here, and the exception is
		/// swallowed.
		/// </summary>
		private void CheckDebriefPage() 
		{
			try
			{
				mshtml.IHTMLDocument2 doc = this.axWebBrowser1.Document as mshtml.IHTMLDocument2;


				string debriefFilePath = Path.Combine(ApplicationManager.ScenarioDirectory, "HTML");
				debriefFilePath = Path.Combine(debriefFilePath, "debrief.html");

				if(doc.url.ToLower().IndexOf(debriefFilePath.ToLower()) != -1)
				{ 
					//we are looking at the debrief document, so we need to add tailored feedback
					doc.body.insertAdjacentHTML("beforeEnd", this.appManager.DebriefManager.TailoredFeedbackHtml);
				}
			}
			catch(Exception)
			{
				// not a valid document type probably an image or the like
			}

		}


		#region Scenario Tracker control event handlers

		private void contenteditor_OnActionChange(object sender, ZenneNexPCommon.Application.Context.ScenarioObjectEventArgs e)
		{

			System.Diagnostics.Debug.WriteLine("ContentViewer>> I detect action change: " + e.ChangedObject);

			ZenneNexPCommon.Application.Core.Action a = e.ChangedObject as ZenneNexPCommon.Application.Core.Action;

			// Action.Empty means the action was cleared. The view then falls back to the current
			// item, or to the location if there is no item.
			if(a != ZenneNexPCommon.Application.Core.Action.Empty)
			{
				this.currentDataObj = a;
				this.CurrentContentUrl = a.ContentPageAbsolutePath;
			}
			else
			{
				if(this.appManager.ScenarioTracker.CurrentItem != Item.Empty)
				{
					this.currentDataObj = appManager.ScenarioTracker.CurrentItem;
					this.CurrentContentUrl = this.appManager.ScenarioTracker.CurrentItem.ContentPageAbsolutePath;
				}
				else
				{
					// currentLocationData is set only in setLocationControls, so this pairs the
					// location's page with the data object last stored there.
					this.currentDataObj = this.currentLocationData;
					this.CurrentContentUrl = this.appManager.ScenarioTracker.CurrentLocation.ContentPageAbsolutePath;
				}
			}
		}

		private void contenteditor_OnItemChange(object sender, ZenneNexPCommon.Application.Context.ScenarioObjectEventArgs e)
		{
			System.Diagnostics.Debug.WriteLine("ContentViewer>> I detect item change: " + e.ChangedObject);

			Item item = e.ChangedObject as Item;

			if(item != Item.Empty)
			{
				this.currentDataObj = item;
				this.CurrentContentUrl = item.ContentPageAbsolutePath;
			}
			else
			{
				this.currentDataObj = this.currentLocationData;
				this.CurrentContentUrl = this.appManager.ScenarioTracker.CurrentLocation.ContentPageAbsolutePath;
			}
		}

		private void contenteditor_OnLocationChange(object sender, ZenneNexPCommon.Application.Context.ScenarioObjectEventArgs e)
		{
			System.Diagnostics.Debug.WriteLine("ContentViewer>> I detect location change: " + e.ChangedObject);
			// This is a hard cast, so a non-Location object throws here.
			Location loc = (Location)e.ChangedObject;
			
			this.setLocationControls(loc);
		}


		#endregion

		#region Component Init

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

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContentViewer));
			this.axWebBrowser1 = new AxSHDocVw.AxWebBrowser();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			((System.ComponentModel.ISupportInitialize)(this.axWebBrowser1)).BeginInit();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// axWebBrowser1
			// 
			this.axWebBrowser1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.axWebBrowser1.ContextMenuStrip = this.contextMenuStrip1;
			this.axWebBrowser1.Enabled = true;
			this.axWebBrowser1.Location = new System.Drawing.Point(0, 0);
			this.axWebBrowser1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWebBrowser1.OcxState")));
			this.axWebBrowser1.Size = new System.Drawing.Size(672, 328);
			this.axWebBrowser1.TabIndex = 0;
			this.axWebBrowser1.DocumentComplete += new AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEventHandler(this.axWebBrowser1_DocumentComplete);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																								this.printToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(153, 48);
			// 
			// printToolStripMenuItem
			// 
			this.printToolStripMenuItem.Name = "printToolStripMenuItem";
			this.printToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.printToolStripMenuItem.Text = "Print";
			this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
			// 
			// ContentViewer
			// 
			this.ContextMenuStrip = this.contextMenuStrip1;
			this.Controls.Add(this.axWebBrowser1);
			this.Name = "ContentViewer";
			this.Size = new System.Drawing.Size(672, 328);
			((System.ComponentModel.ISupportInitialize)(this.axWebBrowser1)).EndInit();
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region IDocHostUIHandler implmentation	

		public uint ShowContextMenu(uint dwID, ref mshtml.tagPOINT ppt, [MarshalAs(UnmanagedType.IUnknown)] object pcmdtReserved, [MarshalAs(UnmanagedType.IDispatch)] object pdispReserved)
		{
			// Returning S_OK tells MSHTML the host handled the menu, so the browser's own context
			// menu is not shown.
			return 0;
		}
		public void GetHostInfo(ref DOCHOSTUIINFO pInfo)
		{
		}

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

		public uint TranslateAccelerator(ref tagMSG lpmsg, ref Guid pguidCmdGroup, uint nCmdID)
		{
			// S_FALSE leaves every key for MSHTML to handle as usual.
			return 1; //S_FALSE
		}


		public void GetOptionKeyPath(ref string pchKey, uint dw)
		{
		}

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

		public void TranslateUrl(uint dwTranslate, ref ushort pchURLIn, IntPtr ppchURLOut)
		{
		}

		public void FilterDataObject(System.Windows.Forms.IDataObject pDO, ref System.Windows.Forms.IDataObject ppDORet)
		{
		}
		#endregion

		private void printToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.PrintContent();
		}

		public void PrintContent()
		{
			// DODEFAULT lets the browser decide whether to show the print dialog.
			this.axWebBrowser1.ExecWB(SHDocVw.OLECMDID.OLECMDID_PRINT, SHDocVw.OLECMDEXECOPT.OLECMDEXECOPT_DODEFAULT); 
		}
	}
}
