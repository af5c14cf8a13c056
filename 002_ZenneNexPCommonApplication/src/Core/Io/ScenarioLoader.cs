#define PLAYER
#define DEBUG

namespace ZenneNexPCommon.Application.Core.Io
{
    #region Using

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Xml;

    using ICSharpCode.SharpZipLib.Zip;

    using ZenneNexPCommon.Application.Context;
    using ZenneNexPCommon.Application.EmbeddedResources;
    using ZenneNexPCommon.Application.Utils;

    using Resources=ZenneNexPCommon.Application.EmbeddedResources.Resources;

    #endregion

    /// <summary>
    /// This class holds the "static" methods that are responsible for all interaction between outside file sources (e.g., the original pb application, disk, etc.) and the scenario object.
    /// </summary>
    public class ScenarioLoader
    {
        #region Extension Constants

        // this one doesn't follow the pattern because of all the other places this extension is hardcoded
        // we can't tell because sblips were encrypted in a way that distinguished them from pblips, which was
        // the primary way of determining unlocked scenarios until game details support was incorporated
        public const string LockedExtension1 = ".pblip";
        /// <summary>
        /// Locked packages are zip archives opened with the built-in password; unlocked ones are
        /// read as plain zips, and both are extracted the same way.
        /// </summary>
        public const string LockedExtension2 = ".sblip";
        public const string UnlockedExtension1 = ".scenario";
        public const string UnlockedExtension2 = ".pblib";
        public const string UnlockedExtension3 = ".sblib";

        #endregion

        #region Scenario Constants
        #region Unspecified

        #endregion

        #region Images



        #endregion

        #region Videos

        #endregion
        #region Attributes
        /// <summary>
        /// Applied to every zip stream only when PLAYER is defined, through setZipPassword.
        /// </summary>
        internal const string LockedScenZipPass = "ZIP_PASSWORD_PLACEHOLDER";
        #endregion

        #region Items


        #endregion
        #endregion
        #region Public Event Handlers

        /// <summary>
        /// The method that handles update progress requests.
        /// </summary>
        private static ScenarioIOProgressEventHandler _progressChanged;

        /// <summary>
        /// Subscribe to this event to receive updates when the player's internal operations tasks ("IO process") begins, updates, or ends.
        /// </summary>
        public static event ScenarioIOProgressEventHandler ProgressChanged
        {
            // Synchronized accessors lock on the type, so concurrent subscribe and unsubscribe
            // calls cannot lose a handler from the multicast delegate.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _progressChanged += value; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _progressChanged -= value; }
        }

        #endregion

        #region Main STATIC public methods

        /// <summary>
        /// Raises the ProgressChanged event.
        /// </summary>
        /// <param name="e"></param>
        private static void FireProgressChanged(ScenarioIOProgressEventArgs e)
        {
            // The delegate is read twice, so a handler removed on another thread between the check
            // and the call can leave it null.
            if (_progressChanged != null) _progressChanged(e);
        }

        /// <summary>
        /// Creates the folder tree, then writes the default stylesheet and config; a failure
        /// writing either is logged and does not stop the rest, so the returned Scenario may lack
        /// those files on disk.
        /// </summary>
        public static Scenario LoadNewScenario(string workingDirectory)
        {
            var workingDirInfo = new DirectoryInfo(workingDirectory);

            // create payback directories
            createScenarioDirectoryStructure(workingDirInfo);

            // save default scenario.css
            try
            {
                using (var stream = new StreamReader(typeof(ScenarioLoader).Assembly.GetManifestResourceStream("ZenneNexPCommon.Application.EmbeddedResources.Media.scenario.css")))
                using (var streamWriter = new StreamWriter(Path.Combine(workingDirInfo.FullName, "scenario.css"), false))
                {
                    streamWriter.Write(stream.ReadToEnd());
                }
            }
            catch (Exception e)
            {
                ErrorLogger.SharedLogError("Could not save stylesheet. ", e);
            }

            // save default scenario.xml
            try
            {
                using (var stream = new StreamReader(typeof(ScenarioLoader).Assembly.GetManifestResourceStream("ZenneNexPCommon.Application.EmbeddedResources.Media.scenario.config.xml")))
                using (var streamWriter = new StreamWriter(Path.Combine(workingDirInfo.FullName, "scenario.config.xml"), false))
                {
                    streamWriter.Write(stream.ReadToEnd());
                }
            }
            catch (Exception e)
            {
                ErrorLogger.SharedLogError("Could not save scenario config. ", e);
            }

            // Helpers and the debrief page are written to ApplicationManager.ScenarioDirectory,
            // not to workingDirectory, so they only land beside the new files when the two are the
            // same folder.
            ensureHelpersExist();
            makeDebriefPage();

            return new Scenario();

        }

