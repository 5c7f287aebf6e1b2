/*
 * A combo box that lists one color's pens in widths 1 to 4 and draws each item as a horizontal
 * line through the middle of its bounds. FillItems rebuilds the list through ClearItems, which
 * disposes the pens it removes, and then sets the selection. OnDrawItem matches the DrawItem
 * handler's signature and is not an override, so it draws only when attached to that event.
 */
namespace VPUI
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class ComboThickness : ComboBox
    {
        private System.ComponentModel.IContainer components;
        private ToolTip toolTip1;

        public ComboThickness()
        {
            this.InitializeComponent();
        }

        public ComboThickness(System.ComponentModel.IContainer container)
        {
            container.Add(this);

            this.InitializeComponent();

            // Only instances created with a container get their tooltip disabled.
            this.toolTip1.Active = false;

        }
        public void OnDrawItem(object sender, DrawItemEventArgs e)
        {
            // Index -1 arrives when there is no item to paint, so nothing is drawn.
            if (e.Index == -1)
            {
                return;
            }
            e.DrawBackground();
            e.DrawFocusRectangle();

            Pen pen = this.Items[e.Index] as Pen;

            Rectangle r = e.Bounds;

            // The y coordinate uses integer division: bounds at Y 20 with Height 15 give a line at
            // y 27.
            e.Graphics.DrawLine(pen, new Point(r.X, r.Y + r.Height / 2), new Point(r.X + r.Width, r.Y + r.Height / 2));
        }

        public void FillItems(Color color, int index)
        {

            this.ClearItems();

            this.BackColor = System.Drawing.Color.LightGray;

            int penWidthNormal = this.Items.Add(new Pen(color, 1f));
            int penWidthMedium = this.Items.Add(new Pen(color, 2f));
            int penWidthBold = this.Items.Add(new Pen(color, 3f));
            int penWidthVeryBold = this.Items.Add(new Pen(color, 4f));

            // With four items, index must be from -1 to 3, or the ComboBox setter throws.
            this.SelectedIndex = index;
        }

        public void Clear()
        {
            this.ClearItems();
        }

        private void ClearItems()
        {
            // The items are copied out before Clear so the pens can still be reached and disposed
            // afterward.
            object[] oldItems = new object[this.Items.Count];
            this.Items.CopyTo(oldItems, 0);
            this.Items.Clear();
            foreach (object item in oldItems)
            {
                Pen pen = item as Pen;
                if (pen != null)
                {
                    pen.Dispose();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The container holds the tooltip, so disposing it also releases the tooltip.
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new ToolTip(this.components);

            this.SuspendLayout();
            this.ResumeLayout(false);

        }

    }
}
