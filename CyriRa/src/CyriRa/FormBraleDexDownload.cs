using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinProgressBar;
using Infragistics.Win.UltraWinTabControl;
using VPHelper;
using VPModel;
using VPProv;
using TelmeVo;

namespace CyriRa
{
    public partial class FormBraleDexDownload : Form
    {
        // Download submit Web services wrapper and settings

        private SYRANIADataDownload dataDownloader;
        private ConfigSettingsModel settingsModel;

        private int progressStep;
        private int totalItemCount;
        private int completedItemCount;
        private int errorCountValue;
        private bool completionNotified;
        private int exchangeCount;
        private int activeExchangeCount;
        private System.Windows.Forms.Timer pollTimer;
        private static Task downloadTask;
        private System.Windows.Forms.Timer progressTimer;
        private int retryDelay;

        private IContainer components;
        private UltraLabel titleLabel;
        private UltraLabel subtitleLabel;
        private UltraLabel versionLabel;
        private UltraLabel exchangeLabel;
        private UltraLabel elapsedLabel;
        private UltraLabel speedLabel;
        private UltraLabel percentLabel;
        private UltraProgressBar downloadProgressBar;
        private UltraLabel progressLabel;
        private UltraLabel remainingLabel;
        private UltraLabel fileNameLabel;
        private UltraLabel detailLabel;
        private UltraLabel noticeLabel;
        private UltraLabel hintLabel;
        private UltraLabel captionLabel;
        private UltraLabel footerLabel;
        private UltraButton cancelButton;
        private UltraLabel warningLabel;
        private UltraPictureBox logoPictureBox;
        private UltraTabControl mainTabControl;
        private UltraTabSharedControlsPage sharedControlsPage;
        private UltraTabPageControl progressPage;
        private UltraTabPageControl initialPage;
        private UltraLabel emptyStateLabel;
        private UltraButton retryButton;
        private UltraLabel instructionLabel;
        private UltraTabPageControl progressTabPage;
        private UltraLabel bannerLabel;
        private UltraLabel dateLabel;
        private UltraLabel regionLabel;
        private UltraButton closeButton;
        private UltraTabPageControl completedTabPage;
        private UltraTextEditor clientIdEditor;
        private UltraTextEditor endDateEditor;
        private UltraButton browseButton;
        private UltraLabel headingLabel;
        private UltraLabel subheadingLabel;
        private UltraLabel footnoteLabel;
        private UltraTabPageControl pBarsPage;
        private UltraLabel summaryLabel;
        private UltraLabel statusLabel;
        private UltraButton startButton;
        private ColumnHeader exchangeColumn;
        private UltraLabel errorLabel;
        private CheckBox enabledCheckBox;
        private Label infoLabel;
        private UltraButton downloadButton;

        private string currentSymbolNameValue = "";
        private bool autoDownloadEnabled = true;

        // Differentiation by exchanges
        private List<string> exchangeNames = new List<string>();

        public FormBraleDexDownload()
        {
            InitializeComponent();

#if PBARLEVEL
            isWebServiceUnavailable = !CyriRaMgr.AppMgr.pbTIsActive(CyriRaMgr.AppMgr.Instance.PBar.TransactionLevelValueAdd);
#endif
            ConfigSettingsModel.ConfigSettingsSave += new ConfigSettingsModel.ConfigSettingsSaved(SaveUtilitySettings);

            UpdateProgressDisplay("Getting {0} BraleDex file list from XXX");

            string jsonSetting = CyriRaMgr.AppMgr.VPProperties.TODownloadUtilitySettings;

            bool bChooseExchange = false;

            localWebServiceWrapper = new SYRANIADataDownload();

            if (string.IsNullOrEmpty(jsonSetting))
                localConfigSettings = new ConfigSettingsModel();
            else
            {
                localConfigSettings = ConfigSettingsModel.FromJson(jsonSetting);

                if (!string.IsNullOrEmpty(localConfigSettings.ClientID))
                    if (!string.IsNullOrEmpty(localConfigSettings.Password))
                        if (localConfigSettings.Exchanges.Count > 0)
                            bChooseExchange = true;

            }

            enabledCheckBox.Checked = localConfigSettings.AllowDataTransferOnStartUp;

            if (bChooseExchange == true)
            {
                UpdateExchanges(localConfigSettings);
                if (DataMgr.Instance.AnyPBars() == false)
                    SelectTabPage(completedTabPage);

                else
                {

                    SelectTabPage(pBarsPage);
                    LoadExchangeCounts();

                }
            }
            else
            {
                clientIdEditor.Text = localConfigSettings.ClientID;
                endDateEditor.Text = localConfigSettings.Password;

                SelectTabPage(initialPage);

            }


        }

        private static bool isWebServiceUnavailable = false;
        private static string lastErrorMessage = "";

        private SYRANIADataDownload localWebServiceWrapper
        {
            get { return dataDownloader; }
            set { dataDownloader = value; }
        }

        private ConfigSettingsModel localConfigSettings
        {
            get { return settingsModel; }
            set { settingsModel = value; }
        }

