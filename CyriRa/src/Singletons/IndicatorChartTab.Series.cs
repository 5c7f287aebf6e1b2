/*
 * Builds and labels the TeeChart series behind an indicator chart tab. It attaches bar and
 * fast-line series to chart indicators through their Tag, appends a hatched high-to-low bar for
 * the latest data point, creates draggable dashed marker lines, and rebuilds band tools from pairs
 * of trend lines. DrawIndicatorLabel picks which contract data a label reads from:
 * previousContract for Heikin-Ashi indicators, and the current contractData otherwise. It then
 * hands the text to a five-argument overload that shares the same ref tickLength. The shared
 * dateLabelsDrawn flag lets the date label for a null indicator be drawn only once, and
 * RefreshBandSeries relies on trendLinesById already holding the current trend lines.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTree;
using Steema.TeeChart;
using Steema.TeeChart.Tools;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using Infragistics.Win.UltraWinListBar;
using CyriRa;
using VPModel;
using GaldaZa;
using Series = Steema.TeeChart.Styles.Series;

namespace Singletons
{
    internal sealed partial class IndicatorChartTab : TabView
    {
        /// <summary>
        /// Builds the label text for one indicator and passes it on; a null indicator stands for
        /// the date label. Labels are only drawn while View.Chart.ShowHighLow is set, and an
        /// indicator type not handled in the switch gets an empty label that is still drawn.
        /// </summary>
        private void DrawIndicatorLabel(Graphics3D c, ChartIndicator s, ChartFont font, ref float tickLength)
        {
            ContractData contractData = null;
            // Heikin-Ashi indicators read from previousContract, and every other case reads from
            // the current contractData. If the chosen source is null, contractData stays null and
            // only the date path below can still draw.
            if (s == null || (s.Indicator.IndicatorType != EIndicatorType.HeikinAshi && s.Indicator.IndicatorType != EIndicatorType.HeikinAshiC))
            {
                if (this.contractData != null)
                {
                    contractData = this.contractData;
                }
            }
            if (s != null)
            {
                if (s.Indicator.IndicatorType == EIndicatorType.HeikinAshi || s.Indicator.IndicatorType == EIndicatorType.HeikinAshiC)
                {
                    if (previousContract != null)
                    {
                        contractData = previousContract;
                    }
                }
            }

            string categoryLabel = string.Empty;

            if (s == null)
            {
                // dateLabelsDrawn stops the date from being drawn again on later calls. It is only
                // set inside the ShowHighLow branch, so with that option off, a later call can
                // still draw one date label.
                if (!dateLabelsDrawn)
                {
                    if ((View.Chart.ShowHighLow))
                    {
                        DateTime dt;
                        if (contractData != null)
                        {
                            dt = contractData.DataDate;
                            categoryLabel = dt.ToShortDateString();
                            DrawIndicatorLabel(c, null, font, ref tickLength, categoryLabel);
                        }
                        else if (previousContract != null)
                        {
                            // Without current data, the date comes from the previous contract's
                            // DataDate moved forward by one step through Utility.IncreaseDate.
                            dt = GaldaZa.Utility.IncreaseDate(previousContract.DataDate, 1);
                            categoryLabel = dt.ToShortDateString();
                            DrawIndicatorLabel(c, null, font, ref tickLength, categoryLabel);
                        }
                        dateLabelsDrawn = true;
                    }
                }
                return;
            }

            if (contractData == null)
            {
                return;
            }

            // A substitute entry that is the same object as previousContract gets a fixed Close
            // label. For example, abbreviation "MA" gives "MA", a newline, then "Close" before
            // FormatSeriesTitle, and an empty abbreviation gives just "Close". When ShowHighLow is
            // off, this case falls through to the switch.
            if (contractData.IsSubstitute && ReferenceEquals(contractData, previousContract))
            {
                if ((View.Chart.ShowHighLow))
                {
                    categoryLabel = s.Indicator.Abbreviation.Length > 0 ? s.Indicator.Abbreviation + Environment.NewLine : "";
                    categoryLabel += "Close";
                    categoryLabel = FormatSeriesTitle(categoryLabel, s.Indicator);
                    DrawIndicatorLabel(c, s, font, ref tickLength, categoryLabel);
                    return;
                }
            }

            // process study
            switch (s.Indicator.IndicatorType)
            {
                // HistogramLine is labelled only when the CandleUp indicator is visible with a
                // candlestick or Heikin-Ashi bar style. HistogramLine2 to HistogramLine4 are also
                // labelled when their own indicator is visible.
                case EIndicatorType.HistogramLine:
                    if (View.Chart.ChartIndicators[EIndicatorType.CandleUp].IsVisible)
                    {
                        if (View.Chart.BarStyle == EBarStyle.CandleSticks || View.Chart.BarStyle == EBarStyle.HeikinAshi)
                        {
                            categoryLabel = View.Contract.Market.GetDisplayString(s.Indicator, contractData.Line1);
                        }
                    }
                    break;
                case EIndicatorType.HistogramLine2:
                    if ((View.Chart.ChartIndicators[EIndicatorType.CandleUp].IsVisible && (View.Chart.BarStyle == EBarStyle.CandleSticks || View.Chart.BarStyle == EBarStyle.HeikinAshi))
                        || View.Chart.ChartIndicators[EIndicatorType.HistogramLine2].IsVisible)
                    {
                        categoryLabel = View.Contract.Market.GetDisplayString(s.Indicator, contractData.Line2);
                    }
                    break;
                case EIndicatorType.HistogramLine3:
                    if ((View.Chart.ChartIndicators[EIndicatorType.CandleUp].IsVisible && (View.Chart.BarStyle == EBarStyle.CandleSticks || View.Chart.BarStyle == EBarStyle.HeikinAshi))
                        || View.Chart.ChartIndicators[EIndicatorType.HistogramLine3].IsVisible)
                    {
                        categoryLabel = View.Contract.Market.GetDisplayString(s.Indicator, contractData.Line3);
                    }
                    break;
                case EIndicatorType.HistogramLine4:
                    if ((View.Chart.ChartIndicators[EIndicatorType.CandleUp].IsVisible && (View.Chart.BarStyle == EBarStyle.CandleSticks || View.Chart.BarStyle == EBarStyle.HeikinAshi))
                        || View.Chart.ChartIndicators[EIndicatorType.HistogramLine4].IsVisible)
                    {
                        categoryLabel = View.Contract.Market.GetDisplayString(s.Indicator, contractData.Line4);
                    }
                    break;
                // Histogram values are formatted with no visibility check.
                case EIndicatorType.Histogram1:
                    categoryLabel = View.Contract.Market.GetDisplayString(s.Indicator, contractData.Histogram1);
                    break;
                case EIndicatorType.Histogram2:
                    categoryLabel = View.Contract.Market.GetDisplayString(s.Indicator, contractData.Histogram2);
                    break;
                // Heikin-Ashi labels take the high price and the C variant takes the low price,
                // both read from previousContract as chosen above. Both are passed through
                // FormatSeriesTitle like the Close label.
                case EIndicatorType.HeikinAshi:
                    categoryLabel = View.Contract.Market.GetDisplayString(s.Indicator, contractData.HighPrice);
                    categoryLabel = FormatSeriesTitle(categoryLabel, s.Indicator);
                    break;
                case EIndicatorType.HeikinAshiC:
                    categoryLabel = View.Contract.Market.GetDisplayString(s.Indicator, contractData.LowPrice);
                    categoryLabel = FormatSeriesTitle(categoryLabel, s.Indicator);
                    break;
            }
            // The label may still be empty here, for example HistogramLine with CandleUp hidden,
            // and it is drawn anyway.
            if ((View.Chart.ShowHighLow))
            {
                DrawIndicatorLabel(c, s, font, ref tickLength, categoryLabel);
            }
        }

        /// <summary>
        /// Creates a side-by-side bar series for an indicator on the bottomAxis custom vertical
        /// axis, coloured from the indicator's ARGB value. The series is stored in the indicator's
        /// Tag, replacing any earlier series held there.
        /// </summary>
        private void AddIndicatorBars(ChartIndicator s)
        {
            Bar bigBar = new Bar(chart.Chart);
            bigBar.CustomVertAxis = bottomAxis;
            bigBar.Marks.Visible = false;
            bigBar.Color = Color.FromArgb(s.Indicator.Color);
            bigBar.MultiBar = (MultiBars.Side);
            s.Tag = bigBar;
        }

        /// <summary>
        /// Appends a hatched bar marking the latest data point's low-to-high range. This happens
        /// only for non-line bar styles while the candle indicator is visible; each successful call
        /// adds one more series.
        /// </summary>
        private void UpdateBarSeries()
        {
            if (View.Chart.BarStyle != EBarStyle.Line)
            {
            if (candleIndicator.IsVisible)
            {
                int lastBarBeforeTick = View.ViewableData.Count - 1;
                // An empty ViewableData gives -1 and is skipped, and a substitute last entry gets
                // no range bar.
                if ((lastBarBeforeTick >= 0) && !View.ViewableData.Values[lastBarBeforeTick].IsSubstitute)
                {
                    double height = View.ViewableData.Values[lastBarBeforeTick].HighPrice;
                    double baseYValue = View.ViewableData.Values[lastBarBeforeTick].LowPrice;
                    // double.MinValue marks a missing price, matching DefaultNullValue below, so a
                    // bar is only built when both prices are present.
                    if ((double.MinValue != height) && (double.MinValue != baseYValue))
                    {
                        Bar newBar = new Bar(chart.Chart);
                        newBar.ColorEach = true;

                        newBar.BeforeDrawValues += OnChartDraw;
                        newBar.AfterDrawValues += OnBarPaint;
                        newBar.BarStyle = (BarStyles.Rectangle);
                        newBar.Brush.Solid = false;
                        newBar.Brush.Style = (System.Drawing.Drawing2D.HatchStyle.SmallConfetti);
                        newBar.Color = (Color.Empty);
                        newBar.BarWidthPercent = (2);
                        newBar.DefaultNullValue = double.MinValue;
                        // Turn off the marks, which default to on.
                        newBar.Marks.Visible = false;
                        newBar.MultiBar = (MultiBars.Side);
                        // With Origin at the low, each bar point is drawn from the low up to its
                        // value.
                        newBar.Origin = baseYValue;

                        newBar.VertAxis = VerticalAxis.Right;
                        newBar.Pen.Visible = false;
                        // Both points sit at x = Count, one past the last index. With 50 entries
                        // the data ends at index 49, and the bar and the cursor below go to 50.
                        // The first point, at the low, has zero height; the second spans low to
                        // high.
                        newBar.Add(View.ViewableData.Count, baseYValue);
                        newBar.Add(View.ViewableData.Count, height);
                        chart.Series.Add(newBar);
                        cursorTool.XValue = View.ViewableData.Count;
                    }
                }
            }
            }
        }

        /// <summary>
        /// Creates a fast line on one of the built-in vertical axes, while the Axis overload routes
        /// it to a custom axis instead. DoNotPaint leaves gaps at null points rather than joining
        /// across them. Either way, the line replaces the indicator's Tag.
        /// </summary>
        private void AddFastLine(ChartIndicator s, VerticalAxis axis)
        {
            FastLine newLine = new FastLine(chart.Chart);
            newLine.Color = Color.FromArgb(s.Indicator.Color);
            newLine.VertAxis = (axis);
            newLine.TreatNulls = (TreatNullsStyle.DoNotPaint);
            s.Tag = newLine;
        }

        private void AddFastLine(ChartIndicator s, Axis axis)
        {
            FastLine newLine = new FastLine(chart.Chart);
            newLine.Color = Color.FromArgb(s.Indicator.Color);
            // VertAxis must be Custom for CustomVertAxis to be the axis the line is plotted
            // against.
            newLine.VertAxis = (VerticalAxis.Custom);
            newLine.CustomVertAxis = (axis);
            newLine.TreatNulls = (TreatNullsStyle.DoNotPaint);
            s.Tag = newLine;
        }

        /// <summary>
        /// Creates a dashed color line for a given value.
        /// </summary>
        /// <param name="value">Position to draw the line at.</param>
        /// <param name="axis">The axis to draw the line on.</param>
        /// <returns>The newly created color line.</returns>
        private ColorLine CreateColorLine(int value, Axis axis)
        {
            // The line is built as a TooltipColorLine but returned as its ColorLine base.
            // AllowDrag lets the user move it on the chart.
            TooltipColorLine newColorLine = new TooltipColorLine(chart.Chart);

            newColorLine.AllowDrag = true;
            // Set the custom axis.
            newColorLine.Axis = axis;
            // Set the color.
            newColorLine.Pen.Color = Color.Gray;
            // Set the Dash pattern.
            newColorLine.Pen.Style = System.Drawing.Drawing2D.DashStyle.Dash;
            // Set the value at which to draw the line.
            newColorLine.Value = value;
            return newColorLine;
        }

        /// <summary>
        /// Rebuilds the band tools from View.Chart.CustomBands. Every tool in bandToolIds is
        /// removed from the chart and the map is cleared. Then each band whose two trend-line ids
        /// are both in trendLinesById gets a new band through AddLineBand.
        /// </summary>
        private void RefreshBandSeries()
        {
            List<Guid> idToAnchorBand = new List<Guid>();
            foreach (SeriesBandTool band in bandToolIds.Keys)
            {
                chart.Chart.Tools.Remove(band);
            }

            bandToolIds.Clear();

            foreach (CustomBand band in View.Chart.CustomBands.Values)
            {
                if (trendLinesById.ContainsKey(band.Line1Id))
                {
                    if (trendLinesById.ContainsKey(band.Line2Id))
                    {
                        AddLineBand(trendLinesById[band.Line1Id].Line, trendLinesById[band.Line2Id].Line, band.Id);
                        continue;
                    }
                }
                // A band missing either of its lines is collected and dropped from CustomBands, so
                // losing a trend line also deletes its bands.
                idToAnchorBand.Add(band.Id);
            }

            // Removal waits until the loop ends so that CustomBands is not changed while its
            // Values are being enumerated.
            foreach (Guid id in idToAnchorBand)
            {
                View.Chart.CustomBands.Remove(id);
            }
        }
    }
}
