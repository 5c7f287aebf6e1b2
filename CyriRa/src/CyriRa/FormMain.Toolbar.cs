/*
 * Keeps the main window's toolbar buttons, view-mode menu items, display-range combo box and
 * navigation-pane button in step with the active tabbed MDI child. EnableUI sets a blanket enabled
 * state and then calls UpdateToolbarButtons. UpdateToolbarButtons recomputes each control from the
 * active TabView's visibility, zoom limits, display range and view type, and detaches the combo
 * box's change handler while it writes to it. ApplyDisplayRangeFromSettings rebuilds the combo
 * items from stored properties, and ToggleNavigationPane, the group events and ResizeGroups
 * respond to the navigation pane and explorer bar. Several checks read shared form flags such as
 * isSuppressingTabEvents, isShuttingDown, abortRequested and isMdiReady.
 */
#region Namespaces

using Utility;
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Reflection;

using VPModel;
using VPUI;
using GaldaZa;
using VPHelper;
using CyriRaMgr;
using Singletons;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinExplorerBar;
using System.ServiceModel;
using TelmeVo;

#endregion

namespace CyriRa
{
    /// <summary>
    /// The main MDI form of the application.
    /// </summary>
    public partial class FormMain : Form
    {
        #region Methods

        /// <summary>
        /// After the base handling, sets the non-public MdiChild property of Form to null through
        /// reflection, passing null as the single argument; any exception from that call is
        /// swallowed so activation still completes.
        /// </summary>
        protected override void OnMdiChildActivate(EventArgs e)
        {
            // call base class first
            base.OnMdiChildActivate(e);
            try
            {
                typeof(Form).InvokeMember("MdiChild",
                            BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.SetProperty,
                            null, this, new object[] { null });
            }
            catch
            {
            }
        }

        /// <summary>
        /// Ignores activation changes while isSuppressingTabEvents is set; otherwise enables the
        /// close action from the active child's CanClose.
        /// </summary>
        private void OnActiveChildChanged(object sender, EventArgs e)
        {
            if (isSuppressingTabEvents)
                return;

            if (ActiveMdiChild != null)
                EnableActiveChildClose((ActiveMdiChild as TabView).CanClose);
        }

        /// <summary>
        /// Asks the active tab's view to reset its data; does nothing when no tab is active.
        /// </summary>
        private void ActivateTabView()
        {
            MdiTab tab = tabbedMdiManager.ActiveTab;
            if (tab != null)
                (tab.Form as TabView).View.ResetData();
        }

        /// <summary>
        /// Common toolbar controls take the given state directly. Each view-mode button and menu
        /// pair is enabled only when enabled is true and a TabView is active, and is disabled for
        /// one view type (Chart, Report, Grid in turn), so a Report view gets page view and stacked
        /// view but not facing pages.
        /// </summary>
        public void EnableUI(bool enabled)
        {
            // enable/disable toolbar items
            this.printButton.Enabled = enabled;
            this.openButton.Enabled = enabled;
            this.zoomInButton.Enabled = enabled;
            this.zoomOutButton.Enabled = enabled;
            this.displayRangeBox.Enabled = enabled;
            this.fitWidthButton.Enabled = enabled;
            this.fitHeightButton.Enabled = enabled;

            TabView tab = ActiveMdiChild as TabView;
            if (enabled && tab != null)
            {
                this.pageViewButton.Enabled = tab.View.CurrentViewType != EViewType.Chart;
                this.pageViewMenuItem.Enabled = this.pageViewButton.Enabled;
                this.facingPagesButton.Enabled = tab.View.CurrentViewType != EViewType.Report;
                this.facingPagesMenuItem.Enabled = this.facingPagesButton.Enabled;
                this.stackedViewButton.Enabled = tab.View.CurrentViewType != EViewType.Grid;
                this.stackedViewMenuItem.Enabled = this.stackedViewButton.Enabled;
            }
            else
            {
                this.pageViewButton.Enabled = false;
                this.pageViewMenuItem.Enabled = false;
                this.facingPagesButton.Enabled = false;
                this.facingPagesMenuItem.Enabled = false;
                this.stackedViewButton.Enabled = false;
                this.stackedViewMenuItem.Enabled = false;
            }

            // UpdateToolbarButtons recomputes the same controls from the active tab, so its
            // results are the final state.
            UpdateToolbarButtons();
        }

