/*
 * Keeps the download form's progress state and handles its buttons. AccumulateProgress adds each
 * callback's counts into properties. Their setters call UpdateProgressDisplay with a property name
 * only when the stored value changes, and also name derived values such as PrecentageCompleted
 * that depend on it. TransferInProgress drives the run: setting it true clears the remembered
 * message type and enables the cancel button. While it is false, ProgressText reports the
 * completedType of localWebServiceWrapper and shows that type's message once. StartCountdown runs
 * a one-second timer that counts down on the cancel button and then closes the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VPHelper;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using System.ServiceModel;
using CyneZaDataService = TelmeVo.PriviRio;
using TelmeVo;
using Utility.Helpers;

namespace CyriRa
{
    public partial class FormBraleDexDownload : Form
    {
        #region forced shutdown timer

        /// <summary>
        /// Starts the Completed Timer to automatically close the form after a certain time
        /// </summary>
        private void StartCountdown()
        {
            // The timer must be created on the UI thread, so a call from another thread posts
            // itself back with BeginInvoke and returns without waiting.
            if (InvokeRequired)
            {
                this.BeginInvoke(new Action(StartCountdown));
                
            }
            else
            {
                // Trace from 15: ticks one to sixteen show "Okay (15)" down to "Okay (0)" and
                // leave the field at -1. The seventeenth tick stops the timer and closes the form,
                // about 17 seconds after the start.
                retryDelay = 15;
                progressTimer = new System.Windows.Forms.Timer();
                progressTimer.Interval = 1000;
                progressTimer.Tick += new System.EventHandler(this.OnCountdownTick);
                progressTimer.Start();
                infoLabel.Visible = true;
            }
        }

        /// <summary>
        /// Counts down on the Cancel Button and closes the form when the count runs out
        /// </summary>
        private void OnCountdownTick(object sender, EventArgs e)
        {
            if (retryDelay < 0)
            {
                progressTimer.Stop();
                this.Close();
                return;
            }
            // The post-decrement shows the current value before lowering it, so the first tick
            // shows 15 and stores 14.
            cancelButton.Text = "Okay (" + retryDelay-- + ")";
        }
        #endregion


        /// <summary>
        /// Callback function for PriviRio
        /// </summary>
        /// <param name="data">Information about the progress of downloading data</param>
        void AccumulateProgress(DownloadProgressData data)
        {
            // A null or empty name keeps the previously shown symbol name.
            if (!string.IsNullOrEmpty(data.currentSymbolName))
            {
                CurrentSymbolName = data.currentSymbolName;
            }

            // Values are added, not assigned, so each callback carries increments. For example,
            // callbacks with 5 and then 3 processed symbols give 8. Each += goes through its
            // property setter, which raises updates only when the sum changes.
            CurrentSymbolProcessingCount += data.currentSymbolProcessingCount;
            TotalExchanges += data.totalExchanges;
            TotalSymbols += data.totalSymbols;
            ErrorCount += data.errorCount;
        }

        #region Properties

        public string EstimatedTimeOfCompletion
        {
            get
            {
                var strEst = string.Empty;
                // An estimate is computed only while completionNotified is set, at least one item
                // is done and a processing start time exists. Otherwise the result stays empty, or
                // is "Unknown" when the flag is clear.
                if (completionNotified)
                {
                    if (completedItemCount > 0)
                    {
                        if (localWebServiceWrapper.DateTimeOfSymbolsProcessingStart.HasValue)
                        {                            
                            strEst = TimeEstimateHelper.DetermineEstimatedTimeRemaining_String(TimeSpanOfSymbolProcessingProgress, totalItemCount, completedItemCount);
                        }
                    }
                }
                else
                {
                    strEst = "Unknown";
                }
                return strEst;
            }
            // The setter is empty, so assignments are ignored and the value is always computed.
            set { }
        }

        public string TextTimeSpanOfProgress
        {
            get
            {
                return TimeEstimateHelper.TimeSpanFormat(TimeSpanOfProgress);
            }
            set { }
        }
        public TimeSpan TimeSpanOfProgress
        {
            get
            {
                return localWebServiceWrapper.TimeSpanOfProgress;
            }
        }
        public TimeSpan TimeSpanOfSymbolProcessingProgress
        {
            get
            {
                // With no recorded processing start, no time span can be measured.
                if (localWebServiceWrapper.DateTimeOfSymbolsProcessingStart == null)
                {
                    return TimeSpan.Zero;
                }

                // While the flag is set, the span runs up to now. Otherwise it ends at the
                // recorded completion time, or is zero when none is recorded. The start's
                // DateTime.Now fallback is never used because a null start has already returned.
                if (completionNotified)
                {
                    return (DateTime.Now) - (localWebServiceWrapper.DateTimeOfSymbolsProcessingStart.GetValueOrDefault(DateTime.Now));

                }
                else if(localWebServiceWrapper.DateTimeOfCompletion != null)
                {
                    return ((localWebServiceWrapper.DateTimeOfCompletion.GetValueOrDefault(DateTime.Now)) - (localWebServiceWrapper.DateTimeOfSymbolsProcessingStart.GetValueOrDefault(DateTime.Now)));
                }
                else
                {
                    return TimeSpan.Zero;
                }

            }
        }

        public string ProgressText
        {
            get
            {
                if (completionNotified)
                {
                    return "In Progress";
                }
                else
                {
                    // Each message goes through ShowCompletedMessage. Because this getter may be
                    // read many times by the display, that method shows a given completedType only
                    // once until TransferInProgress is set true again.
                    switch (localWebServiceWrapper.completedType)
                    {
                        case DownloadCompletedType.UserAbort:
                            return "Canceled";
                        case DownloadCompletedType.Success:
                            return "Completed";
                        case DownloadCompletedType.GeneralError:
                            ShowCompletedMessage("An unexpected error occurred while transferring the data." +
                                Environment.NewLine + Environment.NewLine +
                                "The machine will shutdown to protect itself from damage. Please open a support ticket and call tech support to correctly setup the machine and then restart it");
                            return "Error - Machine Shutdown";
                        case DownloadCompletedType.InvalidClientLicense:
                            ShowCompletedMessage($"An expected error occurred while transferring the data." + Environment.NewLine + Environment.NewLine + Environment.NewLine +
                                $"Please open a support ticket and call tech support for more information regarding the provider {LinqHelper.Join<string>(exchangeNames, ", ")}");
                            return "Error - Machine Kept Alive";
                        default:
                            ShowCompletedMessage("Completed Type is not set, please open a support ticket to get the completed type set");
                            return "Completed Type is not Set !!!";
                    }
                }

            }
        }

        /// <summary>
        /// Holds the boxed completedType whose message was last shown; null means none has been
        /// shown since the last transfer start.
        /// </summary>
        private object shownCompletedType;

        private void ShowCompletedMessage(string message)
        {
            // Equals on the boxed enum values compares by value, so repeated reads with the same
            // completion type show no further dialogs.
            if (Equals(shownCompletedType, localWebServiceWrapper.completedType))
                return;
            shownCompletedType = localWebServiceWrapper.completedType;
            MessageDlg.Show(message);
        }

        public bool TransferInProgress{
            get { return completionNotified; }
            set
            {
                // An unchanged value returns early, so no notifications are raised and the shown
                // message type is kept.
                if (completionNotified == value)
                    return;
                completionNotified = value;
                // Clearing this when a transfer starts lets the next completion show its message
                // even if its type matches the previous run's.
                if (completionNotified)
                    shownCompletedType = null;
                // The cancel button is enabled exactly while the transfer flag is set.
                CancelButtonEnabled = completionNotified;
                // The text, estimate and time-span values all read the flag, so each name is
                // raised for refresh.
                UpdateProgressDisplay("TransferInProgress");
                UpdateProgressDisplay("ProgressText");
                UpdateProgressDisplay("EstimatedTimeOfCompletion");
                UpdateProgressDisplay("TextTimeSpanOfProgress");
                UpdateProgressDisplay("TimeSpanOfSymbolProcessingProgress");
                

            }
        }

        public bool CancelButtonEnabled
        {
            get { return autoDownloadEnabled; }
            set
            {
                if (autoDownloadEnabled == value)
                    return;
                autoDownloadEnabled = value;
                UpdateProgressDisplay("CancelButtonEnabled");
            }
        }

        public int TotalExchanges
        {
            get { return progressStep; }
            set
            {
                if (progressStep == value)
                    return;
                progressStep = value;
                UpdateProgressDisplay("TotalExchanges");
            }
        }

        public int TotalSymbols
        {
            get { return totalItemCount; }
            set
            {
                if (totalItemCount == value)
                    return;
                totalItemCount = value;
                UpdateProgressDisplay("TotalSymbols");
                // The percentage uses the total as divisor, so its two derived names are raised as
                // well.
                UpdateProgressDisplay("PrecentageCompleted");
                UpdateProgressDisplay("TextPrecentageCompleted");
            }
        }

        public int CurrentSymbolProcessingCount
        {
            get { return completedItemCount; }
            set
            {
                //we have to use the if so that if the value is the same it will not cause an event to fire so that the UI will not keep updating the value
                if (completedItemCount != value)
                {
                    completedItemCount = value;
                    // The percentage changes with the processed count too, so both derived names
                    // follow.
                    UpdateProgressDisplay("CurrentSymbolProcessingCount");
                    UpdateProgressDisplay("PrecentageCompleted");
                    UpdateProgressDisplay("TextPrecentageCompleted");
                }
            }
        }

        public int ErrorCount
        {
            get { return errorCountValue; }
            set
            {
                //we have to use the if so that if the value is the same it will not cause an event to fire so that the UI will not keep updating the value
                if (errorCountValue != value)
                {
                    errorCountValue = value;
                    UpdateProgressDisplay("ErrorCount");
                    // ProgressText is also raised whenever the error count changes.
                    UpdateProgressDisplay("ProgressText");
                }
            }
        }

        public string CurrentSymbolName
        {
            get { return currentSymbolNameValue; }
            set
            {
                if (currentSymbolNameValue != value)
                {
                    currentSymbolNameValue = value;
                    UpdateProgressDisplay("CurrentSymbolName");
                }
            }
        }
        public int PrecentageCompleted
        {
            // A zero total gives 0 instead of dividing by zero. For example, 3 of 8 gives 37.5,
            // and Math.Round's default to-even rounding makes it 38, while 1 of 8 gives 12.5,
            // which becomes 12.
            get { return Convert.ToInt32(Math.Round(((totalItemCount == 0) ? 0.0 : ((double)completedItemCount / ((double)totalItemCount)) * 100.0))); }
        }

        public string TextPrecentageCompleted
        {
            get
            {
                // Example output: "38 %".
                return $"{PrecentageCompleted} %";
            }
        }

        #endregion

        #region eventhandlers
        private void OnCancelClicked(object sender, EventArgs e)
        {
            // Every click stops the countdown. While CancelButtonEnabled is true, a click only
            // sets it false; once it is false, a click closes the form.
            if (progressTimer != null)
            { progressTimer.Stop(); }
            if (CancelButtonEnabled)
            {
                CancelButtonEnabled = false;
                
            }
            else
            {
                this.Close();
            }
        }

        private void OnStartDownloadClicked(object sender, EventArgs e)
        {
            // Marks the run as an initializing download before starting it and switching to the
            // progress page.
            localConfigSettings.CurrentDownloadType = DownloadType.Initialize;
            StartDownload(true);
            SelectTabPage(progressPage);
        }

        private void ShowProgressPage(object sender, EventArgs e)
        {
            SelectTabPage(progressTabPage);
        }

        private void OnLoginClicked(object sender, EventArgs e)
        {
            // Both fields are required: clientIdEditor holds the user name, and the text of
            // endDateEditor is sent as the password.
            if (string.IsNullOrWhiteSpace(clientIdEditor.Text))
            {
                MessageDlg.Show("You must enter a user name to continue. Please contact Cyneza to get a user name.");
                return;
            }

            if (string.IsNullOrWhiteSpace(endDateEditor.Text))
            {
                MessageDlg.Show("You must enter a password to continue. Please contact Cyneza to get a password.");
                return;
            }

            try
            {
                using (new VPHelper.WaitCursor())
                {
                    var request = new CyneZaDataService.IsLicenseValidRequest()
                    { clientId = clientIdEditor.Text, password = endDateEditor.Text };

                    // The service call runs under a wait cursor. If the license is valid, the
                    // credentials are stored, the pull start is set two years before now,
                    // exchanges are updated, the settings are saved as JSON into the app
                    // properties, and the completed tab opens.
                    var results = CyneZaDataService.DataServiceClient.Invoke(service => service.IsLicenseValid(request));

                    if (results.IsLicenseValidResult)
                    {
                        localConfigSettings.ClientID = clientIdEditor.Text;
                        localConfigSettings.Password = endDateEditor.Text;
                        localConfigSettings.DateToPullDataFrom = DateTime.Now.AddYears(-2);
                        UpdateExchanges(localConfigSettings);

                        CyriRaMgr.AppMgr.VPProperties.TODownloadUtilitySettings = localConfigSettings.ToJson();

                        SelectTabPage(completedTabPage);
                    }
                    else
                    {
                        MessageDlg.Show("Either the user name or password are incorrect. Please contact Cyneza to get this information.");

                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a failed service call, shows the error and then the same
                // credentials message as a rejected login.
                VPUI.UI.ShowError(this, ex);
                MessageDlg.Show("Either the user name or password are incorrect. Please contact Cyneza to get this information.");
            }

        }

        private void OnCloseClicked(object sender, EventArgs e)
        {
            this.Close();
        }

        private void OnBackClicked(object sender, EventArgs e)
        {
            // Returns to the progress page and starts a download with the same argument as the
            // start button, but leaves CurrentDownloadType unchanged.
            SelectTabPage(progressPage);

            StartDownload(true);
        }
        
        private void OnRememberChanged(object sender, EventArgs e)
        {
            // Only the in-memory settings change here; they are saved to the app properties when a
            // login succeeds.
            localConfigSettings.AllowDataTransferOnStartUp = enabledCheckBox.Checked;

        }
        private void OnDownloadStopped(object sender, EventArgs e)
        {

            // The timer may not exist yet if no countdown has started, hence the null check.
            if (progressTimer != null)
            { progressTimer.Stop(); }
            // Resets the button text that the countdown had been changing and hides the info
            // label.
            cancelButton.Text = "Okay";
            infoLabel.Visible = false;

        }
        #endregion

        #region Methods
        private void SelectTabPage(UltraTabPageControl page)
        {
            // Tabs are selected through the control's tab collection, using the index of the
            // page's own tab.
            int index = mainTabControl.Tabs.IndexOf(page.Tab);
            mainTabControl.Tabs[index].Selected = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Both timers are disposed only on explicit disposal, after the designer components
            // and before the base form.
            if (disposing)
            {
                pollTimer?.Dispose();
                progressTimer?.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
