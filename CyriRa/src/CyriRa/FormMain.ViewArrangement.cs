using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinListBar;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Shared;
using VPModel;
using GaldaZa;
using VPUI;
using DataAccess;
using Common;
using System.IO.IsolatedStorage;
using CyriRaMgr;
using Singletons;

#if !EXPR_RELEASE
using TelmeVo;
using System.ServiceModel;
#endif

namespace CyriRa
{
    public partial class FormMain : System.Windows.Forms.Form
    {
        #region Zoom Editor TabView
        private void OnFitWidthClick(object sender, System.EventArgs e)
        {
            try
            {
                if (fitWidthButton.Checked)
                {
                    TabView tab = ActiveMdiChild as TabView;
                    if (tab != null)
                    {
                        if (tab.View != null)
                        {
#if POLYSOMNOGRAM
                            if (tab is IndicatorChartTab)
                            {
                                (tab.View as PolysomnogramView).ControlPugAnalysisFlag();
                            }
#endif
                            tab.ApplyZoom(VPModel.View.applyZoomType.In);
                            UpdateToolbarButtons();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                UI.ShowError(this, exc);
            }
        }

        private void OnFitHeightClick(object sender, System.EventArgs e)
        {
            try
            {
                if (fitHeightButton.Checked)
                {
                    TabView tab = ActiveMdiChild as TabView;
                    if (tab != null)
                    {
                        if (tab.View != null)
                        {
#if POLYSOMNOGRAM
                            if (tab is IndicatorChartTab)
                            {
                                (tab.View as PolysomnogramView).ControlPugAnalysisFlag();
                            }
#endif
                            tab.ApplyZoom(VPModel.View.applyZoomType.Out);
                            UpdateToolbarButtons();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                UI.ShowError(this, exc);
            }
        }
        #endregion

        #region Switch TabView

        public void SwitchView(VPModel.EViewType viewType)
        {
            try
            {
                TabView currentView = ActiveMdiChild as TabView;
                if (currentView != null)
                {
                    this.tabbedMdiManager.SuspendLayout();
                    currentView.SwitchView(viewType);
                    
                    if (0 < actualDisplayIndex) // zoom function needed
                    {
                        if (MdiChildren.Length == 1)	// eliminate double attampt (when there are more than one tabs
                        {
                            int efViewZoom = Interlocked.Exchange(ref actualDisplayIndex, 0);
                            int efviewStart = Interlocked.Exchange(ref expectedDisplayIndex, 0);
                            (ActiveMdiChild as TabView).SetStatusPanels();
                        }
                        else  // eject the queued zoom  atp
                        {
                            int ignore = Interlocked.Decrement(ref actualDisplayIndex);
                        }
                    }
                    UpdatePageNavigation();
                    UpdateToolbarButtons();
                    this.tabbedMdiManager.ResumeLayout();
                }
            }
            catch (Exception exc)
            {
                UI.ShowError(this, exc);
            }
        }

        private void OnSingleViewClick(object sender, System.EventArgs e)
        {
            pageViewMenuItem.Checked = false;
            pageViewButton.Checked = false;
            SwitchView(EViewType.Chart);
        }

        private void OnSideBySideViewClick(object sender, System.EventArgs e)
        {
            facingPagesMenuItem.Checked = false;
            facingPagesButton.Checked = false;
            SwitchView(EViewType.Report);
        }

        private void OnStackedViewClick(object sender, System.EventArgs e)
        {
            stackedViewMenuItem.Checked = false;
            stackedViewButton.Checked = false;
            SwitchView(EViewType.Grid);
        }

        #endregion

        #region "View option menu/children window a rragnement

        private void OnResetLayoutClick(object sender, System.EventArgs e)
        {
            UpdateMenuState();
        }

        private void OnTileHorizontalClick(object sender, System.EventArgs e)
        {
            try
            {
                if (TabView.IsMaximized)
                {
                    DialogResult dr = MessageBox.Show(UiResources.CyriRaUnableToAddTab, AppMgr.Instance.GetProductTitle(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Check the size of each window
                Size dockablePaneSize = this.tabbedMdiManager.ActiveTab.Form.Size;
                if (dockablePaneSize.Height < 100)
                {
                    DialogResult dr = MessageBox.Show(UiResources.CyriRaTabSpace + "  " + UiResources.CyriRaUnableToAddTab, AppMgr.Instance.GetProductTitle(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                MdiTabGroup tabGroup = this.tabbedMdiManager.CreateNewTabGroup(this.tabbedMdiManager.ActiveTab, MdiTabGroupPosition.Next, Orientation.Horizontal);
            }
            catch (Exception exc)
            {
                UI.ShowError(this, exc);
            }
        }

        private void OnTileVerticalClick(object sender, System.EventArgs e)
        {
            try
            {
                if (TabView.IsMaximized)
                {
                    DialogResult dr = MessageBox.Show(UiResources.CyriRaUnableToAddTab, AppMgr.Instance.GetProductTitle(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Check the size of each window
                Size dockablePaneSize = this.tabbedMdiManager.ActiveTab.Form.Size;
                if (dockablePaneSize.Width < 100)
                {
                    DialogResult dr = MessageBox.Show(UiResources.CyriRaTabSpace + "  " + UiResources.CyriRaUnableToAddTab, AppMgr.Instance.GetProductTitle(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                MdiTabGroup tabGroup = this.tabbedMdiManager.CreateNewTabGroup(this.tabbedMdiManager.ActiveTab, MdiTabGroupPosition.Next, Orientation.Vertical);
            }
            catch (Exception exc)
            {
                UI.ShowError(this, exc);
            }
        }
        #endregion


        #region Internal functions


        /// <summary>
        ///  Close All Tabs 
        /// </summary>
        private void OnClearAllClick(object sender, System.EventArgs e)
        {
            try
            {
                AppMgr.Instance.IsSiteContent = false;
                CloseAllTabs();
                int ignored = Interlocked.Exchange(ref completedViewCount, 0);
                ignored = Interlocked.Exchange(ref maxRetries, 0);
                int ignored2 = Interlocked.Exchange(ref expectedDisplayIndex, 0);
                ignored = Interlocked.Exchange(ref actualDisplayIndex, 0);
                CloseIntelliscanPane(false);
                Boolean isHl7Cleared = AppMgr.Instance.ClearAllContractData();
                AppMgr.Instance.IsSiteContent = true;
            }
            catch (Exception exc)
            {
                UI.ShowError(this, exc);
            }
        }

        #endregion
    }
}
