using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Data;
using System.Windows.Forms;

using Infragistics.Win.UltraWinTabs;

using Singletons;
using CyriRaMgr;
using VPHelper;
using VPModel;
using VPUI;

namespace CyriRa
{
    public class TabView : Form
    {
        #region Protected Member Fields
        /// <summary>
        /// Flag that indicates whether replace contract is in progress
        /// </summary>
        protected bool replaceInProgress = false;

        /// <summary>
        /// Flag that indicates whether or not a tab is being switched to another tab
        /// </summary>
        protected bool isSwitching = false;

        /// <summary>
        /// Flag that indicates whether this window is in active mode.
        /// </summary>
        protected bool isActive = false;

        /// <summary>
        /// Flag that indicates whether a new query is necessary
        /// </summary>
        protected bool isDirty = true;

        /// <summary>
        /// Memory object for storing the ultra tab bar state in between
        /// tab context switches
        /// </summary>
        private static MemoryStream ultraTabBarState = null;

        /// <summary>
        /// Flag to indicate whether the app is maximized
        /// </summary>
        private static bool isMaximized = false;

        // Viewable data changed handler for the view object
        protected VPModel.View.ViewableDataChangedHandler viewableDataChangedHandler = null;

        // Delegate function for queueing up ApplyProperties events
        protected ApplyProperties applyPropertiesDelegate = null;

        // Does this window really need to do a render, when activated?
        private bool renderOnActivate = true;
        #endregion

        #region Private Member Fields
        /// <summary>
        /// Flag that indicates whether this control is being rendered for printing only
        /// </summary>
        private bool isPrinting = false;

        /// <summary>
        /// Flag to indicate whether next tab should be activated
        /// when closing this tab
        /// </summary>
        private bool activateNextTab = true;

        /// <summary>
        /// Cache the indices associated with the current view using the
        /// Quick Print window
        /// </summary>
        private int qtpIndexContractData = 0;
        private int qtpIndexViewableData = 0;
        private int qtpIndexChartIndicator = 0;
        private int qtpIndexChartIndicatorValue = 0;

        private VPModel.View view = null;

        /// <summary>
        /// Caches the original style used when entering fullscreen
        /// </summary>
        private TabStyle originalStyle;

        private object syncRoot = new object();

        // Window message for erasing the background, which is ignored
        private const int WM_ERASEBKGND = 0x0014;
        #endregion

        #region Constructors
        public TabView()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.CacheText |
                ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, false);
            this.SetStyle(ControlStyles.EnableNotifyMessage, true);

            this.HScroll = false;
            this.VScroll = false;
            this.AutoScroll = false;

            InitializeComponent();

            viewableDataChangedHandler = new VPModel.View.ViewableDataChangedHandler(ViewableDataChanged);
            applyPropertiesDelegate = new ApplyProperties(RunApplyProperties);
            IsPrinting = false;

            // Cache the current tab setting value
            // ... but only if the main form was intialized properly
            if (null != FormMain.Instance)
            {
                originalStyle = FormMain.Instance.UltraTabbedMdiManager.TabSettings.TabStyle;
                if (TabStyle.VisualStudio == FormMain.Instance.UltraTabbedMdiManager.TabSettings.TabStyle)
                {
                    originalStyle = TabStyle.Default;
                }
            }
        }
        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TabView
            // 
            this.AutoScroll = false;
            this.AutoSize = false;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.ControlBox = false;
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TabView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.TabView_DragEnter);
            this.ResumeLayout(false);
        }
        #endregion

        #region Public Properties
        public virtual System.Drawing.Printing.PrintDocument PrintDocument
        {
            get
            {
                return null;
            }
        }

        #region Quick Print properties
        protected virtual int TotalPages
        {
            get
            {
                return -1;
            }
        }
        #endregion

        public VPModel.View View
        {
            get { return view; }
            set
            {
                view = value;
                view.OnViewableDataChanged += viewableDataChangedHandler;
            }
        }

        public bool CanClose
        {
            get { return !replaceInProgress; }
        }

        /// <summary>
        /// Override for checking if a control is visible
        /// </summary>
        public virtual bool ControlVisible
        {
            get { return this.Visible; }
        }

        /// <summary>
        /// Flag to indicate whether next tab should be activated
        /// when closing this tab
        /// </summary>
        public bool ActivateNextTab
        {
            get
            {
                return activateNextTab;
            }
            set
            {
                activateNextTab = value;
            }
        }

        public bool IsActive
        {
            get
            {
                return isActive;
            }
        }

        public bool IsPrinting
        {
            get { return isPrinting; }
            set { isPrinting = value; }
        }

        public bool IsDirty
        {
            get
            {
                return isDirty;
            }
            set
            {
                isDirty = value;
                FormMain.Instance.UpdateToolbarButtons();
            }
        }

        public static bool IsMaximized
        {
            get { return isMaximized; }
        }
        #endregion

        #region Public Property Overrides
        public bool IsReplaceInProgress
        {
            get { return replaceInProgress; }
        }

        /// <summary>
        /// Whether the tab shows a TeeChart that can be exported (set by the chart tab).
        /// </summary>
        public bool ExportableTChart { get; set; }
        #endregion

