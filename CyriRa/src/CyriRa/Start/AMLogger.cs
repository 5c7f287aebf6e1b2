using System;
using Utility.Logging;

namespace CyriRa
{
	/// <summary>
	/// The program's logger: names log threads and writes errors to the log file (Utility.Logging.Log).
	/// </summary>
	internal sealed class AMLogger
	{
		private static readonly AMLogger current = new AMLogger();

		internal static AMLogger Current
		{
			get
			{
				return current;
			}
		}

		internal LogOpener Open(string threadName)
		{
			return new LogOpener(threadName);
		}

		internal void Error(Exception e, string message)
		{
			Log.Error(e, message);
		}
	}
}
