/*
 * The forecasting side's helpers: GaldaZa's business-day, date and debug helpers (inherited, so
 * WelleDex.Utility.GetDate and GaldaZa.Utility.GetDate are one method) and the current date and
 * time the managers compare with.
 */
using System;

namespace WelleDex
{
	public class Utility : GaldaZa.Utility
	{
		/// <summary>
		/// The current local date and time.
		/// </summary>
		public static DateTime AdjustedNow
		{
			get { return DateTime.Now; }
		}

		/// <summary>
		/// The current local date.
		/// </summary>
		public static DateTime AdjustedToday
		{
			get { return AdjustedNow.Date; }
		}
	}
}
