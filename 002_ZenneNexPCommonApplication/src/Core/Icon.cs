/*
 * Declares two interfaces for scenario icons: one returns the ScenarioDataObject behind a view,
 * and the other covers state-change handlers, prerequisites, region setup, highlighting and screen
 * position.
 */
namespace ZenneNexPCommon.Application.Core
{
    public interface IScenarioDataView
    {
        ScenarioDataObject GetDataObj();
    }

    public interface IScenarioIconDisplay
    {
        void AddStateChangeHandlers();
        void ApplyPrereqs();
        void RemoveStateChangeHandlers();
        void SetupRegion();
        bool Highlight { get; set; }
        /// <summary>
        /// Both positions are System.Drawing.Point values, so they hold integer coordinates.
        /// </summary>
        System.Drawing.Point GetCenter();
        System.Drawing.Point GetLocation();
    }
}
