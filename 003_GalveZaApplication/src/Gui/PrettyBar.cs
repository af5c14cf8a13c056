/*
 * Shows a bar image loaded from an embedded resource in the assembly and recolours it from the
 * application manager's style settings. Setting either resource property loads the original image.
 * SetAppManager then renders a tinted copy and subscribes to style events. Each style change
 * re-renders the bar and recolours its label children, and each style save writes the rendered
 * image to the scenario directory. Rendering needs the manager, so setting the properties after
 * SetAppManager reloads the original but shows it only at the next style change.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Utils;

namespace GalveZa.Application.Gui
{
    public class PrettyBar : PictureBox, IRequireAppMan
    {
        #region Member variables
        #region Property backers

        private string bgImageResourcePath = string.Empty;
        public string BarImageResourcePath
        {
            set
            {
                bgImageResourcePath = value;
                // The resource name looked up is the path followed directly by the file name, with
                // no separator added, so the path must end with its own separator.
                initialiseOriginalImage();
            }
        }

        private string bgImageFilename = string.Empty;
        public string BarImageResourceName
        {
            set
            {
                bgImageFilename = value;
                initialiseOriginalImage();
            }
        }

        #endregion

        private ApplicationManager appManager = null;
        private Image originalBgImage = null;
        private Image renderedBgImage = null;
        #endregion


        #region Constructors
        public PrettyBar()
            : base()
        {
            this.InitializeComponent();
            // Stretching lets the rendered bitmap fill the bar even after the control is resized,
            // since the bitmap is not rebuilt on resize.
            this.SizeMode = PictureBoxSizeMode.StretchImage;
        }
        #endregion


        #region IRequireAppMan members
        /// <summary>
        /// Set the declarative object's application manager
        /// </summary>
        /// <param name="appMan"></param>
        public void SetAppManager(ApplicationManager appMan)
        {
            //Set the field
            this.appManager = appMan;

            //Pre-render this if need be
            renderOverlayedBgImage();

            //Register for event handling
            appManager.StyleConfiguration.StyleChanged += new EventHandler(StyleConfiguration_StyleChanged);
            appManager.StyleConfiguration.StyleSaved += new EventHandler(StyleConfiguration_StyleSaved);
        }
        #endregion

        #region Initialise
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // PrettyBar
            //
            this.Name = "PrettyBar";
            this.Size = new System.Drawing.Size(864, 16);

            this.ResumeLayout(false);
        }
        #endregion


        #region Utility Methods
        private void initialiseOriginalImage()
        {
            // Returns only when both parts are empty. If one part is set, a lookup is still tried
            // and usually finds nothing until the other is set too.
            if (string.Empty == bgImageFilename && string.Empty == bgImageResourcePath)
                return;

            // We want to clone the main interface colour image!
            Stream sourceStream = this.GetType().Assembly.GetManifestResourceStream(bgImageResourcePath + bgImageFilename);
            // When the resource is missing, the previously loaded image, if any, stays in place.
            if (null != sourceStream)
            {
                this.originalBgImage = Image.FromStream(sourceStream);
            }
        }

        /// <summary>
        /// Overlay the background image with the style colours
        /// </summary>
        private void renderOverlayedBgImage()
        {
            // With no original image, nothing is drawn and the control keeps whatever Image it
            // had.
            if (null == originalBgImage)
                return;

            this.SuspendLayout();
            try
            {
                // Tinting works on a clone so the original keeps its colours and can be re-tinted
                // on every style change.
                using (Image fgImage = (Image)originalBgImage.Clone())
                {
                    ImageUtils.TintImage(fgImage, appManager.StyleConfiguration.NormalisedForegroundColour);

                    // The bitmap takes the control's size at render time, e.g. 864 by 16 from the
                    // default size.
                    renderedBgImage = new Bitmap(this.Width, this.Height);
                    using (Graphics g = Graphics.FromImage(renderedBgImage))
                    {
                        // Filling with the interface colour first makes transparent areas of the
                        // tinted image show that colour.
                        g.Clear(appManager.StyleConfiguration.MainInterfaceColour);

                        g.DrawImage(fgImage, 0, 0, renderedBgImage.Width, renderedBgImage.Height);
                    } //g
                } //fgImage
                this.Image = renderedBgImage;
                this.Refresh();
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Only direct child labels are recoloured, not labels nested in other child controls.
        /// </summary>
        private void ChangeLabelsTextColour()
        {
            foreach (Control control in this.Controls)
            {
                if (control is Label)
                {
                    control.ForeColor = appManager.StyleConfiguration.StripsTextColour;
                }
            } //foreach
        }
        #endregion


        #region Event Handler
        /// <summary>
        /// Handle changes to the style
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StyleConfiguration_StyleChanged(object sender, EventArgs e)
        {
            renderOverlayedBgImage();
            ChangeLabelsTextColour();
        }

        /// <summary>
        /// Handle style save events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StyleConfiguration_StyleSaved(object sender, EventArgs e)
        {
            // Before the first successful render there is nothing to save, so a save event is
            // ignored.
            if (null == this.renderedBgImage)
                return;

            // Only the file name part is used, so the image lands directly in the scenario
            // directory under the resource's file name.
            renderedBgImage.Save(Path.Combine(ApplicationManager.ScenarioDirectory, this.bgImageFilename));
        }
        #endregion


        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (null != appManager)
                {
                    // Removing a freshly built delegate works because delegates compare equal by
                    // target and method.
                    appManager.StyleConfiguration.StyleChanged -= new EventHandler(StyleConfiguration_StyleChanged);
                    appManager.StyleConfiguration.StyleSaved -= new EventHandler(StyleConfiguration_StyleSaved);
                }
                if (null != originalBgImage)
                    originalBgImage.Dispose();
                if (null != renderedBgImage)
                    renderedBgImage.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
