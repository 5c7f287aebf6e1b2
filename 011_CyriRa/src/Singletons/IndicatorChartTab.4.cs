using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabbedMdi;
using Steema.TeeChart;
using CyriRa;
using VPModel;
using VPUI;
using Indicator = VPModel.Indicator;

namespace Singletons
{
    internal sealed partial class IndicatorChartTab : TabView
    {
        private void HandleScroll(object sender, ScrollEventArgs e)
        {
            #region validate arguments
            var lastEvent = sender == null;
            if (!lastEvent)
            {
                if (e.Type == ScrollEventType.EndScroll)
                    return;
            }
            #endregion

            #region try - catch
            try
            {
                #region code
                var mouseDragged = e.Type == ScrollEventType.LargeDecrement || e.Type == ScrollEventType.LargeIncrement;

                if (sender != null)
                    if (mouseDragged)
                        SetTabCursor(e.Type == ScrollEventType.LargeDecrement);

                var toPosition = View.Timeline.IndexOf(View.From);
                var fromPosition = View.Timeline.IndexOf(View.To);

                #region handle end of year
                if (sender != null)
                {
                    if (View.DisplayRange == VPModel.EDisplayRange.Year && e.Type == ScrollEventType.SmallDecrement)
                    {
                        --toPosition;
                    }
                    else if (View.DisplayRange == VPModel.EDisplayRange.Year && e.Type == ScrollEventType.SmallIncrement)
                    {
                        ++fromPosition;
                    }
                    else
                    {
                        toPosition = e.NewValue;
                        fromPosition = e.NewValue + horizontalScrollBar.LargeChange;
                    }
                }
                else if (toPosition == 0 || (toPosition != 0 && View.Timeline.Count > fromPosition))
                {
                    fromPosition = View.Timeline.IndexOf(View.To);
                }
                #endregion

                chart.Axes.Bottom.Minimum = toPosition;
                chart.Axes.Bottom.Maximum = fromPosition;

                if (fromPosition == horizontalScrollBar.Maximum + 1)
                {
                    var bottomAxis = chart.Axes.Bottom;
                    bottomAxis.Maximum = bottomAxis.Minimum + 2;
                }

                if (View.Timeline.Count > 0)
                {
                    if (sender != null && !mouseDragged)
                    {
                        View.From = View.Timeline.Dates[toPosition];
                        RequestRedraw();
                    }
                    if (View.Timeline.Count <= fromPosition)
                    {
                        fromPosition = View.Timeline.Count - 1;
                        chart.Axes.Bottom.Maximum = fromPosition + 2;
                        chart.Axes.Bottom.Minimum = toPosition;
                        horizontalScrollBar.Maximum = fromPosition;
                    }
                    if (sender != null && !mouseDragged)
                    {
                        View.To = View.Timeline.Dates[fromPosition];
                        RequestRedraw();
                    }

                    UpdateAxes();
                    AdjustCursorPosition();
                }

                #region show current date in tab
                chart.Header.Text = string.Concat(new[]
                {
                    View.Plan.Unit.Name,
                    Durations.GetString(975),
                    View.Plan.Name,
                    Durations.GetString(982),
                    View.From.ToShortDateString(),
                    Durations.GetString(975),
                    View.To.ToShortDateString(),
                    Durations.GetString(995)
                });
                #endregion

                var mdiTab = CyriRa.FormMain.Instance.UltraTabbedMdiManager.TabFromForm(this);

                if (mdiTab != null)
                    if (Visible)
                        if (IsMdiChild)
                            if (mdiTab.IsFormActive || mdiTab.IsFormVisible)
                                CyriRa.FormMain.Instance.UpdateToolbarButtons();

                if (e.Type == ScrollEventType.SmallDecrement || e.Type == ScrollEventType.SmallIncrement)
                {
                    if (View.DisplayRange == VPModel.EDisplayRange.Year)
                        UpdateScrollBar();
                }
                #endregion
            }
            catch (Exception ex)
            {
                UI.ShowError(this, ex);
            }
            #endregion
        }

        private void RequestRedraw()
        {
            #region code
            if (View.DisplayRange == VPModel.EDisplayRange.Year)
            {
                FormMain.Instance.GridView.DirtyCalculations = true;
            }
            #endregion
        }

        private void OnMaximizeToggleClick(object sender, EventArgs e)
        {
            #region try - catch
            try
            {
                #region code
                if (CyriRa.FormMain.Instance.UltraTabbedMdiManager.ActiveTab.State ==
                    Infragistics.Win.UltraWinTabbedMdi.MdiTabState.Maximized)
                {
                    RestoreTab();
                    return;
                }
                MaximizeTab();
                #endregion
            }
            catch (Exception ex)
            {
                UI.ShowError(this, ex);
            }
            #endregion
        }

        private void OnMaximizeClick(object sender, EventArgs e)
        {
            MaximizeTab();
        }

