using System;
using Utility.Logging;

namespace CyriRa
{
	/// <summary>
	/// The product update's log lines, written to the program's log (Utility.Logging).
	/// </summary>
	internal static class LandaViaLogging
	{
		internal static void LogInformation(string message)
		{
			Log.Info(message);
		}

		internal static void LogError(Exception ex, string message, object[] args)
		{
			Log.Error(ex, message, args);
		}
	}
}
