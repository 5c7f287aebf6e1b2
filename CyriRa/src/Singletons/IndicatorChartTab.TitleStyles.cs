using System;
using System.Windows.Forms;
using System.Drawing;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;
using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using CyriRa;
using VPModel;
using VPHelper;
using GaldaZa;

namespace Singletons
{
    internal sealed partial class IndicatorChartTab : TabView
    {
        #region Title & Indicators Operation
        /// <summary>
        /// Draw indicators title word rects
        /// </summary>
        private void DrawIndicators(Graphics3D g)
        {
            dateLabelsDrawn = false;

            ChartFont lf = new ChartFont();
            ApplyFont(View.Font, lf);

            lf.Bold = true;
            g.Font = lf;

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            if (View.Chart.ShowTitle)
            {
                Rectangle rect = chart.Header.ShapeBounds;
                leftMargin = rect.Height + 7;//the 7 is the bottom height off the title
            }
            else
            {
                leftMargin = 3;
            }

            float twoWordOffset = 0F;
            int debugInt = leftMargin;

            int lastPanelUnit = -1;
            foreach (EIndicatorUnit unit in indicatorsByUnit.Keys)
            {
                #region Unit Change Control
                if ((int)unit % 2 == 0 || (int)unit > lastPanelUnit + 1)
                {
                    twoWordOffset = chart.Axes.Bottom.IStartPos;
                    leftMargin = debugInt;
                }
                #endregion

                Steema.TeeChart.Axis baseAxis = null;
                foreach (ChartIndicator indicator in indicatorsByUnit[unit].Keys)
                {
                    #region Draw Basic Indicators' TitleWord and Set AxisLabel
                    if (indicator.IsVisible || IsOverlayType(indicator.Indicator.IndicatorType))
                    {
                        if (IsIndicatorVisible(indicator))
                        {
                            if (indicator.Indicator.IndicatorType != EIndicatorType.Exchangerate)
                            {
                                if (indicator.Indicator.IndicatorType != EIndicatorType.FreeExchangerate)
                                {
                                    if (indicator.Indicator.IndicatorType != EIndicatorType.Close || View.Chart.ShowPriceLine)
                                    {
                                        if (indicatorsByUnit[unit][indicator].Axis.Visible)
                                        {
                                            lastPanelUnit = (int)unit; baseAxis = indicatorsByUnit[unit][indicator].Axis;
                                            if (twoWordOffset == chart.Axes.Bottom.IStartPos)
                                            {
                                                DrawAnnotationBox(g, baseAxis);
                                                if (View.Chart.ShowValues && selectedIndicator != null)
                                                {
                                                    if (selectedIndicator.Indicator != null && indicator != null && ((selectedIndicator.Indicator.IndicatorUnit == EIndicatorUnit.Trend && indicator.Indicator.IndicatorType == EIndicatorType.CustomTrend) || indicatorsByUnit[selectedIndicator.Indicator.IndicatorUnit].Values[0].Axis == baseAxis))
                                                    {
                                                        if (cursorTool.Series.GetVertAxis.Maximum > cursorTool.YValue && cursorTool.Series.GetVertAxis.Minimum < cursorTool.YValue)
                                                        {
                                                            lf.Color = (View.FontColor != 0 ? Color.FromArgb(View.FontColor) : Color.Black);
                                                            DrawIndicatorLabel(g, null, lf, ref twoWordOffset, View.Contract.Market.GetDisplayString(selectedIndicator.Indicator, cursorTool.YValue));
                                                        }
                                                    }
                                                }
                                                DrawIndicatorLabel(g, null, lf, ref twoWordOffset);
                                            }

                                            if (IsOverlayType(indicator.Indicator.IndicatorType) || (indicator.Indicator.IndicatorType == EIndicatorType.QualExchangeRate || indicator.Indicator.IndicatorType == EIndicatorType.QualExchangeRateAverage))
                                            {
                                                DrawIndicatorLabel(g, indicator, lf, ref twoWordOffset);
                                            }
                                            else
                                            {
                                                DrawIndicatorValue(g, indicator, baseAxis, lf, ref twoWordOffset);
                                            }

                                            foreach (ChartIndicator subLine in indicatorsByUnit[unit][indicator].SubLines)
                                            {
                                                if (subLine.Indicator.LineType != LineType.None)
                                                {
                                                    DrawIndicatorValue(g, subLine, baseAxis, lf, ref twoWordOffset);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }
                #region Draw TrendTitle
                if (baseAxis != null)
                {
                    debugInt = baseAxis.IEndPos + 2;
                    if (unit == EIndicatorUnit.Default)
                    {
                        DrawIndicatorLabels(g, ref twoWordOffset, leftMargin, lf);
                        float dl = chartSettings.DrawTrendTitle(g, ref twoWordOffset, leftMargin, lf);
                    }
                }
                #endregion
            }
        }


        protected override int TotalPages
        {
            get
            {
                return chart.Chart.Page.Count;
            }
        }

        #endregion

        #region Set Indicators' Serie Style

        private void ApplyBarStyle(ChartIndicator indicator)
        {
            bool IsConfirm = IsIndicatorVisible(indicator);
            Steema.TeeChart.Styles.Bar BarSerie = indicator.Tag as Steema.TeeChart.Styles.Bar;
            if (BarSerie != null)//柱形图
            {
#if OTHERPRODUCT
                LinkBars(BarSerie);
#endif
                BarSerie.ShowInLegend = indicator.IsVisible && IsConfirm;
                if (BarSerie.Marks != null) BarSerie.Marks.Visible = false;
                BarSerie.Color = Color.FromArgb(indicator.Color);
                BarSerie.Pen.Color = Color.FromArgb(indicator.Color);
#if OTHERPRODUCT
                LinkSerie(BarSerie, indicator.Name);
#endif
                if (indicator.IsVisible && IsConfirm)
                {
                	chart.Chart.Series.Add(BarSerie);
                }
            }
        }
        private void ApplyColorLineStyle(ChartIndicator indicator) //划线笔
        {
            Steema.TeeChart.Tools.ColorLine LinePen = indicator.Tag as Steema.TeeChart.Tools.ColorLine;
#if OTHERPRODUCT
            LinkSerie(LinePen.Pen, indicator.Name);
#endif
            LinePen.Pen.Color = Color.FromArgb(indicator.Color);
            LinePen.Value = indicator.Threshold;
            LinePen.Active = indicator.IsVisible;
        }
        private void ApplyFastLineStyle(ChartIndicator indicator) //划线
        {
            Steema.TeeChart.Styles.FastLine tempLine = indicator.Tag as Steema.TeeChart.Styles.FastLine;
#if OTHERPRODUCT
            LinkBars(tempLine);
#endif
            tempLine.ShowInLegend = indicator.IsVisible;
#if OTHERPRODUCT
            LinkSerie(tempLine.Pointer, indicator.Name);
#endif
            tempLine.Pointer.Color = Color.FromArgb(indicator.Color);
            tempLine.Pointer.Pen.Color = Color.FromArgb(indicator.Color);

            bool IsConfirm = IsIndicatorVisible(indicator);

            if (indicator.IsVisible && IsConfirm)
            {
                chart.Chart.Series.Add(tempLine);
            }

            if (indicator.Indicator.ChildIndicators.Count == 0) return;

            foreach (ChartIndicator temp in indicatorsByUnit[indicator.Indicator.IndicatorUnit][indicator].SubLines)
            {
                if (temp.Tag is Steema.TeeChart.Styles.FastLine)
                {
                    temp.IsVisible = indicator.IsVisible;
                    ApplyFastLineStyle(temp);
                }
                else
                {
                   temp.IsVisible = indicator.IsVisible;
                   if (temp.Tag is Steema.TeeChart.Tools.ColorLine)
                   {
                       ApplyColorLineStyle(temp);
                   }
                }                
            }
        }
        #endregion

        #region Change Trend Link Functions
        private void SelectTrendType(ToolStripMenuItem cmdTrend, ToolStripMenuItem cmdChangeTo, EIndicatorType indicatorType)
        {
            if (cmdTrend.Checked)
            {
                chartSettings.LinkCustomTrendToTrend(null, indicatorType, indicatorType);
                View.IsDirty = true;
                ClearCheckedItems(cmdTrend);
                cmdChangeTo.Checked = true;
            }
            else
            {
                chartSettings.UnlinkSelectedTrendLine();
                ClearCheckedItems(cmdTrend);
            }
            UncheckOtherItems(cmdTrend);
        }

        private void ClearCheckedItems(ToolStripMenuItem toolItem)
        { 
            foreach (var toolSubItem in toolItem.DropDownItems)
            {
                ((ToolStripMenuItem)toolSubItem).Checked = false;
            }
        }

        private void UncheckOtherItems(ToolStripMenuItem toolItem)
        {
            if (toolItem != flatMenuItem)
            {
                flatMenuItem.Checked = false;
                ClearCheckedItems(flatMenuItem);
            }
            if (toolItem != verticalMenuItem)
            {
                verticalMenuItem.Checked = false;
                ClearCheckedItems(verticalMenuItem);
            }
            if (toolItem != rayMenuItem)
            {
                rayMenuItem.Checked = false;
                ClearCheckedItems(rayMenuItem);
            }
            if (toolItem != extendedMenuItem)
            {
                extendedMenuItem.Checked = false;
                ClearCheckedItems(extendedMenuItem);
            }
        }

        private void SelectTrendPair(ToolStripMenuItem cmdCustom, ToolStripMenuItem cmdChangeTo, EIndicatorType startIndicatorType, EIndicatorType endIndicatorType)
        {
            if (cmdChangeTo.Checked)
            {
                chartSettings.LinkCustomTrendToTrend(null, startIndicatorType, endIndicatorType);
                View.IsDirty = true;
                cmdCustom.Checked = true;
                ClearCheckedItems(cmdCustom);
                cmdChangeTo.Checked = true;
            }
            else
            {
                chartSettings.UnlinkSelectedTrendLine();
                cmdCustom.Checked = false;
                ClearCheckedItems(cmdCustom);
            }
            UncheckOtherItems(cmdCustom);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
