// Stand-in for TidyATL, the HTML Tidy ActiveX (COM) library that HTMLEngineCommon used to clean pages.
// The tree names only its TidyReportLevel enum (the level of a Tidy message); the clean-up itself is done
// by HtmlAgilityPack in HTMLEngineCommon.CleanAndRepairHtml.
namespace TidyATL
{
    public enum TidyReportLevel
    {
        TidyInfo,
        TidyWarning,
        TidyConfig,
        TidyAccess,
        TidyError,
        TidyBadDocument,
        TidyFatal
    }
}
