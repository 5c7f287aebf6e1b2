using System.ComponentModel;
using System.Windows.Forms;

namespace VPUI
{
	internal static class ControlExtensions
	{
		/// <summary>
		/// True while the control is hosted by a designer.
		/// </summary>
		internal static bool IsDesignerMode(this Control control)
		{
			return LicenseManager.UsageMode == LicenseUsageMode.Designtime || (control.Site != null && control.Site.DesignMode);
		}
	}
}
