/*
 * Part of the main window class. It moves error and warning reports onto the UI thread, builds the
 * window title from workspace and license state, and runs two docked panes through the dock
 * manager: a left navigation pane wrapping the explorer bar, and a bottom pane keyed
 * "xbMainIntelliscan" that hosts the active document's Intelliscan control. Pane events write back
 * into the current workspace's Scan settings (visibility, pinned state) and into the saved
 * XbMainVisible setting, and most of them finish by calling EnsureTabVisible. The Intelliscan pane
 * is created once and afterwards found again by its key; closing it can dispose its control, and
 * the next display call attaches activeDocument.Intelliscan again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.ServiceModel;
using System.Timers;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinListBar;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

using TP = Singletons.UiResources;
using Common;
using Utility;
using VPProv;
using VPUI;
using VPModel;


namespace CyriRa
{
   /// <summary>
   /// FormMain
   /// </summary>
   public partial class FormMain : Form
   {
      #region ErrorMsgDelegate
        public void OnError(Exception ex)
        {
            // Off the UI thread, the call re-posts itself with BeginInvoke and blocks on
            // EndInvoke, so the calling thread waits until the error dialog has been dismissed.
            if (this.InvokeRequired)
            {
                this.EndInvoke(this.BeginInvoke(new Action<Exception>(OnError), new object[] { ex }));
                return;
            }

            // -- from VPUI.UI
            UI.ShowError(Instance, ex);

            // -- stop session if AppMgrEx occured
            Exception tmp = ex;
            // Walks the InnerException chain, comparing each runtime type's simple name with
            // "AppMgrEx". For example, a wrapper exception whose inner exception is of a type
            // named AppMgrEx stops the loop on the inner one, leaving tmp non-null. A match at any
            // depth, including the outermost exception, closes the main window.
            while ( (tmp != null) && (tmp.GetType().Name != "AppMgrEx") ) {
                tmp = tmp.InnerException;
            }
            if (tmp != null) {
                // The window is closed only after the error dialog has been shown, and the close
                // is posted and awaited through the UI thread.
                this.EndInvoke(this.BeginInvoke(new CloseHandler(this.Close)));
            }

        }
        #endregion

        #region WarningMsgDelegate
        public void OnWarning(string text)
        {
            if (this.InvokeRequired)
            {
                // Marshals through the warningHandler field rather than a new delegate, and again
                // waits for the UI-thread call to finish.
                this.EndInvoke(this.BeginInvoke(this.warningHandler, new object[] { text }));
                return;
            }
            // Activating the current active form brings it forward and makes it the message box
            // owner; if no form of the application is active, ActiveForm is null and the box opens
            // without an owner.
            Form activeForm = Form.ActiveForm ;
            if (activeForm != null) {
                activeForm.Activate();
            }
            DialogResult dr = MessageBox.Show(activeForm, text, CyriRaMgr.AppMgr.Instance.GetProductTitle() + " - " + TP.WarningDialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        #endregion


      #region SetTitle
      /// <summary>
      /// SetTitle()
      /// 
      /// </summary>
      public void SetTitle()
      {
         // The title is built from three parts: an optional workspace prefix, the product title,
         // and an optional registration suffix. The prefix is empty when no workspace is open.
         string workspaceText = (this.activeDocument.CurrentWorkspace == null) ? string.Empty : 
            string.Format(TP.WindowTitleWorkspaceNameFormat, this.activeDocument.CurrentWorkspace.Name);

	      string regText = string.Empty;
	      // Unlicensed: a commercial license shows the reactivation text, any other shows the
	      // registration-ended text.
	      if (!CyriRaMgr.AppMgr.Instance.IsLicensed) {
		      regText = CyriRaMgr.SL.Slp.LicenseMgr.Current.IsCommercial ? TP.WindowTitleReactivationRequired : TP.WindowTitleRegistrationPeriodEnded;
	      } else {
		      // Licensed: commercial licenses get no suffix. Other licenses get the
		      // expiration-date text only when IsInRegistrationPeriod returns false for the
		      // configured ActivationReminderDays.
		      if (!CyriRaMgr.SL.Slp.LicenseMgr.Current.IsCommercial) {
				      if (!CyriRaMgr.SL.Slp.LicenseMgr.Current.IsInRegistrationPeriod(
                      CyriRa.Properties.Settings.Default.ActivationReminderDays)) {
					   regText = string.Format(TP.WindowTitleRegistrationPeriodEnds,CyriRaMgr.SL.Slp.LicenseMgr.Current.ExpirationDate.ToShortDateString());
				   }
		      }
	      }
         this.Text = string.Format("{0}{1}{2}", workspaceText, CyriRaMgr.AppMgr.Instance.GetProductTitle(), regText);
      }
	   #endregion

      #region helper methods used by form sub-classes

      /// <summary>
      /// Sets closability on the MDI tab hosting f; does nothing if f has no tab.
      /// </summary>
      public void EnableChildClose(Form f, bool enable) {
         MdiTab tab = this.tabbedMdiManager.TabFromForm(f);
         if (tab != null) {
            tab.Settings.AllowClose = enable ? DefaultableBoolean.True : DefaultableBoolean.False;
         }
      }
      public void EnableActiveChildClose(bool enable) {
         if (this.tabbedMdiManager.ActiveTab != null) {
            this.tabbedMdiManager.ActiveTab.Settings.AllowClose = enable ? DefaultableBoolean.True : DefaultableBoolean.False;
         }
      }
      #endregion

      #region Pane event handlers
      private void HandlePaneShowing(object sender, PaneEventArgs e) {
         this.EnsureTabVisible();
      }

      private void HandlePaneHidden(object sender, PaneHiddenEventArgs e) {
         this.ApplyPaneVisibility(e.Pane);
      }

      private void HandlePaneDisplayed(object sender, PaneDisplayedEventArgs e) {
         this.ApplyPaneVisibility(e.Pane);
      }

      private void HandlePaneButtonClick(object sender, PaneButtonEventArgs e) {
         this.EnsureTabVisible();        
         // Every pane button click first ensures tab visibility; the rest applies only to the
         // Intelliscan pane and only when the current workspace has a Scan.
         if (e.Pane != this.dockManager.ControlPanes["xbMainIntelliscan"])
             return;

         if (this.activeDocument.CurrentWorkspace.Scan == null)
             return;
         
         if (e.Pane is DockableControlPane) {
             // A Pin button click marks blocked views even if the pinned state did not change. Any
             // change in pinned state is copied into Scan.IsPinned and also marks blocked views.
             if (e.Button == PaneButton.Pin) {
                 activeDocument.HasBlockedViews = true;
             }
             DockableControlPane pc = e.Pane as DockableControlPane;
             if (this.activeDocument.CurrentWorkspace.Scan.IsPinned != pc.Pinned) {
                 this.activeDocument.CurrentWorkspace.Scan.IsPinned = pc.Pinned;
                 activeDocument.HasBlockedViews = true;
             }
         }
      }

      /// <summary>
      /// Called on both hide and display, but it only acts when the pane is Closed.
      /// </summary>
      private void ApplyPaneVisibility(DockableControlPane pane) {
          if (pane == this.dockManager.ControlPanes["xbMainIntelliscan"]) {
              // The isClosing guard keeps panes closed during form shutdown from clearing
              // Scan.IsVisible. A user close while blocked views exist also leaves IsVisible
              // unchanged.
              if (pane.Closed && !this.isClosing) {
                  if (!this.activeDocument.HasBlockedViews) {
                      if (this.activeDocument.CurrentWorkspace.Scan != null) {
                          this.activeDocument.CurrentWorkspace.Scan.IsVisible = false;
                      }
                  }
              }
          }
          // Closing the navigation pane persists XbMainVisible as false immediately, then toggles
          // the navigation pane.
          if (pane == this.dockManager.PaneFromControl(this.explorerBar)) {
              if (pane.Closed) {
                  CyriRa.Properties.Settings.Default.XbMainVisible = false;
                  CyriRa.Properties.Settings.Default.Save();
                  this.ToggleNavigationPane();
              }
          }
          this.EnsureTabVisible();
      }

      private void HandleResize(object sender, EventArgs e) {
         try {
            // Resize errors are shown to the user instead of escaping the event handler.
            ResizeGroups();
         } catch(Exception ex) {
            UI.ShowError(this, ex);
         }
      }
      #endregion

      #region Dock layout
      /// <summary>
      /// InitializeDockLayout()
      /// 
      /// Docks the navigation explorer bar on the left side of the main window
      /// </summary>
      private void InitializeDockLayout() {
         // The navigation pane is fixed in place: no pinning, tabbing, floating, dragging or
         // maximizing, and double-click does nothing.
         DockableControlPane navigationPane = new DockableControlPane("xbMain");
         navigationPane.Control = this.explorerBar;
         navigationPane.Text = "";
         navigationPane.Settings.AllowPin = DefaultableBoolean.False;
         navigationPane.Settings.AllowDockAsTab = DefaultableBoolean.False;
         navigationPane.Settings.AllowFloating = DefaultableBoolean.False;
         navigationPane.Settings.AllowDragging = DefaultableBoolean.False;
         navigationPane.Settings.AllowMaximize = DefaultableBoolean.False;
         navigationPane.Settings.DoubleClickAction = PaneDoubleClickAction.None;

         DockAreaPane navigationArea = new DockAreaPane(DockedLocation.DockedLeft);
         navigationArea.Panes.Add(navigationPane);
         navigationArea.Size = this.explorerBar.Size;
         navigationArea.Settings.Appearance.Image = this.imageList.Images[0];
         // Animation is switched off before the dock area is added.
         this.dockManager.AnimationEnabled = false;
         this.dockManager.DockAreas.AddRange(new DockAreaPane[] { navigationArea });

         // The pane is closed right after being docked, so a hidden explorer bar starts with a
         // closed pane. The button's checked state mirrors the explorer bar's visibility.
         if (!this.explorerBar.Visible) {
            navigationPane.Close();
         }
         this.intelliscanButton.Checked = this.explorerBar.Visible;
      }
      #endregion

      #region Intelliscan
      /// <summary>
      /// DisplayIntelliscanPane()
      /// 
      /// Shows and populates the intelliscan docking panel
      /// </summary>
      public void DisplayIntelliscanPane() {
         
         // Reuses an existing pane. It reattaches the document's Intelliscan control if a release
         // cleared it, then shows the pane and moves it to the bottom side.
         if (this.dockManager.ControlPanes["xbMainIntelliscan"] != null) {
            this.dockPane = (DockableControlPane)this.dockManager.ControlPanes["xbMainIntelliscan"];
            
            if (this.dockPane.Control == null) {
               this.dockPane.Control = this.activeDocument.Intelliscan;
            }
            this.dockPane.Show();
            Infragistics.Win.UltraWinDock.DockAreaPane dockedArea = this.dockPane.Reposition(DockedSide.Bottom);
            return;
         }

         this.dockPane = new Infragistics.Win.UltraWinDock.DockableControlPane("xbMainIntelliscan");
         this.dockPane.TextTab = TP.CyriRaIntelliscan;
         this.dockPane.Text = TP.CyriRaIntelliscan;
         this.dockPane.Control = this.activeDocument.Intelliscan;
         this.dockPane.Settings.AllowClose = DefaultableBoolean.False;
         this.dockPane.Settings.AllowFloating = DefaultableBoolean.False;
         this.dockPane.Settings.AllowDockAsTab = DefaultableBoolean.False;
         this.dockPane.Settings.AllowDragging = DefaultableBoolean.False;
         this.dockPane.Settings.AllowMaximize = DefaultableBoolean.False;
         this.dockPane.Settings.DoubleClickAction = PaneDoubleClickAction.None;

         Infragistics.Win.UltraWinDock.DockAreaPane dp = new Infragistics.Win.UltraWinDock.DockAreaPane(DockedLocation.DockedBottom);
         dp.Settings.Appearance.Image = TP.Accounts_Find;
         dp.Panes.Add(this.dockPane);

         int w;
         // The default height is a quarter of the form's height; a positive Scan.Height replaces
         // it. For example, an 800-pixel form gives 200 unless Scan.Height is, say, 300.
         w = (int)(this.Bounds.Height * .25);
         if (this.activeDocument.CurrentWorkspace.Scan != null) {
             if (this.activeDocument.CurrentWorkspace.Scan.Height > 0) {
                 w = this.activeDocument.CurrentWorkspace.Scan.Height;
             }
         }
         Infragistics.Win.UltraWinDock.DockAreaPane topPane = dp;
         topPane.Size = new Size(this.Bounds.Width, w);
         this.dockManager.DockAreas.AddRange(new Infragistics.Win.UltraWinDock.DockAreaPane[] { dp });

         // Without a Scan the pane starts pinned; otherwise the saved IsPinned state is restored
         // after the area is added.
         if (this.activeDocument.CurrentWorkspace.Scan == null) {
            this.dockPane.Pinned = true;
            return;
         }
         this.dockPane.Pinned = this.activeDocument.CurrentWorkspace.Scan.IsPinned;
      }

      /// <summary>
      /// CloseIntelliscanPane()
      /// 
      /// Closes the intelliscan docking panel and optionally releases its content
      /// </summary>
      public void CloseIntelliscanPane(bool release) {
         if (this.dockManager.ControlPanes["xbMainIntelliscan"] != null) {
            this.dockPane = (DockableControlPane)this.dockManager.ControlPanes["xbMainIntelliscan"];
            this.dockPane.Close();
            // With release, the hosted control is disposed and detached, so the next
            // DisplayIntelliscanPane call assigns activeDocument.Intelliscan again.
            if (release) {

               if (this.dockPane.Control != null) {
                  this.dockPane.Control.Dispose();
                  this.dockPane.Control = null;
               }
            }
         }
      }

      /// <summary>
      /// IsIntelliscanPaneOpen()
      /// 
      /// Used to determine if the Intelliscan fly out is visible
      /// </summary>
      public bool IsIntelliscanPaneOpen() {
         // Returns false before the pane has ever been created; otherwise it reports whether the
         // pane is not Closed.
         DockablePaneBase intelliscan = this.dockManager.ControlPanes["xbMainIntelliscan"];
         if (intelliscan == null) {
            return false;
         }
         else {
            return !intelliscan.Closed ;
         }
      }
      #endregion
   }
}
