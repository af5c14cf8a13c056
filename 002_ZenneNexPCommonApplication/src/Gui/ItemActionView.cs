/*
 * Handles the delete button for an action by optionally asking for confirmation, then removing the
 * action from the tracker's current item and firing an item update.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Core;

namespace ZenneNexPCommon.Application.Gui
{
    public class ItemActionView : ActionView
    {
        public ItemActionView(ZenneNexPCommon.Application.Core.Action action, ApplicationManager appMan)
            : base(action, appMan) {}

        protected override void deleteBtn_Click(object sender, EventArgs e)
        {
                if (appManager.Configuration.ConfirmScenarioObjectDelete)
                {
                    if (MessageBox.Show("Are you sure about this delete operation?", "Action Delete Confirmation", MessageBoxButtons.YesNo) == DialogResult.No) return;
                }
                // The object casts compare references, so an overloaded == on Action is bypassed.
                if ((object)appManager.ScenarioTracker.CurrentAction == (object)action)
                {
                    // This resets the current action so it does not still point at the removed
                    // one.
                    appManager.ScenarioTracker.CurrentAction = ZenneNexPCommon.Application.Core.Action.Empty;
                }
                appManager.ScenarioTracker.CurrentItem.Actions().Remove(action);
                // This runs after removal, so handlers see the item without the action.
                appManager.ScenarioTracker.FireItemUpdate();
        }
    }
}
