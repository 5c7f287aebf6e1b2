/*
 * Handles the indicator settings dialog's form events. On load, it caches the chart's indicator
 * objects into fields and sets checkbox and button states from market availability and
 * background-task status. It then fills the trend line list and picks which row and tab start
 * selected. Key presses go to a toggle handler or a bar-style handler depending on Shift. Choosing
 * an indicator copies its colour and line width into the colour button and thickness combo. Every
 * handler catches exceptions and reports them through UI.ShowError, so none escapes the event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VPUI;
using VPHelper;
using VPModel;
using System.Data.SQLite;
using System.Xml.Serialization;
using System.Xml.Schema;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTabbedMdi;
using CyriRaMgr;
using Utility;

namespace Singletons
{
    internal sealed partial class IndicatorSettingsForm : Form
    {
        private void HandleFormLoad(object sender, EventArgs e)
        {
            try
            {
                // All indicator fields are filled from the current chart before LoadView runs and
                // before any other handler in this file reads the selection.
                indicator01 = view.Chart.ChartIndicators[EIndicatorType.KLineChart];
                indicator02 = view.Chart.ChartIndicators[EIndicatorType.Volume];
                indicator03 = view.Chart.ChartIndicators[EIndicatorType.BuySellChart];
                indicator04 = view.Chart.ChartIndicators[EIndicatorType.WinLossChart];
                indicator05 = view.Chart.ChartIndicators[EIndicatorType.MovingAverage];
                indicatorOfType7 = view.Chart.ChartIndicators[EIndicatorType.BollingerBand];
                indicatorOfType8 = view.Chart.ChartIndicators[EIndicatorType.KDChart];
                indicatorEight = view.Chart.ChartIndicators[EIndicatorType.RSIChart];
                indicatorNine = view.Chart.ChartIndicators[EIndicatorType.BiasChart];
                indicatorOfType11 = view.Chart.ChartIndicators[EIndicatorType.OBVChart];
                indicatorEleven = view.Chart.ChartIndicators[EIndicatorType.WilliamsChart];
                indicatorOfType13 = view.Chart.ChartIndicators[EIndicatorType.MACDChart];
                indicatorOfType14 = view.Chart.ChartIndicators[EIndicatorType.MarketProfile];
                indicator06 = view.Chart.ChartIndicators[EIndicatorType.ZoomChart];
                indicatorEighteen = view.Chart.ChartIndicators[EIndicatorType.BSSummaryTable];
                indicator07 = view.Chart.ChartIndicators[EIndicatorType.ForeigherTable];
                indicator08 = view.Chart.ChartIndicators[EIndicatorType.DealerTable];
                indicatorOfType68 = view.Chart.ChartIndicators[EIndicatorType.DepositoryBSTable];
                indicator09 = view.Chart.ChartIndicators[EIndicatorType.FutureProfitsAndLossesTable];
                indicatorOfType38 = view.Chart.ChartIndicators[EIndicatorType.BSSummaryTableNoDay];
                primaryIndicator = view.Chart.ChartIndicators[EIndicatorType.BSQuotasTable];
                indicatorOfType25 = view.Chart.ChartIndicators[EIndicatorType.QuotasTable];
                indicatorFourteen = view.Chart.ChartIndicators[EIndicatorType.LeverageTable];
                indicatorFifteen = view.Chart.ChartIndicators[EIndicatorType.SliceBSTable];
                indicatorOfType28 = view.Chart.ChartIndicators[EIndicatorType.BidAskTable];
                indicator11 = view.Chart.ChartIndicators[EIndicatorType.OpenPxDiffTable];
                indicator12 = view.Chart.ChartIndicators[EIndicatorType.TotalBuySellRatio];
                indicator13 = view.Chart.ChartIndicators[EIndicatorType.BluePlanet];
                indicator14 = view.Chart.ChartIndicators[EIndicatorType.TailTable];
                indicator15 = view.Chart.ChartIndicators[EIndicatorType.BwTable];
                indicator16 = view.Chart.ChartIndicators[EIndicatorType.RisTable];
                indicator17 = view.Chart.ChartIndicators[EIndicatorType.RocTable];

                // The axis option mirrors the view's CandleTypeAll flag only when futures or
                // stocks are available; otherwise it is forced off whatever the view holds.
                if (AppMgr.Instance.IsFutureAvailable() || AppMgr.Instance.IsStockAvailable())
                {
                    showAxisCheckBox.Checked = view.CandleTypeAll;
                }
                else
                {
                    showAxisCheckBox.Checked = false;
                }

                // The market profile flag applies only to futures, so it is shown unchecked
                // whenever futures are unavailable.
                if (AppMgr.Instance.IsFutureAvailable())
                {
                    futureCheckBox.Checked = view.MarketProfileCandleTypeAll;
                }
                else
                {
                    futureCheckBox.Checked = false;
                }

                LoadView();
                // Restores the last chosen tab from user settings; the trend line loop below can
                // still switch to the trend lines tab.
                chartTabs.SelectedIndex = CyriRa.Properties.Settings.Default.ChartPropertiesTab;

                // Editing trend lines requires three things: more than one MDI child window, no
                // running background task, and another view of the same kind.
                if (CyriRa.FormMain.Instance.MdiChildren.Length > 1)
                {
                    if (!CyriRaMgr.BackgroundTaskList.Instance.IsBusy)
                        editTrendLinesButton.Enabled = CyriRa.FormMain.Instance.HasSameKindOtherViews();
                    else
                        editTrendLinesButton.Enabled = false;
                }
                else
                {
                    editTrendLinesButton.Enabled = false;
                }

                if (!CyriRaMgr.BackgroundTaskList.Instance.IsBusy)
                    busyDropDownButton.Enabled = true;
                else
                    busyDropDownButton.Enabled = false;

                foreach (CustomTrendLine item in view.Chart.CustomTrendLines.Values)
                {
                    int index = view.ViewableData.IndexOfKey(item.StartX);

                    // A line is listed if its start time is a key in the viewable data or either
                    // end time is later than DateTime.MinValue. A line with both times at MinValue
                    // and no matching key is skipped.
                    if (-1 < index || item.StartX > DateTime.MinValue || item.EndX > DateTime.MinValue)
                    {
                        ListViewItem lvi = trendLineList.Items.Add(item.Name);
                        // Two empty sub-items fill the extra columns. Tag keeps the trend line
                        // object so later handlers can get it from the row.
                        lvi.SubItems.Add(string.Empty);
                        lvi.SubItems.Add(string.Empty);
                        lvi.Tag = item;
                        // A row matching the preselected id is selected, and the dialog jumps to
                        // the trend lines tab, overriding the saved tab.
                        if (item.Id == selectedTrendLineId) 
                        {
                            lvi.Selected = true;
                            chartTabs.SelectedIndex = chartTabs.TabPages.IndexOf(trendLinesTab);
                        }
                    }
                }
                // With no preselected id and a non-empty list, the first row is selected.
                // Otherwise, including when an id was given, the properties are loaded with null
                // arguments.
                if (selectedTrendLineId == Guid.Empty && trendLineList.Items.Count > 0)
                    trendLineList.Items[0].Selected = true;
                else
                    LoadTrendLineProperties(null, null);

                UpdateTrendLineItems();


                trendLineList.Visible = true;

                // The start and end thickness combos stay hidden after load; only the general list
                // is made visible.
                startLineThicknessCombo.Visible = false;
                endLineThicknessCombo.Visible = false;
            }
            catch (Exception ex)
            {
                UI.ShowError(this, ex);
            }
        }

        private void HandleKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Modifiers must be exactly Shift, so Ctrl+Shift goes to the bar-style branch.
                // That branch receives KeyData, which keeps the modifier bits, while the toggle
                // branch gets only the key code.
                if (e.Modifiers == Keys.Shift)
                {
                    HandleToggleKey(e.KeyCode);
                }
                else
                {
                    HandleBarStyleKey(e.KeyData);
                }
            }
            catch (Exception ex)
            {
                UI.ShowError(this, ex);
            }
        }

        private void HandleIndicatorSelected(object sender, EventArgs e)
        {
            try
            {
                ChartIndicator chartIndicator = GetSelectedIndicator();

                // With no indicator selected, the colour and thickness controls keep their
                // previous state.
                if (chartIndicator == null)
                {
                    return;
                }

                // The indicator stores its colour as an ARGB integer. Invalidate forces the button
                // to repaint with the new centre colour.
                centerColorButton2.CenterColor = Color.FromArgb(chartIndicator.Color);
                centerColorButton2.Invalidate();
                // The width is cast to int before subtracting one, so a width of 3 passes 2 and a
                // width of 1 passes 0.
                lineThicknessCombo.FillItems(centerColorButton2.CenterColor, (int)chartIndicator.LineWidth - 1);
                lineThicknessCombo.Visible = true;

                statusLabel.Text = "Thickness";
            }
            catch (Exception ex)
            {
                UI.ShowError(this, ex);
            }
        }

    }
}
