using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Web;

using ZenneNexPCommon.Application.Core;
using ZenneNexPCommon.Application.Utils;

using mshtml;

namespace GalveZa.Application.Core
{
	/// <summary>
	///  A class for manipulating Html encapsulated within an IHTMLDocument3
	/// object supplied by a webbrowser control.
	/// </summary>
	public class HTMLEngine
	{
		#region Constants

		/// <summary>
		/// Placeholder image URLs are built once, when the type is first used, from the folder the
		/// executable started in.
		/// </summary>
		public static readonly string FlashSoundPlcHldrImgLocation = "file:///" + System.Windows.Forms.Application.StartupPath + @"/FlashSoundPlaceHolder.gif";
		public static readonly string FlashVideoPlcHldrImgLocation = "file:///" + System.Windows.Forms.Application.StartupPath + @"/FlashMediaPlaceHolder.gif";
		public static readonly string SwfVideoPlcHldrImgLocation = "file:///" + System.Windows.Forms.Application.StartupPath + @"/FlashMediaPlaceHolder.gif";
		public static readonly string FlashSoundPlaceHolder = @"<img name=""FlashSound_{0}"" src=""" + FlashSoundPlcHldrImgLocation + @""" />";
		public static readonly string FlashSoundPlaceHolderReplace = @"<img name=""FlashSound_${MP3Path}"" src=""" + FlashSoundPlcHldrImgLocation + @""" .*?/>";
		/// <summary>
		/// The name attribute carries the path, height and width joined by '@', which is what
		/// ConvertFlashVideoPlaceHoldersToHtml splits on, so the path must not contain '@'. For
		/// example, ("v.flv", 240, 320) gives name "FlashVideo_v.flv@240@320" with height="240"
		/// width="320".
		/// </summary>
		public static readonly string FlashVideoPlaceHolder = @"<img name=""FlashVideo_{0}@{1}@{2}"" src=""" + FlashVideoPlcHldrImgLocation + @""" height=""{1}"" width=""{2}"" />";
		public static readonly string FlashVideoPlaceHolderReplace = @"<img name=""FlashVideo_${FLVPath}@${Height}@${Width}"" src=""" + FlashVideoPlcHldrImgLocation + @""" .*?/>";
		/// <summary>
		/// Same layout as the flash video placeholder, with the movie's src in place of the stream
		/// path.
		/// </summary>
		public static readonly string SwfVideoPlaceHolder = @"<img name=""SwfVideo_{0}@{1}@{2}"" src=""" + SwfVideoPlcHldrImgLocation + @""" height=""{1}"" width=""{2}"" />";
		public static readonly string SwfVideoPlaceHolderReplace = @"<img name=""SwfVideo_${SwfName}@${Height}@${Width}"" src=""" + SwfVideoPlcHldrImgLocation + @""" .*?/>";

        /// <summary>
        /// EnsureReportFormExists writes this same markup as a literal, and it finds the form by
        /// the id "report", so keep the two in step.
        /// </summary>
        public const string ReportFormTag = @"<form id=""report"" action=""../../AcceptReport.aspx"" target=""_parent"" method=""post"">";
		/// <summary>
		/// ${MP3Path} is filled by Regex.Replace from the named group. The name "FlashSound" on the
		/// object is what isTaggedAsFlashMP3 looks for when converting back to a placeholder.
		/// </summary>
		public static readonly string FlashSoundHtmlReplace = @"<object name=""FlashSound"" type=""application/x-shockwave-flash"" width=""400"" height=""15"" data=""./xspf_player_slim.swf?song_url=${MP3Path}""><param name=""movie"" value=""./xspf_player_slim.swf?song_url=${MP3Path}"" /></object>";
		/// <summary>
		/// ConvertFlashVidScriptToPlaceHolder reads this script back: it needs 'width' before
		/// 'height', and streamName followed by &amp;autoPlay. Reordering these arguments stops the
		/// round trip.
		/// </summary>
		public static readonly string FlashVideoHtmlReplace = @"<script name=""FlashVideo"" type=""text/javascript"">AC_FL_RunContent( 'codebase','http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=7,0,0,0','width','${Width}','height','${Height}','id','FLVPlayer','src','FLVPlayer_Progressive','flashvars','&MM_ComponentVersion=1&skinName=Clear_Skin_3&streamName=${FLVPath}&autoPlay=false&autoRewind=false','quality','high','scale','noorder','name','FLVPlayer','salign','lt','pluginspage','http://www.macromedia.com/go/getflashplayer','movie','FLVPlayer_Progressive' )</script>";
		/// <summary>
		/// ConvertSwfVideoScriptToPlaceHolder expects 'width', then 'height', then 'src' in this
		/// order, and reads the movie name from 'src'.
		/// </summary>
		public static readonly string SwfVideoHtmlReplace = @"<script name=""SwfVideo"" type=""text/javascript"">AC_FL_RunContent('codebase', 'http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=9,0,28,0','width','${Width}','height','${Height}','title','SwfPlayer','src','${SwfName}','quality','high','pluginspage','http://www.adobe.com/shockwave/download/download.cgi?P1_Prod_Version=ShockwaveFlash','movie','${SwfName}')</script>";
		public const string FlashVideoPlcHldrName = "FlashVideo";
        public const string FlashSoundPlcHldrName = "FlashSound";
        public const string SwfVideoPlcHldrName = "SwfVideo";
		
		#endregion

		#region Public Methods

		/// <summary>
		/// Replaces each element whose id starts with "ReportItm_" with its report item's player
		/// markup, then trims the report to the items found. A null container or report logs and
		/// returns with nothing changed, while a null document throws.
		/// </summary>
		public static void ConvertReportItemTagsToHtml(IReportContainer repCont, onlyconnect.IHTMLDocument2 document)
		{
			if(null == repCont) 
			{
				System.Diagnostics.Debug.WriteLine("ContentEditor4>> Could not obtain report container from data object.");
				return;
			}
			ZenneNexPCommon.Application.Core.Report report = repCont.Report;
			if(null == report) 
			{
				System.Diagnostics.Debug.WriteLine("ContentEditor4>> Could not obtain report from data object.");
				return;
			}

			if(null == document)
				throw new ApplicationException("Cannot access content document model.");

			System.Diagnostics.Debug.WriteLine("ContentEditor4>> Converting report item tags to html output.");
			System.Diagnostics.Debug.Indent();

			ArrayList reportItemsInUse = new ArrayList();

			foreach(object obj in document.GetAll())
			{
				mshtml.IHTMLElement htmlElement = obj as mshtml.IHTMLElement;
				if(htmlElement == null)
					continue;

				if(htmlElement.id == null)
					continue;
				
				if(!isTaggedAsReportItem(htmlElement))
					continue;
				
				string unparsedElmtId = htmlElement.id;
				// The id is HTML-decoded before lookup so it matches the item name. Replace strips
				// every occurrence of "ReportItm_", not only the leading one.
				string elementId1 = System.Web.HttpUtility.HtmlDecode(unparsedElmtId);
				string elementId = elementId1.Replace("ReportItm_","");
		
				ZenneNexPCommon.Application.Core.ReportItem reportItem = report.GetReportItemByName(elementId);
				string htmlResult;
				//get player representation if report item exists, otherwise log it and skip the element
				if(null != reportItem)
					htmlResult = reportItem.PlayerRepresentation;
				else {
					// Elements with no matching item are logged and left in the page, and they do
					// not count as in use.
					ZenneNexPCommon.Application.Utils.ErrorLogger.SharedLogError("Orphan report item found.");
					continue;
				}

				reportItemsInUse.Add(reportItem);
				htmlElement.outerHTML = htmlResult;
			}

			//remove report items not in use at this stage
			report.ReplaceAllReportItems(reportItemsInUse);
			
			System.Diagnostics.Debug.WriteLine(" ...finished");
			System.Diagnostics.Debug.Unindent();
		}
		
		/// <summary>
		/// Convert the html representations of report items into builder tags.
		/// Duplicate report items are removed from the document.
		/// </summary>
		/// <param name="document">The content document's html model.</param>
		public static void ConvertReportItemHtmltoTags(IReportContainer repCont, onlyconnect.IHTMLDocument2 document)
		{
			if(null == repCont) 
			{
				System.Diagnostics.Debug.WriteLine("ContentEditor4>> Could not obtain report container from data object.");
				return;
			}
			ZenneNexPCommon.Application.Core.Report report = repCont.Report;
			if(null == report) 
			{
				System.Diagnostics.Debug.WriteLine("ContentEditor4>> Could not obtain report from data object.");
				return;
			}
		
			if(null == document)
				throw new ApplicationException("Cannot access content document model.");

			System.Diagnostics.Debug.WriteLine("ContentEditor4>> Converting report item html to special builder tags.");
			System.Diagnostics.Debug.Indent();

			ArrayList reportItemsInUse = new ArrayList();

			foreach(object obj in document.GetAll())
			{
				mshtml.IHTMLElement htmlElement = obj as mshtml.IHTMLElement;
				if(htmlElement == null)
					continue;

				if(htmlElement.id == null)
					continue;
				
				if(!isTaggedAsReportItem(htmlElement))
					continue;
				
				// Duplicates are detected on the raw id, before decoding. The first occurrence is
				// converted and later ones are deleted.
				if(reportItemsInUse.Contains(htmlElement.id))
				{
					htmlElement.outerHTML = "";
					continue;
				}

				reportItemsInUse.Add(htmlElement.id);

				string unparsedElmtId = htmlElement.id;
				string elementId1 = System.Web.HttpUtility.HtmlDecode(unparsedElmtId);
				string elementId = elementId1.Replace("ReportItm_","");
				
				ZenneNexPCommon.Application.Core.ReportItem reportItem = report.GetReportItemByName(elementId);
				htmlElement.outerHTML = null != reportItem ? reportItem.BuilderRepresentation : "";
			}

			System.Diagnostics.Debug.WriteLine(" ...finished");
			System.Diagnostics.Debug.Unindent();
		}

		public static void ConvertFlashSndObjectToPlaceHolder(onlyconnect.IHTMLDocument2 document)
		{
			if(null == document)
				throw new ApplicationException("Cannot access content document model.");
			
			System.Diagnostics.Debug.WriteLine("ContentEditor4>> Converting flash sound script to placeholder.");
			System.Diagnostics.Debug.Indent();
			
			// Only <object> elements are examined, because the sound player is written as an
			// object.
			foreach(object obj in ((onlyconnect.IHTMLElement2)((onlyconnect.IHTMLDocument3)document).documentElement()).GetElementsByTagName("Object"))
			{
				
				
				mshtml.IHTMLElement htmlElement = obj as mshtml.IHTMLElement;
				if(htmlElement == null)
					continue;
				
				if(!isTaggedAsFlashMP3(htmlElement))
					continue;
				
				
				// The path is taken lazily up to the first quote or whitespace, so a path
				// containing a space is cut short. For example, song_url=a.mp3" yields "a.mp3".
				// When nothing matches, the element is left as it is.
				Regex pathExtractor = new Regex(@"song_url=(?<MP3Path>.+?)[""\s]", RegexOptions.Singleline | RegexOptions.IgnoreCase);
				Match match = pathExtractor.Match(htmlElement.outerHTML);
				if(match.Success)
				{
					htmlElement.outerHTML = GetFlashSoundPlaceHolder(match.Groups["MP3Path"].Value);
				}
			}
			
			System.Diagnostics.Debug.WriteLine(" ...finished");
			System.Diagnostics.Debug.Unindent();
		}
		
		
		public static void ConvertFlashVidScriptToPlaceHolder(onlyconnect.IHTMLDocument2 document)
		{
			if(null == document)
				throw new ApplicationException("Cannot access content document model.");
			
			System.Diagnostics.Debug.WriteLine("ContentEditor4>> Converting flash video script to placeholder.");
			System.Diagnostics.Debug.Indent();
			
			foreach(object obj in document.GetScripts())
			{
				mshtml.IHTMLElement htmlElement = obj as mshtml.IHTMLElement;
				if(htmlElement == null)
					continue;
				
				if(!isTaggedAsFlashVid(htmlElement))
					continue;
				
				
				
				// The greedy .* makes FLVPath run to the last "&autoPlay". Width and height must
				// be whole numbers, because a value such as 100% makes Int32.Parse throw.
				Regex pathExtractor = new Regex(@",'width','(?<Width>[^']+)'.*,'height','(?<Height>[^']+)'.*&streamName=(?<FLVPath>.+)&autoPlay", RegexOptions.Singleline | RegexOptions.IgnoreCase);
				Match match = pathExtractor.Match(htmlElement.innerHTML);
				if(match.Success)
				{
					htmlElement.outerHTML = GetFlashVideoPlaceHolder(match.Groups["FLVPath"].Value, Int32.Parse(match.Groups["Height"].Value), Int32.Parse(match.Groups["Width"].Value));
				}
			}
			
			System.Diagnostics.Debug.WriteLine(" ...finished");
			System.Diagnostics.Debug.Unindent();
		}

		public static void ConvertSwfVideoScriptToPlaceHolder(onlyconnect.IHTMLDocument2 document)
		{
			if(null == document)
			{
				throw new ApplicationException("Cannot access content document model.");
			}

			System.Diagnostics.Debug.WriteLine("ContentEditor4>> Converting swf video script to placeholder.");
			System.Diagnostics.Debug.Indent();

			foreach(object obj in document.GetScripts())
			{
				mshtml.IHTMLElement htmlElement = obj as mshtml.IHTMLElement;
				if(htmlElement == null)
					continue;

				if(!IsTaggedAsSwfVideo(htmlElement))
					continue;

				
				// The movie name comes from the 'src' argument, not 'movie'.
				Regex pathExtractor = new Regex(@",'width','(?<Width>[^']+)'.*,'height','(?<Height>[^']+)'.*'src','(?<SwfName>[^']+)'.*", RegexOptions.Singleline | RegexOptions.IgnoreCase);
				Match match = pathExtractor.Match(htmlElement.innerHTML);
				if(match.Success)
				{
					htmlElement.outerHTML = GetSwfVideoPlaceHolder(match.Groups["SwfName"].Value, Int32.Parse(match.Groups["Height"].Value), Int32.Parse(match.Groups["Width"].Value));
				}
			}

			System.Diagnostics.Debug.WriteLine(" ...finished");
			System.Diagnostics.Debug.Unindent();
		}
	
		/// <summary>
		/// Ensures that the HTML document given to the content editor has a &lt;form&gt; tag
		/// on it. If the old document does not have one, then one will be added.
		/// </summary>
		public static void EnsureReportFormExists(onlyconnect.HTMLDocument doc)
		{
			//is the report form being used? If not, add one in and
			//move all of the tags after the <body> inside...
			onlyconnect.IHTMLElement formElement = doc.getElementById("report");
			if(null == formElement)
			{
				onlyconnect.IHTMLElement documentBody = doc.GetBody();
				// Rewriting innerHTML reparses the whole body with all existing content inside the
				// new form.
				documentBody.innerHTML = "<form id=\"report\" action=\"../../AcceptReport.aspx\" target=\"_parent\" method=\"post\">" + documentBody.innerHTML + "</form>";
			}
		}

		/// <summary>
		/// Get some html that represents a flash player placeholder video.
		/// </summary>
		/// <param name="relPathToFLV">The path to the source FLV(to be entered into the html)</param>
		/// <param name="vidHeight">The height of the video holder</param>
		/// <param name="vidWidth">The width of the video holder</param>
		/// <returns></returns>
		public static string GetFlashVideoPlaceHolder(string relPathToFLV, int vidHeight, int vidWidth)
		{
			return string.Format(FlashVideoPlaceHolder, relPathToFLV, vidHeight, vidWidth);
		}
		
		/// <summary>
		/// Get some html that represents a <em>.swf<em> video placeholder
		/// </summary>
		/// <param name="swfSource">The relative url to the video movie.</param>
		/// <param name="vidHeight">The height of the video.</param>
		/// <param name="vidWidth">The width of the video.</param>
		/// <returns></returns>
		public static string GetSwfVideoPlaceHolder(string swfSource, int vidHeight, int vidWidth)
		{
			return string.Format(SwfVideoPlaceHolder, swfSource, vidHeight, vidWidth);
		}
		
		/// <summary>
		/// Get some html that represents a flash player placeholder sound.
		/// </summary>
		/// <param name="relPathToMP3">The path to the source MP3(to be entered into the html)</param>
		/// <returns></returns>
		public static string GetFlashSoundPlaceHolder(string relPathToMP3)
		{
			return string.Format(FlashSoundPlaceHolder, relPathToMP3);
		}
		
		/// <summary>
		/// Convert placeholders for flash sound back into real html.
		/// </summary>
		/// <param name="document">The string of the document, in which to do conversion.</param>
		/// <returns>A new string for the document with flash sound placeholders replaced with inline html<returns>
		public static string ConvertFlashSoundPlaceHoldersToHtml(string document)
		{
			// This matches any img whose name begins with FlashSound_, in any letter case, with
			// other attributes before name and spaces around '='.
			Regex plcHldrRegex = new Regex(
				@"<img[^>]+name[\s]*=[\s]*""FlashSound_(?<MP3Path>[^""]+)"".*?>",
				RegexOptions.Singleline | RegexOptions.IgnoreCase);
			return plcHldrRegex.Replace(document, FlashSoundHtmlReplace);
		}
		
		/// <summary>
		/// Convert placeholders for flash videos back into real html.
		/// </summary>
		/// <param name="document">The string of the document, in which to do conversion.</param>
		/// <returns>A new string for the document with flash video placeholders replaced with inline html<returns>
		public static string ConvertFlashVideoPlaceHoldersToHtml(string document)
		{
			// Height and width are copied as text into the script, not parsed, so the path may not
			// contain '@' and the width runs to the next quote.
			Regex plcHldrRegex = new Regex(
				@"<img[^>]+name[\s]*=[\s]*""FlashVideo_(?<FLVPath>[^@]+)@(?<Height>[^@]+)@(?<Width>[^""]+)"".*?>",
				RegexOptions.Singleline | RegexOptions.IgnoreCase);
			return plcHldrRegex.Replace(document, FlashVideoHtmlReplace);
		}

		/// <summary>
		/// Convert placeholders for swf videos back into real html.
		/// </summary>
		/// <param name="document">The string of the document, in which to do conversion.</param>
		/// <returns>A new string for the document with swf video placeholders replaced with inline html<returns>
		public static string ConvertSwfVideoPlaceHoldersToHtml(string document)
		{
			Regex plcHldrRegex = new Regex(
				@"<img[^>]+name[\s]*=[\s]*""SwfVideo_(?<SwfName>[^@]+)@(?<Height>[^@]+)@(?<Width>[^""]+)"".*?>",
				RegexOptions.Singleline | RegexOptions.IgnoreCase);
			return plcHldrRegex.Replace(document, SwfVideoHtmlReplace);
		}

		
		/// <summary>
		/// Kill a weirdness with the webbrowser control injecting absolute URIs into the binary.
		/// </summary>
		/// <param name="document">The document to repair.</param>
		/// <returns>The repaired version.</returns>
		public static string KillAbsoluteReferences(string document)
		{
			string quickFix = ZenneNexPCommon.Application.Context.ApplicationManager.ScenarioDirectory;
			quickFix = quickFix.Replace('\\', '/');
			quickFix = "file:///" + quickFix;
			quickFix = Uri.EscapeUriString(quickFix);
            // Regex.Escape makes dots and other symbols in the folder path match literally.
            document = Regex.Replace(document, Regex.Escape(quickFix), "..", RegexOptions.IgnoreCase);
			return document;
		}

		#endregion
		
		#region Private Methods
		
		/// <summary>
		/// Determines if an HTML element in a document is actually a report item
		/// by interrogating the document model.
		/// </summary>
		/// <param name="htmlElement">The element in question.</param>
		/// <returns></returns>
		private static bool isTaggedAsReportItem(mshtml.IHTMLElement htmlElement)
		{
			// The prefix check is case-sensitive. Callers skip null ids before calling this.
			return htmlElement.id != string.Empty && htmlElement.id.StartsWith("ReportItm_");
		}

		/// <summary>
		/// Determines if an HTML element in a document is actually a Flash MP3 Player
		/// by interrogating the model.
		/// </summary>
		/// <param name="htmlElement">The element in question.</param>
		/// <returns></returns>
		private static bool isTaggedAsFlashMP3(mshtml.IHTMLElement htmlElement)
		{
			object ext;
			ext = htmlElement.getAttribute("name", 0);
			if(null == ext)
				return false;
			// This is true only when the name attribute is exactly the string "FlashSound",
			// compared case-sensitively.
			return ext.Equals( FlashSoundPlcHldrName );
		}

		/// <summary>
		/// Determines if an HTML element in a document is actually a Flash Video Player
		/// by interrogating the model.
		/// </summary>
		/// <param name="htmlElement">The element in question.</param>
		/// <returns></returns>
		private static bool isTaggedAsFlashVid(mshtml.IHTMLElement htmlElement)
		{
			object ext;
			ext = htmlElement.getAttribute("name", 0);
			if(null == ext)
				return false;
			return ext.Equals( FlashVideoPlcHldrName );
		}

		/// <summary>
		/// Determines if an HTML element is tagged as an Swf Video in the document.
		/// </summary>
		/// <param name="htmlElement">The element in question.</param>
		/// <returns><code>true</code> if the element is tagged as a SWF video, otherwise <code>false</code></returns>
		private static bool IsTaggedAsSwfVideo(mshtml.IHTMLElement htmlElement)
		{
			object ext;
			ext = htmlElement.getAttribute("name", 0);
			if(null == ext)
				return false;

			return ext.Equals(SwfVideoPlcHldrName);
		}

		#endregion

    }
}
