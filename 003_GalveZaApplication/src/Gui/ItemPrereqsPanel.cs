/*
 * Prerequisites panel for items: it binds to the scenario tracker's current item and gives the
 * base panel that item's names and the fixed type string "item".
 */
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Core;

namespace GalveZa.Application.Gui
{
    public class ItemPrereqsPanel :PrereqsPanel
    {
        #region Constructors

        public ItemPrereqsPanel() : base() { }

        #endregion

        #region AppMan Pass Throughs

        public override void SetAppManager(ApplicationManager appMan)
        {
            // The base call runs first, and appManager is read right after it to fetch the
            // tracker's current item.
            base.SetAppManager(appMan);

            //Ask the Tracker for the current object, use it to update the currentScenObj
            UpdateScenDataObj(appManager.ScenarioTracker.CurrentItem);
        }

        #endregion

        #region Abstract Method Overrides - Used to implement functionality specific to an item panel

        public override string GetScenObjShortName()
        {
            // UpdateScenDataObj stores null when given anything other than an Item, because "as"
            // yields null; this method and GetScenObjName then throw NullReferenceException.
            return (currentScenObj as Item).ShortenedName;
        }

        public override string GetScenObjName()
        {
            return (currentScenObj as Item).Name;
        }

        public override string GetScenObjType()
        {
            return "item";
        }

        public override void UpdateScenDataObj(ScenarioDataObject scenDataObj)
        {
            currentScenObj = scenDataObj as Item;
        }

        #endregion
    }
}
