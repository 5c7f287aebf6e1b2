/*
 * Keeps the workspace tree and its context menu in step with the workspace manager and the main
 * form's open tabs. LoadWorkspaceTree calls AddWorkspaceNode for each workspace and activates the
 * first node. UpdateMenuState disables every command, then re-enables them based on
 * background-task state, the active node, whether that node is the current workspace, and which
 * tab views are open. OnWorkspaceLoadCompleted moves itself onto the UI thread, rebuilds the
 * openViews list, updates a node icon and resets the cursor and progress display. The
 * cancelContextMenu flag gates nearly every enable.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Infragistics.Win.UltraWinTree;
using Infragistics.Shared;

using VPUI;
using GaldaZa;
using VPModel;
using CyriRaMgr;

namespace Singletons
{
	internal sealed partial class WorkspaceTreeControl : UserControl
	{
		private void OnWorkspaceStartupChanged(object sender, EventArgs e)
		{
			try
			{
				CyriRaMgr.WorkspaceStartupChangedEventArgs args = e as CyriRaMgr.WorkspaceStartupChangedEventArgs;
				// Only the workspace carried by the event args gets its icon reapplied; any
				// exception is shown to the user instead of propagating out of the handler.
				ApplyNodeIcon(args.Workspace);
			}
			catch (Exception exc)
			{
				VPUI.UI.ShowError(CyriRa.FormMain.Instance, exc);
			}
		}

		private void UpdateMenuState(object sender, EventArgs e)
		{
			try
			{
				// If a background task is busy, only enable things not
				// involved in task control.
				menuEditItem.Enabled = false;
				// Everything starts disabled, so each early return below (busy task, no active
				// node) leaves every command off.
				deleteMenuItem.Enabled = false;
				cutMenuItem.Enabled = false;
				copyMenuItem.Enabled = false;
				menuHelpItem.Enabled = false;
				menuExportItem.Enabled = false;
				menuPasteItem.Enabled = false;
				menuToolsItem.Enabled = false;
				menuCloseItem.Enabled = false;
				exportMenuItem.Enabled = false;
				gridViewMenuItem.Enabled = false;
				gridSettingsMenuItem.Enabled = false;
				exportMenuItem.Visible = !this.cancelContextMenu;
				menuCloseItem.Visible = CyriRaMgr.AppMgr.Instance.IsFutureAvailable();
				// Both visibility flags are already set by this point, so they still apply while
				// busy.
				if (CyriRaMgr.BackgroundTaskList.Instance.IsBusy || this.IsBusy)
				{
					return;
				}

				menuEditItem.Enabled = (CyriRaMgr.AppMgr.Instance.GetActiveProvider() != null);

				// Enable some commands based on workspace selection or not
				VPModel.Workspace currentWorkspace = null;
				Infragistics.Win.UltraWinTree.UltraTreeNode wsNode = this.workspaceTree.ActiveNode;

				if (wsNode == null)
				{
					return;
				}

				// The node key is used as the workspace manager's lookup key.
				currentWorkspace = CyriRaMgr.WorkSpaceMgr.Instance.GetWorkspace(wsNode.Key);

				UpdateStartupMenuItem(wsNode, this.menuHelpItem);
				this.menuHelpItem.Checked = currentWorkspace.Startup;
				this.menuEditItem.Enabled = !this.cancelContextMenu;
				this.cutMenuItem.Enabled = !this.cancelContextMenu;
				this.copyMenuItem.Enabled = !this.cancelContextMenu;
				this.menuHelpItem.Enabled = !this.cancelContextMenu;

				// Export and paste apply only to the workspace that is already current; delete
				// applies only to any other workspace.
				if (this.CurrentWorkspace != null && this.CurrentWorkspace == currentWorkspace)
				{
					this.menuExportItem.Enabled = !this.cancelContextMenu;
					this.menuPasteItem.Enabled = !this.cancelContextMenu;
				}
				else
				{
					this.deleteMenuItem.Enabled = !this.cancelContextMenu;
				}

				// Tools is enabled exactly when delete stayed off. For example, if the active node
				// is the current workspace and cancelContextMenu is false, delete stays false and
				// tools becomes true.
				this.menuToolsItem.Enabled = !this.deleteMenuItem.Enabled && !this.cancelContextMenu;

				this.menuCloseItem.Visible = CyriRaMgr.AppMgr.Instance.IsFutureAvailable();

				// Close additionally needs at least one open tab view.
				this.menuCloseItem.Enabled = !this.cancelContextMenu &&
					(this.menuToolsItem.Enabled && CyriRa.FormMain.Instance.GetOpenTabViews().Count != 0);

				this.exportMenuItem.Enabled =
					this.menuToolsItem.Enabled && CyriRa.FormMain.Instance.GetOpenTabViews().Count != 0;

				// Display menu if this workspace is editable and any opened views are for grid editing
				if (this.menuToolsItem.Enabled)
				{
					foreach (System.Windows.Forms.Form form in CyriRa.FormMain.Instance.GetOpenTabViews())
					{
						// The first grid form found enables both grid items; the loop then stops.
						if (form as CyriRa.FormGrid != null)
						{
							this.gridViewMenuItem.Enabled = !this.cancelContextMenu;
							this.gridSettingsMenuItem.Enabled = !this.cancelContextMenu;

							break;
						}
					}
				}
			}
			catch (Exception exc)
			{
				VPUI.UI.ShowError(CyriRa.FormMain.Instance, exc);
			}
		}

		private void RefreshOpenViews()
		{
			this.openViews.Clear();
			foreach (CyriRa.TabView tabView in CyriRa.FormMain.Instance.GetOpenTabViews())
			{
				this.openViews.Add(tabView.View);
			}
			// isSyncingViews is cleared only after openViews has been rebuilt from the current tab
			// views.
			this.isSyncingViews = false;
		}

		private void LoadWorkspaceTree()
		{
			// Nothing to do
			if (CyriRaMgr.WorkSpaceMgr.Instance.Workspaces.Count == 0)
				return;

			// The old nodes are removed before rebuilding so workspaces are not listed twice.
			this.workspaceTree.ClearAll();
			this.workspaceTree.Nodes.Clear();

			foreach (VPModel.Workspace workspace in CyriRaMgr.WorkSpaceMgr.Instance.Workspaces.Values)
			{
				UltraTreeNode node = AddWorkspaceNode(workspace);
			}

			// If workspaces exist but no node was added, an error box with code 65 is shown and no
			// node is activated.
			if (this.workspaceTree.Nodes.Count > 0)
			{
				this.workspaceTree.ActiveNode = this.workspaceTree.Nodes[0];
				this.currentNode = this.workspaceTree.Nodes[0];
			}
			else
			{
				System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(
					UiResources.CyriRaUnableToListPorts + (char)10 + (char)13 +
					"(" + UiResources.CyriRaErrorCode + ":65)",
					CyriRaMgr.AppMgr.Instance.GetProductTitle() + " " + UiResources.CyriRaWarningText,
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
			this.workspaceTree.ExpandAll();
		}

		// Call when workspace task has finished to re-enable view activation
		// task from the worspace tree.
		private void OnWorkspaceLoadCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Worker completion may arrive off the UI thread, so the call is reposted through
			// BeginInvoke with the same arguments, and this call returns at once.
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new RunWorkerCompletedEventHandler(this.OnWorkspaceLoadCompleted),
					new object[] { sender, e });
				return;
			}

			try
			{
				if (e.Error == null)
				{
					// Resume suspended tasks
					RefreshOpenViews();

					VPModel.Workspace workspace = e.Result as VPModel.Workspace;
					// The icon is reapplied only when the result is a workspace other than
					// currentWorkspace.
					if (workspace != null && workspace != this.currentWorkspace)
					{
						this.ApplyNodeIcon(workspace);
					}
				}
				else
				{
					VPUI.UI.ShowError(CyriRa.FormMain.Instance, e.Error);
				}

				// The cursor is reset on the grandparent control here, and the finally block
				// resets this control's own cursor even when an exception was shown.
				this.Parent.Parent.Cursor = Cursors.Default;
				CyriRa.FormMain.Instance.HideProgress();
				CyriRa.FormMain.Instance.ClearStatus();
			}
			catch (Exception exc)
			{
				VPUI.UI.ShowError(CyriRa.FormMain.Instance, exc);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		public string BuildDisplayPath(string prefix, VPModel.Workspace workspace)
		{
			// Slashes become spaces. With prefix "Root" and name "a/b", this returns "Root (a b)";
			// with a null prefix, it returns "a b".
			string name = workspace.Name.Replace('/', ' ');
			return JoinPath(prefix, name);
		}

		private static string JoinPath(string prefix, string name)
		{
			if (prefix == null)
			{
				return name;
			}

			return prefix + " (" + name + ")";
		}

		#region Control Methods

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			// The base Dispose runs whether or not disposing is true.
			base.Dispose(disposing);
		}

		#endregion
	}
}
