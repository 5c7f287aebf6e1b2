/*
 * Hosts the workspace tree panel, loads a chosen workspace into it, and keeps track of which views
 * the workspace opened so it can compare them with the tabs currently shown by the main form.
 * LoadWorkspace resolves each saved view against its market and contract, collects the usable ones
 * in openViews, and hands them to the main form. It leaves isClosing set as a busy marker when
 * there are views to load, and RefreshWorkspace restores the tab layout and clears that marker.
 * HasBlockedViews and the Intelliscan methods share the isSyncingViews flag, which records that
 * open tabs no longer match the loaded set. Export and import wrap the file dialogs and pass the
 * chosen path on to other members of the class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Concurrent;
using VPHelper;
using VPModel;
using CyriRaMgr;
using VPProv;
using VPUI;
using GaldaZa;
using View = VPModel.View;

namespace Singletons
{
    internal sealed partial class WorkspaceTreeControl : UserControl 
    {
        /// <summary>
        /// Null until a workspace is loaded; HasWorkspace, WorkspaceTitle and AddTabToIntelliscan
        /// read it.
        /// </summary>
        private Workspace currentWorkspace;
        private bool autoExpandNodes = true;
        /// <summary>
        /// Views that LoadWorkspace accepted and passed to the main form; HasBlockedViews compares
        /// this list with the open tabs.
        /// </summary>
        private List<View> openViews = new List<View>();
        private Infragistics.Win.UltraWinTree.UltraTreeNode currentNode;
        private WorkspaceTreeControl.RenameWorkspaceCallback nodeData;
        /// <summary>
        /// Sticky flag that marks open tabs as out of step with openViews. Once HasBlockedViews
        /// sets it, it stays true until the setter, LoadWorkspace or AddTabToIntelliscan clears it.
        /// </summary>
        private bool isSyncingViews = false;
        private bool showTabsOnLoad = true;
        /// <summary>
        /// Used as a busy marker while a workspace load is in progress, not only while closing;
        /// IsBusy reads it and RefreshWorkspace only runs while it is set.
        /// </summary>
        private bool isClosing = false;
        private bool isClosingWorkspace = false;
        private ConcurrentDictionary<Guid, string> viewNamesById = new ConcurrentDictionary<Guid, string>();
        private CyriRa.IntelliscanControl intelliscanControl;
        private bool cancelContextMenu;
        private bool initialized;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip contextMenu;

        private System.Windows.Forms.ToolStripMenuItem contextOpenItem;
        private System.Windows.Forms.ToolStripMenuItem contextCloseItem;
        private System.Windows.Forms.ToolStripMenuItem contextRemoveItem;

        private System.Windows.Forms.ToolStripSeparator contextSeparatorOne;

        private System.Windows.Forms.ToolStripMenuItem contextRenameItem;
        private System.Windows.Forms.ToolStripMenuItem contextViewItem;
        private System.Windows.Forms.ToolStripMenuItem contextPropertiesItem;

        private System.Windows.Forms.ToolStripSeparator contextSeparatorTwo;

        private System.Windows.Forms.ToolStripMenuItem contextRefreshItem;

        private System.Windows.Forms.MenuStrip mainMenu;

        private Infragistics.Win.UltraWinTree.UltraTree workspaceTree;
        private System.Windows.Forms.ToolStripMenuItem menuFileItem;
        private System.Windows.Forms.ToolStripMenuItem menuEditItem;
        private System.Windows.Forms.ToolStripMenuItem deleteMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuToolsItem;
        private System.Windows.Forms.ToolStripSeparator menuSeparatorOne;
        private System.Windows.Forms.ToolStripMenuItem menuExportItem;
        private System.Windows.Forms.ToolStripMenuItem cutMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyMenuItem;
        private System.Windows.Forms.ToolStripSeparator menuSeparatorTwo;
        private System.Windows.Forms.ToolStripMenuItem menuHelpItem;
        private System.Windows.Forms.ImageList treeImages;
        private System.Windows.Forms.ToolStripMenuItem menuSaveItem;
        private System.Windows.Forms.ToolStripMenuItem menuSaveAsItem;
        private System.Windows.Forms.ToolStripMenuItem menuCloseItem;
        private System.Windows.Forms.ToolStripSeparator menuSeparatorThree;
        private System.Windows.Forms.ToolStripSeparator menuSeparatorFour;
        private System.Windows.Forms.ToolStripMenuItem exportMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuAboutItem;
        private System.Windows.Forms.ToolStripMenuItem gridViewMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gridSettingsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuRedoItem;
        private System.Windows.Forms.ToolStripMenuItem menuCutItem;
        private System.Windows.Forms.ToolStripMenuItem menuPasteItem;
        private System.Windows.Forms.HelpProvider helpProvider;
        private System.Windows.Forms.ToolStripMenuItem menuHelpTopicItem;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
    
        public WorkspaceTreeControl()
        {
            // Opaque user painting with double buffering and cached text cuts flicker, and
            // ResizeRedraw is turned off so resizing does not force a full repaint.
            SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint | ControlStyles.CacheText | ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, false);
            SetStyle(ControlStyles.SupportsTransparentBackColor, false);

            InitializeComponent();
            // The help file name can only be assigned after InitializeComponent has created
            // helpProvider.
            helpProvider.HelpNamespace = CyriRa.FormMain.HelpFileName;

            // mainMenu.Items[0] is the main menu item.
            mainMenu.Visible = false;
            // The menu strip is hidden here but stays reachable through MainMenuItem, so its items
            // can be shown by another host.
            mainMenu.Enabled = false;

            // Workspace view loading reports progress through this handler for as long as the
            // control lives.
            WorkSpaceMgr.Instance.OnLoadViewsProgress += new System.ComponentModel.ProgressChangedEventHandler(OnLoadViewsProgressChanged);
        }

        /// <summary>
        /// Forwards load progress to the main form's progress bar and status text. The status text
        /// is updated only when UserState is a string.
        /// </summary>
        private void OnLoadViewsProgressChanged(object c, System.ComponentModel.ProgressChangedEventArgs e)
        {
            CyriRa.FormMain.Instance.ShowProgress(e.ProgressPercentage);
            if (e.UserState is string)
            {
                CyriRa.FormMain.Instance.OnStatus((string)e.UserState);
            }
            // The load runs synchronously on the UI thread, so pumping messages here lets the
            // progress bar and status repaint between steps.
            Application.DoEvents();
        }

        #region Public Properites and Methods

        public System.Windows.Forms.ToolStripMenuItem MainMenuItem
        {
            // Returns null if the first menu entry is not a ToolStripMenuItem.
            get { return this.mainMenu.Items[0] as System.Windows.Forms.ToolStripMenuItem; }
        }

        public VPModel.Workspace CurrentWorkspace
        {
            get { return this.currentWorkspace; }
        }

        public CyriRa.IntelliscanControl Intelliscan
        {
            get { return this.intelliscanControl; }
            // The previous control is cleaned up before it is replaced, so assigning null also
            // disposes of the current one's work.
            set 
            {
                if (this.intelliscanControl != null)
                {
                    this.intelliscanControl.Cleanup();
                }

                this.intelliscanControl = value; 
            }
        }

        public bool CancelContextMenu
        {
            get { return this.cancelContextMenu; }
        }

        [System.ComponentModel.Browsable(false)]
        internal bool HasBlockedViews
        {
            // Checks whether the open tabs differ from openViews and caches the answer in
            // isSyncingViews. A tab whose view is not in the list, or whose view is dirty, sets
            // the flag. Leftover list entries that match no tab also set it. Example: openViews
            // {A, B} with one clean tab A removes A, leaves B, and returns true. Tabs {A, C}
            // return true at C.
            get
            {
                if (this.isSyncingViews)
                {
                    // Once set, the flag short-circuits the comparison, so a mismatch stays
                    // reported until something resets it.
                    return this.isSyncingViews;
                }

                // A copy is used so that removing matched views leaves openViews itself unchanged.
                List<View> views = openViews.ToList();
                foreach (CyriRa.TabView tabView in CyriRa.FormMain.Instance.GetOpenTabViews())
                {
                    View viewopen = tabView.View;
                    bool found = false;
                    foreach (View view in views)
                    {
                        if (viewopen == view)
                        {
                            // Removing the match right away means two tabs showing the same view
                            // cannot both match one list entry.
                            views.Remove(view);
                            found = true;
                            break;
                        }
                    }

                    if (!found || viewopen.IsDirty)
                    {
                        this.isSyncingViews = true;
                        break;
                    }
                }

                if (!this.isSyncingViews)
                {
                    if (views.Count > 0)
                    {
                        // New views have been added.
                        this.isSyncingViews = true;
                    }
                }
                return this.isSyncingViews;
            }

            set { this.isSyncingViews = value; }
        }

        public bool IsClosingWorkspace
        {
            get { return this.isClosingWorkspace; }
            set { this.isClosingWorkspace = value; }
        }



        public bool IsBusy
        {
            // Busy while this control is loading a workspace or while the main form reports a load
            // in progress; the public load, export and import methods do nothing while busy.
            get { return this.isClosing || CyriRa.FormMain.Instance.LoadInProgress; }
        }

        public bool HasWorkspace
        {
            get { return this.currentWorkspace != null; }
        }

        public string WorkspaceTitle
        {
            get
            {
                if (this.currentWorkspace != null)
                {
                    return this.currentWorkspace.Name;
                }
                // Returns an empty string rather than null when no workspace is loaded.
                return "";
            }
        }

        /// <summary>
        /// Registers for startup changes and then builds the tree. UnhookWorkspace reverses the
        /// subscription.
        /// </summary>
        public void Subscribe()
        {
            WorkSpaceMgr.Instance.OnStartupChanged += new EventHandler(OnWorkspaceStartupChanged);
            this.LoadWorkspaceTree();
        }

        public void UnhookWorkspace()
        {
            // A new delegate for the same instance method compares equal, so this removes the
            // handler that Subscribe added.
            WorkSpaceMgr.Instance.OnStartupChanged -= new EventHandler(OnWorkspaceStartupChanged);

            if (this.Intelliscan != null)
            {
                this.Intelliscan.Cleanup();
            }

            this.workspaceTree.Nodes.Clear();
            openViews.Clear();
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                CreateParams currentCreateParam = cp;
                // CreateParams is a reference type, so changing the style through the second
                // variable also changes cp, which is what gets returned.
                currentCreateParam.ExStyle = currentCreateParam.ExStyle | 0x02000000;   // Turn on WS_EX_COMPOSITED

                return cp;
            }
        }

        /// <summary>
        /// Move is called with remarkable frequency, typically in response to operations without any other visual effect. 
        /// Overriding OnMove to do nothing speeds up these operations appreciably without any adverse effect.
        /// Simply doing nothing appears to work well.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMove(EventArgs e)
        {
        }

        /// <summary>
        /// Loads workspace c through WorkSpaceMgr and keeps each view whose market is valid, not
        /// cancelled, has a contract and is registered. It then hands the accepted views to the
        /// main form. A view whose market lookup returns null is skipped without a warning. An
        /// unregistered market is skipped silently. A missing contract or a delisted market shows a
        /// message and marks the load as incomplete.
        /// </summary>
        public void LoadWorkspace(Workspace c)
        {
            if (c == null || IsBusy)
            {
                return;
            }

            // Set before any work so that IsBusy rejects reentrant calls during the load.
            this.isClosing = true;
            // Starts true so that, if loading throws before the count is known, the finally block
            // still clears isClosing.
            bool doneLoading = true;

            using (new WaitCursor())
            {
                try
                {
                    // Clears state from any previous workspace before the new one is loaded.
                    isSyncingViews = false;
                    openViews.Clear();
                    this.SetCurrentWorkspace(WorkSpaceMgr.Instance.LoadWorkspace(c, true));

                    // With no views there is nothing to wait for, so the busy marker is cleared in
                    // finally. Otherwise it stays set until RefreshWorkspace runs.
                    doneLoading = this.currentWorkspace.Views.Count == 0;
                    foreach (View view in this.currentWorkspace.Views.Values)
                    {

                        var market = AppMgr.Instance.GetMarket(view.MarketId);
                        if (market != null)
                        {
                            if (!market.IsCancelled && market.IsValid)
                            {
                                if (view.Contract == null)
                                {
                                    // A view without a contract gets one resolved from its market
                                    // by delivery date; the result may still be null.
                                    view.Contract = market.GetContract(view.DeliveryDate);
                                }
                                if (view.Contract != null)
                                {
                                    if (!AppMgr.Instance.IsMarketRegistered(market))
                                    {
                                        continue;
                                    }

                                    this.openViews.Add(view);
                                    continue;
                                }
                                else
                                {
                                    VPModel.Provider provider = AppMgr.Instance.GetActiveProvider();
                                    UI.ShowError(CyriRa.FormMain.Instance, new Exception(String.Format(UiResources.CyriRaUnableToLoadNoContract,
                                        market.Description, provider.Name, view.DeliveryDate)));

                                    // The view is dropped, and the flag later marks the workspace
                                    // as not loaded successfully.
                                    this.isSyncingViews = true;
                                    continue;
                                }
                            }

                            // Reached when the market is cancelled or invalid; the warning is
                            // shown once per affected view.
                            DialogResult responce = MessageBox.Show(String.Format(UiResources.CyriRaUnableToLoadDelisted,
                                    market.Description), AppMgr.Instance.GetProductTitle(), MessageBoxButtons.OK, MessageBoxIcon.Warning);


                            this.isSyncingViews = true;
                        }
                    }


                    // Print documents are reset so that printing does not carry settings over from
                    // the previous workspace.
                    IndicatorChartTab.InitializePrintDocument();
                    CyriRa.FormGrid.ResetPrintDocument();
                    CyriRa.FormReport.ResetPrintDocument();

                    // False if any view was dropped with a message. Silent skips do not affect
                    // this.
                    this.currentWorkspace.LoadedSuccessfully = !this.isSyncingViews;

                    this.ApplyNodeIcon(this.CurrentWorkspace);

                    CyriRa.FormMain.Instance.LoadViews(this.openViews);
                }
                catch (Exception e)
                {
                    UI.ShowError(CyriRa.FormMain.Instance, e);
                    // After a failure no views are being loaded, so the busy marker is cleared
                    // even when doneLoading is false.
                    this.isClosing = false;
                }
                finally
                {
                    CyriRa.FormMain.Instance.SetVPBackground(true);
                    if (doneLoading)
                    {
                        this.isClosing = false;
                    }
                }
            }
        }

        /// <summary>
        /// Asks for a page file path, starting in the user's documents folder, and passes workspace
        /// c with that path to OpenWorkspace. Nothing happens when c is null, the control is busy,
        /// or the dialog is cancelled.
        /// </summary>
        public void ExportWorkspace(Workspace c)
        {
            if (c == null || IsBusy)
            {
                return;
            }
            try
            {
                string mydocs = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                this.saveFileDialog.InitialDirectory = mydocs;
                this.saveFileDialog.RestoreDirectory = true;
                this.saveFileDialog.Title = "Export Page";
                string filter = "Page Files (*.pg)|*.pg|All Files (*.*)|*.*";
                this.saveFileDialog.Filter = filter;
                this.saveFileDialog.CheckPathExists = true;
                // Slashes are replaced because they cannot appear in a file name; a name such as
                // "Crude/Spread" is offered as "Crude Spread".
                this.saveFileDialog.FileName = c.Name.Replace("/", " ");
                if (this.saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    this.OpenWorkspace(c, this.saveFileDialog.FileName);
                }
            }
            catch (System.Exception e)
            {
                UI.ShowError(CyriRa.FormMain.Instance, e);
            }
        }

        /// <summary>
        /// Asks for a profile file path with "Workspace" as the default name, then passes it to
        /// LoadAllWorkspaces. Errors from that call are shown to the user rather than thrown.
        /// </summary>
        public void ExportWorkspaceToFile()
        {
            if (IsBusy) return;

            try
            {
                string mydocs = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                this.saveFileDialog.InitialDirectory = mydocs;
                this.saveFileDialog.RestoreDirectory = true;
                this.saveFileDialog.Title = "Export Workspace";
                string filter = "Profile Files (*.pr)|*.pr|All Files (*.*)|*.*";
                this.saveFileDialog.Filter = filter;
                this.saveFileDialog.CheckPathExists = true;
                this.saveFileDialog.FileName = "Workspace";
                if (this.saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    this.LoadAllWorkspaces(this.saveFileDialog.FileName);
                }
            }
            catch (System.Exception e)
            {
                UI.ShowError(CyriRa.FormMain.Instance, e);
            }
        }

        /// <summary>
        /// Closes the current workspace first, then asks for a page file and loads it with
        /// LoadWorkspaceFile.
        /// </summary>
        public void ImportWorkspace()
        {
            if (IsBusy)
            {
                return;
            }
            // The import stops when CloseWorkspace returns false, so no file dialog appears.
            if (!this.CloseWorkspace())
            {
                return;
            }

            try
            {
                string mydocs = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                this.openFileDialog.InitialDirectory = mydocs;

                this.openFileDialog.CheckFileExists = true;
                this.openFileDialog.Title = "Import Page";
                string filter = "Page Files (*.pg)|*.pg|All Files (*.*)|*.*";
                this.openFileDialog.Filter = filter;
                // Clearing the name keeps the dialog from offering the last file that was opened.
                this.openFileDialog.FileName = "";
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    this.LoadWorkspaceFile(this.openFileDialog.FileName);
                }
            }
            catch (System.Exception e)
            {
                UI.ShowError(CyriRa.FormMain.Instance, e);
            }
        }

        /// <summary>
        /// Brings the open tabs into the Intelliscan pane, creating the control on first use. Tab c
        /// is passed to LoadViews only when the control already exists; a new control is built from
        /// all open tabs instead. The call returns without showing the pane if no tabs are open or
        /// if indicators cannot be created.
        /// </summary>
        public void AddTabToIntelliscan(CyriRa.TabView c)
        {
            if (intelliscanControl == null)
            {
                List<View> views = new List<View>();
                foreach (CyriRa.TabView tabView in CyriRa.FormMain.Instance.GetOpenTabViews())
                {
                    views.Add(tabView.View);
                }

                if (views.Count == 0)
                {
                    return;
                }

                // Workspace ISIndicators should have already been created if Intelliscan has been opened at least once.
                // However, the following code will create ISIndicators (for Open menu item or whenever file is loaded).
                if (this.currentWorkspace.WorkspaceISIndicators.Count == 0)
                {
                    WorkSpaceMgr.Instance.CreateISIndicators(this.currentWorkspace);
                }

                // ISIndicators do not exist if creation failed.
                if (this.currentWorkspace.WorkspaceISIndicators.Count == 0)
                {
                    return;
                }

                // The views must be assigned before InitColumns runs, because the columns are
                // built for these views.
                intelliscanControl = new CyriRa.IntelliscanControl();
                intelliscanControl.Views = views;
                intelliscanControl.InitColumns();
            }
            else
            {
                // The view list is rebuilt from the current tabs, so tabs closed since the last
                // call are dropped.
                intelliscanControl.Views.Clear();
                foreach (CyriRa.TabView tabView in CyriRa.FormMain.Instance.GetOpenTabViews())
                {
                    intelliscanControl.Views.Add(tabView.View);
                }

                intelliscanControl.LoadViews(c);
            }

            CyriRa.FormMain.Instance.DisplayIntelliscanPane();
            // Showing the pane counts as syncing the tabs, so HasBlockedViews starts comparing
            // again from a clean state.
            this.isSyncingViews = false;
        }

        public void RemoveTabFromIntelliscan(CyriRa.TabView c)
        {
            // Before the Intelliscan control exists there is nothing to remove.
            if (intelliscanControl == null) return;

            intelliscanControl.RemoveView(c);
        }

        /// <summary>
        /// Restores the tab layout for the load that LoadWorkspace left in progress. It does
        /// nothing unless that load is still marked busy.
        /// </summary>
        public void RefreshWorkspace()
        {
            if (!this.isClosing)
            {
                return;
            }

            try
            {
                this.RestoreTabLayout();
            }
            catch (System.Exception e)
            {
                UI.ShowError(CyriRa.FormMain.Instance, new Exception(String.Format(UiResources.CyriRaUnableToLoad, "workspace"), e));
            }
            finally
            {
                // Cleared whether the restore succeeds or fails, so the control never stays busy
                // after this call.
                this.isClosing = false;
            }
        }
        #endregion Public Properites and Methods
    }
}
