/*
 * Commands behind the workspace tree and its menus: loading the startup workspace, reporting views
 * that failed a background load, closing the current workspace, keying tabs to their views,
 * rolling contracts over, exporting grid tabs to XML or Excel, toggling the intelliscan pane,
 * keyboard handling and writing workspaces to an XML file. Most commands share one guard and do
 * nothing when no workspace is current, when the control is busy or when the background task list
 * is busy. They share the current workspace and the tree's active node, and several set
 * isSyncingViews after they change the open views. Saving first gets each workspace from the
 * workspace manager with its IsDirty flag cleared and then serializes the whole list in one pass.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml;

using CyriRa;
using VPHelper;
using VPUI;

namespace Singletons
{
	/// <summary>
	/// Tree of workspaces together with the commands that act on the
	/// workspaces and on the views they have open.
	/// </summary>
	sealed partial class WorkspaceTreeControl : UserControl
	{
		/// <summary>
		/// Load the startup workspace if it was requested
		/// </summary>
		public void LoadStartupWorkspace()
		{
			// showTabsOnLoad makes this a one-time load: clearing it after LoadWorkspace means
			// later calls do nothing until the flag is set again.
			if (this.showTabsOnLoad)
			{
				this.LoadWorkspace(CyriRaMgr.WorkSpaceMgr.Instance.StartupWorkspace);
				this.showTabsOnLoad = false;
			}
		}

		/// <summary>
		/// Handle the completion of a background workspace load
		/// </summary>
		public void OnBackgroundLoadCompleted(bool cancelled, CyriRaMgr.BackgroundResult e)
		{
			// A cancelled load marks the workspace as not loaded, and the node icon is reapplied
			// so the tree shows that state.
			this.currentWorkspace.LoadedSuccessfully = !cancelled;
			this.ApplyNodeIcon(this.currentWorkspace);

			// There is nothing to report when the load was cancelled or every view loaded;
			// otherwise each open tab whose view failed gets one message.
			if (cancelled || e.ViewsNotLoaded.Count == 0)
			{
				return;
			}

			foreach (TabView tab in CyriRa.FormMain.Instance.GetOpenTabViews())
			{
				if(e.ViewsNotLoaded.Contains(tab.View))
				{
					// The causes are checked in order: a missing market first, then a missing
					// contract, and otherwise a general load failure, so each tab shows exactly
					// one label.
					if(CyriRaMgr.AppMgr.Instance.GetMarket(tab.View.MarketId) == null)
					{
						// Market Unavailable
						tab.UpdateMsgLabel(UiResources.CyriRaUnableToGetMarket);
					}
					else if(tab.View.Contract == null)
					{
						tab.UpdateMsgLabel(UiResources.CyriRaUnableToGetContract);
					}
					else
					{
						tab.UpdateMsgLabel(UiResources.CyriRaUnableToLoadView);
					}
				}
			}
		}

		/// <summary>
		/// Close the current workspace
		/// </summary>
		/// <returns>Returns true on success</returns>
		public bool CloseWorkspace()
		{
			// Having no workspace open counts as a successful close.
			if (this.currentWorkspace == null)
			{
				return true;
			}

			// Both early exits return false and leave the workspace and its tabs untouched,
			// including when the user cancels the save prompt.
			if (this.IsBusy)
			{
				return false;
			}

			if (this.PromptSaveChanges(this.HasBlockedViews, false) == DialogResult.Cancel)
			{
				return false;
			}
			// Flag to tell that we are in the CloseWorkspace method
			this.isClosingWorkspace = true;
			// Teardown runs in this order: intelliscan pane, tabs, workspace views, node icon,
			// then the current workspace is cleared; the finally block resets the flags even when
			// a step throws.
			try
			{
				// Close the intelliscan pane if it is open.
				if (this.Intelliscan != null)
				{
					// The pane is cleaned up and its reference set to null before the pane closes,
					// so later code sees no intelliscan.
					this.Intelliscan.Cleanup();
					this.Intelliscan = null;
					CyriRa.FormMain.Instance.CloseIntelliscanPane(true);
				}

				//close all the tabs
				CyriRa.FormMain.Instance.CloseAllTabs();

				this.CloseWorkspaceViews(this.currentWorkspace);
				this.ApplyNodeIcon(this.currentWorkspace);

				// Passing null skips node selection and only reapplies the previous node's icon
				// and refreshes the window title.
				this.SetCurrentWorkspace(null);

				bool deleted = CyriRaMgr.AppMgr.Instance.ClearAllContractData();

				this.RefreshOpenViews();
				// Remove the VP background image
				CyriRa.FormMain.Instance.SetVPBackground(false);

				return true;
			}
			finally
			{
				this.isClosing = false;
				this.isClosingWorkspace = false;
			}
		}

		private void OnContextMenuOpening(object sender, CancelEventArgs e)
		{
			// While cancelContextMenu is true, every attempt to open the context menu is
			// cancelled.
			e.Cancel = this.cancelContextMenu;
		}

		/// <summary>
		/// Store the key of the view shown in a tab
		/// </summary>
		internal void OnTabStore(object sender,
			Infragistics.Win.UltraWinTabbedMdi.StoreTabEventArgs e)
		{
			// Only tabs hosting a TabView get a persisted key, built from the view's Id; other tab
			// forms keep their PersistedInfo.
			TabView tabView = e.Tab.Form as TabView;
			if (tabView != null)
			{
				e.Tab.PersistedInfo = string.Format(Durations.GetString(1166),
					tabView.View.Id.ToString());
			}
		}

		/// <summary>
		/// Find the tab view that belongs to a restored tab
		/// </summary>
		internal void OnTabRestore(object sender,
			Infragistics.Win.UltraWinTabbedMdi.RestoreTabEventArgs e)
		{
			string persistedInfo = e.Tab.PersistedInfo as string;
			// Restore builds the same key for every open tab and compares it to the stored one. If
			// no tab matches, e.Form is left as it was. Because the loop does not stop at a match,
			// the last matching tab wins when two views share an Id.
			foreach (TabView tab in CyriRa.FormMain.Instance.GetOpenTabViews())
			{
				if (persistedInfo == string.Format(Durations.GetString(1166),
					tab.View.Id.ToString()))
				{
					e.Form = tab;
				}
			}
		}

		/// <summary>
		/// Roll the contracts of the open views over
		/// </summary>
		void RolloverContracts_Click(object sender, System.EventArgs e)
		{
			// Same guard as the other commands: with no workspace, or with the control or the
			// background task list busy, the click is ignored silently.
			if (this.currentWorkspace == null ||
				this.IsBusy ||
				(CyriRaMgr.BackgroundTaskList.Instance.IsBusy))
			{
				return;
			}

			try
			{
				// Both menus stay hidden while the rollover runs, and the finally block shows them
				// again even after an error.
				this.contextMenu.Visible = false;
				this.menuFileItem.Visible = false;

				List<CyriRa.TabView> tabViewsToOpen = new List<CyriRa.TabView>();
				List<VPModel.Contract> rolloverContracts =
					new List<VPModel.Contract>();

				// The two lists stay index-aligned, so rolloverContracts[i] belongs to
				// tabViewsToOpen[i]. A tab is added only when RolloverContract returns a contract:
				// with three tabs where only the second has one, each list holds one entry.
				foreach (TabView tab in CyriRa.FormMain.Instance.GetOpenTabViews())
				{
					VPModel.Contract rolloverContract = CyriRaMgr.ViewMgr.
						Instance.RolloverContract(tab.View.Contract);
					if (rolloverContract != null)
					{
						rolloverContracts.Add(rolloverContract);
						tabViewsToOpen.Add(tab);
					}
				}

				if (rolloverContracts.Count == 0)
				{
					DialogResult result = MessageBox.Show(CyriRa.FormMain.Instance,
						UiResources.AllContractsAreUpToDate, UI.ProductTitle,
						MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					// The prompt shows how many tabs would roll over; only Yes changes anything,
					// while No and Cancel leave every view as it was.
					string message = string.Format(
						UiResources.RolloverCountMessage,
						rolloverContracts.Count);

					DialogResult result = MessageBox.Show(CyriRa.FormMain.Instance,
						message, UI.ProductTitle,
						MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);

					if (result == DialogResult.Yes)
					{
						// Flag that we have performed this operation
						this.isSyncingViews = true;

						List<VPModel.View> viewsToMove = new List<VPModel.View>();

						// Each view takes its new contract and starts the replace before it is
						// collected, and AddViews is then called once with all the changed views.
						for (int i = 0; i < rolloverContracts.Count; i++)
						{
							tabViewsToOpen[i].View.Contract =
								rolloverContracts[i];

							// Prime the cache
							tabViewsToOpen[i].StartReplaceContract(null, null);

							viewsToMove.Add(tabViewsToOpen[i].View);
						}

						CyriRa.FormMain.Instance.AddViews(viewsToMove);
					}
				}
			}
			catch (System.Exception ex)
			{
				// Any exception is shown to the user, and the finally block still restores the
				// menus.
				UI.ShowError(CyriRa.FormMain.Instance, ex);
			}
			finally
			{
				this.contextMenu.Visible = true;
				this.menuFileItem.Visible = true;
			}
		}

		/// <summary>
		/// Export all grid tabs to XML
		/// </summary>
		void ExportXml_Click(object sender, System.EventArgs e)
		{
			if (this.currentWorkspace == null ||
				this.IsBusy ||
				(CyriRaMgr.BackgroundTaskList.Instance.IsBusy))
			{
				return;
			}

			try
			{
				// numberOfTabs counts the grid tabs attempted and successCount those exported, and
				// both appear in the summary; tabs that are not grids count in neither.
				int numberOfTabs = 0;
				int successCount = 0;

				CyriRa.FolderSelect.FolderSelectDialog folderDlg = new
					CyriRa.FolderSelect.FolderSelectDialog();

				string initialDir = CyriRa.FormMain.Instance.XmlPath;
				// The last folder used is offered again, falling back to the user's personal
				// folder when it no longer exists.
				if (Directory.Exists(initialDir) == false)
				{
					initialDir = null;
				}

				folderDlg.InitialDirectory = initialDir ?? Environment.GetFolderPath(
					Environment.SpecialFolder.Personal);
				folderDlg.Title = UiResources.CyriRaBrowseForSaveFolder;

				// If the dialog is not confirmed, nothing is exported and the remembered folder
				// stays unchanged.
				if (folderDlg.ShowDialog(IntPtr.Zero) == true)
				{
					foreach (TabView tab in CyriRa.FormMain.Instance.GetOpenTabViews())
					{
						FormGrid grid = tab as FormGrid;
						if (grid != null)
						{
							numberOfTabs++;

							try
							{
								//pull the fragment name when building the save file
								string expFileName = tab.GetExportFileName(folderDlg.FileName);
								// The file name is the tab's export name plus a suffix. While that
								// file exists, a counter starting at 1 is formatted into the name,
								// so files already present are skipped: if the base name and
								// counter 1 both exist, the loop stops at 2.
								string filepath = expFileName + Durations.GetString(28325);
								int loopCount = 0;

								while (File.Exists(filepath))
								{
									//append a counter, if need be
									string numericalString = (++loopCount).ToString(Durations.GetString(56382));

									filepath = string.Format(Durations.GetString(56391), expFileName, numericalString);
								}

								// The grid is reset before each export.
								grid.Reset();
								grid.ExportToXml(filepath);
								successCount++;
							}
							catch (System.Exception ex)
							{
								// A failed tab asks whether to continue. Yes moves on to the next
								// tab, while No or Cancel ends the loop, but the summary is still
								// shown and the folder is still remembered.
								if (MessageBox.Show(string.Format(
									UiResources.CyriRaExportException,
									ex.Message), CyriRaMgr.AppMgr.Instance.GetProductTitle(),
									MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
								{
									break;
								}
							}
						}
					}

					DialogResult result = MessageBox.Show(string.Format(
						UiResources.CyriRaExportSuccess, successCount, numberOfTabs),
						CyriRaMgr.AppMgr.Instance.GetProductTitle(),
						MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

					// The chosen folder is stored only after the loop, for the next XML export.
					CyriRa.FormMain.Instance.XmlPath = folderDlg.FileName;
				}
			}
			catch (System.Exception ex)
			{
				UI.ShowError(CyriRa.FormMain.Instance, ex);
			}
		}

		/// <summary>
		/// Export all grid tabs to Excel
		/// </summary>
		private void ExportExcel_Click(object sender,
			EventArgs e)
		{
			// Works like the XML export; only the dialog title, the file suffix and format
			// strings, the export call and the remembered path differ.
			if (this.currentWorkspace == null ||
				this.IsBusy ||
				(CyriRaMgr.BackgroundTaskList.Instance.IsBusy))
			{
				return;
			}

			try
			{
				int numberOfTabs = 0;
				int successCount = 0;

				CyriRa.FolderSelect.FolderSelectDialog folderDlg = new
					CyriRa.FolderSelect.FolderSelectDialog();

				folderDlg.Title = UiResources.CyriRaSelectExportFolder;

				string initialDir = CyriRa.FormMain.Instance.ExcelPath;
				if (Directory.Exists(initialDir) == false)
				{
					initialDir = null;
				}

				folderDlg.InitialDirectory = initialDir ?? Environment.GetFolderPath(
					Environment.SpecialFolder.Personal);

				if (folderDlg.ShowDialog(IntPtr.Zero) == true)
				{
					foreach (TabView tab in CyriRa.FormMain.Instance.GetOpenTabViews())
					{
						FormGrid grid = tab as FormGrid;
						if (grid != null)
						{
							numberOfTabs++;

							try
							{
								//pull the fragment name when building the save file
								string expFileName = tab.GetExportFileName(folderDlg.FileName);
								// Same collision-avoiding naming scheme as the XML export, using
								// its own suffix and format.
								string filepath = expFileName + Durations.GetString(28381);
								int loopCount = 0;

								while (File.Exists(filepath))
								{
									//append a counter, if need be
									string numericalString = (++loopCount).ToString(Durations.GetString(56382));

									filepath = string.Format(Durations.GetString(56418), expFileName, numericalString);
								}

								grid.Reset();
								grid.ExportToExcel(filepath);
								successCount++;
							}
							catch (System.Exception ex)
							{
								if (MessageBox.Show(string.Format(
									UiResources.CyriRaExportException,
									ex.Message), CyriRaMgr.AppMgr.Instance.GetProductTitle(),
									MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
								{
									break;
								}
							}
						}
					}

					DialogResult result = MessageBox.Show(string.Format(
						UiResources.CyriRaExportSuccess, successCount, numberOfTabs),
						CyriRaMgr.AppMgr.Instance.GetProductTitle(),
						MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

					CyriRa.FormMain.Instance.ExcelPath = folderDlg.FileName;
				}
			}
			catch (System.Exception ex)
			{
				UI.ShowError(CyriRa.FormMain.Instance, ex);
			}
		}

		/// <summary>
		/// Open or close the intelliscan pane
		/// </summary>
		private void ToggleIntelliscanPane_Click(object sender, EventArgs e)
		{
			if (this.currentWorkspace == null || this.IsBusy ||
				(CyriRaMgr.BackgroundTaskList.Instance.IsBusy))
			{
				return;
			}

			try
			{
				// If the pane is open, the click closes it and flags the views as syncing.
				if (CyriRa.FormMain.Instance.IsIntelliscanPaneOpen())
				{
					CyriRa.FormMain.Instance.CloseIntelliscanPane(false);
					this.isSyncingViews = true;
					return;
				}

				// If intelliscanControl was null before AddTabToIntelliscan, the pane was newly
				// created here, so only then is its layout saved and the views flagged.
				bool created = this.intelliscanControl == null;
				this.AddTabToIntelliscan(null);
				if (created)
				{
					this.isSyncingViews = true;
					CyriRa.FormMain.Instance.SaveIntelliscanPane();
				}
			}
			catch (System.Exception ex)
			{
				UI.ShowError(CyriRa.FormMain.Instance, ex);
			}

		}

		/// <summary>
		/// Open or delete the active workspace from the keyboard
		/// </summary>
		private void OnTreeKeyDown(object sender,
			KeyEventArgs e)
		{
			// Keys are ignored while anything is busy, when there is no active node, or while the
			// node is being renamed, so typed keys reach the editor.
			if (this.IsBusy ||
				(CyriRaMgr.BackgroundTaskList.Instance.IsBusy))
			{
				return;
			}

			try
			{
				if (this.workspaceTree != null)
				{
					if (this.workspaceTree.ActiveNode != null)
					{
						if (!this.workspaceTree.ActiveNode.IsInEditMode)
						{
							switch (e.KeyCode)
							{
								// Return routes to OpenWorkspace and Delete to the delete handler;
								// every other key is ignored.
								case Keys.Return:
									this.OpenWorkspace(this.deleteMenuItem, null);
									break;

								case Keys.Delete:
									this.OnDeleteWorkspaceClick(this.copyMenuItem, null);
									break;
							}
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				// Errors are wrapped in an outer exception with a formatted message before they
				// are shown.
				UI.ShowError(CyriRa.FormMain.Instance,
					new Exception(string.Format(UiResources.CyriRaPortfolioException,
					Durations.GetString(56445)), ex));
			}
		}

		/// <summary>
		/// Sets the current workspace and selects its node.
		/// </summary>
		/// <param name="workspace">The workspace.</param>
		private void SetCurrentWorkspace(VPModel.Workspace workspace)
		{
			// The previous workspace is captured before the field is overwritten, so both the old
			// and the new node icons get refreshed.
			VPModel.Workspace previousWorkspace = this.currentWorkspace;
			this.currentWorkspace = workspace;

			if (this.currentWorkspace != null)
			{
				// Tree nodes are looked up by workspace name, so the name must match a node key in
				// the tree.
				this.workspaceTree.ActiveNode =
					this.workspaceTree.Nodes[this.currentWorkspace.Name];
				this.workspaceTree.ActiveNode.Selected = true;
				this.currentNode =
					this.workspaceTree.Nodes[this.currentWorkspace.Name];
				this.ApplyNodeIcon(this.currentWorkspace);
			}

			if (previousWorkspace != null)
			{
				this.ApplyNodeIcon(previousWorkspace);
			}

			CyriRa.FormMain.Instance.SetTitle();
		}

		/// <summary>
		/// Save a workspace into a file
		/// </summary>
		/// <param name="currentWorkspace"></param>
		/// <param name="workspaceName"></param>
		private void OpenWorkspace(VPModel.Workspace currentWorkspace, string workspaceName)
		{
			if ((currentWorkspace == null) || this.IsBusy)
			{
				return;
			}

			// The finally block always hides the progress, clears the status and removes the wait
			// cursor, even when saving throws.
			WaitCursor wait = new WaitCursor();
			try
			{
				// The workspace returned by LoadWorkspace with false gets IsDirty cleared and is
				// written as a one-element list to the path passed in workspaceName.
				VPModel.Workspace clone =
					CyriRaMgr.WorkSpaceMgr.Instance.LoadWorkspace(
					currentWorkspace, false);
				clone.IsDirty = false;

				CyriRa.FormMain.Instance.OnStatus(Durations.GetString(56454));
				List<VPModel.Workspace> serializedWorkspaces = new
					List<VPModel.Workspace>();

				serializedWorkspaces.Add(clone);

				SaveWorkspaces(workspaceName, serializedWorkspaces);
			}
			finally
			{
				CyriRa.FormMain.Instance.HideProgress();
				CyriRa.FormMain.Instance.ClearStatus();
				wait.Dispose();
			}
		}

		/// <summary>
		/// Save all the workspaces into one file
		/// </summary>
		private void LoadAllWorkspaces(string filepath)
		{
			if (this.IsBusy)
			{
				return;
			}

			WaitCursor wait = new WaitCursor();
			try
			{
				List<VPModel.Workspace> workspaces = new
					List<VPModel.Workspace>();

				// Every workspace held by the manager is loaded, has IsDirty cleared and is added
				// to the list; with none, an empty list is written.
				foreach (VPModel.Workspace ratioPoint in
					CyriRaMgr.WorkSpaceMgr.Instance.Workspaces.Values)
				{
					VPModel.Workspace clone =
						CyriRaMgr.WorkSpaceMgr.Instance.LoadWorkspace(
						ratioPoint, false);
					clone.IsDirty = false;
					workspaces.Add(clone);
				}

				SaveWorkspaces(filepath, workspaces);
			}
			finally
			{
				if(wait!=null)
					wait.Dispose();
			}
		}

		/// <summary>
		/// Write the workspaces as indented XML into a file
		/// </summary>
		private static void SaveWorkspaces(string filepath,
			List<VPModel.Workspace> workspaces)
		{
			// The serializer is built for List<Workspace>, so reading the file back needs the same
			// type.
			DataContractSerializer serializer =
				new DataContractSerializer(typeof(List<VPModel.Workspace>));
			string xml;

			using (StringWriter stringWriter = new StringWriter())
			{
				using (XmlTextWriter xmlWriter = new XmlTextWriter(stringWriter))
				{
					xmlWriter.Formatting = System.Xml.Formatting.Indented;
					serializer.WriteObject(xmlWriter, workspaces);
					// The writer is flushed before the StringWriter is read so that no buffered
					// output is left out; File.WriteAllText then replaces any existing file in one
					// call.
					xmlWriter.Flush();
					xml = stringWriter.ToString();
				}
			}

			File.WriteAllText(filepath, xml);
		}
	}
}
