/*
 * Part of the main form that turns a license state into the status-strip license button, its
 * reminder tooltip and the license menu item. UpdateLicenseStatus chooses an icon, status text,
 * tooltip caption, tooltip body and tooltip image for the state, then passes them to
 * SetUpgradeButton and ShowStatusTip. RefreshLicenseButton compares the update service's version
 * with the running product version. It shows the support button when the update is newer and
 * stores that outcome in isDirty, which OnActivated reads to run CheckForUpgrade again. Hover,
 * menu and disposal handlers complete the class, along with path and accessor properties.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DataAccess;
using CyriRa.Properties;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListBar;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinTabbedMdi;
using Microsoft.Win32;
using VPHelper;
using Singletons;
using CyriRaMgr.SL.Slp;

namespace CyriRa
{
	/// <summary>
	/// Summary description for FormMain.
	/// </summary>
	public partial class FormMain : System.Windows.Forms.Form
	{
        public static FormMain Instance
        {
            get { return instance; }
            private set { instance = value; }
        }

        public string XmlPath
        {
            get { return statusText; }
            set { statusText = value; }
        }

        public string ExcelPath
        {
            get { return excelPath; }
            set { excelPath = value; }
        }

        internal WorkspaceTreeControl ActiveDocument
        {
            get { return activeDocument; }
        }

        internal MarketControl MarketControl
        {
            get { return marketControl; }
        }

        internal Infragistics.Win.UltraWinDock.DockableControlPane DocControlPaneExplorer
        {
            get { return dockPane; }
            set { dockPane = value; }
        }

        public static string HelpFileName
        {
            // Resolved against the executable's folder rather than the working directory, so the
            // help file is found wherever the process was started from.
            get { return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), UiResources.HelpFileDefault); }
        }

        private static string GetUserManualPath()
        {
            return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), UiResources.UserManualDefault);
        }

        /// <summary>
        /// Unknown states throw inside the try, so they reach HandleFatalError instead of the
        /// caller.
        /// </summary>
        private void UpdateLicenseStatus(LicenseDisplayState status)
        {
            System.Drawing.Bitmap symbol = null;
            string statusLicense = null;
            string captionLicenseInformation = null;
            string textLicenseInformation = null;
            Infragistics.Win.ToolTipImage licenseInfoImage = Infragistics.Win.ToolTipImage.Custom;
            // Only the Idle/activated branch turns the reminder icon off; every other state keeps
            // it on.
            bool enableReminderIcon = true;
            try
            {
                switch (status)
                {
                    case LicenseDisplayState.Idle:
                    case LicenseDisplayState.Active:
                        // Idle always shows the check symbol. Active shows it only when the user
                        // disabled the reminder and the license really is activated; otherwise
                        // Active falls to the warning branch.
                        if (status == LicenseDisplayState.Idle || (Properties.Settings.Default.ActivationReminderDisabled && LicenseMgr.Current.IsActivated))
                        {
                            symbol = UiResources.Symbol_Check;
                            statusLicense = UiResources.StatusLicenseActivated;
                            captionLicenseInformation = UiResources.ReminderCaptionApplicationLicenseInfo;
                            // Commercial licenses get a fixed maintenance text; trial licenses get
                            // the remaining-days text, e.g. 12 days formats the
                            // registration-period message with 12.
                            textLicenseInformation = LicenseMgr.Current.IsCommercial ? UiResources.ReminderTextApplicationMaintainLicense
                                                                                 : string.Format(UiResources.ReminderTextInRegistrationPeriod, LicenseMgr.Current.DaysUntilTrialExpiration);
                            licenseInfoImage = Infragistics.Win.ToolTipImage.Info;
                            enableReminderIcon = false;
                            this.licenseMenuItem.Enabled = true;
                        }
                        else
                        {
                            symbol = UiResources.Symbol_Warning;
                            // A positive day count selects the formatted "expires" text, e.g. 5
                            // gives the activation or registration message with 5; a count of 0 or
                            // below selects the "expires now" text.
                            statusLicense = 0 < LicenseMgr.Current.DaysUntilTrialExpiration ? string.Format(LicenseMgr.Current.IsCommercial ? UiResources.StatusActivationExpires
                                                                                                                         : UiResources.StatusRegistrationExpires,
                                                                                             LicenseMgr.Current.DaysUntilTrialExpiration)
                                                                             : LicenseMgr.Current.IsCommercial ? UiResources.StatusActivationExpiresNow
                                                                                                           : UiResources.StatusRegistrationExpiresNow;
                            // With days left, the caption is formatted with the product name and
                            // the day count. Otherwise it reuses the same "expires now" strings as
                            // the status text.
                            captionLicenseInformation = 0 < LicenseMgr.Current.DaysUntilTrialExpiration ? string.Format(LicenseMgr.Current.IsCommercial ? UiResources.ReminderCaptionActivationExpiresSoon
                                                                                                                                     : UiResources.ReminderCaptionRegistrationExpiresSoon,
                                                                                                         CyriRaMgr.Product.TargetProductName,
                                                                                                         LicenseMgr.Current.DaysUntilTrialExpiration)
                                                                                         : LicenseMgr.Current.IsCommercial ? UiResources.StatusActivationExpiresNow
                                                                                                                       : UiResources.StatusRegistrationExpiresNow;
                            // There are three outcomes: commercial and activated asks to activate
                            // soon with the product name, commercial but not activated asks to
                            // contact customer support, and non-commercial asks to contact support
                            // to register.
                            textLicenseInformation = LicenseMgr.Current.IsCommercial ? LicenseMgr.Current.IsActivated ? string.Format(UiResources.ReminderTextActivateSoon, CyriRaMgr.Product.TargetProductName)
                                                                                                              : UiResources.MsgPleaseContactCustomerSupport
                                                                                 : UiResources.MsgPleaseContactSupportToRegister;
                            licenseInfoImage = Infragistics.Win.ToolTipImage.Warning;
                        }
                        break;
                    case LicenseDisplayState.Finished:
                        // Forces the status label into view, so an expired license is always shown
                        // to the user.
                        this.ShowLicenseMenu();
                        symbol = UiResources.Symbol_Restricted;
                        statusLicense = LicenseMgr.Current.IsCommercial ? UiResources.StatusLicenseExpired
                                                                    : UiResources.StatusRegistrationExpired;
                        captionLicenseInformation = string.Format(LicenseMgr.Current.IsCommercial ? UiResources.ReminderCaptionActivationExpired
                                                                                              : UiResources.ReminderCaptionRegistrationExpired,
                                                                  CyriRaMgr.Product.TargetProductName);
                        textLicenseInformation = string.Format(LicenseMgr.Current.IsCommercial ? UiResources.ReminderTextApplicationLicenseExpired
                                                                                           : UiResources.MsgPleaseContactSupportToRegister,
                                                               CyriRaMgr.Product.TargetProductName);
                        licenseInfoImage = Infragistics.Win.ToolTipImage.Error;
                        break;
                    case LicenseDisplayState.Error:
                        this.ShowLicenseMenu();
                        symbol = UiResources.Symbol_Error;
                        statusLicense = UiResources.StatusNoLicense;
                        captionLicenseInformation = string.Format(UiResources.ReminderCaptionActivationPrompt, CyriRaMgr.Product.TargetProductName);
                        textLicenseInformation = UiResources.MsgPleaseContactCustomerSupport;
                        licenseInfoImage = Infragistics.Win.ToolTipImage.Error;
                        break;
                    default:
                        // Throwing here reaches the catch below rather than the caller.
                        throw new ApplicationException(status.ToString());
                }
            }
            catch (Exception ex)
            {
                // The method does not return after a handled error. The lines below still run with
                // whatever values were assigned before the exception, which may still be null.
                HandleFatalError(ex);
            }

            // The button is made visible for every state, including after an error.
            this.licenseButton.Visible = true;
            SetUpgradeButton(symbol, statusLicense);
            ShowStatusTip(captionLicenseInformation, textLicenseInformation, licenseInfoImage, enableReminderIcon);
        }

        private void RefreshLicenseButton()
        {
            CyriRaMgr.AppMgr.ProductUpdateInfo updateInfo = CyriRaMgr.AppMgr.Instance.CheckForUpdate();
            // System.Version compares component by component, so an upgrade version of 2.10.0
            // counts as newer than 2.9.5, whereas a plain string comparison would rank it lower. A
            // version string that System.Version cannot parse throws here.
            bool showUpdateInfo = updateInfo != null && new Version(updateInfo.UpgradeVersion) > new Version(Application.ProductVersion);
            this.supportButton.Visible = showUpdateInfo;
            // Remembering the result lets OnActivated repeat the upgrade check each time the form
            // is activated while a newer version exists.
            this.isDirty = showUpdateInfo;
            if (showUpdateInfo)
            {
                this.CheckForUpgrade();
            }
        }

        private void ShowLicenseMenu()
        {
            // UpdateStatusStripVisibility runs only when the label is hidden, and the label and
            // menu check mark are set afterwards, so that call cannot undo them.
            if (!this.statusLabel.Visible)
            {
                this.UpdateStatusStripVisibility();
                this.licenseMenuItem.Checked = this.statusLabel.Visible = true;
            }
            // The menu item is disabled while the label shows, which stops the user from hiding
            // the license status again.
            this.licenseMenuItem.Enabled = !this.statusLabel.Visible;
        }

        internal void OpenPrivacyStatement()
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = UiResources.PrivacyStatementUrl;
            // Disposing the Process object releases only its handle; the program that was started
            // keeps running.
            using (Process process = new Process())
            {
                process.StartInfo = startInfo;
                process.Start();
            }
        }

        private void ShowToolTipForItem(Infragistics.Win.UltraWinToolTip.UltraToolTipManager toolTipManager, ToolStripItem item)
        {
            // Nothing is shown when this manager has no tooltip registered for the status strip.
            if (toolTipManager.GetUltraToolTip(this.statusStrip) == null)
            {
                return;
            }
            Point location = item.Bounds.Location;
            // Item bounds are in status-strip coordinates. Adding the content rectangle's offset
            // and converting with PointToScreen places the tip at the item's content on screen.
            location.Offset(item.ContentRectangle.Location);
            toolTipManager.ShowToolTip(this.statusStrip, this.statusStrip.PointToScreen(location));
            // The manager is left disabled after showing the tip once.
            toolTipManager.Enabled = false;
        }

        private void HandleToolButtonHover(object sender, EventArgs e)
        {
            Rectangle bounds = this.licenseButton.Bounds;
            // Each button is tested on its own against the current cursor position, so each uses
            // its own tooltip manager.
            if (bounds.Contains(this.statusStrip.PointToClient(Cursor.Position)))
            {
                ShowToolTipForItem(this.licenseTipManager, this.licenseButton);
            }
            bounds = this.supportButton.Bounds;
            if (bounds.Contains(this.statusStrip.PointToClient(Cursor.Position)))
            {
                ShowToolTipForItem(this.secondaryToolTipManager, this.supportButton);
            }
        }

        private void OnNavigateClick(object sender, EventArgs e)
        {
            // ActiveDocument is used without a null check, so this handler needs an open workspace
            // document.
            this.ActiveDocument.ExportWorkspaceToFile();
        }

        private void OnRefreshClick(object sender, EventArgs e)
        {
            // Same precondition as export: an active workspace document must exist.
            this.ActiveDocument.ImportWorkspace();
        }

        private void OnActivated(object sender, EventArgs e)
        {
            // isDirty is set by RefreshLicenseButton only when a newer version was found.
            if (this.isDirty)
            {
                this.CheckForUpgrade();
            }
        }

        protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit dispose; base.Dispose runs in
			// both paths.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
    }
}
