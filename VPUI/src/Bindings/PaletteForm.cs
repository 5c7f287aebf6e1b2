/*
 * Shows a small fixed dialog with a grid of 40 colour swatches, placed at the screen point the
 * caller passes in. Clicking a swatch stores its BackColor in mUserColor, sets DialogResult to OK
 * and closes. The OK button opens a standard ColorDialog instead. The caller shows the form
 * modally and reads UserColor once it closes. Each swatch's border is drawn by SetButtonState: a
 * raised bevel on hover, a sunken bevel while pressed, and plain black otherwise.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Bindings
{
    internal sealed class PaletteForm : System.Windows.Forms.Form
    {
        #region Khai báo biến và constructor

        /// <summary>
        /// Border styles passed to SetButtonState; any value other than HOVER or CLICK draws the
        /// plain black border.
        /// </summary>
        private const byte STATE_NORMAL = 0;
        private const byte STATE_HOVER = 1;
        private const byte STATE_CLICK = 2;

        private System.Windows.Forms.Button butOK;
        private System.Windows.Forms.Button butCancel;        

        /// <summary>
        /// Holds the chosen colour. It stays default(Color), which is Color.Empty, until a swatch
        /// or the ColorDialog supplies one.
        /// </summary>
        private Color mUserColor;

        /// <summary>
        /// Must not exceed 40, the length of pnSelect, colorSelect and info, which InitColor
        /// indexes together with the same i.
        /// </summary>
        private byte btnColorCount = 40;
        private System.Windows.Forms.Panel[] pnSelect = new Panel[40];

        /// <summary>
        /// Swatch colours in row-major order, eight per row, so entry 9 (index 8) starts the second
        /// row.
        /// </summary>
        private Color[] colorSelect = new Color[]{
            
              Color.FromArgb( 0,  0,  0)
            , Color.FromArgb(153,  51,  0)
            , Color.FromArgb( 51,  51,  0)
            , Color.FromArgb( 0,  51,  0)
            , Color.FromArgb( 0,  51, 102)
            , Color.FromArgb( 0,  0, 128)
            , Color.FromArgb( 51,  51, 153)
            , Color.FromArgb( 51,  51,  51)

            , Color.FromArgb(128,  0,  0)
            , Color.FromArgb(255, 102,  0)
            , Color.FromArgb(128, 128,  0)
            , Color.FromArgb( 0, 128,  0)
            , Color.FromArgb( 0, 128, 128)
            , Color.FromArgb( 0,  0, 255)
            , Color.FromArgb(102, 102, 153)
            , Color.FromArgb(128, 128, 128)

            , Color.FromArgb(255,  0,  0)
            , Color.FromArgb(255, 153,  0)
            , Color.FromArgb(153, 204,  0)
            , Color.FromArgb( 51, 153, 102)
            , Color.FromArgb( 51, 204, 204)
            , Color.FromArgb( 51, 102, 255)
            , Color.FromArgb(128,  0, 128)
            , Color.FromArgb(153, 153, 153)

            , Color.FromArgb(255,  0, 255)
            , Color.FromArgb(255, 204,  0)
            , Color.FromArgb(255, 255,  0)
            , Color.FromArgb( 0, 255,  0)
            , Color.FromArgb( 0, 255, 255)
            , Color.FromArgb( 0, 204, 255)
            , Color.FromArgb(153,  51, 102)
            , Color.FromArgb(192, 192, 192)
			
            , Color.FromArgb(255, 153, 204)
            , Color.FromArgb(255, 204, 153)
            , Color.FromArgb(255, 255, 153)  
            , Color.FromArgb(204, 255, 204)
            , Color.FromArgb(204, 255, 255)
            , Color.FromArgb(153, 204, 255)
            , Color.FromArgb(204, 153, 255)
            , Color.FromArgb(255, 255, 255)
        };

        /// <summary>
        /// Tooltip text for each swatch, paired with colorSelect by index.
        /// </summary>
        private string[] info = new string[]{
            "Màu đen",
            "Màu khaki",
			"Màu nâu đậm",
			"Màu xanh vàng đậm",
			"Màu biển đậm",
			"Màu xanh da trời đậm",
			"Màu tím đậm",
			"Màu xám 80%",


			"Màu nâu đậm",
			"Màu cam",
			"Màu ôliu",
			"Màu xanh lá cây đậm",
			"Màu xanh mòng két đậm",
			"Màu xanh da trời",
			"Màu tím cà",
			"Màu xám 50%",


			"Màu đỏ",
			"Màu cam đậm",
			"Màu xanh vàng",
			"Màu biển nhạt",
			"Màu xanh mòng két",
			"Màu xanh da trời nhạt",
			"Màu tím nhạt",
			"Màu xám 40%",
			
			"Màu hồng",	
			"Màu da cam",
			"Màu vàng",
			"Màu xanh lá cây tươi",	
			"Màu xanh biển",
			"Màu xanh da trời tươi",	
			"Màu tim tim",
			"Màu xám 25%",
			
			"Màu đỏ tươi",	
			"Màu vàng ánh kim",
			"Màu vàng tươi",
			"Màu xanh lá cây sáng",
			"Màu xanh lơ",
			"Màu xanh da trời nhạt",
			"Màu tím nhạt",
            "Màu trắng"
        };

        /// <summary>
        /// InitializeComponent sets StartPosition to Manual, which is why the Location assigned
        /// here is where the form appears.
        /// </summary>
        public PaletteForm(System.Drawing.Point pLocation)
        {
            InitializeComponent();
            Location = pLocation;
            InitColor();
        }

        /// <summary>
        /// Meaningful only after the form closed with DialogResult.OK; otherwise it may still be
        /// Color.Empty.
        /// </summary>
        public Color UserColor
        {
            get { return this.mUserColor; }
        }
        #endregion

        #region System generated
        /// <summary>
        /// butOK is wired to butMore_Click, so "OK" opens the full colour dialog. butCancel doubles
        /// as CancelButton, so Esc also closes the form with Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.butOK = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();            
            this.SuspendLayout();
            // 
            // butOK
            // 
            this.butOK.Location = new System.Drawing.Point(1, 101);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(70, 23);
            this.butOK.TabIndex = 1;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butMore_Click);
            // 
            // butCancel
            // 
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(77, 101);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(70, 23);
            this.butCancel.TabIndex = 0;
            this.butCancel.Text = "Hủy";
            this.butCancel.UseVisualStyleBackColor = true;
            this.CancelButton = butCancel;
            this.Controls.Add(butCancel);
            this.Controls.Add(butOK);
            this.ClientSize = new System.Drawing.Size(152, 130);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FmrColor";
            this.ShowInTaskbar = false;
            this.ControlBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.ResumeLayout(false);

        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Creates the swatch panels in a grid and hooks their mouse and paint events. The 5 by 8
        /// grid ends at y=93, above the buttons at y=101.
        /// </summary>
        private void InitColor()
        {
            byte cellWidth = 16;
            byte cellHeight = 16;
            byte spacing = 2;
            byte offset = 5;

            int currX = offset;
            int currY = offset;

            ToolTip toolTip1 = new ToolTip();
            // The tooltip is only referenced by this closure, which disposes it together with the
            // form.
            this.Disposed += delegate { toolTip1.Dispose(); };

            for (int i = 0; i < btnColorCount; ++i)
            {
                this.pnSelect[i] = new Panel();
                this.pnSelect[i].Width = cellWidth;
                this.pnSelect[i].Height = cellHeight;
                // Each panel is positioned before the cursor advances. With 16px cells and 2px
                // spacing, x runs 5, 23, …, 131; at 131 the test 131 < 126 fails, so the next cell
                // wraps to x=5 and y grows by 18.
                this.pnSelect[i].Location = new Point(currX, currY);

                toolTip1.SetToolTip(pnSelect[i], info[i]);

                this.Controls.Add(pnSelect[i]);
                if (currX < (7 * (cellWidth + spacing)))
                {
                    currX += cellWidth + spacing;
                }
                else
                {
                    currX = offset;
                    currY += cellHeight + spacing;
                }

                // BackColor both displays the swatch and is the value returned by the click
                // handler.
                this.pnSelect[i].BackColor = colorSelect[i];
                this.pnSelect[i].MouseEnter += new System.EventHandler(this.pnSelect_MouseEnter);
                this.pnSelect[i].MouseLeave += new System.EventHandler(this.pnSelect_MouseLeave);
                this.pnSelect[i].MouseDown += new MouseEventHandler(this.pnSelect_MouseDown);
                this.pnSelect[i].MouseUp += new MouseEventHandler(this.pnSelect_MouseUp);

                this.pnSelect[i].Paint += new PaintEventHandler(this.pnSelect_Paint);
            }
        }

        private void pnSelect_MouseEnter(object sender, System.EventArgs e ){
            SetButtonState(sender, STATE_HOVER);
        }
        private void pnSelect_MouseLeave(object sender, System.EventArgs e)
        {
            SetButtonState(sender, STATE_NORMAL);
        }
        private void pnSelect_MouseDown(object sender, MouseEventArgs e)
        {
            SetButtonState(sender, STATE_CLICK);
        }
        /// <summary>
        /// Releasing the mouse over a swatch is the selection: its BackColor becomes the result and
        /// the form closes with OK.
        /// </summary>
        private void pnSelect_MouseUp(object sender, MouseEventArgs e)
        {
            Panel p = (Panel)sender;
            this.mUserColor = p.BackColor;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        /// <summary>
        /// Every repaint resets the border to black, so any hover or pressed bevel is lost when the
        /// panel repaints.
        /// </summary>
        private void pnSelect_Paint(object sender, PaintEventArgs e)
        {
            SetButtonState(sender, STATE_NORMAL);
        }
        /// <summary>
        /// Draws a one-pixel frame. black1 colours the top and left edges and black2 the bottom and
        /// right, so white over dark looks raised and dark over white looks sunken.
        /// </summary>
        private void SetButtonState(object sender, byte state)
        {
            Pen black1 ;
            Pen black2;
            if (state == STATE_HOVER)
            {
                black1 = new Pen(Color.White);
                black2 = new Pen(SystemColors.ControlDark);
            }
            else
            {
                if (state == STATE_CLICK)
                {
                    black1 = new Pen(SystemColors.ControlDark);
                    black2 = new Pen(Color.White);
                }
                else
                {
                    black1 = new Pen(Color.Black);
                    black2 = new Pen(Color.Black);
                }
            }

            Panel p = (Panel)sender;
            System.Drawing.Rectangle r = p.ClientRectangle;

            Point point1 = new Point();
            point1.X = r.X;
            point1.Y = r.Y;

            Point point2 = new Point();
            // Width-1 and Height-1 keep the lines inside the client area; a 16x16 panel gives
            // corners (0,0), (15,0), (0,15) and (15,15).
            point2.X = r.Width - 1;
            point2.Y = r.Y;

            Point point3 = new Point();
            point3.X = r.X;
            point3.Y = r.Height - 1;

            Point point4 = new Point();
            point4.X = r.Width - 1;
            point4.Y = r.Height - 1;

            // Draws outside the Paint event through a temporary Graphics. The result is not
            // retained and is overwritten by the next repaint.
            using (System.Drawing.Graphics graph = p.CreateGraphics())
            {
                graph.DrawLine(black1, point1, point2);
                graph.DrawLine(black1, point1, point3);

                graph.DrawLine(black2, point2, point4);
                graph.DrawLine(black2, point3, point4);
            }
            black1.Dispose();
            black2.Dispose();
        }

        /// <summary>
        /// Opens a ColorDialog limited to its basic colours (AllowFullOpen is false) and adopts its
        /// colour only if the user confirms.
        /// </summary>
        private void butMore_Click(object sender, System.EventArgs e)
        {
            ColorDialog colorDialog1 = new ColorDialog();
            try
            {
                colorDialog1.AllowFullOpen = false;

                if (colorDialog1.ShowDialog(this) == DialogResult.OK)
                {
                    this.mUserColor = colorDialog1.Color;
                    this.DialogResult = DialogResult.OK;
                }
                // Closes the palette even when the ColorDialog was cancelled; in that case
                // DialogResult is not set to OK here and mUserColor keeps its earlier value.
                this.Close();
            }
            finally
            {
                if (colorDialog1 != null)
                {
                    colorDialog1.Dispose();
                }
            }
        }
        #endregion
    }
}
