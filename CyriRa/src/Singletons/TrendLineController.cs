/*
 * Keeps the lines drawn on a chart in step with the view's stored custom trend lines, and builds
 * the opportunity calculator text for them. A DrawLineManager owns the drawn items, the selection
 * and a LineTable that maps each DrawLineItem to the Guid of its CustomTrendLine in the view's
 * chart. Most members look an item up in that table and then in CustomTrendLines, and return early
 * when either lookup fails. CreateTrendLines draws stored trends that have no item yet, and
 * ConfigureTrendLines restyles drawn items or drops them. The manager's line-added, drag and tool
 * events flow back through OnNewLine, OnLineSelected, OnLineDragged and OnOpportunityToolChanged,
 * which rewrite stored dates, prices and calculator offsets. Linking snaps a line's ends onto the
 * Open, High, Low or Close prices of the viewable bars.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Tools;
using CyriRa;
using VPModel;

namespace Singletons
{
    /// <summary>
    /// Keeps the lines drawn on a chart in step with the view's custom trend lines
    /// and renders the opportunity calculator for them.
    /// </summary>
    internal sealed class TrendLineController
    {
        /// <summary>
        /// Chart whose axes convert positions to pixels and bound the title text, and which is
        /// repainted after calculator changes.
        /// </summary>
        TChart _tc;
        /// <summary>
        /// Owns the drawn items, the selection and LineTable, which maps each DrawLineItem to the
        /// Guid of its CustomTrendLine; that table and the view's CustomTrendLines must be changed
        /// together.
        /// </summary>
        DrawLineManager _oppToolController;         // This is used for the calculator's tool

        /// <summary>
        /// Supplies View.Chart.CustomTrendLines, the viewable bar data used to turn positions into
        /// dates and prices, the contract's market, and the IsDirty flag set after user edits.
        /// </summary>
        TabView _tView;

        /// <summary>
        /// Creates and initializes the line manager for this chart, then routes its drag-start,
        /// drag-end and line-added events and its single ToolChanged callback to this class, so the
        /// stored trends follow every change made on screen.
        /// </summary>
        public TrendLineController(TChart t, TabView tView)
        {
            this._tc = t;
            this._tView = tView;

            this._oppToolController = new DrawLineManager(_tc);
            this._oppToolController.Initialize();

            // Inform the app that a line was selected, dragged or drawn
            this._oppToolController.DragStarted += new DrawLineEventHandler(OnLineSelected);
            // Drag end rewrites the stored dates and prices from the moved item, while drag start
            // snaps linked lines back onto their trends.
            this._oppToolController.DragEnded += new DrawLineEventHandler(OnLineDragged);
            // A finished drawing creates and registers a new CustomTrendLine, unless the line is
            // below the manager's minimum length.
            this._oppToolController.LineAdded += new DrawLineEventHandler(OnNewLine);

            // Inform the app the calculator tool changed
            this._oppToolController.ToolChanged = new DrawLineManager.ToolChangedHandler(OnOpportunityToolChanged);
        }

        /// <summary>
        /// True if the calculator of the selected line is shown
        /// </summary>
        public bool IsSelectedLineOpportunityActive
        {
            // Reflects what the manager currently shows for the selection, not the stored
            // OpportunityCalculator flag.
            get { return this._oppToolController.IsSelectedSeriesVisible(); }
        }

        /// <summary>
        /// Check if we have a drawline selected
        /// </summary>
        public bool HasSelectedLine
        {
            // The manager's selection is the only notion of a current line; every Selected member
            // reads it.
            get { return this._oppToolController.HasSelectedItem; }
        }

        /// <summary>
        /// Get the guid of the currently selected line in the view
        /// </summary>
        public System.Guid SelectedTrendLineId
        {
            get
            {
                // With nothing selected, Guid.Empty serves as the no-line value that
                // CanLinkSelectedLine tests for.
                DrawLineItem li = this._oppToolController.SelectedItem;
                if (li == null)
                    return System.Guid.Empty;
                return (System.Guid)this._oppToolController.LineTable[li];
            }
        }

        /// <summary>
        /// Toggle the calculator of the selected line
        /// </summary>
        public void ActivateOpportunityCalculator()
        {
            if (this._oppToolController.HasSelectedItem)
            {
                // Only a selected item that has a LineTable mapping can be toggled; otherwise
                // nothing changes and the view stays clean.
                if (this._oppToolController.LineTable.ContainsKey(this._oppToolController.SelectedItem))
                {
                    System.Guid id = (System.Guid)this._oppToolController.LineTable[this._oppToolController.SelectedItem];
                    // The new state is the opposite of what is shown now, so repeated calls
                    // toggle; the stored flag is set to match so the state survives a reload.
                    bool show = !this._oppToolController.IsSelectedSeriesVisible();
                    CustomTrendLine cLine = this._tView.View.Chart.CustomTrendLines[id];
                    cLine.OpportunityCalculator = show;
                    this._tc.Refresh();
                    // The calculator series is shown or hidden at the stored CalcX and CalcY
                    // offsets, with freshly computed detail text.
                    this._oppToolController.UpdateItemSeries(this._oppToolController.SelectedItem, show, cLine.CalcX, cLine.CalcY, ComputeDetailString(this._oppToolController.SelectedItem));
                    if (show)
                    {
                        // Drag marks are repositioned only when the calculator becomes visible.
                        this._oppToolController.RefreshDragMarks(this._oppToolController.SelectedItem);
                    }
                    // The second repaint lays out the marks before UpdateTrendFromDragSeries reads
                    // the first mark's position back into CalcX and CalcY.
                    this._tc.Refresh();
                    UpdateTrendFromDragSeries(this._oppToolController.SelectedItem);
                    this._tView.IsDirty = true;
                }
            }
        }

        /// <summary>
        /// The selected line can be linked when both of its dates are known
        /// </summary>
        /// <returns></returns>
        public bool CanLinkSelectedLine()
        {
            // False when nothing is selected, or when either end is stored as DateTime.MinValue,
            // for example an end lying past the last bar.
            bool b = false;
            System.Guid id = SelectedTrendLineId;
            if (System.Guid.Empty != id)
            {
                CustomTrendLine cLine = this._tView.View.Chart.CustomTrendLines[id];
                b = DateTime.MinValue != cLine.StartX && DateTime.MinValue != cLine.EndX;
            }
            return b;
        }

        #region Load Save Workspace

        /// <summary>
        /// Configure the drawlines from the custom trend lines of the view
        /// </summary>
        public void ConfigureTrendLines()
        {
            // Items whose trend is missing are gathered here and removed after the loop, so the
            // table is not changed while its keys are being enumerated.
            List<DrawLineItem> deletedDrawLines = new List<DrawLineItem>();
            // The left axis counts as ranged when its minimum or maximum is non-zero. When both
            // are 0, calculators stay hidden and dragging is turned off at the end of the method.
            bool hasAxisRange = this._tc.Chart.Axes.Left.Minimum != 0d || !(this._tc.Chart.Axes.Left.Maximum == 0d);

            foreach (DrawLineItem item in this._oppToolController.LineTable.Keys)
            {
                if (this._oppToolController.LineTable.ContainsKey(item))
                {
                    Guid drawLineId = (Guid)this._oppToolController.LineTable[item];

                    if (this._tView.View.Chart.CustomTrendLines.ContainsKey(drawLineId))
                    {
                        CustomTrendLine cLine = this._tView.View.Chart.CustomTrendLines[drawLineId];
                        // Pen color and width come from the stored trend, so stored values
                        // override whatever the drawn item had.
                        item.Pen.Color = Color.FromArgb(cLine.Color);
                        item.Pen.Width = cLine.Width;
                        if (IsCustomTrendLinked(cLine))
                        {
                            // Linked trends are snapped again onto their indicator prices, which
                            // also rewrites their stored positions and dates.
                            LinkCustomTrendToTrend(item, cLine.IndicatorFrom.IndicatorType, cLine.IndicatorTo.IndicatorType);
                        }
                        if (cLine.OpportunityCalculator)
                        {
                            // Only trends with the calculator flag are touched; the series is
                            // shown only when the axis has a range, then recolored and the chart
                            // redrawn.
                            this._oppToolController.UpdateItemSeries(item, cLine.OpportunityCalculator & hasAxisRange, cLine.CalcX, cLine.CalcY, ComputeDetailString(item));
                            this._oppToolController.UpdateItemColor(item);
                            this._oppToolController.RedrawChart();
                        }
                    }
                    else
                    {
                        // We need to delete this line since it wasn't loaded for this security
                        deletedDrawLines.Add(item);
                    }
                }
            }
            foreach (DrawLineItem li in deletedDrawLines)
            {
                // The mapping is removed first, then the drawn item itself.
                if (this._oppToolController.LineTable.ContainsKey(li))
                    this._oppToolController.LineTable.Remove(li);
                this._oppToolController.RemoveItem(li);
            }
            // Dragging is allowed only when the left axis has a range.
            this._oppToolController.SetAllowDrag(hasAxisRange);
        }

        #endregion

        #region Create Trend Line Functions

        /// <summary>
        /// Create the drawlines from the custom trend lines.
        /// </summary>
        public void CreateTrendLines()
        {
            // Same axis-range test as in ConfigureTrendLines; it gates calculator visibility and
            // dragging.
            bool hasAxisRange = this._tc.Chart.Axes.Left.Minimum != 0d || !(this._tc.Chart.Axes.Left.Maximum == 0d);
            // dataCount, one past the last bar index, marks an end whose date is unset or missing
            // from the viewable data.
            int dataCount = this._tView.View.ViewableData.Count;
            // AutoRepaint is switched on here and stays on after this method.
            this._tc.AutoRepaint = true;

            foreach (CustomTrendLine cLine in this._tView.View.Chart.CustomTrendLines.Values)
            {
                // Trends that already have a drawn item (their Guid is a LineTable value) are
                // skipped, so calling this again only adds new ones.
                if (!this._oppToolController.LineTable.ContainsValue(cLine.Id))
                {
                    // Translate from customtrendline to bar positions
                    int trendStartDtNearest = this._tView.View.ViewableData.ContainsKey(cLine.StartX) ?
                                              this._tView.View.ViewableData.IndexOfKey(cLine.StartX) :
                                              (DateTime.MinValue == cLine.StartX ? dataCount : -1);
                    // The start maps to its date's bar index, to dataCount when unset, or to -1
                    // when its date is not in the viewable data, which skips the line below. The
                    // end maps to its index, or to dataCount when missing or unset.
                    int trendEndDtNearest = this._tView.View.ViewableData.ContainsKey(cLine.EndX) ?
                                            this._tView.View.ViewableData.IndexOfKey(cLine.EndX) :
                                            dataCount;
                    // Only the fractional part of the old StartXF is carried over onto the bar
                    // found by date.
                    float priceStart = cLine.StartXF - (int)cLine.StartXF;
                    // When both ends sit at dataCount there is no date to correct, so the half-bar
                    // step below is skipped.
                    bool hasInvalidDateValue = (dataCount == trendStartDtNearest &&
                                                dataCount == trendEndDtNearest);

                    // A fraction of 0.5 or more means the stored date came from rounding the
                    // position up to the next bar, so the index steps back one. Example: an end at
                    // 12.7 was stored with bar 13's date; if that date is now bar 40, the position
                    // becomes 39 + 0.7 = 39.7.
                    if (priceStart >= 0.5 && !hasInvalidDateValue)
                    {
                        trendStartDtNearest--;
                    }
                    float priceEnd = cLine.EndXF - (int)cLine.EndXF;
                    if (priceEnd >= 0.5 && !hasInvalidDateValue)
                    {
                        trendEndDtNearest--;
                    }

                    // A start of -1 (date not in the data) means no drawn item is created for this
                    // trend.
                    if (0 <= trendStartDtNearest)
                    {
                        // A trend whose StartXF and EndXF are both 0 has never been placed, so its
                        // calculator offsets take the manager's default height.
                        if (0f == cLine.StartXF)
                        {
                            if (0f == cLine.EndXF)
                            {
                                cLine.CalcX = this._oppToolController.DefaultHeight;
                                cLine.CalcY = this._oppToolController.DefaultHeight;
                            }
                        }

                        // The stored positions are rewritten to bar-based positions in the current
                        // data before the item is created from them.
                        cLine.StartXF = trendStartDtNearest + priceStart;
                        cLine.EndXF = trendEndDtNearest + priceEnd;

                        PointDouble start = new PointDouble(cLine.StartXF, cLine.StartY);
                        PointDouble end = new PointDouble(cLine.EndXF, cLine.EndY);
                        DrawLineItem ili = this._oppToolController.CreateItem(start, end, cLine.Color, cLine.Width);
                        // Dates and prices are resynced from the created item before it is
                        // registered.
                        UpdateCustomTrendToMatchDrawLine(cLine, ili);
                        this._oppToolController.LineTable.Add(ili, cLine.Id);
                        if (IsCustomTrendLinked(cLine))
                        {
                            // A missing IndicatorTo falls back to IndicatorFrom, so both ends snap
                            // to the same series.
                            this.LinkCustomTrendToTrend(ili, cLine.IndicatorFrom.IndicatorType, (cLine.IndicatorTo == null) ? cLine.IndicatorFrom.IndicatorType : cLine.IndicatorTo.IndicatorType);
                        }
                        if (cLine.OpportunityCalculator)
                        {
                            // The calculator is shown only when it is flagged and the axis has a
                            // range, then it is positioned relative to the new item.
                            this._oppToolController.UpdateItemSeries(ili, cLine.OpportunityCalculator & hasAxisRange, cLine.CalcX, cLine.CalcY, ComputeDetailString(ili));
                            this._oppToolController.UpdateOpportunityToolPos(ili);
                        }
                    }
                }
            }
            // Drag permission and one final redraw follow all created items.
            this._oppToolController.SetAllowDrag(hasAxisRange);
            this._oppToolController.RedrawChart();
        }

        #endregion

        #region calc status text functions

        /// <summary>
        /// Render trend text title
        /// </summary>
        /// <param name="g"></param>
        /// <param name="curX"></param>
        /// <param name="startY"></param>
        /// <param name="textFont"></param>
        /// <returns></returns>
        public float DrawTrendTitle(Graphics3D g, ref float curX, int startY, ChartFont textFont)
        {
            // Nothing is drawn and curX is returned unchanged unless the selected item maps to a
            // stored trend.
            DrawLineItem current = this._oppToolController.SelectedItem;
            if (null != current)
            {
                if (this._oppToolController.LineTable.ContainsKey(current))
                {
                    Guid id = (Guid)this._oppToolController.LineTable[current];
                    if (this._tView.View.Chart.CustomTrendLines.ContainsKey(id))
                    {
                        CustomTrendLine cLine = this._tView.View.Chart.CustomTrendLines[id];
                        // An unset end date shows the not-available text for both end date and end
                        // price. The start price is always formatted, even when the start date is
                        // unset.
                        string endDate = (DateTime.MinValue != cLine.EndX) ? cLine.EndX.ToShortDateString() : UiResources.OCValueNA;
                        string endPrice = (DateTime.MinValue == cLine.EndX) ? UiResources.OCValueNA : this._tView.View.Contract.Market.GetDisplayString(null, cLine.EndY);
                        string startDate = (DateTime.MinValue != cLine.StartX) ? cLine.StartX.ToShortDateString() : UiResources.OCValueNA;
                        string startPrice = this._tView.View.Contract.Market.GetDisplayString(null, cLine.StartY);
                        // The title is formatted from a resource pattern with name, start date,
                        // start price, end date and end price, in that order.
                        DrawTickerSymbol(g, startY, current, textFont, ref curX,
                                         string.Format(Durations.GetString(55621),
                                         new object[] { cLine.Name, startDate, startPrice, endDate, endPrice }));
                    }
                }
            }
            // curX has been advanced past the title, even when the title did not fit, so the
            // caller can place further text after it.
            return curX;
        }

        /// <summary>
        /// The string rendering for left side fixed text
        /// </summary>
        /// <param name="g"></param>
        /// <param name="h"></param>
        /// <param name="current"></param>
        /// <param name="textFont"></param>
        /// <param name="curX"></param>
        /// <param name="output"></param>
        private void DrawTickerSymbol(Graphics3D g, int h, DrawLineItem current, ChartFont textFont, ref float curX, string output)
        {
            // Empty text draws nothing and leaves curX unchanged.
            if (string.IsNullOrEmpty(output))
                return;

            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.Font = textFont;
            g.Font.Color = current.Pen.Color;

            // The text is split just after the first occurrence of the separator from
            // Durations.GetString(1128). The first part is drawn in the line's pen color and the
            // rest in the font color. If the separator is absent, IndexOf gives -1, the first part
            // is empty and the whole text goes into the second part.
            string str = output.Substring(0, output.IndexOf(Durations.GetString(1128)) + 1);
            string str2 = output.Substring(str.Length);
            // When both parts plus a 4-pixel gap would pass the bottom axis end, nothing is drawn
            // but curX still advances by the full width. Any later text therefore also lands past
            // the edge and is skipped.
            if (curX + g.TextWidth(str) + g.TextWidth(str2) + 4f > this._tc.Axes.Bottom.IEndPos)
            {
                curX = curX + g.TextWidth(str) + g.TextWidth(str2) + 4f;
                return;
            }

            g.TextOut(textFont, Convert.ToInt32(curX), h, str);
            curX = curX + g.TextWidth(str);
            g.Font.Color = textFont.Color;
            g.TextOut(textFont, (int)curX, h, str2);
            // A 4-pixel gap separates this text from whatever is drawn next, matching the width
            // used in the overflow test.
            curX = curX + (g.TextWidth(str2) + 4f);
        }

        #endregion

        /// <summary>
        /// Enable / disable the drawing tool
        /// </summary>
        /// <param name="enable"></param>
        public void EnableDrawing(bool enable)
        {
            this._oppToolController.SetToolEnabled(enable);
        }

        /// <summary>
        /// Initialize the logic to default status
        /// </summary>
        public void Initialize()
        {
            // Re-initializes the manager and attaches the line-added, drag-start and drag-end
            // handlers; ToolChanged is assigned only in the constructor.
            this._oppToolController.Initialize();

            // Need to notify on drawn, selected, and dragged.
            this._oppToolController.LineAdded += new DrawLineEventHandler(OnNewLine);
            this._oppToolController.DragStarted += new DrawLineEventHandler(OnLineSelected);
            this._oppToolController.DragEnded += new DrawLineEventHandler(OnLineDragged);
        }

        /// <summary>
        /// Check if the selected line is linked to a trend
        /// </summary>
        /// <param name="trend"></param>
        /// <returns></returns>
        public bool IsLineLinkedToTrend(EIndicatorType trend)
        {
            // Only the From indicator type is compared, so a line linked from this trend to
            // another series still counts.
            bool b = false;
            DrawLineItem dItem = this._oppToolController.SelectedItem;
            if (dItem != null)
            {
                if (this._oppToolController.LineTable.ContainsKey(dItem))
                {
                    Guid id = (Guid)this._oppToolController.LineTable[dItem];
                    CustomTrendLine cLine = this._tView.View.Chart.CustomTrendLines[id];
                    if (cLine != null)
                    {
                        b = (IsCustomTrendLinked(cLine) && trend == cLine.IndicatorFrom.IndicatorType);
                    }
                }
            }
            return b;
        }

        /// <summary>
        /// Check if a line is linked to both trends
        /// </summary>
        /// <param name="item"></param>
        /// <param name="trendFrom"></param>
        /// <param name="trendTo"></param>
        /// <returns></returns>
        public bool IsLineLinkedToMultipleTrends(DrawLineItem item, EIndicatorType trendFrom, EIndicatorType trendTo)
        {
            bool b = false;
            // A null item means the current selection.
            DrawLineItem dItem = (item == null) ? this._oppToolController.SelectedItem : item;
            if (dItem != null)
            {
                if (this._oppToolController.LineTable.ContainsKey(dItem))
                {
                    Guid id = (Guid)this._oppToolController.LineTable[dItem];
                    CustomTrendLine cLine = this._tView.View.Chart.CustomTrendLines[id];
                    if (cLine != null)
                    {
                        // Both ends must match in order: From against trendFrom and To against
                        // trendTo.
                        b = (IsCustomTrendLinked(cLine) && trendFrom == cLine.IndicatorFrom.IndicatorType && trendTo == cLine.IndicatorTo.IndicatorType);
                    }
                }
            }
            return b;
        }

        /// <summary>
        /// Detect if the left end of the selected line lies outside the chart
        /// </summary>
        /// <returns></returns>
        public bool IsToolOutOfBounds()
        {
            // GetLeftPoint returns pixel coordinates, which are compared with the axes' pixel
            // start and end positions.
            PointDouble left = GetLeftPoint(this._oppToolController.SelectedItem);
            // Out of bounds only when the left end is at or left of the bottom axis start and its
            // y lies outside the span from the left axis IStartPos to IEndPos.
            if (left.X <= this._tc.Axes.Bottom.IStartPos)
            {
                if (!(left.Y < this._tc.Axes.Left.IStartPos))
                    return left.Y > this._tc.Axes.Left.IEndPos;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Link a custom trend to the trends passed in
        /// </summary>
        /// <param name="item"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        public void LinkCustomTrendToTrend(DrawLineItem item, EIndicatorType start, EIndicatorType end)
        {
            // Get the currently selected DrawLine.
            DrawLineItem originalDLineItem = (item == null) ? this._oppToolController.SelectedItem : item;
            // A null item means the selection. With neither, or with no mapping or stored trend,
            // nothing happens.
            if (null == originalDLineItem)
                return;

            if (!this._oppToolController.LineTable.ContainsKey(originalDLineItem))
                return;

            System.Guid id = (System.Guid)this._oppToolController.LineTable[originalDLineItem];
            if (!this._tView.View.Chart.CustomTrendLines.ContainsKey(id))
                return;

            CustomTrendLine customTrendLine = this._tView.View.Chart.CustomTrendLines[id];

            // Stored dates and prices are first refreshed from the item's current position.
            UpdateCustomTrendToMatchDrawLine(customTrendLine, originalDLineItem);

            bool isNewLink = null == customTrendLine.IndicatorFrom;      // If we are establishing a new link.

            // Indicator objects for both types come from the workspace manager, and their Ids are
            // copied next, which makes IsCustomTrendLinked true.
            customTrendLine.IndicatorFrom = CyriRaMgr.WorkSpaceMgr.Instance.GetIndicator(start);
            customTrendLine.IndicatorTo = CyriRaMgr.WorkSpaceMgr.Instance.GetIndicator(end);

            // Link the drawlines together
            customTrendLine.IndicatorIdFrom = this._tView.View.Chart.CustomTrendLines[id].IndicatorFrom.Id;
            customTrendLine.IndicatorIdTo = this._tView.View.Chart.CustomTrendLines[id].IndicatorTo.Id;

            // Both ends are rounded to bar indexes and clamped by GetIndex, so a line reaching
            // past the data snaps to the DataFrom bar or the last bar.
            int lowerIndex = GetIndex(Convert.ToInt32(Math.Min(originalDLineItem.StartPos.X, originalDLineItem.EndPos.X)));
            int higherIndex = GetIndex(Convert.ToInt32(Math.Max(originalDLineItem.StartPos.X, originalDLineItem.EndPos.X)));

            // The span is measured in bars, and a fraction of 0.5 or more lowers the whole count
            // by one. Example: 10.6 gives 9, and 10.4 gives 10.
            float length = Convert.ToSingle(Math.Abs(originalDLineItem.EndPos.X - originalDLineItem.StartPos.X));
            float pixelRound = length - (int)length;
            int barCount = (int)length;
            if (pixelRound >= 0.5)
                barCount--;

            // If this is our first time linking, count back from the last bar
            if (DateTime.MinValue == customTrendLine.StartX)
            {
                // With no start date yet, the start is placed barCount bars before the last bar,
                // clamped at the first bar. Example: 100 bars and barCount 9 give key index
                // max(100 - 9 - 1, 0) = 90.
                customTrendLine.StartX = this._tView.View.ViewableData.Keys[Math.Max(this._tView.View.ViewableData.Keys.Count - barCount - 1, 0)];
                lowerIndex = this._tView.View.ViewableData.IndexOfKey(customTrendLine.StartX);
            }

            if (DateTime.MinValue == customTrendLine.EndX)
            {
                // With no end date yet, the end is put on the last bar.
                customTrendLine.EndX = this._tView.View.ViewableData.Keys[this._tView.View.ViewableData.Keys.Count - 1];
                higherIndex = this._tView.View.ViewableData.IndexOfKey(customTrendLine.EndX);
            }

            // Each end takes its price from its own series at its bar: the start uses the start
            // type and the end uses the end type. A type other than Open, High, Low or Close
            // throws in GetYFromXPos.
            PointDouble startPnt = new PointDouble(lowerIndex, 0d);
            PointDouble endPnt = new PointDouble(higherIndex, 0d);
            startPnt.Y = GetYFromXPos(start, lowerIndex);
            endPnt.Y = GetYFromXPos(end, higherIndex);

            originalDLineItem.StartPos = startPnt;
            originalDLineItem.EndPos = endPnt;

            // Only a fresh link turns the pen yellow; linking again keeps the current color.
            if (isNewLink)
            {
                originalDLineItem.Pen.Color = Color.Yellow;
            }

            this._oppToolController.RedrawChart();
            // The snapped position and color are copied back into the stored trend, so the saved
            // workspace matches the screen.
            customTrendLine.Color = originalDLineItem.Pen.Color.ToArgb();
            customTrendLine.StartXF = Convert.ToSingle(originalDLineItem.StartPos.X);
            customTrendLine.EndXF = Convert.ToSingle(originalDLineItem.EndPos.X);
            customTrendLine.StartY = Convert.ToSingle(originalDLineItem.StartPos.Y);
            customTrendLine.EndY = Convert.ToSingle(originalDLineItem.EndPos.Y);

            // Text is recomputed from the new prices, then the calculator is repositioned and
            // snapped back to the line before its mark position is stored.
            string setString = ComputeDetailString(originalDLineItem);
            this._oppToolController.SetItemText(originalDLineItem, setString);
            this._oppToolController.UpdateOpportunityToolPos(originalDLineItem);
            this._oppToolController.SnapToolBack(originalDLineItem);

            UpdateTrendFromDragSeries(originalDLineItem);
        }

        /// <summary>
        /// Remove all trends
        /// </summary>
        public void RemoveAllLines()
        {
            // Drawn items and stored trends are cleared together.
            this._oppToolController.ClearItems();
            this._tView.View.Chart.CustomTrendLines.Clear();
        }

        /// <summary>
        /// Remove the selected trendline
        /// </summary>
        public void RemoveSelectedTrendLine()
        {
            if (this._oppToolController.HasSelectedItem)
            {
                // DeleteSelectedItem returns the removed item, which is used to find and drop its
                // mapping and its stored trend.
                DrawLineItem li = this._oppToolController.DeleteSelectedItem();
                if (li != null)
                {
                    if (this._oppToolController.LineTable.ContainsKey(li))
                    {
                        Guid id = (Guid)this._oppToolController.LineTable[li];
                        this._oppToolController.LineTable.Remove(li);
                        this._tView.View.Chart.CustomTrendLines.Remove(id);
                        this._tView.IsDirty = true;
                    }
                }
            }
        }

        /// <summary>
        /// Reset the drawing tool to its defaults
        /// </summary>
        public void ResetToDefault()
        {
            this._oppToolController.Attach();
        }

        /// <summary>
        /// Remove the link between the selected line and its trends
        /// </summary>
        public void UnlinkSelectedTrendLine()
        {
            if (this._oppToolController.HasSelectedItem)
            {
                DrawLineItem item = this._oppToolController.SelectedItem;
                if (item != null)
                {
                    // The stored trend is found through the selected item's mapping.
                    System.Guid guidLink = (System.Guid)this._oppToolController.LineTable[item];
                    CustomTrendLine customTrend = this._tView.View.Chart.CustomTrendLines[guidLink];
                    if (customTrend != null)
                    {
                        // Clearing both indicators and their Ids makes IsCustomTrendLinked false,
                        // so selecting the line no longer snaps it.
                        customTrend.IndicatorFrom = null;
                        customTrend.IndicatorTo = null;
                        customTrend.IndicatorIdFrom = System.Guid.Empty;
                        customTrend.IndicatorIdTo = System.Guid.Empty;

                        ChartPen p = item.Pen;
                        // The pen gets a color that contrasts with the chart background: black on
                        // white, and white on any other background. The stored color follows the
                        // pen.
                        string color = VPUI.UI.GetColorName(this._tc.BackColor);
                        p.Color = (color == Color.White.Name) ? Color.Black : Color.White;
                        customTrend.Color = item.Pen.Color.ToArgb();
                        string setString = ComputeDetailString(item);
                        this._oppToolController.SetItemText(item, setString);
                        this._oppToolController.RedrawChart();
                        this._tView.IsDirty = true;
                    }
                }
            }
        }

        /// <summary>
        /// Store the prices of the left and right ends of the drawline in the trendline
        /// </summary>
        /// <param name="customLine"></param>
        /// <param name="dLine"></param>
        /// <param name="firstValue"></param>
        /// <param name="lastValue"></param>
        private void UpdateCustomTrend_2Points(CustomTrendLine customLine, DrawLineItem dLine, double firstValue, double lastValue)
        {
            // Whichever end lies further left supplies StartY, so the stored trend runs left to
            // right. When both x values are equal, StartY comes from EndPos.
            bool isStartLeft = dLine.StartPos.X < dLine.EndPos.X;
            customLine.StartY = Convert.ToSingle(isStartLeft ? dLine.StartPos.Y : dLine.EndPos.Y);
            customLine.EndY = Convert.ToSingle(isStartLeft ? dLine.EndPos.Y : dLine.StartPos.Y);
        }

        /// <summary>
        /// Create and register a custom trend line for a newly drawn line
        /// </summary>
        /// <param name="dLine"></param>
        /// <param name="item"></param>
        private void CreateTrendFromNewLine(DrawLine dLine, DrawLineItem item)
        {
            // The ends are ordered by x, so the trend's start is the left end whichever way the
            // line was drawn.
            double xStartPos = Math.Min(item.StartPos.X, item.EndPos.X);
            double xEndPos = Math.Max(item.StartPos.X, item.EndPos.X);
            CustomTrendLine customTrend = CreateCustomTrendLine(dLine, xStartPos, xEndPos);
            // UpdateCustomTrendToMatchDrawLine then recomputes both dates and positions from the
            // item, replacing those set in CreateCustomTrendLine.
            UpdateCustomTrend_2Points(customTrend, item, xStartPos, xEndPos);
            UpdateCustomTrendToMatchDrawLine(customTrend, item);
            // Both registrations are guarded, so a repeated event for the same item adds no second
            // mapping or trend.
            if (!this._oppToolController.LineTable.ContainsKey(item))
            {
                this._oppToolController.LineTable.Add(item, customTrend.Id);
            }
            if (!this._tView.View.Chart.CustomTrendLines.ContainsKey(customTrend.Id))
            {
                this._tView.View.Chart.CustomTrendLines.Add(customTrend.Id, customTrend);
            }
            this._oppToolController.RedrawChart();
        }

        /// <summary>
        /// Create a custom trend line from a drawline
        /// </summary>
        /// <param name="dLine"></param>
        /// <param name="xStartPos"></param>
        /// <param name="xEndPos"></param>
        /// <returns></returns>
        private CustomTrendLine CreateCustomTrendLine(DrawLine dLine, double xStartPos, double xEndPos)
        {
            // Positions are rounded to bar indexes. A start at index 0 or less, or past the last
            // bar, gets DateTime.MinValue, and so does an end outside 0 to the last index.
            // Example: a start of 0.4 rounds to 0 and stays unset.
            int xConvertStart = Convert.ToInt32(xStartPos);
            int xConvertEnd = Convert.ToInt32(xEndPos);
            CustomTrendLine customTrend = new CustomTrendLine();
            customTrend.Id = System.Guid.NewGuid();
            customTrend.ChartId = this._tView.View.Chart.Id;
            if (0 < xConvertStart && xConvertStart <= this._tView.View.ViewableData.Values.Count - 1)
                customTrend.StartX = this._tView.View.ViewableData.Values[xConvertStart].DataDate;
            else
                customTrend.StartX = DateTime.MinValue;
            customTrend.StartXF = (float)xStartPos;
            customTrend.EndX = 0 <= xConvertEnd && xConvertEnd <= this._tView.View.ViewableData.Values.Count - 1 ? this._tView.View.ViewableData.Values[xConvertEnd].DataDate : DateTime.MinValue;
            customTrend.EndXF = (float)xEndPos;
            customTrend.Color = dLine.Pen.Color.ToArgb();
            // The name uses the next number after the highest one already used; see
            // GenerateToolString.
            customTrend.Name = GenerateToolString();
            customTrend.Width = dLine.Pen.Width;

            return customTrend;
        }

        /// <summary>
        /// Get the left end of the drawline in pixels
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private PointDouble GetLeftPoint(DrawLineItem item)
        {
            // Both ends are converted from axis values to pixels. The left one is the end with the
            // smaller pixel x, and on a tie the end point's y is used.
            Axis bottom = this._tc.Chart.Axes.Bottom;
            int startX = bottom.CalcXPosValue(item.StartPos.X);
            Axis left = this._tc.Chart.Axes.Left;
            int startY = left.CalcYPosValue(item.StartPos.Y);
            int endX = bottom.CalcXPosValue(item.EndPos.X);
            int endY = left.CalcYPosValue(item.EndPos.Y);
            double x = Math.Min(startX, endX);
            int y;
            if (startX >= endX)
                y = endY;
            else
                y = startY;
            return new PointDouble(x, (double)y);
        }

        /// <summary>
        /// Helper function to compute the dollar and points values
        /// </summary>
        /// <param name="ret"></param>
        /// <param name="isMarket"></param>
        /// <param name="firstValue"></param>
        /// <param name="lastValue"></param>
        /// <param name="numDays"></param>
        /// <param name="weekdaPlural"></param>
        /// <param name="denomination"></param>
        /// <param name="diff"></param>
        /// <param name="priceMoved"></param>
        private void ComputePointsDollar(ref string ret, string isMarket, float firstValue, float lastValue, int numDays, string weekdaPlural, string denomination,
                                         ref double diff, ref double priceMoved)
        {
            // diff is rounded to one decimal, with halves going away from zero, before formatting.
            // Example: 2.25 becomes 2.3.
            diff = Math.Round(diff, 1, MidpointRounding.AwayFromZero);
            // priceMoved is the absolute move rounded to one decimal and passed through the
            // market's display conversion.
            priceMoved = this._tView.View.Contract.Market.GetDisplayValue(null, Math.Round(Math.Abs(lastValue - firstValue), 1, MidpointRounding.AwayFromZero));
            ret = string.Format(UiResources.OCDollarCentsValueFormat, new object[] { numDays, weekdaPlural, isMarket,
                                this._tView.View.Contract.Market.GetDisplayString(null, diff),
                                denomination, priceMoved });
            // Non-cash contracts get a per-contract sentence appended, ending with the contract
            // currency.
            if (!this._tView.View.Contract.IsCash())
            {
                ret = string.Concat(ret, string.Format(UiResources.OCDollarCentsPerContractValueFormat, new object[] {
                                    this._tView.View.Contract.Market.GetDisplayString(null, diff),
                                    denomination, priceMoved, this._tView.View.Contract.Market.ContractCurrency }));
            }
        }

        /// <summary>
        /// Helper function to compute prices based on ticks
        /// </summary>
        /// <param name="ret"></param>
        /// <param name="isMarket"></param>
        /// <param name="firstValue"></param>
        /// <param name="lastValue"></param>
        /// <param name="numDays"></param>
        /// <param name="weekdaPlural"></param>
        /// <param name="denomination"></param>
        /// <param name="diff"></param>
        /// <param name="priceMoved"></param>
        private void ComputeTickPoint(ref string ret, string isMarket, float firstValue, float lastValue, int numDays, string weekdaPlural, string denomination,
                                      ref double diff, ref double priceMoved)
        {
            // diff is truncated, not rounded, to tenths. Example: 2.37 gives 23 tenths, which
            // becomes 23 * 0.1.
            int tenths = (int)(diff * 10d);
            diff = tenths * 0.1;
            // priceMoved counts ticks of size MinMove / QuotationFactor in diff, multiplies by
            // PointValue and rounds to cents. Example: MinMove 25 and QuotationFactor 100 give
            // 0.25 per tick; 2.3 / 0.25 = 9.2 ticks, and with PointValue 12.5 that is 115.
            priceMoved = Math.Round(diff / (this._tView.View.Contract.Market.MinMove / this._tView.View.Contract.Market.QuotationFactor) * this._tView.View.Contract.Market.PointValue, 2, MidpointRounding.AwayFromZero);
            ret = string.Format(UiResources.OCDollarCentsValueFormat, new object[] { numDays, weekdaPlural, isMarket,
                                string.Format(string.Format(Durations.GetString(55668), (object)diff), new object[0]),
                                denomination, priceMoved });
            if (!this._tView.View.Contract.IsCash())
            {
                ret = string.Concat(ret, string.Format(UiResources.OCDollarCentsPerContractValueFormat, new object[] {
                                    string.Format(Durations.GetString(55668), (object)diff),
                                    denomination, priceMoved, this._tView.View.Contract.Market.ContractCurrency }));
            }
        }

        /// <summary>
        /// Generate the name of a new custom trend line
        /// </summary>
        /// <returns></returns>
        private string GenerateToolString()
        {
            // c ends as the highest number parsed from names that start, in upper case, with the
            // prefix from Durations.GetString(55681); names whose number does not parse are
            // ignored.
            int c = 0;
            foreach (CustomTrendLine cLine in this._tView.View.Chart.CustomTrendLines.Values)
            {
                int temp = 0;
                if (cLine.Name.ToUpper().StartsWith(Durations.GetString(55681)))
                {
                    // The number is read from the seventh character onward.
                    if (int.TryParse(cLine.Name.Substring(6), out temp) && temp > c)
                        c = temp;
                }
            }
            // The next number is one higher. Below 10 it takes one prefix, and from 10 on it takes
            // another. Example: existing numbers 3 and 9 give 10 with the second prefix; no
            // existing names give 1.
            c++;
            if (c < 10)
                return string.Concat(Durations.GetString(55694), c.ToString());
            return string.Concat(Durations.GetString(55711), c.ToString());
        }

        /// <summary>
        /// Check if a custom trendline is linked to both trends
        /// </summary>
        /// <param name="customTrendLine"></param>
        /// <returns></returns>
        private bool IsCustomTrendLinked(CustomTrendLine customTrendLine)
        {
            // Linked means both indicator Ids are set; the indicator objects themselves are not
            // checked.
            if (System.Guid.Empty != customTrendLine.IndicatorIdFrom)
                return System.Guid.Empty != customTrendLine.IndicatorIdTo;
            return false;
        }

        /// <summary>
        /// Keep a bar index within the data
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private int GetIndex(int index)
        {
            // A negative index maps to the bar of the view's DataFrom date, and one past the data
            // maps to the last bar. Example: with 50 bars, 57 becomes 49.
            if (index < 0)
                index = this._tView.View.ViewableData.IndexOfKey(this._tView.View.DataFrom);
            else if (index > this._tView.View.ViewableData.Count - 1)
                index = this._tView.View.ViewableData.Count - 1;
            return index;
        }

        /// <summary>
        /// Get the price of the given series at a bar
        /// </summary>
        /// <param name="item"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private double GetYFromXPos(EIndicatorType item, int index)
        {
            // Only the four price series are supported; any other type throws with the type's name
            // as the message.
            double ret = double.MinValue;
            switch (item)
            {
                case EIndicatorType.Open:
                    ret = this._tView.View.ViewableData.Values[index].OpenPrice;
                    break;
                case EIndicatorType.High:
                    ret = this._tView.View.ViewableData.Values[index].HighPrice;
                    break;
                case EIndicatorType.Low:
                    ret = this._tView.View.ViewableData.Values[index].LowPrice;
                    break;
                case EIndicatorType.Close:
                    ret = this._tView.View.ViewableData.Values[index].ClosePrice;
                    break;
                default:
                    throw new Exception(item.ToString());
            }
            return ret;
        }

        /// <summary>
        /// Helper function to get the denomination string
        /// </summary>
        /// <returns></returns>
        private string GetDenominationDisplayString()
        {
            string denomination = string.Empty;
            // Forex markets use pips. Other markets pick a label by comparing their contract unit
            // string against pairs of resource strings, and fall back to ticks.
            if (this._tView.View.Contract.Market.IsForex)
            {
                denomination = UiResources.OCDenominationPips;
            }
            else
            {
                string unit = this._tView.View.Contract.Market.GetContractUnitString;
                if (unit == Durations.GetString(48927) || unit == Durations.GetString(55726))
                    denomination = string.Empty;
                else if (unit == Durations.GetString(55737) || unit == Durations.GetString(55750))
                    denomination = UiResources.OCDenominationDollars;
                else if (unit == Durations.GetString(55761) || unit == Durations.GetString(55790))
                    denomination = UiResources.OCDenominationPoints;
                else if (unit == Durations.GetString(55805) || unit == Durations.GetString(55826))
                    denomination = this._tView.View.Contract.Market.ContractCurrency;
                else
                    denomination = UiResources.OCDenominationTicks;
            }
            return denomination;
        }

        /// <summary>
        /// Get the detail string of the calculator
        /// </summary>
        /// <param name="dLine"></param>
        /// <returns></returns>
        private string ComputeDetailString(DrawLineItem dLine)
        {
            // The not-available text is returned when the item has no mapping, has no stored
            // trend, or has either date unset.
            string ret = UiResources.OCValueNA;

            if (!this._oppToolController.LineTable.ContainsKey(dLine))
                return ret;

            Guid guidID = (Guid)this._oppToolController.LineTable[dLine];
            if (!this._tView.View.Chart.CustomTrendLines.ContainsKey(guidID))
                return ret;

            CustomTrendLine cLine = this._tView.View.Chart.CustomTrendLines[guidID];
            if (DateTime.MinValue == cLine.StartX || DateTime.MinValue == cLine.EndX)
                return ret;

            // Both dates go through NearestPreviousDate before their bar indexes are looked up.
            DateTime firstDt = this._tView.View.NearestPreviousDate(cLine.StartX);
            DateTime secondDt = this._tView.View.NearestPreviousDate(cLine.EndX);

            float firstValue = cLine.StartY;
            float lastValue = cLine.EndY;

            // The direction text starts as increased and flips when the end price is lower; diff
            // keeps the absolute price change.
            string isMarket = UiResources.OCMarketIncreased;

            double diff = lastValue - firstValue;
            if (diff < 0d)
            {
                isMarket = UiResources.OCMarketDecreased;
                diff = Math.Abs(diff);
            }

            // The day count is inclusive and does not depend on date order. Example: dates at bar
            // indexes 14 and 10 give 14 - 10 + 1 = 5 weekdays; the same bar gives 1 and the
            // singular word.
            int numDays = this._tView.View.ViewableData.IndexOfKey(secondDt > firstDt ? secondDt : firstDt) -
                          this._tView.View.ViewableData.IndexOfKey(firstDt < secondDt ? firstDt : secondDt) + 1;
            string weekdaPlural = 1 == numDays ? UiResources.OCWeekday : UiResources.OCWeekdays;

            Contract contract = this._tView.View.Contract;
            Market m = contract.Market;
            // Markets with neither a tick value nor a point value fall through to the plain
            // percentage text at the end.
            if (m.TickValue != 0d || m.PointValue != 0d)
            {
                double tickVal = 0d;
                double pipVal = 0d;
                double num5 = 0d;
                double num6 = 0d;
                double firstTicks = 0d;
                double numPtsPerTick = 0d;
                string denomination = GetDenominationDisplayString();

                // Used to calculate num pts per tick
                if (m.PointValue != 0d)
                {
                    // Without a point value this ratio stays 0, so the tick counts below come only
                    // from the second part of GetPointsTicks divided by MinMove.
                    numPtsPerTick = m.TickValue / m.PointValue;
                }

                // Each price is split by GetPointsTicks and turned into a tick count: the first
                // part times ticks per point, plus the second part over MinMove.
                m.GetPointsTicks(firstValue, out tickVal, out pipVal);
                double firstPrice = m.GetDisplayValue(null, firstValue);
                // For forex the first price is scaled by PointValue instead of going through the
                // display conversion.
                if (m.IsForex)
                {
                    firstPrice = firstValue * m.PointValue;
                }
                firstTicks = tickVal * numPtsPerTick + pipVal / m.MinMove;

                m.GetPointsTicks(lastValue, out num5, out num6);
                double lastTicks = num5 * numPtsPerTick + num6 / m.MinMove;
                // The direction is worked out again from display values, and priceDiff is kept
                // positive.
                double priceDiff = m.GetDisplayValue(null, lastValue) - m.GetDisplayValue(null, firstValue);
                if (priceDiff < 0d)
                {
                    isMarket = UiResources.OCMarketDecreased;
                    priceDiff = Math.Abs(priceDiff);
                }
                double optionPriceGains = Math.Abs(lastTicks - firstTicks);
                double priceMoved = m.GetDisplayValue(null, priceDiff);
                // Stocks report percent change and per-share change. Example: 50 to 52.5 gives
                // priceDiff 2.5 and 2.5 / 50 * 100 = 5 percent.
                if (m.IsStock)
                {
                    ret = string.Format(UiResources.OCPerShareValueFormat, new object[] { numDays, weekdaPlural, isMarket, priceDiff / firstPrice * 100d, priceDiff, m.ContractCurrency });
                }
                else if (m.IsFuture)
                {
                    // Markets listed in IsDenomMarket use the denomination from
                    // Durations.GetString(55843); one of those names is also the one routed to
                    // ComputeTickPoint next.
                    if (IsDenomMarket(m.Name))
                        denomination = Durations.GetString(55843);

                    if (m.Name == Durations.GetString(46673))
                    {
                        this.ComputeTickPoint(ref ret, isMarket, firstValue, lastValue, numDays, weekdaPlural, denomination, ref diff, ref priceMoved);
                    }
                    else if (m.Name == Durations.GetString(55854) ||
                             m.Name == Durations.GetString(55879) ||
                             m.Name == Durations.GetString(55892) ||
                             m.Name == Durations.GetString(55907) ||
                             m.Name == Durations.GetString(55936) ||
                             m.Name == Durations.GetString(55971) ||
                             m.Name == Durations.GetString(56004) ||
                             m.Name == Durations.GetString(56011) ||
                             m.Name == Durations.GetString(56020) ||
                             m.Name == Durations.GetString(56051) ||
                             m.Name == Durations.GetString(56070))
                    {
                        // For this named group, a contract unit equal to
                        // Durations.GetString(55790) shows points and anything else shows dollars,
                        // before ComputePointsDollar formats the text.
                        if (m.GetContractUnitString == Durations.GetString(55790))
                            denomination = UiResources.OCDenominationPoints;
                        else
                            denomination = UiResources.OCDenominationDollars;

                        this.ComputePointsDollar(ref ret, isMarket, firstValue, lastValue, numDays, weekdaPlural, denomination, ref diff, ref priceMoved);
                    }
                    else
                    {
                        // The remaining futures format diff with the Close indicator's display
                        // settings and pass the priceMoved computed above.
                        if (m.Name == Durations.GetString(56087))
                            denomination = UiResources.OCDenominationPoints;

                        ret = string.Format(UiResources.OCDollarCentsValueFormat, new object[] { numDays, weekdaPlural, isMarket,
                                            m.GetDisplayString(this._tView.View.Chart.ChartIndicators[EIndicatorType.Close].Indicator, diff),
                                            denomination, priceMoved });
                        if (!contract.IsCash())
                        {
                            ret = string.Concat(ret, string.Format(UiResources.OCDollarCentsPerContractValueFormat, new object[] {
                                                m.GetDisplayString(this._tView.View.Chart.ChartIndicators[EIndicatorType.Close].Indicator, diff),
                                                denomination, priceMoved, m.ContractCurrency }));
                        }
                    }
                }
                else
                {
                    // Markets that are neither stock nor future scale the absolute display change
                    // by ten to the power Dcf minus 10, so Dcf 14 multiplies by 10^4. priceMoved
                    // is that change times ContractSize over PointValue.
                    double absDiff = Math.Abs(m.GetDisplayValue(null, lastValue) - m.GetDisplayValue(null, firstValue));
                    optionPriceGains = absDiff * Math.Pow(10d, Convert.ToInt32((object)m.Dcf) - 10);
                    priceMoved = absDiff * m.ContractSize / m.PointValue;

                    ret = string.Format(UiResources.OCPipsTicksValueFormat, new object[] { numDays, weekdaPlural, isMarket, optionPriceGains, denomination, priceMoved });
                    // This branch always appends the pair sentence after the pips or ticks
                    // sentence.
                    ret = string.Concat(ret, string.Format(UiResources.OCForexPairValueFormat, new object[] { optionPriceGains, denomination, priceMoved, m.ContractCurrency }));
                }
            }
            else
            {
                // The percentage is the display value of diff over the raw start price. A start
                // price of 0 yields infinity or NaN in the double division rather than an
                // exception.
                double val = m.GetDisplayValue(null, diff);
                ret = string.Format(UiResources.OCPercentValueFormat, new object[] { numDays, weekdaPlural, isMarket, val / firstValue * 100d });
            }
            return ret;
        }

        #region Event Handlers

        /// <summary>
        /// Notifications that the calculator was changed
        /// </summary>
        /// <param name="dLine"></param>
        private void OnOpportunityToolChanged(DrawLineItem dLine)
        {
            // A moved or resized calculator only stores its new mark position; the line's own
            // dates and prices are left alone.
            UpdateTrendFromDragSeries(dLine);
        }

        /// <summary>
        /// Store the position of the calculator marks in the custom trend line
        /// </summary>
        /// <param name="dLine"></param>
        private void UpdateTrendFromDragSeries(DrawLineItem dLine)
        {
            // Nothing is stored when the item has no calculator series or the series has no
            // laid-out marks yet. Otherwise the first mark's top-left corner becomes CalcX and
            // CalcY.
            BarWithMarks series = this._oppToolController.GetDragSeries(dLine);
            if (series != null)
            {
                if (0 < series.Marks.Positions.Count)
                {
                    Guid id = (Guid)this._oppToolController.LineTable[dLine];
                    if (this._tView.View.Chart.CustomTrendLines.ContainsKey(id))
                    {
                        CustomTrendLine cLine = this._tView.View.Chart.CustomTrendLines[id];
                        cLine.CalcX = series.Marks.Positions[0].LeftTop.X;
                        cLine.CalcY = series.Marks.Positions[0].LeftTop.Y;
                    }
                }
            }
        }

        /// <summary>
        /// Update the custom trend line after its drawline moved
        /// </summary>
        /// <param name="id"></param>
        /// <param name="item"></param>
        private void UpdateTrendFromLine(Guid id, DrawLineItem item)
        {
            // A line shorter than the manager's minimum is discarded through
            // RemoveSelectedTrendLine, which acts on the current selection.
            if (this._oppToolController.IsBelowMinLength(item))
            {
                RemoveSelectedTrendLine();
                return;
            }

            CustomTrendLine cLine = this._tView.View.Chart.CustomTrendLines[id];
            // Dates and prices follow the item first, then the calculator text and the mark
            // position.
            UpdateCustomTrendToMatchDrawLine(cLine, item);
            this._oppToolController.SetItemText(item, ComputeDetailString(item));
            UpdateTrendFromDragSeries(item);
        }

        /// <summary>
        /// Given a custom trendline and a drawline, update the trendline
        /// so that the custom trend matches the drawline.
        /// </summary>
        /// <param name="customTrendLine"></param>
        /// <param name="plottable"></param>
        private void UpdateCustomTrendToMatchDrawLine(CustomTrendLine customTrendLine, DrawLineItem plottable)
        {
            // Ends are ordered by x, so StartX is always the left end.
            double lowerValue = Math.Min(plottable.StartPos.X, plottable.EndPos.X);
            double higherValue = Math.Max(plottable.StartPos.X, plottable.EndPos.X);
            int lowerIndex = Convert.ToInt32(lowerValue);
            int higherIndex = Convert.ToInt32(higherValue);

            // A lower end inside the data takes its bar's date, and one at or before bar 0 takes
            // the first bar's date. One past the last bar leaves StartX as DateTime.MinValue.
            // Example: 3.6 rounds to 4 and takes bar 4's date.
            if (0 < lowerIndex && lowerIndex <= this._tView.View.ViewableData.Values.Count - 1)
                customTrendLine.StartX = this._tView.View.ViewableData.Values[(0 < lowerIndex) ? lowerIndex : 0].DataDate;
            else if (0 >= lowerIndex)
                customTrendLine.StartX = this._tView.View.ViewableData.Values[(0 < lowerIndex) ? lowerIndex : 0].DataDate;
            else
                customTrendLine.StartX = DateTime.MinValue;

            customTrendLine.StartXF = Convert.ToSingle(lowerValue);
            // The higher end takes its bar's date while it is within the data, with a negative
            // index using bar 0. Past the last bar it becomes DateTime.MinValue, which later makes
            // the calculator text not available.
            customTrendLine.EndX = (higherIndex <= this._tView.View.ViewableData.Values.Count - 1) ? this._tView.View.ViewableData.Values[(0 < higherIndex) ? higherIndex : 0].DataDate : DateTime.MinValue;
            customTrendLine.EndXF = Convert.ToSingle(higherValue);
            // For a vertical line (equal x values) the stored prices are left as they were.
            if (lowerValue != higherValue)
            {
                UpdateCustomTrend_2Points(customTrendLine, plottable, lowerValue, higherValue);
            }
        }

        /// <summary>
        /// A selected line that is linked is snapped back onto its trends
        /// </summary>
        /// <param name="me"></param>
        private void OnLineSelected(DrawLine me)
        {
            DrawLineItem li = null;
            if (me == null)
                return;
            if ((li = me.Selected) == null)
                return;

            if (!this._oppToolController.LineTable.ContainsKey(li))
                return;

            System.Guid id = (System.Guid)this._oppToolController.LineTable[li];
            if (!this._tView.View.Chart.CustomTrendLines.ContainsKey(id))
                return;

            CustomTrendLine cLine = this._tView.View.Chart.CustomTrendLines[id];
            // A linked line is snapped back onto its indicator prices instead of being stored
            // where it was dragged.
            if (IsCustomTrendLinked(cLine))
            {
                // The relink is queued on the chart control's UI thread through BeginInvoke, and
                // the returned handle is passed to TabView.EndInvoke.
                TabView.EndInvoke(this._tc, this._tc.BeginInvoke(new Action<DrawLineItem, EIndicatorType, EIndicatorType>(LinkCustomTrendToTrend),
                                                        new object[] { li, cLine.IndicatorFrom.IndicatorType, cLine.IndicatorTo.IndicatorType }));
                return;
            }
            // An unlinked line is stored as it now lies, the same as at the end of a drag.
            OnLineDragged(me);
        }

        /// <summary>
        /// Event for when the selected line was dragged
        /// </summary>
        /// <param name="me"></param>
        private void OnLineDragged(DrawLine me)
        {
            DrawLineItem li = null;
            if (me == null)
                return;
            if ((li = me.Selected) == null)
                return;

            if (!this._oppToolController.LineTable.ContainsKey(li))
                return;

            System.Guid id = (System.Guid)this._oppToolController.LineTable[li];
            // The view is marked dirty even when UpdateTrendFromLine discarded a line that was too
            // short.
            UpdateTrendFromLine(id, li);
            this._tView.IsDirty = true;
        }

        /// <summary>
        /// Event for when a new line was drawn
        /// </summary>
        /// <param name="me"></param>
        private void OnNewLine(DrawLine me)
        {
            if (null == me)
                return;

            if (0 < me.Lines.Count)
            {
                // The newest line is taken as the last entry in the tool's Lines.
                DrawLineItem item = me.Lines[me.Lines.Count - 1];

                // A line below the minimum length is removed rather than stored.
                if (this._oppToolController.IsBelowMinLength(item))
                {
                    RemoveSelectedTrendLine();
                    return;
                }

                // The new line gets a CustomTrendLine and a LineTable mapping before the view is
                // marked dirty.
                CreateTrendFromNewLine(me, item);
                this._tView.IsDirty = true;
            }
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Determine if the market is one of those shown in points
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        private static bool IsDenomMarket(string val)
        {
            // True when the market name equals one of eleven resource strings; ComputeDetailString
            // gives those futures the denomination from Durations.GetString(55843).
            return val == Durations.GetString(56118) ||
                   val == Durations.GetString(56141) ||
                   val == Durations.GetString(56168) ||
                   val == Durations.GetString(56187) ||
                   val == Durations.GetString(56210) ||
                   val == Durations.GetString(46673) ||
                   val == Durations.GetString(56223) ||
                   val == Durations.GetString(56244) ||
                   val == Durations.GetString(56257) ||
                   val == Durations.GetString(56270) ||
                   val == Durations.GetString(56295);
        }
        #endregion
    }
}
