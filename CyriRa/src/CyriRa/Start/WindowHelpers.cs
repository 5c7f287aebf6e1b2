using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace CyriRa
{
	/// <summary>
	/// Lets the main window lay itself out again after its licence state changed.
	/// </summary>
	internal static class LayoutSuspender
	{
		internal static void Resume()
		{
			FormMain.Instance.ResumeLayout(true);
		}

		// Whether the grid properties' indicator tabs of these groups take checks (TabGridIndicator).
		internal static bool ShowQuestionableCheckbox = true;
		internal static bool ShowRecommendationsCheckbox = true;
		internal static bool ShowAliasCheckbox = true;
		internal static bool ShowPriceNextDayCheckbox = true;
		internal static bool ShowAttributesCheckbox = true;
		// Whether the chart properties' indicator tabs of these groups take checks (IndicatorGroupTabPage).
		internal static bool OtherListEnabled = true;
		internal static bool BandsListEnabled = true;
		internal static bool BWChartingListEnabled = true;
		internal static bool OscillatorListEnabled = true;
		internal static bool StochasticListEnabled = true;
	}

	/// <summary>
	/// Turns the main window's painting back on (and repaints it) or leaves it to the next change.
	/// </summary>
	internal static class RedrawController
	{
		internal static void SetRedraw(bool redraw)
		{
			if (redraw)
			{
				FormMain.Instance.Refresh();
			}
		}
	}

	/// <summary>
	/// Texts of the tab context menu.
	/// </summary>
	internal static class MenuCaptions
	{
		internal const string CaptionSeparator = "-";
	}

	/// <summary>
	/// Texts of the tab menu's items that make a new tab group (as the Window menu names them).
	/// </summary>
	internal static class VPSchedule2013
	{
		internal const string CtxSchedule = "New Horizontal Tab Group";
		internal const string CtxStaffing = "New Vertical Tab Group";
	}

	/// <summary>
	/// The About box: the product, its version and its company.
	/// </summary>
	internal sealed class FormAbout : Form
	{
		private FormAbout()
		{
			Assembly assembly = typeof(FormAbout).Assembly;
			Text = "About " + Application.ProductName;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(320, 120);
			Label label = new Label();
			label.Text = Application.ProductName + Environment.NewLine + "Version " + Application.ProductVersion + Environment.NewLine + Application.CompanyName;
			label.SetBounds(12, 12, 296, 60);
			Button okButton = new Button();
			okButton.Text = "OK";
			okButton.DialogResult = DialogResult.OK;
			okButton.SetBounds(233, 84, 75, 24);
			Controls.Add(label);
			Controls.Add(okButton);
			AcceptButton = okButton;
		}

		internal static void RunAboutOnThread()
		{
			using (FormAbout form = new FormAbout())
			{
				form.ShowDialog(FormMain.Instance);
			}
		}
	}

	/// <summary>
	/// The program's options: the manager's settings (CyriRaMgr.Properties.Settings) in a property
	/// grid; on OK they are saved and the market tree and display ranges are made again.
	/// </summary>
	internal sealed class FormGlobalSettings : Form
	{
		public FormGlobalSettings()
		{
			Text = "Options";
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(480, 420);
			PropertyGrid grid = new PropertyGrid();
			grid.Dock = DockStyle.Fill;
			grid.SelectedObject = CyriRaMgr.AppMgr.VPProperties;
			Button okButton = new Button();
			okButton.Text = "OK";
			okButton.DialogResult = DialogResult.OK;
			okButton.Dock = DockStyle.Bottom;
			okButton.Click += delegate
			{
				CyriRaMgr.AppMgr.VPProperties.Save();
				FormMain.Instance.ResetMarketTree = true;
				FormMain.Instance.ResetDisplayRange = true;
			};
			Controls.Add(grid);
			Controls.Add(okButton);
			AcceptButton = okButton;
		}
	}
}

namespace CyriRa
{
	/// <summary>
	/// The text a contract dragged onto a document tab carries.
	/// </summary>
	internal static class QTP
	{
		internal const string MSG_TYPE = "CyriRa.Contract";
	}
}
