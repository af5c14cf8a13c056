using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Core;

namespace GalveZa.Application.Gui
{
    /// <summary>
    /// Prerequisites panel for a location. The location comes from the scenario tracker when the
    /// application manager is set.
    /// </summary>
    public class LocationPrereqsPanel :PrereqsPanel
    {
        #region Constructors

        public LocationPrereqsPanel() : base() { }

        #endregion

        #region AppMan Pass Throughs

        public override void SetAppManager(ApplicationManager appMan)
        {
            // This must come before the tracker lookup, which reads appManager.
            base.SetAppManager(appMan);

            //Ask the Tracker for the current object, use it to update the currentScenObj
            UpdateScenDataObj(appManager.ScenarioTracker.CurrentLocation);
        }

        #endregion

        #region Abstract Method Overrides - Used to implement functionality specific to a location panel

        public override string GetScenObjShortName()
        {
            return (currentScenObj as Location).ShortenedName;
        }

        public override string GetScenObjName()
        {
            return (currentScenObj as Location).Name;
        }

        public override string GetScenObjType()
        {
            return "location";
        }

        public override void UpdateScenDataObj(ScenarioDataObject scenDataObj)
        {
            // A non-Location argument leaves currentScenObj null.
            currentScenObj = scenDataObj as Location;
        }

        #endregion
    }
}