#if QUICKPRINT
        #region Quick Print Properties
        public Contract QTPContract
        {
            get { return View.SelectedContracts; }
        }

        public int QTPIndexContractData
        {
            get { return qtpIndexContractData; }
            set { qtpIndexContractData = value; }
        }
        public int QTPIndexViewableData
        {
            get { return qtpIndexViewableData; }
            set { qtpIndexViewableData = value; }
        }
        public int QTPIndexChartIndicator
        {
            get { return qtpIndexChartIndicator; }
            set { qtpIndexChartIndicator = value; }
        }
        public int QTPIndexChartIndicatorValue
        {
            get { return qtpIndexChartIndicatorValue; }
            set { qtpIndexChartIndicatorValue = value; }
        }

        public int QTPCountContractData
        {
            get { return view.SelectedContracts.SelectedExpiration.Count; }
        }
        public int QTPCountViewableData
        {
            get { return view.Viewables.Count; }
        }
        public int QTPCountChartIndicator
        {
            get { return view.SelectedExpiration.ChartIndicators.Count; }
        }
        public int QTPCountChartIndicatorValue
        {
            get { return QTPChartIndicator.Data.Values.Count; }
        }

        public VPModel.ContractData QTPViewableData
        {
            get { return view.Viewables.SelectedData[QTPIndexViewableData]; }
        }
        public VPModel.ContractData QTPContractData
        {
            get { return view.SelectedContracts.SelectedExpiration.Data[QTPIndexContractData] as ContractData; }
        }
        public VPModel.ChartIndicator QTPChartIndicator
        {
            get
            {
                List<ChartIndicator> list = new List<ChartIndicator>();
                list.AddRange(view.SelectedExpiration.ChartIndicators.AvailableChartIndicators);
                return list[QTPIndexChartIndicator];
            }
        }
        public double QTPChartIndicatorValue
        {
            get { return (double)QTPChartIndicator.Data.Values[QTPIndexChartIndicatorValue]; }
        }
        #endregion
