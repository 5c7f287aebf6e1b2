#pragma warning disable 1591 // Missing XML comment
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;
using VPModel;
using VPUI;

namespace Singletons
{
    internal sealed partial class IndicatorChartTab : CyriRa.TabView
    {
        #region Reset

        public override void Reset()
        {
            if (this.IsReplaceInProgress)
            {
                return;
            }

            var tab = CyriRa.FormMain.Instance.UltraTabbedMdiManager.TabFromForm(this);
            bool saveEnableUpdate = (tab != null) && this.Visible && this.IsActive && ((tab.IsSelected) || (tab.IsFormActive));
            bool keepChartHidden = false;

            try
            {
                if (!this.View.HasData)
                {
                    this.UpdateMsgLabel(string.Empty);
                    return;
                }

                if ((this.View.Chart == null) || (this.View.ViewableData.Keys.Count == 0))
                {
                    chart.Hide();
                    keepChartHidden = true;
                    CyriRa.FormMain.Instance.EnableChildClose(this, false);

                    if (saveEnableUpdate)
                    {
                        CyriRa.FormMain.Instance.UpdateToolbarButtons();
                    }

                    return;
                }
                
                if (saveEnableUpdate)
                {
                    CyriRa.FormMain.Instance.UpdateToolbarButtons();
                }

                chart.Invalidate();

                foreach (ColorLine colorLine in this.indicatorsByKey.Keys)
                {
                    colorLine.Active = false;
                }

                indicatorsByKey.Clear();

                #region Deactivate color lines

                trendLinesById.Clear();

                for (int toolIndex = chart.Tools.Count - 1; toolIndex >= 0; toolIndex--)
                {
                    Steema.TeeChart.Tools.Tool tool = chart.Tools[toolIndex];
                    if ((object)this.chart.Chart == (object)tool.Chart)
                    {
                        if (tool is ColorLine)
                        {
                            tool.Active = false;
                        }
                    }
                }

                #endregion

                chart.Chart.Series.RemoveAllSeries();
                chart.Axes.Custom.Clear();

#if OTHERPRODUCT
                View.RefreshData();
                View.Indicators.Recalculate();
#endif

                ResetSeries();
                UpdateCursorStyle();

                ApplyFont(View.Font, chart.Graphics3D.Font);
                ApplyFont(View.Font, chart.SubHeader.Font);
                ApplyFont(View.Font, chart.Axes.Bottom.Labels.Font);

                foreach (EIndicatorUnit unit in indicatorsByUnit.Keys)
                {
                    if (indicatorsByUnit.ContainsKey(unit))
                    {
                        foreach (AxisSubLineGroup seriesMap in indicatorsByUnit[unit].Values)
                        {
                            ApplyFont(View.Font, seriesMap.Axis.Labels.Font);
                            break;
                        }
                    }
                }

                ApplyFont(View.Font, chart.Legend.Font);
                ApplyFont(View.Font, chart.Footer.Font);

                ChartFont chartFont = chart.Footer.Font;
                chartFont.Size = chartFont.Size + 4;

                ApplyFont(View.Font, chart.Header.Font);
                chart.Header.Font.Size = Convert.ToInt32(View.Font.Size + 4f);
                chart.Header.Font.Bold = true;
                chart.Header.Text = chartHeaderText;
                chart.Header.AdjustFrame = false;
                chart.SubHeader.Text = captionText;
                chart.SubHeader.AdjustFrame = false;
                chart.AutoRepaint = true;

                // Force a recalculation
                try
                {
                    chart.Draw();
                }
                catch
                {
                }

                int finishIndex = View.ViewableData.Keys.IndexOf(View.DataTo);
                int startIndex = View.ViewableData.Keys.IndexOf(View.DataFrom);

                if (finishIndex - startIndex + 1 >= View.MinDays)
                {
                    InitCandleSeries();
                    RefreshIndicatorSeries();
                    LayoutAxes();
                    ArrangeAxes();
                    UpdateScrollBar();
                    HandleScroll(null, new ScrollEventArgs(ScrollEventType.EndScroll, horizontalScrollBar.Value));
                    this.EndInvoke(this.BeginInvoke(new System.Action(InitializeTrendLines)));
                    return;
                }

                View.ApplyDisplayRange();
                chart.AutoRepaint = false;
#if OTHERPRODUCT
                View.ResetDefaults();
#endif

                DateTime startDate = View.DataFrom;
                string strStart = startDate.ToString("d", CultureInfo.CurrentCulture);
                startDate = View.DataTo;
                string strFinish = startDate.ToString("d", CultureInfo.CurrentCulture);

                string strMsg = string.Format(CultureInfo.CurrentCulture,
                UiResources.ChartInvalidDataRange, strStart, strFinish,
                string.Concat(View.Contract.ToString(), ConstantCatalog.GetString(961), View.Chart.ToString()));

                MessageBox.Show(strMsg, CyriRa.FormMain.Instance.GetProductDescription(), MessageBoxButtons.OK, MessageBoxIcon.Hand);

                CyriRa.FormMain.Instance.UpdatingTabs = false;
                if (tab != null)
                {
                    tab.Close();
                }
            }
            finally
            {
                if (!this.IsReplaceInProgress)
                {
                    if (!keepChartHidden)
                    {
                        CyriRa.FormMain.Instance.EnableChildClose(this, true);
                    }
                    this.Cursor = Cursors.Default;
                    if (!keepChartHidden)
                    {
                        this.chart.Show();
                    }
                    // the tool bar was updated above while the chart was still hidden (before its first data)
                    if (saveEnableUpdate)
                    {
                        CyriRa.FormMain.Instance.UpdateToolbarButtons();
                    }
                }
            }
        }
        #endregion