        private void OnToggleLineDrawing(object sender, EventArgs e)
        {
            chartSettings.EnableDrawing(lineDrawingMenuItem.Checked);
            lineDrawingMenuItem.Checked = !lineDrawingMenuItem.Checked;
            DisableLineDrawing = lineDrawingMenuItem.Checked;
        }

        private void OnAddFirstIndicatorSet(object sender, EventArgs e)
        {
            UpdateLinkMenuItemForPair(firstDepMenuItem, EIndicatorType.Dep, EIndicatorType.Dep);
            UpdateLinkMenuItemForPair(firstObligationsMenuItem, EIndicatorType.Dep, EIndicatorType.Obligations);
            UpdateLinkMenuItemForPair(firstOpenMenuItem, EIndicatorType.Dep, EIndicatorType.Open);
            UpdateLinkMenuItemForPair(firstFMenuItem, EIndicatorType.Dep, EIndicatorType.F);
        }

        private void OnAddFirstIndicator(object sender, EventArgs e)
        {
            SelectTrendType(flatMenuItem, firstDepMenuItem, EIndicatorType.Dep);
        }

        private void OnSetFirstIndicatorOne(object sender, EventArgs e)
        {
            SelectTrendPair(flatMenuItem, firstDepMenuItem, EIndicatorType.Dep, EIndicatorType.Dep);
        }

        private void OnSetFirstIndicatorTwo(object sender, EventArgs e)
        {
            SelectTrendPair(flatMenuItem, firstObligationsMenuItem, EIndicatorType.Dep, EIndicatorType.Obligations);
        }

        private void OnSetFirstIndicatorThree(object sender, EventArgs e)
        {
            SelectTrendPair(flatMenuItem, firstOpenMenuItem, EIndicatorType.Dep, EIndicatorType.Open);
        }

        private void OnSetFirstIndicatorFour(object sender, EventArgs e)
        {
            SelectTrendPair(flatMenuItem, firstFMenuItem, EIndicatorType.Dep, EIndicatorType.F);
        }

        private void OnAddSecondIndicatorSet(object sender, EventArgs e)
        {
            UpdateLinkMenuItemForPair(secondObligationsMenuItem, EIndicatorType.Obligations, EIndicatorType.Obligations);
            UpdateLinkMenuItemForPair(secondOpenMenuItem, EIndicatorType.Obligations, EIndicatorType.Open);
            UpdateLinkMenuItemForPair(secondDepMenuItem, EIndicatorType.Obligations, EIndicatorType.Dep);
            UpdateLinkMenuItemForPair(secondFMenuItem, EIndicatorType.Obligations, EIndicatorType.F);
        }

        private void OnAddSecondIndicator(object sender, EventArgs e)
        {
            SelectTrendType(rayMenuItem, secondObligationsMenuItem, EIndicatorType.Obligations);
        }

        private void OnSetSecondIndicatorOne(object sender, EventArgs e)
        {
            SelectTrendPair(rayMenuItem, secondObligationsMenuItem, EIndicatorType.Obligations, EIndicatorType.Obligations);
        }

        private void OnSetSecondIndicatorTwo(object sender, EventArgs e)
        {
            SelectTrendPair(rayMenuItem, secondDepMenuItem, EIndicatorType.Obligations, EIndicatorType.Dep);
        }

        private void OnSetSecondIndicatorThree(object sender, EventArgs e)
        {
            SelectTrendPair(rayMenuItem, secondOpenMenuItem, EIndicatorType.Obligations, EIndicatorType.Open);
        }

        private void OnSetSecondIndicatorFour(object sender, EventArgs e)
        {
            SelectTrendPair(rayMenuItem, secondFMenuItem, EIndicatorType.Obligations, EIndicatorType.F);
        }

        private void OnAddThirdIndicatorSet(object sender, EventArgs e)
        {
            UpdateLinkMenuItemForPair(thirdOpenMenuItem, EIndicatorType.Open, EIndicatorType.Open);
            UpdateLinkMenuItemForPair(thirdObligationsMenuItem, EIndicatorType.Open, EIndicatorType.Obligations);
            UpdateLinkMenuItemForPair(thirdDepMenuItem, EIndicatorType.Open, EIndicatorType.Dep);
            UpdateLinkMenuItemForPair(thirdFMenuItem, EIndicatorType.Open, EIndicatorType.F);
        }

        private void OnAddThirdIndicator(object sender, EventArgs e)
        {
            SelectTrendType(extendedMenuItem, thirdOpenMenuItem, EIndicatorType.Open);
        }

        private void OnSetThirdIndicatorOne(object sender, EventArgs e)
        {
            SelectTrendPair(extendedMenuItem, thirdOpenMenuItem, EIndicatorType.Open, EIndicatorType.Open);
        }

