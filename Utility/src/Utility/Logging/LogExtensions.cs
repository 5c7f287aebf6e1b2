namespace Utility.Logging
{
	/// <summary>
	/// Logging that passes a value through, so a caller can log and return in one expression.
	/// </summary>
	public static class LogExtensions
	{
		/// <summary>
		/// Logs a warning with the format and arguments, then returns the value.
		/// </summary>
		public static T WithWarning<T>(this T value, string format, params object[] args)
		{
			Log.Warning(format, args);
			return value;
		}
	}
}
