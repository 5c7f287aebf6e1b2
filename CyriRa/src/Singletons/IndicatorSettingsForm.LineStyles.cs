using System;
using System.Collections.Generic;
using VPModel;

namespace Singletons
{
	internal sealed partial class IndicatorSettingsForm : System.Windows.Forms.Form
	{
		private void RenumberTrendLines(object c, EventArgs e)
		{
			try
			{
				global::System.Collections.IEnumerator enumerator = EnumeratorHolder.Invoke(InstanceHolder40.Invoke(this.trendLineList));
				try
				{
					while (SingletonHolder0976.Invoke(enumerator))
					{
						global::System.Windows.Forms.ListViewItem listViewItem = (global::System.Windows.Forms.ListViewItem)SentinelEighty.Invoke(enumerator);
						VPModel.CustomTrendLine customTrendLine = InstanceHolder1012.Invoke(listViewItem) as VPModel.CustomTrendLine;
						InstanceHolder0182.Invoke(customTrendLine, SingletonHolder080.Invoke(this.trendLineThicknessCombo) + 1);
						global::System.Windows.Forms.ListViewItem.ListViewSubItem listViewSubItem = InstanceHolder0682.Invoke(SingletonHolder0903.Invoke(listViewItem), 2);
						int thickness = InstanceHolder0426.Invoke(customTrendLine);
						InstanceHolder1185.Invoke(listViewSubItem, SingletonHolder0496.InvokeRef(ref thickness));
					}
				}
				finally
				{
					global::System.IDisposable disposable = enumerator as global::System.IDisposable;
					if (disposable != null)
					{
						SingletonHolder0826.Invoke(disposable);
					}
				}
			}
			catch (global::System.Exception ex)
			{
				VPUI.UI.ShowError(this, ex);
			}
		}

		private void ApplyTrendLineColors(object c, EventArgs e)
		{
			try
			{
				global::System.Collections.IEnumerator enumerator = EnumeratorHolder.Invoke(InstanceHolder40.Invoke(this.trendLineList));
				try
				{
					while (SingletonHolder0976.Invoke(enumerator))
					{
						global::System.Windows.Forms.ListViewItem listViewItem = (global::System.Windows.Forms.ListViewItem)SentinelEighty.Invoke(enumerator);
						CustomTrendLine customTrendLine = InstanceHolder1012.Invoke(listViewItem) as CustomTrendLine;
						global::System.Drawing.Color color = this.trendLineColorButton.CenterColor;
						TrendLineColorHolder.Invoke(customTrendLine, SingletonHolder0914.InvokeRef(ref color));
						InstanceHolder1185.Invoke(InstanceHolder0682.Invoke(SingletonHolder0903.Invoke(listViewItem), 1), VPUI.UI.GetColorName(this.trendLineColorButton.CenterColor));
						this.trendLineThicknessCombo.FillItems(this.trendLineColorButton.CenterColor, InstanceHolder0426.Invoke(customTrendLine) - 1);
					}
				}
				finally
				{
					global::System.IDisposable disposable = enumerator as global::System.IDisposable;
					if (disposable != null)
					{
						SingletonHolder0826.Invoke(disposable);
					}
				}
			}
			catch (global::System.Exception ex)
			{
				VPUI.UI.ShowError(this, ex);
			}
		}

		private void DrawIndicatorColorItem(object c, global::System.Windows.Forms.DrawItemEventArgs e)
		{
			try
			{
				this.lineThicknessCombo.OnDrawItem(c, e);
			}
			catch (global::System.Exception ex)
			{
				VPUI.UI.ShowError(this, ex);
			}
		}

		private void MoveIndicatorUp(object c, EventArgs e)
		{
			try
			{
				VPModel.ChartIndicator chartIndicator = this.GetSelectedIndicator();
				if (chartIndicator != null)
				{
					SingletonHolder088.Invoke(chartIndicator, SingletonHolder080.Invoke(this.lineThicknessCombo) + 1);
					this.UpdateIndicatorItems();
				}
			}
			catch (global::System.Exception ex)
			{
				VPUI.UI.ShowError(this, ex);
			}
		}

		private void ApplyIndicatorColor(object c, EventArgs e)
		{
			try
			{
				VPModel.ChartIndicator chartIndicator = this.GetSelectedIndicator();
				if (chartIndicator != null)
				{
					global::System.Drawing.Color color = this.centerColorButton2.CenterColor;
					SingletonHolder0843.Invoke(chartIndicator, SingletonHolder0914.InvokeRef(ref color));
					this.lineThicknessCombo.FillItems(this.centerColorButton2.CenterColor, SentinelHolder099.Invoke(chartIndicator) - 1);
					this.UpdateIndicatorItems();
				}
			}
			catch (global::System.Exception ex)
			{
				VPUI.UI.ShowError(this, ex);
			}
		}

		private void ShowStartPoint(object c, EventArgs e)
		{
			this.SetComboState(this.startLineThicknessCombo, true);
			CustomTrendLine customTrendLine = this.GetSelectedTrendLine();
			if (customTrendLine != null)
			{
				Sentinel125.Invoke(this.endValueBox, InstanceHolder107.Invoke(SentinelOneHundredTen.Invoke(InstanceHolder1355.Invoke(this.View)), null, InstanceHolder1062.Invoke(customTrendLine)));
			}
		}

		private void ShowEndPoint(object c, EventArgs e)
		{
			this.SetComboState(this.endLineThicknessCombo, false);
			CustomTrendLine customTrendLine = this.GetSelectedTrendLine();
			if (customTrendLine != null)
			{
				string ocValueNA;
				ocValueNA = (SingletonHolder0793.InvokeRef(global::System.DateTime.MinValue, SentinelHolder117.Invoke(customTrendLine)) ? UiResources.OCValueNA : InstanceHolder107.Invoke(SentinelOneHundredTen.Invoke(InstanceHolder1355.Invoke(this.view)), null, InstanceHolder0644.Invoke(customTrendLine)));
				Sentinel125.Invoke(this.endDateTextBox, ocValueNA);
			}
		}

		private void ChooseTrendLineFont(object c, EventArgs e)
		{
			try
			{
				global::System.Windows.Forms.FontDialog fontDialog = c as global::System.Windows.Forms.FontDialog;
				SingletonHolder1313.Invoke(this.view, SingletonHolder0864.Invoke(fontDialog));
				VPModel.View view = this.view;
				global::System.Drawing.Color color = SingletonHolder0622.Invoke(fontDialog);
				InstanceHolder1163.Invoke(view, SingletonHolder0914.InvokeRef(ref color));
				this.ApplyWithWaitCursor(false);
			}
			catch (global::System.Exception ex)
			{
				VPUI.UI.ShowError(this, ex);
			}
		}
	}
}