        /// <summary>
        /// This method is responsible for returning a working copy of a scenario for the app to consume.
        /// It does this by:
        ///  - extracting the contents of a scenFile to the workingDir
        ///  - instantiating a scenario object from the extracted bits
        /// </summary>
        /// <returns></returns>
        public static Scenario LoadScenario(string scenarioFile)
        {
            return LoadScenario(null, scenarioFile);
        }

        /// <summary>
        /// Throws ArgumentException for a missing or zero-length file and for any extension other
        /// than the five listed; the extension match is case-sensitive, so ".PBLIP" is rejected.
        /// </summary>
        public static Scenario LoadScenario(string workingDirectory, string scenarioFile)
        {
            var scenarioFileInfo = new FileInfo(scenarioFile);
            if (!scenarioFileInfo.Exists) throw new ArgumentException("Non-existant scenario file.");
            if (1 > scenarioFileInfo.Length) throw new ArgumentException("Invalid scenario file.");

            // did we get a working inDir? If not default one
            if (null == workingDirectory) workingDirectory = ApplicationManager.ScenarioDirectory;

            // unlocked versions?
            if (UnlockedExtension1 == scenarioFileInfo.Extension
                || UnlockedExtension2 == scenarioFileInfo.Extension
                || UnlockedExtension3 == scenarioFileInfo.Extension)
            {
                // do something with filepath
                return loadUnlockedScenario(workingDirectory, scenarioFileInfo);
            }
            
            else if (LockedExtension1 == scenarioFileInfo.Extension || LockedExtension2 == scenarioFileInfo.Extension)
            {
                // do something totally different
                return loadLockedScenario(workingDirectory, scenarioFileInfo);
            }

            // We shouldn't be here. This is a precondition because this method is specific to loading Scenarios, not scenarioData.
            else throw new ArgumentException("Invalid scenario filename.");
        }

        // helper methods for LoadScenario

        private static Scenario loadUnlockedScenario(string workingDirectory, FileInfo scenarioFileInfo)
        {
            // Extract scenario data files to working dir
            extractZip(workingDirectory, scenarioFileInfo);
            // Helpers are rewritten after extraction so packaged copies of the same file names are
            // always replaced by the embedded versions.
            ensureHelpersExist();

            // import the scenario data file
            var scenarioDataFile = new FileInfo(Path.Combine(workingDirectory, "scenario.xml"));
            // Returns null when scenario.xml is missing or fails to parse; that null is returned
            // to the caller.
            var scenario = LoadScenarioData(scenarioDataFile);
            if (null == scenario) return null;

            // check for scenarios that have been last played in an older version, and convert them
            var lastSavedAppVersion = getLastSavedAppVersion(scenario);
            // A missing or unparsable version attribute skips the upgrade entirely, so such
            // scenarios keep their pages as extracted.
            if (lastSavedAppVersion != null) updateOldScenarios(workingDirectory, lastSavedAppVersion);

            return scenario;
        }

