/*
 * Event handlers for the download form. On closing, the form cancels the web service wrapper's
 * token, waits up to four seconds for a running download task, unsubscribes from settings-save
 * notifications and queues a cache rollover reload on the UI context. On a successful download,
 * the form stamps the exchanges that returned data. A timer handler mirrors progress onto the
 * taskbar and window title and reports errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TelmeVo;

using Lib = CALBETEC.Vision.VPD.Lib;
using Utility;
namespace CyriRa
{
   public partial class FormBraleDexDownload : Form
   {
      #region Event Handlers
      private void HandleFormClosing(object sender, FormClosingEventArgs e)
      {
         if (localWebServiceWrapper != null)
         {
            if (localWebServiceWrapper.tokenSource != null)
            {
               // Cancelling first lets the running download stop before the bounded wait below.
               localWebServiceWrapper.tokenSource.Cancel();
            }
         }
         if (downloadTask != null)
         {
            if (downloadTask.Status == System.Threading.Tasks.TaskStatus.Running)
            {
               var _task_completed = downloadTask.Wait(4000);
            }
         }
         // Detaching from the static event stops later config saves from calling into this closed
         // form.
         TelmeVo.ConfigSettingsModel.ConfigSettingsSave -= new TelmeVo.ConfigSettingsModel.ConfigSettingsSaved(SaveUtilitySettings);
         // The reload is queued on the current context, normally the UI thread, so it runs after
         // this handler returns instead of blocking it.
         var _refresh_task = System.Threading.Tasks.Task.Factory.StartNew(new Action(CyriRaMgr.AppMgr.Instance.ReloadCacheRollovers), System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
      }

      private void SaveUtilitySettings(string config)
      {
         // The settings string is stored on the shared properties and saved at once.
         CyriRaMgr.AppMgr.VPProperties.TODownloadUtilitySettings = config;
         CyriRaMgr.AppMgr.VPProperties.Save();
      }

      private void HandleDownloadCompleted(IEnumerable<ExchangeItem> importedData)
      {
         //Import has completed
         TransferInProgress = false;
         if (localWebServiceWrapper.completedType == DownloadCompletedType.Success)
         {
            //if all completed succesfully, set next report dates
            localConfigSettings.LastSuccessfulDataUpdate = DateTime.UtcNow;
            localConfigSettings.SetBackRunsCount(DownloadType.Update);

            // Only exchanges with at least one imported item get the new timestamp; the others
            // keep their previous download time.
            foreach (var _exchange in localConfigSettings.Exchanges)
            {
               if (importedData.Any(e => e.ExchangeID == _exchange.ExchangeID))
               {
                  _exchange.LastDownloadDateTime = localConfigSettings.LastSuccessfulDataUpdate.Value;
               }
            }
            //Save Config Settings
            localConfigSettings.SaveConfigAsync();
         }
         UpdateProgressDisplay(Lib.Language.Message.VM_VP_DOWNLOADCOMPLETE);
         UpdateProgressDisplay(Lib.Language.Message.VM_VP_OPERATIONCOMPLETE);
      }

      private void UpdateTaskbarProgress(object sender, EventArgs e)
      {
         UpdateProgressDisplay(Lib.Language.Message.VM_VP_DOWNLOADCOMPLETE);
         UpdateProgressDisplay(Lib.Language.Message.VM_VP_OPERATIONCOMPLETE);

         TaskbarProgress.SetState(this.Handle, TaskbarProgress.TaskbarStates.Normal);
         TaskbarProgress.SetValue(this.Handle, PrecentageCompleted, 100);
         var _status = statusLabel.Text;
         // The status maps to "0%" at start and "51%" after extraction, and to an empty string
         // when completed; any other status text passes through unchanged.
         var _percentage = (_status == Lib.Language.Message.DOWNLOADINGSTART) ? "0%" :
            (_status == Lib.Language.Message.EXTRACTED_REPORTS_COMPLETED) ? "51%" :
            (_status == Lib.Language.Message.COMPLETED) ? string.Empty : _status;
         // Text that passed through unchanged is treated as an error, so "Timeout" becomes
         // "Error:Timeout".
         if (!string.IsNullOrEmpty(_percentage) && _percentage == _status)
         {
            _percentage = string.Concat("Error:", _percentage);
         }
         this.Text = string.Format(Lib.Language.Message.VM_VP_WAITDOWNLOADAPPCLOSE, TextPrecentageCompleted, _percentage);
         // When completionNotified is false, the title is reset, the poll timer stops, and any
         // error count is shown in a message box before the taskbar error state is cleared.
         if (!completionNotified)
         {
            this.Text = Lib.Language.Message.VM_VP_DOWNLOADFILES;
            pollTimer.Stop();
            if (ErrorCount > 0)
            {
               TaskbarProgress.SetState(this.Handle, TaskbarProgress.TaskbarStates.Error);
               DialogResult _reply = MessageBox.Show(string.Format(Lib.Language.Message.VM_VP_NUMBERERROR, ErrorCount, Lib.Language.Message.VM_VP_ERRORDESCRIPTION));

               TaskbarProgress.SetState(this.Handle, TaskbarProgress.TaskbarStates.NoProgress);
            }
         }
      }
      #endregion
   }
}
