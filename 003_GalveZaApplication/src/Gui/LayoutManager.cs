/*
 * Holds layout proportions for the map creator. Both percentage properties always read 0 and
 * discard any value assigned to them.
 */
using System.Windows.Forms;
using System.Drawing.Imaging;


namespace GalveZa.Application.Gui
{
    public class LayoutManager
    {
        #region Fields and Properties
        #region MapCreator
        public int MapCreatorWidthPercentage { get { return 0; } set { } }
        public int MapCreatorHeightPercentage { get { return 0; } set { } }
        #endregion
        #endregion Fields and Properties

        #region Constructors
        public LayoutManager()
        {
        }
        #endregion Constructors
    }
}
