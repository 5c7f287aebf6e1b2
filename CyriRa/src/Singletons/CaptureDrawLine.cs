using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;

namespace Singletons
{
    internal sealed class CaptureDrawLine : DrawLine
    {
        private CaptureDrawLine.MouseCaptureTestHandler mouseCaptureTest;
        private CaptureDrawLine.MouseProcessHandler processMouseEvent;

        public const int ClickTolerance = 1;

        public CaptureDrawLine(Steema.TeeChart.Chart c)
          : base(c)
        {
        }

        [DefaultValue(null)]
        public CaptureDrawLine.MouseCaptureTestHandler MouseCaptureTest
        {
            get
            {
                return this.mouseCaptureTest;
            }
            set
            {
                this.mouseCaptureTest = value;
            }
        }

        [DefaultValue(null)]
        public CaptureDrawLine.MouseProcessHandler ProcessMouseEvent
        {
            get
            {
                return this.processMouseEvent;
            }
            set
            {
                this.processMouseEvent = value;
            }
        }

        /// <see cref="Steema.TeeChart.Tools.DrawLine"/>
        protected override void MouseEvent(MouseEventKinds kind, MouseEventArgs e, ref Cursor c)
        {
            if (null != this.Chart.Parent as Steema.TeeChart.TChart)
            {
                if (2097152 == ((int)e.Button & 2097152))
                {
                    this.SendLeftButtonUp(e, ref c);
                    bool u = this.MouseCaptureTest(this, e, this.GetCurrentDrawLineItem(e.X, e.Y));
                }
                else if (1048576 == ((int)e.Button & 1048576) && kind == MouseEventKinds.Down)
                {
                    DrawLineItem dli = this.GetCurrentDrawLineItem(e.X, e.Y);
                    if (this.MouseCaptureTest(this, e, dli))
                    {
                        return;
                    }
                }

                base.MouseEvent(kind, e, ref c);
                ProcessMouseEvent(kind, e, ref c);
            }
        }


        private void SendLeftButtonUp(MouseEventArgs c, ref Cursor e)
        {
            MouseEventArgs f = new MouseEventArgs(MouseButtons.Left, 1, c.X, c.Y, c.Delta);
            base.MouseEvent(MouseEventKinds.Up, f, ref e);
        }
        /// <summary>
        /// Signature of an event called when handling WM_LBUTTONDBLCLK, WM_LBUTTONDOWN, WM_LBUTTONUP,
        /// WM_MOUSEHWHEEL, WM_MOUSEMOVE, WM_MOUSEWHEEL, WM_RBUTTONDOWN, WM_RBUTTONUP
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">additional parameters.</param>
        /// <param name="dli">line item under the mouse.</param>
        /// <returns>true if the event was handled by the event handler, false otherwise.</returns>
        public delegate bool MouseCaptureTestHandler(object sender, MouseEventArgs e, DrawLineItem dli);

        /// <summary>
        /// Signature of an event called when handling WM_LBUTTONDBLCLK, WM_LBUTTONDOWN, WM_LBUTTONUP,
        /// WM_MOUSEHWHEEL, WM_MOUSEMOVE, WM_MOUSEWHEEL, WM_RBUTTONDOWN, WM_RBUTTONUP
        /// </summary>
        /// <param name="kind">message indentifier.</param>
        /// <param name="e">additional message parameters.</param>
        /// <param name="c">resulted action.</param>
        /// <seealso cref="Steema.TeeChart.Styles.PointerMouseEventHandler"/>
        public delegate void MouseProcessHandler(MouseEventKinds kind, MouseEventArgs e, ref Cursor c);
    }
}
