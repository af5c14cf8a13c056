using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Core;
using Action = ZenneNexPCommon.Application.Core.Action;

namespace GalveZa.Application.Gui.ContextPanels
{
    /// <summary>
    /// Prerequisites panel for an action. The action comes from the scenario tracker when the
    /// application manager is set.
    /// </summary>
    public class ActionPrereqsPanel :PrereqsPanel
    {
        #region Constructors

        public ActionPrereqsPanel() : base() { }

        #endregion

        #region AppMan Pass Throughs

        public override void SetAppManager(ApplicationManager appMan)
        {
            // This must come before the tracker lookup, which reads appManager.
            base.SetAppManager(appMan);

            //Ask the Tracker for the current object, use it to update the currentScenObj
            UpdateScenDataObj(appManager.ScenarioTracker.CurrentAction);
        }

        #endregion

        #region Abstract Method Overrides - Used to implement functionality specific to an action panel

        public override string GetScenObjShortName()
        {
            return (currentScenObj as Action).ShortenedName;
        }

        public override string GetScenObjName()
        {
            return (currentScenObj as Action).Name;
        }

        public override string GetScenObjType()
        {
            return "action";
        }

        public override void UpdateScenDataObj(ScenarioDataObject scenDataObj)
        {
            // A non-Action argument leaves currentScenObj null.
            currentScenObj = scenDataObj as Action;
        }

        #endregion
    }
}
