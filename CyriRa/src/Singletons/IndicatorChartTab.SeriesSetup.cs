/*
 * Lays out an indicator chart tab: hides a fixed set of indicator series, swaps indicator names in
 * series titles for resource text, and sizes axis label areas and panel margins. ArrangeAxes
 * measures the right axis and every visible custom axis, then keeps the widest span per side. A
 * visible side axis takes that width as its label size. A hidden side axis instead moves the
 * width, plus its tick lengths, into the panel margin.
 */
using System;

namespace Singletons
{
    internal sealed partial class IndicatorChartTab : CyriRa.TabView
    {
        /// <summary>
        /// Hides eleven indicator types on the view's chart; nothing here turns them back on.
        /// </summary>
        private void ConfigureIndicatorSeries()
        {
            View.Chart.ChartIndicators[VPModel.EIndicatorType.PHigh].IsVisible = false;
            View.Chart.ChartIndicators[VPModel.EIndicatorType.PLow].IsVisible = false;
            View.Chart.ChartIndicators[VPModel.EIndicatorType.PHighShort].IsVisible = false;
            View.Chart.ChartIndicators[VPModel.EIndicatorType.PLowShort].IsVisible = false;
            View.Chart.ChartIndicators[VPModel.EIndicatorType.PHighMiddle].IsVisible = false;
            View.Chart.ChartIndicators[VPModel.EIndicatorType.PLowMiddle].IsVisible = false;
            View.Chart.ChartIndicators[VPModel.EIndicatorType.PHighLong].IsVisible = false;
            View.Chart.ChartIndicators[VPModel.EIndicatorType.PLowLong].IsVisible = false;
            View.Chart.ChartIndicators[VPModel.EIndicatorType.PChannelUpper].IsVisible = false;
            View.Chart.ChartIndicators[VPModel.EIndicatorType.PChannelMiddle].IsVisible = false;
            View.Chart.ChartIndicators[VPModel.EIndicatorType.PChannelLower].IsVisible = false;
        }

        /// <summary>
        /// Only PHigh and PLow titles change: every occurrence of the indicator's name is replaced
        /// by a resource string, so "X (14)" for name "X" keeps " (14)". Other types return
        /// unchanged. string.Replace throws if the name is empty.
        /// </summary>
        private string FormatSeriesTitle(string title, VPModel.Indicator indicator)
        {
            if (indicator.IndicatorType == VPModel.EIndicatorType.PHigh)
            {
                title = title.Replace(indicator.Name, UiResources.CyriRaPHigh);
            }
            else if (indicator.IndicatorType == VPModel.EIndicatorType.PLow)
            {
                title = title.Replace(indicator.Name, UiResources.CyriRaPLow);
            }
            return title;
        }

        private void ArrangeAxes()
        {
            Steema.TeeChart.Drawing.Graphics3D graphics = chart.Graphics3D;
            Steema.TeeChart.Drawing.ChartFont labelFont = chart.Axes.Left.Labels.Font;
            int leftWidth, rightWidth;
            System.DateTime viewDate = View.DataTo;
            // The start width is the pixel width of DataTo as a short date, less the current label
            // size, so it can be negative until a custom axis raises it.
            leftWidth = Convert.ToInt32(graphics.TextWidth(labelFont, viewDate.ToShortDateString())) - chart.Axes.Left.Labels.CustomSize;
            rightWidth = chart.Axes.Right.Visible ? Convert.ToInt32(MeasureAxisSpan(chart.Axes.Right)) : 0;
            // The enumerator is disposed in the finally block when it is disposable, matching what
            // foreach does.
            System.Collections.IEnumerator axes = chart.Axes.Custom.GetEnumerator();
            try
            {
                while (axes.MoveNext())
                {
                    Steema.TeeChart.Axis axis = (Steema.TeeChart.Axis)axes.Current;
                    if (axis.Visible)
                    {
                        int span = Convert.ToInt32(Math.Ceiling(MeasureAxisSpan(axis)));
                        // Each visible custom axis gets its own rounded-up label size, and the
                        // widest one on each side becomes that side's width.
                        axis.Labels.CustomSize = span;
                        if (axis.OtherSide)
                        {
                            rightWidth = Math.Max(rightWidth, span);
                        }
                        else
                        {
                            leftWidth = Math.Max(leftWidth, span);
                        }
                    }
                }
            }
            finally
            {
                System.IDisposable disposable = axes as System.IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            // With left width 60 and tick lengths 4, 0 and 2, a hidden left axis gets label size 0
            // and margin 66.
            if (chart.Axes.Left.Visible)
            {
                chart.Panel.MarginLeft = 0d;
                chart.Axes.Left.Labels.CustomSize = leftWidth;
            }
            else
            {
                chart.Axes.Left.Labels.CustomSize = 0;
                chart.Panel.MarginLeft = leftWidth + chart.Axes.Left.Ticks.Length + chart.Axes.Left.TicksInner.Length + chart.Axes.Left.MinorTicks.Length;
            }
            if (chart.Axes.Right.Visible)
            {
                chart.Panel.MarginRight = 0d;
                chart.Axes.Right.Labels.CustomSize = rightWidth;
            }
            else
            {
                // A hidden right side adds 16 more than the hidden left side does.
                chart.Panel.MarginRight = rightWidth + chart.Axes.Right.Ticks.Length + chart.Axes.Right.TicksInner.Length + chart.Axes.Right.MinorTicks.Length + 16;
            }
            // Bottom labels get a fixed size of 80, and both panel bevels are removed whatever the
            // axis widths.
            chart.Axes.Bottom.Labels.CustomSize = 80;
            chart.Panel.Bevel.Inner = Steema.TeeChart.Drawing.BevelStyles.None;
            chart.Panel.Bevel.Outer = Steema.TeeChart.Drawing.BevelStyles.None;
        }
    }
}
