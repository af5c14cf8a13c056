/*
 * Writes a user's progress summary to an XML file each time the ScenarioTracker reports a
 * data-object change or a report submission, and again when the scenario ends. Files live under
 * UserLoggingDirectory/scenarioID/userID, named by the DateTime tick count at initialisation plus
 * ".xml". Before events arrive, UserLoggingDirectory must be set, a file must be chosen with
 * InitialiseUserLogFile or SetUserLogFile, and StartLogging must be called; otherwise updates are
 * skipped or throw. The static methods locate, filter, test and delete these files by rebuilding
 * the same paths.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Utils;

namespace ZenneNexPCommon.Application.Utils
{
    public class UserLogger
    {
        #region Private Members

        private const string UserLogExt = ".xml";
        private const string LogSearchPattern = "*.xml";

        private const string ArchivesDirName = "Archives";
        /// <summary>
        /// Static and shared by all instances and all the static path helpers; it must be set
        /// before any of them runs.
        /// </summary>
        public static DirectoryInfo UserLoggingDirectory;
        public static string LogXSLTPath;

        private bool currentlyLogging = false;
        private string userLogFilename;
        private DirectoryInfo logFileDirectory;
        private ScenarioTracker scenarioTracker;
        private ReportKeeper reportKeeper;

        #endregion Private Members

        #region Public Properties

        private string username;
        public string Username
        {
            get { return username; }
            // Stored lower-cased, matching the lower-cased folder names that FindAllUserLogs and
            // FindMostRecentLog look up.
            set { username = value.ToLower(); }
        }

        #endregion Public Properties

        #region Constructors

        public UserLogger(ScenarioTracker scenTrker, ReportKeeper repKeeper)
        {   
            if (null == scenTrker)
            {
                throw new ArgumentNullException("scenTrker");
            }
            if (null == repKeeper)
            {
                throw new ArgumentNullException("repKeeper");
            }
            scenarioTracker = scenTrker;
            reportKeeper = repKeeper;

            // ReportSubmitted is routed to the same handler as data changes, so both cause a full
            // rewrite of the summary file.
            scenarioTracker.ScenarioDataObjectPostChange += new EventHandler(scenarioTracker_ScenarioDataObjectPostChange);
            scenarioTracker.ScenarioEnded += new EventHandler(scenarioTracker_ScenarioEnded);
			scenarioTracker.ReportSubmitted += new EventHandler(scenarioTracker_ScenarioDataObjectPostChange);
        }

        void scenarioTracker_ScenarioEnded(object sender, EventArgs e)
        {
            // DeliverUserSummary runs even when logging is off, because writeLogUpdate only skips
            // the file write.
            writeLogUpdate();
            reportKeeper.DeliverUserSummary(LogXSLTPath);
        }    

        #endregion Constructors

        #region Public Methods

        public void StartLogging()
        {
            currentlyLogging = true;
        }

        public void StopLogging()
        {
            currentlyLogging = false;
        }

        public void InitialiseUserLogFile(string userID, int scenarioID)
        {
            // CreateSubdirectory also succeeds when the folder already exists, so repeated calls
            // reuse the same user folder.
            DirectoryInfo scenarioDir = UserLoggingDirectory.CreateSubdirectory(scenarioID.ToString());
            logFileDirectory = scenarioDir.CreateSubdirectory(userID);
            // The tick count doubles as the log's timestamp: the date-filtering overloads parse a
            // file named N.xml back with new DateTime(N).
            userLogFilename = DateTime.Now.Ticks.ToString() + UserLogExt;
        }

		/// <summary>
		/// Only picks a new file name and keeps the current logFileDirectory, which must already be
		/// set by another initialiser.
		/// </summary>
		public void InitialiseUserLogFileDeteaile(string userID, int scenarioID)
		{
			userLogFilename = DateTime.Now.Ticks.ToString() + UserLogExt;
		}

        public void SetUserLogFile(FileInfo userLogFile)
        {    
            if (null == userLogFile)
            {
                throw new ArgumentNullException("userLogFile");
            }
            logFileDirectory = userLogFile.Directory;
            userLogFilename = userLogFile.Name;
        }

        /// <summary>
        /// Skips silently while logging is off, but throws once logging is on and no directory or
        /// file name has been chosen. Write failures are logged and swallowed, so the raising
        /// tracker event is not interrupted.
        /// </summary>
        private void writeLogUpdate()
        {
            if (!currentlyLogging)
                return;

            if (null == logFileDirectory)
            {
                throw new ApplicationException("logFileDirectory not initialised.");
            }
            if (String.IsNullOrEmpty(userLogFilename))
            {
                throw new ApplicationException("userLogName not initialised.");
            }
            
            // The file is written only when IOUtils.EnsureDirectoryExists returns true.
            if (Application.Utils.IOUtils.EnsureDirectoryExists(logFileDirectory))
            {
                try
                {
                    // File.Create truncates the file. A summary shorter than the
                    // previous one leaves none of its old trailing bytes in place.
                    using (Stream logStream = File.Create(Path.Combine(logFileDirectory.FullName, userLogFilename)))
                    {
                        reportKeeper.WriteXMLUserSummaryToStream(logStream);
                    }
                }
                catch (Exception e)
                {
                    ErrorLogger.SharedLogError("Failed writing user log update.", e);
                }
            }
        }

        #region Static Methods
        
        public static DirectoryInfo[] GetLogDirectories(int scenarioID)
        {
            try
            {
                DirectoryInfo scenarioDir = GetLogDirectory(scenarioID);
                if (scenarioDir.Exists)
                {
                    DirectoryInfo[] userDirs = scenarioDir.GetDirectories();
                    return userDirs;
                }
            }
            catch (IOException e)
            {
                ErrorLogger.SharedLogError("Exception while getting user log directories for scenario ID: " + scenarioID, e);
            }
            // Returns an empty array both when the scenario folder is absent and after a logged
            // IOException.
            return new DirectoryInfo[0];
        }

        public static DirectoryInfo GetLogDirectory(int scenarioID)
        {
            return new DirectoryInfo(Path.Combine(UserLoggingDirectory.FullName, scenarioID.ToString()));
        }

        public static DirectoryInfo GetLogDirectory(int scenarioID, string userID)
        {
            return new DirectoryInfo(Path.Combine(GetLogDirectory(scenarioID).FullName, userID.ToString()));
        }

        public static void DeleteLog(int scenarioID, string userID, string logName)
        {
            try
            {
                DirectoryInfo userDir = GetLogDirectory(scenarioID, userID);
                FileInfo logToDelete = new FileInfo(Path.Combine(userDir.FullName, logName + UserLogExt));
                if (logToDelete.Exists)
                    logToDelete.Delete();
            }
            catch (IOException e)
            {
                ErrorLogger.SharedLogError("Exception while deleteing log.", e);
            }
        }

        public static void DeleteLog(int scenarioID, string userID, string logName, string archiveName)
        {
            try
            {
                DirectoryInfo userDir = GetLogDirectory(scenarioID, userID);
                FileInfo logToDelete = new FileInfo(Path.Combine(userDir.FullName, logName + UserLogExt));
                if (logToDelete.Exists)
                    logToDelete.Delete();
            }
            catch (IOException e)
            {
                ErrorLogger.SharedLogError("Exception while deleteing log.", e);
            }
        }
        
        public static void DeleteLogs(int scenarioID)
        {
            DirectoryInfo scenarioDir = GetLogDirectory(scenarioID);
            if (scenarioDir.Exists)
            {
                // Deletes the scenario folder recursively with all user logs; exceptions are not
                // caught here.
                scenarioDir.Delete(true);
            }
        }

        public static FileInfo[] FindAllUserLogs(int scenarioID)
        {
            List<FileInfo> returnFiles = new List<FileInfo>();
            DirectoryInfo [] directories = GetLogDirectories(scenarioID);
            foreach(DirectoryInfo tempDirectory in directories)
            {
                FileInfo[] files = tempDirectory.GetFiles(LogSearchPattern);
                foreach (FileInfo logFile in files)
                    returnFiles.Add(logFile);

            }
            return returnFiles.ToArray();
        }

        /// <summary>
        /// Every .xml file in the user folders must be named by a tick count; long.Parse throws on
        /// any other name. The range is inclusive on whole days: a log from toDate's day at 15:00
        /// has a Date of midnight on that day and is kept.
        /// </summary>
        public static FileInfo[] FindAllUserLogs(int scenarioID, DateTime fromDate, DateTime toDate)
        {
            List<FileInfo> returnFiles = new List<FileInfo>();
            DirectoryInfo[] directories = GetLogDirectories(scenarioID);
            foreach (DirectoryInfo tempDirectory in directories)
            {
                FileInfo[] files = tempDirectory.GetFiles(LogSearchPattern);
                foreach (FileInfo logFile in files)
                {
                    DateTime log = new DateTime(long.Parse(logFile.Name.Replace(UserLogExt, "")));
                    if (log.Date >= fromDate && log.Date <= toDate)
                        returnFiles.Add(logFile);
                }
            }
            return returnFiles.ToArray();
        }

        public static FileInfo[] FindAllUserLogs(string userID, int scenarioID) 
        {
            // Backslashes are removed and the ID is lower-cased, so "DOMAIN\User" maps to the
            // folder "domainuser". The other static lookups use userID as given.
            string newUsername = userID.Replace("\\", string.Empty);
            newUsername = newUsername.ToLower();
            DirectoryInfo scenarioDir = GetLogDirectory(scenarioID);
            DirectoryInfo userDir = GetLogDirectory(scenarioID, newUsername);
            if (userDir.Exists)
            {
                return userDir.GetFiles(LogSearchPattern, SearchOption.TopDirectoryOnly);
            }
            else
                return null;
        }

        public static FileInfo[] FindAllUserLogs(string username, int scenarioID, DateTime fromDate, DateTime toDate) 
        {
            FileInfo[] userLogs = FindAllUserLogs(username, scenarioID);
            List<FileInfo> returnFiles = new List<FileInfo>();
            if (userLogs == null)
                return returnFiles.ToArray();
            foreach (FileInfo tempFile in userLogs)
            {
                DateTime log = new DateTime(long.Parse(tempFile.Name.Replace(UserLogExt, "")));
                if (log.Date >= fromDate && log.Date <= toDate)
                    returnFiles.Add(tempFile);
            }

            return returnFiles.ToArray();
        }

		/// <summary>
		/// Returns the last entry of the array GetFiles gives. An ID of "-1", an empty folder or
		/// any exception gives null.
		/// </summary>
		public static FileInfo FindMostRecentLog(string userID, int scenarioID)
		{
			try
			{
				string username = userID.Replace("\\", string.Empty);
				username = username.ToLower();
				if (username == "-1") return null;
				DirectoryInfo scenarioDir = GetLogDirectory(scenarioID);
				DirectoryInfo userDir = new DirectoryInfo(Path.Combine(scenarioDir.FullName, username));
				FileInfo[] files = userDir.GetFiles(LogSearchPattern, SearchOption.TopDirectoryOnly);
				if (files.Length > 0)
				{
					return files[files.Length - 1];
				}
				return null;
			}
			catch
			{ return null; }
		}

        public static FileInfo GetLog(int scenarioID, string userID, string logName)
        {
                // The file name doubles as the GetFiles search pattern, and the existence check
                // beforehand ensures files[0] is present.
                if (LogExists(scenarioID, userID, logName))
                {
                    DirectoryInfo userDir = GetLogDirectory(scenarioID, userID);
                    FileInfo[] files = userDir.GetFiles(logName + UserLogExt);
                    return files[0];
                }
                return null;
        }

        public static FileInfo GetLog(int scenarioID, string userID, string logName, string archiveName)
        {
            if (LogExists(scenarioID, userID, logName))
            {
                DirectoryInfo userDir = GetLogDirectory(scenarioID, userID);
                FileInfo[] files = userDir.GetFiles(logName + UserLogExt);
                return files[0];
            }
            return null;
        }

        public static bool LogExists(string userID, int scenarioID)
        {
            bool LogExists;
            DirectoryInfo userDir = GetLogDirectory(scenarioID, userID);
            if (userDir.Exists)
            {
                try
                {
                    // Counts files of any extension, not only .xml logs.
                    LogExists = (userDir.GetFiles().Length > 0);

                }
                catch
                { LogExists = false; }
            }
            else
            {
                LogExists = false;
            }

            return LogExists;
        }

        public static bool LogExists(int scenarioID, string userID, string logName)
        {
            DirectoryInfo userDir = GetLogDirectory(scenarioID, userID);

            // Only IOException is caught here; other exceptions reach the caller.
            try
            {
                return File.Exists(Path.Combine(userDir.FullName, logName + UserLogExt));
            }
            catch (IOException e)
            {
                ErrorLogger.SharedLogError("Exception while checking if LogExists.", e);
                return false;
            }
        }

        #endregion Static Methods

        #endregion Primary Methods

        #region Events Handling

        private void scenarioTracker_ScenarioDataObjectPostChange(object sender, EventArgs e)
        {
            writeLogUpdate();
        }

        #endregion
    }
}