        private static Version getLastSavedAppVersion(Scenario s)
        {
            Version lastSavedAppVersion = null;
            try
            {
                // Throws on a missing attribute or text such as "1" that Version cannot parse;
                // those parse failures are the exceptions caught below.
                lastSavedAppVersion = new Version(Convert.ToString(s.Attributes["lastsavedbyappversion"]));
            }
            catch (Exception exc)
            {
                // Only parsing failures are absorbed; anything else is rethrown so the load fails.
                if (!(exc is ArgumentOutOfRangeException ||
                    exc is ArgumentNullException ||
                    exc is ArgumentException ||
                    exc is OverflowException ||
                    exc is FormatException)) throw exc;

                lastSavedAppVersion = null;
                ErrorLogger.SharedLogError("Unable to detemine lastsavedappversion", exc);
            }
            return lastSavedAppVersion;
        }

        private static Scenario loadLockedScenario(string workingDirectory, FileInfo scenarioFileInfo)
        {
            extractZip(workingDirectory, scenarioFileInfo);
            ensureHelpersExist();

            var scenarioDataFile = new FileInfo(Path.Combine(workingDirectory, "scenario.xml"));
            return LoadScenarioData(scenarioDataFile);
        }

        // The goal of this method is to make any modifications necessary to content created in an older version of the app
        // to make the scenario playable in this version of the app and ONLY this version of the app
        private static void updateOldScenarios(string workingDirectory, Version lastSavedAppVersion)
        {
            // The HTML scripts contenscript.js, HTMLEngine, and the associated editor scripts were completely replaced in b3376,
            // so this if block is only needed for files made by older versions.
            if (3377 > lastSavedAppVersion.Build)
            {
                // Reads the pages from the working directory the scenario was extracted to.
                var dInfo = new DirectoryInfo(Path.Combine(workingDirectory, "HTML"));
                var htmlFiles = new List<FileInfo>(dInfo.GetFiles("*.htm*"));
                foreach (var htmlFile in htmlFiles)
                {
                    // The debrief page is regenerated from the embedded template and must keep its
                    // exact markup.
                    if ("debrief.html" == htmlFile.Name)
                    {
                        // skip the debrief.html file
                        continue;
                    }

                    // Every "</head>" gets the contentscript.js include, so a page with two head
                    // closings would get two includes.
                    var rxHeadTagEnd = new Regex("</head>", RegexOptions.IgnoreCase);
                    var contents = File.ReadAllText(htmlFile.FullName, Encoding.UTF8);

                    // clean contents because swf file paths could be broken
                    try
                    {
                        // Repair runs before the script include and button rewrite so those
                        // regexes see the normalized markup; a repair failure aborts the whole
                        // upgrade.
                        contents = HTMLEngineCommon.CleanAndRepairHtml(contents);
                    }
                    catch (ApplicationException appExc)
                    {
                        ErrorLogger.SharedLogError("Exception while updating old scenario", appExc);
                        throw appExc;
                    }

                    contents = rxHeadTagEnd.Replace(contents, "<script src=\"../contentscript.js\" type='text/javascript'></script></head>");

                    // all report pages from previous editors need to be changed to utilize new onclick handler for validation
                    var rx_ReportSubmitBtn = new Regex("<input[^>]+reportSubmitBtn.*?>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    // Replaces the whole input tag, dropping any other attributes the old button
                    // carried.
                    contents = rx_ReportSubmitBtn.Replace(contents, "<input onclick=\"if(self.reportFormSubmitClick) return reportFormSubmitClick();\" type=\"submit\" value=\"Submit\" name=\"reportSubmitBtn\" />");

                    File.WriteAllText(htmlFile.FullName, contents, Encoding.UTF8);
                }
            }
        }

        /// <summary>
        /// Only IOException is caught, so a missing embedded image or a GDI+ save error propagates
        /// to the loader.
        /// </summary>
        private static void ensureHelpersExist()
        {
            try
            {
                // Writes into the HTML and Media subfolders, which must already exist; otherwise
                // the DirectoryNotFoundException is logged and later helpers are skipped.
                File.WriteAllText(Path.Combine(ApplicationManager.ScenarioDirectory, "contentscript.js"), EmbeddedResources.Resources.contentscript);
                File.WriteAllBytes(Path.Combine(Path.Combine(ApplicationManager.ScenarioDirectory, "HTML"), "FLVPlayer_Progressive.swf"), EmbeddedResources.Resources.FLVPlayer_Progressive);
                File.WriteAllBytes(Path.Combine(Path.Combine(ApplicationManager.ScenarioDirectory, "HTML"), "Clear_Skin_3.swf"), EmbeddedResources.Resources.Clear_Skin_3);
                File.WriteAllBytes(Path.Combine(Path.Combine(ApplicationManager.ScenarioDirectory, "HTML"), "xspf_player_slim.swf"), EmbeddedResources.Resources.xspf_player_slim);
                File.WriteAllText(Path.Combine(Path.Combine(ApplicationManager.ScenarioDirectory, "HTML"), "xspf_player_license.txt"), EmbeddedResources.Resources.xspf_player_license);

                AddDefaultContentImages();

                // the debrief header is added here so that it is automatically aligned to the new default
                AddDefaultDebriefHeaderImage();
            }
            catch (IOException ioExc)
            {
                ErrorLogger.SharedLogError("Could not write helper file", ioExc);
            }
        }

        private static void AddDefaultContentImages()
        {
            // A null resource stream is allowed; the image is then simply not written, and
            // disposing null in using is a no-op.
            Stream resStream;
            using (resStream = typeof(ScenarioLoader).Assembly.GetManifestResourceStream("ZenneNexPCommon.Application.EmbeddedResources.Media.headerDefault.jpg"))
            {
                if (resStream != null)
                {
                    using (var image = Image.FromStream(resStream))
                    {
                        var outDir = Path.Combine(ApplicationManager.ScenarioDirectory, "Media");
                        // Save with no format picks the encoder from the decoded image's raw
                        // format, not from the ".jpg" name.
                        image.Save(Path.Combine(outDir, "headerDefault.jpg"));
                    }
                }
            }

            resStream = typeof(ScenarioLoader).Assembly.GetManifestResourceStream("ZenneNexPCommon.Application.EmbeddedResources.Media.InfoDefault.gif");
            try
            {
                if (resStream != null)
                {
                    using (var image = Image.FromStream(resStream))
                    {
                        var outDir = Path.Combine(ApplicationManager.ScenarioDirectory, "Media");
                        image.Save(Path.Combine(outDir, "InfoDefault.gif"));
                    }
                }
            }
            finally
            {
                if (resStream != null) resStream.Dispose();
            }
        }

        /// <summary>
        /// Overwrites any debriefDefault.jpg on every load so the header always matches the current
        /// default.
        /// </summary>
        private static void AddDefaultDebriefHeaderImage()
        {
            using (var resStream = typeof(ScenarioLoader).Assembly.GetManifestResourceStream("ZenneNexPCommon.Application.EmbeddedResources.Media.debriefDefault.jpg"))
            {
                if (resStream != null)
                {
                    using (var image = Image.FromStream(resStream))
                    {
                        var outDir = Path.Combine(ApplicationManager.ScenarioDirectory, "Media");
                        image.Save(Path.Combine(outDir, "debriefDefault.jpg"));
                    }
                }
            }
        }

        #region Refactored helper methods

        private static void createScenarioDirectoryStructure(DirectoryInfo workingDirInfo)
        {
            // create payback directories
            workingDirInfo.Create();
            // CreateSubdirectory succeeds if the folder already exists, so calling this on an
            // existing tree is harmless.
            workingDirInfo.CreateSubdirectory("Media");
            workingDirInfo.CreateSubdirectory("HTML");
        }

        /// <summary>
        /// An open failure is wrapped and thrown, unlike extraction errors, which the stream
        /// overload only logs.
        /// </summary>
        private static void extractZip(string destination, FileInfo source)
        {
            FileStream fileStream;
            try
            {
                fileStream = source.OpenRead();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to open zip file.", ex);
            }

            extractZip(destination, fileStream);
        }

        /// <summary>
        /// Never throws for extraction problems: all errors, including the summary
        /// ApplicationException, are caught and logged, so callers go on to read whatever was
        /// extracted.
        /// </summary>
        public static void extractZip(string destination, Stream sourceStream)
        {
            // unzip
            ZipInputStream zipinputstream = null;
            try
            {
                // source file to ZipInputStream
                zipinputstream = new ZipInputStream(sourceStream);
                // Compiled away unless PLAYER is defined; then encrypted entries cannot be read
                // and each fails at its write step.
                setZipPassword(zipinputstream);

                // calculate progress
                double sourceSize = sourceStream.Length;
                double totalCompletedSize = 0;
                bool zipErrored = false;

                // We use the entry to reveal what should be here, its dir, and name so we can make the dir and extract the file
                ZipEntry zipentry;
                while (null != (zipentry = zipinputstream.GetNextEntry()))
                {
                    // Archives saved on Windows name their entries with backslashes.
                    var entryName = zipentry.Name.Replace('\\', '/');
                    var entryDir = Path.GetDirectoryName(entryName);
                    var entryFileName = Path.GetFileName(entryName);

                    totalCompletedSize += zipentry.CompressedSize;

                    // entries must resolve to a location inside the destination folder
                    var entryDirPath = Path.Combine(destination, entryDir);
                    var outFile = Path.Combine(destination, entryName);
                    // Entries such as "..\\x.htm" or rooted names resolve outside the destination
                    // and are skipped, only marking the extraction as failed.
                    if (!isInsideDirectory(destination, entryDirPath) || !isInsideDirectory(destination, outFile))
                    {
                        zipErrored = true;
                        continue;
                    }

                    // Create the directory so we can make the file...
                    Directory.CreateDirectory(entryDirPath);
                    
                    // Write out to file
                    if (String.Empty != entryFileName)
                    {
                        FileStream fstream = null;
                        try
                        {
                            if (File.Exists(outFile))
                            {
                                // If deletion fails the error is recorded but File.Create still
                                // tries to overwrite.
                                if (!IOUtils.DeleteFile(outFile))
                                    zipErrored = true;
                            }

                            fstream = File.Create(outFile);

                            const int bufferSize = 2048;
                            var size = bufferSize;
                            var data = new byte[bufferSize];
                            while (true)
                            {
                                size = zipinputstream.Read(data, 0, data.Length);
                                if (size > 0)
                                {
                                    fstream.Write(data, 0, size);
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            zipErrored = true;
                            // Failures for one entry do not stop later entries; the reader moves
                            // on at the next GetNextEntry.
                            ErrorLogger.SharedLogError("Could not write to file " + destination + zipentry.Name, e);
                        }
                        finally
                        {
                            if (null != fstream) fstream.Close();
                        }
                    }

                    // fire progress event
                    FireProgressChanged(new ScenarioIOProgressEventArgs(Convert.ToInt32((totalCompletedSize / sourceSize * 100))));
                }

                if (zipErrored)
                {
                    throw new ApplicationException("One or more errors occurred while extracting this zip. Not all files may have been successfully extracted.");
                }

            }
            catch (Exception e)
            {
                ErrorLogger.SharedLogError("Error while extracting zip.", e);
            }
            finally
            {
                if (null != zipinputstream)
                {
                    ((Stream) zipinputstream).Close();
                }
            }
        }

        /// <summary>
        /// Compares full paths case-insensitively and requires a separator after the base, so
        /// "C:\\dataX" is not inside "C:\\data". A null or empty base means the current directory.
        /// </summary>
        private static bool isInsideDirectory(string baseDirectory, string path)
        {
            var fullBase = Path.GetFullPath(String.IsNullOrEmpty(baseDirectory) ? Directory.GetCurrentDirectory() : baseDirectory)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            var fullPath = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return String.Equals(fullPath, fullBase, StringComparison.OrdinalIgnoreCase)
                || fullPath.StartsWith(fullBase + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }

        [Conditional("PLAYER")]
        private static void setZipPassword(ZipInputStream zipInputStream) {
            zipInputStream.Password = LockedScenZipPass;
        }

        /// <summary>
        /// WARNING: Changing this method will invalidate scenarios that have already been created with the debrief link active.
        /// </summary>
        public static void makeDebriefPage()
        {
            var destThru = Path.Combine(ApplicationManager.ScenarioDirectory, "HTML");
            if (!IOUtils.EnsureDirectoryExists(destThru)) return;
            using (StreamWriter writer = File.CreateText(Path.Combine(destThru, "debrief.html")))
            {
                var thy = Type.GetType("ZenneNexPCommon.Application.Core.Io.ScenarioLoader");
                Stream stream = thy.Assembly.GetManifestResourceStream("ZenneNexPCommon.Application.EmbeddedResources.Media.defaultdebrief.html");
                writer.Write(new StreamReader(stream).ReadToEnd());
                stream.Close();
            }
        }

        #endregion Refactored helper methods

        #region Misc. Static Utility Methods

        #region LoadScenarioData methods

        /// <summary>
        /// Returns ONLy the root scenario object.
        /// </summary>
        /// <param name="scenarioDataFile"></param>
        /// <returns></returns>
        public static Scenario LoadRootScenarioObjectOnly(FileInfo scenarioDataFile)
        {
            if (null == scenarioDataFile) throw new ArgumentNullException("scenarioDataFile");

            if (!scenarioDataFile.Exists) return null;

            var xmldoc = new XmlDocument();
            // A null resolver keeps DTDs and external entities from being fetched while loading.
            xmldoc.XmlResolver = null;
            xmldoc.Load(scenarioDataFile.FullName);

            // let's grab the root scenario object
            XmlNode rootScenarioNode = xmldoc.SelectSingleNode("//scenario");
            // Only the first scenario element anywhere in the document is used; children are not
            // loaded.
            if (null == rootScenarioNode) return null;

            // there is only one node, the root, so let's make it
            var attribs = new Hashtable();
            foreach (XmlAttribute attrib in rootScenarioNode.Attributes)
            {
                // Hashtable.Add throws on a duplicate key, but XML forbids duplicate attribute
                // names in one element.
                attribs.Add(attrib.Name, attrib.Value);
            }
            var root = new Scenario(attribs);

            // return it
            return root;
        }

        /// <summary>
        /// Creates a collection of ScenarioDataObjects with the given xmlTree as reference.
        /// </summary>
        /// <param name="scenarioXMLFile">The file to load scenario data from.</param>
        public static Scenario LoadScenarioData(FileInfo scenarioXMLFile)
        {
            if (null == scenarioXMLFile) throw new ArgumentNullException("scenarioXMLFile");

            if (!scenarioXMLFile.Exists) return null;

            Scenario scenario = null;

            XmlTextReader reader = null;
            try
            {
                // pump the xml foo
                reader = new XmlTextReader(scenarioXMLFile.FullName);
                reader.XmlResolver = null;
                reader.WhitespaceHandling = WhitespaceHandling.None;
                // Each open element is pushed and popped on its end tag; the last popped object is
                // the outermost one, which must be a scenario element or the cast below fails and
                // null is returned.
                var hierarchy = new Stack(10);
                object current = null;
                while (reader.Read())
                {
                    // get the node foo from the stream
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            {
                                var name = reader.Name;
                                bool isEmptyElement = reader.IsEmptyElement;
                                System.Diagnostics.Debug.WriteLine("Current Scope: " + name + " \n Processing element: " + (hierarchy.Count > 0 ? hierarchy.Peek() : "None"));

                                // get the attributes
                                var attribs = new Hashtable();
                                while (reader.MoveToNextAttribute())
                                {
                                    // report item names may contain ampersands that need to be replaced
                                    var attribValue = reader.Value;
                                    // The tag name is matched case-sensitively but the attribute
                                    // name case-insensitively.
                                    if ("reportitem" == name && ("name" == reader.Name.ToLower()))
                                        attribValue = CleanUpName(reader.Value);
                                    // Paths saved on Windows (HTML\page.html, Media\image.jpg) are read with forward slashes.
                                    if ("contentpage" == reader.Name || "bgimage" == reader.Name || "iconimage" == reader.Name)
                                        attribValue = attribValue.Replace('\\', '/');

                                    attribs.Add(reader.Name, attribValue);
                                }

                                // determine what we are loading from the node name and instantiate a new instance of
                                // the proper type.

                                ScenarioDataObject dataObject = null;
                                // Unknown tags yield null, which is still pushed so their end tags
                                // pop correctly, and is passed to the parent's Assimilate.
                                switch (name)
                                {
                                    case "action":
                                        dataObject = new ZenneNexPCommon.Application.Core.Action(attribs);
                                        break;
                                    case IconResource.XMLTag_Name:
                                        dataObject = new IconResource(attribs);
                                        break;
                                    case "item":
                                        dataObject = new Item(attribs);
                                        break;
                                    case "location":
                                        dataObject = new Location(attribs);
                                        break;
                                    case "locationmap":
                                        dataObject = new LocationMap(attribs);
                                        break;
                                    case "optimalpath":
                                        dataObject = new OptimalPath(attribs);
                                        break;
                                    case "prereq":
                                        dataObject = new Prereq(attribs);
                                        break;
                                    case "road":
                                        dataObject = new Road(attribs);
                                        break;
                                    case "kink":
                                        dataObject = new RoadKink(attribs);
                                        break;
                                    case "scenario":
                                        dataObject = new Scenario(attribs);
                                        break;
                                    case "traveloption":
                                        dataObject = new TravelOption(attribs);
                                        break;
                                    case "report":
                                        dataObject = new Report(attribs);
                                        break;
                                    case "reportitem":
                                        dataObject = new ReportItem(attribs);
                                        break;
                                    case "multioption":
                                        dataObject = new ReportItemMultiOption(attribs);
                                        break;
                                }

                                // assimilate and push to the stack
                                if (hierarchy.Count > 0 && null != hierarchy.Peek())
                                    ((ScenarioDataObject)hierarchy.Peek()).Assimilate(dataObject);
                                // Self-closing elements produce no EndElement, so pushing them
                                // would unbalance the stack.
                                if (!isEmptyElement)
                                    hierarchy.Push(dataObject);

                            }break;
                        case XmlNodeType.EndElement:
                            {
                                // pop from the stack
                                current = hierarchy.Pop();
                            }break;
                    }
                }

                // return the processed parent scenario for caller to consume
                scenario = (Scenario)current;
            }
            catch (Exception ex)
            {
                ErrorLogger.SharedLogError("Error occurred loading scenario data", ex);
                return null;
            }
            finally
            {
                if (null != reader) reader.Close();
            }

            return scenario;
        }

        private static string CleanUpName(string origName)
        {
            // Strings are immutable and this result is discarded, so "&amp;" is turned into
            // "&amp;" with its "&" replaced on the next line.
            origName.Replace("&amp;", "&");
            return origName.Replace("&", Constants.AmpReplacement);
        }

        #endregion
        #endregion
        #endregion
    }
}
