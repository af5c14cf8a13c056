using System;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using TidyATL;
using ZenneNexPCommon.Application.Utils;

namespace ZenneNexPCommon.Application.Core
{
    /// <summary>
    /// This class is used to modify HTML files based on student responses.
    /// </summary>
	public class HTMLEngineCommon
	{
		public const string ContentScriptLink = "<script src=\"../contentscript.js\" type='text/javascript'></script>";
		public const string ReportSubmitBtn = "<input onclick=\"if(self.reportFormSubmitClick) return reportFormSubmitClick();\" type=\"submit\" value=\"Submit\" name=\"reportSubmitBtn\" />";
		
		/// <summary>
		/// Returns the page with its invalid ampersands replaced and its markup repaired (tags closed and
		/// nested properly, attribute values double-quoted). Any failure is thrown as an ApplicationException.
		/// </summary>
		public static string CleanAndRepairHtml( string html )
		{
			try
			{
				HtmlDocument tidyDoc = new HtmlDocument();
				tidyDoc.OptionFixNestedTags = true;
				tidyDoc.OptionAutoCloseOnEnd = true;
				tidyDoc.OptionWriteEmptyNodes = true;
				tidyDoc.GlobalAttributeValueQuote = AttributeValueQuote.DoubleQuote;
				tidyDoc.LoadHtml( RemoveInvalidAmpersands( html ) );

				foreach ( HtmlParseError error in tidyDoc.ParseErrors )
					tidyDoc_OnMessage( TidyReportLevel.TidyWarning, error.Line, error.LinePosition, error.Reason );

				return tidyDoc.DocumentNode.OuterHtml;
			}
			catch ( Exception e )
			{
				throw new ApplicationException( "Could not clean and repair the HTML.", e );
			}
		}

		#region Private Methods

		private static string MatchReplaceAmpersand(Match original)
		{
			return original.ToString().Replace("&", Constants.AmpReplacement);
		}

		/// <summary>
		/// The argument is an HTML file that has valid tags, but has invalid ampersands.  Replaces all
		/// ampersands that are within HTML tags with HTML compliant Unicode.
		/// </summary>
		/// <param name="sourceHtml">The source Html with ampersands not in Unicode.</param>
		/// <returns>A string that contains the original Html, with ampersands converted to
		/// HTML compliant Unicode</returns>
		private static string RemoveInvalidAmpersands( string sourceHtml )
		{
			// Already escaped "&amp;" is first turned back into "&" so it is not escaped twice.
			sourceHtml = sourceHtml.Replace("&amp;", "&");
			// Matches one tag that holds at least one '&'. Every '&' in that tag is replaced, and
			// text outside tags keeps its bare '&'.
			string pattern = @"<[^>]*(&)[^>]*>";
			MatchEvaluator eval = new MatchEvaluator(MatchReplaceAmpersand);
			return Regex.Replace(sourceHtml, pattern, eval);
		}

		private static void tidyDoc_OnMessage( TidyReportLevel level, int line, int col, string message )
		{
            // Every Tidy message goes to the error log, whatever its level.
            ErrorLogger.SharedLogError( string.Format( "HTMLTIDY MESSAGE level: {0} line: {1} col: {2} msg: {3}", level, line, col, message ) );
		}
		#endregion /Private Methods
	}
}
