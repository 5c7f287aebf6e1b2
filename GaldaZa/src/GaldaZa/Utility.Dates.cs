using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace GaldaZa
{
	/// <summary>
	/// The date, text and file helpers the managers call: dates are kept in settings as text in one
	/// fixed format.
	/// </summary>
	public partial class Utility
	{
		/// <summary>
		/// The format of the dates kept as text (the default link date "2006-12-19" is written in it).
		/// </summary>
		public static string GetDateFormat()
		{
			return "yyyy-MM-dd";
		}

		public static string GetString(ref DateTime date, string format)
		{
			return date.ToString(format, CultureInfo.InvariantCulture);
		}

		public static DateTime GetDate(string text, string format)
		{
			return DateTime.ParseExact(text, format, CultureInfo.InvariantCulture);
		}

		public static DateTime IncreaseDateByMonth(ref DateTime date, int months)
		{
			return date.AddMonths(months);
		}

		public static DateTime IncreaseDateByYear(ref DateTime date, int years)
		{
			return date.AddYears(years);
		}

		public static bool IsNullOrWhitespace(string text)
		{
			return string.IsNullOrWhiteSpace(text);
		}

		public static bool FileExists(string path)
		{
			return File.Exists(path);
		}

		public static void DebugMessage(string format, params object[] args)
		{
			Debug.WriteLine(args.Length == 0 ? format : string.Format(format, args));
		}
	}
}
