using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using ZenneNexPCommon.Application.Context;

namespace ZenneNexPCommon.Application.Utils
{
    /// <summary>
    /// A set of util methods for converting HTML into different formats etc
    /// </summary>
    public static class HTMLUtils
    {
        public const string AnchorTagRegularExpression = "<a[^>]*href=[^\"]*\"(?<filename>[^\"]+)\"[^>]*>";
        public const string ImageTagRegularExpression = "<img[^>]*src=[^\"]*\"(?<imagename>[^\"]+)\"[^>]*>";
        public const string FlashEmbedRegularExpression = "<script name=\".+?\" type=\"text/javascript\">AC_FL_RunContent\\(.+?&streamName=(?<filename>[^&]+)&.+?</SCRIPT>";
        public const string EmbedTagRegularExpression = "<embed.+?src=[^\"]*\"(?<filename>[^\"]+)\".*?>";
        /// <summary>
        /// Maps each special character to a code of the form "_name;"; the reverse table is derived
        /// from it, so each code must stay unique to one character.
        /// </summary>
        private static System.Collections.Hashtable specCharsConversionTable;
        private static System.Collections.Hashtable specCharsConversionTable2;
        private static System.Collections.Hashtable specCharsConversionTableReverse;


        /// <summary>
        /// Builds the reverse table from the forward one. Hashtable.Add throws on a duplicate key,
        /// so two characters sharing one code would make the type initializer fail.
        /// </summary>
        static HTMLUtils()
        {
            specCharsConversionTable = new System.Collections.Hashtable();
            specCharsConversionTable2 = new System.Collections.Hashtable();
            specCharsConversionTableReverse = new System.Collections.Hashtable();
            
            specCharsConversionTable.Add('"', "_quot;");
            specCharsConversionTable.Add('&', "_amp;");
            specCharsConversionTable.Add('<', "_lt;");
            specCharsConversionTable.Add('>', "_gt;");
            specCharsConversionTable.Add('‘', "_lsquo;");
            specCharsConversionTable.Add('’', "_rsquo;");
            specCharsConversionTable.Add('\'', "_#39;");
            
            System.Collections.IDictionaryEnumerator enumerator = specCharsConversionTable.GetEnumerator();
            
            while (enumerator.MoveNext())
            {
                specCharsConversionTableReverse.Add(enumerator.Value, enumerator.Key);
            }
        }

        /// <summary>
        /// Only the curly single quotes are replaced, e.g. "‘a’" becomes "'a'"; every other
        /// character is left as it is.
        /// </summary>
        public static string ConvertUnsupportedChars(string text)
        {
            // CONVERT ‘’ to '
            text = text.Replace("‘", "'");
            text = text.Replace("’", "'");
            
            return text;
        }

        /// <summary>
        /// Converts a string of text that may contain special characters to an HTML encoded version so that it can be displayed in a web
        /// browser. Surrogate pairs are not currently supported.
        /// </summary>
        /// <remarks>Currently only the following chars are converted:
        ///  Double Quote, &, etc
        /// </remarks>
        /// <param name="text">Text to convert</param>
        /// <returns>HTML Encoded String</returns>
        public static string ConvertSpecialCharsToHtmlCodes(string text)
        {
            StringBuilder tmpString = new StringBuilder();

            // Works one UTF-16 char at a time, so neither half of a surrogate pair is in the table
            // and both pass through unchanged. Example: "a<b" becomes "a_lt;b".
            foreach (char c in text)
            {
                string ec = (string)specCharsConversionTable[c];
                if (null != ec)
                {
                    tmpString.Append(ec);
                }
                else
                {
                    tmpString.Append(c);
                }
            }

            return tmpString.ToString();
        }

        /// <summary>
        /// Substitutes a series of html code references for their unicode character equivalent. This takes a HTML string and converts it to plain
        /// text, including things like converting _quot; to ", etc
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        public static string ConvertHtmlCodesToSpecialChars(string html)
        {
            // Replacements run one after another in Hashtable key order, which is not fixed, so
            // input that contains codes nested within other codes can decode differently.
            foreach (string htmlCode in specCharsConversionTableReverse.Keys)
            {
                html = html.Replace(htmlCode, ((char)specCharsConversionTableReverse[htmlCode]).ToString());
            }

            return html;
        }

        /// <summary>
        /// This method is used to extract all references to the media folder that are in a particular HTML page, this
        /// is generally used to find all references to images.
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        public static List<string> FindAllMediaFileReferences(string html)
        {
            // Results come in the order images, anchors, Flash scripts, embeds; duplicates are
            // kept and an empty input gives an empty list.
            List<string> mediaReferences = new List<string>();
            
            mediaReferences.AddRange(FindAllImageTagFileReferences(html));
            mediaReferences.AddRange(FindAllAnchorTagFileReferences(html));
            mediaReferences.AddRange(FindAllFlashEmbedFileReferences(html));
            mediaReferences.AddRange(FindAllEmbedTagFileReferences(html));

            return mediaReferences;
        }

        public static List<string> FindAllImageTagFileReferences(string html)
        {
            List<string> imageReferences = new List<string>();
            // Singleline lets the pattern span line breaks and IgnoreCase matches upper-case tags.
            // Only double-quoted attribute values are captured.
            Regex regex = new Regex(ImageTagRegularExpression, RegexOptions.Singleline | RegexOptions.IgnoreCase);
            MatchCollection matches = regex.Matches(html);
            
            foreach (Match match in matches)
            {
                // UrlDecode turns escapes such as "%20" back into characters, so the names
                // returned are decoded file names rather than raw attribute text.
                imageReferences.Add(HttpUtility.UrlDecode(match.Groups["imagename"].Value));
            }

            return imageReferences;
        }

