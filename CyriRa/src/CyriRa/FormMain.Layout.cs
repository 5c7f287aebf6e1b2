/*
 * Manages the main window's layout: saving-free restoration of window and explorer-bar geometry
 * from application settings, MDI tab-group queries and moves, and the visibility of window-menu
 * items. RestoreWindowLayout reads the stored settings and falls back to ApplyDefaultLayout when
 * they are unset or off-screen. UpdateMenuState derives each menu item's visibility from the
 * active tab, its tab group and its sibling groups in the tabbed MDI manager. ApplyToVisible walks
 * nested tab groups recursively and then hands activation back to the tab that was active before.
 */
using System;
using System.Drawing;
using System.ServiceModel;
using System.Windows.Forms;
using System.Linq;

using CyriRaMgr;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinTabs;

namespace CyriRa
{
    public partial class FormMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Applies the explorer bar's saved group expansion and width first, then the window
        /// geometry; a stored -1 in any of position, size or state means nothing was saved, so the
        /// default layout is used instead.
        /// </summary>
        private void RestoreWindowLayout()
        {
            this.explorerBar.Groups[0].Expanded = Properties.Settings.Default.XbMainPortfoliosExpanded;
            this.explorerBar.Groups[1].Expanded = Properties.Settings.Default.XbMainMarketsExpanded;
            this.explorerBar.Width = Properties.Settings.Default.XbMainWidth;

            int x = Properties.Settings.Default.WindowPosX;
            int y = Properties.Settings.Default.WindowPosY;
            int w = Properties.Settings.Default.WindowWidth;
            int h = Properties.Settings.Default.WindowHeight;
            int ws = (int)Properties.Settings.Default.WindowState;
            if (x == -1 || y == -1 || w == -1 || h == -1 || ws == -1)
            {
                ApplyDefaultLayout();    
            }
            else
            {
                // every corner of the window has to lie on some screen
                bool anyHide1 = true;
                // Each flag stays true until some screen contains that corner, and each corner is
                // tested on its own, so corners may lie on different monitors; edges count as
                // inside.
                bool anyHide2 = true;
                bool anyHide3 = true;
                bool anyHide4 = true;
                // Right and bottom edges, e.g. x=100, w=800 gives r=900.
                int r = x + w;
                int b = y + h;
                foreach (Screen screen in Screen.AllScreens)
                {
                    if (x >= screen.Bounds.X && x <= screen.Bounds.X + screen.Bounds.Width &&
                       (y >= screen.Bounds.Y) && y <= (screen.Bounds.Y + screen.Bounds.Height))
                    {
                        anyHide1 = false;
                    }

                    if (r >= screen.Bounds.X && r <= screen.Bounds.X + screen.Bounds.Width &&
                       (y >= screen.Bounds.Y) && y <= (screen.Bounds.Y + screen.Bounds.Height))
                    {
                        anyHide2 = false;
                    }

                    if (x >= screen.Bounds.X && x <= screen.Bounds.X + screen.Bounds.Width &&
                       (b >= screen.Bounds.Y) && b <= (screen.Bounds.Y + screen.Bounds.Height))
                    {
                        anyHide3 = false;
                    }

                    if (r >= screen.Bounds.X && r <= screen.Bounds.X + screen.Bounds.Width &&
                       (b >= screen.Bounds.Y) && b <= (screen.Bounds.Y + screen.Bounds.Height))
                    {
                        anyHide4 = false;
                    }
                }

                // One uncovered corner is enough to discard the saved bounds, e.g. on a single
                // 1920-wide screen, x=1800 with w=300 gives r=2100, so corner 2 is hidden and the
                // default layout applies.
                if (anyHide1 || anyHide2 || anyHide3 || anyHide4)
                {
                    ApplyDefaultLayout(); 
                    return;
                }
                
                this.SetBounds(x, y, w, h);

                // A negative stored state other than -1 (which was already handled above) becomes
                // Maximized.
                FormWindowState state = (FormWindowState)((int)Properties.Settings.Default.WindowState >= 0 ? (int)Properties.Settings.Default.WindowState : (int)FormWindowState.Maximized);
                // The window is never restored minimized; it opens in normal state instead.
                if (state == FormWindowState.Minimized)
                    state = FormWindowState.Normal;
                WindowState = state;
            }
        }

