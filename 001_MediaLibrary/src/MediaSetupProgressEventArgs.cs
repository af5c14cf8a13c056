/*
 * Carries progress for a long-running step. The constructor takes raw unit counts as doubles,
 * stores them rounded to int, and derives a whole-number percentage from them.
 */
using System;

namespace MediaLibrary
{
	/// <summary>
	/// Event arguments describing the progress of the step currently being performed.
	/// </summary>
	public class MediaSetupProgressEventArgs : EventArgs
	{
		private int percentageCompletedField = 0;			
        private int unitsSoFarField = 0;
        private int totalUnitsField = 0;

		#region XmlPopulateProgressEventArgs Properties
		public int PercentageCompleted
		{
			get
			{
				return percentageCompletedField;
			}
			set
			{
				percentageCompletedField = value;
			}

		}

        public int UnitsSoFar
		{
			get
			{
				return unitsSoFarField;
			}			
		}

        public int TotalUnits
		{
			get
			{
				return totalUnitsField;
			}			
		}
		#endregion

        public MediaSetupProgressEventArgs(double unitsSoFar, double totalUnits)
		{
			// With 3 of 8 units, 37.5 rounds to 38. A total of zero or less yields 0 rather than
			// dividing by it.
			PercentageCompleted = totalUnits > 0 ? Convert.ToInt32(((unitsSoFar / totalUnits) * 100)) : 0;
			unitsSoFarField = Convert.ToInt32(unitsSoFar);
			totalUnitsField = Convert.ToInt32(totalUnits);
		}
	}
}
