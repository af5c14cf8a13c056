/*
 * One choice within a multichoice report item, with every value kept in the inherited Attributes
 * hashtable under the keys declared here, and AttribKeys naming which of them the base WriteXml
 * emits as XML attributes. The three text setters pass values through
 * HTMLUtils.ConvertUnsupportedChars before storing, so getters return the converted text. Score is
 * held as text or a boxed int and parsed back to int on each read.
 */
using System.Collections;
using System.Windows.Forms;

using ZenneNexPCommon.Application.Utils;
using ZenneNexPCommon.Application.Core.Io;


namespace ZenneNexPCommon.Application.Core
{
    /*
     * An item to describe a multi option
     */
    public class ReportItemMultiOption : ScenarioDataObject, INamed
    {
        public const string XMLTag_Name = "multioption";
        public const string AttribKey_Name = "name";
        public const string AttribKey_NotSelectedResponse = "notSelResp";
        public const string AttribKey_SelectedResponse = "selResp";
		public const string AttribKey_Score = "score";

        private bool itemSelected;

        public string Name
        {
            get { return Attributes[AttribKey_Name].ToString(); }
            // The stored name is the converted value, so reading Name right after setting it may
            // not return the exact string that was assigned.
            set { Attributes[AttribKey_Name] = HTMLUtils.ConvertUnsupportedChars(value); }
        }
		/// <summary>
		/// A shortened name for the multichoice option
		/// </summary>
		public string ShortenedName
		{
			// Cut to at most 30 characters by StringUtils.ShortenString, for display.
			get{ return ZenneNexPCommon.Application.Utils.StringUtils.ShortenString(Name,30);}
		}
        public string NotSelectedResponse
        {
            get { return Attributes[AttribKey_NotSelectedResponse].ToString(); }
            set { Attributes[AttribKey_NotSelectedResponse] = HTMLUtils.ConvertUnsupportedChars(value); }
        }


		/// <summary>
		/// Score if this option was selected by author
		/// </summary>
		public int Score
		{
			get
			{
				// A read with no score stored writes "0" into Attributes, so merely reading Score
				// adds the key and WriteXml then emits it.
				if(null == Attributes[AttribKey_Score])
				{
					Attributes[AttribKey_Score] = "0";
				}
				// The setter stores a boxed int while loaded or defaulted values are strings;
				// ToString then int.Parse handles both, e.g. Score = 5 reads back as "5" and then
				// 5.
				return int.Parse(Attributes[AttribKey_Score].ToString());
			}
			set{Attributes[AttribKey_Score] = value;}
		}

        /// <summary>
        /// Copies through the property setters, so text is converted again; UniqueID is not copied,
        /// so the target keeps its own id.
        /// </summary>
        public void CopyAttributes(ReportItemMultiOption source)
        {
            Name = source.Name;
            SelectedResponse = source.SelectedResponse;
            NotSelectedResponse = source.NotSelectedResponse;
            Score = source.Score;
        }

        public string SelectedResponse
        {
            get { return Attributes[AttribKey_SelectedResponse].ToString(); }
            set { Attributes[AttribKey_SelectedResponse] = HTMLUtils.ConvertUnsupportedChars(value); }
        }


        public ReportItemMultiOption()
        {
        }

        /// <summary>
        /// Uses the given table as is, keeping its id instead of drawing a new one from
        /// SimpleIdGenerator.
        /// </summary>
        public ReportItemMultiOption(Hashtable attribs) : base(attribs)
        {
			
        }

        /// <summary>
        /// WriteXml writes these keys in this order, skipping any whose value is null.
        /// </summary>
        public static string[] AttribKeys = new[]
                                                {
                                                    AttribKey_Name, AttribKey_SelectedResponse,
                                                    AttribKey_NotSelectedResponse,AttribKey_Score, AttribKey_UniqueID
                                                };
    }
}
