/*
 * Stores an exchange's one or two daily data-pull times and its last pull moment in UTC. It
 * renders them as local-time strings for display, returning empty strings when a value is absent.
 */
using System;

namespace DataModel
{
    public class ExchangeSchedule
    {
        private int exchangeID;
        private string exchangeName;
        /// <summary>
        /// Times of day held as offsets from midnight UTC.
        /// </summary>
        private TimeSpan? dataPullTimeUTCField;
        private TimeSpan? dataPullTime2UTCField;
        private DateTime? lastPullDateTimeUTCField;

        public int ExchangeID
        {
            get { return exchangeID; }
            set { exchangeID = value; }
        }

        public string ExchangeName
        {
            get { return exchangeName; }
            set { exchangeName = value; }
        }

        public TimeSpan? DataPullTimeUTCField
        {
            get { return dataPullTimeUTCField; }
            set { dataPullTimeUTCField = value; }
        }

        public TimeSpan? DataPullTime2UTCField
        {
            get { return dataPullTime2UTCField; }
            set { dataPullTime2UTCField = value; }
        }

        public string DataPullTimeLocalTimezoneString
        {
            get
            {
                // Convert UTC time to local timezone
                if (!dataPullTimeUTCField.HasValue) return "";

                // Anchors the time on today's date, so the conversion uses today's daylight-saving
                // offset; e.g. 21:30 UTC at UTC-5 shows as the culture's form of 16:30.
                DateTime dt = DateTime.SpecifyKind(DateTime.Today + dataPullTimeUTCField.Value, DateTimeKind.Utc);
                return dt.ToLocalTime().ToShortTimeString();
            }
        }

        public string DataPullTime2LocalTimezoneString
        {
            get
            {
                // Convert UTC time to local timezone
                if (!dataPullTime2UTCField.HasValue) return "";

                DateTime dt = DateTime.SpecifyKind(DateTime.Today + dataPullTime2UTCField.Value, DateTimeKind.Utc);
                return dt.ToLocalTime().ToShortTimeString();
            }
        }

        public DateTime? LastPullDateTimeUTCField
        {
            get { return lastPullDateTimeUTCField; }
            set
            {
                // Marks the value as UTC without converting it, so a local-kind value passed in is
                // reinterpreted as UTC rather than shifted.
                if (value.HasValue)
                {
                    lastPullDateTimeUTCField =
                        DateTime.SpecifyKind(value.Value, DateTimeKind.Utc);
                }
                else
                {
                    lastPullDateTimeUTCField = null;
                }
            }
        }

        public string LastPullDateTimeLocalTimezoneString
        {
            get
            {
                // Convert UTC time to local timezone
                if (!lastPullDateTimeUTCField.HasValue) return "";

                var dt = lastPullDateTimeUTCField.Value;
                dt = dt.ToLocalTime();
                // Full date and time in the current culture's default format, unlike the short
                // time strings above.
                return dt.ToString();
            }
        }
    }
}
