/*
 * Shows download progress on the form: the caller passes the name of one progress value, and the
 * matching label or the progress bar is updated from that value's current state. Every write goes
 * through Helper.SetPropertyThreadSafe with a lambda naming the target property. "ClearAll" blanks
 * every display at once. Turning the cancel button off also cancels pending web service requests
 * and may start the closing countdown.
 */
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinProgressBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;


namespace CyriRa
{
    public partial class FormBraleDexDownload : Form
    {
        /// <summary>
        /// c names a progress value to refresh; a string that matches no case updates nothing.
        /// </summary>
        private void UpdateProgressDisplay(string c)
        {
            switch (c)
            {
                // Resets nine labels to empty text and the progress bar to 0, but leaves the
                // cancel button unchanged.
                case "ClearAll":
                    Helper.SetPropertyThreadSafe<string>(warningLabel, () => warningLabel.Text, "");
                    Helper.SetPropertyThreadSafe<string>(progressLabel, () => progressLabel.Text, "");
                    Helper.SetPropertyThreadSafe<string>(remainingLabel, () => remainingLabel.Text, "");
                    Helper.SetPropertyThreadSafe<string>(fileNameLabel, () => fileNameLabel.Text, "");
                    Helper.SetPropertyThreadSafe<string>(detailLabel, () => detailLabel.Text, "");
                    Helper.SetPropertyThreadSafe<string>(noticeLabel, () => noticeLabel.Text, "");
                    Helper.SetPropertyThreadSafe<int>(downloadProgressBar, () => downloadProgressBar.Value, 0);
                    Helper.SetPropertyThreadSafe<string>(footerLabel, () => footerLabel.Text, "");
                    Helper.SetPropertyThreadSafe<string>(hintLabel, () => hintLabel.Text, "");
                    Helper.SetPropertyThreadSafe<string>(captionLabel, () => captionLabel.Text, "");
                    break;
                case "ProgressText":
                    // The ProgressText string is shown in warningLabel, so callers should pass
                    // "ProgressText" after changing it.
                    Helper.SetPropertyThreadSafe<string>(warningLabel, () => warningLabel.Text, ProgressText);
                    break;
                case "TotalExchanges":
                    Helper.SetPropertyThreadSafe<string>(progressLabel, () => progressLabel.Text, TotalExchanges.ToString());
                    break;
                case "TotalSymbols":
                    Helper.SetPropertyThreadSafe<string>(remainingLabel, () => remainingLabel.Text, TotalSymbols.ToString());
                    break;
                case "CurrentSymbolProcessingCount":
                    Helper.SetPropertyThreadSafe<string>(fileNameLabel, () => fileNameLabel.Text, CurrentSymbolProcessingCount.ToString());
                    break;
                case "ErrorCount":
                    Helper.SetPropertyThreadSafe<string>(detailLabel, () => detailLabel.Text, ErrorCount.ToString());
                    break;
                case "CurrentSymbolName":
                    Helper.SetPropertyThreadSafe<string>(noticeLabel, () => noticeLabel.Text, CurrentSymbolName);
                    break;
                case "PrecentageCompleted":
                    // The bar takes PrecentageCompleted as an int, while every label receives text
                    // produced by ToString.
                    Helper.SetPropertyThreadSafe<int>(downloadProgressBar, () => downloadProgressBar.Value, PrecentageCompleted);
                    break;
                case "TextPrecentageCompleted":
                    Helper.SetPropertyThreadSafe<string>(footerLabel, () => footerLabel.Text, TextPrecentageCompleted.ToString());
                    break;
                case "TextTimeSpanOfProgress":
                    Helper.SetPropertyThreadSafe<string>(hintLabel, () => hintLabel.Text, TextTimeSpanOfProgress.ToString());
                    break;
                case "EstimatedTimeOfCompletion":
                    Helper.SetPropertyThreadSafe<string>(captionLabel, () => captionLabel.Text, EstimatedTimeOfCompletion.ToString());
                    break;
                case "CancelButtonEnabled":
                    // Only the change to false does anything here; when CancelButtonEnabled is
                    // true, this case leaves the form as it is.
                    if (!CancelButtonEnabled)
                    {
                        // Signal to cancel any pending web service requests
                        if (localWebServiceWrapper.tokenSource != null) localWebServiceWrapper.tokenSource.Cancel();

                        // The button's caption is cleared, which takes away its visible label
                        // without setting any enabled flag.
                        Helper.SetPropertyThreadSafe<string>(cancelButton, () => cancelButton.Text, "");

                        // The countdown starts only after a run with no errors that has not yet
                        // been notified; for example, with ErrorCount at 3 the form stays open.
                        if (ErrorCount == 0 && !completionNotified)
                        {
                            StartCountdown();
                        }
                    }
                    break;
            }
        }
    }
}
