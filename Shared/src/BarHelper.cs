/*
 * Static helpers for working with price bars and their time grid. One group lines up a primary bar
 * series with a second series: each primary time gets a bar copied from the latest secondary bar
 * at or before it. Another group searches ascending key or date lists for the nearest entry. Most
 * of the file aligns times to bar boundaries and steps by whole bars or ranges, and the range and
 * lookback code builds on GetDurationStart, GetDurationTime, GetNextStartTime and
 * GetPreviousStartTime. The lookback and lookforward code also skips weekends, holidays and
 * out-of-session times using an IExchange, and the rest maps BarDuration, BarRange and BarField
 * values to lists, defaults, labels, formats and bar values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utility.Helpers;

namespace Shared
{
    public static class BarHelper
    {
        /// <summary>
        /// Builds one bar per primary bar, carrying the intermarket data that applies at that
        /// primary time. The intermarket index only moves forward across the whole loop, so matches
        /// are right only when StartTime rises along the key order of both lists. Example with
        /// intermarket starts 10:00, 10:05, 10:15: primary 09:55 copies 10:00, primary 10:10 copies
        /// 10:05, primary 10:15 copies 10:15, and primary 10:20 copies 10:15.
        /// </summary>
        public static SortedList<int, IBar> GetMatchingBars(SortedList<int, IBar> primaryBars, SortedList<int, IBar> intermarketBars)
        {
            SortedList<int, IBar> matchingBars = new SortedList<int, IBar>();
            // Kept across primary bars so each search resumes where the previous one stopped,
            // giving one linear pass over both lists.
            int intermarketCount = 0;

            foreach (IBar primaryBar in primaryBars.Values)
            {
                // With no intermarket data, each result is a fresh bar that has only the primary
                // StartTime set, so the output still has one entry per primary bar.
                if (intermarketBars.Count == 0)
                {
                    IBar newBar = primaryBar.New();
                    newBar.StartTime = primaryBar.StartTime;
                    matchingBars.Add(newBar.Key, newBar);
                    continue;
                }

                //advance to the next intermarketBar index
                while (intermarketCount + 1 < intermarketBars.Count && intermarketBars.Values[intermarketCount].StartTime < primaryBar.StartTime)
                {
                    intermarketCount += 1;
                }

                // After the advance loop, the index points at the first intermarket bar not
                // earlier than the primary bar, or at the last bar if all are earlier. The loop
                // stops one short of Count, so the index stays valid.
                IBar copyBar = primaryBar.New();

                // Taken on an exact time match, or when the pointer sits on the last bar and that
                // bar is earlier than the primary bar.
                if (intermarketBars.Values[intermarketCount].StartTime <= primaryBar.StartTime)
                {
                    copyBar.Copy(intermarketBars.Values[intermarketCount]);
                }
                else if (intermarketCount > 0)
                {
                    // The pointed bar starts later, so the one before it is the latest bar that
                    // starts before the primary time.
                    copyBar.Copy(intermarketBars.Values[intermarketCount - 1]);
                }
                else
                {
                    // Every intermarket bar starts after this primary bar, so the earliest one is
                    // copied.
                    copyBar.Copy(intermarketBars.Values[0]);
                }

                // Copy brings over the source bar's time, so StartTime is reset to put the result
                // on the primary grid.
                copyBar.StartTime = primaryBar.StartTime;

                // SortedList.Add throws ArgumentException if two result bars report the same Key.
                matchingBars.Add(copyBar.Key, copyBar);
            }
            return matchingBars;
        }

        /// <summary>
        /// Same matching rules as the SortedList overload, but it works on indexed lists and
        /// returns results in primary order without keying them. It therefore cannot fail on
        /// duplicate keys, and the forward-only index still needs both lists to be in ascending
        /// StartTime.
        /// </summary>
        public static IList<IBar> GetMatchingBars(IList<IBar> primaryBars, IList<IBar> secondaryBars)
        {
            List<IBar> matchingBars = new List<IBar>();
            int intermarketCount = 0;

            foreach (IBar primaryBar in primaryBars)
            {
                if (secondaryBars.Count() == 0)
                {
                    IBar newBar = primaryBar.New();
                    newBar.StartTime = primaryBar.StartTime;
                    matchingBars.Add(newBar);
                    continue;
                }

                //advance to the next intermarketBar index
                while (intermarketCount + 1 < secondaryBars.Count && secondaryBars[intermarketCount].StartTime < primaryBar.StartTime)
                {
                    intermarketCount += 1;
                }

                // The primary bar's New supplies the result instance, and Copy then fills it from
                // the chosen secondary bar.
                IBar copyBar = primaryBar.New();

                if (secondaryBars[intermarketCount].StartTime <= primaryBar.StartTime)
                {
                    copyBar.Copy(secondaryBars[intermarketCount]);
                }
                else if (intermarketCount > 0)
                {
                    copyBar.Copy(secondaryBars[intermarketCount - 1]);
                }
                else
                {
                    copyBar.Copy(secondaryBars[0]);
                }

                // Resets the copied time so the result lines up with the primary bar.
                copyBar.StartTime = primaryBar.StartTime;

                matchingBars.Add(copyBar);
            }
            return matchingBars;
        }

        /// <summary>
        /// Searches an ascending list for dateKey. It returns the index of an equal key, or else
        /// the index of the first key above dateKey, 0 when dateKey is below the first key, the
        /// last index when dateKey is above the last key, and -1 for an empty list. Example with
        /// keys 10, 20, 30, 40: key 20 gives 1, key 25 gives 2, key 35 gives 3, key 50 gives 3 and
        /// key 5 gives 0.
        /// </summary>
        public static int GetNearestDateIndex(int dateKey, IList<int> listKeys)
        {
            //is there anything?
            if (listKeys.Count < 1)
            {
                return -1;
            }

            //if there's only one, then that's it
            if (listKeys.Count == 1)
            {
                return 0;
            }

            //jump into middle
            int left = 0;
            int right = listKeys.Count - 1;
            // While the loop runs, listKeys[left] is below dateKey and right is either the last
            // index or an index whose key is above dateKey.
            int dateVal = listKeys[left];
            int i;

            while (dateVal < dateKey)
            {
                //check if we are done
                if (right - left < 2)
                {
                    // left and right are adjacent, so right holds the first larger key, or the
                    // last index if no key is larger.
                    return right;
                }

                //jump right again
                i = left;
                // Moves left by half the remaining gap, rounded up. For any gap of 2 or more this
                // stays short of right, so left never lands on right.
                left += (right - i + 1) / 2;

                if (listKeys[left] <= dateKey)
                {
                    dateVal = listKeys[left];
                }
                else
                {
                    // The probe overshot dateKey, so it becomes the new upper bound and left goes
                    // back to its last value that was not above the key.
                    right = left;
                    left = i;           //return to previous index
                }
            }
            // Reached on an exact match, or at once when the first key is not below dateKey.
            return left;
        }

        /// <summary>
        /// Returns the key value that GetNearestDateIndex chooses, or -1 for an empty list.
        /// </summary>
        public static int GetNearestDate(int keyDate, IList<int> listKeys)
        {
            int index = GetNearestDateIndex(keyDate, listKeys);
            return (index < 0) ? -1 : listKeys[index];
        }

        /// <summary>
        /// Finds where a date falls in an ascending list of bar start times, after snapping it to
        /// the start of its bar. It returns 0 for a time before the first entry and -1 for an empty
        /// list or a time after the last entry. In between it returns an exact match or the index
        /// of the next later entry, using the same halving search as GetNearestDateIndex.
        /// </summary>
        public static int GetNearestBarDateIndex(DateTime date, BarDuration duration, IList<DateTime> list)
        {
            // Runs before the empty check, so a BarDuration without a case in GetDurationStart
            // throws even for an empty list.
            DateTime barDateTime = GetDurationStart(duration, date);

            //is there anything to work with?
            if (list.Count < 1)
            {
                return -1;
            }

            //is it before all dates?
            if (barDateTime < list[0])
            {
                // Times before the list map to its first entry rather than to -1.
                return 0;
            }

            //is it beyond all dates?
            if (barDateTime > list[list.Count - 1])
            {
                // This check makes any later time count as missing, while the int version returns
                // the last index instead. The search below can therefore assume the time is within
                // the list.
                return -1;
            }

            //jump into middle
            int left = 0;
            int right = list.Count - 1;
            DateTime dateVal = list[left];
            int i;

            while (dateVal < barDateTime)
            {
                //check if we are done
                if (right - left < 2)
                {
                    // Adjacent bounds: right is the first later entry, or the last entry when the
                    // time equals or passes all probes.
                    return right;
                }

                //jump right again
                i = left;
                left += (right - i + 1) / 2;

                if (list[left] <= barDateTime)
                {
                    dateVal = list[left];
                }
                else
                {
                    right = left;
                    left = i;           //return to previous index
                }
            }
            return left;
        }

        /// <summary>
        /// Gives the fixed length of one bar. None gives zero, and any value without a case throws
        /// ArgumentException.
        /// </summary>
        public static TimeSpan GetDurationTime(BarDuration duration)
        {
            switch (duration)
            {
                case BarDuration.None:
                    return new TimeSpan(0);
                case BarDuration.Minute:
                    return new TimeSpan(0, 1, 0);
                case BarDuration.Minute5:
                    return new TimeSpan(0, 5, 0);
                case BarDuration.Minute15:
                    return new TimeSpan(0, 15, 0);
                case BarDuration.Minute30:
                    return new TimeSpan(0, 30, 0);
                case BarDuration.Hour:
                    return new TimeSpan(1, 0, 0);
                case BarDuration.Hour4:
                    return new TimeSpan(4, 0, 0);
                case BarDuration.Day:
                    return new TimeSpan(1, 0, 0, 0);
                case BarDuration.Week:
                    return new TimeSpan(7, 0, 0, 0);
                case BarDuration.Month:
                    // A month is taken as a flat 31 days here, which is why the next and previous
                    // start helpers use AddMonths for Month instead of this span.
                    return new TimeSpan(31, 0, 0, 0);
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Snaps a time back to the start of the bar that contains it. Minute, hour and Hour4 grids
        /// are counted from the top of the hour or from midnight, Week starts on Saturday, and None
        /// or an unknown value throws.
        /// </summary>
        public static DateTime GetDurationStart(BarDuration duration, DateTime dateTime)
        {
            DateTime durationStart;

            switch (duration)
            {
                case BarDuration.Minute:
                    // RoundToMinute and RoundToHour are helpers from Utility.Helpers, and every
                    // minute and hour case starts from their result.
                    durationStart = dateTime.RoundToMinute();
                    break;
                case BarDuration.Minute5:
                    durationStart = dateTime.RoundToMinute();
                    // Steps back one minute at a time to a multiple of 5, for example 10:38
                    // becomes 10:35.
                    while (durationStart.Minute % 5 != 0)
                    {
                        durationStart = durationStart.AddMinutes(-1);
                    }
                    break;
                case BarDuration.Minute15:
                    durationStart = dateTime.RoundToMinute();
                    while (durationStart.Minute % 5 != 0)
                    {
                        durationStart = durationStart.AddMinutes(-1);
                    }
                    // The time is already on a 5-minute mark, so stepping by 5 reaches a multiple
                    // of 15. For example 10:38 goes to 10:35 and then to 10:30.
                    while (durationStart.Minute % 15 != 0)
                    {
                        durationStart = durationStart.AddMinutes(-5);
                    }
                    break;
                case BarDuration.Minute30:
                    durationStart = dateTime.RoundToMinute();
                    while (durationStart.Minute % 5 != 0)
                    {
                        durationStart = durationStart.AddMinutes(-1);
                    }
                    while (durationStart.Minute % 15 != 0)
                    {
                        durationStart = durationStart.AddMinutes(-5);
                    }
                    // From a multiple of 15, one 15-minute step reaches a multiple of 30. For
                    // example 10:59 goes to 10:55, then 10:45, then 10:30.
                    while (durationStart.Minute % 30 != 0)
                    {
                        durationStart = durationStart.AddMinutes(-15);
                    }
                    break;
                case BarDuration.Hour:
                    durationStart = dateTime.RoundToHour();
                    break;
                case BarDuration.Hour4:
                    durationStart = dateTime.RoundToHour();
                    // Four-hour bars start at hours 0, 4, 8, 12, 16 and 20, so 07:xx goes back to
                    // 04:00.
                    while (durationStart.Hour % 4 != 0)
                    {
                        durationStart = durationStart.AddHours(-1);
                    }
                    break;
                case BarDuration.Day:
                    // Date drops the time and keeps the same calendar day.
                    durationStart = dateTime.Date;
                    break;
                case BarDuration.Week:
                    // GetWeekStart keeps the time of day, so a Week start keeps the clock time of
                    // the input.
                    durationStart = GetWeekStart(dateTime);
                    break;
                case BarDuration.Month:
                    // The constructor builds midnight on the first of the month.
                    durationStart = new DateTime(dateTime.Year, dateTime.Month, 1);
                    break;
                default:
                    throw new ArgumentException("Invalid BarDuration: " + duration);
            }
            return durationStart;
        }

        /// <summary>
        /// Gives the calendar-aligned start of a range that ends in the current period. Multi-unit
        /// ranges count the current day, month or year as one of the units, for example Month3 from
        /// any day of a month gives the first of the month two months earlier. Custom, None and
        /// unknown values throw ArgumentException.
        /// </summary>
        public static DateTime GetRangeStart(BarRange range, DateTime dateTime)
        {
            DateTime startTime;
            switch (range)
            {
                case BarRange.Hour1:
                    startTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, 0, 0);
                    break;
                case BarRange.Hour4:
                    startTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, 0, 0);
                    // Steps back whole hours to a multiple of 4, the same grid used for Hour4
                    // bars.
                    while (startTime.Hour % 4 != 0)
                    {
                        startTime = startTime.AddHours(-1);
                    }
                    break;
                case BarRange.Hour8:
                    startTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, 0, 0);
                    while (startTime.Hour % 8 != 0)
                    {
                        startTime = startTime.AddHours(-1);
                    }
                    break;
                case BarRange.Day1:
                    startTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 0, 0, 0);
                    break;
                case BarRange.Day2:
                    startTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 0, 0, 0);
                    // Today's midnight minus one day, so the range covers yesterday and today.
                    startTime = startTime.AddDays(-1);
                    break;
                case BarRange.Day3:
                    startTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 0, 0, 0);
                    startTime = startTime.AddDays(-2);
                    break;
                case BarRange.Week1:
                    // Truncated to midnight first, because GetWeekStart keeps the time of day.
                    startTime = GetWeekStart(new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 0, 0, 0));
                    break;
                case BarRange.Week2:
                    startTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 0, 0, 0);
                    // Week2 and Week3 step back whole weeks from today's midnight and are not
                    // aligned to the Saturday week start that Week1 uses.
                    startTime = startTime.AddDays(-7);
                    break;
                case BarRange.Week3:
                    startTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 0, 0, 0);
                    startTime = startTime.AddDays(-14);
                    break;
                case BarRange.Month1:
                    startTime = new DateTime(dateTime.Year, dateTime.Month, 1, 0, 0, 0);
                    break;
                case BarRange.Month2:
                    startTime = new DateTime(dateTime.Year, dateTime.Month, 1, 0, 0, 0);
                    // First of this month minus one month, so the range covers the previous month
                    // and the current one.
                    startTime = startTime.AddMonths(-1);
                    break;
                case BarRange.Month3:
                    startTime = new DateTime(dateTime.Year, dateTime.Month, 1, 0, 0, 0);
                    startTime = startTime.AddMonths(-2);
                    break;
                case BarRange.Month6:
                    startTime = new DateTime(dateTime.Year, dateTime.Month, 1, 0, 0, 0);
                    startTime = startTime.AddMonths(-5);
                    break;
                case BarRange.Month9:
                    startTime = new DateTime(dateTime.Year, dateTime.Month, 1, 0, 0, 0);
                    startTime = startTime.AddMonths(-8);
                    break;
                case BarRange.Year1:
                    startTime = new DateTime(dateTime.Year, 1, 1, 0, 0, 0);
                    break;
                case BarRange.Year2:
                    startTime = new DateTime(dateTime.Year, 1, 1, 0, 0, 0);
                    // January 1 of the current year minus one year, so Year2 spans last year and
                    // this year. The larger year ranges follow the same pattern.
                    startTime = startTime.AddYears(-1);
                    break;
                case BarRange.Year3:
                    startTime = new DateTime(dateTime.Year, 1, 1, 0, 0, 0);
                    startTime = startTime.AddYears(-2);
                    break;
                case BarRange.Year4:
                    startTime = new DateTime(dateTime.Year, 1, 1, 0, 0, 0);
                    startTime = startTime.AddYears(-3);
                    break;
                case BarRange.Year5:
                    startTime = new DateTime(dateTime.Year, 1, 1, 0, 0, 0);
                    startTime = startTime.AddYears(-4);
                    break;
                case BarRange.Year10:
                    startTime = new DateTime(dateTime.Year, 1, 1, 0, 0, 0);
                    startTime = startTime.AddYears(-9);
                    break;
                default:
                    throw new ArgumentException("Invalid BarRange: " + range);
            }
            return startTime;
        }

        /// <summary>
        /// Works out the first bar start of a range that ends at endTime. A missing endTime, or one
        /// equal to DateTime.MinValue, leaves startTime as given, and a null result becomes
        /// DateTime.MinValue.
        /// </summary>
        public static DateTime GetRangeStartTime(BarDuration duration, BarRange range, DateTime? startTime = null, DateTime? endTime = null)
        {
            if (endTime != null && endTime != DateTime.MinValue)
            {
                switch (range)
                {
                    // With a Custom range the caller's startTime is used unchanged.
                    case BarRange.Custom:
                        break;
                    case BarRange.Hour1:
                        // Subtracts the range length and then moves to the next bar start, so the
                        // bar exactly one range back is left out. Example: Hour bars, Day1 range,
                        // endTime 14:00 goes back to 14:00 the day before and then forward to
                        // 15:00 that day.
                        startTime = GetNextStartTime(duration, endTime.Value.AddHours(-1));
                        break;
                    case BarRange.Hour4:
                        startTime = GetNextStartTime(duration, endTime.Value.AddHours(-4));
                        break;
                    case BarRange.Hour8:
                        startTime = GetNextStartTime(duration, endTime.Value.AddHours(-8));
                        break;
                    case BarRange.Day1:
                        startTime = GetNextStartTime(duration, endTime.Value.AddDays(-1));
                        break;
                    case BarRange.Day2:
                        startTime = GetNextStartTime(duration, endTime.Value.AddDays(-2));
                        break;
                    case BarRange.Day3:
                        startTime = GetNextStartTime(duration, endTime.Value.AddDays(-3));
                        break;
                    case BarRange.Week1:
                        startTime = GetNextStartTime(duration, endTime.Value.AddDays(-7));
                        break;
                    case BarRange.Week2:
                        startTime = GetNextStartTime(duration, endTime.Value.AddDays(-14));
                        break;
                    case BarRange.Week3:
                        startTime = GetNextStartTime(duration, endTime.Value.AddDays(-21));
                        break;
                    case BarRange.Month1:
                        startTime = GetNextStartTime(duration, endTime.Value.AddMonths(-1));
                        break;
                    case BarRange.Month2:
                        startTime = GetNextStartTime(duration, endTime.Value.AddMonths(-2));
                        break;
                    case BarRange.Month3:
                        startTime = GetNextStartTime(duration, endTime.Value.AddMonths(-3));
                        break;
                    case BarRange.Month6:
                        startTime = GetNextStartTime(duration, endTime.Value.AddMonths(-6));
                        break;
                    case BarRange.Month9:
                        startTime = GetNextStartTime(duration, endTime.Value.AddMonths(-9));
                        break;
                    case BarRange.Year1:
                        startTime = GetNextStartTime(duration, endTime.Value.AddYears(-1));
                        break;
                    case BarRange.Year2:
                        startTime = GetNextStartTime(duration, endTime.Value.AddYears(-2));
                        break;
                    case BarRange.Year3:
                        startTime = GetNextStartTime(duration, endTime.Value.AddYears(-3));
                        break;
                    case BarRange.Year4:
                        startTime = GetNextStartTime(duration, endTime.Value.AddYears(-4));
                        break;
                    case BarRange.Year5:
                        startTime = GetNextStartTime(duration, endTime.Value.AddYears(-5));
                        break;
                    case BarRange.Year10:
                        startTime = GetNextStartTime(duration, endTime.Value.AddYears(-10));
                        break;
                    default:
                        // Reached for BarRange.None or any value without a case, but only when an
                        // endTime was given.
                        throw new ArgumentException("Invalid BarRange: " + range);
                }

            }
            else
            {
                endTime = DateTime.Now.Date;
            }

            // Also covers a Custom range called with no startTime.
            if (startTime == null)
            {
                startTime = DateTime.MinValue;
            }

            return startTime.Value;
        }

        /// <summary>
        /// Gives the start of the last bar inside a range that begins at startTime. It adds the
        /// range length and then steps back one bar. Example: Hour bars, Day1 range from 00:00 goes
        /// to 00:00 the next day and back to 23:00. Custom and None throw ArgumentException.
        /// </summary>
        public static DateTime GetRangeEndTime(BarDuration duration, BarRange range, DateTime startTime)
        {
            switch (range)
            {
                case BarRange.Hour1:
                    return GetPreviousStartTime(duration, startTime.AddHours(1));
                case BarRange.Hour4:
                    return GetPreviousStartTime(duration, startTime.AddHours(4));
                case BarRange.Hour8:
                    return GetPreviousStartTime(duration, startTime.AddHours(8));
                case BarRange.Day1:
                    return GetPreviousStartTime(duration, startTime.AddDays(1));
                case BarRange.Day2:
                    return GetPreviousStartTime(duration, startTime.AddDays(2));
                case BarRange.Day3:
                    return GetPreviousStartTime(duration, startTime.AddDays(3));
                case BarRange.Week1:
                    return GetPreviousStartTime(duration, startTime.AddDays(7));
                case BarRange.Week2:
                    return GetPreviousStartTime(duration, startTime.AddDays(14));
                case BarRange.Week3:
                    return GetPreviousStartTime(duration, startTime.AddDays(21));
                case BarRange.Month1:
                    return GetPreviousStartTime(duration, startTime.AddMonths(1));
                case BarRange.Month2:
                    return GetPreviousStartTime(duration, startTime.AddMonths(2));
                case BarRange.Month3:
                    return GetPreviousStartTime(duration, startTime.AddMonths(3));
                case BarRange.Month6:
                    return GetPreviousStartTime(duration, startTime.AddMonths(6));
                case BarRange.Month9:
                    return GetPreviousStartTime(duration, startTime.AddMonths(9));
                case BarRange.Year1:
                    return GetPreviousStartTime(duration, startTime.AddYears(1));
                case BarRange.Year2:
                    return GetPreviousStartTime(duration, startTime.AddYears(2));
                case BarRange.Year3:
                    return GetPreviousStartTime(duration, startTime.AddYears(3));
                case BarRange.Year4:
                    return GetPreviousStartTime(duration, startTime.AddYears(4));
                case BarRange.Year5:
                    return GetPreviousStartTime(duration, startTime.AddYears(5));
                case BarRange.Year10:
                    return GetPreviousStartTime(duration, startTime.AddYears(10));
                default:
                    throw new ArgumentException("Invalid BarRange: " + range);
            }
        }

        /// <summary>
        /// Gives the start of the bar that follows the one containing startTime. Example: Minute15
        /// at 10:38 snaps to 10:30 and returns 10:45.
        /// </summary>
        public static DateTime GetNextStartTime(BarDuration duration, DateTime startTime)
        {
            DateTime durationStart = GetDurationStart(duration, startTime);
            // Months vary in length, so AddMonths is used instead of the fixed 31-day span that
            // GetDurationTime returns.
            if (duration == BarDuration.Month)
            {
                return durationStart.AddMonths(1);
            }
            else
            {
                return durationStart.Add(GetDurationTime(duration));
            }
        }

        /// <summary>
        /// Extension form of the overload above with the arguments swapped and the same logic, so a
        /// change to one should be made to both.
        /// </summary>
        public static DateTime GetNextStartTime(this DateTime startTime, BarDuration duration)
        {
            DateTime durationStart = GetDurationStart(duration, startTime);
            if (duration == BarDuration.Month)
            {
                return durationStart.AddMonths(1);
            }
            else
            {
                return durationStart.Add(GetDurationTime(duration));
            }
        }

        /// <summary>
        /// Gives the start of the bar before the one containing startTime, not of the containing
        /// bar. Example: Minute15 at 10:38 snaps to 10:30 and returns 10:15.
        /// </summary>
        public static DateTime GetPreviousStartTime(BarDuration duration, DateTime startTime)
        {
            DateTime durationStart = GetDurationStart(duration, startTime);
            if (duration == BarDuration.Month)
            {
                return durationStart.AddMonths(-1);
            }
            else
            {
                return durationStart.Add(-GetDurationTime(duration));
            }
        }

        /// <summary>
        /// Extension form of the previous overload with the same logic.
        /// </summary>
        public static DateTime GetPreviousStartTime(this DateTime startTime, BarDuration duration)
        {
            DateTime durationStart = GetDurationStart(duration, startTime);
            if (duration == BarDuration.Month)
            {
                return durationStart.AddMonths(-1);
            }
            else
            {
                return durationStart.Add(-GetDurationTime(duration));
            }
        }

        /// <summary>
        /// Last whole second of the bar containing startTime. Example: Hour at 10:20 gives next
        /// start 11:00 and returns 10:59:59.
        /// </summary>
        public static DateTime GetEndTime(BarDuration duration, DateTime startTime)
        {
            return GetNextStartTime(duration, startTime).AddSeconds(-1);
        }

        /// <summary>
        /// These range checks rely on the numeric order of BarDuration, with the minute durations
        /// below Hour, Hour and Hour4 below Day, and Week and Month at or above Day.
        /// </summary>
        public static bool IsMinuteDuration(BarDuration duration)
        {
            return (duration >= BarDuration.Minute && duration < BarDuration.Hour);
        }

        public static bool IsHourDuration(BarDuration duration)
        {
            return (duration >= BarDuration.Hour && duration < BarDuration.Day);
        }

        /// <summary>
        /// True for Day and for every duration declared after it.
        /// </summary>
        public static bool IsDayDuration(BarDuration duration)
        {
            return (duration >= BarDuration.Day);
        }

        /// <summary>
        /// Fixed base for the minute keys made by ConvertDateToKey and read by ConvertKeyToDate.
        /// </summary>
        private static readonly DateTime baseDate = new DateTime(1970, 1, 1);

        /// <summary>
        /// Extension returning true only for Minute, Minute30 and Day.
        /// </summary>
        public static bool IsPrimaryDuration(this BarDuration duration)
        {
            if (duration == BarDuration.Minute || duration == BarDuration.Minute30 || duration == BarDuration.Day)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Maps each duration to the base of its family: the minute durations to Minute, the hour
        /// durations to Hour, and Day, Week and Month to Day. None maps to itself and unknown
        /// values throw.
        /// </summary>
        public static BarDuration GetPrimaryDuration(BarDuration duration)
        {
            switch (duration)
            {
                case BarDuration.None:
                    return BarDuration.None;
                case BarDuration.Minute:
                    return BarDuration.Minute;
                case BarDuration.Minute5:
                    return BarDuration.Minute;
                case BarDuration.Minute15:
                    return BarDuration.Minute;
                case BarDuration.Minute30:
                    return BarDuration.Minute;
                case BarDuration.Hour:
                    return BarDuration.Hour;
                case BarDuration.Hour4:
                    return BarDuration.Hour;
                case BarDuration.Day:
                    return BarDuration.Day;
                case BarDuration.Week:
                    return BarDuration.Day;
                case BarDuration.Month:
                    return BarDuration.Day;
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Display label for a duration. Unknown values throw ArgumentException.
        /// </summary>
        public static string GetDurationText(BarDuration duration)
        {
            switch (duration)
            {
                case BarDuration.Minute:
                    return "1 minute";
                case BarDuration.Minute5:
                    return "5 minute";
                case BarDuration.Minute15:
                    return "15 minute";
                case BarDuration.Minute30:
                    return "30 minute";
                case BarDuration.Hour:
                    return "1 hour";
                case BarDuration.Hour4:
                    return "4 hour";
                case BarDuration.Day:
                    return "1 day";
                case BarDuration.Week:
                    return "1 week";
                case BarDuration.Month:
                    return "1 month";
                case BarDuration.None:
                    return "None";
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// True only for the predicted bar fields, the ones that GetValue reads from nullable bar
        /// properties.
        /// </summary>
        public static bool IsPredictive(BarField BarField)
        {
            switch (BarField)
            {
                case BarField.PHigh:
                case BarField.PLow:
                case BarField.PTypical:
                case BarField.PStrength:
                case BarField.PTypical2:
                case BarField.PTypical3:
                case BarField.PClose:
                case BarField.PRelativeStrength:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Parses a field name case-insensitively after trimming spaces, and returns BarField.None
        /// for any unknown name. A null name fails on the ToUpper call.
        /// </summary>
        public static BarField GetBarField(string name)
        {
            switch (name.ToUpper().Trim())
            {
                case "OPEN":
                    return BarField.Open;
                case "HIGH":
                    return BarField.High;
                case "LOW":
                    return BarField.Low;
                case "CLOSE":
                    return BarField.Close;
                case "VOLUME":
                    return BarField.Volume;
                case "OPENINTEREST":
                    return BarField.OpenInterest;
                case "PHIGH":
                    return BarField.PHigh;
                case "PLOW":
                    return BarField.PLow;
                case "PCLOSE":
                    return BarField.PClose;
                case "PSTRENGTH":
                    return BarField.PStrength;
                case "PTYPICAL":
                    return BarField.PTypical;
                case "PTYPICAL2":
                    return BarField.PTypical2;
                case "PTYPICAL3":
                    return BarField.PTypical3;
                case "PRELATIVESTRENGTH":
                    return BarField.PRelativeStrength;
                case "MIDPOINT":
                    return BarField.MidPoint;
                case "TYPICAL":
                    return BarField.Typical;
                case "CENTERPOINT":
                    return BarField.CenterPoint;
                case "RANGE":
                    return BarField.Range;
                case "CHANGE":
                    return BarField.Change;
                default:
                    return BarField.None;
            }
        }

        /// <summary>
        /// Walks back a number of bars from start. Each step moves to the previous bar start, then
        /// skips out-of-session, weekend and holiday times for the given exchange. Zero periods
        /// return start unchanged, except for Day, which also gets the extension below. Example:
        /// with the exchange opening at 09:30 and Hour bars, a step that lands on 09:00 before the
        /// session start jumps to the bar holding the second just before the previous day's
        /// EndTrading.
        /// </summary>
        public static DateTime GetLookbackDate(DateTime start, BarDuration duration, int periods, IExchange exchange)
        {
            DateTime date = start;
            for (int i = 0; i < periods; i++)
            {
                // For non-24/7 exchanges the session check only applies to durations below Day,
                // and GetPreviousWorkingDate then skips back over weekend and holiday days.
                date = BarHelper.GetPreviousStartTime(duration, date);
                //OvernightTradingAdjustment
                //if this is a minute duration, check for the exchange's beginning of trading
                if (duration < BarDuration.Day && !exchange.Is24_7 && date.TimeOfDay < exchange.BeginTrading)
                {
                    //yes, this is too early, so go to the beginning of the previous trading day
                    date = BarHelper.GetDurationStart(duration, date.Date.AddDays(-1).Add(exchange.EndTrading).AddSeconds(-1));
                }

                //if the date (timeOfDay) is on a weekend or holiday, then go to the beginning of the previous trading day
                date = BarHelper.GetPreviousWorkingDate(date, duration, exchange);

            }
            //Take volatility into account.
            //We want to extend the lookback period to contain the requested amount of bars.
            if (duration == BarDuration.Day)
            {
                // The Day result is pushed further back by 4% of the distance already covered, to
                // leave room for the requested number of bars.
                const double expectedVolatilityRate = 0.04;
                double lookBackWindowExtent = (date - start).TotalDays;
                double expectedVolatility = lookBackWindowExtent * expectedVolatilityRate;
                // The window is negative, so this moves earlier. Example: a walk that ended 100
                // days before start adds -4 days, so the result is 104 days back, cut to midnight.
                return date.AddDays(expectedVolatility).Date;
            }
            return date;
        }

        /// <summary>
        /// Moves a time back until it is off weekends and exchange holidays. Week and Month
        /// durations return at once. Day moves to the previous midnight, a 24/7 exchange moves to
        /// the bar before the previous midnight, and other exchanges move to the bar before the one
        /// holding the previous day's EndTrading. Example: Hour bars with EndTrading 16:00 on a
        /// Sunday go to Saturday 15:00, and then repeat until Friday 15:00.
        /// </summary>
        public static DateTime GetPreviousWorkingDate(DateTime start, BarDuration duration, IExchange exchange)
        {
            if (duration >= BarDuration.Week) return start;

            while (start.DayOfWeek == DayOfWeek.Saturday
                || start.DayOfWeek == DayOfWeek.Sunday
                || exchange.Holidays.Contains(start.Date))
            {
                if (duration == BarDuration.Day)
                {
                    // Start.Date makes each step land on a midnight, so the holiday check compares
                    // whole days.
                    start = start.Date.AddDays(-1);
                }
                else if (exchange.Is24_7)
                {
                    // The bar before midnight of the same calendar day is the last bar of the
                    // previous day.
                    start = GetPreviousStartTime(duration, start.Date);
                }
                else
                {
                    start = GetPreviousStartTime(duration, start.Date.AddDays(-1).Add(exchange.EndTrading));
                }
            }
            return start;
        }

        /// <summary>
        /// Mirror of GetLookbackDate going forward. Each step moves to the next bar start, then for
        /// intraday bars on a non-24/7 exchange any time at or after EndTrading jumps to
        /// BeginTrading on the next day, and GetNextWorkingDate skips weekends and holidays. Unlike
        /// the lookback, it adds no extra days for Day bars.
        /// </summary>
        public static DateTime GetLookforwardDate(DateTime start, BarDuration duration, int periods, IExchange exchange)
        {
            DateTime date = start;
            for (int i = 0; i < periods; i++)
            {
                date = BarHelper.GetNextStartTime(duration, date);
                //OvernightTradingAdjustment
                //if this is a minute duration, check for the exchange's end of trading
                if (duration < BarDuration.Day && !exchange.Is24_7 && date.TimeOfDay >= exchange.EndTrading)
                {
                    //yes, this is too late, so go to the beginning of the nexttrading day
                    date = date.Date.AddDays(1).Add(exchange.BeginTrading);
                }

                //if the date (timeOfDay) is on a weekend or holiday, then go to the beginning of the next trading day
                date = BarHelper.GetNextWorkingDate(date, duration, exchange);
            }
            // Returns start unchanged when periods is zero or negative.
            return date;
        }

        /// <summary>
        /// Moves a time forward until it is off weekends and exchange holidays. Week and Month
        /// return at once, Day and 24/7 exchanges land on the next midnight, and other exchanges
        /// land on the next day's BeginTrading. Example: a Saturday on a regular exchange becomes
        /// Monday at BeginTrading, unless Monday is a holiday.
        /// </summary>
        public static DateTime GetNextWorkingDate(DateTime start, BarDuration duration, IExchange exchange)
        {
            if (duration >= BarDuration.Week) return start;

            while (start.DayOfWeek == DayOfWeek.Saturday
                || start.DayOfWeek == DayOfWeek.Sunday
                || exchange.Holidays.Contains(start.Date))
            {
                if (duration == BarDuration.Day || exchange.Is24_7)
                {
                    start = start.Date.AddDays(1);
                }
                else
                {
                    start = start.Date.AddDays(1).Add(exchange.BeginTrading);
                }
            }
            return start;
        }

        private static readonly BarRange[] customRange = new BarRange[] { BarRange.Custom };

        /// <summary>
        /// Allowed ranges for BarDuration.None. The lists below are the choices GetValidBarRanges
        /// gives for each duration family, with Custom listed first.
        /// </summary>
        private static readonly BarRange[] noneRange = new BarRange[1] { BarRange.None };

        /// <summary>
        /// Ranges offered for the minute durations, from one hour up to one week.
        /// </summary>
        private static readonly BarRange[] minuteRanges = new BarRange[]
        {
            BarRange.Custom,
            BarRange.Hour1,
            BarRange.Hour4,
            BarRange.Hour8,
            BarRange.Day1,
            BarRange.Day2,
            BarRange.Day3,
            BarRange.Week1 
        };

        /// <summary>
        /// Ranges offered for Hour and Hour4, from one day up to one month.
        /// </summary>
        private static readonly BarRange[] hourRanges = new BarRange[]
        {
            BarRange.Custom,
            BarRange.Day1,
            BarRange.Day2,
            BarRange.Day3,
            BarRange.Week1,
            BarRange.Week2,
            BarRange.Week3,
            BarRange.Month1
        };

        /// <summary>
        /// Ranges offered for Day bars, from three days up to ten years.
        /// </summary>
        private static readonly BarRange[] dayRanges = new BarRange[]
        {
            BarRange.Custom,
            BarRange.Day3,
            BarRange.Week1,
            BarRange.Week2,
            BarRange.Week3,
            BarRange.Month1,
            BarRange.Month2,
            BarRange.Month3,
            BarRange.Month6,
            BarRange.Month9,
            BarRange.Year1,
            BarRange.Year2,
            BarRange.Year3,
            BarRange.Year4,
            BarRange.Year5,
            BarRange.Year10
        };

        /// <summary>
        /// Ranges offered for Week bars, from two weeks up to ten years.
        /// </summary>
        private static readonly BarRange[] weekRanges = new BarRange[]
        {
            BarRange.Custom,
            BarRange.Week2,
            BarRange.Week3,
            BarRange.Month1,
            BarRange.Month2,
            BarRange.Month3,
            BarRange.Month6,
            BarRange.Month9,
            BarRange.Year1,
            BarRange.Year2,
            BarRange.Year3,
            BarRange.Year4,
            BarRange.Year5,
            BarRange.Year10
        };

        /// <summary>
        /// Ranges offered for Month bars, from two months up to ten years.
        /// </summary>
        private static readonly BarRange[] monthRanges = new BarRange[]
        {
            BarRange.Custom,
            BarRange.Month2,
            BarRange.Month3,
            BarRange.Month6,
            BarRange.Month9,
            BarRange.Year1,
            BarRange.Year2,
            BarRange.Year3,
            BarRange.Year4,
            BarRange.Year5,
            BarRange.Year10
        };

        /// <summary>
        /// Returns the ranges allowed for a duration. Any duration without a case gives an empty
        /// list, so IsBarRangeValid is false for every range with it.
        /// </summary>
        public static List<BarRange> GetValidBarRanges(BarDuration duration)
        {
            // A new list is built on each call, so callers can change it without affecting the
            // static arrays.
            List<BarRange> barRangesAsList = new List<BarRange>();

            switch(duration)
            {
                case BarDuration.None:
                    barRangesAsList.AddRange(noneRange);
                    break;
                case BarDuration.Minute:
                case BarDuration.Minute5:
                case BarDuration.Minute15:
                case BarDuration.Minute30:
                    barRangesAsList.AddRange(minuteRanges);
                    break;

                case BarDuration.Hour:
                case BarDuration.Hour4:
                    barRangesAsList.AddRange(hourRanges);
                    break;

                case BarDuration.Day:
                    barRangesAsList.AddRange(dayRanges);
                    break;

                case BarDuration.Week:
                    barRangesAsList.AddRange(weekRanges);
                    break;

                case BarDuration.Month:
                    barRangesAsList.AddRange(monthRanges);
                    break;
            }
            return barRangesAsList;
        }

        /// <summary>
        /// Builds the whole list on each call and checks whether it contains barRange.
        /// </summary>
        public static bool IsBarRangeValid(BarDuration duration, BarRange barRange)
        {
            return GetValidBarRanges(duration).Contains(barRange);
        }

        /// <summary>
        /// Default range for each duration. Each default appears in the list that GetValidBarRanges
        /// returns for the same duration. Unknown values throw with the duration name.
        /// </summary>
        public static BarRange GetDefaultRange(BarDuration duration)
        {
            switch (duration)
            {
                case BarDuration.None:
                    return BarRange.None;
                case BarDuration.Minute:
                    return BarRange.Hour1;
                case BarDuration.Minute5:
                case BarDuration.Minute15:
                case BarDuration.Minute30:
                    return BarRange.Day1;
                case BarDuration.Hour:
                case BarDuration.Hour4:
                    return BarRange.Week2;
                case BarDuration.Day:
                    return BarRange.Month3;
                case BarDuration.Week:
                    return BarRange.Year1;
                case BarDuration.Month:
                    return BarRange.Year10;
                default:
                    throw new ArgumentException(duration.ToString());
            }
        }

        /// <summary>
        /// Picks a display format for a duration. Intraday bars get the current culture's short
        /// date plus short time, Day and Week get the short date only, Month gets a fixed
        /// month/year pattern, and other values get an empty string. The range argument does not
        /// affect the result.
        /// </summary>
        public static string GetDateFormat(BarDuration duration, BarRange range)
        {
            System.Globalization.CultureInfo cul = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentCulture.Name);
            string dtpattern = cul.DateTimeFormat.ShortDatePattern;
            string ttpattern = cul.DateTimeFormat.ShortTimePattern;
            // Used for Month bars whatever the current culture is.
            string mmyy = "MM/yyyy";
            switch (duration)
            {
                case BarDuration.Minute:
                case BarDuration.Minute5:
                case BarDuration.Minute15:
                case BarDuration.Minute30:
                case BarDuration.Hour:
                case BarDuration.Hour4:
                    return dtpattern + " " + ttpattern;
                case BarDuration.Day:
                case BarDuration.Week:
                    return dtpattern;
                case BarDuration.Month:
                    return mmyy;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Estimates how many bars cover start to end. Both end bars are counted by snapping start
        /// to its bar start and end to the next bar start. For exchanges that do not trade around
        /// the clock, minute and hour totals are scaled down for spans over one day. Example: Hour
        /// bars from 00:00 on one day to 23:00 two days later give a 3-day span of 72 hours, scaled
        /// by 0.43 to 30.96, then rounded to 31 and plus 1 gives 32. With is24 set the result is
        /// 73.
        /// </summary>
        public static int EstimateBarCount(DateTime start, DateTime end, BarDuration duration, bool is24)
        {
            DateTime startTime = GetDurationStart(duration, start);
            DateTime endTime = GetNextStartTime(duration, end);
            TimeSpan span = endTime - startTime;

            //Take the weekend bars into account.
            double minutes = span.TotalMinutes;
            double hours = span.TotalHours;
            double days = span.TotalDays;
            if (!is24)
            {
                // span.Days is the whole-day part, so a span of exactly one day or less is not
                // scaled. Spans over 1 and up to 7 days use 0.43, and longer spans use 0.28.
                if (span.Days > 1 && span.Days <= 7)
                {
                    minutes *= 0.43;
                }
                else if (span.Days > 7)
                {
                    minutes *= 0.28;
                }

                if (span.Days > 1 && span.Days <= 7)
                {
                    hours *= 0.43;
                }
                else if (span.Days > 7)
                {
                    hours *= 0.28;
                }

                // Estimated working days including weekends.
                // Sometimes we can have more than "weekends + 1 day", if Register account was in different time zone. 
                // In that case weekends must occur at least once in a 14 days period. 
                if (span.Days > 14)
                {
                    days = 5 * days / 7;
                }              
            }

            double bars;
            switch (duration)
            {
                case BarDuration.Minute:
                    bars = minutes;
                    break;
                case BarDuration.Minute5:
                    bars = minutes / 5;
                    break;
                case BarDuration.Minute15:
                    bars = minutes / 15;
                    break;
                case BarDuration.Minute30:
                    bars = minutes / 30;
                    break;
                case BarDuration.Hour:
                    bars = hours;
                    break;
                case BarDuration.Hour4:
                    bars = hours / 4;
                    break;
                case BarDuration.Day:
                    // Day, Week and Month counts use the raw span.TotalDays, so only minute and
                    // hour durations are affected by the scaling above.
                    bars = span.TotalDays;
                    break;
                case BarDuration.Week:
                    bars = span.TotalDays / 7;
                    break;
                case BarDuration.Month:
                    // Months are counted as 30 days here, while GetDurationTime uses 31.
                    bars = span.TotalDays / 30;
                    break;
                default:
                    throw new Exception("Invalid duration " + duration);
            }
            // Convert.ToInt32 rounds to the nearest integer, with halves going to the even value.
            // The extra 1 counts one more bar on top of the span.
            return Convert.ToInt32(bars) + 1;
        }

        /// <summary>
        /// Steps back to the Saturday of the same week and keeps the time of day. Example: a
        /// Wednesday at 10:00 becomes the Saturday before at 10:00.
        /// </summary>
        public static DateTime GetWeekStart(DateTime date)
        {
            switch (date.DayOfWeek)
            {
                case DayOfWeek.Saturday:
                    return date;
                case DayOfWeek.Sunday:
                    return date.AddDays(-1);
                case DayOfWeek.Monday:
                    return date.AddDays(-2);
                case DayOfWeek.Tuesday:
                    return date.AddDays(-3);
                case DayOfWeek.Wednesday:
                    return date.AddDays(-4);
                case DayOfWeek.Thursday:
                    return date.AddDays(-5);
                case DayOfWeek.Friday:
                    return date.AddDays(-6);
                default:
                    throw new ArgumentException("BarHelper.GetWeekStart: invalid day of week");
            }
        }

        /// <summary>
        /// Creates a new bar, copies sourceBar into it and moves it to barDateTime. The generic
        /// GetMatchingBars uses it so that filled-in entries are new objects and the source bar is
        /// not changed.
        /// </summary>
        private static TBar CopyBarFrom<TBar>(TBar sourceBar, DateTime barDateTime) where TBar : IPredictiveBar, new()
        {
            TBar newBar = new TBar();

            newBar.Copy(sourceBar);
            newBar.StartTime = barDateTime;

            return newBar;
        }

        /// <summary>
        /// Reads one field from a bar as a float. Predicted fields that are null give 0, and the
        /// derived fields are computed from prices. Example: high 10, low 8, close 9 give MidPoint
        /// 9, Typical 9 and Range 2. BarField.None and unknown values throw ArgumentException.
        /// </summary>
        public static float GetValue(this IBar bar, BarField barField)
        {
            switch (barField)
            {
                case BarField.Open:
                    return bar.OpenPrice;
                case BarField.High:
                    return bar.HighPrice;
                case BarField.Low:
                    return bar.LowPrice;
                case BarField.Close:
                    return bar.ClosePrice;
                case BarField.Volume:
                    return bar.Volume;
                case BarField.OpenInterest:
                    return bar.OpenInterest;
                case BarField.PHigh:
                    // A missing prediction reads as 0, so 0 cannot be told apart from no value
                    // here.
                    return bar.PHigh ?? 0;
                case BarField.PLow:
                    return bar.PLow ?? 0;
                case BarField.PTypical:
                    return bar.PTypical ?? 0;
                case BarField.PStrength:
                    return bar.PStrength ?? 0;
                case BarField.PTypical2:
                    return bar.PTypical2 ?? 0;
                case BarField.PTypical3:
                    return bar.PTypical3 ?? 0;
                case BarField.PClose:
                    return bar.PClose ?? 0;
                case BarField.PRelativeStrength:
                    return bar.PRelativeStrength ?? 0;
                case BarField.MidPoint:
                    return (bar.HighPrice + bar.LowPrice) / 2;
                case BarField.CenterPoint:
                    return (bar.OpenPrice + bar.ClosePrice) / 2;
                case BarField.Typical:
                    return (bar.HighPrice + bar.LowPrice + bar.ClosePrice) / 3;
                case BarField.Range:
                    return bar.HighPrice - bar.LowPrice;
                case BarField.Change:
                    return bar.ClosePrice - bar.OpenPrice;
                default:
                    throw new ArgumentException(barField.ToString());
            }
        }

        /// <summary>
        /// Sets the nullable prediction fields listed here to null. A cleared PHigh is what
        /// GetFirstNoPredIndex looks for.
        /// </summary>
        public static void ClearPrediction<TBar>(this TBar bar) where TBar : IPredictiveBar
        {
            bar.PHigh = null;
            bar.PLow = null;
            bar.PTypical = null;
            bar.PTypical2 = null;
            bar.PTypical3 = null;
            bar.PStrength = null;
            bar.PRelativeStrength = null;
        }

        /// <summary>
        /// Minutes between startDate and the fixed base, rounded by Convert.ToInt32. Example: one
        /// day after the base gives 1440, and earlier dates give negative keys. Convert.ToInt32
        /// throws OverflowException for dates too far from the base to fit in an int.
        /// </summary>
        public static int ConvertDateToKey(DateTime startDate)
        {
            return Convert.ToInt32(startDate.Subtract(baseDate).TotalMinutes);
        }

        public static DateTime ConvertKeyToDate(Int32 key)
        {
            // Key 0 stands for no date and maps to DateTime.MinValue, so the base time itself does
            // not round-trip.
            return key == 0 ? DateTime.MinValue : baseDate.AddMinutes(key);
        }

        /// <summary>
        /// Uses the IndexOf helper to find the first bar whose PHigh has no value, which is the
        /// first bar without a prediction.
        /// </summary>
        public static int GetFirstNoPredIndex<TBar>(this IEnumerable<TBar> bars) where TBar : IBar
        {
            return bars.IndexOf(b => !b.PHigh.HasValue);
        }

        /// <summary>
        /// Generic matching: for each primary bar it returns the barsToMatch entry with the same
        /// StartTime, or a copy of the latest earlier entry moved to the primary time. A primary
        /// time before all entries copies the first entry, and one after all entries copies the
        /// last. Example with entries at 10:00 and 10:30: primary 10:15 gets a copy of 10:00, 10:30
        /// gets the 10:30 instance itself, and 10:45 gets a copy of 10:30.
        /// </summary>
        public static IEnumerable<TBar> GetMatchingBars<TBar>(IEnumerable<IBar> primaryBars, IEnumerable<TBar> barsToMatch)
            where TBar : IPredictiveBar, new()
        {
            if (barsToMatch.IsNone())
            {
                // Select is lazy, so the placeholder bars are created when the result is
                // enumerated, and each new enumeration makes new objects. Only SymbolId, Duration
                // and StartTime are set on them.
                return primaryBars.Select(pb => new TBar
                {
                    SymbolId = pb.SymbolId,
                    Duration = pb.Duration,
                    StartTime = pb.StartTime
                });
            }

            // primaryBars is enumerated twice, once by Count() to size the list and once by the
            // loop.
            var matchingBars = new List<TBar>(primaryBars.Count());

            var barsEnum = barsToMatch.GetEnumerator();
            barsEnum.MoveNext();
            // Starts on the first entry. The enumerator then only moves forward, so both sequences
            // must be in ascending StartTime.
            var barToMatch = barsEnum.Current;

            foreach (var primaryBar in primaryBars)
            {
                // Reset for each primary bar so that a primary time before the current entry
                // copies that entry itself.
                var prevBarToMatch = barToMatch;
                while (primaryBar.StartTime > barToMatch.StartTime)
                {
                    prevBarToMatch = barToMatch;
                    if (!barsEnum.MoveNext())
                    {
                        // At the end of barsToMatch both variables stay on the last entry, and
                        // every later primary bar gets a copy of it.
                        break;
                    }
                    barToMatch = barsEnum.Current;
                }

                // An exact match returns the original instance rather than a copy, so the caller
                // shares that object with barsToMatch.
                var matchingBar = primaryBar.StartTime == barToMatch.StartTime ? barToMatch :
                    CopyBarFrom(prevBarToMatch, primaryBar.StartTime);
                matchingBars.Add(matchingBar);
            }
            return matchingBars;
        }

        /// <summary>
        /// Extension that keys the bars by their Key through the ToSortedList overload that takes a
        /// key selector.
        /// </summary>
        public static SortedList<int, TBar> ToSortedList<TBar>(this IEnumerable<TBar> source) where TBar : IPredictiveBar
        {
            return source.ToSortedList(b => b.Key);
        }
    }
}
