using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;

namespace Singletons
{
    /// <summary>
    /// A class model used for supporting draw line creating and editing in TeeChart.
    /// </summary>
    internal sealed class DrawLineManager
    {
        // The watershed of dragging, if the deltalength is larger than this value, we will check
        // if dragging's validation, if not, we will draw line after dragging.
        private int minLength;

        // The delegate defined for notification when a item is ready to use.
        public delegate void ToolChangedHandler(Steema.TeeChart.Tools.DrawLineItem dli);
        private DrawLineManager.ToolChangedHandler toolChanged;

        // The line is using to create draw line item.
        private CaptureDrawLine drawLine;

        // The fast line is using to save the points of existing item in tchart
        private Steema.TeeChart.Styles.FastLine fastLine = null;

        private readonly int defaultHeight = 12;
        private readonly int heightPadding = 3;
        private readonly int widthPadding = 16;

        // The draw line item collection used to save all the opts on tchart 
        System.Collections.Hashtable seriesByItem = new System.Collections.Hashtable();

        #region Public methods

        private Steema.TeeChart.TChart chart;
        // Constructor
        public DrawLineManager(Steema.TeeChart.TChart c)
        {
            chart = c;

            // The public fast line is using to scan the mouse capture test to fing out wether the target is opt
            // item.
            fastLine = new Steema.TeeChart.Styles.FastLine(c.Chart);
            fastLine.CustomHorizAxis = c.Axes.Bottom;
            fastLine.CustomVertAxis = c.Axes.Left;
            fastLine.HorizAxis = Steema.TeeChart.Styles.HorizontalAxis.Bottom;
            fastLine.VertAxis = Steema.TeeChart.Styles.VerticalAxis.Right;
            MinLength = 1;
            chart.Series.Add(fastLine);

        }
        public int DefaultHeight { get { return defaultHeight; } }

       // The opt line is null or not, this status will be true if we can creat opt on Tchart
        public bool HasSelectedItem { get { return drawLine != null ? drawLine.Selected != null : false; } }

        // The length between DnLeft.X and DnLeft.Y(take mousedown on draging as an example) along x axis.
        public int MinLength { get { return minLength; } set { minLength = value; } }

        // Get the line of opt.
        public DrawLineItem SelectedItem { get { return drawLine.Selected; } }

        // Get the hashtable of all optline
        public System.Collections.Hashtable LineTable { get { return drawLine.Tag as Hashtable; } }

        // Notify when a opt ready to use
        public DrawLineManager.ToolChangedHandler ToolChanged { get { return toolChanged; } set { toolChanged = value; } }

        // Events used to notify the dragging and the creating of lines.
        public event Steema.TeeChart.Tools.DrawLineEventHandler DragEnded { add { dragEnded += value; } remove { dragEnded -= value; } }
        public event Steema.TeeChart.Tools.DrawLineEventHandler DragStarted { add { dragStarted += value; } remove { dragStarted -= value; } }
        public event Steema.TeeChart.Tools.DrawLineEventHandler LineAdded { add { lineAdded += value; } remove { lineAdded -= value; } }

        #region Functions used when adding opt

        /// <summary>
        /// Get the opt line that you had just added.
        /// </summary>
        public Steema.TeeChart.Tools.DrawLineItem CreateItem(Steema.TeeChart.Drawing.PointDouble c, Steema.TeeChart.Drawing.PointDouble e, int f, int g)
        { 
            ChartPen p = new ChartPen();
            p.Color = Color.FromArgb(f);
            p.Visible = true;
            p.Width = g;

            DrawLineItem returnDrl = new DrawLineItem(drawLine);
            returnDrl.StartPos = c;
            returnDrl.EndPos = e;
            returnDrl.Pen = p;
            int n = drawLine.Lines.Add(returnDrl);
            drawLine.Invalidate();
            itemCount++;
            return returnDrl;
        }

