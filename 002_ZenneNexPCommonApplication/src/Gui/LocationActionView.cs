using System;
using System.Windows.Forms;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Core;

namespace ZenneNexPCommon.Application.Gui
{
    public class LocationActionView : ActionView
    {
        public LocationActionView(ZenneNexPCommon.Application.Core.Action action, ApplicationManager appMan)
            : base(action, appMan) {}

        protected override void deleteBtn_Click(object sender, EventArgs e)
        {
                if (appManager.Configuration.ConfirmScenarioObjectDelete)
                {
                    if (MessageBox.Show("Are you sure about this delete operation?", "Action Delete Confirmation", MessageBoxButtons.YesNo) == DialogResult.No) return;
                }
                if ((object)appManager.ScenarioTracker.CurrentAction == (object)action)
                {
                    appManager.ScenarioTracker.CurrentAction = ZenneNexPCommon.Application.Core.Action.Empty;
                }
                appManager.ScenarioTracker.CurrentLocation.Actions().Remove(action);
                appManager.ScenarioTracker.FireLocationUpdate();
        }
    }
}
