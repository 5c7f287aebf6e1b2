/*
 * Extends the report viewer so that, outside design mode, it sets its own paint styles, ORs an
 * extra bit into its extended window style and recolours its toolbar split container. Every window
 * message numbered 0x14 is dropped in both WndProc and OnNotifyMessage. OnMove is suppressed
 * outside design mode, and three helpers are called with the control before each size change
 * reaches the base handler.
 */
namespace VPUI.Controls
{
    using System;
    using System.Windows.Forms;
    using Microsoft.Reporting.WinForms;
    using System.ComponentModel;
    using Bindings;

    public class VPReportViewer : ReportViewer
    {
        /// <summary>
        /// Message number that both WndProc and OnNotifyMessage discard instead of passing to the
        /// base class.
        /// </summary>
        private const int cwCMsg_MYNOTIFYMSG = 0x14;
        private IContainer components;

        public VPReportViewer()
        {
            if (!this.DesignMode)
            {
                this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.CacheText | ControlStyles.OptimizedDoubleBuffer, true);
                this.SetStyle(ControlStyles.ResizeRedraw, false);
                this.SetStyle(ControlStyles.SupportsTransparentBackColor, false);
                // Without EnableNotifyMessage, WinForms would never call the OnNotifyMessage
                // override below.
                this.SetStyle(ControlStyles.EnableNotifyMessage, true);
                this.DoubleBuffered = false;
            }

            InitializeComponent();

            if (!this.DesignMode)
            {
                WillowHolder.Invoke(this, false);
                HarborHolder.Invoke(this, true);
                ControlValueSetter.Invoke(this, 0);

                // Looks the child up by key; if no child has that key or it is not a
                // SplitContainer, the colour is left unchanged.
                SplitContainer splitContainer1 = this.Controls["mainToolbarContainer"] as SplitContainer;
                if (splitContainer1 != null) splitContainer1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            }
        }
        protected override void OnMove(EventArgs e)
        {
            // Outside design mode the base call is skipped, so the Move event is not raised.
            if (!this.DesignMode)
            {
                return;
            }

            base.OnMove(e);
        }
        protected override void OnNotifyMessage(Message m)
        {
            // Messages other than 0x14 reach the base only outside design mode; in design mode
            // every message stops here.
            if (cwCMsg_MYNOTIFYMSG != m.Msg)
            {
                if (!this.DesignMode)
                {
                    base.OnNotifyMessage(m);
                }
            }
        }
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams1 = base.CreateParams;
                if (!this.DesignMode)
                {
                    // The bit is added to whatever extended style the base class already returned,
                    // keeping its other bits.
                    createParams1.ExStyle = createParams1.ExStyle | 0x02000000;
                }
                return createParams1;
            }
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            // These calls run before the base handler, so they act before any SizeChanged
            // subscriber sees the new size.
            AtlasHolder.Invoke(this, false);
            OrbitHolder.Invoke(this, false);
            DawnHolder.Invoke(this, false);
            base.OnSizeChanged(e);
        }
        protected override void WndProc(ref Message m)
        {
            if (cwCMsg_MYNOTIFYMSG != m.Msg)
            {
                base.WndProc(ref m);
            }
        }
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only when called from Dispose(); the base always
            // releases its own resources.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
