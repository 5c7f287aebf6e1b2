/*
 * Keeps the most recently listed series mark inside the chart's left and bottom axis pixel ranges
 * while it is dragged and once dropped. Each drag event first lets the base tool move the mark,
 * then clamps it vertically and horizontally, moves the arrow end with it and flags the position
 * as custom.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Singletons
{
    internal sealed class DragMarksAdjuster: Steema.TeeChart.Tools.DragMarks
    {
        /// <summary>
        /// default contructor for the class
        /// </summary>
        /// <param name="c">Steema.TeeChart.Chart</param>
        public DragMarksAdjuster(Steema.TeeChart.Chart c)
        : base(c)
        {

        }


        
        /// <summary>
        /// adjust position of the last drag mark,
        /// based on its occupied area and the axis bounds
        /// </summary>
        public void AdjustDragMarksPosition()
        {
            // With no stored mark positions there is nothing to clamp, and indexing would fail.
            if (0 < Series.Marks.Positions.Count)
            {
                // Only the last entry in Positions is adjusted.
                int i = Series.Marks.Positions.Count - 1;
                Rectangle bounds;
                if (Series.Marks.Positions[i].LeftTop.Y < Chart.Axes.Left.IStartPos)
                {
                    Series.Marks.Positions[i].LeftTop.Y = Chart.Axes.Left.IStartPos;
                    // Bounds is read again after the move, so the arrow tip lands on the mark's
                    // new bottom edge.
                    bounds = Series.Marks.Positions[i].Bounds;
                    Series.Marks.Positions[i].ArrowTo.Y = bounds.Bottom;
                    Series.Marks.Positions[i].Custom = true;
                }
                else
                {
                    bounds = Series.Marks.Positions[i].Bounds;
                    if (bounds.Bottom > Chart.Axes.Left.IEndPos)
                    {
                        // Aligns the mark's bottom with the axis end, e.g. IEndPos 400 and Height
                        // 30 give LeftTop.Y 370.
                        Series.Marks.Positions[i].LeftTop.Y = Chart.Axes.Left.IEndPos - Series.Marks.Positions[i].Height;
                        bounds = Series.Marks.Positions[i].Bounds;
                        Series.Marks.Positions[i].ArrowTo.Y = bounds.Bottom;
                        Series.Marks.Positions[i].Custom = true;
                    }
                }
                if (Series.Marks.Positions[i].LeftTop.X < Chart.Axes.Bottom.IStartPos)
                {
                    Series.Marks.Positions[i].LeftTop.X = Chart.Axes.Bottom.IStartPos + 2;
                    Series.Marks.Positions[i].ArrowTo.X = Series.Marks.Positions[i].LeftTop.X + Series.Marks.Positions[i].Width / 2;
                    Series.Marks.Positions[i].Custom = true;
                    // After a left clamp the right-edge check is skipped, so the left edge takes
                    // priority.
                    return;
                }
                bounds = Series.Marks.Positions[i].Bounds;
                if (bounds.Right > Chart.Axes.Bottom.IEndPos)
                {
                    // Keeps a 2-pixel gap from the axis end, e.g. IEndPos 500 and Width 60 give
                    // LeftTop.X 438 and ArrowTo.X 468, the mark's horizontal centre.
                    Series.Marks.Positions[i].LeftTop.X = Chart.Axes.Bottom.IEndPos - Series.Marks.Positions[i].Width - 2;
                    Series.Marks.Positions[i].ArrowTo.X = Series.Marks.Positions[i].LeftTop.X + Series.Marks.Positions[i].Width / 2;
                    Series.Marks.Positions[i].Custom = true;
                }
            }
        }

        /// <summary>
        /// event is raised after the drag mark was dragged
        /// </summary>
        /// <param name="e">Steema.TeeChart.Tools.DragMarkEventArgs</param>
        protected override void OnDragged(Steema.TeeChart.Tools.DragMarkEventArgs e)
        {
            base.OnDragged(e);
            AdjustDragMarksPosition();
        }

        /// <summary>
        /// event is raised while drag mark is dragged
        /// </summary>
        /// <param name="e">Steema.TeeChart.Tools.DragMarkEventArgs</param>
        protected override void OnDragging(Steema.TeeChart.Tools.DragMarkEventArgs e)
        {
            // The base call runs first so the clamp acts on the position it has just set.
            base.OnDragging(e);
            AdjustDragMarksPosition();
        }
    }
}
