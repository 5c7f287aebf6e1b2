using System;

namespace GaldaZa
{
	internal static class General
	{
		/// <summary>
		/// Days from <paramref name="start"/> to <paramref name="end"/>; negative when end comes first.
		/// </summary>
		internal static int DateDiff(DateTime start, DateTime end)
		{
			return (end.Date - start.Date).Days;
		}
	}
}
