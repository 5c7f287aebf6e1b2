using System;

namespace VPUpdater
{
	/// <summary>
	/// Raised when the licence status of the cached categories, category types and markets cannot be
	/// brought up to date.
	/// </summary>
	public class AppUpdaterException : Exception
	{
		public AppUpdaterException(string message)
			: base(message)
		{
		}

		public AppUpdaterException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
