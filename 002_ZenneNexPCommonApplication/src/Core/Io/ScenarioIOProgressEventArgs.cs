/*
 * Event data that carries a whole-number completion percentage for reporting scenario input/output
 * progress to event handlers.
 */
using System;

namespace ZenneNexPCommon.Application.Core.Io
{
    public class ScenarioIOProgressEventArgs : EventArgs
    {
        private int percentageCompletedField;

        #region Properties

        public int PercentageCompleted
        {
            get { return this.percentageCompletedField; }
            set { this.percentageCompletedField = value; }
        }

        #endregion


        /// <summary>
        /// The constructor assigns through the property, so the value is stored as given, without
        /// being limited to a 0–100 range.
        /// </summary>
        public ScenarioIOProgressEventArgs(int percentageCompleted)
        {
            this.PercentageCompleted = percentageCompleted;
        }
    }
}
