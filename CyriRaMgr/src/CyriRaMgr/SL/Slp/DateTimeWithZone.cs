using System;
using System.Windows.Forms;

namespace CyriRaMgr.SL.Slp
{
    /// <summary>
    /// A date and time stored as universal time together with its time zone.
    /// </summary>
    internal struct DateTimeWithZone
    {
        private readonly DateTime datetime;
        private readonly TimeZoneInfo timezone;

        /// <summary>
        /// Creates an instance of <see cref="DateTimeWithZone"/>.
        /// </summary>
        public DateTimeWithZone(DateTime dateTime, TimeZoneInfo timeZone)
        {
            this.datetime = TimeZoneInfo.ConvertTimeToUtc(dateTime, timeZone);
            this.timezone = timeZone;
        }

        /// <summary>
        /// Returns the date and time associated with this instance.
        /// </summary>
        public DateTime UniversalTime
        {
            get { return datetime; }
        }

        /// <summary>
        /// Returns the time zone associated with this instance.
        /// </summary>
        public TimeZoneInfo TimeZone
        {
            get { return timezone; }
        }

        /// <summary>
        /// Returns the date and time in the associated time zone.
        /// </summary>
        public DateTime LocalTime
        {
            get { return TimeZoneInfo.ConvertTime(datetime, timezone); }
        }
    }
}