        /// <summary>
        /// Release the items and the handlers registered on the draw line and the chart.
        /// </summary>
        public void Attach()
        {
            ClearItems();

            drawLine.DragLine -= new Steema.TeeChart.Tools.DrawLineEventHandler(OnDragLine);
            drawLine.DraggedLine -= new Steema.TeeChart.Tools.DrawLineEventHandler(OnDraggedLine);
            drawLine.MouseCaptureTest = null;
            drawLine.NewLine -= new Steema.TeeChart.Tools.DrawLineEventHandler(OnNewLine);
            drawLine.Select -= new Steema.TeeChart.Tools.DrawLineEventHandler(OnSelectLine);
            drawLine.Active = false;

            fastLine.Clear();

            dragEnded = null;
            dragStarted = null;
            lineAdded = null;

            if (LineTable != null) LineTable.Clear();
            chart.MouseDown -= new System.Windows.Forms.MouseEventHandler(OnChartMouseDown);
        }

        public void SetToolEnabled(bool c)
        {
            drawLine.EnableDraw = c;
        }

        public void RefreshDragMarks(Steema.TeeChart.Tools.DrawLineItem c)
        {
            if (c != null)
            {
                BarWithMarks dms = seriesByItem[c] as BarWithMarks;
                if (dms != null)
                {
                    DragMarksAdjuster ader = dms.Marks.Tag as DragMarksAdjuster;
                    if (ader != null) ader.AdjustDragMarksPosition();
                }
            }
        }

        public BarWithMarks GetDragSeries(Steema.TeeChart.Tools.DrawLineItem c) { return seriesByItem[c] as BarWithMarks; }

        // To judge wether the selected line's series is visible.
        public bool IsSelectedSeriesVisible()
        {
            bool bret = false;
            DrawLineItem dli = drawLine.Selected;
            if (dli != null)
            {
                BarWithMarks dms = seriesByItem[dli] as BarWithMarks;
                if (dms != null && (object)dli == dms.Tag)
                    bret = dms.Visible;
            }
            return bret;
        }

        // To judge wethe the drag operation is validate or not, if not, we will make this line back to its original 
        // position.
        public bool IsBelowMinLength(Steema.TeeChart.Tools.DrawLineItem c)
        {
            bool b = true;
            if (c != null)
            {
                double dxLen = Math.Abs(c.StartPos.X - c.EndPos.X);
                double dyLen = Math.Abs(c.StartPos.Y - c.EndPos.Y);
                b = dxLen < MinLength && dyLen <= 0;
            }
            return b;
        }

        // Notify the opt line is checked or not.
        public void UpdateItemSeries(Steema.TeeChart.Tools.DrawLineItem c, bool e, float f, float g, string j)
        {
            if (c != null)
            {
                BarWithMarks annotateMove = seriesByItem[c] as BarWithMarks;
                if (annotateMove == null && e) annotateMove = AddToolItem(c, f, g, j);
                if (annotateMove != null)
                {
                    annotateMove.Active = e;
                    if (e)
                    {
                        if (-1 == chart.Series.IndexOf(annotateMove))  
                            chart.Series.Add(annotateMove);
                        annotateMove.Marks.Visible = e;
                    }
                }
                drawLine.Invalidate();
            }
        }

        public DrawLineItem DeleteSelectedItem()
        {
            DrawLineItem returnDrl = drawLine.Selected;
            if (drawLine.Selected != null)
            {
                DrawLineItem dli = drawLine.Selected;
                RemoveItem(dli);
                drawLine.Selected = null;
            }
            return returnDrl;
        }

        public void RedrawChart()
        {
            drawLine.Invalidate();
        }

        public void ClearItems()
        {
            for (int n = drawLine.Lines.Count - 1; n >= 0; n--) RemoveItem(drawLine.Lines[n]);
            itemCount = 0;
            if (LineTable != null) LineTable.Clear();
        }

