using System;
using System.Diagnostics;

namespace Utility.Process
{
	/// <summary>
	/// Starts the program again with administrator rights.
	/// </summary>
	public static class ProcessUtils
	{
		public static void RestartElevated(string arguments)
		{
			var start = new ProcessStartInfo(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName, arguments) { UseShellExecute = true, Verb = "runas" };
			System.Diagnostics.Process.Start(start).WaitForExit();
		}
	}
}
