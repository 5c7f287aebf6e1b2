/*
 * Drives the main form's tab context menu, background-task and help menu handlers, and its status
 * strip. The tab context menu is either adjusted in place or rebuilt, with captions, images and
 * enabled states copied from the form's own menu items. The status strip holds a status label, a
 * progress bar and, from item index 5 on, value panels. ShowProgress, SetPanels and ShowPanels
 * share the progress bar's visibility and IsRenderingComplete to decide what shows.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinTabbedMdi;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VPUI;

namespace CyriRa
{
	public partial class FormMain : Form
	{
		#region Methods
		#region Event Handlers

		#region Event Handlers (Window Contextual Menu)

		/// <summary>
		/// For the reposition menu only the existing items are retouched, found by caption; for any
		/// other menu kind the menu is cleared and refilled with eleven items.
		/// </summary>
		private void OnTabContextMenu(object sender, MdiTabContextMenuEventArgs e)
		{
			Infragistics.Win.IGControls.IGMenuItem[] items;
			TabView tabView;
			bool enabled;
			System.Drawing.Size size;

			if (e.ContextMenuType == MdiTabContextMenu.Reposition)
			{
				if (e.ContextMenu.ImageSize != this.floatTabMenuItem.Image.Size)
					e.ContextMenu.ImageSize = this.floatTabMenuItem.Image.Size;
				foreach (Infragistics.Win.IGControls.IGMenuItem item in e.ContextMenu.MenuItems)
				{
					// Captions can contain line breaks, so these are stripped before comparing
					// with the known captions.
					string s = item.Text.Replace("\n", "");
					if (s == VPSchedule2013.CtxSchedule)
					{
						item.Image = this.floatTabMenuItem.Image;
						size = this.tabbedMdiManager.ActiveTab.Form.Size;
						// Disabled while the active tab's form is narrower than 100 pixels; the
						// next branch applies the same test to height.
						if (size.Width < 100) item.Enabled = false; else item.Enabled = true;
					}
					else if (s == VPSchedule2013.CtxStaffing)
					{
						item.Image = this.maximizeTabMenuItem.Image;
						size = this.tabbedMdiManager.ActiveTab.Form.Size;
						if (size.Height < 100) item.Enabled = false; else item.Enabled = true;
					}
				}
			}
			else
			{
				// Runs first because the enabled flags below are copied from the form's menu
				// items.
				UpdateMenuState();

				e.ContextMenu.MenuItems.Clear();
				e.ContextMenu.ImageSize = this.floatTabMenuItem.Image.Size;
				e.ContextMenu.ShowImages = true;

				items = new Infragistics.Win.IGControls.IGMenuItem[11];

				tabView = this.ActiveMdiChild as TabView;
				// Gates every non-separator entry: true only when the active child is a TabView,
				// the tab allows closing and the view reports CanClose.
				if ((tabView != null) && (e.Tab.Settings.AllowClose == DefaultableBoolean.True))
					enabled = tabView.CanClose;
				else
					enabled = false;

				items[0] = new Infragistics.Win.IGControls.IGMenuItem(this.closeTabMenuItem.Text);
				items[0].Shortcut = System.Windows.Forms.Shortcut.CtrlF4;
				items[0].Click += new EventHandler(this.CloseActiveTab);
				items[0].Enabled = this.fileMenuItem.Enabled & enabled;

				items[1] = new Infragistics.Win.IGControls.IGMenuItem(this.closeOtherTabsMenuItem.Text);
				items[1].Click += new EventHandler(this.CloseOtherTabs);
				items[1].Enabled = this.fileMenuItem.Enabled & enabled;

				// With the active tab alone in its group and at most one group, there are no other
				// tabs to close.
				if (this.tabbedMdiManager.ActiveTab.TabGroup.Tabs.Count <= 1)
				{
					if (!this.tabbedMdiManager.HasTabGroups || this.tabbedMdiManager.TabGroups.Count <= 1)
					{
						items[1].Enabled = false;
					}
				}

				items[2] = new Infragistics.Win.IGControls.IGMenuItem(MenuCaptions.CaptionSeparator);
				items[2].Image = this.menuSeparator.Image;

				items[3] = new Infragistics.Win.IGControls.IGMenuItem(this.floatTabMenuItem.Text);
				items[3].Image = this.floatTabMenuItem.Image;
				items[3].Click += new EventHandler(this.OnTileHorizontalClick);
				if (this.floatTabMenuItem.Enabled & enabled)
				{
					size = this.tabbedMdiManager.ActiveTab.Form.Size;
					// For example, a form 99 pixels wide leaves this entry disabled even when the
					// gate is on.
					items[3].Enabled = size.Width >= 100;
				}
				else
				{
					items[3].Enabled = false;
				}

				items[4] = new Infragistics.Win.IGControls.IGMenuItem(this.maximizeTabMenuItem.Text);
				items[4].Image = this.maximizeTabMenuItem.Image;
				items[4].Click += new EventHandler(this.OnTileVerticalClick);
				if (this.maximizeTabMenuItem.Enabled & enabled)
				{
					size = this.tabbedMdiManager.ActiveTab.Form.Size;
					items[4].Enabled = size.Height >= 100;
				}
				else
				{
					items[4].Enabled = false;
				}

				items[5] = new Infragistics.Win.IGControls.IGMenuItem(MenuCaptions.CaptionSeparator);
				items[5].Image = this.menuSeparator.Image;

				items[6] = new Infragistics.Win.IGControls.IGMenuItem(this.newGroupRightMenu.Text);
				items[6].Click += new EventHandler(this.TileHorizontalClick);
				items[6].Enabled = this.newGroupRightMenu.Enabled & enabled;

				items[7] = new Infragistics.Win.IGControls.IGMenuItem(this.exitMenuItem.Text);
				items[7].Click += new EventHandler(this.TileVerticalClick);
				items[7].Enabled = this.exitMenuItem.Enabled & enabled;

				items[8] = new Infragistics.Win.IGControls.IGMenuItem(MenuCaptions.CaptionSeparator);
				items[8].Image = this.menuSeparator.Image;

				items[9] = new Infragistics.Win.IGControls.IGMenuItem(this.closeTabMenu.Text);
				items[9].Image = this.closeTabMenu.Image;
				items[9].Click += new EventHandler(this.ReorderTabsSequentially);
				items[9].Enabled = this.closeTabMenu.Enabled & enabled;

				// In the tool-window case Enabled is not assigned, so that entry keeps its
				// constructed state.
				if (this.tabbedMdiManager.MdiParent.FormBorderStyle == FormBorderStyle.SizableToolWindow)
				{
					items[10] = new Infragistics.Win.IGControls.IGMenuItem(this.windowListMenuItem.Text);
					items[10].Click += new EventHandler(this.RestoreActiveTab);
				}
				else
				{
					items[10] = new Infragistics.Win.IGControls.IGMenuItem(this.moveToGroupMenu.Text);
					items[10].Click += new EventHandler(this.MaximizeActiveTab);
					items[10].Enabled = this.moveToGroupMenu.Enabled & enabled;
				}
				e.ContextMenu.MenuItems.AddRange(items);
			}
		}

		#endregion // Event Handlers (Window Contextual Menu)

		#region Background Tasks

		private void UpdateBackgroundTasksMenu(object sender, System.EventArgs e)
		{
			// A null ActiveOperation on the active document counts as rendering complete.
			bool bIsRenderingComplete = (this.activeDocument.ActiveOperation == null);

			this.backgroundTasksMenuItem.Enabled = !CyriRaMgr.BackgroundTaskList.Instance.IsBusy && bIsRenderingComplete;
		}
		#endregion // Event Handlers (Background Tasks)

		#region Event Handlers (Help Menu)
		/// <summary>
		/// Show help file table of contents.
		/// </summary>
		private void OnHelpContentsClick(object sender, System.EventArgs e)
		{
			try
			{
				// Help errors go to UI.ShowError instead of escaping the click handler.
				Help.ShowHelp(this, FormMain.HelpFileName, HelpNavigator.TableOfContents);
			}
			catch (Exception ex)
			{
				UI.ShowError(this, ex);
			}
		}

		/// <summary>
		/// Show help file index.
		/// </summary>
		private void OnHelpIndexClick(object sender, System.EventArgs e)
		{
			try
			{
				Help.ShowHelpIndex(this, FormMain.HelpFileName);
			}
			catch (Exception ex)
			{
				UI.ShowError(this, ex);
			}
		}

		/// <summary>
		/// Show help file search tab.
		/// </summary>
		private void OnHelpSearchClick(object sender, System.EventArgs e)
		{
			try
			{
				Help.ShowHelp(this, FormMain.HelpFileName, HelpNavigator.Find, "");
			}
			catch (Exception ex)
			{
				UI.ShowError(this, ex);
			}
		}

		/// <summary>
		/// Show About dialog.
		/// </summary>
		private void OnAboutClick(object sender, System.EventArgs e)
		{
			try
			{
				FormAbout.RunAboutOnThread();
			}
			catch (Exception ex)
			{
				UI.ShowError(this, ex);
			}
		}
		#endregion // Event Handlers (Help Menu)

		#endregion // Event Handlers

		private void UpdateStatusStripVisibility()
		{
			// Status strip
			this.statusStrip.Visible = CyriRa.Properties.Settings.Default.StatusStripMainVisible;
			// The check mark on licenseMenuItem mirrors the strip's visibility.
			this.licenseMenuItem.Checked = this.statusStrip.Visible;
		}

		#region Status Bar

		public void ClearStatus()
		{
			// ShowPanels is re-run so panel visibility matches the current progress state.
			OnStatus(string.Empty);
			ShowPanels();
		}

		public void HideProgress()
		{
			ShowProgress(-1);
		}

		/// <summary>
		/// -1 hides the bar, -3 shows bar and label with the value unchanged, 0 to 100 shows both
		/// and sets the value; any other number, such as 150, is ignored.
		/// </summary>
		public void ShowProgress(int percent)
		{
			if (percent == -1)
			{
				this.progressBar.Visible = false;
				return;
			}

			if (percent == -3)
			{
				this.progressBar.Visible = true;
				this.statusLabel.Visible = true;
				return;
			}

			if (percent >= 0 && percent <= 100)
			{
				this.progressBar.Visible = true;
				this.progressBar.Value = percent;
				this.statusLabel.Visible = true;
			}
		}

		public void ShowPanels()
		{
			this.statusLabel.Visible = this.progressBar.Visible;

			// Each item from index 5 on is treated as a ToolStripStatusLabel value panel.
			for (int i = 5; i < this.statusStrip.Items.Count; ++i)
			{
				ToolStripStatusLabel text = this.statusStrip.Items[i] as ToolStripStatusLabel;
				// Empty panels, and every panel during progress, are hidden; the rest show only
				// once rendering is complete.
				if (text.Text == string.Empty ||
					(this.progressBar.Visible))
				{
					text.Visible = false;
				}
				else
				{
					text.Visible = IsRenderingComplete;
				}
			}
		}

		public void ClearPanels()
		{
			SetPanels(new List<string>(), null);
		}

		public void SetPanels(List<string> values, VPModel.View view)
		{
			// While progress shows, incoming values are discarded: this call sets isBusy and
			// recurses through ClearPanels, whose inner call sees isBusy set, blanks every panel
			// and resets isBusy.
			if (this.progressBar.Visible)
			{
				if (!this.isBusy)
				{
					this.isBusy = true;
					ClearPanels();
					return;
				}
			}

			int first = 5;
			for (int i = first; i < this.statusStrip.Items.Count; ++i)
			{
				ToolStripStatusLabel text = this.statusStrip.Items[i] as ToolStripStatusLabel;
				int index = i - first;
				// Values map to panels in order; panels past the list are blanked and hidden, so
				// an empty list clears them all.
				if (index < values.Count)
				{
					text.Text = values[index];
					int dash = text.Text.IndexOf('-');
					// Exactly one '-' turns the text red: "-5" is red, while "a-b-c" has two
					// dashes and takes the view color.
					if (dash != -1 && text.Text.IndexOf('-', dash + 1) == -1)
					{
						text.ForeColor = Color.Red;
					}
					else
					{
						// A nonzero FontColor is used as a packed ARGB value; zero or a null view
						// falls back to the system control text color.
						int color = (view != null) ? view.FontColor : 0;
						if (color != 0)
							text.ForeColor = Color.FromArgb(color);
						else
							text.ForeColor = SystemColors.ControlText;
					}
					text.Visible = IsRenderingComplete;
				}
				else
				{
					text.Text = string.Empty;
					text.Visible = false;
				}
			}

			// Reset so the next call made during progress clears the panels again.
			this.isBusy = false;
			ShowPanels();
		}

		public void OnStatus(string text)
		{
			// Late calls after disposal do nothing.
			if (IsDisposed) return;

			if (this.InvokeRequired)
			{
				// Off the UI thread the call is re-posted through the currentStatus delegate, and
				// EndInvoke blocks the caller until that update has run.
				EndInvoke(BeginInvoke(this.currentStatus, new object[] { text }));
			}
			else
			{
				if (text == string.Empty)
				{
					this.statusLabel.Text = "";
				}
				else
				{
					// Line breaks become spaces so the status stays on one line; the changed text
					// also goes to the splash status.
					text = text.Replace("\n", " ");
					this.statusLabel.Text = text;
				}
				SetSplashStatus(text);
				// Refresh repaints the strip at once rather than at the next paint message.
				this.statusStrip.Refresh();
			}
		}

		#endregion // Status Bar
		#endregion // Methods
	}
}