        public void RemoveItem(Steema.TeeChart.Tools.DrawLineItem c)
        {
            if (c != null)
            {
                RemoveToolItem(c);
                if (0 < drawLine.Lines.Count)
                {
                    if (0 <= drawLine.Lines.IndexOf(c))
                    {
                        if (c == drawLine.Selected) drawLine.DeleteSelected();
                        else
                        {
                            drawLine.Lines.Remove(c);
                            drawLine.Invalidate();
                        }
                    }
                }
            }
            itemCount = drawLine.Lines.Count;
        }

        public void SetItemText(Steema.TeeChart.Tools.DrawLineItem c, string s)
        {
            if (c != null)
            {
                if (seriesByItem.ContainsKey(c))
                {
                    BarWithMarks annot = seriesByItem[c] as BarWithMarks;
                    if (annot != null)
                    {
                        annot.Labels[0] = s;
                        AdjustTextSize(annot);
                    }
                }
            }
        }

        public void SetAllowDrag(bool c) { drawLine.Active = c; }

        public void Initialize()
        {
            InitDrawLine();
            itemCount = drawLine.Lines.Count;
            chart.MouseDown += new System.Windows.Forms.MouseEventHandler(OnChartMouseDown);

        }
        
        //Snap back the dragged item if it go the boundary.
        public void SnapToolBack(DrawLineItem dli) 
        {
            if (dli != null)
            {
                Point fromBack = GetBottomRight(dli);
                Point toBack = GetTopLeft(dli);

                Rectangle rct = new Rectangle(dli.StartHandle.X, dli.StartHandle.Y, dli.EndHandle.X, dli.EndHandle.Y);
                Rectangle chartRct = chart.Chart.ChartRect;

                if (chartRct.Contains(rct) || chartRct.IntersectsWith(rct))
                {
                    if (seriesByItem.ContainsKey(dli))
                    {
                        BarWithMarks dms = seriesByItem[dli] as BarWithMarks;
                        if (dms != null)
                        {
                            DragMarksAdjuster ader = dms.Marks.Tag as DragMarksAdjuster;
                            if (ader != null)
                            {
                                ader.AdjustDragMarksPosition();
                            }
                        }
                    }
                }

            }
        }

        public void UpdateItemColor(Steema.TeeChart.Tools.DrawLineItem c)
        { 
            if (c != null)
            {
                if (seriesByItem.ContainsKey(c))
                {
                    BarWithMarks ann = seriesByItem[c] as BarWithMarks;
                    if (ann != null)
                    {
                        ann.Marks.Callout.Arrow.Color = InvertColor(chart.BackColor);
                        ChartPen cp = ann.Marks.Callout.Arrow;
                        
                        Color realColor = chart.BackColor;
                        cp.Visible = realColor.ToArgb() != c.Pen.Color.ToArgb();
                    }
                }
            }
        }
        #endregion

        #region Functions used when draging and droping
        public void UpdateOpportunityToolPos(DrawLineItem dli)
        {
            if (dli != null)
            {
                BarWithMarks annotateMove = seriesByItem[dli] as BarWithMarks;
                if (annotateMove != null)
                {
                    if (annotateMove.Marks.Visible)
                    {
                        double leftTchart = Math.Min(dli.StartPos.X, dli.EndPos.X);
                        double upTchart;
                        if (dli.StartPos.X < dli.EndPos.X)
                            upTchart = dli.StartPos.Y;
                        else
                            upTchart = dli.EndPos.Y;
                        annotateMove.Origin = upTchart;
                        annotateMove.XValues[0] = leftTchart;
                        annotateMove.YValues[0] = upTchart;
                        UpdateMarkPosition(annotateMove);
                    }
                }
            }
        }
        #endregion

        #endregion

        #region Private methods

        // When the series has been drawn, the clipping is released and the mark position is updated.
        void OnSeriesAfterDraw(object c, Steema.TeeChart.Drawing.Graphics3D e)
        {
            chart.Graphics3D.UnClip();
            BarWithMarks tmpOpt = c as BarWithMarks;
            if (tmpOpt != null)
            {
                object invokeRet = CyriRa.TabView.EndInvoke(chart, chart.BeginInvoke(new System.Action<BarWithMarks>(UpdateMarkPosition), tmpOpt));
            }
        }