        //  button tool tips are also updated here
        public void UpdateToolbarButtons()
        {
            TabView tab = ActiveMdiChild as TabView;
            bool bTabFound = tab != null;

            if (bTabFound)
            {
                // prevent feedback from changing display range for this view
                displayRangeBox.SelectedIndexChanged -= comboBoxChangedHandler;

                // The tab counts as usable only if its control is visible, no replace is in
                // progress and actualDisplayIndex equals expectedDisplayIndex; otherwise the basic
                // buttons below are disabled.
                bTabFound = bTabFound
                    && tab.ControlVisible
                    && !tab.IsReplaceInProgress
                    && actualDisplayIndex == expectedDisplayIndex;
                if (bTabFound)
                {
                    // populate display range options for this view
                    EDisplayRange dr = DisplayRange.PopulateDisplayRange(displayRangeBox.ComboBox,
                        tab.View, CyriRaMgr.AppMgr.VPProperties.DataDisplayRange);
                }
            }

            printButton.Enabled = bTabFound;
            openButton.Enabled = bTabFound;
            zoomInButton.Enabled = bTabFound;
            zoomOutButton.Enabled = bTabFound;

            // The combo's enabled state is only touched when it wraps a ComboBox.
            if (displayRangeBox.ComboBox != null)
                displayRangeBox.Enabled = bTabFound;

            fitWidthButton.Enabled = bTabFound;
            fitHeightButton.Enabled = bTabFound;
            UpdateStatusStripVisibility();

            // Per-tab zoom, range and view-mode states apply only while the form is not shutting
            // down or aborting; otherwise the combo is reset to its first option and the view-mode
            // controls are disabled.
            if (tab != null && !isShuttingDown
                && !abortRequested)
            {
                if (tab.ControlVisible)
                {
                    zoomInButton.Enabled = !tab.View.IsZoomedInMax();
                    zoomOutButton.Enabled = !tab.View.IsZoomedOutMax();

                    // Fit width needs room to zoom in; for an IndicatorChartTab it is also
                    // disabled when the range is Custom or All. Fit height mirrors this with the
                    // zoom-out limit.
                    fitWidthButton.Enabled = !tab.View.IsZoomedInMax() && (
                        !(tab is IndicatorChartTab) || (tab.View.DisplayRange != EDisplayRange.Custom
                        && tab.View.DisplayRange != EDisplayRange.All));

                    fitHeightButton.Enabled = !tab.View.IsZoomedOutMax() && (
                        !(tab is IndicatorChartTab) || (tab.View.DisplayRange != EDisplayRange.Custom
                        && tab.View.DisplayRange != EDisplayRange.All));

                    // keep combo box synchronized with tab view
                    if (displayRangeBox.SelectedIndex != (int)tab.View.DisplayRange)
                    {
                        // Combo indexes correspond to EDisplayRange integer values. If the view's
                        // range is beyond the last item, the view is clamped to the member whose
                        // value is Count - 1; with 5 items and a range value of 7, it becomes
                        // value 4.
                        if ((int)tab.View.DisplayRange > displayRangeBox.Items.Count - 1)
                        {
                            // clamp to the last available option
                            tab.View.DisplayRange = (EDisplayRange)Enum.Parse(typeof(EDisplayRange),
                                Enum.GetName(typeof(EDisplayRange), displayRangeBox.Items.Count - 1));
                        }

                        // update combo box
                        displayRangeBox.BeginUpdate();
                        // BeginUpdate and EndUpdate bracket the selection change so the combo
                        // redraws once.
                        displayRangeBox.SelectedIndex = (int)tab.View.DisplayRange;
                        displayRangeBox.EndUpdate();
                    }

                    pageViewButton.Enabled = tab.View.CurrentViewType != EViewType.Chart;
                    pageViewMenuItem.Enabled = pageViewButton.Enabled;
                    facingPagesButton.Enabled = tab.View.CurrentViewType != EViewType.Report;
                    facingPagesMenuItem.Enabled = facingPagesButton.Enabled;
                    stackedViewButton.Enabled = tab.View.CurrentViewType != EViewType.Grid;
                    stackedViewMenuItem.Enabled = stackedViewButton.Enabled;
                }

                // Page navigation is refreshed for any active tab, even one whose control is
                // hidden.
                UpdatePageNavigation();
            }
            else
            {
                if (displayRangeBox.ComboBox != null)
                {
                    displayRangeBox.BeginUpdate();
                    displayRangeBox.SelectedIndex = 0;
                    displayRangeBox.EndUpdate();
                }

                pageViewButton.Enabled = false;
                pageViewMenuItem.Enabled = false;
                facingPagesButton.Enabled = false;
                facingPagesMenuItem.Enabled = false;
                stackedViewButton.Enabled = false;
                stackedViewMenuItem.Enabled = false;
            }

            // Re-attaches the change handler only when bTabFound is true, so user selections again
            // reach the view.
            if (bTabFound)
                displayRangeBox.SelectedIndexChanged += comboBoxChangedHandler;

            // this causes exception if no printer service is available
            try
            {
                // Printing stays enabled only if the earlier checks allowed it and at least one
                // printer is installed.
                printButton.Enabled = PrinterSettings.InstalledPrinters.Count > 0 && printButton.Enabled;
                printButton.ToolTipText = UiResources.CyriRaPrintToolTip;
            }
            catch (Win32Exception)
            {
                // On failure printing is disabled; the no-printer tooltip is set only while
                // isMdiReady is false, and that flag is then set to true.
                printButton.Enabled = false;
                if (!isMdiReady)
                {
                    isMdiReady = true;
                    printButton.ToolTipText = UiResources.CyriRaNoPrinter;
                }
            }
        }

