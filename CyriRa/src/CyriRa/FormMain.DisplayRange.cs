using System;
using System.Data;
using System.Drawing;
using System.Security.Principal;
using System.Timers;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinTabbedMdi;

using TelmeVo;
using Microsoft.Win32;

using Singletons;
using CyriRaMgr;
using VPHelper;
using VPModel;
using VPProv;
using VPUI;
using GaldaZa;

namespace CyriRa
{
    /// <summary>
    /// Main form of the application. Consists of several controls.
    /// </summary>
    public partial class FormMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Hides the toolbars.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void OnToolStripHidden(object sender, EventArgs e)
        {
            Properties.Settings.Default.ToolStripMainVisible = false;
            Properties.Settings.Default.Save();

            mainToolStrip.Visible = false;
        }

        /// <summary>
        /// Sets button sizes by setting the toolbars.
        /// </summary>
        /// <param name="size">The requested tool bar size.</param>
        private void ApplyToolbarImageSize(int size)
        {
            ControlUtility.UpdatedDisplayVerticalScrollBars();

            tabbedMdiManager.BeginUpdate();
            SuspendLayout();
            mainToolStrip.SuspendLayout();
            mainToolStrip.AutoSize = false;
            printButton.Enabled = false;
            mainToolStrip.Visible = true;
            mainToolStrip.ImageScalingSize = new Size(size, size);
            printButton.Enabled = true;
            mainToolStrip.AutoSize = true;
            mainToolStrip.ResumeLayout(false);
            mainToolStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
            tabbedMdiManager.EndUpdate();
            Refresh();

            Properties.Settings.Default.ToolStripMainImageSize = new Size(size, size);
            Properties.Settings.Default.ToolStripMainVisible = mainToolStrip.Visible;
            Properties.Settings.Default.Save();

            ControlUtility.UpdatedDisplayVerticalScrollBars();
        }

        /// <summary>
        /// Updates the display range menu items for the active view.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void OnDisplayRangeMenuOpening(object sender, EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem medMenu = sender as System.Windows.Forms.ToolStripMenuItem;

            TabView activeTabView = ActiveMdiChild as TabView;
            DateTime displayDate;
            int dayDiff = 0;

            if (activeTabView != null)
            {
                displayDate = activeTabView.View.DataFrom;

                if (activeTabView.View.DataEnd != DateTime.MinValue)
                {
                    TimeSpan diff = ControlUtility.GetDateDiff(activeTabView.View.DataEnd, displayDate);

                    dayDiff = diff.Days;
                }
                else
                {
                    TimeSpan diff = ControlUtility.GetDateDiff(DateTime.Today, displayDate);

                    dayDiff = diff.Days;
                }
            }

            if ((EDisplayRange)Enum.ToObject(typeof(EDisplayRange), AppMgr.VPProperties.DataDisplayRange) == EDisplayRange.Days)
            {
                viewOneWeekToolStripMenuItem.Enabled = medMenu.Enabled && dayDiff >= 8;
                viewTwoWeeksToolStripMenuItem.Enabled = medMenu.Enabled && dayDiff >= 14;
                viewFourWeeksToolStripMenuItem.Enabled = medMenu.Enabled && dayDiff >= 28;
                viewTwoMonthsToolStripMenuItem.Enabled = medMenu.Enabled && dayDiff >= 60;
                viewThreeMonthsToolStripMenuItem.Enabled = medMenu.Enabled && dayDiff >= 90;
                viewSixMonthsToolStripMenuItem.Enabled = medMenu.Enabled && dayDiff >= 181;
                viewNineMonthsToolStripMenuItem.Enabled = medMenu.Enabled && dayDiff >= 270;
                viewOneYearToolStripMenuItem.Enabled = medMenu.Enabled && dayDiff >= 366;
                viewTwoYearsToolStripMenuItem.Enabled = medMenu.Enabled && dayDiff >= 731;
                viewThreeYearsToolStripMenuItem.Enabled = medMenu.Enabled && dayDiff >= 1096;
                viewFourYearsToolStripMenuItem.Enabled = medMenu.Enabled && dayDiff >= 1460;
            }
            else
            {
                viewOneWeekToolStripMenuItem.Enabled = medMenu.Enabled && dayDiff > 8;
                viewTwoWeeksToolStripMenuItem.Enabled = medMenu.Enabled && dayDiff > 14;
                viewFourWeeksToolStripMenuItem.Enabled = medMenu.Enabled && dayDiff > 28;
                viewTwoMonthsToolStripMenuItem.Enabled = medMenu.Enabled && dayDiff > 62;
                viewThreeMonthsToolStripMenuItem.Enabled = medMenu.Enabled && dayDiff > 93;
                viewSixMonthsToolStripMenuItem.Enabled = medMenu.Enabled && dayDiff > 183;
                viewNineMonthsToolStripMenuItem.Enabled = medMenu.Enabled && dayDiff > 273;
                viewOneYearToolStripMenuItem.Enabled = medMenu.Enabled && dayDiff > 366;
                viewTwoYearsToolStripMenuItem.Enabled = medMenu.Enabled && dayDiff > 732;
                viewThreeYearsToolStripMenuItem.Enabled = medMenu.Enabled && dayDiff > 1097;
                viewFourYearsToolStripMenuItem.Enabled = medMenu.Enabled && dayDiff > 1462;
                view25YearsToolStripMenuItem.Enabled = medMenu.Enabled;
                view30YearsToolStripMenuItem.Enabled = medMenu.Enabled;
            }