        #region ResetSeries

        /// <summary>
        /// Makes one TeeChart series for each of the view's chart indicators (kept in the indicator's
        /// Tag) and files the indicators by unit under their axes: the price unit under the left axis,
        /// every other unit on a custom axis of its own. The candles and the price unit's lines are drawn
        /// on the right axis, which the chart ranges to them and its line drawing reads. A sub-indicator
        /// goes with its parent's axis as one of its sub-lines.
        /// </summary>
        private void ResetSeries()
        {
            indicatorsByUnit.Clear();
            indicatorsByKey.Clear();
            candleIndicator = null;

            System.Collections.Generic.Dictionary<EIndicatorUnit, Steema.TeeChart.Axis> unitAxes = new System.Collections.Generic.Dictionary<EIndicatorUnit, Steema.TeeChart.Axis>();
            foreach (ChartIndicator indicator in View.Chart.ChartIndicators.Values)
            {
                if (null == indicator.Indicator)
                {
                    continue;
                }

                EIndicatorUnit unit = indicator.Indicator.IndicatorUnit;
                Steema.TeeChart.Axis axis;
                if (!unitAxes.TryGetValue(unit, out axis))
                {
                    if (EIndicatorUnit.Price == unit)
                    {
                        axis = chart.Axes.Left;
                    }
                    else
                    {
                        axis = new Steema.TeeChart.Axis(false, false, chart.Chart);
                        chart.Axes.Custom.Add(axis);
                    }
                    unitAxes.Add(unit, axis);
                }

                if (EIndicatorType.CandleUp == indicator.Indicator.IndicatorType)
                {
                    candleIndicator = indicator;
                    indicator.Tag = new Candle(chart.Chart) { VertAxis = VerticalAxis.Right };
                }
                else if (EIndicatorUnit.Price == unit)
                {
                    AddFastLine(indicator, VerticalAxis.Right);
                }
                else
                {
                    AddFastLine(indicator, axis);
                }
            }

            foreach (ChartIndicator indicator in View.Chart.ChartIndicators.Values)
            {
                if (null != indicator.Indicator && null == indicator.Indicator.ParentIndicator)
                {
                    RegisterIndicatorAxis(indicator, unitAxes[indicator.Indicator.IndicatorUnit]);
                }
            }

            foreach (ChartIndicator indicator in View.Chart.ChartIndicators.Values)
            {
                if (null == indicator.Indicator || null == indicator.Indicator.ParentIndicator)
                {
                    continue;
                }

                ChartIndicator parent;
                if (View.Chart.ChartIndicators.TryGetValue(indicator.Indicator.ParentIndicator.IndicatorType, out parent)
                    && null != parent.Indicator
                    && indicatorsByUnit.ContainsKey(parent.Indicator.IndicatorUnit)
                    && indicatorsByUnit[parent.Indicator.IndicatorUnit].ContainsKey(parent))
                {
                    indicatorsByUnit[parent.Indicator.IndicatorUnit][parent].SubLines.Add(indicator);
                }
                else
                {
                    RegisterIndicatorAxis(indicator, unitAxes[indicator.Indicator.IndicatorUnit]);
                }
            }
        }

