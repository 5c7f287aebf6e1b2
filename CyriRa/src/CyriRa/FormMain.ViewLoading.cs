#define DEBUG 

using Infragistics.Win.UltraWinGrid.ExcelExport;

namespace CyriRa {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Security.Permissions;
    using System.Threading;
    using System.Windows.Forms;
    using Microsoft.Win32;


    using Infragistics.Win;
    using Infragistics.Win.UltraWinTabbedMdi;
    using Infragistics.Win.UltraWinTabControl;
    using Infragistics.Win.UltraWinDock;
    using Infragistics.Win.UltraWinExplorerBar;
    using Infragistics.Win.UltraWinListBar;

    using VPUI;
    using CyriRaMgr;
    using VPModel;
    using VPProv;

    using Singletons;

    public partial class FormMain : Form {

        public bool LoadInProgress {
            get { return isExiting; }
            set { isExiting = value; }
        }

        public void LoadViews(List<VPModel.View> views) {
            if (views.Count == 0) {
                activeDocument.RefreshWorkspace();
                return;
            }

            LoadInProgress = true;
            // Disable the menu until we load the form
            EnableUI(false);

            abortRequested = false;

            int viewsRequested = views.Count;

            //make sure we don't open more tabs than allowed.
            int availableViewSlots = Properties.Settings.Default.MaxViews - this.MdiChildren.Length;

            int viewsToLoadRightAway = Math.Min(viewsRequested, availableViewSlots);

            //if we have to put off the loading of some views...
            if(viewsToLoadRightAway < viewsRequested){
                activeDocument.HasBlockedViews = true;
                //tell the user why.
                string toManyMsg = string.Format(UiResources.ToManyViewsOpen, Properties.Settings.Default.MaxViews);
                CyriRaMgr.AppMgr.Instance.SafeFireWarning(toManyMsg);

                //drop the views that will not be opened.
                views.RemoveRange(viewsToLoadRightAway, views.Count - viewsToLoadRightAway);
                views.TrimExcess();
            }

            ClearPanels();
            ShowPanels();
            
            maxRetries += viewsToLoadRightAway;
            expectedDisplayIndex += viewsToLoadRightAway;
            Exception loadViewsException = null;
            int viewsIndex = 0;

            try {
                for (viewsIndex = 0; viewsIndex < viewsToLoadRightAway && !this.isShuttingDown && !this.abortRequested; viewsIndex++) {

                    Form tabChild = ShowView(views[viewsIndex], true);
                    ViewMgr.Instance.CreateIndicatorsNSetToDefault(views[viewsIndex]);

                    //allow screen to refresh every 10 views, so that for memory intensive data sets
                    //the user may get some kind of feedback. 
                    if ((viewsIndex % 10) == 0)
                        Application.DoEvents();
                }

                //if we were not canceled
                if (!this.isShuttingDown && !this.abortRequested) {

                    CyriRaMgr.BackgroundTaskList.Instance.FirstBackgroudTask.StartLoadViews(
                        new ProgressChangedEventHandler(this.ProgressChanged),
                        new RunWorkerCompletedEventHandler(this.OnViewLoadCompleted),
                        views);
                }
            } catch (Exception e) {
                if (e.GetType().Equals(typeof(System.ComponentModel.Win32Exception)) ||
                e.GetType().Equals(typeof(OutOfMemoryException))) {

                    //close the views we were going to load
                    for (int i = viewsIndex; i < views.Count; i++) {
                        views[i].FailedToLoad = true;
                        views[i].RaiseRemove();
                    }

                    Interlocked.Exchange(ref this.expectedDisplayIndex, this.actualDisplayIndex);

                    activeDocument.RefreshWorkspace();

                    explorerBar.Cursor = Cursors.Default;
                    this.Cursor = Cursors.Default;

                    loadViewsException = e;
                } else {
                    throw;
                }

            } finally {

                //if we have been canceled - get rid of the remaining tabs
                if (this.isShuttingDown || this.abortRequested) {
                    CloseAllTabs();
                }

                //reset the state
                this.abortRequested = false;

                //if we threw an OS error, let the user know. We do not show any other errors because we do not want
                //to flood the screen.
                if (loadViewsException != null) {
                    CyriRaMgr.AppMgr.Instance.SafeFireWarning(loadViewsException.GetBaseException().Message);
                }

                LoadInProgress = false;

                FinalizeRendering();
            }
        }

