/*
 * Lays out the indicator chart's vertical axes and syncs the cursor tool and horizontal scroll bar
 * with the view's settings. LayoutAxes hides every axis except left and bottom, then shows the
 * axis of each indicator that is drawn. It counts the bands those axes need and sets each visible
 * axis's start and end positions to stack the bands down the chart. Indicators are grouped by unit
 * in indicatorsByUnit; an odd unit that comes right after the last counted unit shares that unit's
 * band, and price and volume bands get double height.
 */
using System;
using Steema.TeeChart;
using Steema.TeeChart.Tools;
using VPModel;

namespace Singletons
{
    internal sealed partial class IndicatorChartTab : CyriRa.TabView
    {
        private void LayoutAxes()
        {
            // Without initialization, a contract, data and a chart window, the method returns
            // early and the axes keep their current layout.
            if (!isInitialized ||
                View.Contract == null ||
                View.ViewableData.Count == 0 ||
                !IsChartReady(chart))
            {
                return;
            }

            // Both this control and the chart suspend layout so the axis changes are applied
            // together; the finally block resumes and lays out both even if an exception is
            // thrown.
            SuspendLayout();
            chart.SuspendLayout();
            try
            {
                // Set initial visible status
                for (int i = 0; i < chart.Axes.Count; ++i)
                {
                    // Every axis other than left and bottom starts hidden and is shown again below
                    // only if an indicator on it is displayed.
                    if (chart.Axes[i] != chart.Axes.Left)
                    {
                        if (chart.Axes[i] != chart.Axes.Bottom)
                        {
                            chart.Axes[i].Visible = false;
                        }
                    }
                }

                // Count number of axes to be displayed
                int axisCount = 0;
                bool hasPrevious = false;
                int lastAxis = -1;
                foreach (EIndicatorUnit unit in indicatorsByUnit.Keys)
                {
                    // An even unit, or one that skips past lastAxis + 1, opens a new band; for
                    // example, after lastAxis 4, unit 5 shares the band while unit 7 starts its
                    // own.
                    if ((int)unit % 2 == 0 || (int)unit > lastAxis + 1)
                    {
                        hasPrevious = false;
                    }

                    foreach (ChartIndicator ci in indicatorsByUnit[unit].Keys)
                    {
                        bool isDisplayed = false;
                        Axis axis = indicatorsByUnit[unit][ci].Axis;

                        // Close and CandleUp indicators in the price unit never mark their axis as
                        // displayed.
                        if ((unit != EIndicatorUnit.Price || (ci.Indicator.IndicatorType != EIndicatorType.Close && ci.Indicator.IndicatorType != EIndicatorType.CandleUp)) &&
                            ci.IsVisible)
                        {
                            isDisplayed = true;
                            if (!hasPrevious)
                            {
                                // Only the first displayed indicator of a band adds to the count;
                                // price and volume add one more because their band takes twice the
                                // space.
                                ++axisCount;
                                hasPrevious = true;
                                lastAxis = (int)unit;
                                if (ci.Indicator.IndicatorUnit == EIndicatorUnit.Price ||
                                    ci.Indicator.IndicatorUnit == EIndicatorUnit.Volume)
                                {
                                    ++axisCount;
                                }

                                // If IsIndicatorVisible rejects the indicator, the count just
                                // added is taken back and the next indicator may open the band
                                // instead.
                                if (!IsIndicatorVisible(ci))
                                {
                                    isDisplayed = false;
                                    axisCount -= (ci.Indicator.IndicatorUnit == EIndicatorUnit.Price ||
                                                  ci.Indicator.IndicatorUnit == EIndicatorUnit.Volume) ? 2 : 1;
                                    hasPrevious = false;
                                }
                            }
                        }

                        if (!axis.Visible && isDisplayed)
                        {
                            axis.Visible = isDisplayed;
                            // Right-side axes take the right axis color and left-side axes the
                            // left one.
                            axis.AxisPen.Color = axis.OtherSide ? View.Chart.RightAxisColor : View.Chart.LeftAxisColor;
                        }
                    }
                }

                // Rearrange axes
                double offset = 0;
                double nextOffset = 0;
                double space = 99;
                lastAxis = -1;
                int chartWidth = chart.Width;
                // Positions are percentages, so the width they are measured against first loses
                // the legend text width when the legend is shown.
                chartWidth -= View.Chart.ShowLegend ? (int)(chart.Graphics3D.TextWidth(chart.Legend.Font, Durations.GetString(1037)) + 1f) : 0;
                // Gap between bands as a percentage of that width: with a width of 800 and text 34
                // wide, (34 + 6) / 800 * 99 = 4.95.
                bandWidth = Math.Round((chart.Graphics3D.TextWidth(chart.Header.Font, Durations.GetString(1037)) + 6f) / chartWidth * 99d, 2);

                if (axisCount != 0)
                {
                    // Height of a single band: with 3 counted bands and a gap of 4.95, 99 / 3 -
                    // 4.95 = 28.05.
                    space /= axisCount;
                    space -= bandWidth;
                    nextOffset = offset = bandWidth;

                    foreach (EIndicatorUnit unit in indicatorsByUnit.Keys)
                    {
                        if ((int)unit % 2 == 0 || (int)unit > lastAxis + 1)
                        {
                            // The offset moves on only when a new band starts, so an odd unit
                            // sharing the band gets the same start as its partner.
                            offset = nextOffset;
                        }

                        if (indicatorsByUnit.ContainsKey(unit))
                        {
                            foreach (ChartIndicator ci in indicatorsByUnit[unit].Keys)
                            {
                                if (indicatorsByUnit[unit][ci].Axis.Visible)
                                {
                                    indicatorsByUnit[unit][ci].Axis.StartPosition = offset;
                                    int T;
                                    if (unit == EIndicatorUnit.Price || unit == EIndicatorUnit.Volume)
                                    {
                                        T = 1;
                                    }
                                    else
                                    {
                                        T = 0;
                                    }
                                    // Price and volume axes span two band heights, so with the
                                    // example numbers an axis starting at 4.95 ends at 61.05
                                    // instead of 33.
                                    indicatorsByUnit[unit][ci].Axis.EndPosition = indicatorsByUnit[unit][ci].Axis.StartPosition + space * (1 + T);

                                    // The next band starts one gap below the end of the latest
                                    // visible axis.
                                    nextOffset = indicatorsByUnit[unit][ci].Axis.EndPosition + bandWidth;
                                    lastAxis = (int)unit;
                                }
                            }
                        }
                    }

                    // The last band is stretched to the bottom of the chart, absorbing any
                    // rounding left by the equal split.
                    indicatorsByUnit[(EIndicatorUnit)lastAxis].Values[0].Axis.EndPosition = 99.8;

                    // When the last band belongs to an odd unit, the even unit just before it
                    // shares that band, so its first axis is stretched too.
                    if (lastAxis % 2 != 0)
                    {
                        if (indicatorsByUnit.ContainsKey((EIndicatorUnit)(lastAxis - 1)))
                        {
                            if (indicatorsByUnit[(EIndicatorUnit)(lastAxis - 1)].Values.Count > 0)
                            {
                                indicatorsByUnit[(EIndicatorUnit)(lastAxis - 1)].Values[0].Axis.EndPosition = 99.8;
                            }
                        }
                    }
                }
            }
            finally
            {
                chart.ResumeLayout(false);
                chart.PerformLayout();
                ResumeLayout(false);
                PerformLayout();
            }
        }

