using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Utility.Logging
{
	public static class Interop
	{
		#region Win32 Declarations

		private const UInt32 ATTACH_PARENT_PROCESS = 0xFFFFFFFF;

		[DllImport("kernel32", SetLastError = true)]
		private static extern bool AttachConsole(int dwProcessId);
		
		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool AllocConsole();

		[DllImport("kernel32", SetLastError = true)]
		public static extern bool FreeConsole();

		[DllImport("Kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern int TerminateThread(int hThread);

		[DllImport("user32.dll")]
		public static extern IntPtr AttachThreadInput(IntPtr idAttach, IntPtr idAttachTo, bool fAttach);

		[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
		public static extern int GetDiskFreeSpaceEx(string lpDirectoryName, out long lpFreeBytesAvailable, out long lpTotalNumberOfBytes, out long lpTotalNumberOfFreeBytes);

		[DllImport("kernel32.dll")]
		public static extern int GetCurrentThreadId();

		[DllImport("kernel32.dll")]
		public static extern int GetCurrentThread();

		[DllImport("kernel32.dll", ExactSpelling = true)]
		internal static extern IntPtr GetCurrentProcess();

		#endregion Win32 Declarations
		#region Managed API

		#region ProcessThread

		public static ProcessThread GetProcessThread()
		{
			int thread_id = Interop.GetCurrentThreadId();
			foreach (ProcessThread thd in Process.GetCurrentProcess().Threads)
				if (thd.Id == thread_id)
					return thd;
			return null;
		}

		#endregion ProcessThread

		public static void AttachParentConsole() 
		{
			if (!AttachConsole(unchecked((int)(ATTACH_PARENT_PROCESS))))
				AllocConsole();
		}
		#endregion Managed API
	}
}
