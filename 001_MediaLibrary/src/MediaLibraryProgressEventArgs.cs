using System;

namespace MediaLibrary
{
	/// <summary>
	/// Carries an operation's progress to listeners. PercentageCompleted is not range-checked.
	/// </summary>
	public class MediaLibraryProgressEventArgs : EventArgs
	{
		private int percentageCompletedField;
		public int PercentageCompleted
		{
			get
			{
				return percentageCompletedField;
			}
			set
			{
				this.percentageCompletedField = value;
			}
		}
		
		/// <summary>
		/// Initializes a new instance of the MediaLibraryProgressEventArgs class.
		/// </summary>
		/// <param name="percentageCompleted">Specifies the percentage of the operation is complete.</param>
		public MediaLibraryProgressEventArgs(int percentageCompleted)
		{
			this.PercentageCompleted = percentageCompleted;
		}
	}
}
