/*
 * Event handlers that copy values from thickness combos, color buttons and a font dialog into the
 * selected trend lines, the selected chart indicator or the view. Trend-line handlers walk every
 * selected item of trendLineList and read the CustomTrendLine from each item's Tag. Indicator
 * handlers act on GetSelectedIndicator and then call UpdateIndicatorItems. Thickness combos are
 * zero-based while widths start at 1, so combo index i maps to width i+1 and back. All handlers
 * except ShowStartPoint and ShowEndPoint catch exceptions and report them through
 * VPUI.UI.ShowError.
 */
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
				global::System.Collections.IEnumerator enumerator = this.trendLineList.SelectedItems.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						global::System.Windows.Forms.ListViewItem listViewItem = (global::System.Windows.Forms.ListViewItem)enumerator.Current;
						// If a Tag is not a CustomTrendLine, the next line throws and the catch
						// reports it; items earlier in the loop keep their new width.
						VPModel.CustomTrendLine customTrendLine = listViewItem.Tag as VPModel.CustomTrendLine;
						// Index 0 gives width 1, index 2 gives width 3.
						customTrendLine.Width = this.trendLineThicknessCombo.SelectedIndex + 1;
						// Sub-item 2 is the list column that shows the width.
						global::System.Windows.Forms.ListViewItem.ListViewSubItem listViewSubItem = listViewItem.SubItems[2];
						int thickness = customTrendLine.Width;
						listViewSubItem.Text = thickness.ToString();
					}
				}
				finally
				{
					// Disposes the enumerator if it supports it, the same cleanup a foreach would
					// do.
					global::System.IDisposable disposable = enumerator as global::System.IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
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
				global::System.Collections.IEnumerator enumerator = this.trendLineList.SelectedItems.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						global::System.Windows.Forms.ListViewItem listViewItem = (global::System.Windows.Forms.ListViewItem)enumerator.Current;
						CustomTrendLine customTrendLine = listViewItem.Tag as CustomTrendLine;
						global::System.Drawing.Color color = this.trendLineColorButton.CenterColor;
						// The color is stored as a packed ARGB int.
						customTrendLine.Color = color.ToArgb();
						listViewItem.SubItems[1].Text = VPUI.UI.GetColorName(this.trendLineColorButton.CenterColor);
						// Refills the thickness combo in the new color and selects width minus
						// one, so a width of 3 selects index 2.
						this.trendLineThicknessCombo.FillItems(this.trendLineColorButton.CenterColor, customTrendLine.Width - 1);
					}
				}
				finally
				{
					global::System.IDisposable disposable = enumerator as global::System.IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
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
					// The combo index plus one becomes the indicator's line width.
					chartIndicator.LineWidth = this.lineThicknessCombo.SelectedIndex + 1;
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
					chartIndicator.Color = color.ToArgb();
					// Redraws the thickness items in the new color and keeps the current width
					// selected at LineWidth - 1.
					this.lineThicknessCombo.FillItems(this.centerColorButton2.CenterColor, chartIndicator.LineWidth - 1);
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
				// The start point's Y value is formatted by the contract's market.
				this.endValueBox.Text = this.View.Contract.Market.GetDisplayString(null, customTrendLine.StartY);
			}
		}

		private void ShowEndPoint(object c, EventArgs e)
		{
			this.SetComboState(this.endLineThicknessCombo, false);
			CustomTrendLine customTrendLine = this.GetSelectedTrendLine();
			if (customTrendLine != null)
			{
				string ocValueNA;
				// An EndX of DateTime.MinValue shows the not-available text; otherwise EndY is
				// formatted by the market.
				ocValueNA = (((global::System.DateTime.MinValue) == customTrendLine.EndX) ? UiResources.OCValueNA : this.view.Contract.Market.GetDisplayString(null, customTrendLine.EndY));
				this.endDateTextBox.Text = ocValueNA;
			}
		}

		private void ChooseTrendLineFont(object c, EventArgs e)
		{
			try
			{
				// The sender is expected to be the FontDialog; any other sender makes fontDialog
				// null, and the next line throws into the catch.
				global::System.Windows.Forms.FontDialog fontDialog = c as global::System.Windows.Forms.FontDialog;
				this.view.Font = fontDialog.Font;
				VPModel.View view = this.view;
				global::System.Drawing.Color color = fontDialog.Color;
				// The view keeps the font color as a packed ARGB int.
				view.FontColor = color.ToArgb();
				this.ApplyWithWaitCursor(false);
			}
			catch (global::System.Exception ex)
			{
				VPUI.UI.ShowError(this, ex);
			}
		}
	}
}
