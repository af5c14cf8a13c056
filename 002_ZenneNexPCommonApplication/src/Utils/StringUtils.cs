using System.Text.RegularExpressions;

namespace ZenneNexPCommon.Application.Utils
{
    public static class StringUtils
    {
        public static string CleanForTidyHtml( string text )
        {
            // Commas inside the class are literal, so letters, digits, '.', ',' and '_' are kept
            // and every other character becomes one '_'.
            Regex rx = new Regex( "[^a-z,.,A-Z,0-9,_]" );
            return rx.Replace( text, "_" );
        }
		/// <summary>
		/// This method cuts out the middle of a sting and replaces it with "..."
		/// </summary>
		/// <param name="s">The string to shorten</param>
		/// <param name="desiredLen">The desired length of the string</param>
		/// <returns>When string is too large it returns a string with no more of length of desiredLen.</returns>
		public static string ShortenString(string s, int desiredLen)
		{
			string shortifier = "...";

            // if string is not too long, just return it right away
			if ( s.Length <= desiredLen )
				return s;

			// Only checked once the string is too long. The limit needs room for "..." plus at
			// least two characters, so desiredLen must be 5 or more.
			if (desiredLen < (shortifier.Length + 2))
				throw new System.ArgumentOutOfRangeException("desiredLen");

			// number of characters left over for the text itself
			int currRem = desiredLen - shortifier.Length;

			// figure out how many chars to put at start and at end of string
			int halfRem = currRem / 2;

			// For length 40 and desiredLen 30: currRem 27, halfRem 13, so 13 + 3 + 14 = 30. An odd
			// remainder gives the extra character to the end.
			return s.Substring( 0, halfRem ) 
				+ shortifier 
				+ s.Substring(s.Length - (halfRem + (currRem%2)), halfRem + (currRem%2));
		}

        public static string ConvertStringToSingleSpacing( string withDoubleSpaces )
        {
            // Any whitespace run, including tabs and newlines, becomes one space.
            return Regex.Replace( withDoubleSpaces, @"\s+", " " );
        }

        /* Converts the object into an int.
         * Will return -1 if the conversion wasn't possible. 
         */
        public static int ToInt(this object number)
        {
            return ToInt(number, -1);
        }

        /* Converts the object into an int.
         * Will return the defaultValue if the conversion wasn't possible.
         */
        public static int ToInt(this object number, int defaultValue)
        {
            if (number == null)
                return defaultValue;

            int result;
            // Text that is not a whole number, such as "12.5", gives the default.
            return int.TryParse(number.ToString(), out result) ? result : defaultValue;
        }
    }
}
