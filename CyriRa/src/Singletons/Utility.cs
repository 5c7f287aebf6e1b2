using System.Windows.Forms;

namespace Utility
{
	/// <summary>
	/// The tool-tip style of the indicator group pages (IndicatorGroupTabPage): balloon or plain.
	/// </summary>
	internal static class Utility
	{
		internal static void SetToolTipStyle(ToolTip toolTip, bool isBalloon)
		{
			toolTip.IsBalloon = isBalloon;
		}
	}
}