        /// <summary>
        /// Repopulate the display range options from the data begin date
        /// and the display range stored in the properties.
        /// </summary>
        /// <remarks>
        /// When the stored range is the study period, the available ranges
        /// are extended to cover the time from the data begin date to today.
        /// </remarks>
        private void ApplyDisplayRangeFromSettings()
        {
            // get data begin and display range from the properties
            string strDataBegin = CyriRaMgr.AppMgr.VPProperties.DataBeginDate;
            string strDataRange = CyriRaMgr.AppMgr.VPProperties.DataDisplayRange;

            // Leaves the combo untouched when either property is empty.
            if (string.IsNullOrEmpty(strDataBegin) || string.IsNullOrEmpty(strDataRange))
                return;

            // use current date as data end date
            DateTime dtDataBegin = Convert.ToDateTime(strDataBegin, System.Globalization.DateTimeFormatInfo.InvariantInfo);
            DateTime dtDataEnd = DateTime.Now;

            // what is the actual data display range from the property
            EDisplayRange eDataRange = (EDisplayRange)Enum.Parse(typeof(EDisplayRange), strDataRange);

            displayRangeBox.BeginUpdate();
            // All existing options are removed before the list is rebuilt.
            displayRangeBox.Items.Clear();

            // what display range options are available
            object[] objChartsStudyPeriod = VPUI.DisplayRange.DisplayRangeValues.Split(';');
            int iIdxStudyPeriod = displayRangeBox.Items.Add(objChartsStudyPeriod[0]);
            int iIdxHistorical = displayRangeBox.Items.Add(objChartsStudyPeriod[1]);

            TimeSpan ts = dtDataEnd - dtDataBegin;

            // adjust if extended to today's date maximize range
            if (strDataRange == EDisplayRange.Custom.ToString())
            {
                // A Custom range is replaced by the largest range the span from the begin date to
                // now can cover, using strict comparisons: a begin date 400 days ago gives 400 >
                // 365, so Months24. A span of 60 days or less keeps Custom.
                if (ts.TotalDays > 1460)
                    eDataRange = EDisplayRange.Months60;
                else if (ts.TotalDays > 1095)
                    eDataRange = EDisplayRange.Months48;
                else if (ts.TotalDays > 730)
                    eDataRange = EDisplayRange.Months36;
                else if (ts.TotalDays > 365)
                    eDataRange = EDisplayRange.Months24;
                else if (ts.TotalDays > 270)
                    eDataRange = EDisplayRange.Months12;
                else if (ts.TotalDays > 180)
                    eDataRange = EDisplayRange.Months9;
                else if (ts.TotalDays > 90)
                    eDataRange = EDisplayRange.Months6;
                else if (ts.TotalDays > 60)
                    eDataRange = EDisplayRange.Months3;
            }

            // Adds one label per range from Days14 up to and including eDataRange; if eDataRange
            // precedes Days14, no range options are added.
            for (EDisplayRange eRange = EDisplayRange.Days14; eRange <= eDataRange; eRange++)
            {
                // add the option for this range
                int idxChart = displayRangeBox.Items.Add(objChartsStudyPeriod[(int)eRange]);
            }

            displayRangeBox.EndUpdate();
        }

        /// <summary>
        /// Update the navigation pane button's tool tip and image to the pane's state.
        /// </summary>
        private void ToggleNavigationPane()
        {
            // Looks up the navigation pane by its key in the dock manager.
            DockableControlPane dcpControls =
                (DockableControlPane)dockManager.ControlPanes["CyriRaNavPaneText"];
            if (dcpControls != null)
            {
                // An open pane gets the hide tooltip and image 0 and triggers a group
                // rearrangement. A closed or missing pane falls through to the show tooltip and
                // image 1.
                if (!dcpControls.Closed)
                {
                    intelliscanButton.ToolTipText = UiResources.CyriRaHideNavigationPane;
                    intelliscanButton.Image = imageList.Images[0];
                    ResizeGroups();
                    return;
                }
            }

            intelliscanButton.ToolTipText = UiResources.CyriRaShowNavPane;
            intelliscanButton.Image = imageList.Images[1];
        }

        /// <summary>
        /// Collapsing or expanding an explorer bar group rearranges all groups.
        /// </summary>
        private void OnGroupCollapsed(Object sender, GroupEventArgs e)
        {
            ResizeGroups();
        }

        private void OnGroupExpanded(Object sender, GroupEventArgs e)
        {
            ResizeGroups();
        }

        /// <summary>
        /// Arrange the explorer bar groups once the form's handle exists.
        /// </summary>
        public void ResizeGroups()
        {
            // BeginInvoke posts ArrangeExplorerBarGroups to the form's thread, and EndInvoke waits
            // for it to finish. The call is skipped until the handle exists, since
            // Control.BeginInvoke needs one.
            if (this.IsHandleCreated)
                this.EndInvoke(this.BeginInvoke(new System.Action(this.ArrangeExplorerBarGroups)));
        }

        /// <summary>Waits for a call posted by BeginInvoke (TabView.EndInvoke).</summary>
        public new object EndInvoke(IAsyncResult asyncResult)
        {
            // Hides Control.EndInvoke and forwards this form and the async result to
            // TabView.EndInvoke.
            return TabView.EndInvoke(this, asyncResult);
        }

        #endregion
    }
}