#endif

        #region Public Methods
        /// <summary>
        /// Permits derived classes to apply the current page settings
        /// </summary>
        public virtual void ApplyPageSettings() { }

        /// <summary>
        /// Permits derived classes to reset a view
        /// </summary>
        public virtual void Reset()
        {
        }

        /// <summary>
        /// Permits derived classes to issue a PageProperties dialog
        /// </summary>
        public virtual void Properties()
        {
        }

        /// <summary>
        /// Permits derived classes to draw status panel messages
        /// </summary>
        public virtual void UpdateMsgLabel(String msg)
        {
        }

        /// <summary>
        /// Permits derived classes to draw their status panels
        /// </summary>
        public virtual void SetStatusPanels()
        {
        }

        public virtual void StartReplaceContract(VPModel.View view, VPModel.Contract contract)
        {
            if (!replaceInProgress)
            {
                replaceInProgress = true;
                FormMain.Instance.EnableUI(false);

                DateTime origStart = View.DataFrom;
                DateTime origEnd = View.DataTo;
                Int32 origQty = View.Days;
                EDisplayRange origDisplayRange = View.DisplayRange;
                View.ResetData();

                View.ViewableData.Clear();


                IsDirty = true;

                if ((null != view) && (null != contract))
                {
                    view.Contract = contract;
                    view.DataFrom = origStart;
                    view.DataTo = origEnd;
                    view.DisplayRange = origDisplayRange;
                    view.Days = origQty;

                    List<VPModel.View> replaceViews = new List<VPModel.View>();
                    replaceViews.Add(view);
                    FormMain.Instance.AddViews(replaceViews);

                    view.IsDirty = true;
                }

                FormMain.Instance.ClearPanels();

                if (this == FormMain.Instance.ActiveMdiChild)
                {
                    FormMain.Instance.EnableActiveChildClose(false);
                }
            }
        }

        public virtual void FinishReplaceContract()
        {
            // Show the new contract in the title
            this.Text = View.Contract.Market.Name + " - " + View.Contract.Name;
            this.Cursor = Cursors.Default;

            FormMain.Instance.ViewRendered(this);
            FormMain.Instance.Cursor = Cursors.Default;
            SetTitle();
            IsDirty = false;
            this.Reset();
            replaceInProgress = false;

            if (this == FormMain.Instance.ActiveMdiChild)
            {
                FormMain.Instance.EnableActiveChildClose(true);
                FormMain.Instance.EnableUI(true);
                SetStatusPanels();
            }
        }

        public virtual void ApplyZoom(VPModel.View.applyZoomType applyZoomType)
        {
        }

        public virtual void PrevPage()
        {
            this.View.PrevPage();
            IsDirty = true;
            this.Reset();
        }

        public virtual void NextPage()
        {
            this.View.NextPage();
            IsDirty = true;
            this.Reset();
        }

        public virtual void DisplayRange()
        {
            if (!replaceInProgress)
            {
                IsDirty = true;
                this.Reset();
            }
        }
        public virtual void Print()
        {
            using (PrintDialog printDlg = new PrintDialog())
            {
                FormMain.Instance.Refresh();
                printDlg.ShowHelp = true;
                printDlg.UseEXDialog = false;
                printDlg.AllowSelection = false;
                printDlg.AllowPrintToFile = false;
                printDlg.HelpRequest += new EventHandler(printDlg_HelpRequested);
                printDlg.Document = this.PrintDocument;

                if (typeof(FormReport) == this.GetType())
                {
                    if (printDlg.PrinterSettings.DefaultPageSettings.Margins.Top >= 75)
                    {
                        this.PrintDocument.DefaultPageSettings.Margins.Top = 25;
                    }
                }

                // Preset the page range
                if (0 < this.TotalPages)
                {
                    printDlg.AllowSomePages = true;
                    printDlg.PrinterSettings.FromPage = 1;
                    printDlg.PrinterSettings.ToPage = this.TotalPages;
                }
                printDlg.ShowNetwork = true;

                if (DialogResult.OK == printDlg.ShowDialog(this))
                {
                    using (new VPHelper.WaitCursor())
                    {
                        try
                        {

                            // Make sure the print settings are properly saved!
                            if (printDlg.AllowSomePages)
                            {
                                this.PrintDocument.PrinterSettings.FromPage = printDlg.PrinterSettings.FromPage;
                                this.PrintDocument.PrinterSettings.ToPage = printDlg.PrinterSettings.ToPage;
                            }
                            FormMain.Instance.Refresh();
                            PrepareToPrint();
                            try
                            {
                                this.PrintDocument.Print();
                            }
                            finally
                            {
                                EndPrint();
                            }
                        }
                        catch (Exception exp)
                        {
                            AppMgr.Instance.SafeFireError(exp);
                        }
                    }
                }
            }
        }

        public virtual void PrintPreview()
        {
            using (PrintPreviewDialog printPrv = new PrintPreviewDialog())
            {
                printPrv.HelpRequested += new HelpEventHandler(printPrv_HelpRequested);

                printPrv.Document = this.PrintDocument;
                printPrv.UseAntiAlias = true;
                printPrv.WindowState = FormWindowState.Maximized;

                PrepareToPrint();
                try
                {
                    System.Windows.Forms.DialogResult result = printPrv.ShowDialog(this);
                    printPrv.HelpRequested -= new HelpEventHandler(printPrv_HelpRequested);
                }
                finally
                {
                    EndPrint();
                }
            }
        }

        public virtual void MaximizeTab()
        {
            this.CacheTabSetup();

            // Sets the state (isMaximized) AND saves forms states
            FormMain.Instance.UltraTabbedMdiManager.BeginUpdate();
            FormMain.Instance.UltraTabbedMdiManager.Maximized = true;
            FormMain.Instance.UltraTabbedMdiManager.TabSettings.TabStyle = TabStyle.VisualStudio;
            FormMain.Instance.UltraTabbedMdiManager.EndUpdate();
            isMaximized = true;
            this.IsDirty = true;
        }

        public virtual void RestoreTab()
        {
            if (isSwitching)
            {
                throw new ApplicationException(UiResources.CyriRaUnableToRestoreTab);
            }

            FormMain.Instance.UltraTabbedMdiManager.BeginUpdate();
            try
            {
                FormMain.Instance.UpdatingTabs = true;
                FormMain.Instance.UltraTabbedMdiManager.TabSettings.TabStyle = originalStyle;
                FormMain.Instance.UltraTabbedMdiManager.Maximized = false;
                isMaximized = false;
                this.RestoreCachedTabSetup();
                this.IsDirty = true;
            }
            finally
            {
                FormMain.Instance.UpdatingTabs = false;
                FormMain.Instance.UltraTabbedMdiManager.EndUpdate(false);
            }
        }

        public string GetExportFileName(string path)
        {
            string market = View.Contract.Market.ToString();
            string contract = View.Contract.ToString();
            string qty = View.DataFrom.ToShortDateString();
            string expiry = View.DataTo.ToShortDateString();

            string fileName = String.Format("{0}_{1}({2}-{3})", market, contract, qty, expiry).Replace(Path.AltDirectorySeparatorChar, ' ');
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                fileName = fileName.Replace(c, '_');
            }
            return path == null ? fileName : path + @"\" + fileName;
        }

        public virtual void RenderLater()
        {
            renderOnActivate = false;
            IsDirty = true;
        }

        public void SwitchView(VPModel.EViewType viewType)
        {
            if ((viewType != View.CurrentViewType) && !isSwitching && !replaceInProgress)
            {
                FormMain.Instance.UltraTabbedMdiManager.BeginUpdate();
                isSwitching = true;
                ActivateNextTab = false;
                FormMain.Instance.UpdatingTabs = true;
                using (new WaitCursor())
                {
                    try
                    {
                        CacheTabSetup();

                        Application.DoEvents();

                        View.CurrentViewType = viewType;
                        TabView tabView = FormMain.Instance.ShowView(View, false) as TabView;
                        this.Close();
                        RestoreCachedTabSetup();

                        tabView.Reset();

                        FormMain.Instance.ReloadIntelliscan(tabView);
                    }
                    finally
                    {
                        isSwitching = false;
                        ActivateNextTab = true;
                        FormMain.Instance.UpdatingTabs = false;
                        FormMain.Instance.UltraTabbedMdiManager.EndUpdate(false);
                    }
                }
            }
        }
        #endregion

        #region Public Method Overrides
        protected virtual void RunApplyProperties(VPModel.View view, Boolean applyToAll)
        {
        }

        protected virtual void PrepareToPrint()
        {
        }

        protected virtual void EndPrint()
        {
        }
        #endregion

        #region Event Overrides

        protected override void OnActivated(EventArgs e)
        {
            if (FormMain.Instance.UpdatingTabs)
                return;

            #region Hook Replace Contract
            if (replaceInProgress)
            {
                FormMain.Instance.EnableActiveChildClose(false);
                FormMain.Instance.EnableUI(false);
                FormMain.Instance.ClearPanels();
                FormMain.Instance.ShowProgress(-3);
            }
            #endregion

            if (!renderOnActivate)
            {
                this.Reset();
                if (!this.IsDisposed) 
                {
                    renderOnActivate = true;
                }

            }
            base.OnActivated(e);
        }

        protected override void OnDeactivate(EventArgs e)
        {
            if (replaceInProgress)
            {
                FormMain.Instance.ShowProgress(-1);
            }
            base.OnDeactivate(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            CloseReason closeReason = e.CloseReason;
            if (closeReason == CloseReason.UserClosing)
            {
                if (replaceInProgress)
                {
                    if (view.ViewableData.Count == 0)
                    {
                        e.Cancel = true;
                        AppMgr.Instance.SafeFireWarning(UiResources.CantCloseTabWhileReplacingContract);
                        return;
                    }
                }
            }

            if (closeReason == CloseReason.MdiFormClosing)
            {
                ActivateNextTab = false;
            }
            else
            {
                base.OnFormClosing(e);
            }
        }

        protected override void OnInvalidated(InvalidateEventArgs e)
        {
        }

        protected override void OnMove(EventArgs e)
        {
        }

        protected override void OnClientSizeChanged(EventArgs e)
        {
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            this.AutoScroll = false;
            this.HScroll = false;
            this.VScroll = false;
            base.OnSizeChanged(e);
        }

        protected override void OnNotifyMessage(Message m)
        {
            #region Suppress background erasing
            if (TabView.WM_ERASEBKGND != m.Msg)
            {
                base.OnNotifyMessage(m);
            }
            #endregion
        }

        protected override void WndProc(ref Message m)
        {
            #region Suppress background erasing
            if (TabView.WM_ERASEBKGND != m.Msg)
            {
                base.WndProc(ref m);
            }
            #endregion
        }

        protected virtual void TabView_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                e.Effect = DragDropEffects.None;

                if (this.ControlVisible && !replaceInProgress && (e.Data.GetDataPresent(DataFormats.Text) &&
                        String.Equals((String)e.Data.GetData(DataFormats.Text), QTP.MSG_TYPE)))
                {
                    e.Effect = DragDropEffects.Link;
                }
            }
            catch (Exception exp)
            {
                UI.ShowError(this, exp);
            }
        }

        #endregion

        #region Private Event Hanlders
        private void printDlg_HelpRequested(object sender, EventArgs e)
        {
            Help.ShowHelp(this, FormMain.HelpFileName, HelpNavigator.KeywordIndex, "reportprint");
        }

        private void printPrv_HelpRequested(object sender, HelpEventArgs e)
        {
            Help.ShowHelp(this, FormMain.HelpFileName, HelpNavigator.KeywordIndex, "reportprint");
        }
        #endregion

        #region Private Methods
        private void CacheTabSetup()
        {
            // Only save up the state, if a state was not currently saved from a previous contract switch
            if (!isMaximized)
            {
                // Save the current state of the tab bar in memory
                ultraTabBarState = new MemoryStream();
                long position = ultraTabBarState.Seek(0, System.IO.SeekOrigin.Begin);
                FormMain.Instance.UltraTabbedMdiManager.SaveAsBinary(ultraTabBarState);
            }
        }

        private void RestoreCachedTabSetup()
        {
            if (null != ultraTabBarState)
            {
                // Dirty the active view to have it fix its own layout for this window size
                if (!isMaximized)
                {
                    FormMain.Instance.UltraTabbedMdiManager.BeginUpdate();
                    try
                    {
                        long position = ultraTabBarState.Seek(0, System.IO.SeekOrigin.Begin);
                        FormMain.Instance.UltraTabbedMdiManager.LoadFromBinary(ultraTabBarState);
                    }
                    finally
                    {
                        // Clear the memory object
                        if (null != ultraTabBarState)
                        {
                            ultraTabBarState.Close();
                            ultraTabBarState = null;
                        }

                        FormMain.Instance.UltraTabbedMdiManager.EndUpdate(false);
                    }
                }
            }
        }

        /// <summary>
        /// Waits for a call posted by BeginInvoke. On the window's own thread Mono's EndInvoke waits for a
        /// call that only that thread runs; as on .NET, the waiting calls are run first.
        /// </summary>
        public new object EndInvoke(IAsyncResult asyncResult)
        {
            return EndInvoke(this, asyncResult);
        }

        internal static object EndInvoke(Control control, IAsyncResult asyncResult)
        {
            while (!asyncResult.IsCompleted && !control.InvokeRequired)
                Application.DoEvents();
            return control.EndInvoke(asyncResult);
        }

        private void ViewableDataChanged()
        {
            if (this.InvokeRequired)
            {
                this.EndInvoke(this.BeginInvoke(new System.Action(this.ViewableDataChanged)));
                return;
            }

            this.view.IsDirty = true;
            this.EndInvoke(this.BeginInvoke(new System.Action(this.Reset)));
        }

        protected void CloseTabView()
        {
            // Setup method for deleteting and unregistering a
            // generic View window
            if (view != null)
            {
                view.OnViewableDataChanged -= viewableDataChangedHandler;
            }
            if (viewableDataChangedHandler != null)
            {
                for (int i = viewableDataChangedHandler.GetInvocationList().Length - 1; i >= 0; i--)
                {
                    Delegate del = viewableDataChangedHandler.GetInvocationList()[i];
                    viewableDataChangedHandler -= (VPModel.View.ViewableDataChangedHandler)del;
                }
            }

            if ((view != null) && !isSwitching)
            {
                view.RaiseRemove();
            }
        }

        protected void SetTitle()
        {
            Market market = AppMgr.Instance.GetMarket(View.MarketId);
            string title = String.Empty;
            if (null != market)
            {
                title = AppMgr.Instance.GetMarket(View.MarketId).Name;
                if (null != View.Contract)
                {
                    title = title + " - " + View.Contract.Name;
                }
            }



            // Update the titl bar of the form with the selected contract
            FormMain.Instance.UltraTabbedMdiManager.ShowToolTips = true;
            Text = title.Replace("&", "&&");
        }
        #endregion
    }
}
