using System;

namespace Utility.Logging
{
	/// <summary>
	/// Names the log thread while it lives and clears the name when disposed.
	/// </summary>
	public class LogOpener : IDisposable
	{
		public LogOpener(string threadName)
		{
			Log.NameThread(threadName, Log.ThreadLogOptions.Default);
		}

		public void Dispose()
		{
			Log.ClearThreadName();
		}
	}
}
