/*
 * Rebuilds the indicator chart's series from the view's bars. After picking the trend series, it
 * shows the overlapping series of visible indicators, then walks every bar to add candle and
 * per-indicator values plus a date label, and adds one extra slot after the last real bar for the
 * two strength lines. A band fill between the market-strength and buyer/seller-strength lines is
 * turned on only when both lines are visible; then bar series are updated and each visible series
 * is refreshed. The cursor's change handler is detached for the whole rebuild and reattached on
 * both exits. A helper pads a value range, and a handler copies the chart to the clipboard.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CyriRa;
using VPModel;
using VPUI;
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;

namespace Singletons
{
    internal sealed partial class IndicatorChartTab : CyriRa.TabView
    {
        private void RefreshIndicatorSeries()
        {
            // Detached first so the rebuild below cannot invoke OnCursorChanged; both the early
            // return and the end of the method reattach it, and any new exit path must do the
            // same.
            this.cursorTool.Change -= new Steema.TeeChart.Tools.CursorChangeEventHandler(OnCursorChanged);
            this.SelectTrendSeries();
            // With no selected indicator nothing is rebuilt, but the handler is still reattached
            // before returning so the cursor keeps responding.
            if (this.selectedIndicator == null)
            {
                this.cursorTool.Change += new Steema.TeeChart.Tools.CursorChangeEventHandler(OnCursorChanged);
                return;
            }
            // First pass: only indicators that are visible and pass both IsIndicatorVisible and
            // ShowOverlappingSeries have their own series and each sub-line's series shown;
            // entries whose Tag is not a TeeChart Series are skipped.
            foreach (VPModel.EIndicatorUnit unit in this.indicatorsByUnit.Keys)
            {
                foreach (VPModel.ChartIndicator indicator in this.indicatorsByUnit[unit].Keys)
                {
                    if (indicator.IsVisible)
                    {
                        if (this.IsIndicatorVisible(indicator))
                        {
                            if (VPUI.VPTeeChart.ShowOverlappingSeries(indicator.Indicator))
                            {
                                Steema.TeeChart.Styles.Series series = indicator.Tag as Steema.TeeChart.Styles.Series;
                                if (series != null)
                                {
                                    VPUI.VPTeeChart.ShowTeeChartSeries(series);
                                }
                                foreach (VPModel.ChartIndicator subLine in this.indicatorsByUnit[unit][indicator].SubLines)
                                {
                                    Steema.TeeChart.Styles.Series series2 = subLine.Tag as Steema.TeeChart.Styles.Series;
                                    if (series2 != null)
                                    {
                                        VPUI.VPTeeChart.ShowTeeChartSeries(series2);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // lastIndex is the last bar that is not a substitute, found by stepping back from the
            // end. The loop stops at 0, so index 0 is kept even when it is a substitute. Example:
            // 5 bars where bars 3 and 4 are substitutes gives lastIndex 2.
            int lastIndex = this.View.ViewableData.Count - 1;
            while (lastIndex > 0 && this.View.ViewableData.Values[lastIndex].IsSubstitute)
            {
                lastIndex--;
            }

            for (int index = 0; index < this.View.ViewableData.Count; index++)
            {
                VPModel.ContractData contractData = this.View.ViewableData.Values[index];
                // Candle points use the bar's position as X, matching the order in which date
                // labels are added at the end of each iteration.
                if (this.candleIndicator.IsVisible)
                {
                    Steema.TeeChart.Styles.Candle candle = this.candleIndicator.Tag as Steema.TeeChart.Styles.Candle;
                    candle.AddCandle(index, contractData.OpenPrice, contractData.HighPrice, contractData.LowPrice, contractData.ClosePrice);
                }
                // Every enum value is tried in declaration order and only those present in
                // ChartIndicators are plotted. The outer switch skips by the indicator's own type,
                // while the inner switch dispatches on the dictionary key.
                foreach (VPModel.EIndicatorType eIndicatorType in Enum.GetValues(typeof(VPModel.EIndicatorType)))
                {
                    if (this.View.Chart.ChartIndicators.ContainsKey(eIndicatorType))
                    {
                        VPModel.ChartIndicator chartIndicator = this.View.Chart.ChartIndicators[eIndicatorType];
                        switch (chartIndicator.Indicator.IndicatorType)
                        {
                        case VPModel.EIndicatorType.NoIndicator:
                        case VPModel.EIndicatorType.Close:
                            break;
                        default:
                        {
                            Steema.TeeChart.Styles.Series series3 = chartIndicator.Tag as Steema.TeeChart.Styles.Series;
                            if (series3 != null)
                            {
                                // double.MinValue is the same sentinel that ExpandRange treats as
                                // a missing value.
                                VPUI.VPTeeChart.ClearTeeChartValues(series3, double.MinValue);
                            }
                            double pValue;
                            try
                            {
                                switch (eIndicatorType)
                                {
                                case VPModel.EIndicatorType.Open:
                                    this.MarkSeriesValue(chartIndicator, index, contractData.OpenPrice);
                                    break;
                                case VPModel.EIndicatorType.High:
                                    this.MarkSeriesValue(chartIndicator, index, contractData.HighPrice);
                                    break;
                                case VPModel.EIndicatorType.Low:
                                    this.MarkSeriesValue(chartIndicator, index, contractData.LowPrice);
                                    break;
                                case VPModel.EIndicatorType.TYPICAL_PRICE:
                                    this.MarkSeriesValue(chartIndicator, index, contractData.GetProp(ECDProp.Typical));
                                    break;
                                case VPModel.EIndicatorType.WEIGHTED_PRICE:
                                    this.MarkSeriesValue(chartIndicator, index, contractData.WeightedPrice);
                                    break;
                                case VPModel.EIndicatorType.Volume:
                                case VPModel.EIndicatorType.TOTALBOUGHT:
                                case VPModel.EIndicatorType.TOTALSOLD:
                                    // Volume-like values are looked up in the market fact's
                                    // computed values by the bar's date and converted to double.
                                    pValue = Convert.ToDouble(chartIndicator.MarketFact.ComputedValues[contractData.DataDate]);
                                    this.MarkSeriesValue(chartIndicator, index, pValue);
                                    break;
                                // Strength lines are shifted right by one bar: bar i shows the
                                // strength of bar i-1, and bar 0 or a bar following a substitute
                                // gets the double.MinValue sentinel. Bars past lastIndex get no
                                // value at all. With lastIndex 2, bar 0 gets the sentinel, bar 1
                                // gets bar 0's strength, and bar 2 gets bar 1's.
                                case VPModel.EIndicatorType.MarketStrength:
                                    if (index <= lastIndex)
                                    {
                                        if (0 < index && !this.View.ViewableData.Values[index - 1].IsSubstitute)
                                        {
                                            this.MarkSeriesValue(chartIndicator, index, this.View.ViewableData.Values[index - 1].MarketStrength);
                                        }
                                        else
                                        {
                                            this.MarkSeriesValue(chartIndicator, index, double.MinValue);
                                        }
                                    }
                                    break;
                                // Same one-bar shift and sentinel rule as MarketStrength, applied
                                // to buyer/seller strength.
                                case VPModel.EIndicatorType.BuyerSellerStrength:
                                    if (index <= lastIndex)
                                    {
                                        if (0 < index && !this.View.ViewableData.Values[index - 1].IsSubstitute)
                                        {
                                            this.MarkSeriesValue(chartIndicator, index, this.View.ViewableData.Values[index - 1].BuyerSellerStrength);
                                        }
                                        else
                                        {
                                            this.MarkSeriesValue(chartIndicator, index, double.MinValue);
                                        }
                                    }
                                    break;
                                case VPModel.EIndicatorType.QUANTITY:
                                case VPModel.EIndicatorType.OpenInterest:
                                case VPModel.EIndicatorType.CASHFLOW:
                                case VPModel.EIndicatorType.DELTA:
                                case VPModel.EIndicatorType.CUMULATIVE_DELTA:
                                case VPModel.EIndicatorType.BUY_VOLUME:
                                case VPModel.EIndicatorType.SELL_VOLUME:
                                case VPModel.EIndicatorType.IMBALANCE:
                                case VPModel.EIndicatorType.ABSORPTION:
                                case VPModel.EIndicatorType.BID_ASK_RATIO:
                                case VPModel.EIndicatorType.TRADE_COUNT:
                                    // These types pass true as PlotIndicatorValue's last argument;
                                    // every other type falls to the default and passes false.
                                    this.PlotIndicatorValue(chartIndicator, contractData, index, lastIndex, true);
                                    break;
                                default:
                                    this.PlotIndicatorValue(chartIndicator, contractData, index, lastIndex, false);
                                    break;
                                }
                            }
                            catch (System.Exception t)
                            {
                                // A failure for one indicator is wrapped with its name and type
                                // and shown. The loop then moves on to the next indicator and bar
                                // instead of aborting the whole rebuild.
                                VPUI.UI.ShowError(this, new System.Exception(string.Concat(chartIndicator.Indicator.Name, "ERROR_SETTING_FOR_CHARTINDICATOR_VALUE", eIndicatorType.ToString()), t));
                            }
                            break;
                        }
                        }
                    }
                }
                // One label per bar, added in the same order as the X indexes used above.
                this.cursorTool.Series.Labels.Add(contractData.DataDate.ToShortDateString());
            }

            // Because of the one-bar shift, the last real bar's strength has no slot yet. It goes
            // at X = lastIndex + 1, and one extra label, one day after that bar's date, follows
            // all the per-bar labels. With lastIndex 2, the strength values land at X 3.
            VPModel.ContractData lastContract = this.View.ViewableData.Values[lastIndex];
            this.cursorTool.Series.Labels.Add(lastContract.DataDate.AddDays(1.0).ToShortDateString());
            // The bar here can only be a substitute when the backward scan reached index 0; in
            // that case no extra strength points are added.
            if (!lastContract.IsSubstitute)
            {
                this.MarkSeriesValue(this.View.Chart.ChartIndicators[VPModel.EIndicatorType.MarketStrength], lastIndex + 1, lastContract.MarketStrength);
                this.MarkSeriesValue(this.View.Chart.ChartIndicators[VPModel.EIndicatorType.BuyerSellerStrength], lastIndex + 1, lastContract.BuyerSellerStrength);
            }
            // The band fills the area between the two strength lines, using the market-strength
            // line's pen colour at transparency 97. When either line is hidden, the band is
            // switched off so no fill from an earlier refresh remains.
            if (this.View.Chart.ChartIndicators[VPModel.EIndicatorType.MarketStrength].IsVisible
                && this.View.Chart.ChartIndicators[VPModel.EIndicatorType.BuyerSellerStrength].IsVisible)
            {
                Steema.TeeChart.Styles.FastLine fastLine = this.View.Chart.ChartIndicators[VPModel.EIndicatorType.MarketStrength].Tag as Steema.TeeChart.Styles.FastLine;
                Steema.TeeChart.Styles.FastLine fastLine2 = this.View.Chart.ChartIndicators[VPModel.EIndicatorType.BuyerSellerStrength].Tag as Steema.TeeChart.Styles.FastLine;
                this.bandTool.Active = true;
                this.bandTool.Brush.Color = fastLine.LinePen.Color;
                this.bandTool.Brush.Transparency = 97;
                this.bandTool.Series = fastLine;
                this.bandTool.Series2 = fastLine2;
            }
            else
            {
                this.bandTool.Active = false;
            }
            this.UpdateBarSeries();

            // Final pass uses the same visibility filter as the first pass but without the overlap
            // check. It refreshes every matching series and sub-line series after all values and
            // the band have been set.
            foreach (VPModel.EIndicatorUnit unit in this.indicatorsByUnit.Keys)
            {
                foreach (VPModel.ChartIndicator indicator in this.indicatorsByUnit[unit].Keys)
                {
                    if (indicator.IsVisible)
                    {
                        if (this.IsIndicatorVisible(indicator))
                        {
                            Steema.TeeChart.Styles.Series series = indicator.Tag as Steema.TeeChart.Styles.Series;
                            if (series != null)
                            {
                                VPUI.VPTeeChart.RefreshTeeChartSeries(series);
                            }
                            foreach (VPModel.ChartIndicator subLine in this.indicatorsByUnit[unit][indicator].SubLines)
                            {
                                Steema.TeeChart.Styles.Series series2 = subLine.Tag as Steema.TeeChart.Styles.Series;
                                if (series2 != null)
                                {
                                    VPUI.VPTeeChart.RefreshTeeChartSeries(series2);
                                }
                            }
                        }
                    }
                }
            }
            this.cursorTool.Change += new Steema.TeeChart.Tools.CursorChangeEventHandler(OnCursorChanged);
        }

        /// <summary>
        /// Only copies the chart to the clipboard; no series are rebuilt here.
        /// </summary>
        private void OnRefreshRequested(object sender, System.EventArgs e)
        {
            this.CopyChartToClipboard();
        }

        /// <summary>
        /// Pads a value range by 3% of its span on each side, after filling in a missing end; plus
        /// or minus double.MaxValue mark an end as missing. Examples: 10..20 becomes 9.7..20.3; a
        /// missing low with high 50 gives 50..50; both ends missing give 0..0.
        /// </summary>
        private void ExpandRange(ref double low, ref double high)
        {
            bool hasLow = low != -1.7976931348623157E+308 && low != 1.7976931348623157E+308;
            bool hasHigh = high != -1.7976931348623157E+308 && !(high == 1.7976931348623157E+308);
            if (!hasLow)
            {
                // A missing low takes the high, or 0 when both ends are missing. A missing high
                // then takes the possibly filled low, so a one-sided range collapses to a single
                // point.
                low = (hasHigh ? high : 0.0);
            }
            if (!hasHigh)
            {
                high = low;
            }
            // A zero span gives a zero margin, so a collapsed range stays a single point rather
            // than gaining padding.
            double margin = (high - low) * 0.03;
            low -= margin;
            high += margin;
        }
    }
}
