/*
 * Handles the workspace (portfolio) commands of the tree menu: creating, opening, closing,
 * activating, saving and saving under a new name. Saves capture the tabbed MDI layout as XML into
 * the workspace, let SaveListener persist its own data, switch to a wait cursor and hand the
 * workspace to the first background task. That task's completion handlers return to the UI thread
 * to restore the cursor and progress display. PromptSaveChanges is the shared step that records
 * the open tab views' locations and diagram types in Settings before a save. Most menu handlers
 * return early while this control or the background task list is busy, and report exceptions
 * through UI.ShowError so they do not escape the event.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Concurrent;
using System.IO;
using CyriRa;
using CyriRaMgr;
using VPModel;
using VPUI;
using System.ComponentModel;
using GaldaZa;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UltraWinTree;

namespace Singletons
{
    /// <summary>
    /// A view for opening and altering workspaces.
    /// 
    /// This view places workspace nodes into the tree and processes all
    /// menu events related to workspaces (delete, rename, save, etc.)
    /// 
    /// </summary>
    internal sealed partial class WorkspaceTreeControl : UserControl
    {
        #region protected methods

        /// <summary>
        /// control display of the Delete portfolio menu
        /// </summary>
        /// <param name="node">current selected node</param>
        /// <param name="deleteCurrentPortfolio">toolstrip menu</param>
        private void UpdateStartupMenuItem(UltraTreeNode node, ToolStripMenuItem deleteCurrentPortfolio)
        {
            // For the startup workspace the item shows the CyriRaClearDefaultPortfolio text, and
            // for any other node the CyriRaDeletePortfolioMenu text; the early return keeps the
            // second assignment from overwriting the first.
            if ( WorkSpaceMgr.Instance.IsWorkspaceStartup(node.Key))
            {
                deleteCurrentPortfolio.Text = UiResources.ResourceManager.GetString("CyriRaClearDefaultPortfolio");
                return;
            }
            deleteCurrentPortfolio.Text = UiResources.ResourceManager.GetString("CyriRaDeletePortfolioMenu");
        }

        /// <summary>
        /// show the user that the workspace must be saved before being 
        /// closed, or exited
        /// 
        /// whenever ask is true the user is asked whether to save the workspace
        /// </summary>
        private DialogResult PromptSaveChanges(bool ask, bool allowSave)
        {
            // Defaults to Yes, so a call with ask false acts as if the user agreed and goes on to
            // record the layout; with no open workspace there is nothing to save and Yes is
            // returned unchanged.
            DialogResult dialogResult = DialogResult.Yes;
            if (currentWorkspace == null)
            {
                return dialogResult;
            }

            if (ask)
            {
                Form parentForm = FormMain.Instance.ParentForm;
                // The question names the current workspace and offers Yes, which saves, No, which
                // skips the save, and Cancel.
                dialogResult = UI.ShowMessage(
                    parentForm,
                    string.Format(UiResources.CyriRaSavePortfolio, CurrentWorkspace.Name),
                    AppMgr.Instance.GetProductTitle(),
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Warning);

                // canceling the save leaves the diagrams untouched
                if (dialogResult == DialogResult.Cancel)
                {
                    // Cancel returns before ClearDiagrams and before any settings are written, so
                    // callers can abandon the surrounding command.
                    return dialogResult;
                }

                // Both Yes and No clear the diagrams; only Yes goes on to record the tabs and
                // possibly save.
                DiagramViewManager.Instance.ClearDiagrams();
            }

            // save the layout
            if (dialogResult == DialogResult.Yes)
            {
                // Clearing before numbering means positions are rewritten from 1 on each save; for
                // example, three open tabs are stored as 1, 2 and 3 whatever they were numbered
                // before.
                Settings.ClearDiagramTypes(currentWorkspace.Name);
                int diagramCount = 0;

                foreach (TabView diagramViewTabView in FormMain.Instance.GetOpenTabViews())
                {
                    if (diagramViewTabView != null)
                    {
                        // Null tab views are skipped without taking a number, so the stored
                        // positions stay consecutive.
                        ++diagramCount;
                        Settings.SaveTabLocation(diagramViewTabView.View, diagramCount);
                        Settings.SaveDiagramType(currentWorkspace.Name, diagramCount, diagramViewTabView.View);
                    }
                }


                // With allowSave false the workspace itself is written only when HasBlockedViews
                // is true; OnSaveClick passes true so it always saves, while
                // OnActivateWorkspaceClick passes false.
                if (HasBlockedViews || allowSave)
                {
                    SavePortfolio();
                }
            }
            return dialogResult;
        }

        /// <summary>
        /// save the workspace diagram
        /// </summary>
        private void SavePortfolio()
        {
            VPModel.Workspace workspace;
            using (MemoryStream layoutStream = new MemoryStream())
            {
                // The MDI manager writes its tab layout as XML into a memory buffer, and those
                // bytes become the workspace's Layout before the background save starts, so the
                // saved workspace carries the layout as it was at the click.
                layoutStream.Seek(0L, SeekOrigin.Begin);
                FormMain.Instance.UltraTabbedMdiManager.SaveAsXml(layoutStream);
                CurrentWorkspace.Layout = layoutStream.ToArray();
                layoutStream.Close();
            }

            // give external objects an opportunity to persist
            if (SaveListener != null)
            {
                SaveListener.Save();
            }

            // The wait cursor is set on the top-level form and is restored by
            // OnSaveWorkspaceCompleted when the task reports completion.
            FindForm().TopLevelControl.Cursor = Cursors.WaitCursor;
            workspace = CurrentWorkspace;
            SaveWorkspaceInBackground(workspace);
        }

        /// <summary>
        /// start saving the workspace on the background task
        /// </summary>
        /// <param name="workspace">workspace to save</param>
        private void SaveWorkspaceInBackground(VPModel.Workspace workspace)
        {
            // Progress goes to FormMain.ProgressChanged and completion goes to
            // OnSaveWorkspaceCompleted, which reads the saved workspace back from e.Result.
            CyriRaMgr.BackgroundTaskList.Instance.FirstBackgroudTask.StartSaveWorkspace(new ProgressChangedEventHandler(FormMain.Instance.ProgressChanged), new RunWorkerCompletedEventHandler(OnSaveWorkspaceCompleted), workspace);
        }

        /// <summary>
        /// called when the background save of the workspace has finished
        /// </summary>
        private void OnSaveWorkspaceCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // If we require invoke call
            if (InvokeRequired)
            {
                // Completion can arrive off the UI thread; BeginInvoke re-enters this method on
                // the control's thread with the same arguments, where InvokeRequired is then
                // false.
                BeginInvoke(new RunWorkerCompletedEventHandler(OnSaveWorkspaceCompleted), new object[] { sender, e });
                return;
            }
            // the window has closed while the workspace was saving: there is nothing left to update
            if (IsDisposed)
            {
                return;
            }

            string removedName = null;
            try
            {
                // Get error is there is one
                if (e.Error == null)
                {
                    // Views are refreshed only on success; on error the message is shown and the
                    // cursor is still restored below.
                    RefreshOpenViews();

                    VPModel.Workspace workspaceSaved = e.Result as VPModel.Workspace;
                    if (workspaceSaved != null && workspaceSaved != currentWorkspace)
                    {
                        // When the saved workspace is no longer the current one, its stored
                        // diagram types are cleared; the current workspace's entries are left in
                        // place.
                        Settings.ClearDiagramTypes(workspaceSaved.Name);
                    }

                    // Each completed save removes its workspace Id from viewNamesById; the removed
                    // value is not used further.
                    bool removed = viewNamesById.TryRemove(workspaceSaved.Id, out removedName);

                    // restart the manager if there are no workspaces waiting to save
                    if (initialized)
                    {
                        // The manager restarts only when initialized is set and the last pending
                        // entry has been removed; initialized is reset first, so a later
                        // completion with an empty map does not restart it again.
                        if (viewNamesById.Count == 0)
                        {
                            initialized = false;
                            WorkSpaceMgr.Instance.Cleanup();
                            WorkSpaceMgr.Instance.Startup();
                        }
                    }
                }
                else
                {
                    UI.ShowError(FormMain.Instance, e.Error);
                }

                // Cursor, progress and status are restored on both the success and error paths,
                // but not when an exception jumps to the catch; the finally resets only this
                // control's own Cursor.
                FindForm().TopLevelControl.Cursor = Cursors.Default;
                FormMain.Instance.HideProgress();
                FormMain.Instance.ClearStatus();
            }
            catch (Exception exception)
            {
                UI.ShowError(FormMain.Instance, exception);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// save the workspace under a new name without its previous layout
        /// </summary>
        /// <param name="workspace">workspace</param>
        private void SaveAsWorkspace(VPModel.Workspace workspace)
        {
            // Layout is cleared before SaveWorkspaceAs, so SaveListener.SaveAs sees the workspace
            // without a layout; SaveWorkspaceAs then fills Layout from the current tabs.
            workspace.Layout = null;
            SaveWorkspaceAs(workspace);
        }

        /// <summary>
        /// store the current layout into the workspace and save it in the background
        /// </summary>
        /// <param name="workspace">workspace</param>
        private void SaveWorkspaceAs(VPModel.Workspace workspace)
        {
            // give external objects an opportunity to persist
            if (SaveListener != null)
            {
                // Unlike SavePortfolio, the listener is called before the layout is captured, and
                // it receives the target workspace rather than CurrentWorkspace.
                SaveListener.SaveAs(workspace);
            }

            using (MemoryStream layoutStream = new MemoryStream())
            {
                layoutStream.Seek(0L, SeekOrigin.Begin);
                FormMain.Instance.UltraTabbedMdiManager.SaveAsXml(layoutStream);
                workspace.Layout = layoutStream.ToArray();
                layoutStream.Close();
            }

            FindForm().TopLevelControl.Cursor = Cursors.WaitCursor;
            // Completion goes to OnSaveAsCompleted, which only restores the cursor and progress
            // display; it does not refresh views or touch viewNamesById.
            CyriRaMgr.BackgroundTaskList.Instance.FirstBackgroudTask.StartSaveWorkspace(new ProgressChangedEventHandler(FormMain.Instance.ProgressChanged), new RunWorkerCompletedEventHandler(OnSaveAsCompleted), workspace);
        }

        /// <summary>
        /// called when the background save under a new name has finished
        /// </summary>
        private void OnSaveAsCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // If we require invoke call
            if (InvokeRequired)
            {
                // Re-entered on the UI thread in the same way as OnSaveWorkspaceCompleted.
                BeginInvoke(new RunWorkerCompletedEventHandler(OnSaveAsCompleted), new object[] { sender, e });
                return;
            }

            try
            {
                FindForm().TopLevelControl.Cursor = Cursors.Default;
                FormMain.Instance.HideProgress();
                FormMain.Instance.ClearStatus();
            }
            catch (Exception exception)
            {
                UI.ShowError(FormMain.Instance, exception);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Menu event triggered to open a workspace.
        /// </summary>
        /// <param name="sender">The object which raised the event.</param>
        /// <param name="e">Callbackevent's arguments.</param>
        private void OpenWorkspace(object sender, EventArgs e)
        {
            try
            {
                // A failed license check ends the command before any workspace is looked up or
                // closed.
                if (!FormMain.Instance.ValidateLicenseStatus())
                {
                    return;
                }

                VPModel.Workspace workspace = null;

                // The delete menu item works on the tree's active node; every other sender uses
                // currentNode.
                if (sender == deleteMenuItem)
                {
                    workspace = WorkSpaceMgr.Instance.GetWorkspace(workspaceTree.ActiveNode.Key);
                }
                else
                {
                    workspace = WorkSpaceMgr.Instance.GetWorkspace(currentNode.Key);
                }

                if (workspace == null)
                {
                    return;
                }

                if (currentWorkspace != null)
                {
                    // Opening the workspace that is already current does nothing, so its tabs are
                    // not closed and reloaded.
                    if (currentWorkspace.Id == workspace.Id)
                    {
                        return;
                    }
                }

                // The open workspace must close first; a false result from CloseWorkspace leaves
                // it open and abandons the load.
                if (!CloseWorkspace())
                {
                    return;
                }

                // Tab style is reset and the tab manager disabled before LoadWorkspace runs, the
                // same steps OnNewWorkspaceClick takes before creating a workspace.
                FormMain.Instance.UltraTabbedMdiManager.TabGroupSettings.TabStyle = TabStyle.Default;
                FormMain.Instance.UltraTabbedMdiManager.Enabled = false;
                LoadWorkspace(workspace);
            }
            catch (Exception exception)
            {
                UI.ShowError(FormMain.Instance, exception);
            }
        }

        /// <summary>
        /// create a new portfolio
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void OnNewWorkspaceClick(object sender, EventArgs e)
        {
            // Commands are ignored while this control or any background task is busy, so a new
            // workspace is not created during a running save.
            if (IsBusy || CyriRaMgr.BackgroundTaskList.Instance.IsBusy)
            {
                return;
            }

            try
            {
                // Diagrams are cleared before CloseWorkspace is called, so they are cleared even
                // if closing is refused.
                DiagramViewManager.Instance.ClearDiagrams();
                if (CloseWorkspace())
                {
                    FormMain.Instance.SetVPBackground(true);
                    FormMain.Instance.UltraTabbedMdiManager.TabGroupSettings.TabStyle = TabStyle.Default;
                    FormMain.Instance.UltraTabbedMdiManager.Enabled = false;
                    // The new workspace gets a tree node and becomes current; the returned node is
                    // not used further.
                    VPModel.Workspace createdWorkspace = WorkSpaceMgr.Instance.CreateWorkspace();
                    UltraTreeNode newTreeNode = AddWorkspaceNode(createdWorkspace);
                    SetCurrentWorkspace(createdWorkspace);
                }
            }
            catch (Exception exception)
            {
                // The exception is wrapped in the portfolio message, formatted with an empty name,
                // and the original is kept as the inner exception.
                UI.ShowError(FormMain.Instance, new Exception(string.Format(UiResources.CyriRaPortfolioException, ""), exception));
            }
        }

        /// <summary>
        /// open the selected portfolio
        /// </summary>
        /// <param name="sender">The object which raised the event.</param>
        /// <param name="e">not used</param>
        private void OnOpenWorkspaceClick2(object sender, EventArgs e)
        {
            if (IsBusy || CyriRaMgr.BackgroundTaskList.Instance.IsBusy)
            {
                return;
            }

            try
            {
                // ClearDiagrams runs before OpenWorkspace's checks, so it also happens when the
                // open is refused or targets the current workspace.
                DiagramViewManager.Instance.ClearDiagrams();
                OpenWorkspace(sender, e);
            }
            catch (Exception exception)
            {
                UI.ShowError(FormMain.Instance, new Exception(string.Format(UiResources.CyriRaPortfolioException, ""), exception));
            }
        }

        /// <summary>
        /// close the current portfolio
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void OnClosePortfolioClick(object sender, EventArgs e)
        {
            if (currentWorkspace == null || IsBusy || CyriRaMgr.BackgroundTaskList.Instance.IsBusy)
            {
                return;
            }

            // BeginUpdate and EndUpdate batch the tab changes made while closing; the finally
            // makes EndUpdate run even if CloseWorkspace throws, so the tab manager is not left
            // suspended.
            FormMain.Instance.UltraTabbedMdiManager.BeginUpdate();
            try
            {
                bool closed = CloseWorkspace();
            }
            catch (Exception exception)
            {
                UI.ShowError(FormMain.Instance, new Exception(string.Format(UiResources.CyriRaPortfolioException, ""), exception));
            }
            finally
            {
                FormMain.Instance.UltraTabbedMdiManager.EndUpdate();
            }
        }

        /// <summary>
        /// activate the selected portfolio
        /// </summary>
        /// <param name="sender">The object which raised the event.</param>
        /// <param name="e">not used</param>
        private void OnActivateWorkspaceClick(object sender, EventArgs e)
        {
            if (IsBusy || CyriRaMgr.BackgroundTaskList.Instance.IsBusy)
            {
                return;
            }

            try
            {
                VPModel.Workspace workspace = null;

                // Picks the workspace the same way as OpenWorkspace.
                if (sender == deleteMenuItem)
                {
                    workspace = WorkSpaceMgr.Instance.GetWorkspace(workspaceTree.ActiveNode.Key);
                }
                else
                {
                    workspace = WorkSpaceMgr.Instance.GetWorkspace(currentNode.Key);
                }

                if (workspace == null)
                {
                    return;
                }

                if (currentWorkspace != null)
                {
                    if (currentWorkspace.Id == workspace.Id)
                    {
                        // Only the current workspace is checked for unsaved views. With
                        // HasBlockedViews true, PromptSaveChanges asks Yes/No/Cancel and on Yes
                        // saves even though allowSave is false; Cancel stops the export, and No
                        // exports without saving.
                        if (HasBlockedViews)
                        {
                            if (PromptSaveChanges(HasBlockedViews, false) == DialogResult.Cancel)
                            {
                                return;
                            }
                        }
                    }
                }

                // Any other workspace is exported without a prompt.
                ExportWorkspace(workspace);
            }
            catch (Exception exception)
            {
                UI.ShowError(FormMain.Instance, new Exception(string.Format(UiResources.CyriRaPortfolioException, ""), exception));
            }
        }

        /// <summary>
        /// save the current workspace
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void OnSaveClick(object sender, EventArgs e)
        {
            if (currentWorkspace == null || IsBusy || CyriRaMgr.BackgroundTaskList.Instance.IsBusy)
            {
                return;
            }

            try
            {
                // With ask false no dialog is shown and the result is always Yes, and allowSave
                // true makes SavePortfolio run unconditionally; the returned value is ignored.
                DiagramViewManager.Instance.ClearDiagrams();
                DialogResult r = PromptSaveChanges(false, true);
            }
            catch (Exception exception)
            {
                UI.ShowError(FormMain.Instance, exception);
            }
        }

        /// <summary>
        /// show the rename dialog box and save the portfolio under the new name.
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void OnRenameWorkspaceClick(object sender, EventArgs e)
        {
            if (currentWorkspace == null || IsBusy || CyriRaMgr.BackgroundTaskList.Instance.IsBusy)
            {
                return;
            }

            // Unsaved changes are handled before the copy is made: OK starts a background save of
            // the current workspace and continues, and Cancel abandons the rename.
            if (HasBlockedViews)
            {
                if ( DialogResult.OK == MessageBox.Show(string.Format(UiResources.CyriRaPortfolioIsDirty), AppMgr.Instance.GetProductTitle(), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning))
                {
                    DialogResult dialogResult = PromptSaveChanges(false, true);
                }
                else
                {
                    return;
                }
            }
            try
            {
                using (FormRename renameView = new FormRename())
                {
                    renameView.HelpProvider.HelpNamespace = FormMain.HelpFileName;
                    renameView.Text = string.Format(UiResources.CyriRaSaveAs, currentWorkspace.Name);
                    // The dialog starts with the current name filled in.
                    renameView.NewName = string.Concat("", currentWorkspace.Name);

                    if (renameView.ShowDialog() == DialogResult.Cancel)
                    {
                        return;
                    }

                    // Checks run in order: blank, longer than 255 characters, same as the current
                    // name ignoring case (renaming "Alpha" to "ALPHA" is refused), and then an
                    // existing name, which may be overwritten after confirmation.
                    if (string.IsNullOrWhiteSpace(renameView.NewName))
                    {
                        MessageBox.Show(string.Format(UiResources.CyriRaPortfolioNameNotEmpty), string.Concat(AppMgr.Instance.GetProductTitle(), ""), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    if (renameView.NewName.Length > 255)
                    {
                        MessageBox.Show(string.Format(UiResources.CyriRaPortNameLength), string.Concat(AppMgr.Instance.GetProductTitle(), ""), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    if (string.Equals(currentWorkspace.Name, renameView.NewName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        MessageBox.Show(UiResources.CyriRaPortIsCurrent, string.Concat(AppMgr.Instance.GetProductTitle(), ""), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    if (WorkSpaceMgr.Instance.WorkspaceExists(renameView.NewName))
                    {
                        if (MessageBox.Show(string.Format(UiResources.CyriRaPortAlreadyExistsOverwrite, renameView.NewName), string.Concat(AppMgr.Instance.GetProductTitle(), ""), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                        {
                            return;
                        }
                        else
                        {
                            // The existing workspace with the new name is removed before the copy
                            // is added, so the name is free for AddNewWorkspace.
                            WorkSpaceMgr.Instance.RemoveWorkspace(renameView.NewName);
                        }
                    }
                    // The open tabs are recorded under the current name, not the new one, with the
                    // same numbering as PromptSaveChanges.
                    Settings.ClearDiagramTypes(currentWorkspace.Name);
                    int diagramCount = 0;

                    foreach (TabView diagramViewTabView in FormMain.Instance.GetOpenTabViews())
                    {
                        if (diagramViewTabView != null)
                        {
                            ++diagramCount;
                            Settings.SaveTabLocation(diagramViewTabView.View, diagramCount);
                            Settings.SaveDiagramType(currentWorkspace.Name, diagramCount, diagramViewTabView.View);
                        }
                    }

                    // AddNewWorkspace receives the current workspace and the new name; the
                    // returned workspace gets its own tree node and is saved with the present
                    // layout through SaveWorkspaceAs.
                    VPModel.Workspace renamedWorkspace = WorkSpaceMgr.Instance.AddNewWorkspace(currentWorkspace, renameView.NewName);
                    UltraTreeNode newTreeNode = AddWorkspaceNode(renamedWorkspace);

                    SaveWorkspaceAs(renamedWorkspace);
                    // The workspace that was current before the command stays current after the
                    // copy is saved.
                    SetCurrentWorkspace(currentWorkspace);
                }
            }
            catch (Exception ex)
            {
                UI.ShowError(FormMain.Instance, ex);
            }
        }
        #endregion
    }
}