            viewOneWeekToolStripMenuItem.Checked = false;
            viewTwoWeeksToolStripMenuItem.Checked = false;
            viewFourWeeksToolStripMenuItem.Checked = false;
            viewTwoMonthsToolStripMenuItem.Checked = false;
            viewThreeMonthsToolStripMenuItem.Checked = false;
            viewSixMonthsToolStripMenuItem.Checked = false;
            viewNineMonthsToolStripMenuItem.Checked = false;
            viewOneYearToolStripMenuItem.Checked = false;
            viewTwoYearsToolStripMenuItem.Checked = false;
            viewThreeYearsToolStripMenuItem.Checked = false;
            viewFourYearsToolStripMenuItem.Checked = false;

            if (activeTabView != null)
            {
                switch (activeTabView.View.DisplayRange)
                {
                    case EDisplayRange.Days:
                        viewOneWeekToolStripMenuItem.Checked = true;
                        break;
                    case EDisplayRange.Days14:
                        viewTwoWeeksToolStripMenuItem.Checked = true;
                        break;
                    case EDisplayRange.Months1:
                        viewFourWeeksToolStripMenuItem.Checked = true;
                        break;
                    case EDisplayRange.Months2:
                        viewTwoMonthsToolStripMenuItem.Checked = true;
                        break;
                    case EDisplayRange.Months3:
                        viewThreeMonthsToolStripMenuItem.Checked = true;
                        break;
                    case EDisplayRange.Months6:
                        viewSixMonthsToolStripMenuItem.Checked = true;
                        break;
                    case EDisplayRange.Months9:
                        viewNineMonthsToolStripMenuItem.Checked = true;
                        break;
                    case EDisplayRange.Months12:
                        viewOneYearToolStripMenuItem.Checked = true;
                        break;
                    case EDisplayRange.Months24:
                        viewTwoYearsToolStripMenuItem.Checked = true;
                        break;
                    case EDisplayRange.Months36:
                        viewThreeYearsToolStripMenuItem.Checked = true;
                        break;
                    case EDisplayRange.Months48:
                        viewFourYearsToolStripMenuItem.Checked = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Data will cover one week of data.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void OnDisplayRange2Click(object sender, EventArgs e)
        {
            SetDisplayRange(EDisplayRange.Days);
        }

        /// <summary>
        /// Data will cover two weeks of data.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void OnDisplayRange3Click(object sender, EventArgs e)
        {
            SetDisplayRange(EDisplayRange.Days14);
        }

        /// <summary>
        /// Data will cover four weeks of data.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void OnDisplayRange4Click(object sender, EventArgs e)
        {
            SetDisplayRange(EDisplayRange.Months1);
        }

        /// <summary>
        /// Data will cover two months of data.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void OnDisplayRange5Click(object sender, EventArgs e)
        {
            SetDisplayRange(EDisplayRange.Months2);
        }

        /// <summary>
        /// Data will cover three months of data.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void OnDisplayRange6Click(object sender, EventArgs e)
        {
            SetDisplayRange(EDisplayRange.Months3);
        }

        /// <summary>
        /// Data will cover six months of data.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void OnDisplayRange7Click(object sender, EventArgs e)
        {
            SetDisplayRange(EDisplayRange.Months6);
        }

        /// <summary>
        /// Data will cover nine months of data.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void OnDisplayRange8Click(object sender, EventArgs e)
        {
            SetDisplayRange(EDisplayRange.Months9);
        }

        /// <summary>
        /// Data will cover one year of data.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void OnDisplayRange9Click(object sender, EventArgs e)
        {
            SetDisplayRange(EDisplayRange.Months12);
        }

        /// <summary>
        /// Data will cover two years of data.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void OnDisplayRange10Click(object sender, EventArgs e)
        {
            SetDisplayRange(EDisplayRange.Months24);
        }

        /// <summary>
        /// Data will cover three years of data.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void OnDisplayRange11Click(object sender, EventArgs e)
        {
            SetDisplayRange(EDisplayRange.Months36);
        }

        /// <summary>
        /// Data will cover four years of data.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void OnDisplayRange12Click(object sender, EventArgs e)
        {
            SetDisplayRange(EDisplayRange.Months48);
        }

        /// <summary>
        /// Displays a custom range chosen as a number of days or as dates.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void OnCustomDisplayRangeClick(object sender, EventArgs e)
        {
            if (displayRangeBox.SelectedIndex == 1)
            {
                TabView activeTabView = ActiveMdiChild as TabView;

                if (activeTabView != null)
                {
                    FormFromToDates dlg = new FormFromToDates(activeTabView.View.Clone());

                    using (dlg)
                    {
                        if (dlg.ShowDialog() != DialogResult.OK)
                        {
                            return;
                        }

                        VPModel.View.Copy(dlg.View, activeTabView.View);
                    }
                }
            }

            if (displayRangeBox.SelectedIndex == 0)
            {
                TabView tabView = ActiveMdiChild as TabView;

                if (tabView != null)
                {
                    FormDays formDays = new FormDays(tabView.View.Clone());

                    using (formDays)
                    {
                        if (formDays.ShowDialog() != DialogResult.OK)
                        {
                            return;
                        }

                        VPModel.View.Copy(formDays.View, tabView.View);
                    }
                }
            }

            SetDisplayRange((EDisplayRange)displayRangeBox.SelectedIndex);
        }

        /// <summary>
        /// Applies a display range to the active view.
        /// </summary>
        /// <param name="range">The requested display range.</param>
        private void SetDisplayRange(EDisplayRange range)
        {
            TabView tabView = ActiveMdiChild as TabView;

            if (tabView != null)
            {
                if (tabView.View.DisplayRange == range
                    && tabView.View.DisplayRange != EDisplayRange.Days
                    && tabView.View.DisplayRange != EDisplayRange.Days)
                {
                    return;
                }

                tabView.View.DisplayRange = range;
                tabView.View.ApplyDisplayRange();

#if OTHERPRODUCT
                if (tabView is IndicatorChartTab)
                {
                    tabView.View.Indicators.Reset();
                }
#endif

                tabView.DisplayRange();
                UpdateToolbarButtons();
            }
        }

        /// <summary>
        /// Shows and hides the left pane.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void ToggleXbMainPane(object sender, EventArgs e)
        {
            try
            {
                // Update automatically.
                ControlUtility.UpdatedDisplayVerticalScrollBars();

                printButton.Enabled = false;
                openButton.Enabled = false;

                Properties.Settings.Default.XbMainVisible = !Properties.Settings.Default.XbMainVisible;
                Properties.Settings.Default.Save();

                if (Properties.Settings.Default.XbMainVisible)
                {
                    dockManager.PaneFromControl(explorerBar).Show();
                    dockManager.PaneFromControl(explorerBar).Dock(DockedSide.Left);
                }
                else
                {
                    dockManager.PaneFromControl(explorerBar).Close();
                }

                explorerBar.Visible = Properties.Settings.Default.XbMainVisible;
                intelliscanButton.Checked = explorerBar.Visible;

                if (DocControlPaneExplorer != null)
                {
                    if (DocControlPaneExplorer.Control.Visible)
                    {
                        DisplayIntelliscanPane();
                    }
                }

                ToggleNavigationPane();

                printButton.Enabled = true;
                openButton.Enabled = true;
            }
            catch (Exception ex)
            {
                UI.ShowError(this, ex);
            }
        }

        /// <summary>
        /// Displays the tab navigation status bar or not.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void ToggleStatusStripVisible(object sender, EventArgs e)
        {
            try
            {
                // Update automatically.
                ControlUtility.UpdatedDisplayVerticalScrollBars();

                statusStrip.Visible = !statusStrip.Visible;
                Properties.Settings.Default.StatusStripMainVisible = statusStrip.Visible;
                Properties.Settings.Default.Save();

                UpdateStatusStripVisibility();
            }
            catch (Exception ex)
            {
                UI.ShowError(this, ex);
            }
        }

        /// <summary>
        /// Navigate to previous page.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void OnPrevPageClick(object sender, EventArgs e)
        {
            try
            {
                if (this.zoomInButton.Enabled)
                {
                    // Do previous page logic.
                    TabView tabView = ActiveMdiChild as TabView;

                    if (tabView != null)
                    {
                        tabView.PrevPage();
                        this.UpdateToolbarButtons();
                    }
                }
            }
            catch (Exception ex)
            {
                UI.ShowError(this, ex);
            }
        }

        /// <summary>
        /// Download traders when the login to TODS is successful.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void OnBraleDexDownloadClick(object sender, EventArgs e)
        {
            try
            {
                if (!ValidateLicenseStatus())
                {
                    return;
                }

                if (BackgroundTaskList.Instance.IsBusy
                    || Instance.LoadInProgress)
                {
                    DialogResult dialogResult = MessageBox.Show(VPLocRes.GetVPLocRes().GetString(200917), AppMgr.Instance.GetProductTitle(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    using (FormBraleDexDownload form = new FormBraleDexDownload())
                    {
                        DialogResult dialogResult = form.ShowDialog(this);
                    }
                }
            }
            catch (Exception exc)
            {
                UI.ShowError(this, exc);
            }
        }

        /// <summary>
        /// Navigate to next page.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void OnNextPageClick(object sender, EventArgs e)
        {
            try
            {
                if (this.zoomOutButton.Enabled)
                {
                    // Do next page logic.
                    TabView tabView = ActiveMdiChild as TabView;

                    if (tabView != null)
                    {
                        tabView.NextPage();
                        this.UpdateToolbarButtons();
                    }
                }
            }
            catch (Exception ex)
            {
                UI.ShowError(this, ex);
            }
        }
    }
}
