/*
 * Orders DateTime values newest first by swapping the operands of the default comparison.
 */
using System;
using System.Collections.Generic;

namespace VPModel
{
	public class DescendingDateComparer : IComparer<DateTime>
	{
		#region IComparer<DateTime> Members

		public int Compare(DateTime x, DateTime y)
		{
			return y.CompareTo(x);
		}

		#endregion
	}
}
