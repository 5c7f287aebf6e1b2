/*
 * Static helpers for business-day date arithmetic, case-insensitive XML attribute lookup,
 * type-name resolution, file-name cleanup, Windows event-log writing and a per-product data folder
 * path. IncreaseDate, DecreaseDate and CountPeriods walk the calendar one day at a time, and each
 * asks IsHoliday whether a day counts, so changing IsHoliday changes all three together. A date
 * table is built once by GetHolidays when the type is initialized and kept in a static field.
 * ProductName is process-wide static state that must be assigned before VPDataPath is read on most
 * systems, because the path is built from it.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Xml;

namespace GaldaZa {

    /// <summary>
    /// Summary description for Utility.
    /// </summary>
	public partial class Utility {
        // Set of holidays that should be removed
        // on business calculations
        static Hashtable _holidays = GetHolidays();
        /// <summary>
        /// Null until the ProductName setter runs; VPDataPath passes it to Path.Combine, which
        /// throws ArgumentNullException on null.
        /// </summary>
        static string _productName;
        /// <summary>
        /// Written and read only through the ProductVersion property.
        /// </summary>
        static string _productVersion;

        #region Holidays
        /// <summary>
        /// Runs once, from the static field initializer, so any exception here surfaces as a
        /// TypeInitializationException on first use of Utility. Keys are dates and every value is
        /// null. Hashtable.Add throws ArgumentException on a duplicate key, so listing the same
        /// date twice would break initialization of the whole class.
        /// </summary>
        static Hashtable GetHolidays() {
            Hashtable temp = new Hashtable();
            // 1995
            temp.Add(new DateTime(1995, 1, 2), null);
            // Each key is a midnight DateTime, and DateTime equality includes the time of day, so
            // a Hashtable lookup would match only values whose time part is zero.
            temp.Add(new DateTime(1995, 2, 20), null);
            temp.Add(new DateTime(1995, 4, 14), null);
            temp.Add(new DateTime(1995, 5, 29), null);
            temp.Add(new DateTime(1995, 7, 4), null);
            temp.Add(new DateTime(1995, 9, 4), null);
            temp.Add(new DateTime(1995, 11, 23), null);
            temp.Add(new DateTime(1995, 12, 25), null);

            // 1996
            temp.Add(new DateTime(1996, 1, 1), null);
            temp.Add(new DateTime(1996, 2, 19), null);
            temp.Add(new DateTime(1996, 5, 27), null);
            temp.Add(new DateTime(1996, 7, 4), null);
            temp.Add(new DateTime(1996, 9, 2), null);
            temp.Add(new DateTime(1996, 11, 28), null);
            temp.Add(new DateTime(1996, 12, 25), null);

            // 1997
            temp.Add(new DateTime(1997, 1, 1), null);
            temp.Add(new DateTime(1997, 1, 20), null);
            temp.Add(new DateTime(1997, 2, 17), null);
            temp.Add(new DateTime(1997, 3, 28), null);
            temp.Add(new DateTime(1997, 5, 26), null);
            temp.Add(new DateTime(1997, 7, 4), null);
            temp.Add(new DateTime(1997, 9, 1), null);
            temp.Add(new DateTime(1997, 11, 27), null);
            temp.Add(new DateTime(1997, 12, 25), null);

            // 1998
            temp.Add(new DateTime(1998, 1, 1), null);
            temp.Add(new DateTime(1998, 1, 19), null);
            temp.Add(new DateTime(1998, 2, 16), null);
            temp.Add(new DateTime(1998, 4, 10), null);
            temp.Add(new DateTime(1998, 5, 25), null);
            temp.Add(new DateTime(1998, 7, 3), null);
            temp.Add(new DateTime(1998, 9, 7), null);
            temp.Add(new DateTime(1998, 10, 12), null);
            temp.Add(new DateTime(1998, 11, 26), null);
            temp.Add(new DateTime(1998, 12, 25), null);

            // 1999
            temp.Add(new DateTime(1999, 1, 1), null);
            temp.Add(new DateTime(1999, 1, 18), null);
            temp.Add(new DateTime(1999, 2, 15), null);
            temp.Add(new DateTime(1999, 4, 2), null);
            temp.Add(new DateTime(1999, 5, 31), null);
            temp.Add(new DateTime(1999, 7, 5), null);
            temp.Add(new DateTime(1999, 9, 6), null);
            temp.Add(new DateTime(1999, 10, 11), null);
            temp.Add(new DateTime(1999, 11, 25), null);
            temp.Add(new DateTime(1999, 12, 24), null);

            // 2000
            temp.Add(new DateTime(2000, 1, 17), null);
            temp.Add(new DateTime(2000, 2, 21), null);
            temp.Add(new DateTime(2000, 4, 21), null);
            temp.Add(new DateTime(2000, 5, 29), null);
            temp.Add(new DateTime(2000, 7, 4), null);
            temp.Add(new DateTime(2000, 9, 4), null);
            temp.Add(new DateTime(2000, 10, 9), null);
            temp.Add(new DateTime(2000, 11, 10), null);
            temp.Add(new DateTime(2000, 11, 23), null);
            temp.Add(new DateTime(2000, 12, 25), null);

            // 2001
            temp.Add(new DateTime(2001, 1, 1), null);
            temp.Add(new DateTime(2001, 1, 15), null);
            temp.Add(new DateTime(2001, 2, 19), null);
            temp.Add(new DateTime(2001, 4, 13), null);
            temp.Add(new DateTime(2001, 5, 28), null);
            temp.Add(new DateTime(2001, 7, 4), null);
            temp.Add(new DateTime(2001, 9, 3), null);
            temp.Add(new DateTime(2001, 9, 12), null);
            temp.Add(new DateTime(2001, 10, 8), null);
            temp.Add(new DateTime(2001, 11, 12), null);
            temp.Add(new DateTime(2001, 11, 22), null);
            temp.Add(new DateTime(2001, 12, 25), null);

            // 2002
            temp.Add(new DateTime(2002, 1, 1), null);
            temp.Add(new DateTime(2002, 1, 21), null);
            temp.Add(new DateTime(2002, 2, 18), null);
            temp.Add(new DateTime(2002, 3, 29), null);
            temp.Add(new DateTime(2002, 5, 27), null);
            temp.Add(new DateTime(2002, 7, 4), null);
            temp.Add(new DateTime(2002, 9, 2), null);
            temp.Add(new DateTime(2002, 10, 14), null);
            temp.Add(new DateTime(2002, 11, 14), null);
            temp.Add(new DateTime(2002, 11, 28), null);
            temp.Add(new DateTime(2002, 12, 25), null);

            // 2003
            temp.Add(new DateTime(2003, 1, 1), null);
            temp.Add(new DateTime(2003, 1, 20), null);
            temp.Add(new DateTime(2003, 2, 17), null);
            temp.Add(new DateTime(2003, 4, 18), null);
            temp.Add(new DateTime(2003, 5, 26), null);
            temp.Add(new DateTime(2003, 7, 4), null);
            temp.Add(new DateTime(2003, 9, 1), null);
            temp.Add(new DateTime(2003, 10, 13), null);
            temp.Add(new DateTime(2003, 11, 11), null);
            temp.Add(new DateTime(2003, 11, 27), null);
            temp.Add(new DateTime(2003, 12, 25), null);

            // 2004
            temp.Add(new DateTime(2004, 1, 1), null);
            temp.Add(new DateTime(2004, 1, 19), null);
            temp.Add(new DateTime(2004, 2, 16), null);
            temp.Add(new DateTime(2004, 4, 9), null);
            temp.Add(new DateTime(2004, 5, 31), null);
            temp.Add(new DateTime(2004, 6, 11), null);
            temp.Add(new DateTime(2004, 7, 5), null);
            temp.Add(new DateTime(2004, 9, 6), null);
            temp.Add(new DateTime(2004, 10, 11), null);
            temp.Add(new DateTime(2004, 11, 11), null);
            temp.Add(new DateTime(2004, 12, 24), null);

            // 2005
            temp.Add(new DateTime(2005, 1, 17), null);
            temp.Add(new DateTime(2005, 2, 21), null);
            temp.Add(new DateTime(2005, 3, 25), null);
            temp.Add(new DateTime(2005, 5, 30), null);
            temp.Add(new DateTime(2005, 7, 4), null);
            temp.Add(new DateTime(2005, 9, 5), null);
            temp.Add(new DateTime(2005, 10, 10), null);
            temp.Add(new DateTime(2005, 11, 11), null);
            temp.Add(new DateTime(2005, 11, 24), null);
            temp.Add(new DateTime(2005, 12, 26), null);

            // 2006
            temp.Add(new DateTime(2006, 1, 2), null);
            temp.Add(new DateTime(2006, 5, 29), null);
            temp.Add(new DateTime(2006, 7, 4), null);
            temp.Add(new DateTime(2006, 9, 4), null);
            temp.Add(new DateTime(2006, 10, 9), null);
            temp.Add(new DateTime(2006, 11, 10), null);
            temp.Add(new DateTime(2006, 11, 23), null);
            temp.Add(new DateTime(2006, 12, 25), null);

            // 2007
            temp.Add(new DateTime(2007, 1, 1), null);
            temp.Add(new DateTime(2007, 1, 15), null);
            temp.Add(new DateTime(2007, 2, 19), null);
            temp.Add(new DateTime(2007, 5, 28), null);
            temp.Add(new DateTime(2007, 7, 4), null);
            temp.Add(new DateTime(2007, 9, 3), null);
            temp.Add(new DateTime(2007, 10, 8), null);
            temp.Add(new DateTime(2007, 11, 12), null);
            temp.Add(new DateTime(2007, 11, 22), null);
            temp.Add(new DateTime(2007, 12, 25), null);

            // 2008
            temp.Add(new DateTime(2008, 1, 1), null);
            temp.Add(new DateTime(2008, 1, 21), null);
            temp.Add(new DateTime(2008, 2, 18), null);
            temp.Add(new DateTime(2008, 5, 26), null);
            temp.Add(new DateTime(2008, 7, 4), null);
            temp.Add(new DateTime(2008, 9, 1), null);
            temp.Add(new DateTime(2008, 10, 13), null);
            temp.Add(new DateTime(2008, 11, 11), null);
            temp.Add(new DateTime(2008, 11, 27), null);
            temp.Add(new DateTime(2008, 12, 25), null);

            // 2009
            temp.Add(new DateTime(2009, 1, 1), null);
            temp.Add(new DateTime(2009, 1, 19), null);
            temp.Add(new DateTime(2009, 2, 16), null);
            temp.Add(new DateTime(2009, 5, 25), null);
            temp.Add(new DateTime(2009, 7, 3), null);
            temp.Add(new DateTime(2009, 9, 7), null);
            temp.Add(new DateTime(2009, 10, 12), null);
            temp.Add(new DateTime(2009, 11, 11), null);
            temp.Add(new DateTime(2009, 11, 26), null);
            temp.Add(new DateTime(2009, 12, 25), null);

            // 2010
            temp.Add(new DateTime(2010, 1, 1), null);
            temp.Add(new DateTime(2010, 1, 18), null);
            temp.Add(new DateTime(2010, 2, 15), null);
            temp.Add(new DateTime(2010, 5, 31), null);
            temp.Add(new DateTime(2010, 7, 5), null);
            temp.Add(new DateTime(2010, 9, 6), null);
            temp.Add(new DateTime(2010, 10, 11), null);
            temp.Add(new DateTime(2010, 11, 11), null);
            temp.Add(new DateTime(2010, 11, 25), null);
            temp.Add(new DateTime(2010, 12, 24), null);

            // Returned table is stored in _holidays and is not copied or wrapped, so it stays
            // mutable.
            return temp;
        }
        #endregion Holidays

        /// <summary>
        /// Function that returns a indicator to be used in
        /// a ProgressBar. It converts a value between x,y into
        /// the range defined.
        /// </summary>
        /// <param name="cur">The current value in existence</param>
        /// <param name="total">The total stored on the variable</param>
        /// <param name="start">The start point we want</param>
        /// <param name="range">The range wanted</param>
        /// <returns></returns>
        public static int GetScaledPercent(int cur, int total, int start, int range) {
            // Get the percent of what we have already downloaded
            double actual = (double)cur / (double)total;

            // Get the amount each of the parts that will refer to
            // and then represent that on the total
            double amount = (double)100 / (double)range;

            // Now calculate the size of the percentage we represent
            double start_value = (double)(start - 1) * amount + (double)( actual * amount );

            // Check if it is great enough
            if (start_value < 1)
                start_value = 1;

            // Return the value for the Progress Bar
            return Convert.ToInt32(start_value);
        }

        /// <summary>
        /// Compares lowercased names using the current culture and returns the value of the first
        /// attribute whose name matches, for example "ID" finds an attribute written "id".
        /// String.Empty is returned both when nothing matches and when the collection is empty, so
        /// callers cannot tell a missing attribute from an empty one. A null name throws
        /// NullReferenceException at the first line.
        /// </summary>
        public static string GetAttribute(string name, XmlAttributeCollection attributes) {
            name = name.ToLower();
            foreach (XmlAttribute att in attributes) {
                if (att.Name.ToLower() == name)
                    return att.Value;
            }
            return String.Empty;
        }
        
        /// <summary>
        /// Moves forward one whole day per loop pass and spends one unit of offset only on days
        /// IsHoliday rejects, so the result is always a counted day unless offset is 0. Example:
        /// Friday with offset 1 steps to Saturday and then Sunday, both skipped, then to Monday,
        /// which uses the last unit, so Monday is returned. The time of day is kept. Math.Abs makes
        /// a negative offset move forward too, and int.MinValue throws OverflowException.
        /// </summary>
        public static DateTime IncreaseDate(DateTime date, int offset) {
            // Negative offsets are treated as positive, so this method never moves backward.
            offset = Math.Abs(offset);
            while (offset > 0) {
                // A 24-hour TimeSpan, so the time of day on the input survives every step.
                date = date.Add(new TimeSpan(1, 0, 0, 0, 0));
                if (!Utility.IsHoliday(date)) {
                    offset--;
                }
            }    
            // With offset 0 the loop never runs and the input is returned even if it falls on a
            // weekend.
            return date;
        }
        
        /// <summary>
        /// Mirror of IncreaseDate going backward: Monday with offset 1 steps to Sunday and
        /// Saturday, both skipped, then to Friday, which is returned. The sign of offset is ignored
        /// here as well, and 0 returns the input unchanged.
        /// </summary>
        public static DateTime DecreaseDate(DateTime date, int offset) {
            offset = Math.Abs(offset);
            while (offset > 0) {
                date = date.Subtract(new TimeSpan(1, 0, 0, 0, 0));
                if (!Utility.IsHoliday(date)) {
                    offset--;
                }
            }    
            return date;
        }

        /// <summary>
        /// Counts the days from begin to end that IsHoliday rejects, with both ends included.
        /// Example: Friday to the next Monday visits Fri, Sat, Sun and Mon and returns 2. Steps
        /// keep begin's time of day, so if end has an earlier time than begin, end's own day is not
        /// reached: Monday 10:00 to Tuesday 09:00 returns 1. When begin is after end the loop never
        /// runs and the result is 0.
        /// </summary>
        public static int CountPeriods(DateTime begin, DateTime end) {
            int count = 0;
            DateTime cur = begin;
            // The same as cur <= end; the equality case is what makes end itself count.
            while (( cur < end ) || ( cur == end )) {
                // Increment this day
                if (!Utility.IsHoliday(cur)) {
                    count++;
                }
                cur = cur.Add(new TimeSpan(1, 0, 0, 0, 0));
            }
            return count;
        }

        /// <summary>
        /// The type of a value named by its type name ("Double", "System.Int32"...); text when the name is none.
        /// </summary>
        public static Type UIDataType(string valueType) {
            // Tries the name as given, ignoring case, then with a "System." prefix, then gives up
            // and uses string. "Double" fails the first lookup and resolves as System.Double on
            // the second. "int" becomes "System.int", which names no type even ignoring case, so
            // it yields string. Names without an assembly are looked up only in the calling
            // assembly and the core library. A null name throws ArgumentNullException instead of
            // falling back.
            return Type.GetType(valueType, false, true) ?? Type.GetType("System." + valueType, false, true) ?? typeof(string);
        }
        
        
        /// <summary>
        /// Decides purely by day of week: true for Saturday and Sunday, false for every weekday
        /// whatever its date or time.
        /// </summary>
        public static bool IsHoliday(DateTime date) {
            // Saturday or Sunday
            if (date.DayOfWeek == DayOfWeek.Saturday ||
                date.DayOfWeek == DayOfWeek.Sunday)
                return true;
            return false;
        }
        
        /// <summary>
        /// Each call swaps one of nine characters for an underscore, so "a/b:c?.txt" becomes
        /// "a_b_c_.txt". Characters outside these nine, such as control characters, pass through
        /// unchanged. Length is preserved, so distinct names can collapse to the same result, for
        /// example "a/b" and "a:b". A null name throws NullReferenceException.
        /// </summary>
        public static string ReplaceInvalid(string fileName) {
            fileName = fileName.Replace('\\','_');
            fileName = fileName.Replace('/','_');
            fileName = fileName.Replace(':','_');
            fileName = fileName.Replace('*','_');
            fileName = fileName.Replace('?','_');
            fileName = fileName.Replace('"','_');
            fileName = fileName.Replace('<','_');
            fileName = fileName.Replace('>','_');
            fileName = fileName.Replace('|','_');
            return fileName;
        }
        
        #region EventLog
        /// <summary>
        /// Registers the fixed source under the Application log on first use, then writes the
        /// entry. Checking for and creating an event source usually needs administrative rights,
        /// and a source created here may not be usable for writing until later, so the first write
        /// can fail.
        /// </summary>
        public static void WriteEventLog(string text,  System.Diagnostics.EventLogEntryType type) {
            // Create the event log if it does not exists
            if (!EventLog.SourceExists("VP File System"))
                EventLog.CreateEventSource("VP File System", "Application");
            // Write it
            EventLog.WriteEntry("VP File System", text, type);        
        }
        #endregion EventLog
        
        #region Paths
        /// <summary>
        /// Checks if this component is running on a Windows Server 2003 system.
        /// If so, it uses a issible data directory instead of the non-issable applications
        /// directory (Program Files).
        /// </summary>
        public static String VPDataPath {
            // Both branches live under the machine-wide CommonApplicationData folder. Only version
            // 5.2 uses the fixed folder name; every other version uses ProductName, so ProductName
            // must be set first or Path.Combine throws.
            get {
                if (Environment.OSVersion.Version.Major == 5 &&
                    Environment.OSVersion.Version.Minor == 2) {
                    return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TallaLor Data");
                } else {
                    return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ProductName);
                }
            }
        }

        /// <summary>
        /// One value shared by the whole process with no locking; VPDataPath reads it on every
        /// call, so changing it later moves the data path.
        /// </summary>
        public static string ProductName {
            get {
                return _productName;
            }
            set {
                _productName = value;
            }
        }

        /// <summary>
        /// Plain holder for a process-wide version string; nothing here checks or parses the value.
        /// </summary>
        public static string ProductVersion {
            get { return _productVersion; }
            set { _productVersion = value; }
        }
        #endregion Paths
    }
}
