/*
 * Shows one contract's daily data as a local report inside an MDI tab and prints it. Reset is the
 * main path: it checks the view's state, has LoadReportData build one ReportContractData row per
 * date in the display range, fills the header and footer parameter arrays, sets zoom and padding,
 * and refreshes the viewer. ApplyPageSettings copies the shared static printDoc's page settings
 * into the workspace, picks the portrait or landscape report definition, rebinds the data source
 * and calls Reset. Printing goes through the PrintDocument property. BeginPrint renders the report
 * to EMF page files in a temp folder through ConvertReportData and CreateStream, PrintPage draws
 * those pages one by one, and EndPrint closes and deletes them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabbedMdi;
using Microsoft.Reporting.WinForms;
using Microsoft.Win32;
using Singletons;
using VPModel;
using GaldaZa;
using CyriRaMgr;
using VPUI;
using VPUI.Controls;

namespace CyriRa
{
    public sealed partial class FormReport : TabView
    {
        /// <summary>
        /// Stamped with the current time in Reset just before RefreshReport.
        /// </summary>
        DateTime lastUpdatedTime;
        /// <summary>
        /// Parent temp folder under the user's temp path, computed once in the static constructor.
        /// </summary>
        private static string reportDir;
        /// <summary>
        /// Random-named subfolder of reportDir, chosen once per AppDomain and shared by every
        /// FormReport instance. CreateStream writes EMF page files here, and DeleteStreams removes
        /// the folder with its contents.
        /// </summary>
        private static string tempReportDir;

        const string nullCharacter = " n/a";

        /// <summary>
        /// Index into reportOutput of the next page OnPaint draws. OnBeginPrint, PrepareToPrint and
        /// EndPrint set it to 0, and each printed page increments it.
        /// </summary>
        int pageNumber = 0;

        /// <summary>
        /// Page and printer settings shared by all report tabs. ResetPrintDocument replaces it, and
        /// the PrintDocument getter reassigns it to that form's own document. The constructor,
        /// ApplyPageSettings, ConvertReportData and EndPrint all dereference it, so it has to exist
        /// before they run.
        /// </summary>
        static PrintDocument printDoc;

        /// <summary>
        /// This form's own print document, created on first use by the PrintDocument getter, which
        /// wires its begin, page and end handlers once.
        /// </summary>
        private PrintDocument printDocument;

        /// <summary>
        /// Assigned only in the constructor, when the workspace asked for landscape.
        /// </summary>
        private PageSettings defaultPageSettings;

        /// <summary>
        /// One stream per rendered page, filled by CreateStream. A null or empty list tells
        /// ConvertReportData to render again, and DeleteStreams closes the streams and sets the
        /// list back to null.
        /// </summary>
        private List<System.IO.Stream> reportOutput;

        private HelpProvider helpProvider1;
        private IContainer components;
        private BindingSource reportContractDataBindingSource;
        private ImageList imageList1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem propertiesToolStripMenuItem;
        private ToolStripMenuItem switchToToolStripMenuItem;
        private ToolStripMenuItem chartToolStripMenuItem;
        private ToolStripMenuItem historyReportToolStripMenuItem;
        private ToolTip toolTip1;
        private Label msgLabel;
        private ToolStripMenuItem maximizeToolStripMenuItem;
        private ToolStripMenuItem restoreToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private VPReportViewer reportViewer;

        /// <summary>
        /// Sixteen report parameters that Reset fills at indexes 0 to 15. Index 15 carries
        /// StatusMessage, which PrepareToPrint edits in place, so Reset must have filled it before
        /// printing.
        /// </summary>
        private ReportParameter[] headerProperties = new ReportParameter[16];

        /// <summary>
        /// Six footer parameters written by SetFooterParameters in fixed slots 0 to 5.
        /// </summary>
        private ReportParameter[] footerProperties = new ReportParameter[6];

        /// <summary>
        /// FormReport_Load binds this list to the report through reportContractDataBindingSource.
        /// LoadReportData clears and refills the same instance, so new rows reach the report
        /// without rebinding.
        /// </summary>
        private List<ReportContractData> reportContractDataList = new List<ReportContractData>();

        /// <summary>
        /// Text for header parameter 15. PrepareToPrint switches it to the printed text, and
        /// EndPrint switches it back.
        /// </summary>
        private string StatusMessage = UiResources.ReportPleaseRefresh;

        /// <summary>
        /// Serializes the body of Reset.
        /// </summary>
        private object lockObject = new object();

        /// <summary>
        /// Runs once before any instance exists: it fixes the temp folder paths and installs the
        /// assembly resolver for the whole AppDomain.
        /// </summary>
        static FormReport()
        {
            reportDir = Path.Combine(Path.GetTempPath(), Constants.CONREPORTTEMPDIR);
            tempReportDir = Path.Combine(reportDir, Path.GetRandomFileName());

            AppDomain.CurrentDomain.AssemblyResolve += HandleAssemblyResolve;
        }

        /// <summary>
        /// Called for any assembly the runtime cannot resolve in this AppDomain. A request whose
        /// name contains the ReportViewer WinForms name gets the DLL that matches the process
        /// bitness: IntPtr.Size is 4 in a 32-bit process, so that process loads the 32bit file, and
        /// an 8-byte process loads the 64bit one. Returning null for every other name leaves the
        /// normal failure path unchanged.
        /// </summary>
        private static System.Reflection.Assembly HandleAssemblyResolve(object sender, ResolveEventArgs e)
        {
            if (e.Name.Contains("Microsoft.ReportViewer.WinForms"))
            {
                return System.Reflection.Assembly.LoadFrom(
                    "Microsoft.ReportViewer.WinForms.7.0." + (IntPtr.Size == 4 ? "32bit" : "64bit") + ".dll");
            }
            return null;
        }

        /// <summary>
        /// Builds the controls, keeps the viewer hidden until data is known, and docks it to fill
        /// the tab. Closing the tab stays disabled until Reset's finally block, or an activation
        /// error, enables it again.
        /// </summary>
        public FormReport()
        {
            InitializeComponent();

            this.DoubleBuffered = false;

            FormMain.Instance.EnableChildClose(this, false);

            reportViewer.Visible = false;

            reportViewer.Parent = this;

            reportViewer.BorderStyle = BorderStyle.None;

            reportViewer.Dock = DockStyle.Fill;

            toolTip1.Active = false;

            helpProvider1.HelpNamespace = FormMain.HelpFileName;

            // When the workspace flag asks for landscape, this clears the flag and edits
            // printDoc's default settings to portrait with margins of 100, in hundredths of an
            // inch, on every side. It reads printDoc, so ResetPrintDocument must already have run.
            if (FormMain.Instance.ActiveDocument.CurrentWorkspace.DailyRptLandscape)
            {
                FormMain.Instance.ActiveDocument.CurrentWorkspace.DailyRptLandscape = false;
                defaultPageSettings = printDoc.DefaultPageSettings;
                defaultPageSettings.Landscape = false;
                defaultPageSettings.Margins.Top = 100;
                defaultPageSettings.Margins.Left = 100;
                defaultPageSettings.Margins.Right = 100;
                defaultPageSettings.Margins.Bottom = 100;
            }
        }

        /// <summary>
        /// On load, a view that is not yet a report view and has a contract gets its end date from
        /// that contract. This also wires the render-complete handler, binds the row list and sets
        /// the title. The finally block calls ViewRendered, so the main form is told the view
        /// rendered even when loading fails.
        /// </summary>
        private void FormReport_Load(object sender, EventArgs e)
        {
            try
            {
                if (View.CurrentViewType != EViewType.Report)
                {
                    if (View.Contract != null)
                    {
                        // An unset ExpireDate (DateTime.MinValue) falls back to DataEnd; any other
                        // ExpireDate becomes DataTo directly.
                        View.DataTo = DateTime.MinValue == View.Contract.ExpireDate ? View.DataEnd : View.Contract.ExpireDate;
                    }
                }

                reportViewer.RenderingComplete += new RenderingCompleteEventHandler(reportViewer_RenderingComplete);

                reportContractDataBindingSource.DataSource = reportContractDataList;

                SetTitle();
            }
            catch (Exception ex)
            {
                UI.ShowError(this, String.Format(UiResources.CyriRaUnableToLoad, UiResources.CyriRaReport) + ex);
            }
            finally
            {
                FormMain.Instance.ViewRendered(this);
            }
        }

        private void maximizeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MaximizeTab();
        }

        private void restoreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RestoreTab();
        }

        /// <summary>
        /// Replaces the shared printDoc with a fresh document holding the workspace's landscape
        /// flag and margins. The Margins constructor takes left, right, top, bottom in that order.
        /// Every report form reads the result.
        /// </summary>
        public static void ResetPrintDocument()
        {
            printDoc = new PrintDocument();
            printDoc.DefaultPageSettings.Landscape = FormMain.Instance.ActiveDocument.CurrentWorkspace.DailyRptLandscape;
            printDoc.DefaultPageSettings.Margins = new Margins(FormMain.Instance.ActiveDocument.CurrentWorkspace.DailyRptLeft, FormMain.Instance.ActiveDocument.CurrentWorkspace.DailyRptRight, FormMain.Instance.ActiveDocument.CurrentWorkspace.DailyRptTop, FormMain.Instance.ActiveDocument.CurrentWorkspace.DailyRptBottom);
        }

        /// <summary>
        /// Shows the viewer only when the view has data and enables the main UI to match. It then
        /// either fills or clears the status panels. On an error it enables closing, so a broken
        /// tab can still be closed.
        /// </summary>
        private void FormReport_Activated(object sender, EventArgs e)
        {
            if (IsDisposed)
            {
                return;
            }

            try
            {
                isActive = true;

                View.RaisePriorityChanged();

                reportViewer.Visible = View.HasData;

                FormMain.Instance.EnableUI(reportViewer.Visible);

                if (reportViewer.Visible)
                {
                    SetStatusPanels();
                }
                else
                {
                    FormMain.Instance.ClearPanels();
                }
            }
            catch (Exception ex)
            {
                FormMain.Instance.EnableChildClose(this, true);
                UI.ShowError(this, ex);
            }
        }

        /// <summary>
        /// Hides the viewer unless this tab is still the visible, active MDI tab. If focus leaves
        /// the form but the tab stays active and visible, the report stays on screen.
        /// </summary>
        private void FormReport_Deactivate(object sender, EventArgs e)
        {
            isActive = false;

            MdiTab mdiTab = FormMain.Instance.UltraTabbedMdiManager.TabFromForm(this);

            if (mdiTab == null || !mdiTab.IsFormVisible || mdiTab != FormMain.Instance.UltraTabbedMdiManager.ActiveTab)
            {
                reportViewer.Visible = false;
            }
        }

        private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.Properties();
            }
            catch (Exception ex)
            {
                UI.ShowError(this, ex);
            }
        }

        /// <summary>
        /// Shows Maximize or Restore, whichever fits the current state. The whole menu, attached to
        /// the viewer, is disabled while the viewer is hidden.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                bool maximized = IsMaximized;

                maximizeToolStripMenuItem.Visible = !maximized;
                restoreToolStripMenuItem.Visible = maximized;

                if (!reportViewer.Visible)
                {
                    contextMenuStrip1.Enabled = false;
                    return;
                }

                contextMenuStrip1.Enabled = true;
            }
            catch (Exception ex)
            {
                UI.ShowError(this, String.Format(UiResources.CyriRaUnableToOpen, "context menu") + ex);
            }
        }

        private void chartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                FormMain.Instance.SwitchView(EViewType.Chart);
            }
            catch (Exception ex)
            {
                UI.ShowError(this, String.Format(UiResources.CyriRaUnableToOpen, UiResources.CyriRaChart) + ex);
            }
        }

        private void historyReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                FormMain.Instance.SwitchView(EViewType.Grid);
            }
            catch (Exception ex)
            {
                UI.ShowError(this, String.Format(UiResources.CyriRaUnableToOpen, UiResources.CyriRaHistoryReport) + ex);
            }
        }

        /// <summary>
        /// Runs after each render of the report to refresh the status panels and restore the
        /// default cursor.
        /// </summary>
        private void reportViewer_RenderingComplete(object sender, RenderingCompleteEventArgs e)
        {
            try
            {
                SetStatusPanels();
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                UI.ShowError(this, String.Format(UiResources.CyriRaUnableToCompleteRendering, UiResources.CyriRaReport) + ex);
            }
        }

        /// <summary>
        /// Closes and deletes the rendered page files and temp folder, drops the rows, then runs
        /// the base tab cleanup and clears the main panels.
        /// </summary>
        private void FormReport_FormClosed(object sender, FormClosedEventArgs e)
        {
            DeleteStreams();
            reportContractDataList.Clear();
            CloseTabView();
            FormMain.Instance.ClearPanels();
        }

        /// <summary>
        /// Removes the render handler. A new delegate to the same target and method compares equal,
        /// so the removal matches the one added in Load. The two SystemEvents delegates are built
        /// by method name through reflection. Delegate.CreateDelegate throws if the named method
        /// cannot be bound, and the catch then reports that error.
        /// </summary>
        private void FormReport_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                reportViewer.RenderingComplete -= new RenderingCompleteEventHandler(reportViewer_RenderingComplete);

                SystemEvents.UserPreferenceChanged -= (UserPreferenceChangedEventHandler)Delegate.CreateDelegate(typeof(UserPreferenceChangedEventHandler), reportViewer, "OnUserPreferenceChanged");
                SystemEvents.UserPreferenceChanged -= (UserPreferenceChangedEventHandler)Delegate.CreateDelegate(typeof(UserPreferenceChangedEventHandler), this, "OnUserPreferenceChanged");
            }
            catch (Exception ex)
            {
                UI.ShowError(this, UiResources.CyriRaUnableToCloseForm + ex);
            }
        }

        // Unhooked on closing (FormReport_FormClosing); the report has nothing to redo on a changed user preference.
        private void OnUserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
        {
        }

        /// <summary>
        /// The streams are closed before the folder is deleted, which frees the file handles the
        /// delete needs. Setting the list to null makes the next print render again. A failed
        /// delete is shown to the user and not rethrown.
        /// </summary>
        private void DeleteStreams()
        {
            if (reportOutput != null)
            {
                foreach (Stream stream in reportOutput)
                {
                    stream.Close();
                }

                reportOutput.Clear();
                reportOutput = null;
            }

            try
            {
                if (Directory.Exists(tempReportDir))
                {
                    Directory.Delete(tempReportDir, true);
                }
            }
            catch (Exception ex)
            {
                UI.ShowError(this, UiResources.CyriRaUnableToRemoveTemp + ex);
            }
        }

        /// <summary>
        /// Both the left padding and the zoom percent come from View.Zoom. With Zoom 2,
        /// ReportOffset and the left padding are 10 and the zoom is 200 - 30 = 170 percent. With
        /// Zoom 0 there is no padding and the zoom is 200 percent.
        /// </summary>
        private void EnsureMinZoomInterval()
        {
            VPReportViewer viewer = reportViewer;
            int offset;

            ReportOffset = offset = View.Zoom * 5;

            viewer.Padding = new Padding(offset, 0, 0, 0);

            reportViewer.ZoomPercent = 200 - View.Zoom * 15;
        }

        /// <summary>
        /// Builds the report rows. Each indicator's MarketFact is fetched once, and only when the
        /// indicator is allowed. The method then walks calendar days from DataFrom to DataTo
        /// inclusive and adds one row for each date that ViewableData holds. Dates it does not hold
        /// add no row. The walk runs inside a lock on the data table, and the rows are cleared
        /// first, so repeated calls never append duplicates.
        /// </summary>
        private void LoadReportData()
        {
            Operation(UiResources.CyriRaKeyForPerfReport, "Report");

            ReportIndicator trendS = View.Report.ReportIndicators[EIndicatorType.TrendS];
            // A disallowed indicator leaves its fact null. Its per-day value then becomes 0.0,
            // which CommaString formats as an ordinary number, not as the default marker.
            MarketFact trendSFact = trendS.Indicator.IsAllowed ? trendS.MarketFact : null;

            ReportIndicator trendM = View.Report.ReportIndicators[EIndicatorType.TrendM];
            MarketFact trendMFact = trendM.Indicator.IsAllowed ? trendM.MarketFact : null;

            ReportIndicator trendL = View.Report.ReportIndicators[EIndicatorType.TrendL];
            MarketFact trendLFact = trendL.Indicator.IsAllowed ? trendL.MarketFact : null;

            ReportIndicator pTrendS = View.Report.ReportIndicators[EIndicatorType.PTrendS];
            MarketFact pTrendSFact = pTrendS.Indicator.IsAllowed ? pTrendS.MarketFact : null;

            ReportIndicator pTrendM = View.Report.ReportIndicators[EIndicatorType.PTrendM];
            MarketFact pTrendMFact = pTrendM.Indicator.IsAllowed ? pTrendM.MarketFact : null;

            ReportIndicator pTrendL = View.Report.ReportIndicators[EIndicatorType.PTrendL];
            MarketFact pTrendLFact = pTrendL.Indicator.IsAllowed ? pTrendL.MarketFact : null;

            ReportIndicator changePTrendS = View.Report.ReportIndicators[EIndicatorType.DifPTrendS];
            MarketFact changePTrendSFact = changePTrendS.Indicator.IsAllowed ? changePTrendS.MarketFact : null;

            ReportIndicator changePTrendM = View.Report.ReportIndicators[EIndicatorType.DifPTrendM];
            MarketFact changePTrendMFact = changePTrendM.Indicator.IsAllowed ? changePTrendM.MarketFact : null;

            ReportIndicator changePTrendL = View.Report.ReportIndicators[EIndicatorType.DifPTrendL];
            MarketFact changePTrendLFact = changePTrendL.Indicator.IsAllowed ? changePTrendL.MarketFact : null;

            ReportIndicator pStrength = View.Report.ReportIndicators[EIndicatorType.PStrength];

            reportContractDataList.Clear();

            SortedList<DateTime, ContractData> table = View.ViewableData;

            // Locking the SortedList instance only excludes other code that locks the same object.
            lock (table)
            {
                // For DataFrom on the 1st and DataTo on the 3rd, the loop visits the 1st, 2nd and
                // 3rd. Keys match by full DateTime, so a time-of-day part has to agree too.
                DateTime d = View.DataFrom;

                while (DateTime.Compare(d, View.DataTo) <= 0)
                {
                    Utility.Logging.Log.Info("Date = {0}", new object[] { d });

                    if (!View.ViewableData.ContainsKey(d))
                    {
                        Operation("What is this");
                    }
                    else
                    {
                        ContractData dataFeed = View.ViewableData[d];

                        double trendSValue = trendSFact != null ? (double)trendSFact.ComputedValues[d] : 0.0;

                        double trendMValue = trendMFact != null ? (double)trendMFact.ComputedValues[d] : 0.0;

                        double trendLValue = trendLFact != null ? (double)trendLFact.ComputedValues[d] : 0.0;

                        double pTrendSValue = pTrendSFact != null ? (double)pTrendSFact.ComputedValues[d] : 0.0;

                        double pTrendMValue = pTrendMFact != null ? (double)pTrendMFact.ComputedValues[d] : 0.0;

                        double pTrendLValue = pTrendLFact != null ? (double)pTrendLFact.ComputedValues[d] : 0.0;

                        double changePTrendSValue = changePTrendSFact != null ? (double)changePTrendSFact.ComputedValues[d] : 0.0;

                        double changePTrendMValue = changePTrendMFact != null ? (double)changePTrendMFact.ComputedValues[d] : 0.0;

                        double changePTrendLValue = changePTrendLFact != null ? (double)changePTrendLFact.ComputedValues[d] : 0.0;

                        ReportContractData reportData = new ReportContractData();

                        reportData.DataDate = dataFeed.DataDate.ToShortDateString();

                        reportData.OpenPrice = CommaString(null, dataFeed.OpenPrice);

                        reportData.HighPrice = CommaString(null, dataFeed.HighPrice);

                        reportData.LowPrice = CommaString(null, dataFeed.LowPrice);

                        reportData.ClosePrice = CommaString(null, dataFeed.ClosePrice);

                        reportData.Volume = Constants.CONEMPTYSTRING + Convert.ToInt64(dataFeed.Volume).ToString();

                        reportData.TrendS = CommaString(trendS.Indicator, trendSValue);

                        reportData.TrendM = CommaString(trendM.Indicator, trendMValue);

                        reportData.TrendL = CommaString(trendL.Indicator, trendLValue);

                        // Rows without market facts get CONDEFAULT in every P column instead of
                        // formatted numbers.
                        if (dataFeed.HasMarketFact)
                        {
                            reportData.PStrength = CommaString(pStrength.Indicator, dataFeed.PStrength);

                            reportData.PIndex = Constants.CONEMPTYSTRING + dataFeed.GetPIndex();

                            reportData.PHighN = CommaString(null, dataFeed.PHigh);

                            reportData.PLowN = CommaString(null, dataFeed.PLow);

                            reportData.PTrendS = CommaString(pTrendS.Indicator, pTrendSValue);

                            reportData.PTrendM = CommaString(pTrendM.Indicator, pTrendMValue);

                            reportData.PTrendL = CommaString(pTrendL.Indicator, pTrendLValue);

                            reportData.ChangePTrendS = CommaString(changePTrendS.Indicator, changePTrendSValue);

                            reportData.ChangePTrendM = CommaString(changePTrendM.Indicator, changePTrendMValue);

                            reportData.ChangePTrendL = CommaString(changePTrendL.Indicator, changePTrendLValue);
                        }
                        else
                        {
                            reportData.PStrength = Constants.CONDEFAULT;

                            reportData.PIndex = Constants.CONDEFAULT;

                            reportData.PHighN = Constants.CONDEFAULT;

                            reportData.PLowN = Constants.CONDEFAULT;

                            reportData.PTrendS = Constants.CONDEFAULT;

                            reportData.PTrendM = Constants.CONDEFAULT;

                            reportData.PTrendL = Constants.CONDEFAULT;

                            reportData.ChangePTrendS = Constants.CONDEFAULT;

                            reportData.ChangePTrendM = Constants.CONDEFAULT;

                            reportData.ChangePTrendL = Constants.CONDEFAULT;
                        }

                        reportContractDataList.Add(reportData);
                    }

                    d = d.AddDays(1);
                }
            }

            LogSDTPerf(UiResources.CyriRaKeyForPerfReport);
        }

        /// <summary>
        /// double.MinValue marks a missing value and becomes CONDEFAULT. Any other value goes
        /// through the market's display formatting, with a null indicator for prices and
        /// volume-like fields.
        /// </summary>
        private string CommaString(Indicator indicator, double value)
        {
            if (value == double.MinValue)
                return Constants.CONDEFAULT;

            return View.Contract.Market.GetDisplayString(indicator, value);
        }

        /// <summary>
        /// Zoom and offset appear as "( n )" when nonzero and as the plain default value otherwise.
        /// Excluded data is rounded to a whole percent with Math.Round's default to-even rule, so
        /// 12.5 shows as "12%" and 13.5 as "14%".
        /// </summary>
        private void SetFooterParameters()
        {
            if (View.ZoomPoints != 0)
                footerProperties[0] = new ReportParameter(UiResources.CyriRaZoomDays, FormatZoom(View.ZoomPoints));
            else
                footerProperties[0] = new ReportParameter(UiResources.CyriRaZoomDays, VPModel.View.DefaultZoomPoints.ToString());

            footerProperties[1] = new ReportParameter(UiResources.CyriRaOpenDefEndPrice, View.DisplaySettings.OpenEndingType.ToDescriptiveString());

            footerProperties[2] = new ReportParameter(UiResources.CyriRaOpenPriceLine, View.DisplaySettings.ShowOpenSeg ? UiResources.CyriRaShow : UiResources.CyriRaHide);

            footerProperties[3] = new ReportParameter(UiResources.CyriRaClosePriceLine, View.DisplaySettings.ShowCloseSeg ? UiResources.CyriRaShow : UiResources.CyriRaHide);

            footerProperties[4] = new ReportParameter(UiResources.CyriRaExcludedData, Convert.ToString(Math.Round(View.DisplaySettings.ExcludedData)) + "%");

            if (View.OffsetPoints != 0)
            {
                footerProperties[5] = new ReportParameter(UiResources.CyriRaMarketSymbol, FormatZoom(View.OffsetPoints));
                return;
            }

            footerProperties[5] = new ReportParameter(UiResources.CyriRaMarketSymbol, VPModel.View.DefaultOffsetPoints.ToString());
        }

        /// <summary>
        /// Wraps the number in parentheses with spaces: 7 becomes "( 7 )".
        /// </summary>
        private string FormatZoom(int points)
        {
            string text = Convert.ToString(points);
            return "( " + text + " )";
        }

        /// <summary>
        /// True only when the viewer is both visible and enabled.
        /// </summary>
        public override bool ControlVisible
        {
            get
            {
                if (reportViewer.Visible)
                    return reportViewer.Enabled;
                return false;
            }
        }

        /// <summary>
        /// An empty message is replaced by the generic unable-to-load text before it is shown.
        /// </summary>
        public override void UpdateMsgLabel(string msg)
        {
            if (msg == string.Empty)
                msg = String.Format(UiResources.CyriRaUnableToLoad, UiResources.CyriRaReport);

            msgLabel.Text = msg;
        }

        /// <summary>
        /// The view must have the exact runtime type of this form's View, or an exception is
        /// thrown. The edited view is copied into View, the report is rebuilt, and View is copied
        /// back so the caller sees any values Reset adjusted. Errors are shown, not rethrown, and
        /// the apply-to-all step still runs after one.
        /// </summary>
        protected override void RunApplyProperties(VPModel.View view, Boolean applyToAll)
        {
            if (view.GetType() != View.GetType())
                throw new Exception("Incorrect view type");

            try
            {
                VPModel.View.Copy(view, View);

                FormMain.Instance.UpdateToolbarButtons();

                Reset();

                VPModel.View.Copy(View, view);

                IsDirty = true;
            }
            catch (Exception ex)
            {
                UI.ShowError(this, ex);
            }

            if (applyToAll)
                FormMain.Instance.ApplyToAllOthers(View);
        }

        /// <summary>
        /// Rebuilds and redisplays the report under lockObject. It stops early when the form is
        /// disposed, a contract replace is running, the view failed to load (the message label is
        /// set), or there is no contract or no data (the viewer is hidden). Otherwise it either
        /// renders, or rejects a range shorter than MinDays and closes the tab. The finally block
        /// still runs on the early returns inside the lock.
        /// </summary>
        public override void Reset()
        {
            Operation("StartNew", "Report");

            if (IsDisposed)
            {
                return;
            }

            // Decided below, and read again in finally to choose whether to show the viewer and
            // update the toolbar.
            bool updateProperties = false;

            lock (lockObject)
            {
                try
                {
                    if (replaceInProgress)
                    {
                        Operation("Reset complete");
                        return;
                    }

                    if (View.FailedToLoad)
                    {
                        message("Reset termination no view");
                        UpdateMsgLabel(string.Empty);
                        return;
                    }

                    MdiTab mdiTab = FormMain.Instance.UltraTabbedMdiManager.TabFromForm(this);

                    // True only when the tab exists, the form is visible and enabled, and the tab
                    // is active or visible. A background tab is refreshed without being shown.
                    updateProperties = mdiTab != null && Visible && Enabled && (mdiTab.IsFormActive || mdiTab.IsFormVisible);

                    if (updateProperties)
                    {
                        FormMain.Instance.UpdateToolbarButtons();
                    }

                    if (View.Contract == null || View.ViewableData.Count == 0)
                    {
                        reportViewer.Visible = false;
                        FormMain.Instance.EnableChildClose(this, false);
                        Operation("Reset termination no contract");
                        return;
                    }

                    reportViewer.SuspendLayout();

                    // Applies the display range and updates the indicators first, because the
                    // index lookups and LoadReportData below read DataFrom, DataTo and the
                    // indicator facts.
                    View.ApplyDisplayRange();

                    View.UpdateIndicators(false);

                    // SortedList.IndexOfKey returns -1 for a missing key. With DataFrom at index
                    // 10 and DataTo at index 39 the span is 30 points. A missing DataTo gives -1 -
                    // 10 + 1 = -10 and takes the invalid-range branch.
                    int lastDatapoint = View.ViewableData.IndexOfKey(View.DataTo);

                    int firstDatapoint = View.ViewableData.IndexOfKey(View.DataFrom);

                    if (lastDatapoint - firstDatapoint + 1 >= View.MinDays)
                    {
                        LoadReportData();

                        string name = CyriRaMgr.AppMgr.Instance.GetProductTitle();

                        headerProperties[0] = new ReportParameter(UiResources.CyriRaContractInfo2, View.Contract.Market.ToString() + VAL.CONCHAR + View.Contract.Name);

                        headerProperties[1] = new ReportParameter(UiResources.CyriRaStartEnd, View.DataFrom.ToShortDateString() + VAL.CONCHAR + View.DataTo.ToShortDateString());

                        headerProperties[2] = new ReportParameter(UiResources.CyriRaCopyright, String.Format(UiResources.CyriRaCopyright, DateTime.Today.Year));

                        headerProperties[3] = new ReportParameter(UiResources.CyriRaPTrendStrength, View.Report.ReportIndicators[EIndicatorType.PStrength].ToString());

                        headerProperties[4] = new ReportParameter(UiResources.CyriRaPIndex, View.Report.ReportIndicators[EIndicatorType.PIndex].ToString());

                        headerProperties[5] = new ReportParameter(UiResources.CyriRaPHighNextN, View.Report.ReportIndicators[EIndicatorType.PHigh].ToString());

                        headerProperties[6] = new ReportParameter(UiResources.CyriRaPLowNextN, View.Report.ReportIndicators[EIndicatorType.PLow].ToString());

                        headerProperties[7] = new ReportParameter(UiResources.CyriRaPShortTrend, View.Report.ReportIndicators[EIndicatorType.PTrendS].ToString());

                        headerProperties[8] = new ReportParameter(UiResources.CyriRaPMediumTrend, View.Report.ReportIndicators[EIndicatorType.PTrendM].Indicator.Name);

                        headerProperties[9] = new ReportParameter(UiResources.CyriRaPNextDayHigh, UiResources.CyriRaPNextDayHigh);

                        headerProperties[10] = new ReportParameter(UiResources.CyriRaPNextDayLow, UiResources.CyriRaPNextDayLow);

                        headerProperties[11] = new ReportParameter(UiResources.CyriRaShortTerm, View.Report.ReportIndicators[EIndicatorType.DifPTrendS].Indicator.Name);

                        headerProperties[12] = new ReportParameter(UiResources.CyriRaMedTerm, View.Report.ReportIndicators[EIndicatorType.DifPTrendM].Indicator.Name);

                        headerProperties[13] = new ReportParameter(UiResources.CyriRaLongTerm, View.Report.ReportIndicators[EIndicatorType.DifPTrendL].Indicator.Name);

                        headerProperties[14] = new ReportParameter(UiResources.CyriRaTradeProduct, name);

                        headerProperties[15] = new ReportParameter("StatusMessage", StatusMessage);

                        Operation("RefreshReport");

                        // The header and footer parameters are set before RefreshReport so the
                        // render uses them.
                        reportViewer.LocalReport.SetParameters(headerProperties);

                        SetFooterParameters();

                        reportViewer.LocalReport.SetParameters(footerProperties);

                        Operation("SetReportElements");

                        EnsureMinZoomInterval();

                        lastUpdatedTime = DateTime.Now;

                        reportViewer.RefreshReport();

                        // The refreshed report appears only for a visible, active tab, as computed
                        // above.
                        reportViewer.Visible = updateProperties;
                    }
                    else
                    {
                        // A range too short for MinDays hides the viewer, resets the view's data,
                        // tells the user, and closes the tab.
                        View.CancelSuppression = true;

                        reportViewer.Visible = false;

                        View.ResetData();

                        MessageBox.Show(UiResources.ReportInvalidDataRange, FormMain.Instance.GetProductDescription(), MessageBoxButtons.OK, MessageBoxIcon.Hand);

                        FormMain.Instance.UpdatingTabs = false;
                        mdiTab.Close();
                    }
                }
                catch (Exception ex)
                {
                    UI.ShowError(this, UiResources.CyriRaUnableToReset + ex);
                }
                finally
                {
                    // Skipped once the form is disposed. Otherwise it enables closing, resumes the
                    // layout suspended above, and marks the tab active when it was eligible for
                    // display.
                    if (!IsDisposed)
                    {
                        FormMain.Instance.EnableChildClose(this, true);
                        reportViewer.ResumeLayout();

                        if (updateProperties)
                        {
                            isActive = true;
                            FormMain.Instance.UpdateToolbarButtons();
                        }
                    }
                }
            }

            // Reached only when no early return was taken, so the early exits log no timing.
            LogSDTPerf("StartNew");
        }

        /// <summary>
        /// Any difference between the workspace's stored page settings and printDoc marks the
        /// workspace dirty, and printDoc's values are then saved into it. viewer.Reset restores the
        /// control to its defaults, so the report definition and the "ContractData" data source are
        /// set again before Reset rebuilds the report.
        /// </summary>
        public override void ApplyPageSettings()
        {
            try
            {
                if (FormMain.Instance.ActiveDocument.CurrentWorkspace.DailyRptLandscape != printDoc.DefaultPageSettings.Landscape ||
                    FormMain.Instance.ActiveDocument.CurrentWorkspace.DailyRptTop != printDoc.DefaultPageSettings.Margins.Top ||
                    FormMain.Instance.ActiveDocument.CurrentWorkspace.DailyRptLeft != printDoc.DefaultPageSettings.Margins.Left ||
                    FormMain.Instance.ActiveDocument.CurrentWorkspace.DailyRptRight != printDoc.DefaultPageSettings.Margins.Right ||
                    FormMain.Instance.ActiveDocument.CurrentWorkspace.DailyRptBottom != printDoc.DefaultPageSettings.Margins.Bottom)
                {
                    FormMain.Instance.ActiveDocument.CurrentWorkspace.IsDirty = true;
                }

                FormMain.Instance.ActiveDocument.CurrentWorkspace.DailyRptLandscape = printDoc.DefaultPageSettings.Landscape;
                FormMain.Instance.ActiveDocument.CurrentWorkspace.DailyRptTop = printDoc.DefaultPageSettings.Margins.Top;
                FormMain.Instance.ActiveDocument.CurrentWorkspace.DailyRptLeft = printDoc.DefaultPageSettings.Margins.Left;
                FormMain.Instance.ActiveDocument.CurrentWorkspace.DailyRptRight = printDoc.DefaultPageSettings.Margins.Right;
                FormMain.Instance.ActiveDocument.CurrentWorkspace.DailyRptBottom = printDoc.DefaultPageSettings.Margins.Bottom;

                reportViewer.Reset();

                // The landscape flag chooses between the two embedded report definitions.
                reportViewer.LocalReport.ReportEmbeddedResource = printDoc.DefaultPageSettings.Landscape ? "CyriRa.Reports.ReportLandscape.rdlc" : "CyriRa.Reports.Report.rdlc";

                ReportDataSource items = new ReportDataSource();

                items.Name = "ContractData";

                items.Value = reportContractDataBindingSource;

                reportViewer.LocalReport.DataSources.Add(items);

                IsDirty = true;
                Reset();
            }
            catch (Exception ex)
            {
                // Reading Handle creates the viewer's window handle if needed before
                // RefreshReport.
                UI.ShowError(this, ex);
                IntPtr handle = reportViewer.Handle;
                reportViewer.RefreshReport();
            }
        }

        /// <summary>
        /// Reads a Contract stored in the serializable format. Any other payload becomes null
        /// through the as-cast and is passed on unchanged.
        /// </summary>
        private void dragDrop(object sender, DragEventArgs e)
        {
            try
            {
                Contract droppedContract = e.Data.GetData(DataFormats.Serializable) as Contract;

                StartReplaceContract(View, droppedContract);
            }
            catch (Exception ex)
            {
                UI.ShowError(this, ex);
            }
        }

        protected override void TabView_DragEnter(object sender, DragEventArgs e)
        {
            base.TabView_DragEnter(sender, e);
        }

        /// <summary>
        /// Hides the viewer and suspends its layout for the replace. FinishReplaceContract resumes
        /// the layout afterwards.
        /// </summary>
        public override void StartReplaceContract(VPModel.View view, Contract contract)
        {
            reportViewer.SuspendLayout();

            reportViewer.Visible = false;

            base.StartReplaceContract(view, contract);
        }

        public override void FinishReplaceContract()
        {
            base.FinishReplaceContract();

            reportViewer.ResumeLayout();
        }

        /// <summary>
        /// Edits a clone, so a cancelled dialog leaves View untouched. Live applies run through the
        /// attached delegate while the dialog is open. OK applies the dialog's view to this tab
        /// only, and the dialog is disposed in finally.
        /// </summary>
        public override void Properties()
        {
            FormReportProperties reportProperties = new FormReportProperties(View.Clone());

            try
            {
                reportProperties.FireApplyProperties += applyPropertiesDelegate;

                if (reportProperties.ShowDialog() == DialogResult.OK)
                {
                    RunApplyProperties(reportProperties.View, false);
                }

                reportProperties.FireApplyProperties -= applyPropertiesDelegate;
            }
            finally
            {
                if (reportProperties != null)
                    reportProperties.Dispose();
            }
        }

        /// <summary>
        /// Page count as reported by the local report.
        /// </summary>
        protected override int TotalPages
        {
            get
            {
                return reportViewer.LocalReport.GetTotalPages();
            }
        }

        /// <summary>
        /// Creates this form's document on first use, copies the shared printDoc's page and printer
        /// settings into it, then makes printDoc refer to it. Later edits through printDoc
        /// therefore change this form's document, until another form's getter or ResetPrintDocument
        /// replaces it.
        /// </summary>
        public override PrintDocument PrintDocument
        {
            get
            {
                if (printDocument == null)
                {
                    printDocument = new PrintDocument();
                    printDocument.BeginPrint += new PrintEventHandler(OnBeginPrint);
                    printDocument.PrintPage += new PrintPageEventHandler(OnPaint);
                    printDocument.EndPrint += new PrintEventHandler(onEndPrint);
                }

                if (printDoc != null)
                {
                    printDocument.DefaultPageSettings = printDoc.DefaultPageSettings;

                    printDocument.PrinterSettings = printDoc.PrinterSettings;
                }

                return printDoc = printDocument;
            }
        }

        /// <summary>
        /// The stream callback passed to LocalReport.Render. It creates the temp folder (a no-op if
        /// it already exists) and marks it and its parent hidden and not indexed. It then opens a
        /// file named from the given name and extension, for example X with "emf" giving X.emf, and
        /// adds the stream to reportOutput. ConvertReportData must have created the list before
        /// rendering.
        /// </summary>
        private Stream CreateStream(string name, string fileNameExtension, Encoding encoding, string mimeType, bool willSeek)
        {
            DirectoryInfo dInfo = Directory.CreateDirectory(tempReportDir);

            dInfo.Attributes = dInfo.Attributes |
                (FileAttributes.Hidden |
                FileAttributes.Compressed |
                FileAttributes.NotContentIndexed);

            DirectoryInfo parentInfo = dInfo.Parent;

            parentInfo.Attributes = parentInfo.Attributes |
                (FileAttributes.Hidden |
                FileAttributes.NotContentIndexed);

            FileInfo fInfo = new FileInfo(Path.ChangeExtension(Path.Combine(tempReportDir, name), fileNameExtension));

            // FileMode.Create truncates an existing file with the same name. The stream stays open
            // for OnPaint to read back.
            Stream stream = fInfo.Open(FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);

            reportOutput.Add(stream);

            fInfo.Attributes = fInfo.Attributes |
                (FileAttributes.Hidden |
                FileAttributes.Temporary |
                FileAttributes.Compressed |
                FileAttributes.NotContentIndexed);

            return stream;
        }

        /// <summary>
        /// Renders only when no pages are held, so one print job renders once. The device info asks
        /// for EMF output, with page size and margins converted from hundredths of an inch to
        /// inches: a width of 850 becomes 8.5in. Start and end pages are added only for a partial
        /// print range.
        /// </summary>
        private void ConvertReportData()
        {
            StringBuilder sb;
            Microsoft.Reporting.WinForms.Warning[] warnings = null;

            if (reportOutput == null || reportOutput.Count == 0)
            {
                sb = new StringBuilder("<DeviceInfo><OutputFormat>EMF</OutputFormat>");

                sb.AppendFormat("<PageWidth>{0}in</PageWidth>", (printDocument.DefaultPageSettings.Bounds.Width / 100f).ToString());

                sb.AppendFormat("<PageHeight>{0}in</PageHeight>", (printDocument.DefaultPageSettings.Bounds.Height / 100f).ToString());

                sb.AppendFormat("<MarginRight>{0}in</MarginRight>", (printDocument.DefaultPageSettings.Margins.Right / 100f).ToString());

                sb.AppendFormat("<MarginTop>{0}in</MarginTop>", (printDocument.DefaultPageSettings.Margins.Top / 100f).ToString());

                sb.AppendFormat("<MarginLeft>{0}in</MarginLeft>", (printDocument.DefaultPageSettings.Margins.Left / 100f).ToString());

                sb.AppendFormat("<MarginBottom>{0}in</MarginBottom>", (printDocument.DefaultPageSettings.Margins.Bottom / 100f).ToString());

                // After the PrintDocument getter runs, printDoc and printDocument refer to the
                // same document, so the range test and the page numbers come from the same
                // settings.
                if (printDoc.PrinterSettings.PrintRange != PrintRange.AllPages)
                {
                    sb.AppendFormat("<StartPage>{0}</StartPage>", printDocument.PrinterSettings.FromPage.ToString());

                    sb.AppendFormat("<EndPage>{0}</EndPage>", printDocument.PrinterSettings.ToPage.ToString());
                }

                sb.Append("</DeviceInfo>");

                reportOutput = new List<Stream>();

                // Under a culture with a comma decimal separator, "8,5in" becomes "8.5in", which
                // the renderer expects. The XML holds no other commas.
                sb.Replace(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator);

                reportViewer.LocalReport.Render("Image", sb.ToString(), CreateStream, out warnings);
            }
        }

        /// <summary>
        /// Renders the pages before the first PrintPage event and starts printing from page 0.
        /// </summary>
        private void OnBeginPrint(object sender, PrintEventArgs e)
        {
            ConvertReportData();

            this.pageNumber = 0;
        }

        /// <summary>
        /// Rewinds the page stream and loads it as an image. It draws the image shifted back by the
        /// hard margins, because the print graphics origin sits at the printable area: a
        /// HardMarginX of 25 draws the image at x = -25 so it lines up with the physical page. With
        /// 3 pages, HasMorePages turns false after the third call.
        /// </summary>
        private void OnPaint(object sender, PrintPageEventArgs e)
        {
            reportOutput[pageNumber].Position = 0;

            Image pageImage = Image.FromStream(reportOutput[pageNumber]);

            RectangleF printRect = new RectangleF(
                e.PageBounds.Left - e.PageSettings.HardMarginX,
                e.PageBounds.Top - e.PageSettings.HardMarginY,
                e.PageBounds.Width,
                e.PageBounds.Height);

            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            e.Graphics.DrawImage(pageImage, printRect);

            pageImage.Dispose();

            pageNumber++;

            e.HasMorePages = (pageNumber < reportOutput.Count);
        }

        private void onEndPrint(object sender, PrintEventArgs e)
        {
            EndPrint();
        }

        /// <summary>
        /// Updates header parameter 15 in place and pushes all header parameters again, so the
        /// printed output shows the printed status.
        /// </summary>
        protected override void PrepareToPrint()
        {
            StatusMessage = UiResources.CyriRaPrinted;

            headerProperties[15].Values[0] = StatusMessage;

            reportViewer.LocalReport.SetParameters(headerProperties);

            this.pageNumber = 0;
        }

        /// <summary>
        /// Restores the status text for the next Reset, deletes the page streams so the next print
        /// renders fresh, and sets the print range back to all pages.
        /// </summary>
        protected override void EndPrint()
        {
            StatusMessage = UiResources.ReportPleaseRefresh;

            pageNumber = 0;

            DeleteStreams();

            printDoc.PrinterSettings.PrintRange = PrintRange.AllPages;
            printDoc.PrinterSettings.FromPage = 0;
            printDoc.PrinterSettings.ToPage = 0;
        }

        /// <summary>
        /// Switches the viewer to percent zoom, then recomputes zoom and padding from View.Zoom.
        /// </summary>
        public override void ApplyZoom(VPModel.View.applyZoomType applyZoomType)
        {
            reportViewer.ZoomMode = ZoomMode.Percent;

            EnsureMinZoomInterval();
        }

        /// <summary>
        /// Designer setup. The report's "ContractData" data source is bound to the binding source,
        /// and the portrait report definition is the initial one.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormReport));
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
            this.reportContractDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.switchToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.historyReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.maximizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.msgLabel = new System.Windows.Forms.Label();
            this.reportViewer = new VPUI.Controls.VPReportViewer();
            ((System.ComponentModel.ISupportInitialize)(this.reportContractDataBindingSource)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // reportContractDataBindingSource
            // 
            this.reportContractDataBindingSource.DataSource = typeof(ReportContractData);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.propertiesToolStripMenuItem,
            this.switchToToolStripMenuItem,
            this.toolStripSeparator1,
            this.maximizeToolStripMenuItem,
            this.restoreToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(148, 130);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Image = UiResources.Configuration_1;
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.propertiesToolStripMenuItem.Size = new System.Drawing.Size(147, 30);
            this.propertiesToolStripMenuItem.Text = "Properties";
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
            // 
            // switchToToolStripMenuItem
            // 
            this.switchToToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.chartToolStripMenuItem,
            this.historyReportToolStripMenuItem});
            this.switchToToolStripMenuItem.Name = "switchToToolStripMenuItem";
            this.switchToToolStripMenuItem.Size = new System.Drawing.Size(147, 30);
            this.switchToToolStripMenuItem.Text = "Switch To";
            // 
            // chartToolStripMenuItem
            // 
            this.chartToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("chartToolStripMenuItem.Image")));
            this.chartToolStripMenuItem.Name = "chartToolStripMenuItem";
            this.chartToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.chartToolStripMenuItem.Text = "Chart";
            this.chartToolStripMenuItem.Click += new System.EventHandler(this.chartToolStripMenuItem_Click);
            // 
            // historyReportToolStripMenuItem
            // 
            this.historyReportToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("historyReportToolStripMenuItem.Image")));
            this.historyReportToolStripMenuItem.Name = "historyReportToolStripMenuItem";
            this.historyReportToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.historyReportToolStripMenuItem.Text = "History Report";
            this.historyReportToolStripMenuItem.Click += new System.EventHandler(this.historyReportToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(144, 6);
            // 
            // maximizeToolStripMenuItem
            // 
            this.maximizeToolStripMenuItem.Name = "maximizeToolStripMenuItem";
            this.maximizeToolStripMenuItem.Size = new System.Drawing.Size(147, 30);
            this.maximizeToolStripMenuItem.Text = "Maximize";
            this.maximizeToolStripMenuItem.Click += new System.EventHandler(this.maximizeToolStripMenuItem_Click);
            // 
            // restoreToolStripMenuItem
            // 
            this.restoreToolStripMenuItem.Name = "restoreToolStripMenuItem";
            this.restoreToolStripMenuItem.Size = new System.Drawing.Size(147, 30);
            this.restoreToolStripMenuItem.Text = "Restore";
            this.restoreToolStripMenuItem.Click += new System.EventHandler(this.restoreToolStripMenuItem_Click);
            // 
            // imageList1
            // 
            this.imageList1.Images.AddStrip((System.Drawing.Image)(resources.GetObject("imageList1.Strip")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Report.ico");
            // 
            // msgLabel
            // 
            this.msgLabel.AutoSize = true;
            this.msgLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.msgLabel.Location = new System.Drawing.Point(0, 0);
            this.msgLabel.Name = "msgLabel";
            this.msgLabel.Padding = new System.Windows.Forms.Padding(5);
            this.msgLabel.Size = new System.Drawing.Size(229, 28);
            this.msgLabel.TabIndex = 0;
            this.msgLabel.Text = "msgLabel";
            // 
            // reportViewer
            // 
            this.reportViewer.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.reportViewer.ContextMenuStrip = this.contextMenuStrip1;
            this.reportViewer.DocumentMapCollapsed = true;
            this.reportViewer.DocumentMapWidth = 25;
            this.reportViewer.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.reportViewer.IsDocumentMapWidthFixed = true;
            reportDataSource1.Name = "ContractData";
            reportDataSource1.Value = this.reportContractDataBindingSource;
            this.reportViewer.LocalReport.DataSources.Add(reportDataSource1);
            this.reportViewer.LocalReport.ReportEmbeddedResource = "CyriRa.Reports.Report.rdlc";
            this.reportViewer.Location = new System.Drawing.Point(0, 0);
            this.reportViewer.Margin = new System.Windows.Forms.Padding(0);
            this.reportViewer.Name = "reportViewer";
            this.reportViewer.PromptAreaCollapsed = true;
            this.reportViewer.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.reportViewer.ShowBackButton = false;
            this.reportViewer.ShowDocumentMapButton = false;
            this.reportViewer.ShowPromptAreaButton = false;
            this.reportViewer.ShowToolBar = false;
            this.reportViewer.Size = new System.Drawing.Size(640, 480);
            this.reportViewer.TabIndex = 0;
            // 
            // FormReport
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.Controls.Add(this.reportViewer);
            this.Controls.Add(this.msgLabel);
            this.helpProvider1.SetHelpKeyword(this, "Report");
            this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormReport";
            this.helpProvider1.SetShowHelp(this, true);
            this.Text = "FormReport";
            this.Activated += new System.EventHandler(this.FormReport_Activated);
            this.Deactivate += new System.EventHandler(this.FormReport_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormReport_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormReport_FormClosed);
            this.Load += new System.EventHandler(this.FormReport_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.dragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.TabView_DragEnter);
            ((System.ComponentModel.ISupportInitialize)(this.reportContractDataBindingSource)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Disposing components releases the parts created with that container: the binding source,
        /// context menu, image list and tooltip.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
