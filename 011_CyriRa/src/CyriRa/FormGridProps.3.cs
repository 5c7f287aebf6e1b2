using System;
using System.Drawing;
using System.Windows.Forms;
using Singletons;
using VPModel;
using VPUI;

namespace CyriRa
{
	public partial class FormGridProps : System.Windows.Forms.Form
	{
		public event ApplyProperties FireApplyProperties;

		private void PopulateIndicatorRows()
		{
			modelView.Settings.Indicators[EIndicatorType.FixedRange].Visible = fixedRangeCheck.Checked;
			modelView.Settings.Indicators[EIndicatorType.Indicator2].Visible = indicatorOption2.Checked;
			modelView.Settings.Indicators[EIndicatorType.Indicator3].Visible = indicatorOption3.Checked;
			modelView.Settings.Indicators[EIndicatorType.BoldStyle].Visible = boldStyleCheck.Checked;
			modelView.Settings.Indicators[EIndicatorType.Indicator5].Visible = indicatorOption5.Checked;
			modelView.Settings.Indicators[EIndicatorType.AutoRange].Visible = autoRangeCheck.Checked;
			modelView.Settings.Indicators[EIndicatorType.GridAutoScale].Visible = gridAutoScaleCheck.Checked;
			modelView.Settings.Indicators[EIndicatorType.Indicator16].Visible = indicatorOption16.Checked;
			modelView.Settings.Indicators[EIndicatorType.DashedLine].Visible = dashedLineCheck.Checked;
			modelView.Settings.Indicators[EIndicatorType.Highlight].Visible = highlightCheck.Checked;
			modelView.Settings.Indicators[EIndicatorType.Indicator29].Visible = indicatorOption29.Checked;
			modelView.Settings.Indicators[EIndicatorType.Indicator30].Visible = indicatorOption30.Checked;
			modelView.Settings.Indicators[EIndicatorType.Indicator7].Visible = indicatorOption7.Checked;
			modelView.Settings.Indicators[EIndicatorType.Indicator8].Visible = indicatorOption8.Checked;
			modelView.Settings.Indicators[EIndicatorType.Indicator9].Visible = indicatorOption9.Checked;
			modelView.Settings.Indicators[EIndicatorType.Gradient].Visible = gradientCheck.Checked;
			modelView.Settings.Indicators[EIndicatorType.Indicator13].Visible = indicatorOption13.Checked;
			modelView.Settings.Indicators[EIndicatorType.Indicator14].Visible = indicatorOption14.Checked;
			modelView.Settings.Indicators[EIndicatorType.Indicator34].Visible = indicatorOption34.Checked;
			modelView.Settings.Indicators[EIndicatorType.Indicator35].Visible = indicatorOption35.Checked;
			modelView.Settings.Indicators[EIndicatorType.Indicator36].Visible = indicatorOption36.Checked;
			modelView.Settings.Indicators[EIndicatorType.Indicator26].Visible = indicatorOption26.Checked;
			modelView.Settings.Indicators[EIndicatorType.Grid].Visible = gridCheck.Checked;
			modelView.Settings.Indicators[EIndicatorType.Indicator28].Visible = indicatorOption28.Checked;
			modelView.Settings.Indicators[EIndicatorType.Indicator17].Visible = indicatorOption17.Checked;
			modelView.Settings.Indicators[EIndicatorType.Indicator67].Visible = indicatorOption67.Checked;
			modelView.Settings.Indicators[EIndicatorType.Indicator20].Visible = indicatorOption20.Checked;
			modelView.Settings.Indicators[EIndicatorType.GridFont].Visible = gridFontCheck.Checked;
			modelView.Settings.Indicators[EIndicatorType.Indicator18].Visible = indicatorOption17.Checked;
			modelView.Settings.Indicators[EIndicatorType.Indicator68].Visible = indicatorOption67.Checked;
			modelView.Settings.Indicators[EIndicatorType.GridFontSecondary].Visible = gridFontCheck.Checked;
		}

		private void OnChooseFontClick(object a, EventArgs b)
		{
			try
			{
				using (FontDialog dlg = new FontDialog())
				{
					dlg.MaxSize = 16;
					dlg.Font = modelView.GridFont;
					dlg.ShowColor = true;
					dlg.Color = Color.FromArgb(modelView.GridFontColor);
					dlg.ShowApply = true;
					dlg.FontMustExist = true;
					dlg.ShowHelp = false;
					dlg.Apply += new EventHandler(this.OnFontDialogApply);

					if (dlg.ShowDialog() == DialogResult.OK)
					{
						// Set the font
						modelView.GridFont = dlg.Font;
						// Set the Font color
						Color color = dlg.Color;
						modelView.GridFontColor = color.ToArgb();
					}
				}
			}
			catch (Exception ex)
			{
				UI.ShowError(this, ex);
			}
		}

		private void OnFontDialogApply(object objDialog, System.EventArgs e)
		{
			FontDialog dlg = objDialog as FontDialog;
			modelView.GridFont = dlg.Font;
			Color color = dlg.Color;
			modelView.GridFontColor = color.ToArgb();
			RaiseApplyProperties(false);
		}

		private void RaiseApplyProperties(bool close)
		{
			VPHelper.WaitCursor wc = new VPHelper.WaitCursor();
			try
			{
				ApplyProperties aph = FireApplyProperties;
				if (aph != null)
					aph(modelView, close);
			}
			finally
			{
				wc.Dispose();
			}
		}

		private void OnGridMouseDown(object obj, MouseEventArgs e)
		{
			// Only react to the left mouse button
			if (e.Button == MouseButtons.Left)
			{
				try
				{
					// Get the coordinate where a user has clicked
					int y = e.Y;

					// First group: save the view as the defaults
					if (y <= indicatorListBar.Bounds.Height / indicatorListBar.Groups.Count)
					{
						if (DialogResult.Yes == MessageBox.Show(this, string.Format(UiResources.CyriRaDefaultSet,
								UiResources.CyriRaHistoryReport + UiResources.CyriRaHistoryReportMask3), CyriRaMgr.AppMgr.Instance.GetProductTitle(), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
						{
							SaveChanges();
							CyriRaMgr.ViewMgr.Instance.SetViewAsDefaults(modelView);
						}
					}
					// Second group: restore the saved defaults
					else if (y <= 2 * indicatorListBar.Bounds.Height / indicatorListBar.Groups.Count)
					{
						if (DialogResult.Yes == MessageBox.Show(this, string.Format(UiResources.CyriRaDefaultRestore,
								UiResources.CyriRaHistoryReport + UiResources.CyriRaHistoryReportMask3), CyriRaMgr.AppMgr.Instance.GetProductTitle(), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
						{
							CyriRaMgr.ViewMgr.Instance.ResetViewToDefaults(modelView);
							RefreshControlStates();
							NotifyVisibleGrids();
						}
					}
					// last case
					else
					{
						if (DialogResult.Yes == MessageBox.Show(this, string.Format(UiResources.CyriRaFactoryRestore,
								UiResources.CyriRaHistoryReport), CyriRaMgr.AppMgr.Instance.GetProductTitle(), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
						{
							CyriRaMgr.ViewMgr.Instance.ResetDefault(modelView.IndicatorType);
							CyriRaMgr.ViewMgr.Instance.ResetViewToDefaults(modelView);
							RefreshControlStates();
							NotifyVisibleGrids();
						}
					}
				}
				catch (System.Exception ex)
				{
					UI.ShowError(this, ex);
				}
				// Finish operation
				addIndicatorDropDown.CloseUp();
			}
		}
	}
}
