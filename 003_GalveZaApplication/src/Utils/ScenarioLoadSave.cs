using System;
using System.IO;
using System.Windows.Forms;

using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Core.Io;

using GalveZa.Application.Core;
using GalveZa.Application.Gui.Forms;

namespace GalveZa.Application.Utils
{
    /// <summary>
    /// Loads or saves the scenario through the application manager while a progress dialog
    /// follows the loader's or saver's progress events. The work runs on the UI thread, so the
    /// tracker events it raises reach the views there; any exception reaches the caller.
    /// </summary>
    public class ScenarioLoadSave
    {
        private ProgressIndicator progWin;

        #region Constructors
        public ScenarioLoadSave()
        {
        }
        #endregion

        #region Utility functions
        public void LoadScenarioWithProgress(ApplicationManager appManager, string fileName)
        {
            beginProgress(string.Format("Loading scenario {0}...", System.IO.Path.GetFileName(fileName)));
            ScenarioLoader.ProgressChanged += new ScenarioIOProgressEventHandler(scenarioIO_ProgressChanged);
            try
            {
                appManager.LoadScenario(fileName);
            }
            finally
            {
                ScenarioLoader.ProgressChanged -= new ScenarioIOProgressEventHandler(scenarioIO_ProgressChanged);
                endProgress();
            }
        }

        /// <summary>
        /// An empty file name saves to the file the scenario was last loaded from or saved as.
        /// </summary>
        public void SaveScenarioWithProgress(ApplicationManager appManager, string fileName)
        {
            beginProgress("Saving scenario...");
            ScenarioSaver.ProgressChanged += new ScenarioIOProgressEventHandler(scenarioIO_ProgressChanged);
            try
            {
                if (fileName == string.Empty)
                    appManager.SaveScenario();
                else
                    appManager.SaveScenarioAs(fileName, false, false);
            }
            finally
            {
                ScenarioSaver.ProgressChanged -= new ScenarioIOProgressEventHandler(scenarioIO_ProgressChanged);
                endProgress();
            }
        }
        #endregion

        #region Progress display
        private void beginProgress(string text)
        {
            progWin = new ProgressIndicator();
            progWin.Show();
            IProgressCallback callback = progWin;
            callback.Begin(0, 100);
            callback.SetText(text);
            progWin.Refresh();
        }

        private void scenarioIO_ProgressChanged(ScenarioIOProgressEventArgs e)
        {
            ((IProgressCallback)progWin).StepTo(Math.Max(0, Math.Min(100, e.PercentageCompleted)));
            progWin.Refresh();
        }

        private void endProgress()
        {
            ((IProgressCallback)progWin).End();
            progWin.Dispose();
        }
        #endregion
    }
}
