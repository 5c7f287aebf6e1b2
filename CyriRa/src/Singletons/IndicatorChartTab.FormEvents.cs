/*
 * Handles the chart tab's events: it prepares the right-click menu, tracks the bar under the
 * cursor, turns indicators on from function keys, and keeps the chart in step with tab activation,
 * layout and size. The chart control chart is enabled on activation
 * only when the view has data and disabled on deactivation. Its Enabled flag then decides whether
 * the context menu opens at all. Indicator key presses change View.Settings and then refresh and
 * reset the view. Cursor moves store the current and previous bars in two fields for other code to
 * read.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;
using VPModel;
using VPUI;
using CyriRa;

namespace Singletons
{
    /// <summary>
    /// Viewport for the Instrument Pane
    /// </summary>
    internal sealed partial class IndicatorChartTab : TabView
    {
        #region Event handlers

        private void ctxmnuViewport_Opening(System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // propertiesMenuItem follows the chart's Enabled state, and this
                // runs before the cancel check so it is set even when the menu does not open.
                this.propertiesMenuItem.Enabled = this.chart.Enabled;

                // TabOrientation is cast to int and compared with 6; only that value counts as
                // tiled, and it decides which of the two layout items below is shown.
                bool tabsTiled = 6 == (int)FormMain.Instance.UltraTabbedMdiManager.TabGroupSettings.TabOrientation;
                this.maximizeMenuItem.Visible = !tabsTiled;
                this.restoreMenuItem.Visible = tabsTiled;

                // A chart without data, or one left disabled by deactivation, cancels the menu
                // entirely.
                if (!this.chart.Enabled)
                {
                    e.Cancel = true; // cancel if viewport is not active
                    return;
                }

                // Deleting needs a selected trend line, and the same flag is the first condition
                // for enabling the link item below.
                bool bDelete = this.chartSettings.HasSelectedLine;
                this.removeTrendLineMenuItem.Enabled = bDelete;

                this.drawLineMenuItem.Checked = DisableLineDrawing;
                this.opportunityCalculatorMenuItem.Checked = this.chartSettings.IsSelectedLineOpportunityActive;

                // The link item is enabled only when a line is selected and can be linked, and
                // either the tool is within bounds or the item was already enabled before this
                // line ran.
                this.opportunityCalculatorMenuItem.Enabled = bDelete && (this.chartSettings.CanLinkSelectedLine() && (!this.chartSettings.IsToolOutOfBounds() || this.opportunityCalculatorMenuItem.Enabled));

                // The same helper is applied to four link items, each paired with its indicator
                // type.
                this.UpdateLinkMenuItem(this.flatMenuItem, EIndicatorType.High);
                this.UpdateLinkMenuItem(this.rayMenuItem, EIndicatorType.Low);
                this.UpdateLinkMenuItem(this.extendedMenuItem, EIndicatorType.Open);
                this.UpdateLinkMenuItem(this.verticalMenuItem, EIndicatorType.Close);

                // These two items are hidden every time the menu opens, whatever they were set to
                // elsewhere.
                this.placeholderMenuItem1.Visible = false;
                this.placeholderMenuItem2.Visible = false;
            }
            catch (Exception ex)
            {
                UI.ShowError(this, ex);
            }
        }     
        
        private void OnCursorChanged(object sender, CursorChangeEventArgs e)
        {           
            // With no series bound to cursorTool there is nothing to
            // hit-test, so neither bar field is updated.
            if (this.cursorTool.Series == null) {
                return;
            }

          if (null != e)
          {
            // If the cursor's y lies outside the primary series' axis, every enabled, visible
            // indicator whose axis contains y is passed to SelectSeries; the loop does not stop at
            // the first match.
            if (!this.IsValueInAxisRange(this.cursorTool.Series, e.y))
            {
              foreach (var unit in this.indicatorsByUnit.Keys)
              {
                foreach (var cind in this.indicatorsByUnit[unit].Keys)
                {
                  if (!cind.IsVisible)
                  {
                    continue;
                  }
                  if (this.IsIndicatorVisible(cind))
                  {
                    var series = cind.Tag as Series;
                    if (null != series)
                    {
                      if (this.IsValueInAxisRange(series, e.y))
                      {
                        this.SelectSeries(series, cind, e.y);
                      }
                    }
                  }
                }
              }
            }
          }

          // XValue is converted to an integer and used as a position in View.Data, with the
          // previous bar assumed to sit at the position before it.
          int xPix = Convert.ToInt32(this.cursorTool.XValue);
          int prevIndex = xPix - 1;

          // The current bar is cleared first, so an out-of-range position leaves it null rather
          // than stale.
          this.contractData = null;

          if (xPix >= 0 && xPix < this.View.ViewableData.Count)
          {
            // Example: with xPix 10, if CurrentDate is earlier than the key at position 10 and is
            // itself in Data, the current bar is Data[CurrentDate]. The previous bar is then the
            // one before it in Data instead of at position 9. If CurrentDate is not in Data, the
            // current bar stays null.
            if (this.View.CurrentDate < this.View.ViewableData.Keys[xPix])
            {
              if (this.View.ViewableData.ContainsKey(this.View.CurrentDate))
              {
                this.contractData = this.View.ViewableData[this.View.CurrentDate];
                prevIndex = this.View.ViewableData.IndexOfKey(this.View.CurrentDate) - 1;
              }
            }
            else
            {
              this.contractData = this.View.ViewableData.Values[xPix];
            }
          }

          // The previous bar is also cleared. The first bar's position less one, or xPix 0 giving -1,
          // fails the range check below and leaves it null. When xPix equals Data.Count, the
          // current bar is null but the previous bar is the last entry.
          this.previousContract = null;

          if (prevIndex >= 0 && prevIndex < this.View.ViewableData.Count)
          {
            this.previousContract = this.View.ViewableData.Values[prevIndex];
          }
        }

        private void OnSideBySideViewClick(object sender, EventArgs e)
        {
            try
            {
                FormMain.Instance.SwitchView(EViewType.SideBySide);
            }
            catch (Exception ex)
            {
                UI.ShowError(this, ex);
            }
        }

        private void FormViewInstrumentPane_Closed(object sender, FormClosedEventArgs e)
        {
            this.ClearAndReset();
        }
        private void FormViewInstrumentPane_Activated(object sender, EventArgs e)
        {
            // Activation can arrive after disposal; touching the chart then would fail.
            if (this.IsDisposed)
            {
                return;
            }
            try
            {
                this.isActive = true;
                // The view is reset before HasData is read, so the enabled state reflects the
                // reset view.
#if OTHERPRODUCT
                this.View.Reset();
#endif
                this.chart.Enabled = this.View.HasData;
                this.horizontalScrollBar.Enabled = this.View.HasData;
                // The main window's UI is enabled or disabled to match this chart.
                FormMain.Instance.EnableUI(this.chart.Enabled);

                if (this.chartSettings != null)
                {
                    // Line drawing is re-applied on each activation from DisableLineDrawing, which
                    // may have been toggled while the tab was inactive.
                    this.chartSettings.EnableDrawing(!DisableLineDrawing);
                }

                this.Refresh();

                // Axes are laid out after Refresh, so layout works on the refreshed control.
                this.LayoutAxes();

                if (this.chart.Enabled) {
                  this.SetStatusPanels();
                } else {
                  FormMain.Instance.ClearPanels();
                }
            }
            catch (Exception ex)
            {
                // If activation fails, closing this child is re-enabled before the error is shown.
                FormMain.Instance.EnableChildClose(this, true);
                UI.ShowError(this, ex);
            }
        }
        private void FormViewInstrumentPane_Deactivate(object sender, EventArgs e)
        {
            this.isActive = false;
            Infragistics.Win.UltraWinTabbedMdi.MdiTab tab = FormMain.Instance.UltraTabbedMdiManager.TabFromForm(this);

            // Controls are disabled only when the tab is gone, hidden or no longer the active tab.
            // A deactivate while this tab stays active keeps the chart usable and the menu
            // available.
            if (tab == null || tab.Visible == false || tab != FormMain.Instance.UltraTabbedMdiManager.ActiveTab)
            {
                this.chart.Enabled = false;
                this.horizontalScrollBar.Enabled = false;
            }
        }

        private void friendlyTrendlineChart_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // All drawn lines are removed before the contract is replaced.
                this.chartSettings.RemoveAllLines();
                // The dropped object is read with as, so data that is not a Contract is passed on
                // as null.
                Contract c = e.Data.GetData(DataFormats.Serializable) as Contract;
                this.StartReplaceContract(this.View, c);
            }
            catch (Exception ex)
            {
                UI.ShowError(this, ex);
            }
        }
        private void friendlyTrendlineChart_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Keys that break out of the switch end in View.Refresh(true) and Reset. Delete
                // and unlisted keys return early and skip both.
                switch (e.KeyCode)
                {
                    case Keys.Delete:
                        this.chartSettings.RemoveSelectedTrendLine();
                        return;

                    // shortcuts for turning indicators on and off
                    case Keys.F2:
                        // Modifiers must equal Shift exactly, so Ctrl+Shift+F2 does not toggle.
                        // Plain F2 still breaks and triggers the refresh.
                        if (Keys.Shift == e.Modifiers)
                        {
                            this.View.Chart.ChartIndicators[EIndicatorType.Cumulative_Delta].IsVisible = !this.View.Chart.ChartIndicators[EIndicatorType.Cumulative_Delta].IsVisible;
                        }
                        break;
                    case Keys.F3:
                        if (Keys.Shift == e.Modifiers)
                        {
                            this.View.Chart.ChartIndicators[EIndicatorType.Net_Volume].IsVisible = !this.View.Chart.ChartIndicators[EIndicatorType.Net_Volume].IsVisible;
                        }
                        break;
                    case Keys.F4:
                        if (Keys.Shift == e.Modifiers)
                        {
                            this.View.Chart.ChartIndicators[EIndicatorType.Spread].IsVisible = !this.View.Chart.ChartIndicators[EIndicatorType.Spread].IsVisible;
                        }
                        break;
                    case Keys.F5:
                        if (Keys.Shift == e.Modifiers)
                        {
                            this.View.Chart.ChartIndicators[EIndicatorType.Percent_Change].IsVisible = !this.View.Chart.ChartIndicators[EIndicatorType.Percent_Change].IsVisible;
                        }
                        else
                        {
                            // ConfigureIndicatorSeries runs before the pair is enabled; F6 to F9
                            // follow the same order.
                            this.ConfigureIndicatorSeries();
                            this.View.Chart.ChartIndicators[EIndicatorType.ORD_VOL].IsVisible = true;
                            this.View.Chart.ChartIndicators[EIndicatorType.ORD_VOL_Average].IsVisible = true;
                        }
                        break;
                    case Keys.F6:
                        // F6 ignores modifiers, so Shift+F6 behaves like F6.
                        this.ConfigureIndicatorSeries();
                        this.View.Chart.ChartIndicators[EIndicatorType.Volume_Fast].IsVisible = true;
                        this.View.Chart.ChartIndicators[EIndicatorType.Trades_Fast].IsVisible = true;
                        break;
                    case Keys.F7:
                        if (Keys.Shift == e.Modifiers)
                        {
                            this.View.Chart.ChartIndicators[EIndicatorType.OpenInterest].IsVisible = !this.View.Chart.ChartIndicators[EIndicatorType.OpenInterest].IsVisible;
                        }
                        else
                        {
                            this.ConfigureIndicatorSeries();
                            this.View.Chart.ChartIndicators[EIndicatorType.Volume_Medium].IsVisible = true;
                            this.View.Chart.ChartIndicators[EIndicatorType.Trades_Medium].IsVisible = true;
                        }
                        break;
                    case Keys.F8:
                        // Shift+F8 changes no indicator but still reaches the refresh after the
                        // switch.
                        if (Keys.Shift != e.Modifiers)
                        {
                            this.ConfigureIndicatorSeries();
                            this.View.Chart.ChartIndicators[EIndicatorType.Volume_Slow].IsVisible = true;
                            this.View.Chart.ChartIndicators[EIndicatorType.Trades_Slow].IsVisible = true;
                        }
                        break;
                    case Keys.F9:
                        if (Keys.Shift == e.Modifiers)
                        {
                            // Shift+F9 only calls ConfigureIndicatorSeries, without enabling the
                            // range indicators.
                            this.ConfigureIndicatorSeries();
                        }
                        else
                        {
                            this.ConfigureIndicatorSeries();
                            this.View.Chart.ChartIndicators[EIndicatorType.Range_Fast].IsVisible = true;
                            this.View.Chart.ChartIndicators[EIndicatorType.Range_Medium].IsVisible = true;
                            this.View.Chart.ChartIndicators[EIndicatorType.Range_Slow].IsVisible = true;
                        }
                        break;
                    case Keys.OemPipe:
                        // "|"
                        if (Keys.Shift == e.Modifiers)
                        {
                            this.View.Chart.ShowHighLow = !this.View.Chart.ShowHighLow;
                        }
                        break;
                    default:
                        return;
                }
#if OTHERPRODUCT
                this.View.Refresh(true);
#endif
                this.Reset();
            }
            catch (Exception ex)
            {
                UI.ShowError(this, ex);
            }
        }
        private void FormViewInstrumentPane_Load(object sender, EventArgs e)
        {
            try
            {
                // Only non-daily views with anchor data move CurrentDate. An anchor date of
                // DateTime.MinValue falls back to View.LastDate.
#if OTHERPRODUCT
                if (this.View.CurrentViewType != ViewType.Daily)
                {
                    if (null != this.View.AnchorData)
                    {
                        this.View.CurrentDate = DateTime.MinValue == this.View.AnchorData.Date ? this.View.DataEnd : this.View.AnchorData.Date;
                    }
                }
#endif
                // The paint handler is attached each time Load runs.
                this.chart.AfterDraw += new PaintChartEventHandler(this.OnChartPaint);
                this.removeTrendLineMenuItem.Visible = true;
                this.opportunityCalculatorMenuItem.Visible = true;

                this.SetTitle();
            }
            catch (Exception ex)
            {
                UI.ShowError(this, ex);
            }
            finally
            {
                // The main window is told the view has rendered even when loading failed.
                FormMain.Instance.ViewRendered(this);
            }
        }

        private void FormViewInstrumentPane_SizeChanged(object sender, EventArgs e)
        {
            Infragistics.Win.UltraWinTabbedMdi.MdiTab tab = FormMain.Instance.UltraTabbedMdiManager.TabFromForm(this);
            if (tab != null)
            {
                // Axes are laid out only for a tab that exists, on a form that is visible and
                // enabled, with the tab selected or visible.
                if (this.Visible && this.Enabled)
                {
                    if (tab.Selected || tab.Visible)
                    {
                        this.LayoutAxes();
                    }
                }
            }
        }

        private void OnStackedViewClick(object sender, EventArgs e)
        {
            try
            {
                FormMain.Instance.SwitchView(EViewType.Stacked);
            }
            catch (Exception ex)
            {
                UI.ShowError(this, ex);
            }
        }

        #endregion

        #region Methods

        private void RefreshView(bool reset)
        {
            // A reset rebuilds the view state while a plain refresh updates it; the scroll bar is
            // updated after either.
            if (reset)
                this.ResetViewState();
            else
                this.RefreshViewState();

            this.UpdateScrollBar();
        }

        #endregion
    }
}
