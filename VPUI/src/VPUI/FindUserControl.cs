/*
 * Gives a market search box: a combo box holding previously searched texts beside a search button,
 * raising Find with the current text. A search runs on button click, on Enter while the button is
 * enabled, or when an entry is picked, and each new text is put first in the list. Text changes
 * enable the button only for non-blank text other than the placeholder, entering clears the
 * placeholder, and leaving restores the placeholder or the first entry. Background erase messages
 * are swallowed so painting stays opaque.
 */
namespace VPUI
{
    using System;
    using System.Linq;
    using System.Windows.Forms;

    public partial class FindUserControl : UserControl
    {
        public event FindDelegate Find;
        const string FIND_PLACEHOLDER = "Type a market to find";
        const int WM_ERASEBKGND = 0x0014;
        EventHandler m_selectedIndexChangedHandler;

        public FindUserControl()
        {
            // The control paints itself opaquely and double buffered, so dropping the background
            // erase messages below leaves no gap in the painting.
            this.SetStyle(ControlStyles.UserPaint |
                ControlStyles.Opaque |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.CacheText |
                ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, false);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, false);
            this.SetStyle(ControlStyles.EnableNotifyMessage, true);
            InitializeComponent();
            m_selectedIndexChangedHandler = new EventHandler(this.OnSelectedIndexChanged);
            m_ctxMarketCombo.SelectedIndexChanged += m_selectedIndexChangedHandler;
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }

        protected override void OnMove(EventArgs e)
        {

        }

        protected override void OnNotifyMessage(Message m)
        {
            // Both notification and window procedure drop the same message, so the base class
            // never erases the background.
            if (FindUserControl.WM_ERASEBKGND != m.Msg)
            {
                base.OnNotifyMessage(m);
            }
        }

        protected override void WndProc(ref Message m)
        {
            if (FindUserControl.WM_ERASEBKGND != m.Msg)
            {
                base.WndProc(ref m);
            }
        }

        void OnComboEnter(Object sender, EventArgs e)
        {
            if (String.Equals(m_ctxMarketCombo.Text, FIND_PLACEHOLDER))
            {
                m_ctxMarketCombo.Text = String.Empty;
            }
        }

        void OnFindLeave(Object sender, EventArgs e)
        {
            // The handler is detached so that setting SelectedIndex below does not start a search
            // by itself.
            m_ctxMarketCombo.SelectedIndexChanged -= m_selectedIndexChangedHandler;
            // When the text is not an exact entry, an empty list brings the placeholder back and
            // any other list shows entry 0, the most recently searched text.
            if (-1 == m_ctxMarketCombo.FindStringExact(m_ctxMarketCombo.Text))
            {
                if (m_ctxMarketCombo.Items.Count == 0)
                {
                    m_ctxMarketCombo.Text = FIND_PLACEHOLDER;
                }
                else
                {
                    m_ctxMarketCombo.SelectedIndex = 0;
                }
            }
            m_ctxMarketCombo.SelectedIndexChanged += m_selectedIndexChangedHandler;
        }

        void OnSelectedIndexChanged(Object sender, EventArgs e)
        {
            this.DoFind();
        }

        void OnKeyPress(Object sender, KeyPressEventArgs e)
        {
            if ('\r' == e.KeyChar)
            {
                // The button's enabled state doubles as the check that the text is searchable, so
                // Enter on blank text does nothing.
                if (true == m_btnSearch.Enabled)
                {
                    this.DoFind();
                }
            }
        }

        void OnSearchClick(Object sender, EventArgs e)
        {
            this.DoFind();
        }

        void DoFind()
        {
            // New texts go in at index 0, so the list runs newest first, and a repeated text adds
            // no duplicate entry.
            if (false == m_ctxMarketCombo.Items.Contains(m_ctxMarketCombo.Text))
            {
                m_ctxMarketCombo.Items.Insert(0, m_ctxMarketCombo.Text);
            }
            // With no subscribers, only the history is updated.
            if (this.Find != null)
            {
                this.Find(m_ctxMarketCombo.Text);
            }
        }

        void OnTextChanged(Object sender, EventArgs e)
        {
            Boolean enable = false;
            // For example "   " leaves the button disabled and " EUR" enables it. The button is
            // only assigned when its state really changes.
            if (m_ctxMarketCombo.Text.Length > 0)
            {
                if (!String.Equals(m_ctxMarketCombo.Text, FIND_PLACEHOLDER))
                {
                    for (int i = 0; i < m_ctxMarketCombo.Text.Length; i++)
                    {
                        if (!Char.IsWhiteSpace(m_ctxMarketCombo.Text[i]))
                        {
                            enable = true;
                            break;
                        }
                    }
                }
            }
            if (m_btnSearch.Enabled != enable)
            {
                m_btnSearch.Enabled = enable;
            }
        }
    }
}
