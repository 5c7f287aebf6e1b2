/*
 * Event handlers for a workspace tree control: context-menu commands (start a rename, delete, mark
 * as startup), the in-place label edit that renames a workspace, and mouse handling that sets up
 * the context menu and opens the clicked workspace. The handlers share state: currentNode is the
 * last hit-tested node, and cancelContextMenu marks that a label edit is in progress so mouse-down
 * keeps context items disabled. nodeData holds the delegate used to rebuild the tree after a
 * rename. Most handlers do nothing while this control or the background task list is busy, and
 * they show any exception through VPUI.UI.ShowError.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;

namespace Singletons
{
    internal sealed partial class WorkspaceTreeControl : UserControl
    {
        #region events

        /// <summary>
        /// Starts in-place label editing rather than opening anything; BeginEdit leads to
        /// OnBeforeLabelEdit and then OnAfterLabelEdit, which does the rename. A null node throws
        /// inside the try and is shown as an error.
        /// </summary>
        private void OnOpenWorkspaceClick(object c, EventArgs e)
        {
            if (IsBusy || CyriRaMgr.BackgroundTaskList.Instance.IsBusy)
            {
                return;
            }

            try
            {
                UltraTreeNode sn;

                // From cutMenuItem the active node is used; from any other sender, the node last
                // hit-tested by a mouse handler is used.
                if (c == cutMenuItem)
                {
                    sn = workspaceTree.ActiveNode;
                }
                else
                {
                    sn = currentNode;
                }

                sn.BeginEdit();
            }
            catch (Exception excp)
            {
                VPUI.UI.ShowError(CyriRa.FormMain.Instance, excp);
            }
        }

        /// <summary>
        /// Deletes a workspace after a Yes/No confirmation, removing it from the manager first and
        /// then removing its tree node, which is looked up by a key equal to the displayed name.
        /// </summary>
        private void OnDeleteWorkspaceClick(object c, EventArgs e)
        {
            if (IsBusy || CyriRaMgr.BackgroundTaskList.Instance.IsBusy)
            {
                return;
            }

            string ws = null;

            if (c == copyMenuItem)
            {
                //remove the highlighted workspace
                ws = workspaceTree.ActiveNode.Text;
            }
            else
            {
                ws = currentNode.Text;
            }

            DialogResult dr = MessageBox.Show(string.Format(UiResources.CyriRaDelete, ws), CyriRaMgr.AppMgr.Instance.GetProductTitle(),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (DialogResult.Yes == dr)
            {
                try
                {
                    CyriRaMgr.WorkSpaceMgr.Instance.RemoveWorkspace(ws);
                    workspaceTree.Nodes[ws].Remove();
                    // The deleted node may be the one held here, so the reference is dropped.
                    currentNode = null;

                    // Extra teardown runs only when the deleted workspace is the one currently
                    // open.
                    if (CurrentWorkspace != null)
                    {
                        if (ws == CurrentWorkspace.Name)
                        {
                            if (Intelliscan != null)
                            {
                                Intelliscan.Cleanup();
                                Intelliscan = null;
                                CyriRa.FormMain.Instance.CloseIntelliscanPane(true);
                            }

                            // remove tabs from active workspace
                            CyriRa.FormMain.Instance.CloseAllTabs();

                            // remove workspace and its context
                            CloseWorkspaceViews(CurrentWorkspace);

                            // CloseWorkspaceViews above still needs CurrentWorkspace, so it must
                            // run before the current workspace is cleared here.
                            SetCurrentWorkspace(null);

                            // remove the workspace contract
                            bool contractFree = CyriRaMgr.AppMgr.Instance.ClearAllContractData();

                            // restore background
                            CyriRa.FormMain.Instance.SetVPBackground(false);

                            openViews.Clear();
                        }
                    }

                    // The main form is repainted and its groups resized for both open and non-open
                    // deletions.
                    CyriRa.FormMain.Instance.Refresh();

                    CyriRa.FormMain.Instance.ResizeGroups();
                }
                catch (Exception excp)
                {
                    VPUI.UI.ShowError(CyriRa.FormMain.Instance, excp);
                }
            }
        }

        /// <summary>
        /// Marks a workspace as the startup one; from menuHelpItem the active node is used,
        /// otherwise the last hit-tested node.
        /// </summary>
        private void OnSetStartupClick(object c, EventArgs e)
        {
            if (IsBusy || CyriRaMgr.BackgroundTaskList.Instance.IsBusy)
            {
                return;
            }

            try
            {
                if (c == menuHelpItem)
                {
                    CyriRaMgr.WorkSpaceMgr.Instance.SetStartup(CyriRaMgr.WorkSpaceMgr.Instance.GetWorkspace(workspaceTree.ActiveNode.Text));
                }
                else
                {
                    CyriRaMgr.WorkSpaceMgr.Instance.SetStartup(CyriRaMgr.WorkSpaceMgr.Instance.GetWorkspace(currentNode.Text));
                }
            }
            catch (Exception excp)
            {
                VPUI.UI.ShowError(CyriRa.FormMain.Instance, excp);
            }
        }

        /// <summary>
        /// Cancels the edit while busy; otherwise sets cancelContextMenu so that OnTreeMouseDown
        /// leaves context items disabled during editing. autoExpandNodes is reset here and checked
        /// in OnAfterLabelEdit.
        /// </summary>
        private void OnBeforeLabelEdit(object c, CancelableNodeEventArgs e)
        {
            try
            {
                if (IsBusy || CyriRaMgr.BackgroundTaskList.Instance.IsBusy)
                {
                    e.Cancel = true;
                    cancelContextMenu = false;
                }
                else
                {
                    autoExpandNodes = false;
                    cancelContextMenu = true; // set edit mode flag
                }
            }
            catch (Exception excp)
            {
                VPUI.UI.ShowError(CyriRa.FormMain.Instance, excp);
            }
        }

        /// <summary>
        /// Renames the workspace after the label of its node was edited.
        /// </summary>
        private void OnAfterLabelEdit(object c, NodeEventArgs e)
        {
            // While background work runs, the edit is undone by copying the key, which holds the
            // workspace's current name, back into the text.
            if (CyriRaMgr.BackgroundTaskList.Instance.IsBusy)
            {
                e.TreeNode.Text = e.TreeNode.Key;
                cancelContextMenu = false;
                return;
            }

            cancelContextMenu = true; // set edit mode flag

            try
            {
                if (e.TreeNode.Key != null)
                {
                    string oldWSName = e.TreeNode.Key.Trim();
                    string newWSName = e.TreeNode.Text.Trim();

                    // The comparison ignores case, so editing "Alpha" to "ALPHA" is treated as
                    // unchanged and the text reverts to the key.
                    if (string.Compare(oldWSName, newWSName, true) != 0)
                    {
                        // Throws on an invalid name, so the rename below is skipped and the catch
                        // block reports it.
                        ValidatePortfolioName(newWSName);

                        CyriRaMgr.WorkSpaceMgr.Instance.RenameWorkspace(oldWSName, newWSName);

                        // must be done asynchronously to avoid being preempted by other events.
                        nodeData = new RenameWorkspaceCallback(SyncWorkspaceTree);

                        // The delegate's BeginInvoke runs SyncWorkspaceTree on another thread, and
                        // SyncWorkspaceTree posts itself back to the UI thread, so the tree is
                        // rebuilt only after this handler has returned.
                        IAsyncResult r = nodeData.BeginInvoke(oldWSName, newWSName, null, null);

                        autoExpandNodes = true;
                    }
                    else
                    {
                        e.TreeNode.Text = e.TreeNode.Key;
                        autoExpandNodes = true;
                    }
                }

                // Both branches above set autoExpandNodes to true, so this is reached only for a
                // node with a null key; the text is reset and editing restarts.
                if (!autoExpandNodes)
                {
                    // reset the node name
                    e.TreeNode.Text = e.TreeNode.Key;
                    e.TreeNode.BeginEdit();
                }
            }
            catch (Exception excp)
            {
                // The edited text is saved before it is overwritten, so the failure message can
                // show the name the user typed.
                string newName = e.TreeNode.Text;

                //  Invoke to respond to the close app response after exceptions.
                //
                IAsyncResult r = BeginInvoke(new Action<string, string, string>(ShowRenameFailure), new object[] { e.TreeNode.Key, newName, excp.Message });

                // reset the node name
                e.TreeNode.Text = e.TreeNode.Key;
                // Editing restarts on the original name so the user can try again.
                e.TreeNode.BeginEdit();
            }
            finally
            {
                // Runs on every path through the try, so the edit flag never stays set after a
                // rename attempt.
                cancelContextMenu = false;
            }
        }


        /// <summary>
        /// Shows the reason why a workspace could not be renamed.
        /// </summary>
        private void ShowRenameFailure(string oldName, string newName, string msg)
        {
            // While the main form is closing, a new name that differs from the trimmed old name
            // (case-sensitive) gets a fixed unable-to-rename warning instead of the exception
            // text.
            if (CyriRa.FormMain.Instance.isClosing == true)
            {
                if (string.Compare(newName, oldName.Trim()) != 0)
                {
                    DialogResult dr = MessageBox.Show(this, string.Format(UiResources.CyriRaUnableToRenamePort, newName, CyriRaMgr.AppMgr.Instance.GetProductTitle()), string.Format(ConstantCatalog.GetString(15200), CyriRaMgr.AppMgr.Instance.GetProductTitle(), UiResources.CyriRaWarningText), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            // Otherwise the exception message itself is shown as a warning.
            DialogResult r = MessageBox.Show(this, msg, string.Format(ConstantCatalog.GetString(15200), CyriRaMgr.AppMgr.Instance.GetProductTitle(), UiResources.CyriRaWarningText), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Name validation; throws when the name is empty, too long or already in use.
        /// </summary>
        private void ValidatePortfolioName(string newName)
        {
            // The caller passes a trimmed name, so an all-space entry also fails here.
            if (string.IsNullOrEmpty(newName))
            {
                throw new Exception(string.Format(UiResources.CyriRaPortfolioNameNotEmpty));
            }

            // A name of 256 or more characters is rejected; exactly 255 passes.
            if (newName.Length > 255) // nvarchar(255)
            {
                throw new Exception(string.Format(UiResources.CyriRaPortNameLength));
            }

            // The exceptions thrown here carry the user-facing message that ShowRenameFailure
            // displays.
            if (CyriRaMgr.WorkSpaceMgr.Instance.WorkspaceExists(newName) == true)
            {
                throw new Exception(string.Format(UiResources.CyriRaPortAlreadyExists, newName));
            }
        }

        #endregion Events

        #region Trouble Ticket Support

        /// <summary>
        /// Rebuilds the tree after a rename; when called off the UI thread, it posts itself to the
        /// UI thread through nodeData and returns.
        /// </summary>
        private void SyncWorkspaceTree(string oldName, string newName)
        {
            // marshal to the UI thread
            if (InvokeRequired)
            {
                IAsyncResult r = BeginInvoke(nodeData, new object[] { oldName, newName });
                return;
            }

            // A new node for the renamed workspace is added before the node keyed by the old name
            // is removed.
            UltraTreeNode su = AddWorkspaceNode(CyriRaMgr.WorkSpaceMgr.Instance.GetWorkspace(newName));
            workspaceTree.Nodes[oldName].Remove();

            // Selection goes back to the open workspace's node, or to the renamed node when no
            // workspace is open.
            UltraTreeNode selNode = (CurrentWorkspace == null) ? workspaceTree.Nodes[newName] : workspaceTree.Nodes[CurrentWorkspace.Name];

            workspaceTree.ActiveNode = selNode;

            CyriRa.FormMain.Instance.SetTitle();
        }

        #endregion Trouble Ticket Support

        #region tree events

        private void OnTreeMouseDown(object c, MouseEventArgs e)
        {
            try
            {
                // Null when the click is not on a node.
                currentNode = workspaceTree.GetNodeFromPoint(e.X, e.Y);

                if (e.Button == MouseButtons.Right)
                {
                    //if there is nothing right-clicked to act on then use the active node
                    if (currentNode == null)
                    {
                        currentNode = workspaceTree.ActiveNode;
                    }

                    // All items start disabled, so every early return below leaves the menu with
                    // nothing enabled.
                    contextOpenItem.Enabled = false;
                    contextCloseItem.Enabled = false;
                    contextRemoveItem.Enabled = false;
                    contextRenameItem.Enabled = false;
                    menuCutItem.Enabled = false;
                    contextViewItem.Enabled = false;
                    contextPropertiesItem.Enabled = false;
                    contextRefreshItem.Enabled = false;
                    menuSaveItem.Enabled = false;
                    menuSaveAsItem.Enabled = false;
                    menuAboutItem.Enabled = false;
                    menuRedoItem.Enabled = false;

                    menuSaveItem.Visible = true;
                    menuSaveAsItem.Visible = CyriRaMgr.AppMgr.Instance.IsFutureAvailable();

                    // If we're in "delete" mode, disable the context menu items.
                    if (CyriRaMgr.BackgroundTaskList.Instance.IsBusy || IsBusy)
                    {
                        return;
                    }

                    // Open needs an active provider and no label edit in progress.
                    contextOpenItem.Enabled = CyriRaMgr.AppMgr.Instance.GetActiveProvider() != null && cancelContextMenu == false;
                    VPModel.Workspace ws = null;

                    if (null != currentNode)
                    {
                        // set the node as selected
                        workspaceTree.ActiveNode = currentNode;
                        // determine the associated workspace
                        ws = CyriRaMgr.WorkSpaceMgr.Instance.GetWorkspace(currentNode.Text);
                        // enable the context menu item 
                        contextViewItem.Enabled = (cancelContextMenu == false);
                        contextPropertiesItem.Enabled = (cancelContextMenu == false);
                        contextRefreshItem.Enabled = (cancelContextMenu == false);

                        UpdateStartupMenuItem(currentNode, contextRefreshItem);

                        // The check mark on contextRefreshItem follows the workspace's Startup
                        // flag.
                        contextRefreshItem.Checked = ws.Startup;
                    }
                    else
                    {
                        return;
                    }

                    // special check for when the current editable workspace is selected
                    if (CurrentWorkspace != null && ws != null && CurrentWorkspace == ws)
                    {
                        contextRenameItem.Enabled = (cancelContextMenu == false);
                        menuCutItem.Enabled = (cancelContextMenu == false);
                        contextCloseItem.Enabled = false;
                    }
                    else
                    {
                        contextCloseItem.Enabled = (cancelContextMenu == false);
                    }

                    // Remove is the inverse of close. It is enabled for the open workspace, and
                    // also whenever an edit is in progress because close then stays false.
                    contextRemoveItem.Enabled = !contextCloseItem.Enabled;

                    // add the tab options if possible
                    menuSaveAsItem.Enabled = contextRemoveItem.Enabled && CyriRa.FormMain.Instance.MdiChildren.Length != 0;
                    menuSaveAsItem.Visible = CyriRaMgr.AppMgr.Instance.IsFutureAvailable();

                    menuSaveItem.Enabled = contextRemoveItem.Enabled && CyriRa.FormMain.Instance.MdiChildren.Length != 0;

                    if (contextRemoveItem.Enabled)
                    {
                        // Each MDI child is cast to TabView; one FormGrid among them is enough to
                        // enable about and redo.
                        foreach (CyriRa.TabView f in CyriRa.FormMain.Instance.MdiChildren)
                        {
                            // check if type is CyriRa.FormGrid
                            if (f is CyriRa.FormGrid)
                            {
                                menuAboutItem.Enabled = true;
                                menuRedoItem.Enabled = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception excp)
            {
                VPUI.UI.ShowError(CyriRa.FormMain.Instance, excp);
            }
        }

        /// <summary>
        /// On mouse-up over a node, and only when nothing is busy, the node becomes active and its
        /// workspace is opened if the license check passes.
        /// </summary>
        private void OnTreeMouseUp(object c, MouseEventArgs e)
        {
            try
            {
                currentNode = workspaceTree.GetNodeFromPoint(e.X, e.Y);

                if (null != currentNode)
                {
                    if (IsBusy || CyriRaMgr.BackgroundTaskList.Instance.IsBusy)
                    {
                        return;
                    }

                    // set the node as selected
                    workspaceTree.ActiveNode = currentNode;

                    // When the workspace node is selected, load the workspace
                    if (CyriRa.FormMain.Instance.ValidateLicenseStatus() == true)
                        OpenWorkspace(null, null);
                }
            }
            catch (Exception excp)
            {
                // The error is wrapped in an outer exception that carries the catalog text.
                VPUI.UI.ShowError(CyriRa.FormMain.Instance, new Exception(string.Format(UiResources.CyriRaPortfolioException, ConstantCatalog.GetString(56445)), excp));
            }
        }

        /// <summary>
        /// Only the background task list is checked here, not the control's own IsBusy flag.
        /// </summary>
        private void OnBeforeSelectNode(object c, BeforeSelectEventArgs e)
        {
            try
            {
                if (CyriRaMgr.BackgroundTaskList.Instance.IsBusy)
                {
                    //  Cancel the selection if busy
                    e.Cancel = true;
                }
            }
            catch (Exception excp)
            {
                VPUI.UI.ShowError(CyriRa.FormMain.Instance, excp);
            }
        }

        #endregion
    }
}
