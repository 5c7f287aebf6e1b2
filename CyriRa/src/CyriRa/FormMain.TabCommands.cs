/*
 * Keeps the main window's docked scan pane, MDI tabs, toolbar commands and window geometry in step
 * with the active document and the saved settings. The scan pane's height and visibility are
 * copied into a workspace's Scan, either the current one with a HasBlockedViews flag or a given
 * one without it. The tab commands close, reorder and update TabView children, with the WaitCursor
 * released in a finally block. The remaining handlers forward toolbar clicks to the active child,
 * open edit dialogs on cloned views, start external documents and persist window bounds.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Security.Cryptography ;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinListBar;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinDock;

using Singletons;
using VPHelper;
using VPProv;
using VPUI;
using GaldaZa;
using VPModel;

namespace CyriRa
{
	public partial class FormMain : Form
	{
		/// <summary>
		/// Height is copied without setting HasBlockedViews, but any change to visibility sets it.
		/// The Closed check runs second, so it wins. For example, a pane with IsVisible true and
		/// Closed true ends with Scan.IsVisible false. A workspace with no Scan only sets the flag
		/// and returns.
		/// </summary>
		public void SaveIntelliscanPane()
		{
			DockableControlPane paneIntelliScan = (DockableControlPane)Instance.dockManager.PaneFromKey(Durations.GetString(35788));

			if (activeDocument.CurrentWorkspace.Scan == null)
			{
				activeDocument.HasBlockedViews = true;
				return;
			}


			if (paneIntelliScan != null)
			{
				Size newSize = paneIntelliScan.DockAreaPane.Size;

				if (newSize.Height != activeDocument.CurrentWorkspace.Scan.Height)
				{
					Scan scan = activeDocument.CurrentWorkspace.Scan;

					newSize = paneIntelliScan.DockAreaPane.Size;

					scan.Height = newSize.Height;
				}

				if (activeDocument.CurrentWorkspace.Scan.IsVisible != paneIntelliScan.IsVisible)
				{
					activeDocument.CurrentWorkspace.Scan.IsVisible = paneIntelliScan.IsVisible;
					activeDocument.HasBlockedViews = true;
				}
				if (activeDocument.CurrentWorkspace.Scan.IsVisible == paneIntelliScan.Closed)
				{
					activeDocument.CurrentWorkspace.Scan.IsVisible = !paneIntelliScan.Closed;
					activeDocument.HasBlockedViews = true;
				}
			}
		}

		/// <summary>
		/// Does the same height and visibility sync as SaveIntelliscanPane but for a
		/// caller-supplied workspace. It never touches HasBlockedViews.
		/// </summary>
		public void SaveIntelliscanPaneAsIs(Workspace workspace)
		{
			DockableControlPane paneIntelliScan = (DockableControlPane)Instance.dockManager.PaneFromKey(Durations.GetString(35788));

			if (paneIntelliScan != null)
			{
				Size newSize = paneIntelliScan.DockAreaPane.Size;

				if (newSize.Height != workspace.Scan.Height)
				{
					Scan scan = workspace.Scan;

					newSize = paneIntelliScan.DockAreaPane.Size;

					scan.Height = newSize.Height;
				}

				if (workspace.Scan.IsVisible != paneIntelliScan.IsVisible)
				{
					workspace.Scan.IsVisible = paneIntelliScan.IsVisible;
				}
				if (workspace.Scan.IsVisible == paneIntelliScan.Closed)
				{
					workspace.Scan.IsVisible = !paneIntelliScan.Closed;
				}
			}
		}

		/// <summary>
		/// Ctrl+F4 closes the active MDI child only for the two message codes checked, and only
		/// while that child is visible. Returning true stops the key from being processed further.
		/// Every other key goes to the base handler.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (msg.Msg == 0x100 || msg.Msg == 0x104)
			{
				if (ActiveMdiChild != null)
				{
					if (ActiveMdiChild.Visible && keyData == (Keys.F4 | Keys.Control))
					{
						ActiveMdiChild.Close();
						return true;
					}
				}
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}
		/// <summary>
		/// Exposes the isSuppressingTabEvents flag to other code.
		/// </summary>
		public bool UpdatingTabs
		{
			get { return isSuppressingTabEvents; }
			set { isSuppressingTabEvents = value; }
		}

		/// <summary>
		/// Runs under lockObject with tab-group updates suspended. EndUpdate sits in finally, so
		/// the MDI manager resumes even if closing a form throws.
		/// </summary>
		public void CloseAllTabs()
		{
			try
			{
				tabbedMdiManager.BeginUpdate();
				lock (lockObject)
				{
					isShuttingDown = true;
					abortRequested = true;
					ResetLoadState();

					TabView activeTabView = this.ActiveMdiChild as TabView;

					Form activeForm = null;
					// Walks backwards because each Close removes a form from MdiChildren. The
					// active TabView is held back and closed after the others.
					for (int i = MdiChildren.Length - 1; i >= 0; i--)
					{
						Form f = (Form)MdiChildren[i];
						if (f == activeTabView)
							activeForm = f;
						else
							f.Close();
					}

					if (activeForm != null)
					{
						activeForm.Close();
						activeForm = null;
					}

					UpdateToolbarButtons();
					HideProgress();
					ClearPanels();

					isShuttingDown = false;
				}
			}
			finally
			{
				tabbedMdiManager.EndUpdate();
			}
		}

		/// <summary>
		/// Copies the view's settings into every TabView whose View has the same runtime type. Each
		/// matching tab is marked dirty. Tabs on the same MarketId are also marked view-dirty, and
		/// are either reset now if active or rendered later otherwise.
		/// </summary>
		public void ApplyToAllOthers(VPModel.View view)
		{
			foreach (TabView tab in MdiChildren)
			{
				if (tab.View.GetType() == view.GetType())
				{
					VPModel.View.Copy(view, tab.View);
					tab.IsDirty = true;
					if (tab.View.MarketId == view.MarketId)
					{
						tab.View.IsDirty = true;
						if (tab.IsActive)
						{
							tab.Reset();
						}
						else
							tab.RenderLater();
						// Pumps the message loop after each refreshed tab so the UI keeps
						// responding during the loop.
						Application.DoEvents();
					}
				}
			}

			// Remembers the active group so its selected tab can be re-activated after
			// ApplyToVisible runs across all groups.
			MdiTabGroup group = tabbedMdiManager.ActiveTab.TabGroup;
			ApplyToVisible(tabbedMdiManager.TabGroups);
			group.SelectedTab.Activate();
		}

		/// <summary>
		/// These relays forward a toolbar click to the active child only when it has the expected
		/// type, and do nothing otherwise.
		/// </summary>
		private void RelayToGridPrimary(object sender, EventArgs e)
		{
			if (ActiveMdiChild is FormGrid)
			{
				((FormGrid)ActiveMdiChild).OnExportExcelClick(sender, e);
			}
		}

		private void RelayToGridSecondary(object sender, EventArgs e)
		{
			if (ActiveMdiChild is FormGrid)
			{
				((FormGrid)ActiveMdiChild).OnExportXmlClick(sender, e);
			}
		}

		private void RelayToTabOwner(object sender, EventArgs e)
		{
			if (ActiveMdiChild is IndicatorChartTab)
			{
				((IndicatorChartTab)ActiveMdiChild).CopyChartToClipboard();
			}
		}

		private void ReorderTabsSequentially(object sender, EventArgs e)
		{
			Application.DoEvents();

			WaitCursor waitCursor = new WaitCursor();
			try
			{
				int total = tabbedMdiManager.ActiveTab.TabGroup.Tabs.All.Length;
				MdiTab[] tabs = new MdiTab[tabbedMdiManager.ActiveTab.TabGroup.Tabs.Count];

				int i = 0;
				// Copies the active group's tabs into an array so SortTabs can order them.
				foreach (MdiTab tab in tabbedMdiManager.ActiveTab.TabGroup.Tabs)
				{
					tabs[i++] = tab;
				}

				SortTabs(tabs, 0, total - 1);

				// The first tab is pinned to the front, then each later tab is placed right after
				// the one before it. The group's visual order thus ends up matching the sorted
				// array.
				MdiTab previousTab = tabs[0];
				tabs[0].Reposition(tabs[0], MdiTabPosition.First);
				for (int i2 = 1; i2 < tabs.Length; i2++)
				{
					tabs[i2].Reposition(previousTab, MdiTabPosition.Next);
					previousTab = tabs[i2];
				}
			}
			finally
			{
				if (waitCursor != null)
				{
					waitCursor.Dispose();
				}
			}
		}

		/// <summary>
		/// Closes the current MDI child and refreshes the toolbar.
		/// </summary>
		private void CloseActiveTab(object sender, EventArgs e)
		{
			WaitCursor waitCursor = new WaitCursor();
			try
			{
				this.ActiveMdiChild.Close();
				UpdateToolbarButtons();
			}
			finally
			{
				if (waitCursor != null)
				{
					waitCursor.Dispose();
				}
			}
		}

		private void CloseOtherTabs(object sender, EventArgs e)
		{
			WaitCursor waitCursor = new WaitCursor();
			try
			{
				for (int i = this.MdiChildren.Length - 1; i >= 0; i--)
				{
					Form window = (Form)this.MdiChildren[i];
					if (window != ActiveMdiChild)
					{
						TabView tabView = window as TabView;
						if (tabView != null)
						{
							// Clearing ActivateNextTab keeps each closing TabView from moving
							// activation to another tab, so the kept window stays active.
							tabView.ActivateNextTab = false;
						}
						window.Close();
					}
				}
				UpdateToolbarButtons();
			}
			finally
			{
				if (waitCursor != null)
				{
					waitCursor.Dispose();
				}
			}
		}

		private void ShowDaysRangeDialog(object sender, EventArgs e)
		{
			if (!displayRangeBox.Enabled)
			{
				return;
			}
			// The dialog edits a clone, so cancelling leaves the tab's view untouched. Only OK
			// copies the result back and switches the range to Days.
			TabView tabView = this.ActiveMdiChild as TabView;
			if (tabView != null)
			{
				FormDays formDays = new FormDays(tabView.View.Clone());
				try
				{
					if (formDays.ShowDialog() == DialogResult.OK)
					{
						VPModel.View.Copy(formDays.View, tabView.View);
						SetDisplayRange(VPModel.EDisplayRange.Days);
					}
				}
				finally
				{
					if (formDays != null)
					{
						formDays.Dispose();
					}
				}
			}
		}

		private void ShowFromToDatesDialog(object sender, EventArgs e)
		{
			if (!displayRangeBox.Enabled)
			{
				return;
			}
			TabView tabView = this.ActiveMdiChild as TabView;
			if (tabView != null)
			{
				// Edits a cloned view and copies it back to the tab only when the dialog returns
				// OK.
				FormFromToDates formDays = new FormFromToDates(tabView.View.Clone());
				try
				{
					if (formDays.ShowDialog() == DialogResult.OK)
					{
						VPModel.View.Copy(formDays.View, tabView.View);
					}
				}
				finally
				{
					if (formDays != null)
					{
						formDays.Dispose();
					}
				}
			}
			SetDisplayRange(VPModel.EDisplayRange.Custom);
		}

		private void RunPendingRefresh(object sender, EventArgs e)
		{
			// Delegates to OpenPrivacyStatement.
			OpenPrivacyStatement();
		}

		private void OpenHelpFile(object sender, EventArgs e)
		{
			try
			{
				// Disposes the Process returned by Process.Start, which can be null, and shows any
				// launch error to the user.
				Process.Start(Durations.GetString(36735))?.Dispose();
			}
			catch (Exception ex)
			{
				UI.ShowError(this, ex);
			}
		}

		private void OpenUserGuide(object sender, EventArgs e)
		{
			try
			{
				Process.Start(Durations.GetString(36828))?.Dispose();
			}
			catch (Exception ex)
			{
				UI.ShowError(this, ex);
			}
		}

		#region Size
		private void CaptureNormalBounds(object sender, EventArgs e)
		{
			// Bounds are recorded only in the Normal state, so maximized or minimized sizes never
			// overwrite the last restorable size.
			if (this.WindowState == FormWindowState.Normal)
				normalBounds = this.Bounds;
		}

		private void CaptureBoundsAndEnsureTab(object sender, EventArgs e)
		{
			if (this.WindowState == FormWindowState.Normal)
				normalBounds = this.Bounds;

			EnsureTabVisible();
		}

		private void SaveWindowSettings()
		{
			// When maximized, RestoreBounds holds the size the window returns to, so that size is
			// saved instead of the full-screen bounds.
			if (this.WindowState == FormWindowState.Maximized)
			{
				CyriRa.Properties.Settings.Default.WindowPosX = this.RestoreBounds.X;
				CyriRa.Properties.Settings.Default.WindowPosY = this.RestoreBounds.Y;
				CyriRa.Properties.Settings.Default.WindowWidth = this.RestoreBounds.Width;
				CyriRa.Properties.Settings.Default.WindowHeight = this.RestoreBounds.Height;
			}
			else
			{
				CyriRa.Properties.Settings.Default.WindowPosX = this.Bounds.X;
				CyriRa.Properties.Settings.Default.WindowPosY = this.Bounds.Y;
				CyriRa.Properties.Settings.Default.WindowWidth = this.Bounds.Width;
				CyriRa.Properties.Settings.Default.WindowHeight = this.Bounds.Height;
			}
			CyriRa.Properties.Settings.Default.WindowState = this.WindowState;

			// Assumes the explorer bar's first two groups are the portfolios and markets groups.
			// The saved width includes the splitter bar so the layout can be restored to the same
			// total width.
			CyriRa.Properties.Settings.Default.XbMainPortfoliosExpanded = explorerBar.Groups[0].Expanded;
			CyriRa.Properties.Settings.Default.XbMainMarketsExpanded = explorerBar.Groups[1].Expanded;
			CyriRa.Properties.Settings.Default.XbMainWidth = explorerBar.Width + dockManager.SplitterBarWidth;
			CyriRa.Properties.Settings.Default.Save();
		}

		#endregion
	}
}
