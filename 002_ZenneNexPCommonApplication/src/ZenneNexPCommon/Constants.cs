namespace ZenneNexPCommon
{
	/// <summary>
	/// Global Application Constants used to specify default behaviour
	/// </summary>
	public static class Constants
	{
		/// <summary>
		/// The default scenario name
		/// </summary>
		public static string DefaultScenarioName = "Unnamed scenario";

		/// <summary>
		/// The the default height of the Map Window
		/// </summary>
		public static int DefaultMapWindowHeight = 248;

		/// <summary>
		/// The the default width of the Map Window
		/// </summary>
		public static int DefaultMapWindowWidth = 464;

		/// <summary>
		/// The the default width of the tab panel
		/// </summary>
		public static int DefaultTabPanelWidth = 248;

		/// <summary>
		/// This is the text that stands in for an ampersand.
		/// </summary>
		public static string AmpReplacement = "_";
	}
}
