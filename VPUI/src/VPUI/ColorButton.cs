/*
 * A Windows Forms button that shows a chosen color as a framed swatch, with a small drop-down
 * arrow at its right edge. Clicking opens a modal PaletteForm, and only an OK result stores its
 * UserColor through CenterColor. The setter then repaints and raises ColorChanged, and This_Paint
 * draws from the same centerColor field.
 */
using System;
using System.Windows.Forms;
using System.Drawing;                      // Color
using Bindings;

namespace VPUI
{
    public class ColorButton : Button
    {
        /// <summary>
        /// Raised on every CenterColor assignment, even when the color is unchanged.
        /// </summary>
        public event EventHandler ColorChanged;    // 事件實作

        public ColorButton()      // 建構函式
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            SuspendLayout();

            Click += new EventHandler(This_Click);    // 新增 This_Click 事件處理常式

            Paint += new PaintEventHandler(This_Paint);

            ResumeLayout(false);
        }

        private Color centerColor;     // 宣告 Property

        public Color CenterColor
        {
            get { return centerColor; }

            set { 
                
                centerColor = value;    // 將外部指定的值存到 color 成員變數

                Invalidate();           // 要求重繪直到 This_Paint

                if( ColorChanged != null )
                    ColorChanged(this, EventArgs.Empty);           // raise event
            }
        }

        private void This_Click(object sender, EventArgs e)     // 當本按鈕被按下時
        {
            // Left and Top are in the parent's coordinates, so the parent converts them, giving
            // the button's top-left corner on screen.
            Point p = new Point(this.Left, this.Top );       // 取得本按紐的 location

            p = this.Parent.PointToScreen(p);

            PaletteForm colorDialog = new PaletteForm(p);     // 產生 colorDlg 的物件

            try
            {
                // 彈出顏色對話盒
                if (colorDialog.ShowDialog(this) == DialogResult.OK)
                    CenterColor = colorDialog.UserColor;
            }
            finally
            {
                if (colorDialog != null)
                    colorDialog.Dispose();     // 註銷 Colordialog 物件
            }
        }

        private void This_Paint(object sender, PaintEventArgs e)
        {
            Rectangle r = base.ClientRectangle;   // 取得按鈕的 client 矩型區域

            byte borderWidth        = 4;                  // 矩型離周邊的間隔
            byte indicatorAreaWidth = 15 ;
 
            // For an 80x24 client area the swatch sits at (4,4) sized 60x15, which leaves the
            // right side free for the separator and arrow.
            Rectangle colorRectangle = new Rectangle(
                r.X + borderWidth,
                r.Y + borderWidth,
                r.Width - borderWidth - indicatorAreaWidth - 1,
                r.Height - borderWidth * 2 - 1);   // 所畫出來的顏色矩形的大小

            SolidBrush colorBrush = new SolidBrush(centerColor);    // 建立畫刷
            Graphics graphics = e.Graphics;         // 繪圖設備 

            graphics.FillRectangle(colorBrush, colorRectangle);     // 畫出色塊
            colorBrush.Dispose();

            // Draw a border around the color block.
            Pen borderPen  = new Pen(SystemColors.ControlDark);    // 筆刷顏色

            graphics.DrawRectangle(borderPen, colorRectangle);    // 畫筆

            // Draw the indicator color. 畫下指標的顏色
            Point ptHead = new Point(r.Width - 9, r.Height / 2 - 1);
            // These lines form a small downward arrow: a 5-pixel line, a 3-pixel line below it,
            // and a vertical tip at x = Width - 7. For height 24 they cover rows 11 to 13.
            Point ptTail = new Point(r.Width - 5, r.Height / 2 - 1);

            graphics.DrawLine(borderPen, ptHead, ptTail);

            ptHead = new Point(r.Width - 8, r.Height / 2);
            ptTail = new Point(r.Width - 6, r.Height / 2);
            graphics.DrawLine(borderPen, ptHead, ptTail);

            ptHead = new Point(r.Width - 7, r.Height / 2);
            ptTail = new Point(r.Width - 7, r.Height / 2 + 1);
            graphics.DrawLine(borderPen, ptHead, ptTail);

            borderPen.Dispose();
            // Each pen is disposed before the variable takes a new one.
            borderPen = new Pen( SystemColors.GrayText );

            // Two adjacent vertical lines, from y = 4 to Height - 5, separate the swatch from the
            // arrow.
            ptHead = new Point(r.Width - 12, 4);
            ptTail = new Point(r.Width - 12, r.Height - 5);
            graphics.DrawLine(borderPen, ptHead, ptTail);

            borderPen.Dispose();
            borderPen = new Pen(SystemColors.ControlDarkDark);

            ptHead = new Point(r.Width - 11, 4);
            ptTail = new Point(r.Width - 11, r.Height - 5);
            graphics.DrawLine(borderPen, ptHead, ptTail);
            borderPen.Dispose();
        }
    }
}