        // Clip the drawing of the series to its axes, then update the mark position.
        void OnSeriesBeforeDrawValues(object c, Steema.TeeChart.Drawing.Graphics3D e)
        {
            BarWithMarks tmpOpt = c as BarWithMarks;
            if (tmpOpt != null)
            {
                int startX;
                int endX;
                int startY;
                int endY;
                startX = tmpOpt.GetHorizAxis.IStartPos;
                endX = tmpOpt.GetHorizAxis.IEndPos;
                startY = tmpOpt.GetVertAxis.IStartPos;
                endY = tmpOpt.GetVertAxis.IEndPos;

                chart.Graphics3D.ClipRectangle(startX, startY, endX, endY);

                object invokeRet = CyriRa.TabView.EndInvoke(chart, chart.BeginInvoke(new System.Action<BarWithMarks>(UpdateMarkPosition), tmpOpt));

            }
        }

        // This function will control the Tchart cursor tools when we are draging the draw line,
        // we will disable them when we are in drag and drop operation. The other time, we always enable them.
        void SetCursorToolsLocked(bool c)
        {
            foreach (Steema.TeeChart.Tools.Tool t in chart.Tools)
            {
                if (typeof(Steema.TeeChart.Tools.CursorTool) == t.GetType())
                {
                    Steema.TeeChart.Tools.CursorTool cursorTool = t as Steema.TeeChart.Tools.CursorTool;
                    cursorTool.MouseButton = c== true ? System.Windows.Forms.MouseButtons.None : System.Windows.Forms.MouseButtons.Left;
                }
            }
        }

        private void OnDragMarksDragging(object c, Steema.TeeChart.Tools.DragMarkEventArgs e)
        {
            ResumeDragMarks(c as Steema.TeeChart.Tools.DragMarks);
        }

        // The function will be executed before line is doing the dragging operatoin.
        private void OnDragLine(Steema.TeeChart.Tools.DrawLine c)
        {
            SetCursorToolsLocked(true);
            NotifyDragStarted(c);
        }

        // The function will be executed after the line dragging operation. 
        private void OnDraggedLine(Steema.TeeChart.Tools.DrawLine c)
        {
            NotifyDragEnded(c);
            SetCursorToolsLocked(false);
        }

        // A new line was drawn: drop it if it is too short, otherwise notify it.
        private void OnNewLine(Steema.TeeChart.Tools.DrawLine c)
        {
            if (c.Lines.Count != 0)
            {
                if (c.Lines.Count != itemCount)
                {
                    DrawLineItem dli = c.Lines[c.Lines.Count - 1];
                    if (IsBelowMinLength(dli))
                    {
                        c.Lines.Remove(dli);
                        return;
                    }
                    itemCount = c.Lines.Count;
                    if (lineAdded != null) CyriRa.TabView.EndInvoke(chart, chart.BeginInvoke(new System.Action<DrawLine>(lineAdded.Invoke), c));
                }
            }
        }

        // Adjust the drag marks of the selected line.
        private void OnSelectLine(Steema.TeeChart.Tools.DrawLine c)
        {
            if (drawLine.Selected != null)
            {
                BarWithMarks dms = seriesByItem[drawLine.Selected] as BarWithMarks;
                if (dms != null)
                {
                    DragMarksAdjuster ader = dms.Marks.Tag as DragMarksAdjuster;
                    if (ader != null)
                    {
                        ader.AdjustDragMarksPosition();
                    }
                }
            }
        }

