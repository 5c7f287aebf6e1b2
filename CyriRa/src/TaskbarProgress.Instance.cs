/*
 * Stand-in for the Windows taskbar's COM object (TaskbarList, ITaskbarList3): the COM taskbar
 * cannot run here, so the object TaskbarProgress makes is this plain one, which ignores every call.
 */
using System;

public static partial class TaskbarProgress
{
	private class TaskbarInstance : ITaskbarProgressApi
	{
		public void Initialize()
		{
		}

		public void RegisterTab(IntPtr hwnd)
		{
		}

		public void UnregisterTab(IntPtr hwnd)
		{
		}

		public void ActivateTab(IntPtr hwnd)
		{
		}

		public void SetActiveTab(IntPtr hwnd)
		{
		}

		public void MarkFullscreen(IntPtr hwnd, bool fFullscreen)
		{
		}

		public void SetProgressValue(IntPtr hwnd, UInt64 ullCompleted, UInt64 ullTotal)
		{
		}

		public void SetProgressState(IntPtr hwnd, TaskbarStates state)
		{
		}
	}
}
