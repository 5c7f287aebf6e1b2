 using System;
 using System.Text;
 using System.Data;
 using System.Drawing;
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
        private void ArrangeExplorerBarGroups() {
            SingletonHolder0362.Invoke(tabbedMdiManager); Sentinel140.Invoke(explorerBar); InstanceHolder1304.Invoke(explorerBar);
            try {
                UltraExplorerBarGroup ep = InstanceHolder023.Invoke(SingletonHolder0306.Invoke(explorerBar), Durations.GetString(35898)); UltraExplorerBarGroup ep1 = InstanceHolder023.Invoke(SingletonHolder0306.Invoke(explorerBar), Durations.GetString(35919));
                int ep2 = 135; int ep3 = 0;
                if (SingletonHolder1042.Invoke(dockManager, Durations.GetString(35877)) != null) { Size ep4 = InstanceHolder1254.Invoke(InstanceHolder1414.Invoke((DockableControlPane)(SingletonHolder1042.Invoke(dockManager, Durations.GetString(35877))))); ep3 = ep4.Width; }
                else { Size ep5 = SingletonHolder1173.Invoke(explorerBar); ep3 = ep5.Width; }
                if (!SingletonHolder0225.Invoke(ep1)) { ep2 = ep2 - 20; } if (!SingletonHolder0225.Invoke(ep)) { ep2 = ep2 - 20; }
                if (SingletonHolder0225.Invoke(ep1)) {
                    int ep6 = SingletonHolder0225.Invoke(ep) ? 100 : 0; SentinelOneHundredSeven.Invoke(Sentinel110.Invoke(ep), ep6);
                    Size ep7 = SingletonHolder1173.Invoke(explorerBar); ep3 = ep7.Width;
                    SentinelOneHundredSeven.Invoke(Sentinel110.Invoke(ep1), ep3 - (ep2 + ep6) > 0 ? ep3 - (ep2 + ep6) : 0);
                }
                else {
                    UltraExplorerBarGroupSettings ep8 = Sentinel110.Invoke(ep);
                    Size ep9 = SingletonHolder1173.Invoke(explorerBar); ep3 = ep9.Width; SentinelOneHundredSeven.Invoke(ep8, ep3 - ep2 > 0 ? ep3 - ep2 : 0);
                    SentinelOneHundredSeven.Invoke(Sentinel110.Invoke(ep1), 0);
                }
            }
            finally { EnsureTabVisible();
                InstanceHolder0355.Invoke(explorerBar, false); InstanceHolder0282.Invoke(explorerBar); SingletonHolder0802.Invoke(explorerBar); SingletonHolder141.Invoke(explorerBar);
                SingletonHolder0492.Invoke(tabbedMdiManager);
            }
            return ;
        }
        private void FileMenu_DropDownOpening(object c, System.EventArgs e) {
            try {
                if (SentinelFiftyOne.Call(this) != null && !CyriRaMgr.BackgroundTaskList.Instance.IsBusy && !LoadInProgress) {
                    InstanceHolder92.Invoke(this.exportMenuItem, true); bool ep = false;
                    try { ep = (SentinelThirtySeven.Invoke(InstanceHolder0696.Call()) > 0); } catch (Win32Exception ep1) { if (!isMdiReady) { isMdiReady = true; VPUI.UI.ShowError(this, ep1); } }
                    InstanceHolder92.Invoke(this.miPrint, ep); InstanceHolder92.Invoke(this.miPrintPreview, ep); InstanceHolder92.Invoke(this.miPageSetup, ep);
                }
                else {
                    InstanceHolder92.Invoke(this.miPageSetup, false); InstanceHolder92.Invoke(this.miPrintPreview, false); InstanceHolder92.Invoke(this.miPrint, false); InstanceHolder92.Invoke(this.exportMenuItem, false);
                }
                InstanceHolder92.Invoke(this.openMenuItem, activeDocument.ActiveOperation == null && !CyriRaMgr.BackgroundTaskList.Instance.IsBusy && !LoadInProgress);
                InstanceHolder92.Invoke(this.optionsMenuItem, !CyriRaMgr.BackgroundTaskList.Instance.IsBusy && !LoadInProgress);
                InstanceHolder92.Invoke(this._miViewESTHistoryMap,
                    SentinelFiftyOne.Call(this) != null && !CyriRaMgr.BackgroundTaskList.Instance.IsBusy && SentinelFiftyOne.Call(this) is FormGrid);
                InstanceHolder92.Invoke(this._miViewRelativePerformance,
                    SentinelFiftyOne.Call(this) != null && !CyriRaMgr.BackgroundTaskList.Instance.IsBusy && SentinelFiftyOne.Call(this) is FormGrid);
                InstanceHolder92.Invoke(this._miViewPerformancePlot,
                    SentinelFiftyOne.Call(this) != null && SentinelFiftyOne.Call(this) is IndicatorChartTab && !CyriRaMgr.BackgroundTaskList.Instance.IsBusy && !LoadInProgress);
            }
            catch (Exception ex) { VPUI.UI.ShowError(this, ex); }
        }
        private void OnVisualHintsChanged(object c, System.EventArgs e) { SetVisualHintsPropertiesVisibility(); }
        private void SetVisualHintsPropertiesVisibility() { return ; }
        public void RestartApp() { activeDocument.CloseWorkspace(); marketControl.Cleanup(); CyriRaMgr.AppMgr.Instance.Cleanup(); LaunchNewInstance(); return ; }
        private void OnPageSetupClick(object c, System.EventArgs e) {
            try { if (SentinelFiftyOne.Call(this) is TabView) { TabView ep = (TabView)(SentinelFiftyOne.Call(this)); if (ep != null) {
                    PageSetupDialog ep1 = Holder71.Call();
                    try { Sentinel028.Invoke(ep1, new EventHandler(OnPageSetupHelpRequest)); Sentinel003.Invoke(ep1, true); SentinelHolder118.Invoke(ep1, ep.PrintDocument); if (InstanceHolder0102.Call(InstanceHolder0575.Call(typeof(FormReport).TypeHandle), InstanceHolder0923.Invoke(ep))) { SingletonHolder0902.Invoke(ep1, false ); }
                        if (InstanceHolder0403.Invoke(ep1) == DialogResult.OK) { if (Sentinel038.Invoke(SingletonHolder017.Invoke(SingletonHolder038.Invoke(ep1))) >= 75) { if (InstanceHolder0102.Call(InstanceHolder0575.Call(typeof(FormReport).TypeHandle), InstanceHolder0923.Invoke(ep))) {
                                        if (SingletonHolder0446.Call(Durations.GetString(35934), Durations.GetString(36188), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                                            SingletonHolder0672.Invoke(SingletonHolder017.Invoke(SingletonHolder038.Invoke(ep1)), 50); } }
                                ep.ApplyPageSettings(); activeDocument.HasBlockedViews = true; } } // Apply page settings, if OK'd.
                    finally { if (ep1 != null) { SingletonHolder0826.Invoke(ep1); } };
                } } } catch (Exception ex) { VPUI.UI.ShowError(this, ex); }
            return ;
        }
        private void OnPageSetupHelpRequest(object c, EventArgs e) { InstanceHolder0683.Call(this, HelpFileName, System.Windows.Forms.HelpNavigator.KeywordIndex, Durations.GetString(36245)); }
        private void OnPrintPreviewClick(object c, System.EventArgs e) {
            TabView ep = SentinelFiftyOne.Call(this) as TabView;
            try { if (ep != null) { ep.IsPrinting = true; ep.PrintPreview();
                } } catch (Exception ex) { VPUI.UI.ShowError(this, ex); }
            if (ep != null) { ep.IsPrinting = false; }
        }
        private void OnPrintClick(object c, System.EventArgs e) {
            if (!InstanceHolder0095.Invoke(printButton)) { return ; }
            TabView ep = SentinelFiftyOne.Call(this) as TabView;
            try { if (ep != null) { ep.IsPrinting = true; ep.Print(); } } catch (Exception ex) { VPUI.UI.ShowError(this, ex); }
            if (ep != null) { ep.IsPrinting = false; }
        }
        private void OnGlobalSettingsClick(object c, EventArgs e) { try { ResetMarketTree = ResetDisplayRange = false;
                FormGlobalSettings ep = new FormGlobalSettings(); try { DialogResult ep1 = InstanceHolder0363.Invoke(ep);} finally { if (ep != null) { SingletonHolder0826.Invoke(ep); } };
                if (ResetMarketTree) { marketControl.Reset(); } if (ResetDisplayRange) { ApplyDisplayRangeFromSettings(); } // Reset tree when market changes.
            } catch (Exception ex) { VPUI.UI.ShowError(this, ex); } }
        private void OnPropertiesClick(object c, System.EventArgs e) {
            try {
                DockablePaneBase ep = SingletonHolder1042.Invoke(dockManager, Durations.GetString(35788));
                if (SingletonHolder1042.Invoke(dockManager, Durations.GetString(35788)) != null) { dockPane = (DockableControlPane)(SingletonHolder1042.Invoke(dockManager, Durations.GetString(35788)));
                    if (SentinelEighteen.Invoke(dockPane)) { if (SingletonHolder1366.Invoke(dockPane) != null) { (SingletonHolder1366.Invoke(dockPane) as IntelliscanControl).ShowProperties(); return ; } } }
                TabView ep2 = SentinelFiftyOne.Call(this) as TabView;
                this.ShowProperties(ep2);
            } catch (Exception ex) { VPUI.UI.ShowError(this, ex); }
        }
        public void ShowProperties(TabView tabView) {
            if (tabView == null) { return ; }
            if ((!tabView.ControlVisible) || (tabView.IsReplaceInProgress) || !(this.actualDisplayIndex == this.expectedDisplayIndex)) { return ; }
            tabView.Properties(); UpdateToolbarButtons();
        }
        private void OnLayoutChanged(object c, EventArgs e) {
            try { SingletonHolder0362.Invoke(tabbedMdiManager); SingletonHolder1174.Call(this); SingletonHolder0492.Invoke(tabbedMdiManager);
            } catch (Exception ex) { VPUI.UI.ShowError(this, ex); }
        }
        private void ViewMenu_DropDownOpening(object c, System.EventArgs e) {
            bool ep = SentinelFiftyOne.Call(this) != null;
            if (CyriRaMgr.BackgroundTaskList.Instance.IsBusy) { ep = false; } // Active Tab and Not Busy.
            DockableControlPane ep1 = (DockableControlPane)(SingletonHolder1042.Invoke(dockManager, Durations.GetString(35877)));
            InstanceHolder1022.Invoke(intelliScanMenuItem, ((ep1 != null)  && !SingletonHolder0964.Invoke(ep1)));
            InstanceHolder92.Invoke(_miCorrectionsMode, false); InstanceHolder92.Invoke(_miShowMeasurementHighlights, false); InstanceHolder92.Invoke(_miShowTabularTimings, false); InstanceHolder92.Invoke(miViewBlankingEvents, false); InstanceHolder92.Invoke(miViewCommercialDistinct, false); InstanceHolder92.Invoke(pageViewMenuItem, false); InstanceHolder92.Invoke(facingPagesMenuItem, false); InstanceHolder92.Invoke(stackedViewMenuItem, false);
            if (ep) { TabView ep2 = SentinelFiftyOne.Call(this) as TabView; if (ep2 != null) { InstanceHolder92.Invoke(_miShowMeasurementHighlights, SingletonHolder1273.Call(InstanceHolder0252.Invoke(ep2.View), SentinelSeventyEight.Invoke(ep2.View)));
                InstanceHolder92.Invoke(_miShowTabularTimings, SingletonHolder1273.Call(SingletonHolder25.Invoke(ep2.View), SingletonHolder0635.Invoke(ep2.View)));
                InstanceHolder92.Invoke(miViewBlankingEvents, !SingletonHolder0582.Invoke(ep2.View) && (!(ep2 is IndicatorChartTab) || InstanceHolder1405.Invoke(ep2.View) != EDisplayRange.eDR_5_Day && InstanceHolder1405.Invoke(ep2.View) != EDisplayRange.eDR_Week));
                InstanceHolder92.Invoke(miViewCommercialDistinct, !InstanceHolder87.Invoke(ep2.View) && (!(ep2 is IndicatorChartTab) || InstanceHolder1405.Invoke(ep2.View) != EDisplayRange.eDR_5_Day && InstanceHolder1405.Invoke(ep2.View) != EDisplayRange.eDR_Week));
                InstanceHolder92.Invoke(_miCorrectionsMode, true);
                this.UpdatePageNavigation();
            } }
        }
        private void UpdatePageNavigation() {
            InstanceHolder92.Invoke(pageViewMenuItem, false); InstanceHolder92.Invoke(facingPagesMenuItem, false); InstanceHolder92.Invoke(stackedViewMenuItem, false);
            if (SentinelFiftyOne.Call(this) != null) { TabView ep = SentinelFiftyOne.Call(this) as TabView;
                if (ep != null) { if (ep.ControlVisible) {
                        InstanceHolder92.Invoke(pageViewMenuItem, SingletonHolder0832.Invoke(ep.View) != EViewType.Chart);
                        InstanceHolder92.Invoke(facingPagesMenuItem, SingletonHolder0832.Invoke(ep.View) != EViewType.Report);
                        InstanceHolder92.Invoke(stackedViewMenuItem, SingletonHolder0832.Invoke(ep.View) != EViewType.Grid);
                    }
                }
            }
        }
        private void ScreenSizeMenu_DropDownOpening(object c, System.EventArgs e) {
            InstanceHolder1022.Invoke(_miScreenLarge, false );  InstanceHolder1022.Invoke(_miScreenMedium, false );  InstanceHolder1022.Invoke(_miScreenSmall, false ); InstanceHolder1022.Invoke(_miScreenCustom, false );
            if (!SingletonHolder1394.Invoke(mainToolStrip)) { InstanceHolder1022.Invoke(_miScreenCustom, true); return ; }
            Size ep1 = SingletonHolder0294.Invoke(mainToolStrip);
            int ep = ep1.Width;
            switch (ep) {
                case 36:
                    InstanceHolder1022.Invoke(_miScreenMedium, true); break;
                case 24:
                    InstanceHolder1022.Invoke(_miScreenSmall, true); break;
                case 48:
                    InstanceHolder1022.Invoke(_miScreenLarge, true); break;
            }
        }
        private void OnScreenLargeClick(object c, System.EventArgs e) { this.ApplyToolbarImageSize(48); }
        private void OnScreenMediumClick(object c, System.EventArgs e) { this.ApplyToolbarImageSize(36); }
        private void OnScreenSmallClick(object c, System.EventArgs e) { this.ApplyToolbarImageSize(24); }
    }
 }
