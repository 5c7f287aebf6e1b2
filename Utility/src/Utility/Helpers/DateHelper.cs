using System;
using System.Linq;

namespace Utility.Helpers
{
    public static class DateHelper
    {
        public static int BusinessDaysUntil(this DateTime firstDay, DateTime lastDay, params DateTime[] bankHolidays)
        {
            firstDay = firstDay.Date;
            lastDay = lastDay.Date;
            if (firstDay > lastDay)
                throw new ArgumentException("Incorrect last day " + lastDay);

            TimeSpan span = lastDay - firstDay;
            int businessDays = span.Days + 1;
            int fullWeekCount = businessDays / 7;

            // find out if there are weekends during the time exceeding the full weeks
            if (businessDays > fullWeekCount * 7)
            {
                // we are here to find out if there is a 1-day or 2-days weekend
                // in the time interval remaining after subtracting the complete weeks
                int firstDayOfWeek = firstDay.DayOfWeek == DayOfWeek.Sunday
                                         ? 7
                                         : (int) firstDay.DayOfWeek;
                int lastDayOfWeek = lastDay.DayOfWeek == DayOfWeek.Sunday
                                        ? 7
                                        : (int) lastDay.DayOfWeek;
                if (lastDayOfWeek < firstDayOfWeek)
                    lastDayOfWeek += 7;
                if (firstDayOfWeek <= 6)
                {
                    if (lastDayOfWeek >= 7) // Both Saturday and Sunday are in the remaining time interval
                        businessDays -= 2;
                    else if (lastDayOfWeek >= 6) // Only Saturday is in the remaining time interval
                        businessDays -= 1;
                }
                else if (firstDayOfWeek <= 7 && lastDayOfWeek >= 7) // Only Sunday is in the remaining time interval
                    businessDays -= 1;
            }

            // subtract the weekends during the full weeks in the interval
            businessDays -= fullWeekCount + fullWeekCount;

            // subtract the number of bank holidays during the time interval
            foreach (DateTime bankHoliday in bankHolidays)
            {
                DateTime bh = bankHoliday.Date;
                if (firstDay <= bh && bh <= lastDay)
                    --businessDays;
            }

            return businessDays;
        }

        public static DateTime CalendarDayAfterAddingBusinessDays(this DateTime firstDay, int businessDays, params DateTime[] bankHolidays)
        {
            var dt = firstDay;
            int i = 0;

            while (i < businessDays || dt.DayOfWeek == DayOfWeek.Saturday || dt.DayOfWeek == DayOfWeek.Sunday || bankHolidays.Any(h => h.Date == dt.Date))
            {
                dt = dt.AddDays(1);
                if (dt.DayOfWeek != DayOfWeek.Saturday && dt.DayOfWeek != DayOfWeek.Sunday && !(bankHolidays.Any(h => h.Date == dt.Date)))
                    i++;
            }

            return dt;
        }

        /// <summary>
        /// Converts to a date, reference: 1-minute since 1/1/1970.
        /// </summary>
        /// <param name="date">The date.</param>
        public static int ConvertDateToKey(this DateTime date)
        {
            var beginningofTime = new DateTime(1970,1,1,0,0,0);
            return Convert.ToInt32(date.Subtract(beginningofTime).TotalMinutes);
        }
    }
}