        public static List<string> FindAllAnchorTagFileReferences(string html)
        {
            List<string> imageReferences = new List<string>();
            Regex regex = new Regex(AnchorTagRegularExpression, RegexOptions.Singleline | RegexOptions.IgnoreCase);
            MatchCollection matches = regex.Matches(html);

            foreach (Match match in matches)
            {
                imageReferences.Add(HttpUtility.UrlDecode(match.Groups["filename"].Value));
            }

            return imageReferences;
        }

        public static List<string> FindAllEmbedTagFileReferences(string html)
        {
            List<string> imageReferences = new List<string>();
            Regex regex = new Regex(EmbedTagRegularExpression, RegexOptions.Singleline | RegexOptions.IgnoreCase);
            MatchCollection matches = regex.Matches(html);

            foreach (Match match in matches)
            {
                imageReferences.Add(HttpUtility.UrlDecode(match.Groups["filename"].Value));
            }

            return imageReferences;
        }

        public static List<string> FindAllFlashEmbedFileReferences(string html)
        {
            List<string> imageReferences = new List<string>();
            // The captured name ends at the first "&" after "streamName=", so a name must be
            // followed by another parameter to be matched.
            Regex regex = new Regex(FlashEmbedRegularExpression, RegexOptions.Singleline | RegexOptions.IgnoreCase);
            MatchCollection matches = regex.Matches(html);

            foreach (Match match in matches)
            {
                imageReferences.Add(HttpUtility.UrlDecode(match.Groups["filename"].Value));
            }

            return imageReferences;
        }

        public static void MakeContentPage(string fileName)
        {
            // acquire file path
            string htmlDocPath = Path.Combine(ApplicationManager.ScenarioDirectory, "HTML");

            // If the HTML folder cannot be ensured, the method returns without creating the page
            // or reporting an error.
            if (!IOUtils.EnsureDirectoryExists(htmlDocPath)) return;

            // create file
            using (StreamWriter sw = File.CreateText(Path.Combine(htmlDocPath, fileName)))
            {
                System.Type type = typeof(ZenneNexPCommon.Application.Utils.HTMLUtils);
                // The resource name must match the embedded file's namespace path exactly,
                // otherwise no stream is returned and reading it fails.
                Stream s = type.Assembly.GetManifestResourceStream("ZenneNexPCommon.Application.EmbeddedResources.Media.defaultcontent.html");

                // File.CreateText above overwrites any existing page with the same name.
                sw.Write(new StreamReader(s).ReadToEnd());
                s.Close();
            }
        }

        /// <summary>
        /// Takes a path that contains backslashes, and converts all the backslashes to forward slashes
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string BackslashToForwardslash(string path)
        {
            return path.Replace(@"\", "/");
        }
        
        /// <summary>
        /// Takes a path that contains forward slashes, and converts all the forward slashes to backslashes
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string ForwardslashToBackslash(string path)
        {
            return path.Replace(@"/", "\\");
        }

        /// <summary>
        /// Takes any number of args and constructs a table row <tr> with the entries in the args each being a column
        /// (i.e. contained in a <td></td>
        /// </summary>
        /// <param name="cellData"></param>
        /// <returns></returns>
        public static string ConstructTableRow(params string[] cellData)
        {
            // An empty argument list is rejected. Cell text is inserted as given, without
            // encoding.
            if (cellData.Length < 1)
            {
                throw new ArgumentOutOfRangeException("cellData", "Must pass atleast one argument to this method.");
            }

            StringBuilder html = new StringBuilder();
            html.Append("<tr>");

            foreach(string data in cellData)
            {
                html.Append("<td>" + data + "</td>");
            }

            html.Append("</tr>");
            html.Append(Environment.NewLine);

            return html.ToString();
        }

        /// <summary>
        /// Takes any number of args and constructs a table row <tr> with the entries in the args each being a column
        /// (i.e. contained in a <td></td>, the first column will be constructed using <th></th> instead
        /// </summary>
        /// <param name="cellData"></param>
        /// <returns></returns>
        public static string ConstructHeadedTableRow(params string[] cellData)
        {
            // At least two values are needed: the first becomes the header cell and the rest
            // become data cells.
            if (cellData.Length < 2)
            {
                throw new ArgumentOutOfRangeException("cellData", "Must pass atleast two arguments to this method.");
            }

            StringBuilder html = new StringBuilder();
            html.Append("<tr><th>");

            html.Append(cellData[0]);

            html.Append("</th>");

            for (int i = 1; i < cellData.Length; i++)
            {
                html.Append("<td>" + cellData[i] + "</td>");
            }

            html.Append("</tr>");
            html.Append(Environment.NewLine);

            return html.ToString();
        }

        /// <summary>
        /// Coverts any new lines of the form \r\n to <br /> tags
        /// </summary>
        /// <param name="plainText"></param>
        /// <returns></returns>
        public static string ConvertPlainTextNewLinesToHtml(string plainText)
        {
            // Only the "\r\n" pair is converted; a lone "\n" or "\r" stays in the text.
            return plainText.Replace("\r\n", "<br />");
        }

        /// <summary>
        /// Removes all tags from the given content
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public static string RemoveAllTags(string content)
        {
            // Strips any run between "<" and ">" that contains no other angle bracket, e.g.
            // "a<b>c" becomes "ac"; a "<" with no closing ">" is kept.
            Regex tagRegEx = new Regex("<[^<>]+>");
            return tagRegEx.Replace(content, string.Empty);
        }
    }
}
