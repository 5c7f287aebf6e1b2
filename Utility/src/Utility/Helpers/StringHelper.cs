/*
 * String extensions for case-insensitive comparison, null and blank handling, forgiving parsing
 * and small StringBuilder chaining helpers. Null is mostly folded into empty before comparing.
 * IsSame is the base that the trimmed, path and multi-value comparisons reuse. The parsing helpers
 * return a caller-given default instead of throwing on null or malformed text.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Utility.Helpers
{
	public static class StringHelper
	{
		[DebuggerStepThrough]
		public static bool IsSame(this string strA, string strB)
		{
			// Null and empty compare equal. Case is ignored using the current culture's rules.
			return string.Compare(strA.EmptyIfNull(), strB.EmptyIfNull(), ignoreCase: true) == 0;
		}

		[DebuggerStepThrough]
		public static bool IsSame(this string strA, params string[] args)
		{
			// True when any argument matches; an empty or absent list of arguments gives false.
			return args.IsAny(arg => strA.IsSame(arg));
		}

		public static bool IsSameTrimmed(this string strA, string strB)
		{
			return strA.EmptyIfNull().Trim().IsSame(strB.EmptyIfNull().Trim());
		}

		public static bool IsSamePath(this string strA, string strB)
		{
			// Both paths are resolved against the current directory, and trailing backslashes are
			// removed, so "C:\a\" equals "C:\a". Null becomes an empty string, which GetFullPath
			// rejects with an exception.
			string fullA = Path.GetFullPath(strA.EmptyIfNull()).TrimEnd('\\');
			string fullB = Path.GetFullPath(strB.EmptyIfNull()).TrimEnd('\\');
			return fullA.IsSame(fullB);
		}

		public static bool IsEmpty(this string str)
		{
			return string.IsNullOrEmpty(str);
		}

		public static bool IsBlank(this string str)
		{
			return string.IsNullOrWhiteSpace(str);
		}

		public static string EmptyIfNull(this string str)
		{
			return str ?? string.Empty;
		}

		public static string NullIfEmpty(this string str)
		{
			if (str.IsEmpty()) return null;
			return str;
		}

		public static string IfNull(this string str, string defaultValue)
		{
			return str ?? defaultValue;
		}

		[DebuggerStepThrough]
		public static string FormatWith(this string str, params object[] args)
		{
			// Null arguments print as "?", so "{0}-{1}" with (1, null) gives "1-?".
			args = args.Select(arg => arg ?? "?").ToArray();
			return string.Format(str, args);
		}

		public static string IfBlank(this string str, string ifBlankValue)
		{
			if (!str.IsBlank()) return str;
			return ifBlankValue;
		}

		public static string WordBreak(this string str)
		{
			if (str.IsBlank()) return string.Empty;
			// The trailing space lets fragments be concatenated; blank input adds nothing.
			return "{0} ".FormatWith(str);
		}

		public static string SentenceBreak(this string str)
		{
			if (str.IsBlank()) return string.Empty;
			// "Done" becomes "Done. ", and blank input adds nothing.
			return "{0}. ".FormatWith(str);
		}

		public static bool HasValue(this string str)
		{
			return !str.IsBlank();
		}

		public static T ParseAs<T>(this string str, T defaultValue = default(T), CultureInfo culture = null)
		{
			if (str == null)
				return defaultValue;

			// The type's TypeConverter does the conversion, so any T with a registered converter
			// works, including enums.
			var converter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(T));
			try
			{
				return culture != null 
					? (T)converter.ConvertFromString(null, culture, str) 
					: (T)converter.ConvertFromString(str);
			}
			catch
			{
				// Any conversion failure, such as malformed text or a type without a string
				// converter, gives the default instead of an exception.
				return defaultValue;
			}
		}

		public static bool ToBoolean(this string val, bool defaultValue = false)
		{
			// "true" and "false" in any case are checked first, and blank text gives the default.
			if (val.IsSame(bool.TrueString)) return true;
			if (val.IsSame(bool.FalseString)) return false;
			if (val.IsBlank()) return defaultValue;

			// Other text is read as a number, and any nonzero value is true: "5" gives true and
			// "0" gives false. Text that does not parse falls back to 1 or 0, following
			// defaultValue.
			var intVal = val.ParseAs(defaultValue ? 1 : 0);
			return Convert.ToBoolean(intVal);
		}

		public static int ToInt(this string val, int defaultValue = 0)
		{
			if (val == null)
				return defaultValue;

			int result;
			return int.TryParse(val, out result) ? result : defaultValue;
		}

		public static byte ToByte(this string val, byte defaultValue = 0)
		{
			if (val == null)
				return defaultValue;

			byte result;
			// Values outside 0 to 255, such as "256", fail to parse and return the default.
			return byte.TryParse(val, out result) ? result : defaultValue;
		}

		public static Version ToVersion(this string val)
		{
			Version version;
			// Null or malformed text gives null rather than an exception.
			return Version.TryParse(val, out version) ? version : null;
		}

		public static StringBuilder AppendFormatIf(this StringBuilder builder, bool condition, string text, params object[] parameters)
		{
			if (condition)
				builder.AppendFormat(text, parameters);

			return builder;
		}

		public static StringBuilder AddLine(this StringBuilder builder)
		{
			builder.AppendLine();
			return builder;
		}

		public static StringBuilder AddLineIf(this StringBuilder builder, bool condition)
		{
			if (condition)
				builder.AppendLine();
			return builder;
		}
	}
}
