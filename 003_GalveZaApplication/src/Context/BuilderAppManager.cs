using System.Resources;
using System.Reflection;

using ZenneNexPCommon;
using ZenneNexPCommon.Application;
using ZenneNexPCommon.Application.Core;
using ZenneNexPCommon.Application.Context;

namespace GalveZa.Application.Context
{
    public class BuilderAppManager : ApplicationManager
    {
        #region Properties and Fields
        // KLUDGE: Added to help with the save dialog caption.  Was the most backwardcompatible way to do it
        public override string ApplicationName
        {
            get
            {
                // Example: with TrialMode set this yields "BRILETOR Interactive: Builder [Trial
                // Edition]"; otherwise the bracketed marker is left off.
                return "BRILETOR Interactive: " + "Builder" + (TrialMode ? " [Trial Edition]" : "");
            }
        }
        /// <summary>
        /// Fixed, with no spaces or colon, and unaffected by TrialMode.
        /// </summary>
        public override string ApplicationNameFileSystemSafe { get { return "SBLiBuilder"; } }
        #endregion

        #region Constructors
        public BuilderAppManager() : base()
        {
            //ItemLanguageResources.strings belongs to ZenneNexPCommon so we're using the string(table) path(name) in there 
            //and instantiating it using GalveZa to enable it to access the Builder resource file ("BuilderApp/sources/MyApp/EmbeddedResources/Strings/Language.resx").
            base.languageResources = new ResourceManager("GalveZa.Application.EmbeddedResources.Strings.Language", base.GetType().Assembly);
        }
        #endregion
    }
}