        public static void UpdateExchanges(ConfigSettingsModel settings)
        {
            if (string.IsNullOrEmpty(settings.ClientID) || string.IsNullOrEmpty(settings.Password)) return;

            foreach (var item in CyriRaMgr.AppMgr.Instance.GetCategoryTypes().Values)
            {
                bool bLicensed = item.Categories.Values.OfType<Category>().Any(m => m.IsLicensed);
                switch (item.Name)
                {
                    case "United States"    : settings.isUSLicense        = (bLicensed || CyriRaMgr.AppMgr.Instance.IsAustraliaLicensed) ? item.IsAvailable : false;    break;
                    case "United Kingdom"   : settings.isUKLicense        = (bLicensed || CyriRaMgr.AppMgr.Instance.IsUKLicensed       ) ? item.IsAvailable : false;    break;
                    case "India"            : settings.isIndiaLicense     = (bLicensed || CyriRaMgr.AppMgr.Instance.IsIndiaLicensed    ) ? item.IsAvailable : false;    break;
                    case "Canada"           : settings.isCanadaLicense    = (bLicensed || CyriRaMgr.AppMgr.Instance.IsCanadaLicensed   ) ? item.IsAvailable : false;    break;
                }
            }

            if (settings.Exchanges.Count == 0)
                settings.AddExchanges();
            else
                settings.Exchanges.UpdateLicensed(settings);
        }

        private void LoadExchangeCounts()
        {
            {
                using (WaitCursor wc = new WaitCursor())
                {


                    try
                    {
                        List<ExchangeItem> licensedExchanges = new List<ExchangeItem>();

                        if (localConfigSettings.CurrentDownloadType == DownloadType.ThisMonthOnly)
                            licensedExchanges = localConfigSettings.Exchanges.Where(m => m.isLicensed() && m.IsFullReport).ToList();
                        else
                            licensedExchanges = localConfigSettings.Exchanges.Where(m => m.isLicensed()).ToList();

                        activeExchangeCount = localConfigSettings.Exchanges.Where(item => item.Queued).Count();

                        exchangeCount = licensedExchanges.Count();
                        if (exchangeCount > 0)
                        {
                            errorLabel.Visible = false;
                            summaryLabel.Visible = true;
                        }
                        else
                        {
                            errorLabel.Visible = true;
                            summaryLabel.Visible = false;
                        }
                        downloadButton.Visible = true;
                        lastErrorMessage = "";
                    }
                    catch (Exception ex)
                    {
                        Utility.Logging.Log.Error(ex, "at checkWebServices()");
                        downloadButton.Visible = false;
                        errorLabel.Visible = true;
                        summaryLabel.Visible = false;
                        if (ex is System.ServiceModel.FaultException)
                        {
                            lastErrorMessage = string.Format("{0}\r\nPlease check your settings for any additional information.", ex.Message);
                        }
                        else
                        {
                            lastErrorMessage = "Internal error connecting to service, please make sure you have an internet connection and that incorrect configuration settings are not causing the error.";
                        }
                    }

                    if (String.IsNullOrEmpty(lastErrorMessage) && exchangeCount > 0)
                    {
                        SelectTabPage(progressPage);
                        StartDownload(false);
                        return;
                    }

                    ShowDownloadResult();
                }
            }
        }

        private void ShowDownloadResult()
        {
            if (!String.IsNullOrEmpty(lastErrorMessage))
            {
                errorLabel.Text = lastErrorMessage;
                return;
            }


            if (exchangeCount > 0)
            {
                downloadButton.Text = "Download";
                summaryLabel.Text = string.Format("{0} {1} BraleDex file{2} will be downloaded{3}",
                              exchangeCount == 1 ? "a" : "",
                              exchangeCount,
                              exchangeCount == 1 ? "" : "s",
                              activeExchangeCount);
            }
        }

        private void StartDownload(bool c)
        {

            // Download the pick list from the web service

            localWebServiceWrapper.ProgressUpdate += new SYRANIADataDownload.WebServiceWrapperProgress(AccumulateProgress);
            localWebServiceWrapper.Completed    += new SYRANIADataDownload.WebServiceCompleted(HandleDownloadCompleted);

            List<ExchangeItem> exchanges = localConfigSettings.Exchanges;

            List<ExchangeItem> licensedExchanges = exchanges == null
                ? null
                : exchanges.Where(m => m.Success && m.isLicensed()).ToList();

            downloadTask = localWebServiceWrapper.DownloadDataAsync(DataMgr.Instance.BarManager, localConfigSettings.CurrentDownloadType, localConfigSettings, CyriRaMgr.AppMgr.Instance.GetBarsFile(CyriRaMgr.AppMgr.VPProperties.TODSDownloadFolderName), licensedExchanges);

            TransferInProgress = true;

            pollTimer = new System.Windows.Forms.Timer { Interval = 500 };
            pollTimer.Tick += UpdateTaskbarProgress;
            pollTimer.Start();
        }
    }
}
