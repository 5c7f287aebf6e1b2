/*
 * Copies the state of a settings dialog's controls into a chart view and into indicator visibility
 * flags, and converts between indicator combo boxes and indicator types. SaveSettings validates
 * the form, saves the display range when it is dirty, writes the chart flags, applies the
 * indicator checkboxes only when the color tab is selected, and then notifies the workspace
 * manager. UpdatePairRadios and ApplyPairRadios work in opposite directions: the first derives
 * radio states from which indicators are visible, and the second writes the radios back to those
 * indicators. SelectIndicatorInCombo and GetIndicatorFromCombo share one index order: 0 VWAP, 1
 * MED3, 2 EMA, 3 Rolling1HourStrat.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using VPModel;
using VPUI;
namespace Singletons
{
	internal sealed partial class IndicatorSettingsForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Title underline, italic and wrap each drive two indicators, so the two indicators in
		/// each of those pairs always end with the same visibility.
		/// </summary>
		private void ApplyIndicatorChecks()
		{
			indicator04.IsVisible = showAxisCheckBox.Checked;
			indicator05.IsVisible = futureCheckBox.Checked;
			indicator01.IsVisible = trendLineLabelCheckBox.Checked;
			indicator02.IsVisible = trendLineExtendCheckBox.Checked;
			indicator03.IsVisible = showTicksCheckBox.Checked;
			indicator12.IsVisible = gridHorizontalCheckBox.Checked;
			indicator13.IsVisible = gridDashedCheckBox.Checked;
			indicator14.IsVisible = gridVerticalCheckBox.Checked;
			indicator15.IsVisible = logScaleCheckBox.Checked;
			indicator16.IsVisible = includeZeroCheckBox.Checked;
			indicator17.IsVisible = autoScaleCheckBox.Checked;
			indicator06.IsVisible = titleUnderlineCheckBox.Checked;
			indicatorEighteen.IsVisible = titleUnderlineCheckBox.Checked;
			indicator08.IsVisible = titleItalicCheckBox.Checked;
			indicatorOfType68.IsVisible = titleItalicCheckBox.Checked;
			indicator07.IsVisible = titleBoldCheckBox.Checked;
			indicator09.IsVisible = titleWrapCheckBox.Checked;
			indicatorOfType38.IsVisible = titleWrapCheckBox.Checked;
			indicator11.IsVisible = titleShadowCheckBox.Checked;
		}
		
		/// <summary>
		/// Returns false without writing any chart field when validation fails or the display range
		/// cannot be saved.
		/// </summary>
		private bool SaveSettings()
		{
			if (!Validate())
			{
				return false;
			}
			if (displayRange.IsDirty)
			{
				if (!displayRange.SaveProperties())
				{
					return false;
				}
				// The range change is announced on its own, before the chart fields are written
				// and before the final notification below.
				CyriRaMgr.WorkSpaceMgr.Instance.NotifyViewChange(view);
			}
			VPModel.View selectedView = view;
			selectedView.BackColor = centerColorButton.CenterColor.ToArgb();
			view.Chart.ShowNames = showNamesCheckBox.Checked;
			view.Chart.ShowValues = showValuesCheckBox.Checked;
			view.Chart.ShowTitle = showTitleCheckBox.Checked;
			view.Chart.ShowLabels = showLabelsCheckBox.Checked;
			view.Chart.ShowLegend = showLegendCheckBox.Checked;
			// Traced with one radio checked: top gives horizontal true and vertical true, center
			// gives true and false, and bottom gives false and true.
			view.Chart.PositionHorizontal = positionCenterRadio.Checked ^ positionTopRadio.Checked;
			view.Chart.PositionVertical = positionBottomRadio.Checked ^ positionTopRadio.Checked;
			view.Chart.ShowTrendLines = trendLineVisibleCheckBox.Checked;
			// On any other tab the indicator checkboxes are ignored, and indicator visibility
			// keeps its current values.
			if (chartTabs.SelectedTab == colorTabPage)
			{
				ApplyIndicatorChecks();
			}
			CyriRaMgr.WorkSpaceMgr.Instance.NotifyViewChange(view, true);
			return true;
		}
		
		/// <summary>
		/// The indices here must match GetIndicatorFromCombo. A null indicator clears the
		/// selection, and any type not listed throws.
		/// </summary>
		private void SelectIndicatorInCombo(ComboBox comboBox, Indicator indicator)
		{
			if (indicator != null)
			{
				switch (indicator.IndicatorType)
				{
					case VPModel.EIndicatorType.VWAP:
						comboBox.SelectedIndex = 0;
						break;
					case VPModel.EIndicatorType.MED3:
						comboBox.SelectedIndex = 1;
						break;
					case VPModel.EIndicatorType.EMA:
						comboBox.SelectedIndex = 2;
						break;
					case VPModel.EIndicatorType.Rolling1HourStrat:
						comboBox.SelectedIndex = 3;
						break;
					default:
						throw new Exception();
				}
			}
			else
			{
				comboBox.SelectedItem = null;
			}
		}
		
		private void UpdatePairRadios()
		{
			// All six radios are cleared first. If the visible count is not 0, 2 or 3, or the
			// visible indicators do not form a listed group, every radio stays unchecked.
			trendLineSolidRadio.Checked = false;
			scaleReverseRadio.Checked = false;
			scalePercentRadio.Checked = false;
			scaleLogRadio.Checked = false;
			fixedRangeRadio.Checked = false;
			scaleLinearRadio.Checked = false;
			// Counts how many of the eleven paired indicators are visible.
			int num = 0;
			if (indicatorNine.IsVisible)
			{
				num++;
			}
			if (indicatorOfType11.IsVisible)
			{
				num++;
			}
			if (indicatorOfType7.IsVisible)
			{
				num++;
			}
			if (indicatorEleven.IsVisible)
			{
				num++;
			}
			if (indicatorOfType8.IsVisible)
			{
				num++;
			}
			if (indicatorOfType13.IsVisible)
			{
				num++;
			}
			if (indicatorEight.IsVisible)
			{
				num++;
			}
			if (indicatorOfType14.IsVisible)
			{
				num++;
			}
			if (indicatorFourteen.IsVisible)
			{
				num++;
			}
			if (indicatorFifteen.IsVisible)
			{
				num++;
			}
			if (indicatorOfType28.IsVisible)
			{
				num++;
			}
			if (num == 2)
			{
				// Each pair radio is checked only when its two indicators are the only visible
				// ones. For example, indicatorNine and indicatorOfType11 give a count of 2 and
				// check trendLineSolidRadio, while indicatorNine with indicatorEight also gives 2
				// but checks nothing.
				trendLineSolidRadio.Checked = indicatorNine.IsVisible && indicatorOfType11.IsVisible;
				scaleReverseRadio.Checked = indicatorOfType7.IsVisible && indicatorEleven.IsVisible;
				scalePercentRadio.Checked = indicatorOfType8.IsVisible && indicatorOfType13.IsVisible;
				scaleLogRadio.Checked = indicatorEight.IsVisible && indicatorOfType14.IsVisible;
				return;
			}
			if (num == 3)
			{
				fixedRangeRadio.Checked = indicatorFourteen.IsVisible && indicatorFifteen.IsVisible && indicatorOfType28.IsVisible;
				return;
			}
			if (num == 0)
			{
				scaleLinearRadio.Checked = true;
			}
		}
		
		/// <summary>
		/// scaleLinearRadio drives no indicator, so checking it hides all eleven indicators, which
		/// matches the count of 0 in UpdatePairRadios.
		/// </summary>
		private void ApplyPairRadios()
		{
			indicatorNine.IsVisible = trendLineSolidRadio.Checked;
			indicatorOfType11.IsVisible = trendLineSolidRadio.Checked;
			indicatorOfType7.IsVisible = scaleReverseRadio.Checked;
			indicatorEleven.IsVisible = scaleReverseRadio.Checked;
			indicatorOfType8.IsVisible = scalePercentRadio.Checked;
			indicatorOfType13.IsVisible = scalePercentRadio.Checked;
			indicatorEight.IsVisible = scaleLogRadio.Checked;
			indicatorOfType14.IsVisible = scaleLogRadio.Checked;
			indicatorFourteen.IsVisible = fixedRangeRadio.Checked;
			indicatorFifteen.IsVisible = fixedRangeRadio.Checked;
			indicatorOfType28.IsVisible = fixedRangeRadio.Checked;
		}
		
		private void SetComboState(ComboBox comboBox, bool state)
		{
		}
		
		/// <summary>
		/// Index -1, meaning nothing is selected, yields null. Indices 0 to 3 fetch the matching
		/// indicator from the workspace manager, and any other index throws.
		/// </summary>
		private void GetIndicatorFromCombo(ComboBox comboBox, out Indicator indicator)
		{
			switch (comboBox.SelectedIndex)
			{
				case -1:
					indicator = null;
					break;
				case 0:
					indicator = CyriRaMgr.WorkSpaceMgr.Instance.GetIndicator(VPModel.EIndicatorType.VWAP);
					break;
				case 1:
					indicator = CyriRaMgr.WorkSpaceMgr.Instance.GetIndicator(VPModel.EIndicatorType.MED3);
					break;
				case 2:
					indicator = CyriRaMgr.WorkSpaceMgr.Instance.GetIndicator(VPModel.EIndicatorType.EMA);
					break;
				case 3:
					indicator = CyriRaMgr.WorkSpaceMgr.Instance.GetIndicator(VPModel.EIndicatorType.Rolling1HourStrat);
					break;
				default:
					throw new Exception();
			}
		}

		protected override void Dispose(bool disposing)
		{
			// The components container is disposed only on an explicit dispose, and the base form
			// is disposed in both cases.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

	}
}
