/*
 * Bundles a save location, the content to save and a report container into one mutable object, so
 * callers can pass them around together.
 */
using ZenneNexPCommon.Application.Core;

namespace GalveZa.Application.Gui
{
	/// <summary>
	/// Stores application state
	/// </summary>
	internal class SaveStateObject
	{
		public string SaveLocation
		{
			get { return _saveLocation; }
			set { _saveLocation = value; }
		}

		public string SaveContent
		{
			get { return _saveContent; }
			set { _saveContent = value; }
		}

		public IReportContainer SaveReportContainer
		{
			get { return _saveReportContainer; }
			set { _saveReportContainer = value; }
		}

		/// <summary>
		/// The strings start empty rather than null, so readers need no null check, but the
		/// container stays null until a caller sets it.
		/// </summary>
		private string _saveLocation = string.Empty;
		private string _saveContent = string.Empty;
		private IReportContainer _saveReportContainer = null;
	}
}
