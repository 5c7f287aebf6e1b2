/*
 * Shows the market catalogue as a tree of category types, categories, markets and contracts, with
 * a find box above it and a right-click menu that opens chart, report or grid views. Populate
 * rebuilds the tree from AppMgr data and keeps only contracts inside the configured contract date
 * window. It then flattens the nodes into m_aItems, which the find handler walks in order. The
 * menu, double-click and drag handlers turn the selection into Contract objects through
 * GetSelectedContracts, loadContract and addOpenedContract, and OpenViews hands the resulting View
 * objects to FormMain. The menu's Opening handler enables items from the selected node's Tag type,
 * registration, license state and open views.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using Singletons;
using VPModel;
using CyriRaMgr;
using VPProv;
using VPUI;
using Utility.Helpers;

namespace CyriRa
{
    /// <summary>
    /// User control that hosts the market tree and its find box; each tree node's Tag holds the
    /// model object it shows (CategoryType, Category, Market or Contract), and the handlers below
    /// branch on that Tag type.
    /// </summary>
    public class MarketControl : UserControl
    {
        /// <summary>
        /// Node under the last right-click, or null when none was found; the context menu's Opening
        /// handler cancels the menu while this is null.
        /// </summary>
        private UltraTreeNode             m_trContextMenuNode  = null;
        private IContainer                components;
        private UltraTree                 tvwModelTree;
        private ContextMenuStrip          contextMenu;
        private ToolStripMenuItem         fileNewToolStripMenuItem;
        private ToolStripMenuItem         priceViewToolStripMenuItem;
        private ToolStripMenuItem         settlementViewToolStripMenuItem;
        private ToolStripMenuItem         longTermViewToolStripMenuItem;
        private ToolStripMenuItem         propertiesToolStripMenuItem;
        private ImageList                 imglstImages;
        private ToolStripMenuItem         helpAboutToolStripMenuItem1;
        private ToolStripMenuItem         allViewsToolStripMenuItem;
        private ToolStripSeparator        toolStripSeparator1;
        private FindUserControl           m_ctrlFindControl;
        private TableLayoutPanel          tableLayoutPanel;
        private HelpProvider              helpProvider;
        /// <summary>
        /// Flat copy of every tree node in visiting order, rebuilt at the end of Populate; findNode
        /// scans this list rather than the tree, so a search only sees nodes from the last
        /// Populate.
        /// </summary>
        private List<UltraTreeNode>       m_aItems             = new List<UltraTreeNode>();

        /// <summary>
        /// Sets the painting styles first, then builds the child controls, then wires the find box
        /// and sets up the tree.
        /// </summary>
        public MarketControl()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint | ControlStyles.CacheText | ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, false);
            SetStyle(ControlStyles.SupportsTransparentBackColor, false);
            TabStop = false;
            DoubleBuffered = true;

            // Must run before the next lines, because helpProvider and m_ctrlFindControl are null
            // until InitializeComponent creates them.
            InitializeComponent(); 
            helpProvider.HelpNamespace = FormMain.HelpFileName;

            // Each term submitted in the find box is routed to OnsearchTermSubmitted.
            m_ctrlFindControl.Find += new FindDelegate(OnsearchTermSubmitted);

            // Runs after InitializeComponent so its tree settings replace the designer's Override
            // settings, among them the sort comparer.
            initializeMarketControl();
        }

        /// <summary>
        /// Adds an extended window style bit to the parameters the base class builds; it takes
        /// effect when the window handle is created.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x2000000;
                return cp;
            }
        }

        /// <summary>
        /// The base handler is not called, so code subscribed to this control's Move event is not
        /// notified.
        /// </summary>
        protected override void OnMove(EventArgs e)
        {
        }

        #region Public methods
        /// <summary>
        /// Turns off selection hiding, turns on ascending sort with NodeComparer and enables
        /// full-row selection; a failure is shown to the user and the control stays usable with the
        /// designer defaults.
        /// </summary>
        private void initializeMarketControl()
        {
            try
            {
                tvwModelTree.HideSelection = false;
                tvwModelTree.Override.Sort = SortType.Ascending;
                tvwModelTree.SelectionBehavior    = Infragistics.Win.UltraWinTree.SelectionBehavior.Full;
                // NodeComparer orders category-type nodes by Id and every other pair of nodes by
                // text.
                tvwModelTree.Override.SortComparer = new NodeComparer();
            }
            catch (Exception exc)
            {
                UI.ShowError(FormMain.Instance, string.Format(UiResources.CyriRaUnableToSet, Resources.Text.CyriRaView) + exc);
            }
        }

        /// <summary>
        /// Fills the tree; paired with Cleanup, which empties it.
        /// </summary>
        public void Startup()
        {
            if (tvwModelTree.Nodes != null)
            {
                Populate();
            }
        }

        public void Cleanup()
        {
            if (tvwModelTree.Nodes != null)
            {
                tvwModelTree.Nodes.Clear();
            }
        }

        /// <summary>
        /// Cleanup followed by Startup leaves a freshly built tree; Populate also clears the nodes
        /// itself.
        /// </summary>
        public void Reset()
        {
            Cleanup();
            Startup();
        }

        /// <summary>
        /// Populates the Market tree view.
        /// </summary>
        public void Populate()
        {
            // Holds the nodes collection's SyncRoot for the whole rebuild, so other code that
            // locks the same object waits until both the tree and m_aItems are complete.
            lock (tvwModelTree.Nodes.SyncRoot)
            {
                // Assigned for each contract, either from the contract name or from the contract's
                // OldestData.
                DateTime dtContractDate;
                // An empty begin date leaves MinValue, so no contract fails the lower bound.
                DateTime dtContractStartDate = DateTime.MinValue;
                string startDate = CyriRaMgr.AppMgr.VPProperties.ContractBeginDate;
                if (startDate.HasValue())
                {
                    // Parsed with the invariant culture, so the stored setting reads the same
                    // under every user locale.
                    dtContractStartDate = Convert.ToDateTime(startDate, DateTimeFormatInfo.InvariantInfo);
                }

                // An empty end date leaves MaxValue, so no contract fails the upper bound.
                DateTime dtContractEndDate = DateTime.MaxValue;
                string endDate = CyriRaMgr.AppMgr.VPProperties.ContractEndDate;
                if (endDate.HasValue())
                {
                    dtContractEndDate = Convert.ToDateTime(endDate, DateTimeFormatInfo.InvariantInfo);
                }

                // Layout and drawing stay suspended until EndUpdate and ResumeLayout after the
                // build, so the tree repaints once instead of once per added node.
                tvwModelTree.SuspendLayout();
                tvwModelTree.BeginUpdate();
                tvwModelTree.Nodes.Clear();

                foreach (CategoryType oCategoryType in CyriRaMgr.AppMgr.Instance.GetCategoryTypes().Values)
                {
                    if (oCategoryType.Visible)
                    {
                        // The category type's name serves as both key and text of the root node.
                        UltraTreeNode trCategoryType = tvwModelTree.Nodes.Add(oCategoryType.Name, oCategoryType.Name);

                        trCategoryType.Override.NodeAppearance.Image = 0;
                        trCategoryType.Tag = oCategoryType;

                        // Copies the categories into a list before walking them.
                        List<VPModel.Category> categories = oCategoryType.Categories.Values.Cast<VPModel.Category>().ToList();
                        foreach (Category category in categories)
                        {
                            if (category.Visible)
                            {
                                // Unlicensed or unregistered categories get image 2 and the others
                                // get image 3; the numbers are positions in imglstImages.
                                int SetImageIndex;
                                if (!category.IsLicensed || !category.IsRegistered)
                                {
                                    SetImageIndex = 2;
                                }
                                else
                                {
                                    SetImageIndex = 3;
                                }

                                UltraTreeNode trCategory = trCategoryType.Nodes.Add(category.Name, category.Name);
                                trCategory.Override.NodeAppearance.Image = SetImageIndex;
                                trCategory.Tag = category;

                                // A market gets a node only when it is not cancelled, not
                                // IsEpiInsight, valid and registered with AppMgr.
                                foreach (Market oMarket in category.Markets.Values)
                                {
                                    if (!oMarket.IsCancelled)
                                    {
                                        if (!oMarket.IsEpiInsight)
                                        {
                                            if (oMarket.IsValid)
                                            {
                                                if (CyriRaMgr.AppMgr.Instance.IsMarketRegistered(oMarket))
                                                {
                                                    // The key joins the category and market names, so
                                                    // markets with the same name under different
                                                    // categories get different keys.
                                                    UltraTreeNode trMarket = trCategory.Nodes.Add(category.Name + oMarket.Name, oMarket.Name);
                                                    // The image is 4 when the market itself reports
                                                    // IsRegistered and 8 when only
                                                    // AppMgr.IsMarketRegistered accepted it.
                                                    trMarket.Override.NodeAppearance.Image = oMarket.IsRegistered ? 4 : 8;
                                                    trMarket.Tag = oMarket;

                                                    // Markets without real data keep their node but get
                                                    // no contract children.
                                                    if (oMarket.HasRealData())
                                                    {
                                                        foreach (Contract oContract in oMarket.Contracts.Values)
                                                        {
                                                            // contract names of the form YYYY-MM give the contract month
                                                            string strName = oContract.Name;
                                                            // Accepts only seven-character names with '-' at
                                                            // position 4, a year from 2000 to 2026 and a month
                                                            // from 1 to 12; for example "2021-07" gives 1 July
                                                            // 2021, while "2021-7" or "Cal-21" fall back to
                                                            // OldestData.
                                                            if (strName.Length == 7
                                                                && strName.Substring(4, 1).Contains("-")
                                                                && strName.Substring(0, 4).ToInt() >= 2000
                                                                && strName.Substring(0, 4).ToInt() <= 2026
                                                                && strName.Substring(5, 2).ToInt() >= 1
                                                                && strName.Substring(5, 2).ToInt() <= 12)
                                                            {
                                                                dtContractDate = new DateTime(strName.Substring(0, 4).ToInt(), strName.Substring(5, 2).ToInt(), 1);
                                                            }
                                                            else
                                                            {
                                                                dtContractDate = oContract.OldestData;
                                                            }

                                                            // Because && binds tighter than ||, user-created and
                                                            // test contracts always pass, and every other
                                                            // contract must fall within the window by year and
                                                            // month, with the day ignored. With a begin date of
                                                            // 2020-03-15, "2020-03" passes and "2020-02" does
                                                            // not.
                                                            if (oContract.IsUserCreated || oContract.IsTest
                                                                || (dtContractDate.Year > dtContractStartDate.Year || dtContractDate.Year == dtContractStartDate.Year && dtContractDate.Month >= dtContractStartDate.Month)
                                                                && (dtContractDate.Year < dtContractEndDate.Year || dtContractDate.Year == dtContractEndDate.Year && dtContractDate.Month <= dtContractEndDate.Month))
                                                            {
                                                                // The key joins category, market and contract names
                                                                // for the same reason as the market key.
                                                                UltraTreeNode trContract = trMarket.Nodes.Add(category.Name + oMarket.Name + oContract.Name, oContract.Name);
                                                                trContract.Override.NodeAppearance.Image = 6;
                                                                trContract.Tag = oContract;
                                                            }
                                                        }
                                                    }
                                                    // Each market starts collapsed, whatever its
                                                    // contract count.
                                                    trMarket.CollapseAll();
                                                }
                                            }
                                        }
                                    }
                                }
                                // A category that ended with no market nodes is removed, so empty
                                // branches never show.
                                if (trCategory.Nodes.Count == 0)
                                {
                                    trCategoryType.Nodes.Remove(trCategory);
                                }
                                else if (!category.IsLicensed)
                                {
                                    // Only a category that kept at least one market triggers this
                                    // warning, and it shows one message box for each such
                                    // unlicensed category during the build.
                                    MessageBox.Show(this, string.Format(UiResources.CyriRaUnableToGetRegistration, category.CategoryType.Name, category.Name), CyriRaMgr.AppMgr.Instance.GetProductTitle(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                            }
                        }
                        // A category type left with no category nodes is removed as well.
                        if (trCategoryType.Nodes.Count == 0)
                        {
                            tvwModelTree.Nodes.Remove(trCategoryType);
                        }
                    }
                }

                // Expands every root node and then selects the first one; a tree with no roots is
                // left with nothing selected.
                if (tvwModelTree.Nodes.Count > 0)
                {
                    tvwModelTree.Nodes[0].Expanded = true;
                    foreach (UltraTreeNode trNode in tvwModelTree.Nodes)
                    {
                        trNode.Expanded = true;
                    }
                    NodeCollapsed(tvwModelTree.Nodes[0]);
                }
                tvwModelTree.EndUpdate();
                tvwModelTree.ResumeLayout();
                // now save the tree nodes for the search
                m_aItems.Clear();
                // Records root, category, market and contract nodes in visiting order, each parent
                // before its children; the four nested loops match the tree's four levels, so
                // deeper nodes would not be searchable.
                foreach (UltraTreeNode currentRootTN in tvwModelTree.Nodes)
                {
                    UltraTreeNode trNode = currentRootTN;
                    m_aItems.Add(trNode);
                    foreach (UltraTreeNode childTN in trNode.Nodes)
                    {
                        UltraTreeNode childTNode = childTN;
                        m_aItems.Add(childTNode);
                        foreach (UltraTreeNode grandChildTN in childTNode.Nodes)
                        {
                            UltraTreeNode grandChildTNode = grandChildTN;
                            m_aItems.Add(grandChildTNode);
                            foreach (UltraTreeNode greatGrandChildTN in grandChildTNode.Nodes)
                            {
                                UltraTreeNode greatGrandChildTNode = greatGrandChildTN;
                                m_aItems.Add(greatGrandChildTNode);
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region Private event handlers

        /// <summary>
        /// Collapsing a node also collapses all of its descendants, so they show closed when the
        /// node is opened again.
        /// </summary>
        private void onTreeViewNodeCollapse(object sender, NodeEventArgs e)
        {
            try
            {
                e.TreeNode.CollapseAll();
            }
            catch (Exception exc)
            {
                UI.ShowError(FormMain.Instance, UiResources.CyriRaUnableToCollapse + exc);
            }
        }


        /// <summary>
        /// On a right-click, finds the node under the pointer, selects it if it is not already
        /// selected and stores it for the context menu.
        /// </summary>
        private void on_TreeModel_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    m_trContextMenuNode = tvwModelTree.GetNodeFromPoint(e.Location);
                    if (null == m_trContextMenuNode)
                    {
                        // When the click misses node text, the row at the same height is probed
                        // every 5 pixels across the tree's width, so a click left or right of a
                        // label still finds that row's node.
                        for (int i = 0; i < tvwModelTree.Size.Width; i += 5)
                        {
                            m_trContextMenuNode = tvwModelTree.GetNodeFromPoint(i, e.Y);
                            if (null != m_trContextMenuNode)
                            {
                                break;
                            }
                        }
                    }

                    if (null != m_trContextMenuNode)
                    {
                        // A node that is already selected is left as it is, so a right-click
                        // inside the current selection does not change it.
                        if (!tvwModelTree.SelectedNodes.Contains(m_trContextMenuNode))
                        {
                            tvwModelTree.SelectedNodes.AddRange(new UltraTreeNode[] { m_trContextMenuNode }, true);
                            tvwModelTree.ActiveNode = m_trContextMenuNode;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                UI.ShowError(FormMain.Instance, string.Format(UiResources.CyriRaUnableToProcess, Resources.Text.CyriRaSelection) + exc);
            }
        }

        /// <summary>
        /// Despite its name, scrolls the node into view if needed and makes it the single selected
        /// and active node; Populate and the search use it to move the selection.
        /// </summary>
        private void NodeCollapsed(UltraTreeNode node)
        {
            if (!node.IsInView)
            {
                node.BringIntoView();
            }
            tvwModelTree.SelectedNodes.Clear();
            tvwModelTree.ActiveNode = node;
            node.Selected = true;
        }


        // Handle the search term submitted
        private void OnsearchTermSubmitted(string textValue)
        {
            // The search starts from the first selected node, so nothing happens when the tree is
            // empty or nothing is selected.
            if (tvwModelTree.Nodes == null || tvwModelTree.Nodes.Count == 0 || tvwModelTree.SelectedNodes.Count == 0)
            {
                return;
            }
            try
            {
                UltraTreeNode node = tvwModelTree.SelectedNodes[0];
                UltraTreeNode nodeFound = null;
                if (null != node)
                {
                    // See if we can find the node starting from there
                    nodeFound = findNode(node, null, textValue.ToLower(), false);
                    if (null != nodeFound)
                    {
                        NodeCollapsed(nodeFound);
                        tvwModelTree.Focus();
                        return;
                    }
                }
                // Search from the beginning
                nodeFound = findNode(tvwModelTree.Nodes[0], tvwModelTree.SelectedNodes[0], textValue.ToLower(), false);
                if (null != nodeFound)
                {
                    NodeCollapsed(nodeFound);
                    tvwModelTree.Focus();
                }
                else
                {
                    MessageBox.Show(this, UiResources.CyriRaSearchItemNotFound, CyriRaMgr.AppMgr.Instance.GetProductTitle(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // On a miss the selection goes back to the first root node.
                    NodeCollapsed(tvwModelTree.Nodes[0]);
                }
            }
            catch (Exception exc)
            {
                UI.ShowError(FormMain.Instance, string.Format(UiResources.CyriRaUnableToSearch, Resources.Text.CyriRaSearch) + exc);
            }
        }

        /// <summary>
        /// Scans m_aItems in order, skips everything up to and including rootNode, and returns the
        /// first later node that matches; once stopNode has been tested the scan returns null. When
        /// rootNode is not in m_aItems nothing is tested and the result is null.
        /// </summary>
        private UltraTreeNode findNode(UltraTreeNode rootNode, UltraTreeNode stopNode, string textToFind, bool tryOtherWay)
        {
            bool Start = true;
            string textToFindTemp = "";
            // A leading quote switches the search to Market descriptions and drops every quote
            // from the term; a quote at both ends also turns on substring matching. For example,
            // "\"gas\"" matches descriptions containing "gas", "\"gas" matches descriptions
            // starting with "gas", and "gas" matches node texts starting with "gas".
            if (textToFind.StartsWith("\""))
            {
                textToFindTemp = textToFind.Replace("\"", "");
                if (textToFind.EndsWith("\""))
                {
                    textToFindTemp = textToFindTemp.Replace("\"", "");
                    tryOtherWay = true;
                }
            }
            foreach (UltraTreeNode _node in m_aItems)
            {
                UltraTreeNode node = _node;
                if (Start)
                {
                    if (node == rootNode)
                    {
                        Start = false;
                    }
                }
                else
                {
                    // The callers pass false, so substring matching is turned on only by a term
                    // that is quoted at both ends.
                    if (tryOtherWay)
                    {
                        if (textToFind.StartsWith("\""))
                        {
                            // Quoted terms match only Market nodes, compared against the
                            // lowercased description.
                            if (node.Tag is Market && ((Market)node.Tag).Description.ToLower().Contains(textToFindTemp))
                            {
                                return node;
                            }
                        }
                        else if (node.Text.Contains(textToFind))
                        {
                            return node;
                        }
                    }
                    else
                    {
                        if (textToFind.StartsWith("\""))
                        {
                            if (node.Tag is Market && ((Market)node.Tag).Description.ToLower().StartsWith(textToFindTemp))
                            {
                                return node;
                            }
                        }
                        else if (node.Text.ToLower().StartsWith(textToFind))
                        {
                            return node;
                        }
                    }
                    // Checked after the match test, so stopNode itself can still be returned as a
                    // match.
                    if (node == stopNode)
                    {
                        return null;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Opening handler of the context menu. It cancels the menu when there is no selection or
        /// no right-clicked node, and otherwise sets each item's Enabled state and the Close Views
        /// item's text and Tag.
        /// </summary>
        private void On_TreeModel_BeforeCheck(object sender, CancelEventArgs e)
        {
            if (tvwModelTree.SelectedNodes == null || tvwModelTree.SelectedNodes.Count == 0 || m_trContextMenuNode == null)
            {
                e.Cancel = true;
            }
            else if (FormMain.Instance.IsRenderingComplete == false)
            {
                fileNewToolStripMenuItem.Enabled = false;
                propertiesToolStripMenuItem.Enabled = false;
                helpAboutToolStripMenuItem1.Enabled = false;
            }
            else
            {
                // Open is disabled without a current workspace or a valid license; otherwise its
                // state depends on the Tag type of the first selected node.
                if (FormMain.Instance.ActiveDocument.CurrentWorkspace == null)
                {
                    fileNewToolStripMenuItem.Enabled = false;
                }
                else if (FormMain.Instance.ValidateLicenseStatus() == false)
                {
                    fileNewToolStripMenuItem.Enabled = false;
                }
                else
                {
                    Contract selectedNodeContract = tvwModelTree.SelectedNodes[0].Tag as Contract;
                    Category selectedNodeCategory = tvwModelTree.SelectedNodes[0].Tag as Category;
                    Market selectedNodeMarket = tvwModelTree.SelectedNodes[0].Tag as Market;
                    CategoryType selectedNodeCategoryType = tvwModelTree.SelectedNodes[0].Tag as CategoryType;
                    try
                    {
                        if (selectedNodeCategoryType != null)
                        {
                            // Category types and categories allow Open when registered or while
                            // AppMgr reports a registration period.
                            fileNewToolStripMenuItem.Enabled = selectedNodeCategoryType.IsRegistered || CyriRaMgr.AppMgr.Instance.IsRegistrationPeriod;
                        }
                        else if (selectedNodeCategory != null)
                        {
                            fileNewToolStripMenuItem.Enabled = selectedNodeCategory.IsRegistered || CyriRaMgr.AppMgr.Instance.IsRegistrationPeriod;
                        }
                        else if (selectedNodeMarket != null)
                        {
                            // A market also needs at least one contract before Open is enabled.
                            fileNewToolStripMenuItem.Enabled = CyriRaMgr.AppMgr.Instance.IsMarketRegistered(selectedNodeMarket) && selectedNodeMarket.Contracts.Count > 0;
                        }
                        else if (selectedNodeContract != null)
                        {
                            fileNewToolStripMenuItem.Enabled = CyriRaMgr.AppMgr.Instance.IsMarketRegistered(selectedNodeContract.Market);
                        }
                    }
                    catch (Exception exc)
                    {
                        UI.ShowError(FormMain.Instance, exc);
                    }
                }

                // Every tree Tag is expected to be an Entity here, since the name of
                // selectedEntity is read unconditionally.
                Entity selectedEntity = tvwModelTree.SelectedNodes[0].Tag as Entity;
                if (selectedEntity is Contract)
                {
                    // Contracts are labelled with their parent's name and their own name. Each '&'
                    // is doubled so the menu shows it literally instead of reading it as a
                    // mnemonic prefix.
                    helpAboutToolStripMenuItem1.Text = string.Format(Resources.Text.CyriRaContractMarkets, selectedEntity.Parent.Name.Replace("&", "&&"), selectedEntity.Name.Replace("&", "&&"));
                }
                else
                {
                    helpAboutToolStripMenuItem1.Text = string.Format(Resources.Text.CyriRaPropertiesEllipsis, selectedEntity.Name.Replace("&", "&&"));
                }
                // The Tag is what on_closeViewsClick later compares against the open views.
                helpAboutToolStripMenuItem1.Tag = selectedEntity;
                // Close Views is enabled only when a view of this entity is open.
                helpAboutToolStripMenuItem1.Enabled = ContractIsOpenInAView(selectedEntity);
                propertiesToolStripMenuItem.Enabled = false;

                // Properties opens only for markets and contracts, and only while no background
                // task is running.
                if (tvwModelTree.SelectedNodes[0].Tag is Market || tvwModelTree.SelectedNodes[0].Tag is Contract)
                {
                    if (!CyriRaMgr.BackgroundTaskList.Instance.IsBusy)
                    {
                        propertiesToolStripMenuItem.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// True when some MDI child's view shows a contract equal to the entity; every MDI child is
        /// expected to be a TabView, because the cast is made without a check.
        /// </summary>
        private bool ContractIsOpenInAView(Entity entity)
        {
            foreach (Form form in FormMain.Instance.MdiChildren)
            {
                Contract tabViewContract = ((TabView)form).View.Contract;
                if (tabViewContract != null)
                {
                    if (tabViewContract.Equals(entity))
                    {
                        return true;
                    } 
                }
            }
            return false;
        }

        /// <summary>
        /// Price View item: opens a chart view for each selected contract.
        /// </summary>
        private void on_btnNewViewClick(object sender, EventArgs e)
        {
            try
            {
                OpenViews(GetSelectedContracts(), EViewType.Chart);
            }
            catch (Exception exc)
            {
                UI.ShowError(FormMain.Instance, exc);
            }
        }

        /// <summary>
        /// Settlement View item: opens a report view for each selected contract.
        /// </summary>
        private void on_btnNewModeledClick(object sender, EventArgs e)
        {
            try
            {
                OpenViews(GetSelectedContracts(), EViewType.Report);
            }
            catch (Exception exc)
            {
                UI.ShowError(FormMain.Instance, exc);
            }
        }

        /// <summary>
        /// Long-Term View item: opens a grid view for each selected contract.
        /// </summary>
        private void on_btnNewLongtermClick(object sender, EventArgs e)
        {
            try
            {
                OpenViews(GetSelectedContracts(), EViewType.Grid);
            }
            catch (Exception exc)
            {
                UI.ShowError(FormMain.Instance, exc);
            }
        }

        /// <summary>
        /// Shows the properties dialog for the selected market's current contract or for the
        /// selected contract; the dialog is modal.
        /// </summary>
        private void on_propertiesClick(object sender, EventArgs e)
        {
            try
            {
                Market oMarket = tvwModelTree.SelectedNodes[0].Tag as Market;
                if (oMarket != null)
                {
                    // A market is shown through the contract current for AppMgr's adjusted today.
                    Contract oCurrentContract = CyriRaMgr.AppMgr.Instance.GetCurrentContract(oMarket, WelleDex.Utility.AdjustedToday);
                    if (oCurrentContract != null)
                    {
                        try
                        {
                            CyriRaMgr.AppMgr.Instance.LoadMarketContracts(oCurrentContract);
                        }
                        catch (Exception exc)
                        {
                            // A load failure is shown only when an ApplicationException appears
                            // anywhere in the exception's InnerException chain; other failures are
                            // ignored and the dialog still opens.
                            bool bApplicationError = exc is ApplicationException;
                            for (Exception inner = exc.InnerException; inner != null && !bApplicationError; inner = inner.InnerException)
                            {
                                bApplicationError = inner is ApplicationException;
                            }
                            if (bApplicationError)
                            {
                                UI.ShowError(FormMain.Instance, exc);
                            }
                        }
                    }
                    // The dialog is created even when no current contract was found, and it
                    // receives null in that case.
                    using (FormContractProperties formMarket = new FormContractProperties(oCurrentContract))
                    {
                        formMarket.ShowDialog(this);
                    }
                }

                Contract oContract = tvwModelTree.SelectedNodes[0].Tag as Contract;
                if (oContract != null)
                {
                    // The dialog gets a Clone() result loaded with market contracts, not the
                    // Contract object held in the node's Tag.
                    Contract oContractCopy = oContract.Clone();
                    CyriRaMgr.AppMgr.Instance.LoadMarketContracts(oContractCopy);
                    using (FormContractProperties formContract = new FormContractProperties(oContractCopy))
                    {
                        formContract.ShowDialog();
                    }
                }
            }
            catch (Exception exc)
            {
                UI.ShowError(FormMain.Instance, string.Format(UiResources.CyriRaUnableToDisplay, Resources.Text.CyriRaProperties) + exc);
            }
        }

        /// <summary>
        /// Closes every open view whose contract equals the entity stored in the Close Views item's
        /// Tag by the Opening handler.
        /// </summary>
        private void on_closeViewsClick(object sender, EventArgs e)
        {
            // MdiChildren returns an array, so closing forms inside the loop does not change the
            // sequence being walked.
            foreach (TabView tabView in FormMain.Instance.MdiChildren)
            {
                if (tabView.View.Contract != null && tabView.View.Contract.Equals(helpAboutToolStripMenuItem1.Tag as Entity))
                {
                    // Cleared before Close, so closing several tabs in a row does not switch the
                    // active tab between closes.
                    tabView.ActivateNextTab = false;
                    tabView.Close();
                }
            }
        }

        /// <summary>
        /// All Views item: opens the chart, report and grid views for each selected contract.
        /// </summary>
        private void on_btnNewAllClick(object sender, EventArgs e)
        {
            List<Contract> aContracts = GetSelectedContracts();
            OpenViews(aContracts, EViewType.All);
        }


        /// <summary>
        /// Opens a chart view on a double-click that lands on a node, but only when the first
        /// selected node is also the active node and its Tag is a Contract.
        /// </summary>
        private void on_tvwModelTree_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (null == tvwModelTree.GetNodeFromPoint(e.Location))
            {
                return;
            }
            if (null == tvwModelTree.SelectedNodes)
            {
                return;
            }
            if (tvwModelTree.SelectedNodes.Count == 0)
            {
                return;
            }
            if (tvwModelTree.SelectedNodes[0] != tvwModelTree.ActiveNode)
            {
                return;
            }
            // Without a workspace or a valid license the double-click does nothing and shows no
            // message.
            if (FormMain.Instance.ActiveDocument.CurrentWorkspace != null)
            {
                if (tvwModelTree.SelectedNodes[0].Tag is Contract)
                {
                    if (FormMain.Instance.ValidateLicenseStatus())
                    {
                        Contract oContract = tvwModelTree.SelectedNodes[0].Tag as Contract;
                        if (CyriRaMgr.AppMgr.Instance.IsMarketRegistered(oContract.Market))
                        {
                            OpenViews(GetSelectedContracts(), EViewType.Chart);
                            return;
                        }
                        // Reached only when the contract's market is not registered; the message
                        // names the contract, market, category type and category.
                        MessageBox.Show(this, string.Format(UiResources.MsgCantOpenContractCategoryNotRegistered, oContract.Name.Trim(), oContract.Market.Name, oContract.Market.Category.CategoryType.Name, oContract.Market.Category.Name), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Reduces the selection to the last selected node and starts a link drag carrying a
        /// Contract: the node's own contract, or for a market node the contract that loadContract
        /// picks.
        /// </summary>
        private void on_tvwModelTree_SelectionDragStart(object sender, EventArgs e)
        {
            try
            {
                if (tvwModelTree.SelectedNodes.Count < 1)
                {
                    return;
                }

                UltraTreeNode treeNode = tvwModelTree.SelectedNodes[tvwModelTree.SelectedNodes.Count - 1];
                tvwModelTree.SelectedNodes.Clear();
                tvwModelTree.ActiveNode = treeNode;
                tvwModelTree.ActiveNode.Selected = true;

                Contract oContract = treeNode.Tag as Contract;
                Market selectedNodeMarket = treeNode.Tag as Market;
                if (null != selectedNodeMarket)
                {
                    // loadContract adds at most one contract, so capacity 1 is enough.
                    List<Contract> aContracts = new List<Contract>(1);

                    loadContract(selectedNodeMarket, aContracts);
                    if (aContracts.Count > 0)
                    {
                        oContract = aContracts[0];
                    }
                }
                if (null == oContract)
                {
                    return;
                }
                try
                {
                    // A contract whose market is not registered cancels the drag silently.
                    if (!CyriRaMgr.AppMgr.Instance.IsMarketRegistered(oContract.Market))
                    {
                        return;
                    }
                }
                catch (Exception exc)
                {
                    FormMain.HandleFatalError(exc);
                }
                DataObject oDataObject = new DataObject();
                // The text slot holds the QTP.MSG_TYPE marker and the serializable slot holds the
                // contract itself; drop targets read both from this DataObject.
                oDataObject.SetData(DataFormats.Text, QTP.MSG_TYPE);
                oDataObject.SetData(DataFormats.Serializable, oContract);
                tvwModelTree.DoDragDrop(oDataObject, DragDropEffects.Link);
            }
            catch (Exception exc)
            {
                UI.ShowError(FormMain.Instance, exc);
            }
        }

        /// <summary>
        /// Turns the selected nodes into contracts to open. Problems are collected by kind: markets
        /// without real data, markets that gave no contract, and contracts that could not be added.
        /// If any occurred, the user is asked whether to open the rest.
        /// </summary>
        List<Contract> GetSelectedContracts()
        {
            List<string> aRegExpired = new List<string>();
            List<Contract> aContracts = new List<Contract>();
            List<Contract> aBlockedContracts = new List<Contract>();
            List<Market> aBlockedMarkets = new List<Market>();
            if (tvwModelTree.SelectedNodes.Count != 0)
            {
                foreach (UltraTreeNode piNode in tvwModelTree.SelectedNodes)
                {
                    CategoryType oCategoryType = piNode.Tag as CategoryType;
                    VPModel.Category oCategory = piNode.Tag as VPModel.Category;
                    Market oMarket = piNode.Tag as Market;
                    Contract oContract = piNode.Tag as Contract;
                    if (null != oCategoryType)
                    {
                        // A category type expands to each of its visible categories, and continue
                        // skips the single-node checks below.
                        foreach (Category oCategory1 in oCategoryType.Categories.Values)
                        {
                            if (oCategory1.Visible)
                            {
                                AddOpenedContracts(oCategory1, aContracts, aRegExpired, aBlockedMarkets);
                            }
                        }
                        continue;
                    }
                    if (null != oCategory)
                    {
                        if (oCategory.Visible)
                        {
                            AddOpenedContracts(oCategory, aContracts, aRegExpired, aBlockedMarkets);
                        }
                    }
                    else if (null != oMarket)
                    {
                        // Comparing the list count before and after shows whether loadContract
                        // added anything; if it did not, the market is reported as blocked.
                        int nContractCount = aContracts.Count;
                        loadContract(oMarket, aContracts);
                        if (nContractCount == aContracts.Count)
                        {
                            aBlockedMarkets.Add(oMarket);
                        }
                    }
                    else if (null != oContract)
                    {
                        int nContractCount = aContracts.Count;
                        // A contract whose category is hidden is never added, so it is reported as
                        // blocked.
                        if (oContract.Market.Category.Visible)
                        {
                            addOpenedContract(oContract, aContracts);
                        }
                        if (nContractCount == aContracts.Count)
                        {
                            aBlockedContracts.Add(oContract);
                        }
                    }
                }
            }
            // The lists are not deduplicated, so selecting a category together with one of its
            // markets could add the same contract twice.
            if (aRegExpired.Count > 0 || aBlockedMarkets.Count > 0 || aBlockedContracts.Count > 0)
            {
                StringBuilder sbErrorMsg = new StringBuilder();
                if (aRegExpired.Count > 0)
                {
                    sbErrorMsg.Append(UiResources.CyriRaUnableToGetRealData);
                    bool bStart = true;
                    foreach (string item in aRegExpired)
                    {
                        string strExpiredTerm = item;

                        // Puts the CyriRaReturn separator between items but not before the first
                        // one.
                        if (bStart) bStart = false;
                        else sbErrorMsg.Append(Resources.Messages.CyriRaReturn);

                        sbErrorMsg.Append(strExpiredTerm);
                    }
                    sbErrorMsg.Append("?");
                }
                if (aBlockedMarkets.Count > 0)
                {
                    sbErrorMsg.Append(UiResources.CyriRaUnableToOpenContracts);
                    bool bStart = true;
                    foreach (Market oMarket in aBlockedMarkets)
                    {
                        if (bStart) bStart = false;
                        else sbErrorMsg.Append(Resources.Messages.CyriRaReturn);

                        sbErrorMsg.Append(oMarket.Name);
                    }
                    sbErrorMsg.Append("?");
                }
                if (aBlockedContracts.Count > 0)
                {
                    sbErrorMsg.Append(UiResources.CyriRaUnableToOpenRegExpired);
                    bool bStart = true;
                    foreach (Contract oContract in aBlockedContracts)
                    {
                        if (bStart) bStart = false;
                        else sbErrorMsg.Append(Resources.Messages.CyriRaReturn);

                        // Blocked contracts are listed by their market's name.
                        sbErrorMsg.Append(oContract.Market.Name);
                    }
                }
                sbErrorMsg.Append(UiResources.CyriRaOpenRemaining);

                // Any answer other than Yes, including Cancel or closing the box, clears the list,
                // so no view opens. For example, if two markets are selected and only one yields a
                // contract, the box names the other market, and Yes returns the one contract.
                if (MessageBox.Show(ParentForm, sbErrorMsg.ToString(), Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    aContracts.Clear();
                }
            }
            else if (aContracts.Count < 1)
            {
                MessageBox.Show(ParentForm, UiResources.CyriRaUnableToRetieveForAny, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return aContracts;
        }


        /// <summary>
        /// Adds one contract for each usable market of the category and sorts the rest into the two
        /// problem lists passed in by GetSelectedContracts.
        /// </summary>
        private void AddOpenedContracts(VPModel.Category oCategory, List<Contract> aContracts, List<string> aRegExpired, List<Market> aBlockedMarkets)
        {
            foreach (Market oMarket in oCategory.Markets.Values)
            {
                if (!oMarket.IsCancelled)
                {
                    if (oMarket.IsEpiInsight)
                        continue;

                    if (oMarket.IsValid)
                    {
                        // Besides markets that are registered themselves, markets whose category
                        // type is public or shared are also considered.
                        if (oMarket.IsRegistered || oCategory.CategoryType.IsPublic || oCategory.CategoryType.IsShared)
                        {
                            // Missing real data is checked before the contract count, so a market
                            // with neither is reported only as lacking real data.
                            if (!oMarket.HasRealData())
                            {
                                aRegExpired.Add(oMarket.Name);
                            }
                            else if (oMarket.Contracts.Count == 0)
                            {
                                aBlockedMarkets.Add(oMarket);
                            }
                            else
                            {
                                // loadContract may still add nothing, for example when AppMgr
                                // rejects the market's registration, and that case is not recorded
                                // in either list.
                                loadContract(oMarket, aContracts);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Picks one contract for the market according to the DefaultContract setting: the
        /// "default" setting asks GetDefaultContract with true, the "latest" setting asks it with
        /// false, and any other value takes the contract current for the adjusted today.
        /// </summary>
        private void loadContract(Market oMarket, List<Contract> aContracts)
        {
            string strDefaultContract = CyriRaMgr.AppMgr.VPProperties.DefaultContract;
            if (strDefaultContract.IsSame(Resources.Text.CyriRaDefault))
            {
                addOpenedContract(CyriRaMgr.AppMgr.Instance.GetDefaultContract(oMarket, true), aContracts);
            }
            else if (strDefaultContract.IsSame(Resources.Text.CyriRaLatest))
            {
                addOpenedContract(CyriRaMgr.AppMgr.Instance.GetDefaultContract(oMarket, false), aContracts);
            }
            else
            {
                addOpenedContract(CyriRaMgr.AppMgr.Instance.GetCurrentContract(oMarket, WelleDex.Utility.AdjustedToday), aContracts);
            }
        }

        /// <summary>
        /// Adds the contract only when it is non-null and its market is registered with AppMgr;
        /// callers detect a rejection by comparing the list count.
        /// </summary>
        private void addOpenedContract(Contract oContract, List<Contract> aContracts)
        {
            if (null != oContract)
            {
                if (CyriRaMgr.AppMgr.Instance.IsMarketRegistered(oContract.Market))
                {
                    aContracts.Add(oContract);
                }
            }
        }

        /// <summary>
        /// Builds views for the contracts and passes them to FormMain in a single LoadViews call;
        /// it does nothing without a workspace, with an empty list or without a valid license.
        /// </summary>
        void OpenViews(List<Contract> aContracts, EViewType viewType)
        {
            if (FormMain.Instance.ActiveDocument.CurrentWorkspace != null)
            {
                if (aContracts.Count > 0)
                {
                    if (FormMain.Instance.ValidateLicenseStatus())
                    {
                        try
                        {
                            List<VPModel.View> aViews = new List<VPModel.View>();

                            foreach (Contract contract in aContracts)
                            {
                                // With All, each contract gets a chart, a report and a grid view
                                // in that order, so 2 contracts give 6 views.
                                if (viewType == EViewType.All)
                                {
                                    aViews.Add(createView(EViewType.Chart, contract));
                                    aViews.Add(createView(EViewType.Report, contract));
                                    aViews.Add(createView(EViewType.Grid, contract));
                                }
                                else
                                {
                                    aViews.Add(createView(viewType, contract));
                                }
                            }

                            FormMain.Instance.LoadViews(aViews);
                        }
                        catch (Exception e)
                        {
                            UI.ShowError(FormMain.Instance, e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each view starts with its contract's market period as the application period.
        /// </summary>
        private VPModel.View createView(EViewType viewType, Contract oContract)
        {
            VPModel.View oView = new VPModel.View();
            oView.CurrentViewType = viewType;
            oView.Contract = oContract;
            oView.ApplicationPeriod = oContract.Market.PeriodDateTime;
            return oView;
        }

        /// <summary>
        /// Disposes the components container, which owns the context menu and the image list. Child
        /// controls are disposed by the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Builds the child controls and wires their events. Price View, Settlement View and
        /// Long-Term View open Chart, Report and Grid views. Close Views is the
        /// helpAboutToolStripMenuItem1 field, and contextMenu.Opening runs
        /// On_TreeModel_BeforeCheck. The image strip supplies the image indices used in Populate.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            Override override1 = new Override();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MarketControl));
            tvwModelTree = new UltraTree();
            contextMenu = new ContextMenuStrip(components);
            fileNewToolStripMenuItem = new ToolStripMenuItem();
            priceViewToolStripMenuItem = new ToolStripMenuItem();
            settlementViewToolStripMenuItem = new ToolStripMenuItem();
            longTermViewToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            allViewsToolStripMenuItem = new ToolStripMenuItem();
            helpAboutToolStripMenuItem1 = new ToolStripMenuItem();
            propertiesToolStripMenuItem = new ToolStripMenuItem();
            imglstImages = new ImageList(components);
            tableLayoutPanel = new TableLayoutPanel();
            m_ctrlFindControl = new FindUserControl();
            helpProvider = new HelpProvider();
            ((ISupportInitialize)tvwModelTree).BeginInit();
            contextMenu.SuspendLayout();
            tableLayoutPanel.SuspendLayout();
            SuspendLayout();
            // 
            // tvwModelTree
            // 
            tvwModelTree.ContextMenuStrip = contextMenu;
            tvwModelTree.Dock = DockStyle.Fill;
            helpProvider.SetHelpKeyword(tvwModelTree, "Markets");
            helpProvider.SetHelpNavigator(tvwModelTree, HelpNavigator.KeywordIndex);
            tvwModelTree.HideSelection = false;
            tvwModelTree.ImageList = imglstImages;
            tvwModelTree.Location = new Point(3, 33);
            tvwModelTree.Name = "tvwModelTree";
            override1.SelectionType = SelectType.Single;
            override1.Sort = SortType.Ascending;
            tvwModelTree.Override = override1;
            helpProvider.SetShowHelp(tvwModelTree, true);
            tvwModelTree.Size = new Size(270, 282);
            tvwModelTree.TabIndex = 1;
            tvwModelTree.AfterCollapse += new AfterNodeChangedEventHandler(onTreeViewNodeCollapse);
            tvwModelTree.SelectionDragStart += new EventHandler(on_tvwModelTree_SelectionDragStart);
            tvwModelTree.MouseDoubleClick += new MouseEventHandler(on_tvwModelTree_MouseDoubleClick);
            tvwModelTree.MouseClick += new MouseEventHandler(on_TreeModel_MouseClick);
            // 
            // contextMenu
            // 
            contextMenu.Items.AddRange(new ToolStripItem[] {
                fileNewToolStripMenuItem,
                helpAboutToolStripMenuItem1,
                propertiesToolStripMenuItem});
            contextMenu.Name = "contextMenu";
            contextMenu.Size = new Size(161, 116);
            contextMenu.Opening += new CancelEventHandler(On_TreeModel_BeforeCheck);
            // 
            // fileNewToolStripMenuItem
            // 
            fileNewToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                priceViewToolStripMenuItem,
                settlementViewToolStripMenuItem,
                longTermViewToolStripMenuItem,
                toolStripSeparator1,
                allViewsToolStripMenuItem});
            fileNewToolStripMenuItem.Name = "fileNewToolStripMenuItem";
            fileNewToolStripMenuItem.Size = new Size(160, 30);
            fileNewToolStripMenuItem.Text = "Open";
            // 
            // priceViewToolStripMenuItem
            // 
            priceViewToolStripMenuItem.Image = (Image)resources.GetObject("priceViewToolStripMenuItem.Image");
            priceViewToolStripMenuItem.ImageScaling = ToolStripItemImageScaling.None;
            priceViewToolStripMenuItem.Name = "priceViewToolStripMenuItem";
            priceViewToolStripMenuItem.Size = new Size(160, 30);
            priceViewToolStripMenuItem.Text = "Price View";
            priceViewToolStripMenuItem.Click += new EventHandler(on_btnNewViewClick);
            // 
            // settlementViewToolStripMenuItem
            // 
            settlementViewToolStripMenuItem.Image = (Image)resources.GetObject("settlementViewToolStripMenuItem.Image");
            settlementViewToolStripMenuItem.ImageScaling = ToolStripItemImageScaling.None;
            settlementViewToolStripMenuItem.Name = "settlementViewToolStripMenuItem";
            settlementViewToolStripMenuItem.Size = new Size(160, 30);
            settlementViewToolStripMenuItem.Text = "Settlement View";
            settlementViewToolStripMenuItem.Click += new EventHandler(on_btnNewModeledClick);
            // 
            // longTermViewToolStripMenuItem
            // 
            longTermViewToolStripMenuItem.Image = (Image)resources.GetObject("longTermViewToolStripMenuItem.Image");
            longTermViewToolStripMenuItem.ImageScaling = ToolStripItemImageScaling.None;
            longTermViewToolStripMenuItem.Name = "longTermViewToolStripMenuItem";
            longTermViewToolStripMenuItem.Size = new Size(160, 30);
            longTermViewToolStripMenuItem.Text = "Long-Term View";
            longTermViewToolStripMenuItem.Click += new EventHandler(on_btnNewLongtermClick);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(157, 6);
            // 
            // allViewsToolStripMenuItem
            // 
            allViewsToolStripMenuItem.Name = "allViewsToolStripMenuItem";
            allViewsToolStripMenuItem.Size = new Size(160, 30);
            allViewsToolStripMenuItem.Text = "All Views";
            allViewsToolStripMenuItem.Click += new EventHandler(on_btnNewAllClick);
            // 
            // helpAboutToolStripMenuItem1
            // 
            helpAboutToolStripMenuItem1.Name = "helpAboutToolStripMenuItem1";
            helpAboutToolStripMenuItem1.Size = new Size(160, 30);
            helpAboutToolStripMenuItem1.Text = "Close Views";
            helpAboutToolStripMenuItem1.Click += new EventHandler(on_closeViewsClick);
            // 
            // propertiesToolStripMenuItem
            // 
            propertiesToolStripMenuItem.Image = (Image)resources.GetObject("propertiesToolStripMenuItem.Image");
            propertiesToolStripMenuItem.ImageScaling = ToolStripItemImageScaling.None;
            propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            propertiesToolStripMenuItem.Size = new Size(160, 30);
            propertiesToolStripMenuItem.Text = "Properties...";
            propertiesToolStripMenuItem.Click += new EventHandler(on_propertiesClick);
            // 
            // imglstImages
            // 
            imglstImages.Images.AddStrip((Image)resources.GetObject("imglstImages.Strip"));
            imglstImages.TransparentColor = Color.Transparent;
            imglstImages.Images.SetKeyName(0, "");
            imglstImages.Images.SetKeyName(1, "");
            imglstImages.Images.SetKeyName(2, "");
            imglstImages.Images.SetKeyName(3, "");
            imglstImages.Images.SetKeyName(4, "");
            imglstImages.Images.SetKeyName(5, "image5");
            imglstImages.Images.SetKeyName(6, "image6");
            imglstImages.Images.SetKeyName(7, "image6");
            imglstImages.Images.SetKeyName(8, "image8");
            // 
            // tableLayoutPanel
            // 
            tableLayoutPanel.AutoSize = true;
            tableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel.ColumnCount = 1;
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel.Controls.Add(m_ctrlFindControl, 0, 0);
            tableLayoutPanel.Controls.Add(tvwModelTree, 0, 1);
            tableLayoutPanel.Dock = DockStyle.Fill;
            tableLayoutPanel.Location = new Point(0, 0);
            tableLayoutPanel.Name = "tableLayoutPanel";
            tableLayoutPanel.RowCount = 2;
            tableLayoutPanel.RowStyles.Add(new RowStyle());
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel.Size = new Size(276, 318);
            tableLayoutPanel.TabIndex = 0;
            // 
            // m_ctrlFindControl
            // 
            m_ctrlFindControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_ctrlFindControl.AutoSize = true;
            m_ctrlFindControl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            helpProvider.SetHelpKeyword(m_ctrlFindControl, "Find");
            helpProvider.SetHelpNavigator(m_ctrlFindControl, HelpNavigator.KeywordIndex);
            m_ctrlFindControl.Location = new Point(4, 4);
            m_ctrlFindControl.Margin = new Padding(4);
            m_ctrlFindControl.Name = "m_ctrlFindControl";
            helpProvider.SetShowHelp(m_ctrlFindControl, true);
            m_ctrlFindControl.Size = new Size(268, 22);
            m_ctrlFindControl.TabIndex = 0;
            // 
            // MarketControl
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Controls.Add(tableLayoutPanel);
            DoubleBuffered = true;
            Name = "MarketControl";
            Size = new Size(276, 318);
            ((ISupportInitialize)tvwModelTree).EndInit();
            contextMenu.ResumeLayout(false);
            tableLayoutPanel.ResumeLayout(false);
            tableLayoutPanel.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Ordering used by the tree's ascending sort. It compares two category-type nodes by Id,
        /// so with Ids 1 and 3 the first sorts before the second whatever their names. Every other
        /// pair is compared by node text with string.Compare, which is case-sensitive and
        /// culture-sensitive.
        /// </summary>
        private sealed class NodeComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                UltraTreeNode tnX = x as UltraTreeNode;
                UltraTreeNode tnY = y as UltraTreeNode;

                // Non-node arguments compare as equal.
                if (tnX == null || tnY == null)
                    return 0;
                if (tnX.Tag is CategoryType && tnY.Tag is CategoryType)
                {
                    CategoryType ctX = tnX.Tag as CategoryType;
                    CategoryType ctY = tnY.Tag as CategoryType;

                    if (ctX.Id < ctY.Id)
                        return -1;
                    if (ctX.Id == ctY.Id)
                        return 0;

                    return 1;
                }

                return string.Compare(tnX.Text, tnY.Text);
            }
        }
    }
}
