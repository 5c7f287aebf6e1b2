/*
 * A named user data item with its type, data string, item count and last-modified time, which is
 * read as UTC and also offered as local time and as a short local string.
 */
using System;

namespace DataModel
{
    public class UserData
    {
        private DateTime lastModified;

        public int ID { get; set; }

        public string Name { get; set; }

        public DateTime LastModified
        {
            // SpecifyKind only relabels the stored value as UTC without shifting it, so a local
            // time set here reads back unchanged but marked UTC.
            get { return DateTime.SpecifyKind(lastModified, DateTimeKind.Utc); }
            set { lastModified = value; }
        }

        public UserDataType Type { get; set; }

        public string Data { get; set; }

        public int DataItemCount { get; set; }

        public DateTime LastModifiedLocal
        {
            get { return LastModified.ToLocalTime(); }
        }

        public string LastModifiedLocalString
        {
            get
            {
                // The value is already local, so the extra ToLocalTime leaves it unchanged; the
                // result is the short date, a space, then the short time.
                return LastModifiedLocal.ToLocalTime().ToShortDateString()
                    + " " + LastModifiedLocal.ToLocalTime().ToShortTimeString();
            }
        }
    }
}
