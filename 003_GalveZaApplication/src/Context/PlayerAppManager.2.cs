/*
 * Supplies the player application's display name and a file-system-safe name to the
 * ApplicationManager base, and on construction points the inherited languageResources at the
 * embedded Language string table in this assembly.
 */
using System.Windows.Forms;
using System.Resources;
using ZenneNexPCommon.Application.Context;
using GalveZa.Application.Gui.Forms;

namespace GalveZa.Application.Context
{
    public class PlayerAppManager : ApplicationManager
    {
        public override string ApplicationName
        {
            get
            {
                return "SBL Interactive: Player";
            }
        }

        /// <summary>
        /// Unlike ApplicationName, this value has no spaces or colon, so it can be used where a
        /// path or file name is built.
        /// </summary>
        public override string ApplicationNameFileSystemSafe
        {
            get
            {
                return "SBLiPlayer";
            }
        }

        public PlayerAppManager()
        {
            // The base name must match the embedded resource's manifest name exactly;
            // GetType().Assembly means a subclass in another assembly would search its own
            // assembly instead.
            languageResources = new ResourceManager("GalveZa.Application.EmbeddedResources.Strings.Language", this.GetType().Assembly);
        }
    }
}