        private void OnSetThirdIndicatorTwo(object sender, EventArgs e)
        {
            SelectTrendPair(extendedMenuItem, thirdObligationsMenuItem, EIndicatorType.Open, EIndicatorType.Obligations);
        }

        private void OnSetThirdIndicatorThree(object sender, EventArgs e)
        {
            SelectTrendPair(extendedMenuItem, thirdDepMenuItem, EIndicatorType.Open, EIndicatorType.Dep);
        }

        private void OnSetThirdIndicatorFour(object sender, EventArgs e)
        {
            SelectTrendPair(extendedMenuItem, thirdFMenuItem, EIndicatorType.Open, EIndicatorType.F);
        }

        private void OnAddFourthIndicatorSet(object sender, EventArgs e)
        {
            UpdateLinkMenuItemForPair(fourthFMenuItem, EIndicatorType.F, EIndicatorType.F);
            UpdateLinkMenuItemForPair(fourthObligationsMenuItem, EIndicatorType.F, EIndicatorType.Obligations);
            UpdateLinkMenuItemForPair(fourthDepMenuItem, EIndicatorType.F, EIndicatorType.Dep);
            UpdateLinkMenuItemForPair(fourthOpenMenuItem, EIndicatorType.F, EIndicatorType.Open);
        }

        private void OnAddFourthIndicator(object sender, EventArgs e)
        {
            SelectTrendType(verticalMenuItem, fourthFMenuItem, EIndicatorType.F);
        }

        private void OnSetFourthIndicatorOne(object sender, EventArgs e)
        {
            SelectTrendPair(verticalMenuItem, fourthFMenuItem, EIndicatorType.F, EIndicatorType.F);
        }

        private void OnSetFourthIndicatorTwo(object sender, EventArgs e)
        {
            SelectTrendPair(verticalMenuItem, fourthObligationsMenuItem, EIndicatorType.F, EIndicatorType.Obligations);
        }

        private void OnSetFourthIndicatorThree(object sender, EventArgs e)
        {
            SelectTrendPair(verticalMenuItem, fourthOpenMenuItem, EIndicatorType.F, EIndicatorType.Open);
        }

        private void OnSetFourthIndicatorFour(object sender, EventArgs e)
        {
            SelectTrendPair(verticalMenuItem, fourthDepMenuItem, EIndicatorType.F, EIndicatorType.Dep);
        }

        private void OnShowProperties(object sender, EventArgs e)
        {
            try
            {
                CyriRa.FormMain.Instance.ShowProperties(this);
            }
            catch (Exception ex)
            {
                UI.ShowError(this, ex);
            }
        }

        private void OnRestoreClick(object sender, EventArgs e)
        {
            RestoreTab();
        }

        private void OnChartPaint(object sender, Steema.TeeChart.Drawing.Graphics3D e)
        {
            var fontSize = e.Font.Size;

            try
            {
                DrawIndicators(e);
                DrawLogo(e);
            }
            catch (Exception ex)
            {
                UI.ShowError(this, ex);
            }
            finally
            {
                e.Font.Size = fontSize;
            }
        }

        private void OnGetAxisLabel(object sender, GetAxisLabelEventArgs e)
        {
            try
            {
                Indicator indicator;

                if (((Axis)sender).Equals(chart.Axes.Left))
                {
                    var value = Convert.ToDouble(e.LabelText);
                    e.LabelText = View.Plan.Unit.Format(null, value);
                }
                else if (TryFindAxisIndicator((Axis)sender, out indicator))
                {
                    var value = Convert.ToDouble(e.LabelText);
                    e.LabelText = View.Plan.Unit.Format(indicator, value);
                }
                else if (((Axis)sender).Equals(leftAxis))
                {
                    var value = Convert.ToDouble(e.LabelText);
                    e.LabelText = View.Plan.Unit.Format(null, value);
                }
                else if (((Axis)sender).Equals(chart.Axes.Bottom))
                {
                    if (e.LabelText == Durations.GetString(998) || e.LabelText == Durations.GetString(1013))
                    {
                        e.LabelText = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                UI.ShowError(this, ex);
            }
        }

        private void OnGetLegendText(object sender, GetLegendTextEventArgs e)
        {
            if (e.Text.IndexOf(Durations.GetString(1020)) != -1)
            {
                e.Text = e.Text.Substring(0, e.Text.IndexOf(Durations.GetString(1020)));
            }
        }

        private void OnToggleTitleVisible(object sender, EventArgs e)
        {
            statusLabel.Visible = !chart.Visible;
        }

        private void OnColorLineChanged(object sender, EventArgs e)
        {
            var colorLine = sender as Steema.TeeChart.Tools.ColorLine;
            if (indicatorsByKey != null)
            {
                if (indicatorsByKey.ContainsKey(colorLine))
                {
                    indicatorsByKey[colorLine].Value = colorLine.Value;
                    View.Modified = true;
                }
            }
        }
    }
}
