using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Threading;

using GalveZa.Application.Core;
using GalveZa.Application.Gui.Forms;
using ZenneNexPCommon.Application.Utils;

namespace GalveZa.Application.Utils
{
    /// <summary>
    /// Copies the "Deploy" folder beside the executable into an output folder on a thread-pool
    /// thread, while a modal progress dialog blocks the caller.
    /// </summary>
    public class Deployment
    {
        private string scenarioName;
        private string scenarioFilename;

        private DirectoryInfo deployDestDir;
        private DirectoryInfo deploySrcDir;

        
        #region Constructors
        public Deployment()
        {
        }
        #endregion


        #region Utility functions
        /// <summary>
        /// Returns early with an error box if the output folder cannot be ensured or the source
        /// folder is missing. Otherwise it blocks in ShowDialog until the dialog closes.
        /// </summary>
        public void DeployZenneNexPlayer(DirectoryInfo deployDirectory, IWin32Window parentWindow, string scenarioName, string scenarioFilename)
        {
            // The worker reads these fields, so they must be set before it is queued.
            this.scenarioName = scenarioName;
            this.scenarioFilename = scenarioFilename;
            this.deployDestDir = deployDirectory;
            this.deploySrcDir = new DirectoryInfo(Path.Combine(System.Windows.Forms.Application.StartupPath, "Deploy"));

            if (IOUtils.EnsureDirectoryExists(deployDirectory.FullName) == false)
            {
                MessageBox.Show(parentWindow, "Could find or create the output directory.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (deploySrcDir.Exists == false)
            {
                MessageBox.Show(parentWindow, "Could not find deploy source directory.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            ProgressIndicator progWin = new ProgressIndicator();
            // The dialog itself is the work item's state; the worker reports to it through
            // IProgressCallback.
            ThreadPool.QueueUserWorkItem(new WaitCallback(doDeployZenneNexPlayer), progWin);
            progWin.ShowDialog(parentWindow);
        }
        #endregion

        #region Thread action functions
        /// <summary>
        /// Runs on a thread-pool thread. Cancelling returns early and leaves files already copied
        /// in place; End is still called from the finally block.
        /// </summary>
        private void doDeployZenneNexPlayer(object status)
        {
            // A state object that is not an IProgressCallback yields null here, which is why End
            // is guarded.
            IProgressCallback callback = status as IProgressCallback;
            try
            {
                //Here we should do the "real work"
                try
                {
                    //It is safer to report progress is there is an unknown number of operations
                    callback.Begin(0, 20);

                    // Copies top-level files, then each immediate subdirectory with its files.
                    // Directories nested below that level are not copied.
                    try
                    {
                        //Copy files
                        foreach (FileInfo srcFile in deploySrcDir.GetFiles())
                        {
                            //First test whether we have been cancelled
                            if (callback.IsAborting)
                                return;

                            //Now do the actual work
                            callback.SetText(string.Format("Copying file {0} to deploy directory... ", srcFile.Name));
                            // Overwrite is enabled so deploying again into the same folder
                            // replaces earlier files.
                            srcFile.CopyTo(Path.Combine(deployDestDir.FullName, srcFile.Name), true);

                            //Tell the IProgressCallback that a task was completed
                            callback.Increment(1); //This we call when we know _exactly_ how many tasks there are in advance
                        }

                        //Copy directories
                        foreach (DirectoryInfo srcDir in deploySrcDir.GetDirectories())
                        {
                            //First test whether we have been cancelled
                            if (callback.IsAborting)
                                return;

                            //Now do the actual work
                            callback.SetText(string.Format("Creating sub-directory... ", srcDir.Name));
                            // CreateDirectory does nothing if the folder already exists.
                            Directory.CreateDirectory(Path.Combine(deployDestDir.FullName, srcDir.Name));

                            //Tell the IProgressCallback that a task was completed
                            callback.Increment(1); //This we call when we know _exactly_ how many tasks there are in advance

                            //Copy files
                            foreach (FileInfo srcFile in srcDir.GetFiles())
                            {
                                //First test whether we have been cancelled
                                if (callback.IsAborting)
                                    return;

                                //Now do the actual work
                                callback.SetText(string.Format("Copying file {0} to deploy directory... ", srcFile.Name));
                                srcFile.CopyTo(Path.Combine(Path.Combine(deployDestDir.FullName, srcDir.Name), srcFile.Name), true);

                                //Tell the IProgressCallback that a task was completed
                                callback.Increment(1); //This we call when we know _exactly_ how many tasks there are in advance
                            }
                        }

                        //Fixup the readme file
                        FileInfo reamdeFile = new FileInfo(Path.Combine(deployDestDir.FullName, "readme.htm"));
                        // Only the copy in the output folder is rewritten; the template in the
                        // source folder keeps its placeholders.
                        if (reamdeFile.Exists == true)
                        {
                            callback.SetText("Rewriting readme file...");

                            string readmeText = string.Empty;
                            // The whole text is read and the reader closed first, because
                            // reopening with FileMode.Create truncates the file.
                            using (StreamReader readmeSourceReader = reamdeFile.OpenText())
                            {
                                readmeText = readmeSourceReader.ReadToEnd();
                            }

                            // Replace substitutes every occurrence; a null name removes the
                            // placeholder.
                            readmeText = readmeText.Replace("[Scenario Title]", scenarioName);
                            // The author placeholder always becomes the literal text "Author".
                            readmeText = readmeText.Replace("[Author]", "Author");

                            // FileMode.Create truncates the old content, so a shorter result
                            // leaves no trailing text.
                            using (StreamWriter readmeWriter = new StreamWriter(reamdeFile.Open(FileMode.Create)))
                            {
                                readmeWriter.Write(readmeText);
                            }
                        }

                        //Fixup the batch file
                        FileInfo batchFile = new FileInfo(Path.Combine(deployDestDir.FullName, "RunScenario.bat"));
                        if (batchFile.Exists == true)
                        {
                            callback.SetText("Rewriting batch file...");

                            string batchText = string.Empty;
                            using (StreamReader batchSourceReader = batchFile.OpenText())
                            {
                                batchText = batchSourceReader.ReadToEnd();
                            }

                            // The scenario filename is inserted verbatim into the script.
                            batchText = batchText.Replace("[Launch Scenario]", scenarioFilename);

                            using (StreamWriter batchWriter = new StreamWriter(batchFile.Open(FileMode.Create)))
                            {
                                batchWriter.Write(batchText);
                            }
                        }

                        callback.SetText("Done.");
                    }
                    catch (SystemException ex)
                    {
                        // Covers IO and access errors from copying or rewriting; the dialog is
                        // still closed by End in finally.
                        ErrorLogger.SharedLogError("Error while deploying SBLiPlayer.", ex);
                        MessageBox.Show("There was a problem deploying the scenario.", "Error", MessageBoxButtons.OK);
                    }
                }
                catch (ThreadAbortException ex)
                {
                    // ThreadAbortException is rethrown automatically when this catch block ends,
                    // after logging.
                    ErrorLogger.SharedLogError("Error while deploying SBLiPlayer.", ex);
                }
                catch (ThreadInterruptedException ex)
                {
                    ErrorLogger.SharedLogError("Error while deploying SBLiPlayer.", ex);
                }
            }
            finally
            {
                //We can use the "finally" block to ensure that the End() method is called
                if (callback != null)
                    callback.End();
            }
        }
        #endregion
    }
}
