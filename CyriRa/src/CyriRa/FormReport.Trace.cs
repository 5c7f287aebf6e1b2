using System;
using System.Collections.Generic;
using Utility.Logging;

namespace CyriRa
{
	/// <summary>
	/// The report view's trace in the log: the steps of a reset and how long a timed step took.
	/// </summary>
	public sealed partial class FormReport
	{
		private readonly Dictionary<string, DateTime> operationStarts = new Dictionary<string, DateTime>();

		/// <summary>
		/// The report's left padding at its zoom.
		/// </summary>
		private int ReportOffset { get; set; }

		/// <summary>
		/// Logs a step; a step named with its area starts the time that LogSDTPerf(name) logs.
		/// </summary>
		private void Operation(string name, string area = null)
		{
			if (area != null)
			{
				operationStarts[name] = DateTime.Now;
			}
			Log.Info("{0} {1}", area, name);
		}

		private void message(string text)
		{
			Log.Info(text);
		}

		/// <summary>
		/// Logs the time since the step of this name started.
		/// </summary>
		private void LogSDTPerf(string name)
		{
			DateTime start;
			if (operationStarts.TryGetValue(name, out start))
			{
				Log.Info("{0}: {1} ms", name, (DateTime.Now - start).TotalMilliseconds);
			}
		}
	}
}
