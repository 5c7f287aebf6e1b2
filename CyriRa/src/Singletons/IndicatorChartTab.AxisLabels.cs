/*
 * Partial chart tab code that shades the area between pairs of line series, draws the value labels
 * of indicators, and derives decimal counts and number formats from axis steps. Each band tool is
 * stored in bandToolIds under its indicator id. Label drawing passes a horizontal position by
 * reference, and each call advances it past the text it drew, so successive labels run left to
 * right. Smaller helpers map a series to its vertical axis, find an indicator's parent, and test
 * whether indicators or axis positions are usable.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using CyriRa;
using CyriRaMgr;
using VPHelper;
using VPModel;
using VPProv;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using Infragistics.Shared;
using Steema.TeeChart;
using Steema.TeeChart.Tools;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;

namespace Singletons
{
    internal sealed partial class IndicatorChartTab : TabView
    {
        private void AddLineBand(Line line1, Line line2, Guid ind_id)
        {
            // The tool fills the region between Series and Series2 on this chart. A transparency
            // of 90 keeps the fill faint enough for the lines to stay visible.
            SeriesBandTool bt = new SeriesBandTool(chart.Chart);
            bt.Series = line1;
            bt.Series2 = line2;
            bt.Brush.Visible = true;
            ApplyBandGradient(bt);
            bt.Brush.Transparency = 90;

            bandToolIds.Add(bt, ind_id);
        }

        private void AddFastLineBand(FastLine line1, FastLine line2, Guid ind_id)
        {
            SeriesBandTool bt = new SeriesBandTool(chart.Chart);
            bt.Series = line1;
            bt.Series2 = line2;
            bt.Brush.Visible = true;
            // Each brush colour is taken from its line only when that line exists. A band is still
            // created with one side missing, but it is recorded in bandToolIds only when both
            // lines are present.
            if (line1 != null)
            {
                bt.Brush.Color = line1.Color;
            }
            if (line2 != null)
            {
                bt.Brush.ForegroundColor = line2.Color;
            }
            bt.Brush.Transparency = 90;

            if (line1 != null && line2 != null)
                bandToolIds.Add(bt, ind_id);
        }

        private void DrawIndicatorLabels(Graphics3D g, ref float x1, int y1, Steema.TeeChart.Drawing.ChartFont f)
        {
            if (View.Chart.CursorVertical || View.Chart.CursorHorizontal) {
                // Convert.ToInt32 rounds the cursor's X value to the nearest index. Labels are
                // drawn only when this equals Count, one past the last stored bar, and that last
                // bar is open ended.
                int ser_ndx = Convert.ToInt32(cursorTool.XValue);
                if (View.ViewableData.Count == ser_ndx) {
                    if (View.ViewableData.Values[View.ViewableData.Count - 1].IsOpenEnded) {
                        // Low is drawn before High, so its text sits to the left because x1
                        // advances between the calls.
                        DrawIndicatorLabel(g, ref x1, y1, f, View.Chart.ChartIndicators[EIndicatorType.Low], ser_ndx);
                        DrawIndicatorLabel(g, ref x1, y1, f, View.Chart.ChartIndicators[EIndicatorType.High], ser_ndx);
                    }
                }
            }
        }

        private void DrawIndicatorLabel(Graphics3D g, ref float x1, int y1, Steema.TeeChart.Drawing.ChartFont f, ChartIndicator ind, int SeriesIndex) {
            // Empty rows and a chart with labels switched off draw nothing and leave x1 unchanged.
            if (!ind.IsEmptyRow) {
                if (View.Chart.ShowLabels) {
                    string annoText = View.Contract.Market.GetDisplayString(ind.Indicator, 0d);
                    string head, tail;
                    if (ind.MarketFact != null) {
                        // The value is read at the newest viewable date. If the computed values
                        // lack that date, the text formatted for zero is kept.
                        DateTime endDt = View.ViewableData.Keys[View.ViewableData.Keys.Count - 1];
                        if (ind.MarketFact.ComputedValues.Contains(endDt)) {
                            double val = Convert.ToDouble(ind.MarketFact.ComputedValues[endDt]);
                            annoText = View.Contract.Market.GetDisplayString(ind.Indicator, val);
                        }
                    } else {
                        // Without a market fact, the right axis step sets the decimals. The inner
                        // format is filled with that count, and the result is appended to the
                        // outer format before the name and last value are inserted.
                        int decs = GetAxisStepExponent(chart.Axes.Right);
                        annoText = String.Format(String.Concat(ConstantCatalog.GetString(1096), String.Format(ConstantCatalog.GetString(1107), decs)), ind.Indicator.Name, ind.LastValue);
                    }
                    g.Font = f;
                    g.Font.Color = Color.FromArgb(ind.Color);
                    annoText = FormatSeriesTitle(annoText, ind.Indicator);
                    // Head runs up to and including the first separator, and tail is the rest. If
                    // there is no separator, IndexOf gives -1, so head is empty and the whole text
                    // goes into tail.
                    head = annoText.Substring(0, annoText.IndexOf(ConstantCatalog.GetString(1128)) + 1);
                    tail = annoText.Substring(head.Length);
                    // When the label would pass the end of the bottom axis, x1 is still advanced
                    // but nothing is drawn. Any later label on the same row then overflows as well
                    // and is also skipped.
                    if (x1 + g.TextWidth(head) + g.TextWidth(tail) + 4f > chart.Axes.Bottom.IEndPos) {
                        x1 = x1 + g.TextWidth(head) + g.TextWidth(tail) + 4f;
                        return;
                    }
                    // Head is drawn in the indicator's colour and tail in the font's own colour.
                    g.TextOut(f, Convert.ToInt32(x1), y1, head);
                    x1 = x1 + g.TextWidth(head);
                    g.Font.Color = f.Color;
                    g.TextOut(f, Convert.ToInt32(x1), y1, tail);
                    x1 = x1 + (g.TextWidth(tail) + 4f);
                }
            }
        }

        private void DrawIndicatorValue(Graphics3D g, VPModel.ChartIndicator ind, Steema.TeeChart.Axis a, Steema.TeeChart.Drawing.ChartFont f, ref float y1)
        {
            // An indicator whose name matches this catalog string, ignoring case, gets no value
            // text at all.
            if (String.Equals(ind.Indicator.Name, ConstantCatalog.GetString(1137), StringComparison.OrdinalIgnoreCase))
                return;

            string annoText = View.Contract.Market.GetDisplayString(ind.Indicator, 0d);
            if (ind.MarketFact != null)
            {
                // With a market fact but no contract data, nothing is drawn.
                if (contractData == null)
                    return;

                if (ind.MarketFact.ComputedValues.Contains(contractData.DataDate))
                {
                    double val = Convert.ToDouble(ind.MarketFact.ComputedValues[contractData.DataDate]);
                    // Open-ended data always tries to show the value. Closed data shows it only
                    // for the listed indicator types, and every other type falls through to the
                    // name-plus-suffix text.
                    bool SetYToMin = true;
                    if (!contractData.IsOpenEnded)
                    {
                        switch (ind.Indicator.IndicatorType)
                        {
                            case EIndicatorType.irDGallon:
                            case EIndicatorType.irDMille:
                            case EIndicatorType.irFriday:
                            case EIndicatorType.irHDD:
                            case EIndicatorType.irHOpt:
                            case EIndicatorType.irLOpt:
                            case EIndicatorType.irMay:
                            case EIndicatorType.irNov:
                            case EIndicatorType.irU30:
                            case EIndicatorType.irWInv:
                                break;
                            default:
                                SetYToMin = false;
                                break;
                        }
                    }
                    // double.MinValue marks a missing value, so it too falls back to the
                    // name-plus-suffix text.
                    if (SetYToMin && val != double.MinValue)
                    {
                        annoText = View.Contract.Market.GetDisplayString(ind.Indicator, val);
                    }
                    else
                    {
                        // An empty name produces only the suffix.
                        annoText = ind.Indicator.Name.Length > 0 ? String.Concat(ind.Indicator.Name, ConstantCatalog.GetString(1082)) : "";
                        annoText = String.Concat(annoText, ConstantCatalog.GetString(1087));
                        annoText = FormatSeriesTitle(annoText, ind.Indicator);
                    }
                }
            }
            else
            {
                int decs = GetAxisStepExponent(a);
                annoText = String.Format(String.Concat(ConstantCatalog.GetString(1096), String.Format(ConstantCatalog.GetString(1107), decs)), ind.Indicator.Name, ind.LastValue);
                annoText = FormatSeriesTitle(annoText, ind.Indicator);
            }
            if (View.Chart.ShowLabels)
            {
                DrawIndicatorLabel(g, ind, f, ref y1, annoText);
            }
        }

        protected override void EndPrint()
        {
            // After printing, the header gets back its caption text and both header and footer are
            // hidden again.
            chart.Header.Text = captionText;
            chart.Header.Visible = false;
            chart.Footer.Visible = false;
        }

        #region special formatting
        /// <summary>
        /// An increment from 1 to 5 gives 1 and one above 5 gives 0. Below 1, the loop stops at the
        /// first ii where rounding to both ii and ii-1 digits stays positive. For example, 0.2
        /// rounds to 0 at ii=0, to 0.2 at ii=1 with 0 before it, and to 0.2 at ii=2 with 0.2 before
        /// it, giving 2. An increment of zero or less never rounds positive and returns 0.
        /// </summary>
        private static int GetAxisStepExponent(Steema.TeeChart.Axis a)
        {
            int decs = 0;
            if (a.Increment >= 1)
            {
                if (a.Increment <= 5)
                {
                    decs = 1;
                }
            }
            if (a.Increment < 1)
            {
                for (int ii = 0; decs < 1 && ii <= 15; ii++)
                {
                    if (Math.Round(a.Increment, ii) > 0)
                        decs = ii > 0 && Math.Round(a.Increment, ii - 1) > 0 ? ii : 0;
                    else
                        decs = 0;
                }
            }
            return decs;
        }

        private static string GetAxisStepFormat(Steema.TeeChart.Axis a)
        {
            string retVal = ConstantCatalog.GetString(1131);
            int decs = 0;
            double step = a.Increment;
            // An increment of exactly 1 on a small range is replaced by a finer step: 0.0001 when
            // both bounds are under 1 in magnitude, 0.01 when under 10.
            if (Math.Abs(a.Minimum) < 1 && Math.Abs(a.Maximum) < 1 && step == 1)
            {
                step = 0.0001;
            }
            else if (Math.Abs(a.Minimum) < 10 && Math.Abs(a.Maximum) < 10 && step == 1)
            {
                step = 0.01;
            }
            if (step < 1)
            {
                retVal += ConstantCatalog.GetString(1134);
                // decs only controls the loop here. Each pass appends one more catalog digit. A
                // step of 0.01 stops at ii=3 after four appends, while 0.0001 runs through ii=4
                // for five.
                for (int ii = 0; decs < 1 && ii <= 4; ii++)
                {
                    decs = Math.Round(step, ii) > 0 ? (ii > 0 && Math.Round(step, ii - 1) > 0 ? ii : 0) : 0;
                    retVal += ConstantCatalog.GetString(1131);
                }
            }
            return retVal;
        }

        private VPModel.ChartIndicator FindMatchingIndicator(VPModel.ChartIndicator ind)
        {
            VPModel.ChartIndicator matchingIndicator = null;
            // Returns the first chart indicator whose id equals the parent id of ind, or null when
            // none matches.
            foreach (VPModel.ChartIndicator cInd in View.Chart.ChartIndicators.Values)
            {
                if (cInd.Indicator.Id == ind.Indicator.ParentIndicatorId)
                {
                    matchingIndicator = cInd;
                    break;
                }
            }
            return matchingIndicator;
        }

        private Steema.TeeChart.Axis GetSeriesAxis(Steema.TeeChart.Styles.Series s)
        {
            // A null series, or any vertical axis setting other than these three, yields null.
            if (s != null)
            {
                switch (s.VertAxis)
                {
                    case Steema.TeeChart.Styles.VerticalAxis.Left:
                        return chart.Axes.Left;
                    case Steema.TeeChart.Styles.VerticalAxis.Right:
                        return chart.Axes.Right;
                    case Steema.TeeChart.Styles.VerticalAxis.Custom:
                        return s.CustomVertAxis;
                }
            }
            return null;
        }

        private bool IsIndicatorVisible(VPModel.ChartIndicator ind)
        {
            bool expr = ind.Indicator.IsAllowed;
            // An indicator is hidden when RequiresVolume holds for it and the current contract,
            // even if it is allowed.
            bool hidden = ChartIndicator.RequiresVolume(ind, View.Contract);
            return expr && !hidden;
        }

        private bool IsDateIncluded(VPModel.ChartIndicator ind, DateTime dtMax)
        {
            return true;
        }

        private bool HasVisibleIndicators(VPModel.EIndicatorUnit grp)
        {
            if (indicatorsByUnit.ContainsKey(grp))
            {
                // True as soon as one non-empty row exists in the group. A group that is missing
                // or has only empty rows gives false.
                foreach (VPModel.ChartIndicator vi in indicatorsByUnit[grp].Keys)
                {
                    if (!vi.IsEmptyRow)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool IsValueInAxisRange(Steema.TeeChart.Styles.Series s, int TickNumber)
        {
            Steema.TeeChart.Axis a = GetSeriesAxis(s);
            // An axis whose minimum and maximum are both zero is treated as having no range.
            if (0 == a.Minimum && 0 == a.Maximum)
                return false;
            // CalcPosPoint turns the given screen position into an axis value, which is then
            // tested against the inclusive axis bounds.
            double val = a.CalcPosPoint(TickNumber);
            if (val >= a.Minimum && val <= a.Maximum)
                return true;
            return false;
        }
        #endregion
    }
}
