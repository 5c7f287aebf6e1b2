/*
 * Handles licensing for the main form: startup activation, periodic renewal on a background timer,
 * menu enabling, and license and upgrade tooltips in the status strip. InitializeLicense runs
 * during splash-screen startup. It renews or verifies the license, falls back to the activation
 * dialog, and then starts the renewal timer. The timer callback runs off the UI thread, so
 * RefreshLicenseState marshals itself onto the form's thread before it touches controls.
 * Exceptions from most entry points go to HandleFatalError, which logs, shows the error and ends
 * the process. SortTabs is a separate in-place quicksort for MDI tabs.
 */
using System;

using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Security.Permissions;

using System.Xml.Serialization;
using System.ServiceModel;
using CyriRa.Properties;

using Utility;
using Utility.Logging;

using VPUI;
using VPHelper;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using System.Diagnostics;
using Infragistics.Win.UltraWinToolTip;
using CyriRaMgr;


using Infragistics.Win.UltraWinTabbedMdi;
using CyriRaMgr.SL.Slp;
using Singletons;
using Settings = CyriRa.Properties.Settings;

namespace CyriRa
{
    /// <summary>
    /// Main application form.
    /// </summary>
    public partial class FormMain : Form
    {
        /// <summary>
        /// Sorts tabs[left..right] in place with a recursive quicksort that uses tabs[left] as the
        /// pivot. Each key is the tab text followed by the view's ordinal, zero-padded to six
        /// digits, so tabs with equal text order by ordinal. For example, "Chart" with ordinal 42
        /// gives the key "Chart000042", which comes before "Chart000107".
        /// </summary>
        private void SortTabs(MdiTab[] tabs, int left, int right)
        {
            // A range of zero or one element is already sorted, which ends the recursion.
            if (left < right)
            {
                int i = left + 1;
                MdiTab pivot = tabs[left];
                TabView pivotView = tabs[left].Form as TabView;
                int j = right;

                while (i <= j)
                {
                    TabView iView = tabs[i].Form as TabView;
                    TabView jView = tabs[j].Form as TabView;
                    // Moves i right past every key less than or equal to the pivot. Equal keys
                    // therefore stay on the left side. The view is reloaded only while i is still
                    // a valid index.
                    while (
                        (i <= j) && string.Compare(
                            tabs[i].Text + iView.View.Ordinal.ToString("D6"),
                            pivot.Text + pivotView.View.Ordinal.ToString("D6")) <= 0
                    )
                    {
                        i++;
                        if (i <= tabs.Length - 1)
                            iView = tabs[i].Form as TabView;
                    }
                    // Moves j left past every key greater than the pivot.
                    while (
                        (i <= j) && string.Compare(
                            tabs[j].Text + jView.View.Ordinal.ToString("D6"),
                            pivot.Text + pivotView.View.Ordinal.ToString("D6")) > 0
                    )
                    {
                        j--;
                        if (j >= 0)
                            jView = tabs[j].Form as TabView;
                    }
                    // Swaps an out-of-place pair. It then steps both cursors and reloads their
                    // views so the next scan compares the new elements.
                    if (i < j)
                    {
                        var tmp = tabs[i];
                        tabs[i] = tabs[j];
                        tabs[j] = tmp;
                        i++;
                        j--;
                        iView = tabs[i].Form as TabView;
                        jView = tabs[j].Form as TabView;
                    }
                }

                // j now marks the last element that is not greater than the pivot. Swapping the
                // pivot into that slot leaves it in its final position, and the two sides are then
                // sorted on their own.
                MdiTab contents = tabs[left];
                tabs[left] = tabs[j];
                tabs[j] = contents;

                SortTabs(tabs, left, j - 1);
                SortTabs(tabs, j + 1, right);
            }
        }