        private void UpdateCursorStyle()
        {
            cursorTool.Active = true;

            // Each combination of the vertical and horizontal flags picks a style; with neither
            // flag set the tool is deactivated.
            if (View.Chart.CursorVertical && !View.Chart.CursorHorizontal)
            {
                cursorTool.Style = CursorToolStyles.Vertical;
            }
            else if (View.Chart.CursorHorizontal && !View.Chart.CursorVertical)
            {
                cursorTool.Style = CursorToolStyles.Horizontal;
            }
            else if (View.Chart.CursorVertical && View.Chart.CursorHorizontal)
            {
                cursorTool.Style = CursorToolStyles.Both;
            }
            else
            {
                cursorTool.Active = false;
            }

            // The tool is shown only while at least one cursor direction is enabled.
            cursorTool.Visible = (View.Chart.CursorVertical || View.Chart.CursorHorizontal);
            cursorTool.FollowMouse = View.Chart.CursorFollow;
        }

        private void UpdateScrollBar()
        {
            if (horizontalScrollBar != null)
            {
                // The visible range is located by the indices of the view's first and last keys in
                // the viewable data.
                int lastVisibleIndex = View.ViewableData.IndexOfKey(View.DataTo);
                int firstVisibleIndex = View.ViewableData.IndexOfKey(View.DataFrom);

                int visibleCount = lastVisibleIndex - firstVisibleIndex + 1;
                horizontalScrollBar.Visible = true;
                horizontalScrollBar.Minimum = 0;
                // With 100 points and indices 10 to 39 shown, Maximum is 98, LargeChange 30 and
                // Value 10.
                horizontalScrollBar.Maximum = View.ViewableData.Count - 2;
                horizontalScrollBar.LargeChange = visibleCount;
                // A negative first index falls back to 0, and the value is clamped so it never
                // exceeds Maximum.
                horizontalScrollBar.Value = firstVisibleIndex >= 0 ? Math.Min(horizontalScrollBar.Maximum, firstVisibleIndex) : 0;
            }
        }

        /// <summary>
        /// Whether the chart control can be laid out: its window has been made.
        /// </summary>
        private static bool IsChartReady(Steema.TeeChart.TChart tChart)
        {
            // Until this returns true, LayoutAxes makes no changes.
            return tChart.IsHandleCreated;
        }
    }
}
