using System;

namespace CyriRa
{
	/// <summary>
	/// Helpers of the main window's commands.
	/// </summary>
	internal static class ControlUtility
	{
		/// <summary>
		/// Lays the main window out again, so its document area's scroll bars follow the panes.
		/// </summary>
		internal static void UpdatedDisplayVerticalScrollBars()
		{
			if (FormMain.Instance != null)
			{
				FormMain.Instance.PerformLayout();
			}
		}

		internal static TimeSpan GetDateDiff(DateTime later, DateTime earlier)
		{
			return later - earlier;
		}
	}
}
