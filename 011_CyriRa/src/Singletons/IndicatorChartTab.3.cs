/*
 * Handles the chart tab's events: it prepares the right-click menu, tracks the bar under the
 * cursor, turns indicators on from function keys, and keeps the chart in step with tab activation,
 * layout and size. The chart control ce2cdf71bc61a774780dd0af259094985 is enabled on activation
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
                // ce480a431a52c7e45468b84fe4825ad73 follows the chart's Enabled state, and this
                // runs before the cancel check so it is set even when the menu does not open.
                this.ce480a431a52c7e45468b84fe4825ad73.Enabled = this.ce2cdf71bc61a774780dd0af259094985.Enabled;

                // TabOrientation is cast to int and compared with 6; only that value counts as
                // tiled, and it decides which of the two layout items below is shown.
                bool tabsTiled = 6 == (int)FormMain.Instance.UltraTabbedMdiManager.TabGroupSettings.TabOrientation;
                this.cf1bd9530159ee687659b9ea566480528.Visible = !tabsTiled;
                this.c38bc46bf27fc6ccd202e777554fcd79a.Visible = tabsTiled;

                // A chart without data, or one left disabled by deactivation, cancels the menu
                // entirely.
                if (!this.ce2cdf71bc61a774780dd0af259094985.Enabled)
                {
                    e.Cancel = true; // cancel if viewport is not active
                    return;
                }

                // Deleting needs a selected trend line, and the same flag is the first condition
                // for enabling the link item below.
                bool bDelete = this.ccf84d3e50bb0f94fdb3ccaa185340a3f.HasSelectedLine;
                this.c7494f6f000bddf1db00c36edbfb02227.Enabled = bDelete;

                this.c32303cf6d55fac24a309ef9429759ce8.Checked = DisableLineDrawing;
                this.c78e599f13abc5323707b5bb09f58cf22.Checked = this.ccf84d3e50bb0f94fdb3ccaa185340a3f.IsSelectedLineOpportunityActive;

                // The link item is enabled only when a line is selected and can be linked, and
                // either the tool is within bounds or the item was already enabled before this
                // line ran.
                this.c78e599f13abc5323707b5bb09f58cf22.Enabled = bDelete && (this.ccf84d3e50bb0f94fdb3ccaa185340a3f.CanLinkSelectedLine() && (!this.ccf84d3e50bb0f94fdb3ccaa185340a3f.IsToolOutOfBounds() || this.c78e599f13abc5323707b5bb09f58cf22.Enabled));

                // The same helper is applied to four link items, each paired with its indicator
                // type.
                this.UpdateLinkMenuItem(this.c35863d921ed793062e9bba0d28e1f517, EIndicatorType.BD_Indicator);
                this.UpdateLinkMenuItem(this.c53f36539a097b885f86d61197215cb13, EIndicatorType.Ask_Volume);
                this.UpdateLinkMenuItem(this.c1b3a544293500b1e5b400b131f5a183f, EIndicatorType.CD_Indicator);
                this.UpdateLinkMenuItem(this.ca6e301ff6d86668d041118ca5da209b1, EIndicatorType.Bid_Volume);

                // These two items are hidden every time the menu opens, whatever they were set to
                // elsewhere.
                this.c9fd6a6543dd195119591c7fe9b7dbf09.Visible = false;
                this.c7369d1aeb1d0fe1e37d9467c5ea6105c.Visible = false;
            }
            catch (Exception ex)
            {
                UI.ShowError(this, ex);
            }
        }     
        
        private void OnCursorChanged(object sender, CursorChangeEventArgs e)
        {           
            // With no series bound to c5ccbb7d0aff8d040b9b306ec180157fd there is nothing to
            // hit-test, so neither bar field is updated.
            if (this.c5ccbb7d0aff8d040b9b306ec180157fd.Series == null) {
                return;
            }

          if (null != e)
          {
            // If the cursor's y lies outside the primary series' axis, every enabled, visible
            // indicator whose axis contains y is passed to SelectSeries; the loop does not stop at
            // the first match.
            if (!this.IsValueInAxisRange(this.c5ccbb7d0aff8d040b9b306ec180157fd.Series, e.y))
            {
              foreach (var unit in this.c741a39ef991c638cab4501aa2a761676.Keys)
              {
                foreach (var cind in this.c741a39ef991c638cab4501aa2a761676[unit].Keys)
                {
                  if (!cind.Enabled)
                  {
                    continue;
                  }
                  if (this.IsIndicatorVisible(cind))
                  {
                    var series = cind.Series as Series;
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
          int xPix = Convert.ToInt32(this.c5ccbb7d0aff8d040b9b306ec180157fd.XValue);
          int prevIndex = xPix - 1;

          // The current bar is cleared first, so an out-of-range position leaves it null rather
          // than stale.
          this.c6e09e7ed5f95dcd590e4f84749b63f13 = null;

          if (xPix >= 0 && xPix < this.View.Data.Count)
          {
            // Example: with xPix 10, if CurrentDate is earlier than the key at position 10 and is
            // itself in Data, the current bar is Data[CurrentDate]. The previous bar is then
            // looked up by its Time minus one day instead of at position 9. If CurrentDate is not
            // in Data, the current bar stays null.
            if (this.View.CurrentDate < this.View.Data.Keys[xPix])
            {
              if (this.View.Data.ContainsKey(this.View.CurrentDate))
              {
                this.c6e09e7ed5f95dcd590e4f84749b63f13 = this.View.Data[this.View.CurrentDate];
                DateTime prevKey = this.c6e09e7ed5f95dcd590e4f84749b63f13.Time;
                prevIndex = this.View.Data.IndexOfKey(prevKey.AddDays(-1d));
              }
            }
            else
            {
              this.c6e09e7ed5f95dcd590e4f84749b63f13 = this.View.Data.Values[xPix];
            }
          }

          // The previous bar is also cleared. A negative IndexOfKey result, or xPix 0 giving -1,
          // fails the range check below and leaves it null. When xPix equals Data.Count, the
          // current bar is null but the previous bar is the last entry.
          this.c21691fd02df2b9b6614d8abacee339a8 = null;

          if (prevIndex >= 0 && prevIndex < this.View.Data.Count)
          {
            this.c21691fd02df2b9b6614d8abacee339a8 = this.View.Data.Values[prevIndex];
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
                this.View.Reset();
                this.ce2cdf71bc61a774780dd0af259094985.Enabled = this.View.HasData;
                this.ce7170e22b02f33f731cc22677ef9b281.Enabled = this.View.HasData;
                // The main window's UI is enabled or disabled to match this chart.
                FormMain.Instance.EnableUI(this.ce2cdf71bc61a774780dd0af259094985.Enabled);

                if (this.ccf84d3e50bb0f94fdb3ccaa185340a3f != null)
                {
                    // Line drawing is re-applied on each activation from DisableLineDrawing, which
                    // may have been toggled while the tab was inactive.
                    this.ccf84d3e50bb0f94fdb3ccaa185340a3f.EnableDrawing(!DisableLineDrawing);
                }

                this.Refresh();

                // Axes are laid out after Refresh, so layout works on the refreshed control.
                this.LayoutAxes();

                if (this.ce2cdf71bc61a774780dd0af259094985.Enabled) {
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
                this.ce2cdf71bc61a774780dd0af259094985.Enabled = false;
                this.ce7170e22b02f33f731cc22677ef9b281.Enabled = false;
            }
        }

        private void friendlyTrendlineChart_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // All drawn lines are removed before the contract is replaced.
                this.ccf84d3e50bb0f94fdb3ccaa185340a3f.RemoveAllLines();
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
                        this.ccf84d3e50bb0f94fdb3ccaa185340a3f.RemoveSelectedTrendLine();
                        return;

                    // shortcuts for turning indicators on and off
                    case Keys.F2:
                        // Modifiers must equal Shift exactly, so Ctrl+Shift+F2 does not toggle.
                        // Plain F2 still breaks and triggers the refresh.
                        if (Keys.Shift == e.Modifiers)
                        {
                            this.View.Settings.Indicators[EIndicatorType.Cumulative_Delta].Enabled = !this.View.Settings.Indicators[EIndicatorType.Cumulative_Delta].Enabled;
                        }
                        break;
                    case Keys.F3:
                        if (Keys.Shift == e.Modifiers)
                        {
                            this.View.Settings.Indicators[EIndicatorType.Net_Volume].Enabled = !this.View.Settings.Indicators[EIndicatorType.Net_Volume].Enabled;
                        }
                        break;
                    case Keys.F4:
                        if (Keys.Shift == e.Modifiers)
                        {
                            this.View.Settings.Indicators[EIndicatorType.Spread].Enabled = !this.View.Settings.Indicators[EIndicatorType.Spread].Enabled;
                        }
                        break;
                    case Keys.F5:
                        if (Keys.Shift == e.Modifiers)
                        {
                            this.View.Settings.Indicators[EIndicatorType.Percent_Change].Enabled = !this.View.Settings.Indicators[EIndicatorType.Percent_Change].Enabled;
                        }
                        else
                        {
                            // ConfigureIndicatorSeries runs before the pair is enabled; F6 to F9
                            // follow the same order.
                            this.ConfigureIndicatorSeries();
                            this.View.Settings.Indicators[EIndicatorType.ORD_VOL].Enabled = true;
                            this.View.Settings.Indicators[EIndicatorType.ORD_VOL_Average].Enabled = true;
                        }
                        break;
                    case Keys.F6:
                        // F6 ignores modifiers, so Shift+F6 behaves like F6.
                        this.ConfigureIndicatorSeries();
                        this.View.Settings.Indicators[EIndicatorType.Volume_Fast].Enabled = true;
                        this.View.Settings.Indicators[EIndicatorType.Trades_Fast].Enabled = true;
                        break;
                    case Keys.F7:
                        if (Keys.Shift == e.Modifiers)
                        {
                            this.View.Settings.Indicators[EIndicatorType.Open_Interest].Enabled = !this.View.Settings.Indicators[EIndicatorType.Open_Interest].Enabled;
                        }
                        else
                        {
                            this.ConfigureIndicatorSeries();
                            this.View.Settings.Indicators[EIndicatorType.Volume_Medium].Enabled = true;
                            this.View.Settings.Indicators[EIndicatorType.Trades_Medium].Enabled = true;
                        }
                        break;
                    case Keys.F8:
                        // Shift+F8 changes no indicator but still reaches the refresh after the
                        // switch.
                        if (Keys.Shift != e.Modifiers)
                        {
                            this.ConfigureIndicatorSeries();
                            this.View.Settings.Indicators[EIndicatorType.Volume_Slow].Enabled = true;
                            this.View.Settings.Indicators[EIndicatorType.Trades_Slow].Enabled = true;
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
                            this.View.Settings.Indicators[EIndicatorType.Range_Fast].Enabled = true;
                            this.View.Settings.Indicators[EIndicatorType.Range_Medium].Enabled = true;
                            this.View.Settings.Indicators[EIndicatorType.Range_Slow].Enabled = true;
                        }
                        break;
                    case Keys.OemPipe:
                        // "|"
                        if (Keys.Shift == e.Modifiers)
                        {
                            this.View.Settings.ShowHighLow = !this.View.Settings.ShowHighLow;
                        }
                        break;
                    default:
                        return;
                }
                this.View.Refresh(true);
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
                if (this.View.Type != ViewType.Daily)
                {
                    if (null != this.View.AnchorData)
                    {
                        this.View.CurrentDate = DateTime.MinValue == this.View.AnchorData.Date ? this.View.LastDate : this.View.AnchorData.Date;
                    }
                }
                // The paint handler is attached each time Load runs.
                this.ce2cdf71bc61a774780dd0af259094985.AfterDraw += new PaintChartEventHandler(this.OnChartPaint);
                this.c7494f6f000bddf1db00c36edbfb02227.Visible = true;
                this.c78e599f13abc5323707b5bb09f58cf22.Visible = true;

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
