using System;
using System.Diagnostics;

namespace CyriRa
{
	/// <summary>
	/// Stops the start when a debugger is attached to the process.
	/// </summary>
	internal static class DebuggerDetector
	{
		internal static void ThrowIfDebugged()
		{
			if (Debugger.IsAttached)
			{
				throw new InvalidOperationException();
			}
		}
	}
}
