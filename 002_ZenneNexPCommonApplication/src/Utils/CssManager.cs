/*
 * Holds string constants whose values spell out their own names, so callers refer to style classes
 * through compile-checked identifiers instead of repeated literals.
 */
namespace ZenneNexPCommon.Application.Utils
{
    /// <summary>
    /// Names of the CSS classes that are used to style the interface
    /// and the reports of exercise items.
    /// </summary>
    public class CssManager
    {
        /// <summary>
        /// Because these are const, each value is copied into every assembly that uses it at
        /// compile time, so changing a value needs those assemblies rebuilt too.
        /// </summary>
        public const string ActionPanel = "ActionPanel";
        /// <summary>
        /// Panel names come in pairs, a plain name and a Highlight variant, for the action,
        /// collector and scenario-info panels.
        /// </summary>
        public const string ActionHighlightPanel = "ActionHighlightPanel";
        public const string CollectorPanel = "CollectorPanel";
        public const string CollectorHighlightPanel = "CollectorHighlightPanel";
        public const string ContentBody = "ContentBody";
        public const string CurrentLocationNameTag = "CurrentLocationNameTag";
        public const string LocationNameTag = "LocationNameTag";
        public const string Foreground = "Foreground";
        public const string Background = "Background";
        public const string StripsText = "StripsText";
        public const string MainInterface = "MainInterface";
        public const string MapCreator = "MapCreator";
        public const string MultiLineTxBx = "MultiLineTxBx";
        public const string ScenInfoPanel = "ScenInfoPanel";
        public const string ScenInfoHighlightPanel = "ScenInfoHighlightPanel";
        public const string SingleLineTxBx = "SingleLineTxBx";
        /// <summary>
        /// Every report-related name shares the ReportItem prefix, and its value matches the
        /// constant name like the rest.
        /// </summary>
        public const string ReportItemFeedbackTable = "ReportItemFeedbackTable";
        public const string ReportItemFeedbackTableHeaders = "ReportItemFeedbackTableHeaders";
        public const string ReportItemMultiChoiceName = "ReportItemMultiChoiceName";
        public const string ReportItemMultiChoiceFeedback = "ReportItemMultiChoiceFeedback";
        public const string ReportItemQuestion = "ReportItemQuestion";
        public const string ReportItemFillInTheBlankQuestion = "ReportItemFillInTheBlankQuestion";
        public const string ReportItemUserResponse = "ReportItemUserResponse";
    }
}