        /// <summary>
        /// Centres a window at three quarters of the primary screen's size, e.g. 1920x1080 gives
        /// x=240, y=135, w=1440, h=810, then maximizes it so those bounds are what the window
        /// returns to when un-maximized.
        /// </summary>
        private void ApplyDefaultLayout()
        {
            Rectangle bounds = Screen.PrimaryScreen.Bounds;
            int x = bounds.Width / 8;
            int y = bounds.Height / 8;
            int w = bounds.Width * 3 / 4;
            int h = bounds.Height * 3 / 4;
            SetBounds(x, y, w, h);
            WindowState = FormWindowState.Maximized;
        }

        public string GetProductDescription()
        {
            return AppMgr.Instance.GetProductTitle(); 
        }


        /// <summary>
        /// Reads and writes the isLoadingData field directly.
        /// </summary>
        public bool ResetMarketTree { get { return isLoadingData; } set { isLoadingData = value; } }
        public bool ResetDisplayRange { get { return displayRangeReset; } set { displayRangeReset = value; } }


        /// <summary>
        /// Returns false when f1's tab has no group; otherwise true only if both forms' tabs share
        /// the same tab group object.
        /// </summary>
        public bool IsSameMdiGroup(Form f1, Form f2)
        {
            if (this.tabbedMdiManager.TabFromForm(f1).TabGroup == null)
                return false;
            return this.tabbedMdiManager.TabFromForm(f1).TabGroup == this.tabbedMdiManager.TabFromForm(f2).TabGroup;
        }

        /// <summary>
        /// A form without an MDI tab counts as not active.
        /// </summary>
        public bool IsActiveInTabGroup(Form f1)
        {
            if (this.tabbedMdiManager.TabFromForm(f1) == null)
                return false;
            return this.tabbedMdiManager.TabFromForm(f1).IsActiveInGroup;
        }

        void TileHorizontalClick(object sender, EventArgs e)
        {
            // Moves the active tab into the next tab group position.
            bool result = this.tabbedMdiManager.ActiveTab.MoveToGroup(Infragistics.Win.UltraWinTabbedMdi.MdiTabGroupPosition.Next);
        }

        void TileVerticalClick(object sender, EventArgs e)
        {
            // Moves the active tab into the previous tab group position.
            bool result = this.tabbedMdiManager.ActiveTab.MoveToGroup(Infragistics.Win.UltraWinTabbedMdi.MdiTabGroupPosition.Previous);
        }

        /// <summary>
        /// Only acts when the active MDI child is a TabView.
        /// </summary>
        void MaximizeActiveTab(object sender, EventArgs e)
        {
            TabView thisForm = this.ActiveMdiChild as TabView;
            if(thisForm != null)
            thisForm.MaximizeTab();
        }

        void RestoreActiveTab(object sender, EventArgs e)
        {
            TabView thisForm = this.ActiveMdiChild as TabView;
            if (thisForm != null)
                thisForm.RestoreTab();
        }

