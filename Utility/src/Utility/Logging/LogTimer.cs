using System;
using System.Diagnostics;

namespace Utility.Logging
{
	/// <summary>
	/// Times a piece of work from its start to End or Dispose and logs how long it took.
	/// </summary>
	public sealed class LogTimer : IDisposable
	{
		public static readonly LogTimer Empty = new LogTimer(null, null);

		readonly Log log;
		readonly string message;
		readonly Stopwatch watch = Stopwatch.StartNew();
		TimeSpan? startCpu;
		TimeSpan? startUserCpu;
		bool ended;

		public LogTimer(Log log, string message)
		{
			this.log = log;
			this.message = message;
			if (log != null && !string.IsNullOrEmpty(message))
				log.HandleInfo(Log.Level.Trace, message + " started");
		}

		public Exception Error { get; set; }

		public TimeSpan? WarningTimeout { get; set; }

		public bool MsPrecision { get; set; }

		public TimeSpan Span
		{
			get { return watch.Elapsed; }
		}

		public bool IsCpuTracked
		{
			get { return startCpu.HasValue; }
		}

		public TimeSpan? CpuTime
		{
			get { return startCpu.HasValue ? System.Diagnostics.Process.GetCurrentProcess().TotalProcessorTime - startCpu : null; }
		}

		public TimeSpan? CpuUserTime
		{
			get { return startUserCpu.HasValue ? System.Diagnostics.Process.GetCurrentProcess().UserProcessorTime - startUserCpu : null; }
		}

		public void StartCpuTracking()
		{
			var process = System.Diagnostics.Process.GetCurrentProcess();
			startCpu = process.TotalProcessorTime;
			startUserCpu = process.UserProcessorTime;
		}

		public void End(string endMessage)
		{
			End(Log.Level.Trace, endMessage);
		}

		public void End(Log.Level level, string endMessage)
		{
			if (log == null || ended)
				return;
			ended = true;
			watch.Stop();
			var text = string.Format(MsPrecision ? "{0} ({1:F3} sec)" : "{0} ({1:F1} sec)", string.IsNullOrEmpty(endMessage) ? message : endMessage, Span.TotalSeconds);
			if (Error != null)
				Log.Error(Error, text);
			else if (WarningTimeout.HasValue && Span > WarningTimeout.Value)
				Log.Warning(text);
			else
				log.HandleInfo(level, text);
		}

		public void Dispose()
		{
			End(message);
		}
	}
}
