using System;
using System.Diagnostics;
using System.IO;

namespace ZenneNexPCommon.Application.Utils
{
    /// <summary>
    /// This class logs errors in error logs of the format errorlogYYYYMMDD.txt.
    /// </summary>
    public class ErrorLogger
    {
        /// <summary>
        /// Defaults to the folder of this assembly. SetLoggingDirectory changes it for all later
        /// writes.
        /// </summary>
        private static DirectoryInfo logPath = Directory.GetParent( typeof( ErrorLogger ).Assembly.Location );
        /// <summary>
        /// The timestamp is fixed when the logger is built; SharedLogError builds a new logger on
        /// each call.
        /// </summary>
        private string logFormat = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString() + " -> ";
        private string errorTime;

        public ErrorLogger()
        {
            String Year = DateTime.Now.Year.ToString();
            // Month 3 and day 7 become "03" and "07", so the file names sort by date.
            String Month = DateTime.Now.Month.ToString( "00" );
            String Day = DateTime.Now.Day.ToString( "00" );
            errorTime = Year + Month + Day;
        }

        /// <summary>
        /// Only external message, no exception given to add to the log
        /// </summary>
        /// <param name="errorMsg">Message to add to the log</param>
        private void LogError( String errorMsg )
        {
            LogError( errorMsg, null );
        }

        /// <summary>
        /// Logs the given errorMsg and exp parameters to the error log file of today's date.
        /// </summary>
        /// <param name="errorMsg">The error message to log to the file</param>
        /// <param name="exp">The exception to log to the error file</param>
        public void LogError( String errorMsg, Exception exp )
        {
            // Make sure the file exists, or at least a new one is created if it doesn't!
            try
            {
                FileInfo file = new FileInfo(Path.Combine(logPath.FullName, "errorlog" + errorTime + ".txt"));
                // Opens in append mode, so entries from one day go to the same file.
                using (StreamWriter writer = new StreamWriter(file.FullName, true))
                {
                    String errorLogPrint = logFormat + errorMsg;
                    if (null != exp)
                    {
                        errorLogPrint += " Exception follows: ";
                    }
                    writer.WriteLine(errorLogPrint);
                    if (null != exp)
                    {
                        writer.WriteLine(exp);
                    }
                    writer.Flush();
                }
            }
            catch
            {
                // A failed write is swallowed; the message then reaches only the debug output.
                Debug.WriteLine("Problem writing log file.");
            }

            Debug.WriteLine( "Error logged: " + errorMsg );
            Debug.WriteLine( exp );
        }

        public static void SetLoggingDirectory( DirectoryInfo loggingPath )
        {
            logPath = loggingPath;
        }

        /// <summary>
        /// Public Exposure of LogError.  Without exception
        /// </summary>
        /// <param name="errorMsg">The message to log to the error file</param>
        public static void SharedLogError( String errorMsg )
        {
            SharedLogError( errorMsg, null );
        }

        /// <summary>
        /// Public Exposure of LogError.  With exception
        /// </summary>
        /// <param name="errorMsg">The message to log to the error file</param>
        /// <param name="exp">The exception to log to the file</param>
        public static void SharedLogError( String errorMsg, Exception exp )
        {
            ErrorLogger logger = new ErrorLogger();
            logger.LogError( errorMsg, exp );
        }
    }
}