        /// <summary>
        /// Recomputes window-menu visibility from the current MDI state; later steps override
        /// earlier ones, so the order of the blocks matters.
        /// </summary>
        private void UpdateMenuState()
        {
            ToolStripMenuItem winMenu = this.fileMenuItem;
            bool visible = (this.ActiveMdiChild != null && !isShuttingDown);
            winMenu.Visible = visible;
            
            // if active form has an "other tab"
            if (visible && tabbedMdiManager.Enabled &&
                this.tabbedMdiManager.ActiveTab.TabGroup.Tabs.Count > 1)
            {
                floatTabMenuItem.Visible = true; 
                maximizeTabMenuItem.Visible = true; 
            }
            else
            {
                floatTabMenuItem.Visible = false;
                maximizeTabMenuItem.Visible = false; 
            }

            // Closing needs a second tab in the group and another view with the same contract.
            closeTabMenu.Visible = (this.tabbedMdiManager.ActiveTab != null &&
                    this.tabbedMdiManager.ActiveTab.TabGroup.Tabs.Count > 1 &&
                    HasOtherViewsWithSameContract());

           // While background tasks run, the group menus are hidden regardless of how many MDI
           // children exist.
           if (!CyriRaMgr.BackgroundTaskList.Instance.IsBusy)
            {
                if (this.MdiChildren.Length > 0)
                {
                    moveToGroupMenu.Visible = true;
                    this.horizontalGroupMenu.Checked = true;
                    this.horizontalGroupMenu.Visible = true;
                    this.verticalGroupMenu.Checked = false;
                }
                else
                {
                    moveToGroupMenu.Visible = false;
                    this.horizontalGroupMenu.Checked = true;
                    this.horizontalGroupMenu.Visible = false;
                    this.verticalGroupMenu.Checked = false;
                }
            }
            else
            {
                moveToGroupMenu.Visible = false;
                this.horizontalGroupMenu.Checked = true;
                this.horizontalGroupMenu.Visible = false;
                this.verticalGroupMenu.Checked = false;
            }

            // Vertical orientation overrides the choice above, checking and showing the vertical
            // item instead of the horizontal one.
            if (this.tabbedMdiManager.TabGroupSettings.TabOrientation == TabOrientation.LeftBottom)
            {
                this.horizontalGroupMenu.Checked = false;
                this.verticalGroupMenu.Checked = true;
                this.verticalGroupMenu.Visible = true;
            }

            // All neighbour-move items start hidden and are shown below only when a suitable
            // neighbouring group exists.
            moveLeftMenu.Visible = false;
            moveRightMenu.Visible = false;
            newGroupRightMenu.Visible = false;
            exitMenuItem.Visible = false;

            if (this.tabbedMdiManager.ActiveTab != null)
            {
                if (this.tabbedMdiManager.TabGroupSettings.TabOrientation != TabOrientation.LeftBottom)
                {

                    // Neighbour indices among sibling groups, e.g. active group at index 1 of 3
                    // gives 2 and 0.
                    int selected = this.tabbedMdiManager.ActiveTab.TabGroup.Index + 1;
                    int selected1 = this.tabbedMdiManager.ActiveTab.TabGroup.Index - 1;
                    Infragistics.Win.UltraWinTabbedMdi.MdiTabGroupsCollection mdiTabGroupCollection = null;
                    // Nested groups are compared with their siblings under the same parent;
                    // top-level groups with the manager's own collection.
                    if (this.tabbedMdiManager.ActiveTab.TabGroup.Parent != null)
                        mdiTabGroupCollection = this.tabbedMdiManager.ActiveTab.TabGroup.Parent.TabGroups;
                    else
                        mdiTabGroupCollection = this.tabbedMdiManager.TabGroups;

                    if (selected < mdiTabGroupCollection.Count)
                    {
                        this.moveRightMenu.Visible = true;
                        this.newGroupRightMenu.Visible = true;

                    }

                    // The left-hand items appear only when the group to the left is a leaf group
                    // rather than a container of groups.
                    if (selected1 >= 0)
                    {
                        if (!mdiTabGroupCollection[selected1].HasTabGroups)
                        {
                            this.moveLeftMenu.Visible = true;
                            this.exitMenuItem.Visible = true;
                        }
                    }
                }
            }
        }

        public void ApplyToVisible()
        {
            this.ApplyToVisible(tabbedMdiManager.TabGroups);
        }
        /// <summary>
        /// Activates the selected tab in every leaf group, recursing through nested groups, so each
        /// group shows its own selection.
        /// </summary>
        public void ApplyToVisible(MdiTabGroupsCollection mdiTabGroupCollection)
        {
            MdiTab activeTab = tabbedMdiManager.ActiveTab;

            foreach (MdiTabGroup group in mdiTabGroupCollection)
            {
                if (group.HasTabGroups)
                {
                    ApplyToVisible(group.TabGroups);
                }
                else
                    group.SelectedTab.Activate();

            }

            // Re-activating the tab remembered at the start returns focus to it after the loop has
            // activated others.
            if(activeTab != null)
                activeTab.Activate();
        }
        /// <summary>
        /// Scrolls the selected tab of the active tab's group into view in its tab strip.
        /// </summary>
        public void EnsureTabVisible()
        {

            if (this.tabbedMdiManager.ActiveTab != null)
                this.tabbedMdiManager.ActiveTab.TabGroup.SelectedTab.EnsureVisible();
        }

    }
}
