/*
 * Draws indicator values onto TeeChart series for the viewable bars of a chart tab and sizes the
 * axes those series use. Per-bar plotting runs PlotIndicatorValue into MarkSeriesValue, which
 * turns missing or out-of-range values into the series' null value or carries the previous point
 * forward. ApplyAxisRange scans the DataFrom to DataTo window through ExpandValueRange to find
 * each axis's bounds. InitCandleSeries configures the candle series for the bar style, then styles
 * every indicator present in the chart. RegisterIndicatorAxis files indicators by unit into
 * indicatorsByUnit, which ClearAndReset empties; AdjustCursorPosition keeps the cursor inside the
 * bottom axis and can snap it vertically.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Collections;
using System.Xml.Serialization;
using System.Collections.Generic;

using VPM = VPModel;

using CyriRa;

using Steema.TeeChart;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;
using Steema.TeeChart.Themes;

namespace Singletons
{
    internal sealed partial class 
IndicatorChartTab 
: TabView
    {
        /// <summary>
        /// Plots one bar's value for an indicator. Nothing is added when index is past lastIndex,
        /// the indicator has no model, it has no computed values, or data carries a date missing
        /// from ComputedValues. A null data still plots, with double.MinValue, and so does a
        /// substitute bar.
        /// </summary>
        private void
        PlotIndicatorValue(VPModel.ChartIndicator indicator, VPModel.ContractData data, int index, int lastIndex, bool redraw)
        {
            if (index <= lastIndex)
            {
                if (null != indicator.Indicator)
                {
                    if (0 < indicator.MarketFact.ComputedValues.Count)
                    {
                        if (null == data || indicator.MarketFact.ComputedValues.ContainsKey(data.DataDate))
                        {
                            // double.MinValue marks "no value" here; MarkSeriesValue maps it to
                            // series.DefaultNullValue.
                            var value = double.MinValue;

                            if (null != data)
                            {
                                if (!data.IsSubstitute)
                                {
                                    value = (double)indicator.MarketFact.ComputedValues[data.DataDate];
                                }
                            }

                            MarkSeriesValue(indicator, index, value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Groups indicators by unit, creating the unit's list on first use; each list stays sorted
        /// by ChartIndicatorTypeComparer, and SortedList.Add throws if the comparer finds an equal
        /// indicator already in that unit.
        /// </summary>
        private void
        RegisterIndicatorAxis(VPModel.ChartIndicator indicator, Axis axis)
        {
            if (false == indicatorsByUnit.ContainsKey(indicator.Indicator.IndicatorUnit))
            {
                indicatorsByUnit.Add(indicator.Indicator.IndicatorUnit, new SortedList<VPModel.ChartIndicator, AxisSubLineGroup>(new ChartIndicatorTypeComparer()));
            }

            indicatorsByUnit[ indicator.Indicator.IndicatorUnit ].Add(indicator, new AxisSubLineGroup(axis));
        }

        /// <summary>
        /// Appends one point at x = index to the series held in the indicator's Tag, and only for a
        /// visible indicator.
        /// </summary>
        private void
        MarkSeriesValue(VPModel.ChartIndicator indicator, int index, double value)
        {
            if (indicator.IsVisible)
            {
                Series series = indicator.Tag as Series;

                // MinValue, NaN and MaxValue all count as missing.
                if ((double.MinValue >= value) || Double.IsNaN(value) || (double.MaxValue <= value))
                {
                    value = series.DefaultNullValue;
                }

                // A missing value repeats the last plotted Y so the line has no gap. On the last
                // viewable bar only the RP and PP types do this. With 10 viewable bars and a last
                // Y of 12.5, a missing value at index 3 adds 12.5; at index 9 it stays null for
                // other types. An empty series keeps the null.
                if (series.DefaultNullValue == value)
                {
                    if (0 < series.Count)
                    {
                        if ((index < (this.View.ViewableData.Count - 1))
                            || ((VPM.EIndicatorType.RP == indicator.Indicator.IndicatorType)
                                || (VPM.EIndicatorType.PP == indicator.Indicator.IndicatorType)))
                        {
                            value = series[series.Count - 1].Y;
                        }
                    }
                }

                // Points still missing are added in Color.Transparent, so they take their x slot
                // but are drawn invisibly.
                if (series.DefaultNullValue == value)
                {
                    series.Add(index, value, Color.Transparent);
                }
                else
                {
                    series.Add(index, value);
                }
            }
        }

        /// <summary>
        /// Widens min and max with the indicator's value on the given date. A ColorLine tag adds
        /// its fixed Value on every date; otherwise the computed value for that date is used if
        /// present. NaN and double.MinValue are skipped, and hidden indicators add nothing.
        /// </summary>
        private void
        ExpandValueRange(VPModel.ChartIndicator indicator, DateTime date, ref double min, ref double max)
        {
            if (indicator.IsVisible)
            {
                if (indicator.Tag is ColorLine)
                {
                    double lineValue = (indicator.Tag as ColorLine).Value;

                    if (false == double.IsNaN(lineValue))
                    {
                        if (double.MinValue != lineValue)
                        {
                            min = Math.Min(min, lineValue);
                            max = Math.Max(max, lineValue);
                        }
                    }
                }
                else if (null != indicator.Indicator)
                {
                    if (null != indicator.MarketFact.ComputedValues)
                    {
                        if (indicator.MarketFact.ComputedValues.ContainsKey(date))
                        {
                            double value
                            = (double)indicator.MarketFact.ComputedValues[date]
                                ;

                            if ((false == Double.IsNaN(value)) && (Double.MinValue != value))
                            {
                                min = Math.Min(min, value);
                                max = Math.Max(max, value);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the bounds of an axis shared by a group of indicators over the visible window.
        /// indicators[0] alone decides visibility and selects the HIchart handling for the whole
        /// group, so the list must not be empty.
        /// </summary>
        private void
        ApplyAxisRange(List<VPModel.ChartIndicator> indicators, Axis axis, bool keepCurrent)
        {
            if (indicators[0].IsVisible)
            {
                // The bounds start inverted so the first value found sets both; if none is found
                // they stay inverted when passed to ExpandRange.
                double min = Double.MaxValue;
                double max = Double.MinValue;

                // IndexOfKey gives -1 for a missing key. The 0 <= index check skips that position,
                // and a missing DataTo makes last -1 so the loop does not run.
                int first = this.View.ViewableData.IndexOfKey(this.View.DataFrom);

                for (int last = this.View.ViewableData.IndexOfKey(this.View.DataTo), index = first; index <= last; index++)
                {
                    if (0 <= index)
                    {
                        foreach(VPModel.ChartIndicator indicator in indicators)
                        {
                            ExpandValueRange(indicator, this.View.ViewableData.Values[index].DataDate, ref min, ref max);
                        }
                    }
                }

                ExpandRange(ref min, ref max);

                // HIchart axes always cover at least 20 to 40: if the range is 25 to 30 after
                // ExpandRange, the axis becomes 20 to 40; from 10 to 35 it becomes 10 to 40.
                if (VPM.EIndicatorType.HIchart == indicators[0].Indicator.IndicatorType)
                {
                    // With keepCurrent the axis can only grow, taking the union of its current
                    // bounds and the computed ones.
                    axis.Minimum = (keepCurrent
                        ? Math.Min(axis.Minimum, min) : min);
                    axis.Maximum = (keepCurrent
                        ? Math.Max(axis.Maximum, max) : max);

                    axis.Minimum = Math.Min(axis.Minimum, 20.0);
                    axis.Maximum = Math.Max(axis.Maximum, 40.0);
                }
                else
                {
                    axis.Minimum = (keepCurrent
                        ? Math.Min(axis.Minimum, min) : min);
                    axis.Maximum = (keepCurrent
                        ? Math.Max(axis.Maximum, max) : max);
                }
            }
        }

        /// <summary>
        /// Clears and reconfigures the candle series for the chart's bar style and adds it to the
        /// chart, then walks every EIndicatorType in enum order and styles those present in
        /// ChartIndicators.
        /// </summary>
        private void
        InitCandleSeries()
        {
            if (null != candleIndicator)
            {
                if (candleIndicator.Tag is Candle)
                {
                    Candle
                    candle = candleIndicator.Tag as Candle;

                    candle.Clear();
                    candle.CandleWidth = Convert.ToInt32(candleIndicator.LineWidth);
                    // The open/close width is taken from the BarHL indicator's line width, so the
                    // candle's look depends on that indicator too.
                    candle.OpenCloseWidth = Convert.ToInt32(this.View.Chart.ChartIndicators[VPM.EIndicatorType.BarHL].LineWidth);
                    candle.UpCloseColor = candle.Color;
                    candle.HighLowPen.Width = 1;
                    candle.Pen.Width = 1;
                    candle.LineWidth = 1;

                    // Close and Bars add the candle regardless of visibility; CandleSticks adds it
                    // only when the candle indicator is visible, and any other style leaves it
                    // unadded.
                    switch (this.View.Chart.BarStyle)
                    {
                        case VPModel.EBarStyle.Close:

                            candle.Style = CandleStyles.CandleBar;
                            candle.HighLowPen.Width =
                                candleIndicator.LineWidth;

                            candle.LineWidth =
                                candleIndicator.LineWidth * 3;

                            Series hd_close_bar_series_up = chart.Chart.Series.Add(candle);
                            break;

                        case VPModel.EBarStyle.Bars:

                            candle.Style = CandleStyles.CandleStick;
                            candle.LineWidth = candleIndicator.LineWidth * 2;
                            candle.Pen.Width =
                                candleIndicator.LineWidth;

                            Series hd_ohlc_left_bar_series_down = chart.Chart.Series.Add(candle);
                            break;

                        case VPModel.EBarStyle.CandleSticks:

                            if(true == candleIndicator.IsVisible)
                            {
                                candle.Style = CandleStyles.CandleBar;
                                candle.HighLowPen.Width =
                                    candleIndicator.LineWidth;

                                candle.LineWidth =
                                    candleIndicator.LineWidth;

                                Series hd_candle_line_series = chart.Chart.Series.Add(candle);
                                break;
                            }

                            break;
                    }
                }
            }

            foreach (VPM.EIndicatorType type in Enum.GetValues(typeof(VPM.EIndicatorType)))
            {
                if (this.View.Chart.ChartIndicators.ContainsKey(type))
                {
                    VPModel.ChartIndicator
                    indicator = this.View.Chart.ChartIndicators[type];

                    // Indicators rejected by IsIndicatorVisible are forced hidden before styling,
                    // so MarkSeriesValue and ExpandValueRange skip them later.
                    if (false == IsIndicatorVisible(indicator))
                    {
                        indicator.IsVisible = false;
                    }

                    // An exception while styling one indicator is shown to the user, and the loop
                    // goes on with the next type.
                    try
                    {
                        VPM.EIndicatorUnit
                        unit = indicator.Indicator.IndicatorUnit;

                        // PriceRange units get the bar style. Zero_Span is never styled here.
                        // Indicators with a parent id get a fast line unless they are BarOC or
                        // BarHL, other indicators with a model get a fast line, and a ColorLine
                        // tag gets the color line style.
                        if (VPM.EIndicatorUnit.PriceRange == unit)
                        {
                            ApplyBarStyle(indicator);
                        }
                        else if (VPM.EIndicatorType.Zero_Span != type)
                        {
                            if (Guid.Empty != indicator.Indicator.ParentIndicatorId)
                            {
                                if ((VPM.EIndicatorType.BarOC != type) && (VPM.EIndicatorType.BarHL != type))
                                {
                                    ApplyFastLineStyle(indicator);
                                }
                            }
                            else if (null != indicator.Indicator)
                            {
                                ApplyFastLineStyle(indicator);
                            }
                            else if (indicator.Tag is ColorLine)
                            {
                                ApplyColorLineStyle(indicator);
                            }
                         }
                    }
                    catch (Exception ex)
                    {
                        VPUI.UI.ShowError(this, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the cursor one unit inside the bottom axis bounds. With snap on and a selected
        /// indicator whose unit is not Volume, it centers Y on the series axis and returns without
        /// raising OnCursorChanged; every other path raises it.
        /// </summary>
        private void
        AdjustCursorPosition()
        {
            if (this.cursorTool.XValue >= this.chart.Axes.Bottom.Maximum)
            {
                this.cursorTool.XValue = (this.chart.Axes.Bottom.Maximum - 1);
            }
            else if (this.cursorTool.XValue <= this.chart.Axes.Bottom.Minimum)
            {
                this.cursorTool.XValue = (this.chart.Axes.Bottom.Minimum + 1);
            }

            var
            axis = this.GetSeriesAxis(this.cursorTool.Series);

            if (null != axis)
            {
                if (this.View.Chart.CursorSnap && null != cursorTool && null != selectedIndicator)
                {
                    if (null != selectedIndicator.Indicator)
                    {
                        if (VPM.EIndicatorUnit.Volume != selectedIndicator.Indicator.IndicatorUnit)
                        {
                            // Both branches give the axis midpoint: from -10 to 30 the first
                            // yields (30 - 10) / 2 = 10, and from 20 to 40 the second yields 20 +
                            // 10 = 30.
                            this.cursorTool.YValue = (0 > axis.Minimum
                            ? ((axis.Maximum - Math.Abs(axis.Minimum)) / 2.0) : axis.Minimum +
                            ((axis.Maximum - axis.Minimum) / 2.0));

                            return;
                        }
                    }
                }
            }

            OnCursorChanged(null, null);
        }

        /// <summary>
        /// Returns the pixel width of the wider of the axis's low and high value labels, as
        /// formatted by the market; the width is 0 when MinYValue equals MaxYValue.
        /// </summary>
        private double
        MeasureAxisSpan(Axis axis)
        {
            double
            span = 0;

            if (axis.MinYValue != axis.MaxYValue)
            {
                VPModel.Indicator
                indicator = null;

                // When axis.Minimum is double.MinValue, the low label is formatted from 0 instead
                // of MinYValue.
                double low = (double.MinValue == axis.Minimum ? 0
                    : axis.MinYValue);

                string
                lowText = String.Empty, highText = String.Empty;

                // When an indicator owns the axis, its display format is used; otherwise the
                // market formats with a null indicator. Labels are trimmed so padding does not add
                // width.
                if (TryFindAxisIndicator(axis, out indicator))
                {
                    lowText = this.View.Contract.Market.GetDisplayString(indicator, low);
                    highText = this.View.Contract.Market.GetDisplayString(indicator, axis.MaxYValue);
                }
                else
                {
                    lowText = this.View.Contract.Market.GetDisplayString(null, low);
                    highText = this.View.Contract.Market.GetDisplayString(null, axis.MaxYValue);
                }

                var lowWidth = chart.Graphics3D.TextWidth(axis.Labels.Font, lowText.Trim());
                var highWidth = chart.Graphics3D.TextWidth(axis.Labels.Font, highText.Trim());

                span = Math.Max(lowWidth, highWidth);
            }

            return span;
        }

        /// <summary>
        /// Closes the tab view, empties the unit groups, restores chart settings to default when
        /// they exist, and clears the main form's panels.
        /// </summary>
        private void
        ClearAndReset()
        {
            this.CloseTabView();

            this.indicatorsByUnit.Clear();

            if (null != this.chartSettings)
            {
                this.chartSettings.ResetToDefault();
            }

            FormMain.Instance.ClearPanels();
        }
    }
}
