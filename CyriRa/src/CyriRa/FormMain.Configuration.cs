/*
 * Runs the main window's startup and decides whether the process should stop before the window
 * ever shows. ShouldExitEarly handles one command-line option and reports whether the process must
 * end. FormMainLoad upgrades settings, may exit for a product update, then starts a background
 * startup task with ProgressChanged and FormMainLoadCompleted as its callbacks.
 * FormMainLoadCompleted returns to the UI thread, imports the download utility settings if none
 * are stored yet, removes the splash, and then either loads the workspace with licence reminders
 * or reports the failure. InitializeTimer and PeriodicCheck_Tick re-run the licence check about
 * once a day.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinListBar;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTree;

using Singletons;

using TelmeVo;
using Microsoft.Licensing;

using CyriRaMgr;
using CyriRaMgr.SL.Slp;
using CyriRaMgr.SL.Slp;
using VPHelper;
using VPModel;

using VPUI;
using GaldaZa;

using MDIT = Infragistics.Win.UltraWinTabbedMdi;
using DM = CyriRa.MarketControl;

namespace CyriRa
{
    /// <summary>
    /// This is the main form for the multiple document interface.  It looks
    /// much like Microsoft Money, especially when you group documents in
    /// tab groups.
    /// </summary>
    public partial class FormMain : Form
    {
        /// <summary>
        /// Called one time after user settings are upgraded.
        /// </summary>
        private static void LoadConfiguration()
        {
            // The upgrade runs only while UpgradeRequired is true; clearing and saving the flag
            // makes every later start skip this block.
            try
            {
                if (Properties.Settings.Default.UpgradeRequired == true)
                {
                    Trace.WriteLine(Localizer.GetString("TraceInformationUpgradingSettings",
                        Thread.CurrentThread.CurrentCulture, null,
                        typeof(Properties.Settings).ToString()));
                    // Upgrade copies the persisted user settings from the previous version, so
                    // earlier user values are migrated rather than dropped.
                    Properties.Settings.Default.Upgrade();
                    Properties.Settings.Default.UpgradeRequired = false;
                    Properties.Settings.Default.Save();
                }
            }
            catch (ConfigurationErrorsException e)
            {
                // A broken configuration file is logged, shown to the user, and then turned into
                // an AppMgrException. That exception leaves this method, because the general catch
                // below does not catch exceptions thrown from a sibling catch block.
                ExceptionHandler.HandleException(e, Localizer.GetString(
                    "ExceptionHandlerReportConfigurationErrors", null, null));
                // Walks down to the innermost ConfigurationErrorsException, so the file name and
                // message shown come from the deepest configuration error.
                for ( ; e.InnerException is ConfigurationErrorsException;
                    e = e.InnerException as ConfigurationErrorsException)
                {
                    // nop - just strip off all leading ConfigurationErrorsException
                }

                try
                {
                    UI.ShowError(e.Filename, e.BareMessage);
                }
                catch (Exception x)
                {
                    // If even showing the error fails, a different AppMgrException is thrown, so
                    // the caller can tell a failed report apart from a failed upgrade.
                    ExceptionHandler.HandleException(x, Localizer.GetString(
                        "ExceptionHandlerReportEncounterException", null, null));
                    throw new AppMgrException(Localizer.GetString(
                        "AppMgrExceptionFailedToInitializeDataSource"));
                }
                throw new AppMgrException(Localizer.GetString(
                    "AppMgrExceptionFailedToPerformUpgrade"));
            }
            catch (Exception x)
            {
                //No need to show this message to user, 
                //just log the exception. 
                //Settings.Load() can fail for invalid configuration settings
                //we can log and eat this exeception and user can reset these
                //settings if (s)he wants

                ExceptionHandler.HandleException(x, Localizer.GetString(
                    "ExceptionHandlerReportEncounterException", null, null));
            }
        }

        /// <summary>
        /// Conditional("DEBUG") removes every call to this method from builds that do not define
        /// DEBUG.
        /// </summary>
        [Conditional("DEBUG")]
        private static void CheckForConfigFile()
        {
            bool test = Utility.CommandLine.GetParam("CheckConfig") != null;
        }

        /// <summary>
        /// In DEBUG builds only, this can restore the download utility's settings file from a
        /// backup after asking the user; any failure is logged and reported, then startup
        /// continues.
        /// </summary>
        [Conditional("DEBUG")]
        private static void BackupJsonFile()
        {
#if DOWNLOADSETTINGS
            try
            {
                string sJSONFile = TODHelper.GetTODownloadUtilitySettingFileName();
                // The backup is looked up at the root of the current drive, not beside the
                // settings file.
                string sBackupJsonFile = @"\BraleDexDownload_Org.json";

                // Creates the settings folder so that the later copy into sJSONFile has a
                // directory to write into.
                if (!File.Exists(sJSONFile))
                {
                    var pth = Directory.CreateDirectory(Path.GetDirectoryName(sJSONFile));
                }

                if (File.Exists(sBackupJsonFile))
                {
                    var fIFO = new FileInfo(sBackupJsonFile);
                    var fIFI = new FileInfo(sJSONFile);

                    TimeSpan t1 = DateTime.Now.Subtract(fIFO.LastWriteTime);
                    // An offer is made only when the backup was last written more than 60 days ago
                    // and is newer than the current settings file.
                    if (t1.TotalDays > 60)
                    {
                        if (fIFO.LastWriteTime > fIFI.LastWriteTime)
                        {
                            if (MessageBox.Show(
                                    String.Format(
                                        "There is a Backup Json file - {0} - it was last updated on {1} and the Json file was created on {2}" +
                                        "\n\nDo you want to replace current the Json file - {3} - with this Backup Json file.",
                                        sBackupJsonFile, fIFO.LastWriteTime, fIFO.CreationTime, sJSONFile),
                                    "Confirm Replacement of Json file from Backup Json file",
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                    MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                            {
                                // Before overwriting, the current file is kept beside itself as
                                // <name>_Org.json. For example, a settings file named
                                // Settings.json is copied to Settings_Org.json.
                                String sBackupJsonFileOrg = Path.Combine(Path.GetDirectoryName(sJSONFile),
                                                                         Path.GetFileNameWithoutExtension(sJSONFile) +
                                                                         "_Org.json");

                                if (File.Exists(sJSONFile))
                                    FileHelper.Copy(sJSONFile, sBackupJsonFileOrg, true);

                                FileHelper.Copy(sBackupJsonFile, sJSONFile, true);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                string msg = "An exception was encountered while trying to replace Json file with Backup Json file before invoking BraleDex - Ensure you permissions to read/write files/folders in the files.";
                ExceptionHandler.HandleException(e, msg);

                // The splash is closed first so the error box is not hidden behind it.
                CloseSplash();
                var r =
                    MessageBox.Show(String.Format(
                        "{0}\n\nDetailed error message{1}\n\nClick OK to continue.", msg, e.Message),
                                    "Failed to retore Json file from Backup Json file- OK to contine", MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
            }
#endif
        }

        /// <summary>
        /// Checks the command-line switches in a fixed order and acts on the first one found, so
        /// only one option runs. A true result tells the caller to end the process at once.
        /// </summary>
        private static bool ShouldExitEarly()
        {
            // If a change was made that requires the application to exit, we will do that immediatly when this function is invoked.
            // No subsequent actions can be performed.
            if ((Utility.CommandLine.GetParam("Install") ?? Utility.CommandLine.GetParam("i")) != null)
            {
                // Install creates the data folder, help, registry entry and folder access. It runs
                // the VP8 update only when -VP8Update is also given, and then moves the stored
                // download time forward. Because this branch returns, a combined -Install
                // -VP8Update never reaches the separate update branch below.
                Directory.CreateDirectory(Shared.PathManager.Instance.TradeSharkCommonDocumentsDirectory);
                ProductDataDriverHelp.InstallHelp();
                CreateRegistryEntry();
                GrantDirectoryAccess();
                if (Utility.CommandLine.GetParam("VP8Update") != null)
                {
                    PerformVP8Update();
                }
                UpdateTODownloadUtilityConfigProperties();
                return true;
            }

            if ((Utility.CommandLine.GetParam("VP8Update") ?? Utility.CommandLine.GetParam("u")) != null)
            {
                PerformVP8Update();
                return true;
            }

            if ((Utility.CommandLine.GetParam("ProductDataDriverReset") ?? Utility.CommandLine.GetParam("r")) != null)
            {
                // Reset removes all application settings and product licences as well as resetting
                // help; -RemoveLicense below does only the licence part.
                AppMgr.RemoveAllSettings();
                LicenseHelper.RemoveProductLicenses();
                ProductDataDriverHelp.ResetHelp();
                return true;
            }

            if (Utility.CommandLine.GetParam("RemoveLicense") != null)
            {
                LicenseHelper.RemoveProductLicenses();
                return true;
            }

            if ((Utility.CommandLine.GetParam("LicenseInfo") ?? Utility.CommandLine.GetParam("l")) != null)
            {
                var result = MessageBox.Show(
                    Convert.ToString(LicenseHelper.CurrentLicense), @"License Information");
                return true;
            }

            return false;
        }

        /// <summary>
        /// Updates the download time stored in the TODownloadUtility settings.
        /// </summary>
        private static void UpdateTODownloadUtilityConfigProperties()
        {
            try
            {
                // When no download-utility settings are stored there is nothing to adjust, so the
                // method returns without change.
                string tODownloadUtilitySetting = AppMgr.VPProperties.TODownloadUtilitySettings;
                if (string.IsNullOrEmpty(tODownloadUtilitySetting))
                    return;

                // get the model from the VP settings.
                ConfigSettingsModel setting =
                    ConfigSettingsModel.FromJson(
                        tODownloadUtilitySetting);

                var lasttime = setting.DateToPullDataFrom;
                // Only a download time earlier than one month before today is changed. A stored
                // time three months back becomes exactly one month back, while one two weeks back
                // is left as it is. AddMonths clamps to the last day of a shorter month.
                if (lasttime >= DateTime.Today.AddMonths(-1))
                    return;

                ConfigSettingsModel cf = setting;
                cf.DateToPullDataFrom = DateTime.Today.AddMonths(-1);

                AppMgr.VPProperties.TODownloadUtilitySettings = cf.ToJson();
                // Unlike UpdateTODownloadUtility, this method saves VPProperties itself, because
                // it runs on the install path and the process exits right afterwards.
                AppMgr.VPProperties.Save();
            }
            catch (Exception e)
            {
                // Any failure, including unreadable JSON, is only logged, so an install still
                // completes.
                ExceptionHandler.HandleException(e, Localizer.GetString(
                    "ExceptionHandlerReportEncounterException", null, null));
            }
        }

        private static void PerformVP8Update()
        {
            Trace.WriteLine("Performing VP8 update.");
            AppMgr.Instance.PerformVP8Update();
        }

        private void PeriodicCheck_Tick(object sender, EventArgs e)
        {
            // Only the time of day is compared, so the licence is re-initialised on any tick that
            // falls later in the day than the time part of the stored value.
            if (DateTime.Now.TimeOfDay > lastActivityTime.TimeOfDay)
            {
                InitializeLicense();
            }
        }

        private void InitializeTimer()
        {
            refreshTimer = new System.Windows.Forms.Timer();
            refreshTimer.Tick += new EventHandler(PeriodicCheck_Tick);
            // One day is 86,400,000 milliseconds, which fits in the int Interval. The first tick
            // therefore comes a full day after Start, not at once.
            refreshTimer.Interval = (int) TimeSpan.FromDays(1).TotalMilliseconds;
            refreshTimer.Start();
        }

        /// <summary>
        /// Starts the application manager in the background.  Returns false when the application exits immediatly.
        /// </summary>
        private bool FormMainLoad()
        {
            // The wait cursor is reset to the default in FormMainLoadCompleted once the background
            // startup finishes.
            this.Cursor = Cursors.WaitCursor;
            CyriRaMgr.AppMgr.UpgradeSettings();

            // When CheckProductUpdate returns true, the application quits before any background
            // work starts. The false result tells the caller not to go on with loading.
            if (CheckProductUpdate())
            {
                Application.Exit();
                return false;
            }

            CheckDatabaseUpdate();

            // From here the startup continues on the background task. Progress is reported through
            // ProgressChanged, and the rest of the UI setup happens in FormMainLoadCompleted.
            CyriRaMgr.BackgroundTaskList.Instance.FirstBackgroudTask.StartAppMgrStartup(ProgressChanged, FormMainLoadCompleted);

            return true;
        }

        public static void UpdateTODownloadUtility()
        {
#if DOWNLOADSETTINGS
            try
            {
                // Importing happens only when no download-utility settings are stored yet, so
                // settings the user already has are never overwritten.
                if (String.IsNullOrWhiteSpace(AppMgr.VPProperties.TODownloadUtilitySettings))
                {
                    String sJsonFile = "BraleDexDownload.json";

                    String localAppSettingConfigPath = @"V:\Torrevo Research\ViewPlus\Data\BraleDex Download";
                    String userAppSettingConfigPath = @"M:\Torrevo Research\ViewPlus\Data\BraleDex Download";
                    String jsonPath = "";

                    // Two fixed folders are searched in order, and the first one that holds the
                    // JSON file wins. If neither holds it, jsonPath stays empty and nothing is
                    // imported.
                    if (File.Exists(Path.Combine(localAppSettingConfigPath, sJsonFile)))
                        jsonPath = Path.Combine(localAppSettingConfigPath, sJsonFile);
                    else if (File.Exists(Path.Combine(userAppSettingConfigPath, sJsonFile)))
                        jsonPath = Path.Combine(userAppSettingConfigPath, sJsonFile);

                    if (!String.IsNullOrWhiteSpace(jsonPath))
                    {
                        // get the model from the VPSettings file that was created when BraleDex program was installed.
                        ConfigSettingsModel oSettData = ConfigSettingsModel.FromJson(File.ReadAllText(jsonPath));
                        // Only the user ID, password and download time are copied from the file.
                        // Every other field starts from a new model and is then filled in by
                        // UpdateExchanges, ValidateIntradayInterval and the Daily download type.
                        ConfigSettingsModel cm = new ConfigSettingsModel();

                        cm.UserID = oSettData.UserID;
                        cm.PWD = oSettData.PWD;
                        cm.DownloadTime = oSettData.DownloadTime;

                        // Adding Exchange Name and Mapping logic
                        // Defaulting to All Exchanges on installation, until the user logsin and modifies the list.
                        FormBraleDexDownload.UpdateExchanges(cm);

                        TODHelper.ValidateIntradayInterval(cm.IntradayInterval, cm);
                        cm.DownloadType = DownloadType.Daily;

                        // Save the settings by serializing the construct and write it back to the VP settings
                        AppMgr.VPProperties.TODownloadUtilitySettings = cm.ToJson();
                    }
                }
            }
            catch (Exception e)
            {
                string msg = "Failed to update File Path and download settings for TO.";
                ExceptionHandler.HandleException(e, msg);
            }
#endif
        }

        /// <summary> Handles the RunWorkerCompleted event of the MainFormBackgroundWorker control. </summary>
        private void FormMainLoadCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Trace.WriteLine("Start method", "FormMainLoadCompleted");
            // The background task may call this method from a worker thread. It is posted back to
            // the UI thread with the same arguments, and the worker-thread call returns at once.
            if (this.InvokeRequired)
            {
                IAsyncResult result = this.BeginInvoke(new RunWorkerCompletedEventHandler(this.FormMainLoadCompleted),
                            new object[] {sender, e});
                return;
            }

            try
            {
                ClearStatus();
                HideProgress();

                this.Cursor = Cursors.Default;

                try
                {
                    // The download-settings import is wrapped in its own try, so a failure there
                    // is logged and startup still goes on to remove the splash and show the form.
                    if (String.IsNullOrEmpty(AppMgr.VPProperties.TODownloadUtilitySettings))
                    {
                        UpdateTODownloadUtility();
                    }

                    UpdateDownloadSettings();
                }
                catch (Exception se)
                {
                    ExceptionHandler.HandleException(se);
                }

                CloseSplash();
                // The splash reference is disposed and cleared after CloseSplash, so later code
                // cannot reuse a disposed splash.
                SplashForm splash = sessionHandle;
                if (splash != null)
                {
                    splash.Dispose();
                }
                sessionHandle = null;

                this.CenterToScreen();
                this.Opacity = 1d;
                // DoEvents lets the fade-in and repaint be processed before any message box below
                // blocks the UI.
                Application.DoEvents();

                // A cancelled startup shows an error and returns early, which also skips
                // RefreshLicenseButton.
                if (e.Cancelled)
                {
                    UI.ShowError(this, String.Format(
                        UiResources.CyriRaUnableToStart, System.Globalization.CultureInfo.CurrentUICulture.Name));
                    return;
                }

                // A null Result means the startup succeeded. Any other Result is treated as the
                // exception that stopped the startup.
                if (e.Result == null)
                {
                    ApplyDisplayRangeFromSettings();
                    marketControl.Startup();
                    activeDocument.Subscribe();

                    if (ValidateLicenseStatus())
                    {
                        // When EditionIsTimedLicense returns false, a non-commercial licence also
                        // gets a reminder to contact support, and the status shows Active.
                        // Otherwise the status shows Idle and no reminder appears.
                        if (LicenseMgr.Current.EditionIsTimedLicense(Properties.Settings.Default.ActivationReminderDays) == false)
                        {
                            if (LicenseMgr.Current.IsCommercial == false)
                            {
                                DialogResult r = UI.ShowMessage(this,
                                    String.Format(UiResources.FmtContactCustomerSupport,
                                                  UiResources.MsgRegistrationWillSoonExpire,
                                                  UiResources.MsgPleaseContactSupportToRegister),
                                    GetProductDescription(),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                            }
                            UpdateLicenseStatus(LicenseDisplayState.Active);
                        }
                        else
                        {
                            UpdateLicenseStatus(LicenseDisplayState.Idle);
                        }

                        // The startup workspace is loaded and the groups resized only when
                        // ValidateLicenseStatus passes.
                        activeDocument.LoadStartupWorkspace();
                        ResizeGroups();
                    }
                }
                else
                {
                    Exception exception1 = e.Result as Exception;

                    ExceptionHandler.HandleException(exception1);

                    // Only an exception whose exact type is ApplicationException is rethrown, and
                    // the outer catch shows it; subclasses fall through to the provider check.
                    if (exception1.GetType() == typeof(ApplicationException))
                        throw exception1;

                    // When there is no active provider, or it has no data, the user is sent to set
                    // up a new provider instead of seeing an initialisation error.
                    if (AppMgr.Instance.GetActiveProvider() == null ||
                        AppMgr.Instance.GetActiveProvider().HasData == false)
                    {
                        OnStatus(UiResources.CyriRaNoDataProvider);
                        ShowNewProviderForm();
                    }
                    else
                    {
                        UI.ShowError(this, String.Format(
                            UiResources.CyriRaUnableToInitialize, exception1));
                    }
                }

                // The licence button is refreshed after both a success and a handled failure, but
                // not after a cancelled start or a rethrown exception.
                RefreshLicenseButton();
            }
            catch (Exception x)
            {
                // This is the last guard for the whole completion handler. Any exception escaping
                // the steps above, including a rethrown ApplicationException, is shown to the user
                // here rather than leaving the UI thread unhandled.
                UI.ShowError(this, x);
            }
        }
    }
}
