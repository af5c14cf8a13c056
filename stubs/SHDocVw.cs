// Stand-in for the SHDocVw interop assembly (Internet Explorer's WebBrowser control, Windows only).
// ContentViewerNew imports the namespace and uses nothing from it; the print command id is what the older
// ContentViewer (left out of the build) used.
namespace SHDocVw
{
    public enum OLECMDID
    {
        OLECMDID_PRINT = 6
    }
}