        public void ProgressChanged(object sender, ProgressChangedEventArgs e) {
            //If the form has been disposed, don't load any new data.
            if (this.IsDisposed) return;

            if (InvokeRequired) {
                BeginInvoke(new ProgressChangedEventHandler(ProgressChanged),
                    new object[] { sender, e });
                return;
            }

            try {
                if (null != e) {
                    this.ShowProgress(e.ProgressPercentage);

                    if (e.UserState is string) {
                        // BackgroundTaskList progress sends a string to attach to the status.
                        OnStatus(e.UserState as string);
                    } else if (e.UserState is VPModel.View) {

                        VPModel.View v = e.UserState as VPModel.View;

                        //the loaded count must still be incremented by one, regardless of whether or not the
                        //view is held.
                        completedViewCount++;

                        if (!v.FailedToLoad) {
                            pendingQueue.Enqueue(v);
                        } else {
                            TabView holderView = GetTabView(v);

                            if (holderView != null) {
                                v.FailedToLoad = true;

                                holderView.Close();
                            }
                        }

                        if (maxRetries > 0) {

                            int viewsDone = (100 * completedViewCount) / maxRetries;
                            ShowProgress(viewsDone);
                            
                        }

                        if (completedViewCount >= maxRetries) {
                            FinishViewLoad();
                        }
                    }
                }
            } catch (Exception ex) {
                UI.ShowError(this, ex);
            }
        }

        /// <summary>
        /// This function resets various indicators on the widgets once all the opening threads
        /// have completed.
        /// </summary>
        private void FinishViewLoad() {

            try {
                ReaderWriterLock padlock = new ReaderWriterLock();
                padlock.AcquireWriterLock(-1);
                Interlocked.Exchange(ref this.maxRetries, 0);
                Interlocked.Exchange(ref this.completedViewCount, 0);
                padlock.ReleaseWriterLock();

                HideProgress();

                if (this.ActiveMdiChild != null)
                    ((this.ActiveMdiChild) as TabView).SetStatusPanels();

                ShowPanels();

                explorerBar.Cursor = Cursors.Default;

                ReloadIntelliscan(null);
                
            } finally {
                EnableUI(true);
            }
        }

        /// <summary>
        /// This function reloads IntelliScan to include our current open
        /// view(s).
        /// </summary>
        public void ReloadIntelliscan(TabView activeView) {
            //Thread Safety
            if (InvokeRequired) {
                BeginInvoke(new Action<TabView>(ReloadIntelliscan), new object[] { activeView });
                return;
            }

#if INTELLISCANFORMS
            if ((Intelliscan.AdvancedForm != null && Intelliscan.AdvancedForm.Visible) ||
                (Intelliscan.StandardForm.ParentForm != null && Intelliscan.StandardForm.ParentForm.ContainsFocus)) {
                Intelliscan.AddTabToIntelliscan(activeView);
                return;
            }

            if (Intelliscan.AdvancedForm != null) {
                //only when the Intelliscan pane is open and not docked
                DockablePaneBase container = UltraDockManagerHelper.Find(dockManager, "Intelligent Scan");
                if (container != null && !UltraDockManagerHelper.IsDocked(container)) {
                    Intelliscan.AddTabToIntelliscan(activeView);
                }
            }
#endif
        }


        private void OnViewLoadCompleted(object sender, RunWorkerCompletedEventArgs e) {
            //If the form has been disposed, discontinue this method
            if (this.IsDisposed) return;

            if (InvokeRequired) {
                BeginInvoke(new RunWorkerCompletedEventHandler(OnViewLoadCompleted), new object[] { sender, e });
                return;
            }

            try {
                bool bSuccess = false;

                CyriRaMgr.BackgroundResult br = (e.Error == null && !e.Cancelled) ? e.Result as CyriRaMgr.BackgroundResult : null;

                if (br == null && e.Error != null) {
                    UI.ShowError(this, e.Error);

                } else if (br == null && e.Cancelled == true) {
                    UI.ShowError(this, string.Format(UiResources.CyriRaUnableToLoad, ": ") + Environment.NewLine);

                } else {
                    bSuccess = true;
                }

                ClearStatus();

                explorerBar.Cursor = Cursors.Default;

                activeDocument.OnBackgroundLoadCompleted(bSuccess, br ?? new CyriRaMgr.BackgroundResult());
                
            } catch (Exception ex) {
                UI.ShowError(this, ex);
            }
        }

        public void AddViews(List<VPModel.View> openViews) {
            lock (lockObject) {
                this.Cursor = Cursors.WaitCursor;

                this.ShowProgress(0);

                this.maxRetries += openViews.Count;
                this.expectedDisplayIndex += openViews.Count;

                CyriRaMgr.BackgroundTaskList.Instance.FirstBackgroudTask.StartLoadViews(
                            new ProgressChangedEventHandler(this.ProgressChanged),
                            new RunWorkerCompletedEventHandler(this.OnBackgroundWorkCompleted),
                            openViews);
            }
        }

