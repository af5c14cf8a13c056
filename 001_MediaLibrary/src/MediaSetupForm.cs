using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace MediaLibrary
{
    public partial class MediaSetupForm : Form
    {
        private double totalSetupFiles = 0;
        private double totalSetupFilesCopied = 0;
        private string mediaLibraryPathOnSetupField = null;
        private string newFilePathField = null;
        private bool libraryInitializedField = false;

        /// <summary>
        /// The file path for the new Media Library location, as entered by the user 
        /// on the Media Library Wizard form
        /// </summary>
        public string NewFilePath
        {
            get { return this.newFilePathField; }
            set { this.newFilePathField = value; }
        }

        /// <summary>
        /// Indicates whether setting up the Media Library completed successfully
        /// </summary>
        public bool LibraryInitialized
        {
            get { return this.libraryInitializedField; }
            set { this.libraryInitializedField = value; }
        }

        /// <summary>
        /// The constructor for the Media Setup Form instance
        /// </summary>
        public MediaSetupForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Method that handles the MediaSetupProgressEvent messages
        /// </summary>
        /// <param name="e">An instance of MediaSetupProgressEventArgs</param>
        public void UpdateSetupProgressBar(MediaSetupProgressEventArgs e)
        {
            // The value must lie within the bar's Minimum and Maximum (0 to 100 by default), or
            // the setter throws.
            this.progressPB.Value = e.PercentageCompleted;
            this.progressLbl.Text = string.Format("Copying media item {0} of {1} ...", e.UnitsSoFar, e.TotalUnits);
            // The copy runs on the UI thread, so the message loop cannot repaint; Refresh forces
            // the label and bar to redraw for each file.
            this.Refresh();
        }

        /// <summary>
        /// The original path to the Media Library when NorriVan has first been installed.
        /// Unless the library has been previously set up, this will not be blank, 
        /// as the installation process just copies the library into a Media folder 
        /// under the main NorriVanVELRENIA folder.
        /// </summary>
        private string MediaLibraryPathOnSetup
        {
            get
            {
                // The default path is fetched once and cached; an empty result is fetched again on
                // the next access.
                if (string.IsNullOrEmpty(this.mediaLibraryPathOnSetupField))
                {
                    this.mediaLibraryPathOnSetupField = Utils.GetDefaultMediaFilePath();
                }
                return this.mediaLibraryPathOnSetupField;
            }
        }

        /// <summary>
        /// Move a copy of the media library from its original location to the new file
        /// path the user specified on the Media Library Wizard form
        /// </summary>
        private void SetUpNorriVanMediaLibrary()
        {
            this.LibraryInitialized = false;  // Assume failure during setup
            if (!string.IsNullOrEmpty(this.MediaLibraryPathOnSetup))
            {
                // The total counts every file in all sub-folders up front, so each progress report
                // uses the same denominator as the recursive copy below.
                this.totalSetupFiles = Directory.GetFiles(this.MediaLibraryPathOnSetup, "*", SearchOption.AllDirectories).Count();
                this.totalSetupFilesCopied = 0;
                this.CopyMediaLibrary(this.MediaLibraryPathOnSetup, this.NewFilePath);
                // The new path and the initialized flag are only recorded after the whole copy
                // returns; if copying throws, neither is saved and LibraryInitialized stays false.
                Utils.SetMediaFilePath(this.NewFilePath);
                Utils.SetLibraryInitialized();
                this.LibraryInitialized = true;
                // Setting DialogResult on a form shown with ShowDialog closes it. When the source
                // path is empty, it is never set and the form stays open.
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Recursively walk the directories of the original NorriVan Media folder, and copy the files into the new location
        /// </summary>
        /// <param name="sourceDir">File path for the original NorriVan Media Library</param>
        /// <param name="destDir">File path for the new NorriVan Media Library</param>
        private void CopyMediaLibrary(string sourceDir, string destDir)
        {
            DirectoryInfo dirInfo = new DirectoryInfo(sourceDir);

            // Check that the directory exists
            if (dirInfo.Exists)
            {
                // Get the sub-directories in the source location
                DirectoryInfo[] subDirInfos = dirInfo.GetDirectories();

                // If the new destination directory does not exist, create it
                if (!Directory.Exists(destDir))
                {
                    Directory.CreateDirectory(destDir);
                }

                // Copy all the files in the directory, overwriting existing ones
                FileInfo[] fileInfos = dirInfo.GetFiles();
                foreach (FileInfo fileInfo in fileInfos)
                {
                    string tempPath = Path.Combine(destDir, fileInfo.Name);
                    // Overwriting lets setup run again into a folder that already holds the files.
                    fileInfo.CopyTo(tempPath, true);
                    // The counter spans all recursive calls and is reset only before the top-level
                    // copy.
                    this.totalSetupFilesCopied++;
                    this.UpdateSetupProgressBar(
                        new MediaSetupProgressEventArgs(this.totalSetupFilesCopied, this.totalSetupFiles));
                }

                // Have to recursively call the method so as to copy all the sub-directories
                foreach (DirectoryInfo subDirInfo in subDirInfos)
                {
                    string tempPath = Path.Combine(destDir, subDirInfo.Name);
                    this.CopyMediaLibrary(subDirInfo.FullName, tempPath);
                }
            }
        }

        /// <summary>
        /// When the Media Setup form has been shown, start moving the files
        /// from the old Media folder location to the new one
        /// </summary>
        /// <param name="sender">The Media Setup Form</param>
        /// <param name="e">Event arguments</param>
        private void MediaSetupForm_Shown(object sender, System.EventArgs e)
        {
            // Shown fires after the form is first displayed, so the window is visible before the
            // copy blocks the UI thread.
            this.SetUpNorriVanMediaLibrary();
        }
    }
}
