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

                var toPosition = View.ViewableData.IndexOfKey(View.DataFrom);
                var fromPosition = View.ViewableData.IndexOfKey(View.DataTo);

                #region handle end of year
                if (sender != null)
                {
                    if (View.DisplayRange == VPModel.EDisplayRange.Months12 && e.Type == ScrollEventType.SmallDecrement)
                    {
                        toPosition = Math.Max(toPosition - 1, 0);
                    }
                    else if (View.DisplayRange == VPModel.EDisplayRange.Months12 && e.Type == ScrollEventType.SmallIncrement)
                    {
                        ++fromPosition;
                    }
                    else
                    {
                        toPosition = e.NewValue;
                        fromPosition = e.NewValue + horizontalScrollBar.LargeChange;
                    }
                }
                else if (toPosition == 0 || (toPosition != 0 && View.ViewableData.Count > fromPosition))
                {
                    fromPosition = View.ViewableData.IndexOfKey(View.DataTo);
                }
                #endregion

                chart.Axes.Bottom.Minimum = toPosition;
                chart.Axes.Bottom.Maximum = fromPosition;

                if (fromPosition == horizontalScrollBar.Maximum + 1)
                {
                    var bottomAxis = chart.Axes.Bottom;
                    bottomAxis.Maximum = bottomAxis.Maximum + 2;
                }

                if (View.ViewableData.Count > 0)
                {
                    if (sender != null && !mouseDragged)
                    {
                        View.DataFrom = View.ViewableData.Keys[toPosition];
                        RequestRedraw();
                    }
                    if (View.ViewableData.Count <= fromPosition)
                    {
                        fromPosition = View.ViewableData.Count - 1;
                        chart.Axes.Bottom.Maximum = fromPosition + 2;
                        chart.Axes.Bottom.Minimum = toPosition;
                        horizontalScrollBar.Maximum = fromPosition;
                    }
                    if (sender != null && !mouseDragged)
                    {
                        View.DataTo = View.ViewableData.Keys[fromPosition];
                        RequestRedraw();
                    }

                    UpdateAxes();
                    AdjustCursorPosition();
                }

                #region show current date in tab
                chart.Header.Text = string.Concat(new[]
                {
                    View.Contract.Market.GetContractUnitString,
                    Durations.GetString(975),
                    View.Contract.Market.Name,
                    Durations.GetString(982),
                    View.DataFrom.ToShortDateString(),
                    Durations.GetString(975),
                    View.DataTo.ToShortDateString(),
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
                    if (View.DisplayRange == VPModel.EDisplayRange.Months12)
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
            if (View.DisplayRange == VPModel.EDisplayRange.Months12)
            {
#if OTHERPRODUCT
                FormMain.Instance.GridView.DirtyCalculations = true;
#endif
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
            chartSettings.EnableDrawing(drawLineMenuItem.Checked);
            drawLineMenuItem.Checked = !drawLineMenuItem.Checked;
            DisableLineDrawing = drawLineMenuItem.Checked;
        }

        private void OnAddFirstIndicatorSet(object sender, EventArgs e)
        {
            UpdateLinkMenuItemForPair(firstIndicatorOneMenuItem, EIndicatorType.High, EIndicatorType.High);
            UpdateLinkMenuItemForPair(firstIndicatorTwoMenuItem, EIndicatorType.High, EIndicatorType.Low);
            UpdateLinkMenuItemForPair(firstIndicatorThreeMenuItem, EIndicatorType.High, EIndicatorType.Open);
            UpdateLinkMenuItemForPair(firstIndicatorFourMenuItem, EIndicatorType.High, EIndicatorType.Close);
        }

        private void OnAddFirstIndicator(object sender, EventArgs e)
        {
            SelectTrendType(flatMenuItem, firstIndicatorOneMenuItem, EIndicatorType.High);
        }

        private void OnSetFirstIndicatorOne(object sender, EventArgs e)
        {
            SelectTrendPair(flatMenuItem, firstIndicatorOneMenuItem, EIndicatorType.High, EIndicatorType.High);
        }

        private void OnSetFirstIndicatorTwo(object sender, EventArgs e)
        {
            SelectTrendPair(flatMenuItem, firstIndicatorTwoMenuItem, EIndicatorType.High, EIndicatorType.Low);
        }

        private void OnSetFirstIndicatorThree(object sender, EventArgs e)
        {
            SelectTrendPair(flatMenuItem, firstIndicatorThreeMenuItem, EIndicatorType.High, EIndicatorType.Open);
        }

        private void OnSetFirstIndicatorFour(object sender, EventArgs e)
        {
            SelectTrendPair(flatMenuItem, firstIndicatorFourMenuItem, EIndicatorType.High, EIndicatorType.Close);
        }

        private void OnAddSecondIndicatorSet(object sender, EventArgs e)
        {
            UpdateLinkMenuItemForPair(secondIndicatorOneMenuItem, EIndicatorType.Low, EIndicatorType.Low);
            UpdateLinkMenuItemForPair(secondIndicatorThreeMenuItem, EIndicatorType.Low, EIndicatorType.Open);
            UpdateLinkMenuItemForPair(secondIndicatorTwoMenuItem, EIndicatorType.Low, EIndicatorType.High);
            UpdateLinkMenuItemForPair(secondIndicatorFourMenuItem, EIndicatorType.Low, EIndicatorType.Close);
        }

        private void OnAddSecondIndicator(object sender, EventArgs e)
        {
            SelectTrendType(rayMenuItem, secondIndicatorOneMenuItem, EIndicatorType.Low);
        }

        private void OnSetSecondIndicatorOne(object sender, EventArgs e)
        {
            SelectTrendPair(rayMenuItem, secondIndicatorOneMenuItem, EIndicatorType.Low, EIndicatorType.Low);
        }

        private void OnSetSecondIndicatorTwo(object sender, EventArgs e)
        {
            SelectTrendPair(rayMenuItem, secondIndicatorTwoMenuItem, EIndicatorType.Low, EIndicatorType.High);
        }

        private void OnSetSecondIndicatorThree(object sender, EventArgs e)
        {
            SelectTrendPair(rayMenuItem, secondIndicatorThreeMenuItem, EIndicatorType.Low, EIndicatorType.Open);
        }

        private void OnSetSecondIndicatorFour(object sender, EventArgs e)
        {
            SelectTrendPair(rayMenuItem, secondIndicatorFourMenuItem, EIndicatorType.Low, EIndicatorType.Close);
        }

        private void OnAddThirdIndicatorSet(object sender, EventArgs e)
        {
            UpdateLinkMenuItemForPair(thirdIndicatorOneMenuItem, EIndicatorType.Open, EIndicatorType.Open);
            UpdateLinkMenuItemForPair(thirdIndicatorTwoMenuItem, EIndicatorType.Open, EIndicatorType.Low);
            UpdateLinkMenuItemForPair(thirdIndicatorThreeMenuItem, EIndicatorType.Open, EIndicatorType.High);
            UpdateLinkMenuItemForPair(thirdIndicatorFourMenuItem, EIndicatorType.Open, EIndicatorType.Close);
        }

        private void OnAddThirdIndicator(object sender, EventArgs e)
        {
            SelectTrendType(extendedMenuItem, thirdIndicatorOneMenuItem, EIndicatorType.Open);
        }

        private void OnSetThirdIndicatorOne(object sender, EventArgs e)
        {
            SelectTrendPair(extendedMenuItem, thirdIndicatorOneMenuItem, EIndicatorType.Open, EIndicatorType.Open);
        }

        private void OnSetThirdIndicatorTwo(object sender, EventArgs e)
        {
            SelectTrendPair(extendedMenuItem, thirdIndicatorTwoMenuItem, EIndicatorType.Open, EIndicatorType.Low);
        }

        private void OnSetThirdIndicatorThree(object sender, EventArgs e)
        {
            SelectTrendPair(extendedMenuItem, thirdIndicatorThreeMenuItem, EIndicatorType.Open, EIndicatorType.High);
        }

        private void OnSetThirdIndicatorFour(object sender, EventArgs e)
        {
            SelectTrendPair(extendedMenuItem, thirdIndicatorFourMenuItem, EIndicatorType.Open, EIndicatorType.Close);
        }

        private void OnAddFourthIndicatorSet(object sender, EventArgs e)
        {
            UpdateLinkMenuItemForPair(fourthIndicatorOneMenuItem, EIndicatorType.Close, EIndicatorType.Close);
            UpdateLinkMenuItemForPair(fourthIndicatorTwoMenuItem, EIndicatorType.Close, EIndicatorType.Low);
            UpdateLinkMenuItemForPair(fourthIndicatorFourMenuItem, EIndicatorType.Close, EIndicatorType.High);
            UpdateLinkMenuItemForPair(fourthIndicatorThreeMenuItem, EIndicatorType.Close, EIndicatorType.Open);
        }

        private void OnAddFourthIndicator(object sender, EventArgs e)
        {
            SelectTrendType(verticalMenuItem, fourthIndicatorOneMenuItem, EIndicatorType.Close);
        }

        private void OnSetFourthIndicatorOne(object sender, EventArgs e)
        {
            SelectTrendPair(verticalMenuItem, fourthIndicatorOneMenuItem, EIndicatorType.Close, EIndicatorType.Close);
        }

        private void OnSetFourthIndicatorTwo(object sender, EventArgs e)
        {
            SelectTrendPair(verticalMenuItem, fourthIndicatorTwoMenuItem, EIndicatorType.Close, EIndicatorType.Low);
        }

        private void OnSetFourthIndicatorThree(object sender, EventArgs e)
        {
            SelectTrendPair(verticalMenuItem, fourthIndicatorThreeMenuItem, EIndicatorType.Close, EIndicatorType.Open);
        }

        private void OnSetFourthIndicatorFour(object sender, EventArgs e)
        {
            SelectTrendPair(verticalMenuItem, fourthIndicatorFourMenuItem, EIndicatorType.Close, EIndicatorType.High);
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
                    e.LabelText = View.Contract.Market.GetDisplayString(null, value);
                }
                else if (TryFindAxisIndicator((Axis)sender, out indicator))
                {
                    var value = Convert.ToDouble(e.LabelText);
                    e.LabelText = View.Contract.Market.GetDisplayString(indicator, value);
                }
                else if (((Axis)sender).Equals(leftAxis))
                {
                    var value = Convert.ToDouble(e.LabelText);
                    e.LabelText = View.Contract.Market.GetDisplayString(null, value);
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
                    indicatorsByKey[colorLine].Threshold = colorLine.Value;
                    View.IsDirty = true;
                }
            }
        }

        /// <summary>
        /// The tab's cursor while the user pages the chart with the scroll bar: a pan to the left
        /// (back in time) or to the right.
        /// </summary>
        private void SetTabCursor(bool toLeft)
        {
            Cursor = toLeft ? Cursors.PanWest : Cursors.PanEast;
        }
    }
}