        /// <summary>
        /// Determines whether there are other views of the same type open.
        /// </summary>
        /// <returns>True if there is another view of the same type open.  Otherwise false.</returns>
        public bool HasSameKindOtherViews() {
            bool result = false;
            if (MdiChildren.Length > 0) {
                Type contractType = this.ActiveMdiChild.GetType();
                for (int n = 0; n <= MdiChildren.Length - 1 && !result; n++) {
                    if (this.ActiveMdiChild != MdiChildren[n]) {
                        result = contractType.Equals(MdiChildren[n].GetType());
                    }
                }
            }
            return result;
        }
        
        #region Internal Methods

        [Conditional("DEBUG")]
        static void ShowDebugAlert() {
            if (!Debugger.IsAttached) {
                DialogResult dr = MessageBox.Show(UiResources.VarianceInfinity, UiResources.VarianceInfinityCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Debug.WriteLine(UiResources.VarianceInfinityWarning);
            }
        }

        static RegistryKey GetRegistryKey(bool makeIfMissing = false) {
            string subKeyName = string.Format(UiResources.SubKeyName, Application.CompanyName);

            return (makeIfMissing)
                ? Registry.LocalMachine.CreateSubKey(subKeyName)
                : Registry.LocalMachine.OpenSubKey(subKeyName, makeIfMissing);
        }

        static string ReadRegistryString() {
            RegistryKey subKey = GetRegistryKey();
            try {
                if (subKey == null)
                    return null;

                var result = subKey.GetValue("AppWorkbenchConfigFullPath");

                if (result == null) {
                    return null;
                } else {
                    return result.ToString();
                }
            } finally {
                if (subKey != null) {
                    subKey.Close();
                }
            }
        }

        void OnFormLoad2(object sender, System.EventArgs e) {
            if (InvokeRequired) {
                this.BeginInvoke(new EventHandler(OnFormLoad2), new object[] { sender, e });
                return;
            }
            RefreshLicenseButton();
        }

        void OnHelpRequested(object sender, HelpEventArgs hlpevent) {
            Help.ShowHelp(this, HelpFileName, HelpNavigator.KeywordIndex, "");
        }

        void OnFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
            e.Cancel = !CanClose();
        }
        
        private bool CanClose() {
            bool bValue = true;
            try {
                if ((CyriRaMgr.BackgroundTaskList.Instance.IsBusy == false) &&
                     (Instance.LoadInProgress == false)) {
                    if (activeDocument.CloseWorkspace()) {

                        CyriRaMgr.AppMgr.Instance.FireError -= this.errorHandler;
                        CyriRaMgr.AppMgr.Instance.FireWarning -= this.warningHandler;
                        this.SaveWindowSettings();
                        //Save user preference about showing trend line 
                        Properties.Settings.Default.DisableTrendLineDrawing = IndicatorChartTab.DisableLineDrawing;
                        Properties.Settings.Default.Save();
                    } else {
                        bValue = false;
                    }
                } else {
                    bValue = false;
                    DialogResult dr = MessageBox.Show(UiResources.CyriRaWaitToFinish, CyriRaMgr.AppMgr.Instance.GetProductTitle(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            } catch (Exception ex) {
                UI.ShowError(this, UiResources.CyriRaUnableToClose + ex);
            }
            return bValue;
        }

        void OnFormClosed(object sender, EventArgs e) {
            try {
                CyriRaMgr.AppMgr.Instance.Cleanup();
            } catch (Exception ex) {
                UI.ShowError(this, ex);
            }
        }
        #endregion Internal Methods

        #region Load Views Methods

        internal void ResetLoadState() {
            activeDocument.RefreshWorkspace();
            pendingQueue.Clear();
            Interlocked.Exchange(ref this.expectedDisplayIndex, 0);
            Interlocked.Exchange(ref this.actualDisplayIndex, 0);

            explorerBar.Cursor = Cursors.Default;

            ClearStatus();
            HideProgress();

            //CancelWork also sets IsBusy = false
            CyriRaMgr.BackgroundTaskList.Instance.CancelWork();
        }
        #endregion Load Views Methods

        #region Support Methods 

        private bool HasOtherViewsWithSameContract() {
            bool otherContracts = false;
            if (this.MdiChildren.Length > 0) {

                VPModel.Contract thisContract = ((this.ActiveMdiChild) as TabView).View.Contract;
                for (int n = 0; n <= MdiChildren.Length - 1 && !otherContracts; n++) {
                    if (this.ActiveMdiChild != MdiChildren[n]) {
                        otherContracts = thisContract == ((MdiChildren[n]) as TabView).View.Contract;

                    }
                }
            }

            return otherContracts;
        }

        #endregion Support Methods        
    }

}