        /// <summary>
        /// A non-Valid result ends the process with exit code -1. Only the Invalid status shows a
        /// message first; any other non-Valid status exits silently.
        /// </summary>
        private static void ActivateOnStartup()
        {
            try
            {
                LicenseMgr.ActivationStatus actResult = LicenseMgr.Current.ShowActivationDialog(false, Instance);

                if (actResult != LicenseMgr.ActivationStatus.Valid)
                {
                    if (actResult == LicenseMgr.ActivationStatus.Invalid)
                    {
                        MessageBox.Show(string.Format(UiResources.FmtContactCustomerSupport, string.Format(UiResources.MsgInvalidLicense, GaldaZa.Utility.ProductName), UiResources.MsgPleaseContactCustomerSupport), GaldaZa.Utility.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    Environment.Exit(-1);
                }
            }
            catch (Exception e)
            {
                HandleFatalError(e);
            }
        }

        private void InitializeLicense()
        {
            try
            {
                // Resets the activity timestamp before any license work starts.
                lastActivityTime = DateTime.Now;
                // When a reminder is due the license is renewed online. Otherwise it is only
                // verified locally.
                if (ActivationReminderDue)
                {
                    SetSplashStatus("Checking license...");
                    Trace.WriteLine("Renewing license");
                    LicenseMgr.Current.RenewCurrentLicense(Instance);
                    SetSplashStatus("Loading...");
                }
                else
                {
                    try
                    {
                        // If verification throws, the splash is closed so the activation dialog is
                        // not hidden behind it, and it is shown again afterwards.
                        // ActivateOnStartup exits the process unless activation comes back Valid.
                        LicenseMgr.Current.VerifyLicense();
                    }
                    catch
                    {
                        CloseSplash();
                        ActivateOnStartup();
                        ShowSplash();
                    }
                }

                // Set product title
                VPUI.UI.ProductTitle = CyriRaMgr.AppMgr.Instance.GetProductTitle();

                // The timer starts only after a successful renewal or verification path, because
                // HandleFatalError exits on any exception before this point.
                StartRenewalTimer();
            }
            catch (Exception e)
            {
                HandleFatalError(e);
            }
        }

        /// <summary>
        /// Due time and period are both the activation interval, so the first check happens one
        /// interval after startup, not immediately. Keeping the timer in the static field keeps it
        /// referenced for as long as the field holds it.
        /// </summary>
        private static void StartRenewalTimer()
        {
            TimeSpan licenseCheckInterval = LicenseMgr.GetActivationInterval();
            backgroundTimer = new System.Threading.Timer(new TimerCallback(OnRenewalTimer), null, licenseCheckInterval, licenseCheckInterval);
        }

        /// <summary>
        /// Runs on a thread-pool thread. Each run is logged under its own "License Check" scope.
        /// Renewal failures are logged instead of exiting, and the license state shown in the UI is
        /// refreshed.
        /// </summary>
        private static void OnRenewalTimer(object state)
        {
            using (LogOpener logOpener = AMLogger.Current.Open("License Check"))
            {
                try
                {
                    if (LicenseMgr.Current.AutoRenewEnabled)
                    {
                        LicenseMgr.Current.RenewCurrentLicense(Instance);
                    }
                }
                catch (Exception e)
                {
                    AMLogger.Current.Error(e, "CheckActivation");
                    Instance.RefreshLicenseState();
                }
            }
        }

        /// <summary>
        /// Environment.Exit ends the process, so callers that return a value after this call only
        /// do so to satisfy the compiler.
        /// </summary>
        internal static void HandleFatalError(Exception e)
        {
            AMLogger.Current.Error(e, "Unhandled Exception");
            string msg = string.Format(UiResources.FmtContactCustomerSupport, e.ToString(), UiResources.MsgPleaseContactCustomerSupport);
            CloseSplash();
            DialogResult result = MessageBox.Show(msg, GaldaZa.Utility.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            Environment.Exit(-1);
        }

        /// <summary>
        /// Not expired gives false. Expired, activated and with reminders disabled in settings
        /// gives true. Any other expired case is true only when the license does not match the
        /// product version.
        /// </summary>
        private static bool ActivationReminderDue
        {
            get
            {
                try
                {
                    bool ret = false;

                    if (!LicenseMgr.Current.IsLicenseExpired)
                    {
                        ret = false;
                    }
                    else if (LicenseMgr.Current.IsActivated && Settings.Default.ActivationReminderDisabled)
                    {
                        ret = true;
                    }
                    else
                    {
                        ret = !LicenseMgr.Current.MatchesProductVersion();
                    }

                    return ret;
                }
                catch (Exception e)
                {
                    HandleFatalError(e);
                    return false;
                }
            }
        }

        /// <summary>
        /// Does nothing while background tasks are busy. Only Valid and Invalid results act; any
        /// other status returns quietly.
        /// </summary>
        private void RunActivation(bool register, IWin32Window owner)
        {
            try
            {
                if (!CyriRaMgr.BackgroundTaskList.Instance.IsBusy)
                {
                    // Pumps pending messages so the form repaints before the modal activation
                    // dialog opens.
                    Application.DoEvents();
                    LicenseMgr.ActivationStatus actResult = LicenseMgr.Current.ShowActivationDialog(register, owner);

                    // After a valid activation, the product name is refreshed before the license
                    // state and title are redrawn, and then the application restarts to apply the
                    // new license.
                    if (actResult == LicenseMgr.ActivationStatus.Valid)
                    {
                        (owner as Control).Refresh();
                        GaldaZa.Utility.ProductName = CyriRaMgr.AppMgr.Instance.GetProductTitle();
                        RefreshLicenseState();
                        RestartApp();
                    }
                    else if (actResult == LicenseMgr.ActivationStatus.Invalid)
                    {
                        CloseSplash();
                        DialogResult result = MessageBox.Show(string.Format(UiResources.FmtContactCustomerSupport, string.Format(UiResources.MsgInvalidLicense, GaldaZa.Utility.ProductName), UiResources.MsgPleaseContactCustomerSupport), GaldaZa.Utility.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception e)
            {
                HandleFatalError(e);
            }
        }

        /// <summary>
        /// Menu-state handler: activation is offered only when the active document has no running
        /// operation and no background task is busy.
        /// </summary>
        private void UpdateActivateMenu(object sender, System.EventArgs e)
        {
            activateMenuItem.Enabled = activeDocument.ActiveOperation == null && !CyriRaMgr.BackgroundTaskList.Instance.IsBusy;
        }

        private void UpdateRegisterMenus(object sender, System.EventArgs e)
        {
            registerMenuItem.Enabled = IsRenderingComplete && (activeDocument.ActiveOperation == null) && !CyriRaMgr.BackgroundTaskList.Instance.IsBusy;
			
			// Professional features need both a commercial and a professional license. The
			// background-tasks item is hidden otherwise, and its final Enabled value also requires
			// this.
			bool isProfessional = LicenseMgr.Current.IsCommercial && LicenseMgr.Current.IsProfessional;

			backgroundTasksMenuItem.Enabled = IsRenderingComplete && (activeDocument.ActiveOperation == null) && !CyriRaMgr.BackgroundTaskList.Instance.IsBusy;
			backgroundTasksMenuItem.Visible = isProfessional;
			backgroundTasksMenuItem.Enabled = isProfessional && IsRenderingComplete && (activeDocument.ActiveOperation == null) && !CyriRaMgr.BackgroundTaskList.Instance.IsBusy;
        }

        private void OnActivateClick(object sender, EventArgs e)
        {            
            if (activeDocument.ActiveOperation == null)
            {
                RunActivation(false, this);
            }
        }

        /// <summary>
        /// Renew needs rendering complete, no active operation and an idle task list. The feature
        /// item is also shown and enabled only for professional licenses.
        /// </summary>
        private void UpdateRenewMenus(object sender, System.EventArgs e)
        {
            renewMenuItem.Enabled = IsRenderingComplete && (activeDocument.ActiveOperation == null) && !CyriRaMgr.BackgroundTaskList.Instance.IsBusy;
			
			bool isProfessional = LicenseMgr.Current.IsCommercial && LicenseMgr.Current.IsProfessional;
			featureMenuItem.Visible = isProfessional;

			featureMenuItem.Enabled = isProfessional && (activeDocument.ActiveOperation == null) && IsRenderingComplete && !CyriRaMgr.BackgroundTaskList.Instance.IsBusy;
        }

        private void OnLicenseClick(object sender, EventArgs e)
        {
            RunActivation(false, this);
        }

        private void OnRegisterClick(object sender, EventArgs e)
        {
            RunActivation(true, this);
        }
        
        /// <summary>
        /// Expired is checked before invalid, so an expired license reports the Finished state. An
        /// invalid one keeps the default Error state. On failure the title is refreshed, an owned
        /// error box is shown, and the status display is updated; the return value tells the caller
        /// whether to proceed.
        /// </summary>
        public bool ValidateLicenseStatus()
        {
            bool valid = false;
            try
            {
                string message = null;
                LicenseDisplayState displayState = LicenseDisplayState.Error;
                string productDescription = GetProductDescription();
                if (LicenseMgr.Current.IsLicenseExpired)
                {
                    message = string.Format(UiResources.FmtContactCustomerSupport, string.Format(UiResources.MsgLicenseExpired, productDescription), UiResources.MsgPleaseContactCustomerSupport);
                    displayState = LicenseDisplayState.Finished;
                }
                else if (LicenseMgr.Current.IsLicenseInvalid)
                {
                    message = string.Format(UiResources.FmtContactCustomerSupport, string.Format(UiResources.MsgNoValidLicense, productDescription), UiResources.MsgPleaseContactCustomerSupport);
                }
                else
                {
                    valid = true;
                }

                if (! valid)
                {
                    SetTitle();
                    DialogResult result = MessageBox.Show(this, message, productDescription, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    UpdateLicenseStatus(displayState);
                }
            }
            catch (Exception e)
            {
                HandleFatalError(e);
            }

            return valid;
        }

        /// <summary>
        /// Callable from any thread: off the UI thread it re-invokes itself synchronously through
        /// Invoke. Unlike ValidateLicenseStatus, invalid is tested before expired here, so a
        /// license that is both shows Error.
        /// </summary>
        private void RefreshLicenseState()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(RefreshLicenseState));
            }
            else
            {
                try
                {
                    LayoutSuspender.Resume();
                    RedrawController.SetRedraw(false);
                    if (LicenseMgr.Current.IsLicenseInvalid)
                    {
                        UpdateLicenseStatus(LicenseDisplayState.Error);
                    }
                    else if (LicenseMgr.Current.IsLicenseExpired)
                    {                        
                        UpdateLicenseStatus(LicenseDisplayState.Finished);
                    }
                    else
                    {
                        UpdateLicenseStatus(LicenseDisplayState.Idle);
                    }
                }
                catch (Exception e )
                {
                    FormMain.HandleFatalError(e);
                }

                // Pumps messages around the title update and market control reset so the changed
                // status is painted at once.
                Application.DoEvents();
                SetTitle();
                marketControl.Reset();
                Application.DoEvents();
            }
        }

        /// <summary>
        /// The toolTip argument becomes the button's text, not a tooltip.
        /// </summary>
        private void SetUpgradeButton(Bitmap menuIcon, string toolTip)
        {
            licenseButton.Image = menuIcon;
            licenseButton.Text = toolTip;
        }

        #region License Button Tool Tip

        /// <summary>
        /// Title and message are format strings whose {0} receives the product description; for
        /// example, a title "{0} expired" becomes that description followed by " expired". The tip
        /// is always attached to the status strip but pops up only when the strip is visible and
        /// bShowToolTip is set.
        /// </summary>
        private void ShowStatusTip(string title, string message, ToolTipImage icon, bool bShowToolTip)
        {
            string toolTagText = GetProductDescription();
            string strTitle = string.Format(title, toolTagText);
            UltraToolTipInfo info = new UltraToolTipInfo(string.Format(message, toolTagText),
                                                           icon,
                                                           strTitle,
                                                           DefaultableBoolean.True);

            licenseTipManager.SetUltraToolTip(statusStrip, info);
            if (statusStrip.Visible && bShowToolTip)
            {
                ShowToolTipForItem(licenseTipManager, licenseButton);
            }
        }

        private void CheckForUpgrade()
        {
            // No upgrade tip while the session window is on screen.
            if (sessionHandle != null && sessionHandle.Visible)
                return;

            string title = "Update available";
            string text = supportButton.ToolTipText;
            ToolTipImage icon = ToolTipImage.Info;
            UltraToolTipInfo info = new UltraToolTipInfo(text, icon, title, DefaultableBoolean.True);
            secondaryToolTipManager.SetUltraToolTip(statusStrip, info);

            if (statusStrip.Visible)
            {
                string productName = new Version(ProductVersion).ToString(2);
                // The tip is shown again for a version not yet recorded, or when at least 20 hours
                // have passed since lastSaveTime. Saving the settings keeps the recorded version
                // across restarts.
                if (string.Compare(Settings.Default.NewVersionUpgrade, productName) != 0 || (DateTime.Now - this.lastSaveTime) >= TimeSpan.FromHours(20))
                {
                    this.lastSaveTime = DateTime.Now;
                    ShowToolTipForItem(secondaryToolTipManager, supportButton);
                    Settings.Default.NewVersionUpgrade = productName;
                    Settings.Default.Save();
                }
            }
        }

        #endregion
    }
}
