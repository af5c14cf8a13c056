/*
 * Supplies the player application's display name, a variant without spaces or punctuation for
 * file-system use, and a resource manager for localized strings embedded in this assembly, on top
 * of the shared base manager.
 */
namespace GalveZa.Application.Context
{
	/// <summary>
	/// Application Manager class for the Player.
	/// </summary>
	public class PlayerAppManager : ZenneNexPCommon.Application.Context.ApplicationManager
	{

		public override string ApplicationName
		{
			get { return "SBL Interactive: Player"; }
		}

		public override string ApplicationNameFileSystemSafe
		{
			get { return "SBLiPlayer"; }
		}

		public PlayerAppManager()
			: base()
		{
			// The base name must match the embedded resource's manifest name, or string lookups
			// fail when they are made.
			this.languageResources =
				new System.Resources.ResourceManager(
				"GalveZa.Application.EmbeddedResources.Strings.Language",
				this.GetType().Assembly);
		}

	}
}
