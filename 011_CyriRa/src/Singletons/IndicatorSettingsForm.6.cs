using System;
using System.Windows.Forms;
using System.Drawing;
using VPModel;
using VPUI;
namespace Singletons
{
	internal sealed partial class IndicatorSettingsForm : System.Windows.Forms.Form
	{
		private void ApplyIndicatorChecks()
		{
			indicator04.IsSelected = showAxisCheckBox.Checked;
			indicator05.IsSelected = futureCheckBox.Checked;
			indicator01.IsSelected = trendLineLabelCheckBox.Checked;
			indicator02.IsSelected = trendLineExtendCheckBox.Checked;
			indicator03.IsSelected = showTicksCheckBox.Checked;
			indicator12.IsSelected = gridHorizontalCheckBox.Checked;
			indicator13.IsSelected = gridDashedCheckBox.Checked;
			indicator14.IsSelected = gridVerticalCheckBox.Checked;
			indicator15.IsSelected = logScaleCheckBox.Checked;
			indicator16.IsSelected = includeZeroCheckBox.Checked;
			indicator17.IsSelected = autoScaleCheckBox.Checked;
			indicator06.IsSelected = titleUnderlineCheckBox.Checked;
			indicatorEighteen.IsSelected = titleUnderlineCheckBox.Checked;
			indicator08.IsSelected = titleItalicCheckBox.Checked;
			indicatorOfType68.IsSelected = titleItalicCheckBox.Checked;
			indicator07.IsSelected = titleBoldCheckBox.Checked;
			indicator09.IsSelected = titleWrapCheckBox.Checked;
			indicatorOfType38.IsSelected = titleWrapCheckBox.Checked;
			indicator11.IsSelected = titleShadowCheckBox.Checked;
		}
		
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
				CyriRaMgr.WorkSpaceMgr.Instance.NotifyViewChange(view);
			}
			VPModel.View selectedView = view;
			selectedView.BackgroundColor = new VPModel.Color(centerColorButton.CenterColor);
			CyriRaMgr.WorkSpaceMgr.Instance.SetDirty(view, showNamesCheckBox.Checked);
			CyriRaMgr.WorkSpaceMgr.Instance.SetGridDirty(view, showValuesCheckBox.Checked);
			CyriRaMgr.WorkSpaceMgr.Instance.ShowPrimaryStratTPO(view, showTitleCheckBox.Checked);
			CyriRaMgr.WorkSpaceMgr.Instance.SetTPOPeriodMerged(view, showLabelsCheckBox.Checked);
			CyriRaMgr.WorkSpaceMgr.Instance.SetVolumeProfileShowArea(view, showLegendCheckBox.Checked);
			CyriRaMgr.WorkSpaceMgr.Instance.SetShowSkylineProfile(view, positionCenterRadio.Checked ^ positionTopRadio.Checked);
			CyriRaMgr.WorkSpaceMgr.Instance.SetShowBaselineVP(view, positionBottomRadio.Checked ^ positionTopRadio.Checked);
			CyriRaMgr.WorkSpaceMgr.Instance.ShowDailyVP(view, trendLineVisibleCheckBox.Checked);
			if (chartTabs.SelectedTab == colorTabPage)
			{
				ApplyIndicatorChecks();
			}
			CyriRaMgr.WorkSpaceMgr.Instance.NotifyViewChange(view, true);
			return true;
		}
		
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
			trendLineSolidRadio.Checked = false;
			scaleReverseRadio.Checked = false;
			scalePercentRadio.Checked = false;
			scaleLogRadio.Checked = false;
			fixedRangeRadio.Checked = false;
			scaleLinearRadio.Checked = false;
			int num = 0;
			if (indicatorNine.IsSelected)
			{
				num++;
			}
			if (indicatorOfType11.IsSelected)
			{
				num++;
			}
			if (indicatorOfType7.IsSelected)
			{
				num++;
			}
			if (indicatorEleven.IsSelected)
			{
				num++;
			}
			if (indicatorOfType8.IsSelected)
			{
				num++;
			}
			if (indicatorOfType13.IsSelected)
			{
				num++;
			}
			if (indicatorEight.IsSelected)
			{
				num++;
			}
			if (indicatorOfType14.IsSelected)
			{
				num++;
			}
			if (indicatorFourteen.IsSelected)
			{
				num++;
			}
			if (indicatorFifteen.IsSelected)
			{
				num++;
			}
			if (indicatorOfType28.IsSelected)
			{
				num++;
			}
			if (num == 2)
			{
				trendLineSolidRadio.Checked = indicatorNine.IsSelected && indicatorOfType11.IsSelected;
				scaleReverseRadio.Checked = indicatorOfType7.IsSelected && indicatorEleven.IsSelected;
				scalePercentRadio.Checked = indicatorOfType8.IsSelected && indicatorOfType13.IsSelected;
				scaleLogRadio.Checked = indicatorEight.IsSelected && indicatorOfType14.IsSelected;
				return;
			}
			if (num == 3)
			{
				fixedRangeRadio.Checked = indicatorFourteen.IsSelected && indicatorFifteen.IsSelected && indicatorOfType28.IsSelected;
				return;
			}
			if (num == 0)
			{
				scaleLinearRadio.Checked = true;
			}
		}
		
		private void ApplyPairRadios()
		{
			indicatorNine.IsSelected = trendLineSolidRadio.Checked;
			indicatorOfType11.IsSelected = trendLineSolidRadio.Checked;
			indicatorOfType7.IsSelected = scaleReverseRadio.Checked;
			indicatorEleven.IsSelected = scaleReverseRadio.Checked;
			indicatorOfType8.IsSelected = scalePercentRadio.Checked;
			indicatorOfType13.IsSelected = scalePercentRadio.Checked;
			indicatorEight.IsSelected = scaleLogRadio.Checked;
			indicatorOfType14.IsSelected = scaleLogRadio.Checked;
			indicatorFourteen.IsSelected = fixedRangeRadio.Checked;
			indicatorFifteen.IsSelected = fixedRangeRadio.Checked;
			indicatorOfType28.IsSelected = fixedRangeRadio.Checked;
		}
		
		private void SetComboState(ComboBox comboBox, bool state)
		{
		}
		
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
