/*
 * Extends the TeeChart ColorLine with a WinForms ToolTip that shows the line's current axis value,
 * formatted with the axis label format. While the line is dragged, DoDragLine shows the value near
 * the pointer. When the pointer hovers over the line with no button pressed, MouseEvent shows it
 * through DoMouseMove; moving away or ending a drag hides it. SetActive keeps the tooltip's Active
 * flag in step with the tool.
 */
using System;
using System.Drawing;
using Steema.TeeChart.Tools;
using Steema.TeeChart.Styles;
using Steema.TeeChart;
using System.Windows.Forms;

namespace Singletons
{
    internal sealed class TooltipColorLine : ColorLine
    {
        //***************************************************************
        // Ctor
        //***************************************************************
        ToolTip mToolTip;
        public TooltipColorLine(Steema.TeeChart.Chart iChart)
            : base(iChart)
        {
            // Zero initial and reshow delays make the tooltip appear at once, and ShowAlways lets
            // it show even when the form is not the active window.
            mToolTip = new ToolTip();
            mToolTip.Active = true;
            mToolTip.InitialDelay = 0;
            mToolTip.ReshowDelay = 0;
            mToolTip.IsBalloon = false;
            mToolTip.AutoPopDelay = 0;
            mToolTip.ShowAlways = true;
        }

        protected override void DoDragLine()
        {
            base.DoDragLine();
            TChart iChart = this.ParentChart.Parent as TChart;
            int iPosX, iPosY;
            string strLegendText, strValueText;
            Point screenPosition = iChart.PointToClient(Cursor.Position);
            iPosX = screenPosition.X;
            // Keeps the tooltip X inside the bottom axis, 3 pixels in from its ends. For example,
            // with IStartPos 40 and the pointer at 10, X becomes 43.
            if (iPosX < iChart.Axes.Bottom.IStartPos)
            {
                iPosX = iChart.Axes.Bottom.IStartPos + 3;
            }
            else
            {
                if (iPosX > iChart.Axes.Bottom.IEndPos)
                {
                    iPosX = iChart.Axes.Bottom.IEndPos - 3;
                }
            }

            // Y follows the line's own pixel position rather than the pointer, offset by 3 pixels.
            iPosY = Axis.CalcPosValue(Value) + 3;
            strLegendText = mToolTip.GetToolTip(this.ParentChart.Parent as TChart);
            strValueText = Value.ToString(Axis.Labels.ValueFormat);
            // Show is called only when the text from GetToolTip differs from the formatted value.
            if (strLegendText.CompareTo(strValueText) != 0)
            {
                mToolTip.Show(strValueText, iChart, iPosX, iPosY);
            }
        }

        protected override void DoEndDragLine()
        {
            base.DoEndDragLine();
            mToolTip.Hide(this.ParentChart.Parent as TChart);
        }

        protected override void MouseEvent(MouseEventKinds kind, MouseEventArgs e, ref Cursor cursor)
        {
            base.MouseEvent(kind, e, ref cursor);
            TChart nativeChart = this.ParentChart.Parent as TChart;
            if (IsInBounds(e.X, e.Y))
            {
                if (kind == MouseEventKinds.Move)
                {
                    if (e.Button == MouseButtons.None)
                    {
                        // Converts the line's value to a pixel position and compares it with the
                        // pointer coordinate across the line. A line at pixel 200 matches pointer
                        // positions 199 to 201.
                        double value = Axis.CalcPosValue(Value);
                        int mousePos = IsVertical ? e.X : e.Y;
                        if ((value - 1 <= mousePos) &&
                            (value + 1 >= mousePos))
                        {
                            // Passes a point 3 pixels right of and below the pointer.
                            DoMouseMove(e.X + 3, e.Y + 3);
                            return; // mouse is over the line, show the value
                        }
                        mToolTip.Hide(nativeChart); // Otherwise hide it
                        return;
                    }
                }
            }
            else
            {
                mToolTip.Hide(nativeChart); // Hide it because the mouse is not inside the line
            }
        }

        protected override void SetActive(bool value)
        {
            mToolTip.Active = value;
            base.SetActive(value);
        }


        //***************************************************************
        // Private functions
        //***************************************************************
        private void DoMouseMove(int xpos, int ypos)
        {
            string strLegendText = mToolTip.GetToolTip(this.ParentChart.Parent as TChart);
            string strValueText = Value.ToString(Axis.Labels.ValueFormat);
            if (strLegendText.CompareTo(strValueText) != 0)
            {
                TChart iChart = this.ParentChart.Parent as TChart;
                int mXPosValue;
                // For a horizontal line, X is shifted right by a third of the chart parent's
                // height. A parent 300 pixels high gives an extra 100.
                if (!IsVertical)
                    mXPosValue = xpos + (iChart.Parent.Size.Height / 3);
                else
                    mXPosValue = xpos;
                mToolTip.Show(strValueText, iChart, mXPosValue, ypos);
            }
        }
    }
}
