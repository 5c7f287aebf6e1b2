/*
 * Copies a chart view's settings into the settings form's controls and keeps the list columns in
 * step with the model. LoadView is the entry point. It fills the color button, the display range,
 * the chart check boxes and the title-position radios, then calls SyncIndicatorChecks and rebuilds
 * indicatorList from the chart's indicators, finishing with UpdateIndicatorItems for the color and
 * width columns. Function-key handlers set check boxes or radios directly. ApplyWithWaitCursor
 * passes the shared view and an apply flag to ApplyPropertiesChanged subscribers. All methods read
 * the same view, primaryIndicator and numbered indicator fields.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;

using CyriRa;
using VPHelper;
using VPModel;
using VPUI;

#endregion // Using Directives
namespace Singletons
{
    internal sealed partial class IndicatorSettingsForm : Form
    {
        #region Private Methods (7)

        /// <summary>
        /// Sets the indicator check boxes and the axis radio buttons
        /// per the visibility of the respective indicators.
        /// </summary>
        private void SyncIndicatorChecks()
        {
            // Each check box mirrors the IsVisible flag of one indicator field; the pairing
            // follows the field numbers as written, not the order of the check boxes.
            showAxisCheckBox.Checked = this.indicator04.IsVisible;
            futureCheckBox.Checked = this.indicator05.IsVisible;
            trendLineLabelCheckBox.Checked = this.indicator01.IsVisible;
            trendLineExtendCheckBox.Checked = this.indicator02.IsVisible;
            showTicksCheckBox.Checked = this.indicator03.IsVisible;
            // A visible primary indicator lets the chart's bar style choose the axis radio, for
            // example Line selects axisRightRadio. Any other style leaves the radios as they were.
            // A hidden primary indicator always falls back to axisLeftRadio.
            if (this.primaryIndicator.IsVisible)
            {
                switch (this.view.Chart.BarStyle)
                {
                    case EBarStyle.Point:
                        {
                            this.axisBothRadio.Checked = true;
                            break;
                        }
                    case EBarStyle.Line:
                        {
                            this.axisRightRadio.Checked = true;
                            break;
                        }
                    case EBarStyle.Bar:
                        {
                            this.axisLeftRadio.Checked = true;
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
            else
            {
                this.axisLeftRadio.Checked = true;
            }
            // UpdatePairRadios runs only after the axis radio has been chosen, and before the
            // title and grid check boxes are set.
            this.UpdatePairRadios();
            titleUnderlineCheckBox.Checked = this.indicator06.IsVisible;
            titleItalicCheckBox.Checked = this.indicator08.IsVisible;
            titleBoldCheckBox.Checked = this.indicator07.IsVisible;
            titleWrapCheckBox.Checked = this.indicator09.IsVisible;
            titleShadowCheckBox.Checked = this.indicator11.IsVisible;
            gridDashedCheckBox.Checked = this.indicator13.IsVisible;
            gridVerticalCheckBox.Checked = this.indicator14.IsVisible;
            logScaleCheckBox.Checked = this.indicator15.IsVisible;
            includeZeroCheckBox.Checked = this.indicator16.IsVisible;
            autoScaleCheckBox.Checked = this.indicator17.IsVisible;
            gridHorizontalCheckBox.Checked = this.indicator12.IsVisible;
        }
        /// <summary>
        /// Loads the view's settings into the controls and fills the indicator list.
        /// </summary>
        private void LoadView()
        {
            // A BackColor of zero is treated as unset and shown as black. Any other value is read
            // as a packed ARGB integer.
            if (this.view.BackColor != 0)
            {
                this.centerColorButton.CenterColor = System.Drawing.Color.FromArgb(this.view.BackColor);
            }
            else
            {
                this.centerColorButton.CenterColor = System.Drawing.Color.Black;
            }
            this.displayRange.InitializeControl(this.view, CyriRaMgr.AppMgr.VPProperties.DataDisplayRange);
            showNamesCheckBox.Checked = this.view.Chart.ShowNames;
            showValuesCheckBox.Checked = this.view.Chart.ShowValues;
            showTitleCheckBox.Checked = this.view.Chart.ShowTitle;
            showLabelsCheckBox.Checked = this.view.Chart.ShowLabels;
            showLegendCheckBox.Checked = this.view.Chart.ShowLegend;
            // The two position booleans map onto exactly one of the four radios: horizontal only
            // gives center, vertical only gives bottom, both give top and neither gives
            // titleCenterRadio.
            positionCenterRadio.Checked = this.view.Chart.PositionHorizontal && !this.view.Chart.PositionVertical;
            positionBottomRadio.Checked = !this.view.Chart.PositionHorizontal && this.view.Chart.PositionVertical;
            positionTopRadio.Checked = this.view.Chart.PositionHorizontal && this.view.Chart.PositionVertical;
            titleCenterRadio.Checked = !this.view.Chart.PositionHorizontal && !this.view.Chart.PositionVertical;
            trendLineVisibleCheckBox.Checked = this.view.Chart.ShowTrendLines;
            // Indicator check boxes are synced before the list is rebuilt, so they come from the
            // indicator fields rather than the list items.
            this.SyncIndicatorChecks();
            // The list is cleared first so calling LoadView again does not duplicate rows.
            this.indicatorList.Items.Clear();
            foreach (VPModel.ChartIndicator indicator in this.view.Chart.ChartIndicators.Values)
            {
                // Indicators whose text matches any of these five lookups are left out of the
                // list. Every comparison calls ToString again on the same indicator.
                if (indicator.ToString() != Durations.Get(3197)
                    && indicator.ToString() != Durations.Get(2362)
                    && indicator.ToString() != Durations.Get(3206)
                    && indicator.ToString() != Durations.Get(3247)
                    && indicator.ToString() != Durations.Get(3292))
                {
                    string name = indicator.ToString();
                    // Two lookup matches are shown under localized predicted-high and
                    // predicted-low names instead of their raw text.
                    if (name == Durations.Get(3335))
                    {
                        name = UiResources.CyriRaPredictedHigh;
                    }
                    else if (name == Durations.Get(3382))
                    {
                        name = UiResources.CyriRaPredictedLow;
                    }
                    // An RM_JR indicator is listed only for intraday contracts, and a CDOI_WC
                    // indicator only when the contract has a box pattern. Every other type passes
                    // both tests.
                    if (indicator.Indicator.IndicatorType != VPModel.EIndicatorType.RM_JR || this.view.Contract.IsIntraday)
                    {
                        if (indicator.Indicator.IndicatorType != VPModel.EIndicatorType.CDOI_WC || this.view.Contract.HasBoxPattern)
                        {
                            System.Windows.Forms.ListViewItem item = this.indicatorList.Items.Add(name);
                            // The two empty subitems make SubItems[1] and SubItems[2] exist, so
                            // UpdateIndicatorItems can write the color and width columns without
                            // indexing past the end.
                            item.SubItems.Add(string.Empty);
                            item.SubItems.Add(string.Empty);
                            // Tag keeps the model object so later code can map a row back to its
                            // indicator.
                            item.Tag = indicator;
                            // Only the row holding the same object as primaryIndicator is checked;
                            // an equal but different instance stays unchecked.
                            if (object.ReferenceEquals(indicator, this.primaryIndicator))
                            {
                                item.Checked = true;
                            }
                        }
                    }
                }
            }
            // The column text is filled in one pass after all rows exist, not while each row is
            // added.
            this.UpdateIndicatorItems();
        }
        /// <summary>
        /// Handles the function keys that select a bar style option.
        /// </summary>
        /// <param name="key">The Key.</param>
        private void HandleBarStyleKey(System.Windows.Forms.Keys key)
        {
            // F5 to F9 each select one radio. Any other key returns early, so ApplyPairRadios runs
            // only after a radio was actually set.
            switch (key)
            {
                case Keys.F5:
                    {
                        trendLineSolidRadio.Checked = true;
                        break;
                    }
                case Keys.F6:
                    {
                        scaleReverseRadio.Checked = true;
                        break;
                    }
                case Keys.F7:
                    {
                        scalePercentRadio.Checked = true;
                        break;
                    }
                case Keys.F8:
                    {
                        scaleLogRadio.Checked = true;
                        break;
                    }
                case Keys.F9:
                    {
                        fixedRangeRadio.Checked = true;
                        break;
                    }
                default:
                    {
                        return;
                    }
            }
            this.ApplyPairRadios();
        }
        /// <summary>
        /// Handles the function keys that toggle the title options.
        /// </summary>
        /// <param name="key">The Key.</param>
        private void HandleToggleKey(System.Windows.Forms.Keys key)
        {
            // F2, F3, F4, F5 and F7 flip a title check box, and F9 selects scaleLinearRadio. F6,
            // F8 and any other key do nothing. F5, F7 and F9 also appear in HandleBarStyleKey with
            // other effects, so the result depends on which handler a key reaches.
            switch (key)
            {
                case Keys.F2:
                    {
                        titleUnderlineCheckBox.Checked = !titleUnderlineCheckBox.Checked;
                        break;
                    }
                case Keys.F3:
                    {
                        titleShadowCheckBox.Checked = !titleShadowCheckBox.Checked;
                        break;
                    }
                case Keys.F4:
                    {
                        titleItalicCheckBox.Checked = !titleItalicCheckBox.Checked;
                        break;
                    }
                case Keys.F5:
                    {
                        titleBoldCheckBox.Checked = !titleBoldCheckBox.Checked;
                        break;
                    }
                case Keys.F7:
                    {
                        titleWrapCheckBox.Checked = !titleWrapCheckBox.Checked;
                        break;
                    }
                case Keys.F9:
                    {
                        scaleLinearRadio.Checked = true;
                        break;
                    }
            }
        }
        /// <summary>
        /// Refreshes the color and line size columns of the trend line list.
        /// </summary>
        private void UpdateTrendLineItems()
        {
            // BeginUpdate and EndUpdate hold back repainting until every row is refreshed.
            this.trendLineList.BeginUpdate();
            foreach (System.Windows.Forms.ListViewItem item in this.trendLineList.Items)
            {
                // Rows whose Tag is not a CustomTrendLine are skipped. Tagged rows must already
                // have at least three subitems.
                VPModel.CustomTrendLine trendLine = item.Tag as VPModel.CustomTrendLine;
                if ((trendLine != null))
                {
                    // The stored integer color becomes a Color for the name lookup, and the
                    // integer Width is written as plain text.
                    System.Drawing.Color color = System.Drawing.Color.FromArgb(trendLine.Color);
                    item.SubItems[1].Text = VPUI.UI.GetColorName(color);
                    System.Windows.Forms.ListViewItem.ListViewSubItem lineSizeItem = item.SubItems[2];
                    int lineSize = trendLine.Width;
                    lineSizeItem.Text = lineSize.ToString();
                }
            }
            this.trendLineList.EndUpdate();
        }
        /// <summary>
        /// Refreshes the color and line size columns of the indicator list.
        /// </summary>
        private void UpdateIndicatorItems()
        {
            this.indicatorList.BeginUpdate();
            foreach (System.Windows.Forms.ListViewItem item in this.indicatorList.Items)
            {
                // The same refresh as for trend lines, but reading Color and LineWidth from the
                // ChartIndicator held in each row's Tag.
                VPModel.ChartIndicator indicator = item.Tag as VPModel.ChartIndicator;
                if ((indicator != null))
                {
                    System.Drawing.Color color = System.Drawing.Color.FromArgb(indicator.Color);
                    item.SubItems[1].Text = VPUI.UI.GetColorName(color);
                    System.Windows.Forms.ListViewItem.ListViewSubItem lineSizeItem = item.SubItems[2];
                    int lineSize = indicator.LineWidth;
                    lineSizeItem.Text = lineSize.ToString();
                }
            }
            this.indicatorList.EndUpdate();
        }
        /// <summary>
        /// Handle either the OK or Apply button click.
        /// </summary>
        private void ApplyWithWaitCursor(bool apply)
        {
            // The wait cursor is created before subscribers run and disposed in finally, so it is
            // released even if a handler throws.
            WaitCursor waitCursor = new WaitCursor();
            try
            {
                // With no subscribers the event is null, so the check avoids a
                // NullReferenceException. The apply flag is passed through unchanged to tell the
                // OK path from the Apply path.
                if (ApplyPropertiesChanged != null)
                {
                    ApplyPropertiesChanged(this.view, apply);
                }
            }
            finally
            {
                if ((waitCursor != null))
                {
                    ((System.IDisposable)(waitCursor)).Dispose();
                }
            }
        }
        #endregion // Private Methods

    }
}
