/*
 * Orders two ListView rows by the text of one column, either as strings or, in size mode, as whole
 * numbers after stripping "KB". The result is multiplied by the stored sort order, so -1 reverses
 * it.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace MediaLibrary
{
	/// <summary>
	/// Implements the manual sorting of items by columns.
	/// </summary>
	internal class MediaItemsListViewComparer : IComparer
	{
		/// <summary>
		/// Multiplies every comparison result, so 1 keeps the order and -1 reverses it.
		/// </summary>
		private int sortOrderField;
		private int sortColumnField;
		private bool sortBySizeField;
		
		public MediaItemsListViewComparer(int sortColumn, int sortOrder, bool sortBySize)
		{
			this.sortColumnField = sortColumn;
			this.sortOrderField = sortOrder;
			this.sortBySizeField = sortBySize;
		}
		
		public int Compare(object x, object y) 
		{
			int compareResult = 0;
			if (!this.sortBySizeField)
			{
				compareResult = String.Compare(((ListViewItem)x).SubItems[this.sortColumnField].Text, ((ListViewItem)y).SubItems[this.sortColumnField].Text);
			}
			else
			{
				// Text such as "120 KB" becomes 120, so sizes sort numerically; text that does not
				// parse as an integer makes Convert.ToInt32 throw.
				int xKB = Convert.ToInt32(((ListViewItem)x).SubItems[this.sortColumnField].Text.Replace("KB", "").Trim());
				int yKB = Convert.ToInt32(((ListViewItem)y).SubItems[this.sortColumnField].Text.Replace("KB", "").Trim());
				
				// Compare the two items
				compareResult = (xKB > yKB) ? 1 : ((xKB < yKB) ? -1 : 0);
			}
			
			// Return the result
			return (compareResult * this.sortOrderField);
		}
	}
}
