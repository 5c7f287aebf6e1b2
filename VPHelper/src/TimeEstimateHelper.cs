/*
 * Estimates the time left in a counted batch from the time spent so far, and renders time spans as
 * text built from CoreVPCnst templates. The estimate assumes each remaining item takes the average
 * time of those already processed. The three-argument string overload feeds the estimate into the
 * formatter.
 */
using System;
using Microsoft.Win32;
using VPModel;
using VPProv;

namespace VPHelper
{
    public class TimeEstimateHelper
    {
        public TimeEstimateHelper() { }

        /// <summary>
        /// Seconds per processed item times items left, e.g. 30 s for 10 of 50 items gives 3 s each
        /// and 40 left, about 120 s. With nothing processed the result is zero.
        /// </summary>
        public static TimeSpan DetermineEstimatedTimeRemaining_TimeSpan(TimeSpan TimeSpanOfProgress, int totalCount, int currentProcessedCount)
        {
            double timePerFile = currentProcessedCount > 0 ? TimeSpanOfProgress.TotalSeconds / currentProcessedCount : 0;
            int numFilesRemaining = totalCount - currentProcessedCount;
            DateTime timeRemainingForCalculation = DateTime.Now;
            // Adds the seconds to one read of DateTime.Now and subtracts a second read, so the
            // span can fall short by the time between reads.
            TimeSpan EstTimeRemaining = timeRemainingForCalculation.AddSeconds(numFilesRemaining * timePerFile) - DateTime.Now;

            return EstTimeRemaining;
        }

        /// <summary>
        /// Chooses a template by size. A day or more passes days and hours, an hour or more passes
        /// hours and minutes, over a minute passes minutes, and anything else passes seconds. A
        /// plural suffix follows each count above 1, e.g. 1 h 30 min adds it only after the minutes
        /// part.
        /// </summary>
        public static string DetermineEstimatedTimeRemaining_String(TimeSpan EstTimeRemaining)
        {
            string remainingTime = string.Empty;

            int days = EstTimeRemaining.Days;
            int hours = EstTimeRemaining.Hours;
            int minutes = EstTimeRemaining.Minutes;
            int seconds = EstTimeRemaining.Seconds;

            if (EstTimeRemaining.TotalHours >= 24)
                remainingTime = string.Format(CoreVPCnst.EST_TIMEREM_HOURS + ((hours > 1) ? CoreVPCnst.PLURALS : ""), days, hours);
            else if (EstTimeRemaining.TotalHours >= 1)
                remainingTime = string.Format(CoreVPCnst.EST_TIMEREM_MINUTES + ((hours > 1) ? CoreVPCnst.PLURALS : "")
                    + CoreVPCnst.EST_TIMEREM_MINUTES_PART + ((minutes > 1) ? CoreVPCnst.PLURALS : ""), hours, minutes);
            else if (EstTimeRemaining.TotalMinutes > 1)
                remainingTime = string.Format(CoreVPCnst.EST_TIMEREM_SECONDS + ((minutes > 1) ? CoreVPCnst.PLURALS : ""), minutes);
            else remainingTime = string.Format(CoreVPCnst.EST_TIMEREM_SECOND + ((seconds != 1) ? CoreVPCnst.PLURALS : ""), seconds);
        
            return remainingTime;
        }

        public static string DetermineEstimatedTimeRemaining_String(TimeSpan TimeSpanOfProgress, int totalSymbols, int currentSymbolProcessingCount)
        {
            return DetermineEstimatedTimeRemaining_String(DetermineEstimatedTimeRemaining_TimeSpan(TimeSpanOfProgress, totalSymbols, currentSymbolProcessingCount));
        }

        /// <summary>
        /// Uses similar thresholds but passes the TimeSpan itself as the only format argument. Each
        /// unit is pluralised when it is above 1, e.g. 2 h 1 min 5 s pluralises hours and seconds
        /// only.
        /// </summary>
        public static string TimeSpanFormat(TimeSpan TimeSpanOfProgress)
        {
            string timeFormat = string.Empty;

            if (TimeSpanOfProgress.TotalHours >= 24)
                timeFormat = string.Format(CoreVPCnst.TIME_DAYS + ((TimeSpanOfProgress.Days > 1) ? CoreVPCnst.PLURALS : "")
                    + CoreVPCnst.TIME_HOURS + ((TimeSpanOfProgress.Hours > 1) ? CoreVPCnst.PLURALS : "")
                    + CoreVPCnst.TIME_MINUTES + ((TimeSpanOfProgress.Minutes > 1) ? CoreVPCnst.PLURALS : "")
                    + CoreVPCnst.TIME_SECONDS + ((TimeSpanOfProgress.Seconds > 1) ? CoreVPCnst.PLURALS : ""), TimeSpanOfProgress);
            else if (TimeSpanOfProgress.TotalHours >= 1)
                timeFormat = string.Format(CoreVPCnst.TIME_HOURS_START
                    + ((TimeSpanOfProgress.Hours > 1) ? CoreVPCnst.PLURALS : "")
                    + CoreVPCnst.TIME_MINUTES
                    + ((TimeSpanOfProgress.Minutes > 1) ? CoreVPCnst.PLURALS : "")
                    + CoreVPCnst.TIME_SECONDS
                    + ((TimeSpanOfProgress.Seconds > 1) ? CoreVPCnst.PLURALS : ""), TimeSpanOfProgress);
            else if (TimeSpanOfProgress.TotalSeconds > 60)
                timeFormat = string.Format(CoreVPCnst.TIME_MINUTES_START + ((TimeSpanOfProgress.Minutes > 1) ? CoreVPCnst.PLURALS : "")
                    + CoreVPCnst.TIME_SECONDS + ((TimeSpanOfProgress.Seconds > 1) ? CoreVPCnst.PLURALS : ""), TimeSpanOfProgress);
            else timeFormat = string.Format(CoreVPCnst.TIME_SECONDS + ((TimeSpanOfProgress.Seconds > 1) ? CoreVPCnst.PLURALS : ""), TimeSpanOfProgress);

            return timeFormat;
        }
    }
}