        #endregion


        #region InitializePrintDocument

        public static void InitializePrintDocument()
        {
            printDocument = new PrintDocument();

            var printOptions = CyriRa.FormMain.Instance.ViewSettings.PrintSettings;
            printDocument.DefaultPageSettings.Margins = new Margins(printOptions.LeftMargin, printOptions.RightMargin, printOptions.TopMargin, printOptions.BottomMargin);
            printDocument.DefaultPageSettings.Landscape = printOptions.Landscape;
        }

        #endregion InitializePrintDocument


        #region SetStatusPanels

        public override void SetStatusPanels()
        {
            CyriRa.FormMain.Instance.SetPanels(new System.Collections.Generic.List<string>(), View);
        }

        #endregion SetStatusPanels

        #region StartReplaceContract

        public override void StartReplaceContract(VPModel.View view, VPModel.Contract contract)
        {
            #region Remove cursor tool 
            
            if (cursorTool != null)
            {
                cursorTool.Change -= OnCursorChanged;
                cursorTool.XValue = 0.0;
                cursorTool.FollowMouse = false;
                cursorTool.Active = false;
            }

            #endregion 
            
            chart.Visible = false;
            chart.AutoRepaint = false;

            if (chartSettings != null)
            {
                chartSettings.ResetToDefault();
            }

            base.StartReplaceContract(view, contract);
        }

        #endregion StartReplaceContract

        #region UpdateMsgLabel

        public override void UpdateMsgLabel(string msg)
        {
            if (string.Equals(msg, string.Empty))
            {
                msg = string.Format(UiResources.CyriRaUnableToLoad, "'{0}'");
            }

            this.statusLabel.Text = msg;
            this.statusLabel.Refresh();
        }

        #endregion UpdateMsgLabel

        #region OnChartDraw

        void OnChartDraw(object sender, Graphics3D e)
        {
            e.ClearShadow();
        }

        #endregion


        #region OnBarPaint
     
        void OnBarPaint(object sender, Graphics3D e)
        {
            Bar seriesToDraw = sender as Bar;

            // Only when the scroll bar shows the last page
            if (horizontalScrollBar.Value + horizontalScrollBar.LargeChange == horizontalScrollBar.Maximum + 1)
            {
                int iStartPos = seriesToDraw.GetHorizAxis.IStartPos;
                int iEndPos = seriesToDraw.GetHorizAxis.IEndPos;
                int iStartPosValue = seriesToDraw.GetVertAxis.IStartPos;
                int iEndPosValue = seriesToDraw.GetVertAxis.IEndPos;

                if (seriesToDraw.MinYValue() <= seriesToDraw.GetVertAxis.Minimum)
                {
                    seriesToDraw.Origin = seriesToDraw.GetVertAxis.Minimum - seriesToDraw.GetVertAxis.Increment;
                }
                else if (seriesToDraw.YValues.Maximum >= seriesToDraw.GetVertAxis.Maximum)
                {
                    seriesToDraw.Origin = seriesToDraw.GetVertAxis.Maximum + seriesToDraw.GetVertAxis.Increment;
                }
                else
                {
                    seriesToDraw.Origin = seriesToDraw.YValues[0];
                }

                e.Rectangle(iStartPos, iStartPosValue, iEndPos, iEndPosValue);
            }
        }
        #endregion


        #region OnToolStripItemClicked

        void OnToolStripItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                if (e.ClickedItem == removeTrendLineMenuItem)
                {
                    chartSettings.RemoveSelectedTrendLine();
                }
                else if (e.ClickedItem == opportunityCalculatorMenuItem)
                {
                    chartSettings.ActivateOpportunityCalculator();
                }
            }
            catch (Exception ex)
            {
                UI.ShowError(this, ex);
            }
        }

        #endregion


        #region OnClosing2

        private void OnClosing2(object sender, CancelEventArgs e)
        {
            this.EndInvoke(this.BeginInvoke(new System.Action<CancelEventArgs>(ctxmnuViewport_Opening), e));
        }

        #endregion 

    }
}

#pragma warning restore 1591 // Missing XML comment
