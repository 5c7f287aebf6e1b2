/*
 * Declares kernel32 and user32 entry points and thin wrappers for thread, console and disk-space
 * queries. The isWindows flag decides whether the free-space and thread-id wrappers call kernel32
 * or fall back to DriveInfo and the managed thread id. GetProcessThread relies on
 * GetCurrentThreadId.
 */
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
		private static extern int TerminateThread(IntPtr hThread, uint dwExitCode);

		public static int TerminateThread(int hThread)
		{
			// Wraps the int as a native handle and always passes exit code 0.
			return TerminateThread(new IntPtr(hThread), 0);
		}

		[DllImport("user32.dll")]
		public static extern IntPtr AttachThreadInput(IntPtr idAttach, IntPtr idAttachTo, bool fAttach);

		[DllImport("kernel32.dll", CharSet = CharSet.Auto, EntryPoint = "GetDiskFreeSpaceEx")]
		static extern int GetDiskFreeSpaceExWin32(string lpDirectoryName, out long lpFreeBytesAvailable, out long lpTotalNumberOfBytes, out long lpTotalNumberOfFreeBytes);

		[DllImport("kernel32.dll", EntryPoint = "GetCurrentThreadId")]
		static extern int GetCurrentThreadIdWin32();

		[DllImport("kernel32.dll")]
		public static extern int GetCurrentThread();

		[DllImport("kernel32.dll", ExactSpelling = true)]
		internal static extern IntPtr GetCurrentProcess();

		#endregion Win32 Declarations
		#region Managed API

		// kernel32 exists on Windows alone; elsewhere (Mono) the framework answers the same questions.
		static readonly bool isWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;

		public static int GetDiskFreeSpaceEx(string lpDirectoryName, out long lpFreeBytesAvailable, out long lpTotalNumberOfBytes, out long lpTotalNumberOfFreeBytes)
		{
			if (isWindows)
				return GetDiskFreeSpaceExWin32(lpDirectoryName, out lpFreeBytesAvailable, out lpTotalNumberOfBytes, out lpTotalNumberOfFreeBytes);
			// The directory is made absolute before DriveInfo resolves the drive it sits on.
			var drive = new System.IO.DriveInfo(System.IO.Path.GetFullPath(lpDirectoryName));
			lpFreeBytesAvailable = drive.AvailableFreeSpace;
			lpTotalNumberOfBytes = drive.TotalSize;
			lpTotalNumberOfFreeBytes = drive.TotalFreeSpace;
			// Returns 1 to follow the Win32 convention that a nonzero result means success.
			return 1;
		}

		public static int GetCurrentThreadId()
		{
			// The branches give different kinds of id: an operating-system thread id on Windows, a
			// managed thread id elsewhere.
			return isWindows ? GetCurrentThreadIdWin32() : System.Threading.Thread.CurrentThread.ManagedThreadId;
		}

		#region ProcessThread

		public static ProcessThread GetProcessThread()
		{
			int thread_id = Interop.GetCurrentThreadId();
			// Each thread's Id is compared with that id, and null is returned when none matches.
			foreach (ProcessThread thd in System.Diagnostics.Process.GetCurrentProcess().Threads)
				if (thd.Id == thread_id)
					return thd;
			return null;
		}

		#endregion ProcessThread

		public static void AttachParentConsole() 
		{
			// The unchecked cast turns 0xFFFFFFFF into -1 for the int parameter. If attaching to
			// the parent's console fails, a new console is allocated instead, and that call's
			// result is not checked.
			if (!AttachConsole(unchecked((int)(ATTACH_PARENT_PROCESS))))
				AllocConsole();
		}
		#endregion Managed API
	}
}