        // When pressing mouse down, there may will be a change use the opt line for drawing, if more then one opts exist in
        private void OnChartMouseDown(object c, System.Windows.Forms.MouseEventArgs e)
        {
            // 1.Left: if left button down on none of the opportunities, the selection is released.
            // 2.Otherwise the opportunity that was clicked becomes the selected line.
            if (IsSelectedItemClicked(e)) return;
            BarWithMarks ap = FindClickedSeries(c,e,null);
            if (ap == null)
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    drawLine.Selected = null;
                    drawLine.Invalidate();
                    return;
                }
            }
            if (ap != null && (!IsSelectedItemClicked(e)))
            {
                DrawLineItem dli = ap.Tag as DrawLineItem;
                drawLine.Selected = dli;
                drawLine.Invalidate();
            }       
        }

        // This function gives the regeneration of opt, mainly on series marks & Dragmarks, which required by Tchart.
        private BarWithMarks AddToolItem(Steema.TeeChart.Tools.DrawLineItem c, float e, float f, string g)
        {
            BarWithMarks annot = null;
            if (c != null)
            {
                double leftValue = Math.Min(c.StartPos.X, c.EndPos.X);
                double verticalLine;
                if (c.StartPos.X < c.EndPos.X)
                    verticalLine = c.StartPos.Y;
                else
                    verticalLine = c.EndPos.Y;

                annot = new BarWithMarks(chart.Chart);
                annot.Clear();
                annot.Active = true;
                annot.AfterDrawValues += new Steema.TeeChart.PaintChartEventHandler(OnSeriesAfterDraw);
                annot.ShowInLegend = false;
                annot.BeforeDrawValues += new Steema.TeeChart.PaintChartEventHandler(OnSeriesBeforeDrawValues);
                annot.Color = Color.Transparent;
                annot.CustomBarWidth = 1;
                annot.HorizAxis = Steema.TeeChart.Styles.HorizontalAxis.Bottom;
                int colorIndex = annot.Labels.Add(g);
                annot.Left = e;
                annot.Marks.Pen.Visible = true;
                annot.Marks.Callout.Arrow.Visible = true;
                annot.Marks.Callout.Arrow.Color = InvertColor(chart.BackColor);
                
                ChartPen arrowPen = annot.Marks.Callout.Arrow;
                Color realColor = chart.BackColor;
                arrowPen.Visible = realColor.ToArgb() != c.Pen.Color.ToArgb();
                annot.Marks.CheckMarkArrowColor = true;
                annot.Marks.Clip = true;
                annot.Marks.Color = Color.White;
                annot.Marks.MultiLine = true;
                annot.Marks.Shadow.Visible = false;
                annot.Marks.Transparent = false;
                annot.Marks.Style = Steema.TeeChart.Styles.MarksStyles.Label;
                annot.Marks.ArrowLength = 0;
                annot.Marks.AutoPosition = false;
                annot.Marks.Visible = true;
                annot.Origin = verticalLine;
                annot.Tag = c;
                annot.Top = f;
                annot.VertAxis = Steema.TeeChart.Styles.VerticalAxis.Right;
                annot.UseAxis = false;
                annot.XValues.DateTime = false;
                int pointIndex = annot.Add(leftValue, verticalLine);
                annot.RefreshSeries();
                
                DragMarksAdjuster dragmarksEx = new DragMarksAdjuster(chart.Chart);
                dragmarksEx.Active = true;
                dragmarksEx.Dragging += new Steema.TeeChart.Tools.DragMarkDraggingEventHandler(OnDragMarksDragging);
                dragmarksEx.Series = annot;
                annot.Marks.Tag = dragmarksEx;

                //Support when opt jump from a series, we should remove the opt from old series.
                if (seriesByItem.ContainsKey(c)) seriesByItem[c] = annot;
                else seriesByItem.Add(c, annot);

                if ((0f == e && 0f == f)) //When we are loading, the value of e & f will be zero.
                {
                    chart.Refresh();
                    dragmarksEx.AdjustDragMarksPosition();
                }
                else ResetMarkPosition(annot);

            }
            return annot;
        }
        
        // Init the opt line related posperities.
        private void InitDrawLine()
        {
            if (drawLine == null)
            {
                drawLine = new CaptureDrawLine(chart.Chart);
                drawLine.Active = true;
                drawLine.Button = System.Windows.Forms.MouseButtons.Left;
                drawLine.EnableDraw = true;
                drawLine.EnableSelect = true;
                ChartPen linePen = drawLine.Pen;
                string backColorName = VPUI.UI.GetColorName(chart.BackColor);
                Color red = Color.Red;
                linePen.Color = backColorName == red.Name ? Color.Blue : Color.Red;
                drawLine.Pen.Width = 3;
                drawLine.Series = fastLine;
                drawLine.Tag = new Hashtable();
                fastLine.Add<CaptureDrawLine>(drawLine);
                int count = chart.Chart.Tools.Add(drawLine);
            }
            drawLine.DraggedLine += new Steema.TeeChart.Tools.DrawLineEventHandler(OnDraggedLine);
            drawLine.DragLine += new Steema.TeeChart.Tools.DrawLineEventHandler(OnDragLine);
            drawLine.MouseCaptureTest = new CaptureDrawLine.MouseCaptureTestHandler(OnMouseCaptureTest);
            drawLine.NewLine += new Steema.TeeChart.Tools.DrawLineEventHandler(OnNewLine);
            drawLine.ProcessMouseEvent += new CaptureDrawLine.MouseProcessHandler(OnProcessMouseEvent);
            drawLine.Select += new Steema.TeeChart.Tools.DrawLineEventHandler(OnSelectLine);
        }

        private System.Drawing.Color InvertColor(System.Drawing.Color c)
        {
            int byte1 = 0xFF;
            int byte2 = byte1 << 8;
            int byte3 = byte2 << 8;

            int intColor = c.ToArgb();
            int bit1 = (intColor & byte3) >> 16;
            int bit2 = (intColor & byte2) >> 8;
            int bit3 = (intColor & byte1);

            return Color.FromArgb((System.Byte)(~bit1), (System.Byte)(~bit3), (System.Byte)(~bit2));
        }

        // Calculate the opportunity tool's top position.
        private System.Drawing.Point GetTopLeft(Steema.TeeChart.Tools.DrawLineItem c)
        {
            Steema.TeeChart.Axis xAxis = chart.Chart.Axes.Bottom;
            int x1, y1, x2, y2 ;
            x1 = xAxis.CalcXPosValue(c.StartPos.X);
            Steema.TeeChart.Axis yAxis = chart.Chart.Axes.Left;
            y1 = yAxis.CalcYPosValue(c.StartPos.Y);
            Steema.TeeChart.Axis xAxis2 = chart.Chart.Axes.Bottom;
            x2 = xAxis2.CalcXPosValue(c.EndPos.X);
            Steema.TeeChart.Axis yAxis2 = chart.Chart.Axes.Left;
            y2 = yAxis2.CalcYPosValue(c.EndPos.Y);
            int newx1 = Math.Min(x1, x2);
            int newy1;
            if (x2 <= x1)
                newy1 = y1;
            else newy1 = y2;
            return new System.Drawing.Point(newx1, newy1);
        }

        // Calculate the opportunity tool's bottom right position.
        private System.Drawing.Point GetBottomRight(Steema.TeeChart.Tools.DrawLineItem c)
        {
            Steema.TeeChart.Axis xAxis = chart.Chart.Axes.Bottom;
            int x1, y1, x2, y2;
            x1 = xAxis.CalcXPosValue(c.StartPos.X);
            Steema.TeeChart.Axis yAxis = chart.Chart.Axes.Left;
            y1 = yAxis.CalcYPosValue(c.StartPos.Y);
            Steema.TeeChart.Axis xAxis2 = chart.Chart.Axes.Bottom;
            x2 = xAxis2.CalcXPosValue(c.EndPos.X);
            Steema.TeeChart.Axis yAxis2 = chart.Chart.Axes.Left;
            y2 = yAxis2.CalcYPosValue(c.EndPos.Y);
            int newx1 = Math.Max(x1, x2);
            int newy1;
            if (x1 >= x2)
                newy1 = y2;
            else newy1 = y1;
            return new System.Drawing.Point(newx1, newy1);
        }

        // The function stands to resume the marks after they were dragged.
        private void ResumeDragMarks(Steema.TeeChart.Tools.DragMarks c)
        {
            Steema.TeeChart.Styles.Bar annot = c.Series as Steema.TeeChart.Styles.Bar;
            Steema.TeeChart.Styles.SeriesMarks.Position position = annot.Marks.Positions[0];
            System.Drawing.Point diffAnnotCallPos = position.ArrowFrom;
            position.ArrowFrom = new System.Drawing.Point(annot.CalcXPosValue(annot.XValues[0]), annot.CalcYPosValue(annot.YValues[0]));
            System.Drawing.Point diff = new System.Drawing.Point(position.ArrowFrom.X - diffAnnotCallPos.X, position.ArrowFrom.Y - diffAnnotCallPos.Y);
            position.ArrowTo.X = position.ArrowTo.X + diff.X;
            position.ArrowTo.Y = position.ArrowTo.Y + diff.Y;
            if (ToolChanged != null)
                ToolChanged(annot.Tag as Steema.TeeChart.Tools.DrawLineItem);
        }
        // The function to judge wether line has been created or notified
        private bool OnMouseCaptureTest(object c, System.Windows.Forms.MouseEventArgs e, Steema.TeeChart.Tools.DrawLineItem f)
        {
            BarWithMarks ap = FindClickedSeries(c, e, f);
            bool b = ap != null;
            if (System.Windows.Forms.MouseButtons.Right == (e.Button & System.Windows.Forms.MouseButtons.Right))
            {
                Steema.TeeChart.Tools.DrawLineItem dli = b ? ap.Tag as Steema.TeeChart.Tools.DrawLineItem : drawLine.Clicked(e.X, e.Y);
                if (dli != null) 
                {
                    drawLine.Selected = dli;
                    drawLine.Invalidate();
                    b = false;
                }
            }
            return b;
        }
        // Check whether the mouse is on the selected line.
        private bool IsSelectedItemClicked(System.Windows.Forms.MouseEventArgs c)
        {
            bool bRet = false;
            Steema.TeeChart.Tools.DrawLineItem dli = drawLine == null ? null : drawLine.Selected;
            if (dli != null)
            {
                bRet = dli == drawLine.Clicked(c.X, c.Y);
            }
            return bRet;
        }

        //Draging is over..
        private void NotifyDragEnded(Steema.TeeChart.Tools.DrawLine c)
        {
            object invokeRet = CyriRa.TabView.EndInvoke(chart, chart.BeginInvoke(new System.Action<Steema.TeeChart.Tools.DrawLine>(dragEnded.Invoke), c));
        }

        //Draging is prepared..
        private void NotifyDragStarted(Steema.TeeChart.Tools.DrawLine c)
        {
            object invokeRet = CyriRa.TabView.EndInvoke(chart, chart.BeginInvoke(new System.Action<Steema.TeeChart.Tools.DrawLine>(dragStarted.Invoke), c));
        }

        // Check whether the marks of the series were clicked.
        private bool IsSeriesClicked(object c, System.Windows.Forms.MouseEventArgs e, BarWithMarks f)
        {
            if(f.Active)
                return (-1 != f.Marks.Clicked(e.X, e.Y)) ? true : false;
            return false;
        }

        // Get the relative opportunity item for later process, the input include the FastLine pointed opp line,
        // and the controller who is running this operation(mouse down/mouse up/double mouse click...)
        private BarWithMarks FindClickedSeries(object c, System.Windows.Forms.MouseEventArgs e, Steema.TeeChart.Tools.DrawLineItem f)
        {
            BarWithMarks ap = null;
            if (f != null)
            {
                BarWithMarks dmse = seriesByItem[f] as BarWithMarks;
                if (dmse != null)
                {
                    if (IsSeriesClicked(c, e, dmse)) ap = dmse;
                }
            }
            else
            {
                foreach (BarWithMarks tmpAnnte in seriesByItem.Values)
                {
                    if (IsSeriesClicked(c, e, tmpAnnte))
                    {
                        ap = tmpAnnte;
                        break;
                    }
                }
            }
            return ap;
        }

        // When the selected line is moved with the left button, its series position is updated,
        // because the left top has been changed.
        private void OnProcessMouseEvent(Steema.TeeChart.MouseEventKinds c, System.Windows.Forms.MouseEventArgs e, ref System.Windows.Forms.Cursor f)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (c == Steema.TeeChart.MouseEventKinds.Move)
                {
                    UpdateOpportunityToolPos(drawLine.Selected);
                }
            }
        }
        // Create the mark position of the series if it has none yet.
        private void ResetMarkPosition(BarWithMarks c)
        {
            if (c != null)
            {
                int index = -1;
                try
                {
                    chart.Refresh();
                    index = c.Marks.Positions.Count - 1;
                }
                catch
                {
                }
                if (0 > index) 
                {
                    Steema.TeeChart.Styles.SeriesMarks.Position uu = new Steema.TeeChart.Styles.SeriesMarks.Position();
                    TextShape sharpText = new TextShape(chart.Chart);
                    c.DrawMarkText(sharpText, c.Labels[0], Convert.ToInt32(c.Left), Convert.ToInt32(c.Top), uu);
                    int positionIndex = c.Marks.Positions.Add(uu);
                }
            }
        }

        // Adjust the opt height & width according the text height and width..
        private void AdjustTextSize(BarWithMarks c)
        {
            if (0 < c.Marks.Positions.Count)
            {
                int visibleCount = c.Marks.Positions.Count - 1;
                SizeF textSize = chart.Graphics3D.MeasureString(chart.Graphics3D.Font, c.Labels[visibleCount]);
                double height = Math.Ceiling(textSize.Height) + heightPadding;
                double width = Math.Ceiling(textSize.Width) + widthPadding;
                c.Marks.Positions[visibleCount].Height = Convert.ToInt32(System.Math.Max(c.Marks.Positions[visibleCount].Height, height));
                c.Marks.Positions[visibleCount].Width = Convert.ToInt32(System.Math.Max(c.Marks.Positions[visibleCount].Width, width));
            }
        }

        // Hide the series of the line and remove it from the chart.
        private void RemoveToolItem(Steema.TeeChart.Tools.DrawLineItem c)
        {
            if (c != null)
            {
                BarWithMarks annot = seriesByItem[c] as BarWithMarks;
                if (annot != null)
                {
                    annot.Active = false;
                    annot.Marks.Positions.Clear();
                    annot.Marks.Visible = false;
                    annot.Tag = null;
                    seriesByItem.Remove(c);
                    chart.Series.Remove(annot);
                }
            }
        }

        // Move the last mark position so that its arrow starts from the series point.
        private void UpdateMarkPosition(BarWithMarks c)
        {
            if (0 < c.Marks.Positions.Count)
            {
                int oppCount = c.Marks.Positions.Count - 1;
                Steema.TeeChart.Styles.SeriesMarks.Position position = c.Marks.Positions[oppCount];
                System.Drawing.Point diffAnnotCallPos = position.ArrowFrom;
                position.ArrowFrom = new System.Drawing.Point(c.CalcXPosValue(c.XValues[0]), c.CalcYPosValue(c.YValues[0]));
                System.Drawing.Point diff = new System.Drawing.Point(position.ArrowFrom.X - diffAnnotCallPos.X, position.ArrowFrom.Y - diffAnnotCallPos.Y);
                position.ArrowTo.X = position.ArrowTo.X + diff.X;
                position.ArrowTo.Y = position.ArrowTo.Y + diff.Y;
                position.LeftTop.X = position.LeftTop.X + diff.X;
                position.LeftTop.Y = position.LeftTop.Y + diff.Y;
            }
        }

        #endregion

        #region Private Members
        private event Steema.TeeChart.Tools.DrawLineEventHandler dragEnded;
        private event Steema.TeeChart.Tools.DrawLineEventHandler dragStarted;
        private event Steema.TeeChart.Tools.DrawLineEventHandler lineAdded;
        private int itemCount = 0;
        #endregion Private Members

    }
}
