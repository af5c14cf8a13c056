/*
 * Builds one HTML document that describes the current scenario and writes it to a chosen file on a
 * thread-pool thread while a modal progress dialog is shown. BeginGenerateSchema stores the target
 * file and queues doGenerateSchema. That method gathers the scenario and its maps, locations,
 * items, actions, reports and report items, then appends a header, a table for each object type it
 * handles, a debriefing table and a footer into one StringBuilder. The per-type writers read each
 * object's content page, keep the text inside its body element, strip tags and list the image and
 * link targets. The file is written only after every object has been visited.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Text;
using System.Threading;
using ZenneNexPCommon;
using ZenneNexPCommon.Application;
using ZenneNexPCommon.Application.Core;
using Path = System.IO.Path;
using Action = ZenneNexPCommon.Application.Core.Action;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Utils;
using GalveZa.Application.Core;
using GalveZa.Application.Gui.Forms;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace GalveZa.Application.Utils {

    public class SchemaGenerator {
        /// <summary>
        /// Regular expression matching body tags - use ignore case and single-line
        /// </summary>
        private const string BodyTagRegularExpression = 
                "<body[^>]*>(?<innerHtml>.*)</body>";
        
        /// <summary>
        /// Markup fragments shared by all writers; each block is a table whose caption holds a
        /// label span and a name span.
        /// </summary>
        private const string CaptionStart = "<caption>";
        private static string CaptionEnd = "</caption>" + NwLn;
        private static string DocType = "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Strict//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-strict.dtd\">" + NwLn;
        private static string LabelSpanStart = "<span class='Label'>";
        private static string LabelSpanEnd = "</span>" + NwLn;
        private static string LocationMapTableHeaderRow = "<tr><th>Location List</th></tr>" + NwLn;
        /// <summary>
        /// The static constructor below always replaces this value with the inlined style sheet
        /// before the class is first used, so this link form is not emitted.
        /// </summary>
        private static string StyleSheet = "<link rel='stylesheet' type='text/css' href='schema.css' />";
        private static string NameSpanStart = "<span class='Name'>";
        private static string NameSpanEnd = "</span><br />" + NwLn;
        /// <summary>
        /// Static field initializers run in the order written. The fields above that append NwLn
        /// therefore see it as null and end with no line break, while the static constructor and
        /// every method see the real newline. Moving this declaration changes the generated markup.
        /// </summary>
        private static string NwLn = Environment.NewLine;
        private static string PossibleOptionsTableHeaderRow = "<tr><th>Name</th><th>Selected response</th><th>Not selected response</th><th>Score</th></tr>";
        private static string TableEnd = "</table>" + NwLn;
        private static string TableStart = "<table>" + NwLn;
        private static string Title = "<title>Scenario Schema</title>";
        /// <summary>
        /// Inlines the style sheet embedded in the assembly, so the generated file needs no
        /// separate schema.css beside it. If the resource is absent, the stream is null and the
        /// StreamReader constructor throws, so type initialization fails and the class cannot be
        /// used.
        /// </summary>
        static SchemaGenerator() 
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            using(StreamReader css = new StreamReader(
                    assembly.GetManifestResourceStream(
                        "GalveZa.Application.EmbeddedResources.Media.schema.css")))
            {
                StyleSheet = "<style type='text/css'>" + css.ReadToEnd() + "</style>" + NwLn;
            }
        }
        
        
        /// <summary>
        /// Source of the scenario data. Every writer reads the same ScenarioTracker, so parents and
        /// lists reflect the scenario current at generation time.
        /// </summary>
        private ApplicationManager appManager;
        /// <summary>
        /// Set by BeginGenerateSchema on the caller's thread and read by the worker when it writes,
        /// so it must be assigned before the work item is queued.
        /// </summary>
        private FileInfo outputFile = null;

        public SchemaGenerator(ApplicationManager appManager) {
            if(null == appManager) {
                throw new ArgumentNullException("appManger");
            }
            this.appManager = appManager;
        }

        /// <summary>
        /// Starts generation and blocks the caller in a modal dialog. The worker receives the
        /// dialog as its progress callback and reports Begin, text, Increment and End to it.
        /// </summary>
        public void BeginGenerateSchema(FileInfo outFile, IWin32Window parentWin) {
            if(null == outFile) {
                throw new ArgumentNullException("outFile");
            }
            outputFile = outFile;
            ProgressIndicator progressIndicator = new ProgressIndicator();
            // The dialog object is the work item's state. doGenerateSchema recovers it with an
            // "as" cast, so it must implement IProgressCallback.
            ThreadPool.QueueUserWorkItem(new WaitCallback(doGenerateSchema), progressIndicator);
            // ShowDialog does not return until the dialog closes, while the queued worker runs at
            // the same time on a pool thread.
            progressIndicator.ShowDialog(parentWin);
        }
    
        private void doGenerateSchema(Object status) {
            // The "as" cast yields null for any other state type. Only the finally block checks
            // for null; every other call assumes a callback.
            IProgressCallback callback = status as IProgressCallback;
            StringBuilder output = new StringBuilder();
            try {
                Scenario scen = appManager.ScenarioTracker.CurrentScenario;
                // Object order fixes the order of blocks in the page: scenario first, then maps,
                // locations, items, actions, reports and report items.
                ArrayList allObjects = new ArrayList();
                allObjects.Add(scen);
                allObjects.AddRange(appManager.ScenarioTracker.GetAllLocationMaps());
                allObjects.AddRange(appManager.ScenarioTracker.GetAllLocations());
                allObjects.AddRange(appManager.ScenarioTracker.GetAllItems());
                allObjects.AddRange(appManager.ScenarioTracker.GetAllActions());
                allObjects.AddRange(appManager.ScenarioTracker.GetAllReports());
                allObjects.AddRange(appManager.ScenarioTracker.GetAllReportItems());
                // One progress step per object, including reports that write nothing. For example,
                // 1 scenario, 2 maps, 5 locations and 3 items give a maximum of 11.
                int maxSteps = allObjects.Count;
                callback.Begin(0, maxSteps);
                
                writeHeader(output);
                // Each element is cast to ScenarioDataObject here, so every tracker list must hold
                // only such objects.
                foreach (ScenarioDataObject sdo in allObjects) {
                    writeScenarioObjectSchema(sdo, output, callback);
                }
                writeDebrief(output);
                writeFooter(output);
                
                callback.SetText("Schema generation done... writing to file.");
                try {
                    // Delete the existing schema file if any
                    if(outputFile.Exists) {
                        outputFile.Delete();
                    }
                    using (StreamWriter writer = new StreamWriter(outputFile.OpenWrite(), Encoding.UTF8)) {
                        writer.Write(output.ToString());
                    }
                } catch (Exception e) {
                    ErrorLogger.SharedLogError("Could not write to output file.", e);
                    // A write failure is logged and shown, but "Done." replaces this message
                    // straight after.
                    callback.SetText("Failed on writing to output file.");
                }
                callback.SetText("Done.");
            }
            catch (ThreadAbortException e) {
                ErrorLogger.SharedLogError("Error while generating schema.", e);
            }
            catch (ThreadInterruptedException e) {
                ErrorLogger.SharedLogError("Error while generating schema.", e);
            }
            finally {
                // End runs on every path out of the try, so the progress callback is always told
                // that generation finished.
                if (callback != null) {
                    callback.End();
                }   
            }
        }

        private void writeActionSchema(Action acn, StringBuilder output) {
            string parentPath = string.Empty;
            string cost = acn.Cost.ToString();
            string time = acn.Time.ToString();
            string parentName = string.Empty;
            ArrayList parentObjects = new ArrayList();
            // Actions can belong to locations or items. Both lists are searched as
            // IActionContainer and then read as INamed, so every element must implement both.
            parentObjects.AddRange(appManager.ScenarioTracker.GetAllLocations());
            parentObjects.AddRange(appManager.ScenarioTracker.GetAllItems());
            // The first container whose actions include this one becomes the parent. If none does,
            // the Parent row stays empty.
            foreach (IActionContainer parentObj in parentObjects) {
                if (parentObj.Actions().Contains(acn)) {
                    parentName = ((INamed) parentObj).Name;
                    break;
                }
            }
            string content = string.Empty;
            FileInfo fileInfo = new FileInfo(acn.ContentPageAbsolutePath);
            // A missing content page leaves the content empty. Only writeLocationSchema substitutes
            // placeholder text.
            try {
                using (StreamReader reader = fileInfo.OpenText()) {
                    content = reader.ReadToEnd();
                }
            } catch (FileNotFoundException) {
            } catch (DirectoryNotFoundException) {
            }
            // Greedy and single-line, the pattern spans from the first body tag to the last
            // closing body tag. With no match, the innerHtml group's Value is an empty string, so
            // the text and reference rows come out empty.
            Regex regex = new Regex(BodyTagRegularExpression, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Match match = regex.Match(content);
            string innerHtml = match.Groups["innerHtml"].Value;
            string actionText = HTMLUtils.RemoveAllTags(innerHtml);
            StringBuilder imageReferences = findImageReferences(innerHtml);
            StringBuilder fileReferences = findFileReferences(innerHtml);
            StringBuilder repItems = new StringBuilder();
            if (null != acn.Report) {
                foreach (ReportItem repItem in acn.Report.ReportItems) {
                    repItems.Append(NameSpanStart + repItem.Name + NameSpanEnd);
                }
            }
            // The action must derive from FeedbackScenDataObj, or the cast throws and the
            // exception leaves doGenerateSchema.
            string feedbackIfDone = ((FeedbackScenDataObj) acn).FeedbackIfDone;
            string feedbackIfNotDone = ((FeedbackScenDataObj) acn).FeedbackIfNotDone;
            
            StringBuilder prereqs = new StringBuilder();
            // count advances only when a display string is built. For three prereqs that all start
            // empty, the "is last" flag is false, false, true. If the first already has text, the
            // other two use count 1 and 2 against a Count of 3, and none gets true.
            int count = 1;
            foreach (Prereq req in acn.Prereqs) {
                if (req.DisplayString == "") {
                    // The built text is stored on the Prereq itself, so later schema runs and
                    // other callers reuse it instead of rebuilding it.
                    req.DisplayString = req.ConstructPrereqString(appManager.ScenarioTracker, (acn.Prereqs.Count == count));
                    count++;
                }
                prereqs.Append(req.DisplayString + "<br />" + NwLn);
            }
            
            output.Append("<table class='ActionBlock SchemaTbl'>");
            output.Append(CaptionStart);
            output.Append(LabelSpanStart + "Action: " + LabelSpanEnd);
            output.Append(NameSpanStart + acn.Name + NameSpanEnd);
            output.Append(CaptionEnd);
            // Parent
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Parent", parentName}));
            // Time
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Time", time}));
            // Cost
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Cost", cost}));
            // Text
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Text", actionText}));
            // Prerequisites
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Prerequisites", prereqs.ToString()}));
            // Images
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Images", imageReferences.ToString()}));
            // FileReferences
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Linked Resources", fileReferences.ToString()}));
            // Feedback if performed
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Feedback if performed", feedbackIfDone}));
            // Feedback if not performed
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Feedback if missed", feedbackIfNotDone}));
            // Report Items
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Report Items", repItems.ToString()}));
            
            output.Append(TableEnd);
        }

        /// <summary>
        /// Adds a debriefing block from the scenario's HTML/debrief.html, with the same text, image
        /// and link extraction as the other content pages.
        /// </summary>
        private void writeDebrief(StringBuilder output)
        {
            string content = string.Empty;
            FileInfo cpFile = new FileInfo(Path.Combine(Path.Combine(ApplicationManager.ScenarioDirectory, "HTML"), "debrief.html"));
            // No debrief page means no debriefing block at all. Unlike the per-object writers, a
            // page that exists but cannot be read throws.
            if(!cpFile.Exists) return;
            using (StreamReader reader = cpFile.OpenText()) {
               
                content = reader.ReadToEnd();
            }
            Regex regex = new Regex(BodyTagRegularExpression, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Match match = regex.Match(content);
            string innerHtml = match.Groups["innerHtml"].Value;
            string debriefText = HTMLUtils.RemoveAllTags(innerHtml);
            StringBuilder imageReferences = findImageReferences(innerHtml);
            StringBuilder fileReferences = findFileReferences(innerHtml);
            
            output.Append("<table class='DebriefBlock SchemaTbl'>" + NwLn);
            output.Append(CaptionStart);
            output.Append(LabelSpanStart + "Debriefing" + LabelSpanEnd);
            output.Append(CaptionEnd);
            // Text
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Text", debriefText}));
            // Images
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Images", imageReferences.ToString()}));
            // FileReferences
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Linked Resources", fileReferences.ToString()}));
            
            output.Append(TableEnd);
        }
        
        private void writeHeader(StringBuilder output) {
            output.Append(DocType);
            // StyleSheet already holds the inlined CSS, so the page head is complete without an
            // external file.
            output.Append("<html><head>" + Title + StyleSheet + "</head><body>" + NwLn);
        }
    
        private void writeItemSchema(Item itm, StringBuilder output) {      
            string isCollectable = itm.Collectable.ToString();
            string locationName = string.Empty;
            ArrayList locations = new ArrayList();
            locations.AddRange(appManager.ScenarioTracker.GetAllLocations());
            // The first location whose Items list holds this item is reported as its parent; an
            // item in no location gets an empty Parent row.
            foreach (Location loc in locations) {
                if (loc.Items.Contains(itm)) {
                    locationName = loc.Name;
                    break;
                }
            }
            
            string content = string.Empty;
            FileInfo fileInfo = new FileInfo(itm.ContentPageAbsolutePath);
            // A missing page or folder leaves content empty, which later gives empty Text, Images
            // and Linked Resources rows.
            try {
                using (StreamReader reader = fileInfo.OpenText()) {
                    
                    content = reader.ReadToEnd();
                }
            } catch (FileNotFoundException) {
            } catch (DirectoryNotFoundException) {
            }
            StringBuilder actionsList = new StringBuilder();
            foreach (Action act in itm.Actions()) {
                actionsList.Append(NameSpanStart + act.Name + NameSpanEnd);
            }
            StringBuilder repItems = new StringBuilder();
            if (null != itm.Report) {
                foreach (ReportItem repItem in itm.Report.ReportItems) {
                    repItems.Append(NameSpanStart + repItem.Name + NameSpanEnd);
                }
            }
            Regex regex = new Regex(BodyTagRegularExpression, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Match match = regex.Match(content);
            string innerHtml = match.Groups["innerHtml"].Value;
            StringBuilder imageReferences = findImageReferences(innerHtml);
            StringBuilder fileReferences = findFileReferences(innerHtml);
            string itmText = HTMLUtils.RemoveAllTags(innerHtml);
            // Items must derive from FeedbackScenDataObj as well, for the same reason as actions.
            string feedbackIfDone = ((FeedbackScenDataObj) itm).FeedbackIfDone;
            string feedbackIfNotDone = ((FeedbackScenDataObj) itm).FeedbackIfNotDone;

            StringBuilder prereqs = new StringBuilder();
            int count = 1;
            // Prereq display strings are built and cached exactly as in writeActionSchema,
            // including the count rule for the last flag.
            foreach (Prereq req in itm.Prereqs) {
                if (req.DisplayString == "") {
                    req.DisplayString = req.ConstructPrereqString(appManager.ScenarioTracker, (itm.Prereqs.Count == count));
                    count++;
                }
                prereqs.Append(req.DisplayString + "<br />" + NwLn);
            }
            
            output.Append("<table class='ItemBlock SchemaTbl'>" + NwLn);
            output.Append(CaptionStart);
            output.Append(LabelSpanStart + "Item: " + LabelSpanEnd);
            output.Append(NameSpanStart + itm.Name + NameSpanEnd);
            output.Append(CaptionEnd);
            // Parent
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Parent", locationName}));
            // Is Collectible
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Collectable", isCollectable}));
            // Text
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Text", itmText}));
            // Prerequisites
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Prerequisites", prereqs.ToString()}));
            // Images
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Images", imageReferences.ToString()}));
            // File References
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Linked Resources", fileReferences.ToString()}));
            // Actions
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Actions", actionsList.ToString()}));
            // Feedback if examined
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Feedback if examined", feedbackIfDone}));
            // Feedback if missed
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Feedback if missed", feedbackIfNotDone}));
            // Report Items
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Report Items", repItems.ToString()}));
            
            output.Append(TableEnd);
        }

        private void writeFooter(StringBuilder output) {
            output.Append("</body></html>");
        }
        
        
        private void writeScenarioObjectSchema(ScenarioDataObject sdo, 
                                               StringBuilder output, 
                                               IProgressCallback callback) 
        {
            // Once the user aborts, every remaining object returns here without progress or
            // output. doGenerateSchema still writes the partial document to the file.
            if(callback.IsAborting) { return; }
            if (sdo is INamed) {
                callback.SetText(string.Format("Writing schema for {0} ... ", 
                                               ((INamed) sdo).Name));
            } else {
                callback.SetText(string.Format("Writing schema for object id: {0} ... ", 
                                               sdo.UniqueID));
            }
            // The step is counted before the type dispatch, so even reports, which write nothing,
            // advance the progress bar.
            callback.Increment(1);
            // The first matching "is" test wins, so this order decides the block for an object
            // that matches more than one type.
            if (sdo is Scenario) {
                writeScenarioSchema((Scenario) sdo, output);
            } else if (sdo is LocationMap) {
                writeLocationMapSchema((LocationMap) sdo, output);
            } else if (sdo is Location) {
                writeLocationSchema((Location) sdo, output);
            } else if (sdo is Item) {
                writeItemSchema((Item) sdo, output);
            } else if (sdo is Action) {
                writeActionSchema((Action) sdo, output);
            } else if (sdo is Report) {
                // Reports get no block of their own; their report items appear through the Report
                // Items rows and their own blocks.
                return; // not used
            } else if (sdo is ReportItem) {
                writeReportItemSchema((ReportItem) sdo, output);
            } else {
                // Error
                throw new ApplicationException("Unrecognised scenario data object, UniqueId: " + sdo.UniqueID);
            }
        }
        
        private void writeLocationMapSchema(LocationMap locMap, StringBuilder output) {
            StringBuilder locList = new StringBuilder();
            // All location names are joined into one cell, one name span per line, under a single
            // header row.
            foreach (Location loc in locMap.GetAllLocations()) {
                locList.Append(NameSpanStart + loc.Name + NameSpanEnd);
            }
            output.Append("<table class='LocationMapBlock SchemaTbl'>" + NwLn);
            output.Append(CaptionStart);
            output.Append(LabelSpanStart + "LocationMap: " + LabelSpanEnd);
            output.Append(NameSpanStart + locMap.Name + NameSpanEnd);
            output.Append(CaptionEnd);
            // Locs in map
            output.Append(LocationMapTableHeaderRow);
            output.Append(HTMLUtils.ConstructTableRow(new string[] {locList.ToString()}));
            output.Append(TableEnd);
        }

        private void writeLocationSchema(Location loc, StringBuilder output) {
            string parentPath = "TODO";
            string envPath = loc.EnvironmentImageWebPath;
            string locText = "";
            string feedbackIfDone = ((FeedbackScenDataObj) loc).FeedbackIfDone;
            string feedbackIfNotDone = ((FeedbackScenDataObj) loc).FeedbackIfNotDone;
            string content = string.Empty;
            
            bool locationContentFileOk = true;
            FileInfo fileInfo;
            // Only a missing file is turned into placeholder text here. Other read errors, such as
            // a missing folder, leave this method.
            try {
                fileInfo = new FileInfo(loc.ContentPageAbsolutePath);
                using(StreamReader reader = fileInfo.OpenText())
                {
                    content = reader.ReadToEnd();
                }
            } catch (FileNotFoundException) {
                locationContentFileOk = false;
            }
            
            string innerHtml = "";
            if(locationContentFileOk)
            {
                Regex regex = new Regex(BodyTagRegularExpression, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                Match match = regex.Match(content);
                innerHtml = match.Groups["innerHtml"].Value;
            } else {
                // The placeholder contains no tags, so it passes through tag removal unchanged and
                // the image and link searches find nothing.
                innerHtml = "No Content";
            }
            locText = HTMLUtils.RemoveAllTags(innerHtml);
            StringBuilder itemsList = new StringBuilder();
            foreach (Item itm in loc.Items) {
                itemsList.Append(NameSpanStart + itm.Name + NameSpanEnd);
            }
            StringBuilder actionsList = new StringBuilder();
            foreach (Action act in loc.Actions()) {
                actionsList.Append(NameSpanStart + act.Name + NameSpanEnd);
            }
            StringBuilder repItems = new StringBuilder();
            if (null != loc.Report) {
                foreach (ReportItem repItem in loc.Report.ReportItems) {
                    repItems.Append(NameSpanStart + repItem.Name + NameSpanEnd);
                }
            }
            StringBuilder imageReferences = findImageReferences(innerHtml);
            StringBuilder fileReferences = findFileReferences(innerHtml);
            
            StringBuilder prereqs = new StringBuilder();
            int count = 1;
            // Same build-and-cache rule for prereq display strings as in the action and item
            // writers.
            foreach (Prereq req in loc.Prereqs) {
                if (req.DisplayString == "") {
                    req.DisplayString = req.ConstructPrereqString(appManager.ScenarioTracker, (loc.Prereqs.Count == count));
                    count++;
                }
                prereqs.Append(req.DisplayString + "<br />" + NwLn);
            }
            
            output.Append("<table class='LocationBlock SchemaTbl'>" + NwLn);
            output.Append(CaptionStart);
            output.Append(LabelSpanStart + "Location: " + LabelSpanEnd);
            output.Append(NameSpanStart + loc.Name + NameSpanEnd);
            output.Append(CaptionEnd);
            // Background
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Background", envPath}));
            // Text
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Text", locText}));
            // Prerequisites
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Prerequisites", prereqs.ToString()}));
            // Images
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Images", imageReferences.ToString()}));
            // File References
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Linked Resources", fileReferences.ToString()}));
            // Items
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Items", itemsList.ToString()}));
            // Actions
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Actions", actionsList.ToString()}));
            // Feedback if visited
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Feedback if visited", feedbackIfDone}));
            // Feedback if not visited
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Feedback if missed", feedbackIfNotDone}));
            // Report Items
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Report Items", repItems.ToString()}));
            
            output.Append(TableEnd);
        }
        
        private void writeReportItemSchema(ReportItem repItm, StringBuilder output) {
            string parentPath = "TODO";
            string repItemType = "";
            // Translates the enum into a display label; any value not listed leaves the Type row
            // empty.
            switch (repItm.Type) {
                case ReportItemType.Singleline:
                    repItemType = "Singleline";
                    break;
                case ReportItemType.Multiline:
                    repItemType = "Multiline";
                    break;
                case ReportItemType.Multichoice:
                    repItemType = "Multichoice";
                    break;
                case ReportItemType.Checked:
                    repItemType = "Checked choice";
                    break;
                default: break; // won't happen
            }
            StringBuilder repOptions = new StringBuilder();
            // Checked and multichoice items list their options, and all other types show a sample
            // solution, so exactly one of those two rows appears.
            bool hasOptions = ((ReportItemType.Checked == repItm.Type) ||
                               (ReportItemType.Multichoice == repItm.Type));
            if (hasOptions) {
                // The options table is built separately and placed inside a single cell of the
                // outer block, so it appears as a nested table.
                repOptions.Append(TableStart);
                repOptions.Append(PossibleOptionsTableHeaderRow);
                foreach (ReportItemMultiOption repItemOption in repItm.GetUserMultiResponses()) {
                    // Each option gives one row with four cells: name span, selected response,
                    // not-selected response and score.
                    repOptions.Append(HTMLUtils.ConstructTableRow(new string[] {NameSpanStart + repItemOption.Name + NameSpanEnd, 
                                                                                repItemOption.SelectedResponse,
                                                                                repItemOption.NotSelectedResponse,
                                                                                repItemOption.Score.ToString()}));
                }
                repOptions.Append(TableEnd);
            } else {
            }
            output.Append("<table class='ReportItemBlock SchemaTbl'>" + NwLn);
            output.Append(CaptionStart);
            output.Append(LabelSpanStart + "ReportItem: " + LabelSpanEnd);
            output.Append(NameSpanStart + repItm.Name + NameSpanEnd);
            output.Append(CaptionEnd);
            // Question
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Header", repItm.Question}));
            // Type of report item
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Type", repItemType}));
            // Whether score should be shown
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Show scores", repItm.ShowScores.ToString()}));
            //  options
            if (hasOptions) {
                output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Possible options", repOptions.ToString()}));
            } else {
                // Single-line and multi-line items have no options, so the stored sample solution
                // is shown instead.
                output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Sample solution", repItm.SampleSolution}));
            }
            output.Append(TableEnd);
        }
        
        private void writeScenarioSchema(Scenario scen, StringBuilder output) {
            string parentPath = string.Empty;
            string timePeriod = scen.Deadline.Subtract(scen.StartDate).ToString();
            string budget = scen.Budget.ToString();
            // The scenario block shows only start date, deadline and budget, each formatted by
            // ToString in the current culture.
            output.Append("<table class='ScenarioBlock SchemaTbl'>" + NwLn);
            output.Append(CaptionStart);
            output.Append(LabelSpanStart + "Scenario: " + LabelSpanEnd);
            output.Append(NameSpanStart + scen.Name + NameSpanEnd);
            output.Append(CaptionEnd);
            // Startdate
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Startdate", scen.StartDate.ToString()}));
            // Deadline
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Deadline", scen.Deadline.ToString()}));
            // Budget
            output.Append(HTMLUtils.ConstructHeadedTableRow(new string[] {"Budget", budget}));
            output.Append(TableEnd);
        }

        private StringBuilder findImageReferences(string html) {
            StringBuilder output = new StringBuilder();
            // Captures the double-quoted value after src in each img tag, case-insensitive. For
            // example, `<img alt="x" src="pics/a.png">` adds "pics/a.png<br />". With no match the
            // result is empty.
            Regex regex = new Regex("<img[^>]*src=[^\"]*\"(?<imagename>[^\"]+)\"[^>]*>",  RegexOptions.IgnoreCase | RegexOptions.Singleline);
            MatchCollection matches = regex.Matches(html);
            foreach (Match match in matches) {
                output.Append(match.Groups["imagename"].Value + "<br />");
            }
            return output;
        }

        private StringBuilder findFileReferences(string html) {
            StringBuilder output = new StringBuilder();
            // Same approach for anchors: `<a href="docs/guide.pdf">` adds "docs/guide.pdf<br />".
            // Each match adds one line, so a link that appears twice is listed twice.
            Regex regex = new Regex("<a[^>]*href=[^\"]*\"(?<filename>[^\"]+)\"[^>]*>",  RegexOptions.IgnoreCase | RegexOptions.Singleline);
            MatchCollection matches = regex.Matches(html);
            foreach (Match match in matches) {
                output.Append(match.Groups["filename"].Value + "<br />");
            }
            return output;
        }
    }
}
