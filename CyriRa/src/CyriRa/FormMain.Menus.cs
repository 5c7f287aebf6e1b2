 /*
  * Keeps the main form's menus in step with the active MDI child and sets the heights of the
  * explorer bar groups. Each drop-down handler works out its items' enabled or checked state at
  * the moment the menu opens. It does this from the type of the active child, the busy state of
  * the shared background task list and the LoadInProgress flag. The click handlers act on the
  * active TabView to open the page setup, print preview, print and settings dialogs. Errors are
  * reported through VPUI.UI.ShowError and are not rethrown.
  */
 using System;
 using System.Text;
 using System.Data;
 using System.Drawing;
 using System.Drawing.Printing;
 using System.Data.SQLite;
 using System.Windows.Forms;
 using System.Xml.Serialization;
 using System.ComponentModel;
 using System.Data.SqlClient;
 using System.ServiceModel;
 using Microsoft.Reporting.WinForms;
 using Utility;

 using CyriRa;

 using VPProv;
 using VPModel;

 using Singletons;

 using Infragistics.Win.UltraWinDock;
 using Infragistics.Win.UltraWinGrid;
 using Infragistics.Win.UltraWinTabControl;
 using Infragistics.Win.UltraWinExplorerBar;
 using Infragistics.Win.UltraWinGrid.ExcelExport;

 using Infragistics.Shared;
 using System.Resources;

 namespace CyriRa {
    public partial class FormMain : System.Windows.Forms.Form {
        /// <summary>
        /// Divides the explorer bar between two groups using a header reserve that starts at 135
        /// and drops by 20 for each collapsed group. With both groups expanded and a width of 400,
        /// the first group gets 100 and the second gets 400 - (135 + 100) = 165. With only the
        /// first group expanded, it gets width - 115 and the second gets 0. Any negative result is
        /// clamped to 0.
        /// </summary>
        private void ArrangeExplorerBarGroups() {
            // These begin-update calls are matched in the finally block, so layout resumes even
            // when sizing throws.
            tabbedMdiManager.BeginUpdate(); explorerBar.SuspendLayout(); explorerBar.BeginUpdate();
            try {
                UltraExplorerBarGroup ep = explorerBar.Groups[Durations.GetString(35898)]; UltraExplorerBarGroup ep1 = explorerBar.Groups[Durations.GetString(35919)];
                int ep2 = 135; int ep3 = 0;
                if (dockManager.PaneFromKey(Durations.GetString(35877)) != null) { Size ep4 = (((DockableControlPane)(dockManager.PaneFromKey(Durations.GetString(35877)))).DockAreaPane).Size; ep3 = ep4.Width; }
                else { Size ep5 = explorerBar.Size; ep3 = ep5.Width; }
                if (!ep1.Expanded) { ep2 = ep2 - 20; } if (!ep.Expanded) { ep2 = ep2 - 20; }
                if (ep1.Expanded) {
                    // A collapsed first group keeps no container height, so all the remaining
                    // space goes to the second group.
                    int ep6 = ep.Expanded ? 100 : 0; ep.Settings.ContainerHeight = ep6;
                    Size ep7 = explorerBar.Size; ep3 = ep7.Width;
                    ep1.Settings.ContainerHeight = ep3 - (ep2 + ep6) > 0 ? ep3 - (ep2 + ep6) : 0;
                }
                else {
                    UltraExplorerBarGroupSettings ep8 = ep.Settings;
                    Size ep9 = explorerBar.Size; ep3 = ep9.Width; ep8.ContainerHeight = ep3 - ep2 > 0 ? ep3 - ep2 : 0;
                    ep1.Settings.ContainerHeight = 0;
                }
            }
            finally { EnsureTabVisible();
                // PerformLayout and Invalidate make the new container heights take effect and
                // repaint right away.
                explorerBar.ResumeLayout(false); explorerBar.EndUpdate(); explorerBar.PerformLayout(); explorerBar.Invalidate();
                tabbedMdiManager.EndUpdate();
            }
            return ;
        }
        /// <summary>
        /// Runs each time the File menu opens. Export and the print items need an active child, no
        /// busy background task and no load in progress. The print items also need at least one
        /// installed printer.
        /// </summary>
        private void FileMenu_DropDownOpening(object c, System.EventArgs e) {
            try {
                if (this.ActiveMdiChild != null && !CyriRaMgr.BackgroundTaskList.Instance.IsBusy && !LoadInProgress) {
                    this.exportMenuItem.Enabled = true; bool ep = false;
                    // Listing printers can throw Win32Exception. The error is shown only while
                    // isMdiReady is false, and the flag is set before showing it, so later
                    // openings stay silent.
                    try { ep = (PrinterSettings.InstalledPrinters.Count > 0); } catch (Win32Exception ep1) { if (!isMdiReady) { isMdiReady = true; VPUI.UI.ShowError(this, ep1); } }
                    this.miPrint.Enabled = ep; this.miPrintPreview.Enabled = ep; this.miPageSetup.Enabled = ep;
                }
                else {
                    this.miPageSetup.Enabled = false; this.miPrintPreview.Enabled = false; this.miPrint.Enabled = false; this.exportMenuItem.Enabled = false;
                }
                // Open is also blocked while the active document has an operation running.
                this.openMenuItem.Enabled = activeDocument.ActiveOperation == null && !CyriRaMgr.BackgroundTaskList.Instance.IsBusy && !LoadInProgress;
                this.optionsMenuItem.Enabled = !CyriRaMgr.BackgroundTaskList.Instance.IsBusy && !LoadInProgress;
                // The history map and relative performance items need a FormGrid child. The
                // performance plot below needs an IndicatorChartTab and no load in progress.
                this._miViewESTHistoryMap.Enabled = this.ActiveMdiChild != null && !CyriRaMgr.BackgroundTaskList.Instance.IsBusy && this.ActiveMdiChild is FormGrid;
                this._miViewRelativePerformance.Enabled = this.ActiveMdiChild != null && !CyriRaMgr.BackgroundTaskList.Instance.IsBusy && this.ActiveMdiChild is FormGrid;
                this._miViewPerformancePlot.Enabled = this.ActiveMdiChild != null && this.ActiveMdiChild is IndicatorChartTab && !CyriRaMgr.BackgroundTaskList.Instance.IsBusy && !LoadInProgress;
            }
            catch (Exception ex) { VPUI.UI.ShowError(this, ex); }
        }
        private void OnVisualHintsChanged(object c, System.EventArgs e) { SetVisualHintsPropertiesVisibility(); }
        private void SetVisualHintsPropertiesVisibility() { return ; }
        /// <summary>
        /// The workspace, the market control and the app manager are cleaned up in that order
        /// before a new instance is launched.
        /// </summary>
        public void RestartApp() { activeDocument.CloseWorkspace(); marketControl.Cleanup(); CyriRaMgr.AppMgr.Instance.Cleanup(); LaunchNewInstance(); return ; }
        private void OnPageSetupClick(object c, System.EventArgs e) {
            // Only TabView children have a print document. For other children the handler does
            // nothing.
            try { if (this.ActiveMdiChild is TabView) { TabView ep = (TabView)(this.ActiveMdiChild); if (ep != null) {
                    PageSetupDialog ep1 = new PageSetupDialog();
                    // This is an exact type comparison, so only FormReport itself loses the
                    // orientation choice and subclasses keep it.
                    try { ep1.HelpRequest += new EventHandler(OnPageSetupHelpRequest); ep1.ShowHelp = true; ep1.Document = ep.PrintDocument; if (Type.GetTypeFromHandle(typeof(FormReport).TypeHandle) == ep.GetType()) { ep1.AllowOrientation = false; }
                        // Margins are in hundredths of an inch. For a FormReport with a left
                        // margin of 75 or more, the user is asked whether to use 50 instead. Any
                        // other answer keeps the chosen margin.
                        if (ep1.ShowDialog() == DialogResult.OK) { if (ep1.PageSettings.Margins.Left >= 75) { if (Type.GetTypeFromHandle(typeof(FormReport).TypeHandle) == ep.GetType()) {
                                        if (MessageBox.Show(Durations.GetString(35934), Durations.GetString(36188), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                                            ep1.PageSettings.Margins.Left = 50; } }
                                ep.ApplyPageSettings(); activeDocument.HasBlockedViews = true; } } // Apply page settings, if OK'd.
                    finally { if (ep1 != null) { ep1.Dispose(); } };
                } } } catch (Exception ex) { VPUI.UI.ShowError(this, ex); }
            return ;
        }
        /// <summary>
        /// Opens the help file's keyword index at the page setup topic.
        /// </summary>
        private void OnPageSetupHelpRequest(object c, EventArgs e) { Help.ShowHelp(this, HelpFileName, System.Windows.Forms.HelpNavigator.KeywordIndex, Durations.GetString(36245)); }
        private void OnPrintPreviewClick(object c, System.EventArgs e) {
            TabView ep = this.ActiveMdiChild as TabView;
            // IsPrinting stays set for the length of the preview.
            try { if (ep != null) { ep.IsPrinting = true; ep.PrintPreview();
                } } catch (Exception ex) { VPUI.UI.ShowError(this, ex); }
            // This reset sits outside the try, so IsPrinting is cleared even when the preview
            // fails and the error has been shown.
            if (ep != null) { ep.IsPrinting = false; }
        }
        private void OnPrintClick(object c, System.EventArgs e) {
            // The menu command follows the toolbar button's enabled state and does nothing while
            // that button is disabled.
            if (!printButton.Enabled) { return ; }
            TabView ep = this.ActiveMdiChild as TabView;
            try { if (ep != null) { ep.IsPrinting = true; ep.Print(); } } catch (Exception ex) { VPUI.UI.ShowError(this, ex); }
            if (ep != null) { ep.IsPrinting = false; }
        }
        /// <summary>
        /// Both flags are cleared before the dialog opens, so only changes made during this dialog
        /// session trigger the resets below.
        /// </summary>
        private void OnGlobalSettingsClick(object c, EventArgs e) { try { ResetMarketTree = ResetDisplayRange = false;
                FormGlobalSettings ep = new FormGlobalSettings(); try { DialogResult ep1 = ep.ShowDialog();} finally { if (ep != null) { ep.Dispose(); } };
                if (ResetMarketTree) { marketControl.Reset(); } if (ResetDisplayRange) { ApplyDisplayRangeFromSettings(); } // Reset tree when market changes.
            } catch (Exception ex) { VPUI.UI.ShowError(this, ex); } }
        private void OnPropertiesClick(object c, System.EventArgs e) {
            try {
                DockablePaneBase ep = dockManager.PaneFromKey(Durations.GetString(35788));
                // If the pane is visible and has a control, that control shows its properties and
                // the active tab is skipped.
                if (dockManager.PaneFromKey(Durations.GetString(35788)) != null) { dockPane = (DockableControlPane)(dockManager.PaneFromKey(Durations.GetString(35788)));
                    if (dockPane.IsVisible) { if (dockPane.Control != null) { (dockPane.Control as IntelliscanControl).ShowProperties(); return ; } } }
                TabView ep2 = this.ActiveMdiChild as TabView;
                this.ShowProperties(ep2);
            } catch (Exception ex) { VPUI.UI.ShowError(this, ex); }
        }
        /// <summary>
        /// Does nothing when the tab is null, hidden, in the middle of a replace, or when the
        /// actual display index differs from the expected one. Otherwise it opens the tab's
        /// properties and then refreshes the toolbar.
        /// </summary>
        public void ShowProperties(TabView tabView) {
            if (tabView == null) { return ; }
            if ((!tabView.ControlVisible) || (tabView.IsReplaceInProgress) || !(this.actualDisplayIndex == this.expectedDisplayIndex)) { return ; }
            tabView.Properties(); UpdateToolbarButtons();
        }
        private void OnLayoutChanged(object c, EventArgs e) {
            try { tabbedMdiManager.BeginUpdate(); this.Refresh(); tabbedMdiManager.EndUpdate();
            } catch (Exception ex) { VPUI.UI.ShowError(this, ex); }
        }
        /// <summary>
        /// Every view item is disabled first, then enabled again only for an active TabView while
        /// no background task is busy.
        /// </summary>
        private void ViewMenu_DropDownOpening(object c, System.EventArgs e) {
            bool ep = this.ActiveMdiChild != null;
            if (CyriRaMgr.BackgroundTaskList.Instance.IsBusy) { ep = false; } // Active Tab and Not Busy.
            DockableControlPane ep1 = (DockableControlPane)(dockManager.PaneFromKey(Durations.GetString(35877)));
            intelliScanMenuItem.Checked = ((ep1 != null)  && !ep1.Closed);
            _miCorrectionsMode.Enabled = false; _miShowMeasurementHighlights.Enabled = false; _miShowTabularTimings.Enabled = false; miViewBlankingEvents.Enabled = false; miViewCommercialDistinct.Enabled = false; pageViewMenuItem.Enabled = false; facingPagesMenuItem.Enabled = false; stackedViewMenuItem.Enabled = false;
            // Highlights need data after DataTo, up to DataEnd. Tabular timings need a non-empty
            // DataFrom to DataTo range.
            if (ep) { TabView ep2 = this.ActiveMdiChild as TabView; if (ep2 != null) { _miShowMeasurementHighlights.Enabled = ep2.View.DataTo < ep2.View.DataEnd;
                _miShowTabularTimings.Enabled = ep2.View.DataFrom < ep2.View.DataTo;
                // Because && binds tighter than ||, non-chart tabs only need the zoom condition.
                // An IndicatorChartTab must also not be on the 5-day or week range.
                miViewBlankingEvents.Enabled = !ep2.View.IsZoomedOutMax() && (!(ep2 is IndicatorChartTab) || ep2.View.DisplayRange != EDisplayRange.eDR_5_Day && ep2.View.DisplayRange != EDisplayRange.eDR_Week);
                miViewCommercialDistinct.Enabled = !ep2.View.IsZoomedInMax() && (!(ep2 is IndicatorChartTab) || ep2.View.DisplayRange != EDisplayRange.eDR_5_Day && ep2.View.DisplayRange != EDisplayRange.eDR_Week);
                _miCorrectionsMode.Enabled = true;
                this.UpdatePageNavigation();
            } }
        }
        /// <summary>
        /// Each navigation item is disabled for one view type: page view for Chart, facing pages
        /// for Report and stacked for Grid. All three stay disabled unless the tab's control is
        /// visible.
        /// </summary>
        private void UpdatePageNavigation() {
            pageViewMenuItem.Enabled = false; facingPagesMenuItem.Enabled = false; stackedViewMenuItem.Enabled = false;
            if (this.ActiveMdiChild != null) { TabView ep = this.ActiveMdiChild as TabView;
                if (ep != null) { if (ep.ControlVisible) {
                        pageViewMenuItem.Enabled = ep.View.CurrentViewType != EViewType.Chart;
                        facingPagesMenuItem.Enabled = ep.View.CurrentViewType != EViewType.Report;
                        stackedViewMenuItem.Enabled = ep.View.CurrentViewType != EViewType.Grid;
                    }
                }
            }
        }
        /// <summary>
        /// The checked item is chosen by toolbar image width: 48 is large, 36 is medium and 24 is
        /// small. A hidden toolbar counts as custom, and any other width leaves nothing checked.
        /// </summary>
        private void ScreenSizeMenu_DropDownOpening(object c, System.EventArgs e) {
            _miScreenLarge.Checked = false;  _miScreenMedium.Checked = false;  _miScreenSmall.Checked = false; _miScreenCustom.Checked = false;
            if (!mainToolStrip.Visible) { _miScreenCustom.Checked = true; return ; }
            Size ep1 = mainToolStrip.ImageScalingSize;
            int ep = ep1.Width;
            switch (ep) {
                case 36:
                    _miScreenMedium.Checked = true; break;
                case 24:
                    _miScreenSmall.Checked = true; break;
                case 48:
                    _miScreenLarge.Checked = true; break;
            }
        }
        /// <summary>
        /// These widths match the cases in ScreenSizeMenu_DropDownOpening, so the chosen item shows
        /// as checked the next time the menu opens.
        /// </summary>
        private void OnScreenLargeClick(object c, System.EventArgs e) { this.ApplyToolbarImageSize(48); }
        private void OnScreenMediumClick(object c, System.EventArgs e) { this.ApplyToolbarImageSize(36); }
        private void OnScreenSmallClick(object c, System.EventArgs e) { this.ApplyToolbarImageSize(24); }
    }
 }
