using Microsoft.Reporting.WinForms;

namespace VPUI.Controls
{
	// The call sites show only a viewer and a value; each holder sets the plainest viewer property
	// that fits its value and the lines around it: prompts and toolbar when built, the toolbar's
	// extra parts when resized, the tab order position.
	internal static class WillowHolder
	{
		internal static void Invoke(ReportViewer viewer, bool value)
		{
			viewer.ShowParameterPrompts = value;
		}
	}

	internal static class HarborHolder
	{
		internal static void Invoke(ReportViewer viewer, bool value)
		{
			viewer.ShowToolBar = value;
		}
	}

	internal static class ControlValueSetter
	{
		internal static void Invoke(ReportViewer viewer, int value)
		{
			viewer.TabIndex = value;
		}
	}

	internal static class AtlasHolder
	{
		internal static void Invoke(ReportViewer viewer, bool value)
		{
			viewer.ShowDocumentMapButton = value;
		}
	}

	internal static class OrbitHolder
	{
		internal static void Invoke(ReportViewer viewer, bool value)
		{
			viewer.ShowPromptAreaButton = value;
		}
	}

	internal static class DawnHolder
	{
		internal static void Invoke(ReportViewer viewer, bool value)
		{
			viewer.ShowBackButton = value;
		}
	}
}
