using System.IO;
using ZenneNexPCommon.Application.Context;

namespace ZenneNexPCommon.Application.Utils
{
	/// <summary>
	/// The files of the working scenario, as absolute paths under ApplicationManager.ScenarioDirectory.
	/// </summary>
	public static class ScenarioUtils
	{
		public static string[] GetAllMediaFilePaths()
		{
			return getFiles(Path.Combine(ApplicationManager.ScenarioDirectory, ApplicationManager.MediaSubDirectory));
		}

		public static string[] GetAllIconPaths()
		{
			return getFiles(Path.Combine(Path.Combine(ApplicationManager.ScenarioDirectory, ApplicationManager.MediaSubDirectory), ApplicationManager.IconSubDirectory));
		}

		public static string[] GetAllHtmlFilePaths()
		{
			return getFiles(Path.Combine(ApplicationManager.ScenarioDirectory, ApplicationManager.HTMLSubDirectory));
		}

		private static string[] getFiles(string dir)
		{
			if (!Directory.Exists(dir)) return new string[0];
			return Directory.GetFiles(dir, "*", SearchOption.TopDirectoryOnly);
		}
	}
}
