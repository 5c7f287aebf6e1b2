/*
 * Drives how the main MDI window opens, renders and tears down the tabbed views of the active
 * document. Views waiting to draw sit in pendingQueue, and each timer tick takes one and raises
 * its data-changed event. Each rendered tab calls ViewRendered to raise actualDisplayIndex, and
 * rendering counts as complete when that equals expectedDisplayIndex. The background-load
 * completion handler and CancelPendingViews both pass loaded and unloaded views to
 * activeDocument.OnBackgroundLoadCompleted. The remaining handlers react to tab activation,
 * closing, grouping, reordering and scrolling from the tabbed MDI manager, often by setting
 * activeDocument.HasBlockedViews and refreshing toolbar state.
 */
using Singletons;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UltraWinTree;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CyriRaMgr;
using VPModel;
using VPUI;

namespace CyriRa
{
  public partial class FormMain : Form
  {
    /// <summary>
    /// Handles the end of a background load on the UI thread. The load counts as successful only
    /// when SuccesfullyLoadedViews has at least one entry. Otherwise ViewsNotLoaded is used instead
    /// and the first view is marked as failed.
    /// </summary>
    private void OnBackgroundWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      if (this.InvokeRequired)
      {
        // BeginInvoke queues this same handler with the same arguments on the UI thread and
        // returns at once, so the else branch only ever runs on that thread.
        this.BeginInvoke(new RunWorkerCompletedEventHandler(this.OnBackgroundWorkCompleted), sender, e);
      }
      else
      {
        try
        {
          if (e.Error != null)
            UI.ShowError(this, string.Format(UiResources.CyriRaUnableToReplaceContract, e.Error));
          else if (e.Cancelled)
            UI.ShowError(this, string.Format(UiResources.CyriRaUnableToReplaceContract, new OperationCanceledException()));
          // RunWorkerCompletedEventArgs.Result throws when the work failed or was cancelled, so an
          // empty BackgroundResult is used instead and the steps below still run as a failed load.
          object result = e.Error == null && !e.Cancelled ? e.Result : new BackgroundResult();
          // A worker result of any other type skips straight to clearing the status text.
          if (result is BackgroundResult)
          {
            BackgroundResult backgroundResult = (BackgroundResult) result;
            bool renderingCompleted = true;
            List<VPModel.View> loadedViews = backgroundResult.SuccesfullyLoadedViews;
            if (loadedViews == null || loadedViews.Count == 0)
            {
              loadedViews = backgroundResult.ViewsNotLoaded;
              renderingCompleted = false;
            }
            if (loadedViews != null)
            {
              if (loadedViews.Count != 0)
              {
                // Only the first view is matched against the open tabs, by reference and not by
                // name.
                VPModel.View firstView = loadedViews[0];
                foreach (TabView tabView in this.MdiChildren)
                {
                  if ((object) tabView.View == (object) firstView)
                  {
                    // On failure the view is removed, flagged FailedToLoad and its message label
                    // is cleared. The data-changed event then makes the tab redraw in its failed
                    // state.
                    if (!renderingCompleted)
                    {
                      firstView.RaiseRemove();
                      firstView.FailedToLoad = true;
                      tabView.UpdateMsgLabel(string.Empty);
                      firstView.RaiseViewableDataChanged();
                    }
                    // Both outcomes finish the contract replacement and mark the view dirty.
                    tabView.FinishReplaceContract();
                    tabView.View.IsDirty = true;
                    break;
                  }
                }
              }
            }
            // A failed view will never call ViewRendered, so one expected render is dropped. For
            // example, expected 3 with actual 2 becomes 2 and 2, and IsRenderingComplete turns
            // true. The greater-than-zero guard keeps the counter from going negative.
            if (!renderingCompleted && 0 < this.expectedDisplayIndex)
            {
              int num = Interlocked.Decrement(ref this.expectedDisplayIndex);
              this.UpdateToolbarButtons();
            }
            Instance.EnsureTabVisible();
            this.activeDocument.OnBackgroundLoadCompleted(renderingCompleted, backgroundResult);
            this.activeDocument.HasBlockedViews = true;
          }
          this.OnStatus(string.Empty);
        }
        catch (Exception ex)
        {
          UI.ShowError(this, ex);
        }
        finally
        {
          // The finally block restores the cursor whether or not the handling above threw.
          this.Cursor = Cursors.Default;
        }
      }
    }

    /// <summary>
    /// Renders one queued view per tick and shows any exception in a dialog instead of letting it
    /// escape the timer event.
    /// </summary>
    private void OnRenderTimerTick(object sender, EventArgs e)
    {
      try
      {
        this.RenderNextView();
      }
      catch (Exception ex)
      {
        UI.ShowError(this, ex);
      }
    }

    /// <summary>
    /// Also true when both counters are zero, which is their state after FinalizeRendering resets
    /// them.
    /// </summary>
    public bool IsRenderingComplete
    {
      get
      {
        return this.expectedDisplayIndex == this.actualDisplayIndex;
      }
    }

    /// <summary>
    /// Aborts the current render batch after a memory warning. Every view still queued is flagged
    /// failed and its tab is closed, then the batch is finalised and the views are reported as not
    /// loaded.
    /// </summary>
    private void CancelPendingViews()
    {
      // The queue is copied before CancelWork so the list of unfinished views is kept for the
      // report at the end.
      List<VPModel.View> backgroundTasks = new List<VPModel.View>(System.Linq.Enumerable.Cast<VPModel.View>(this.pendingQueue));
      BackgroundTaskList.Instance.CancelWork();
      int num1 = Interlocked.Exchange(ref this.maxRetries, this.completedViewCount);
      // Making the expected count equal the actual count lets FinalizeRendering pass its equality
      // check below.
      int num2 = Interlocked.Exchange(ref this.expectedDisplayIndex, this.actualDisplayIndex);
      string msg = string.Format(UiResources.OutOfResourcesDuringProcessingError, UiResources.Memory);
      AppMgr.Instance.SafeFireWarning(msg);
      TabView objB = this.ActiveMdiChild as TabView;
      Form form = (Form) null;
      // The active tab is only remembered here and closed after the loop, while every other
      // matching tab closes as soon as it is found.
      for (int index1 = backgroundTasks.Count - 1; index1 >= 0; --index1)
      {
        for (int index2 = this.MdiChildren.Length - 1; index2 >= 0; --index2)
        {
          TabView tabView = this.MdiChildren[index2] as TabView;
          if ((object) backgroundTasks[index1] == (object) tabView.View)
          {
            tabView.View.FailedToLoad = true;
            if (object.ReferenceEquals((object) objB, (object) tabView))
              form = (Form) tabView;
            else
              tabView.Close();
          }
          // DoEvents lets queued window messages, including the close requests, run between
          // checks.
          Application.DoEvents();
        }
      }
      if (form != null)
        form.Close();
      this.FinishViewLoad();
      this.FinalizeRendering();
      // Every view from the snapshot is listed as not loaded, and the report passes false for
      // rendering completed.
      BackgroundResult backgroundResult = new BackgroundResult();
      foreach (VPModel.View viewsNotLoaded in backgroundTasks)
        backgroundResult.ViewsNotLoaded.Add(viewsNotLoaded);
      this.activeDocument.OnBackgroundLoadCompleted(false, backgroundResult);
    }

    /// <summary>
    /// An empty queue makes this a no-op, so extra timer ticks do nothing.
    /// </summary>
    public void RenderNextView()
    {
      if (0 >= this.pendingQueue.Count)
        return;
      (this.pendingQueue.Dequeue() as VPModel.View).RaiseViewableDataChanged();
    }

    /// <summary>
    /// Picks the tab form class from the view's type and attaches it as an MDI child before showing
    /// it. During shutdown nothing is created and null is returned.
    /// </summary>
    public Form ShowView(VPModel.View view, bool undoMaximize)
    {
      TabView tabView = (TabView) null;
      if (!this.isShuttingDown)
      {
        switch (view.CurrentViewType)
        {
          case EViewType.Chart:
            tabView = (TabView) new IndicatorChartTab();
            break;
          case EViewType.Report:
            tabView = (TabView) new FormReport();
            break;
          case EViewType.Grid:
            tabView = (TabView) new FormGrid();
            break;
        }
        tabView.MdiParent = this;
        this.EnableChildClose(tabView, false);
        tabView.View = view;
        tabView.Show();
      }
      return (Form) tabView;
    }

    public void ViewRendered(TabView tabView)
    {
      int num = Interlocked.Increment(ref this.actualDisplayIndex);
    }

    /// <summary>
    /// Does nothing until every expected view has rendered. It then zeroes both counters so the
    /// next batch starts from zero, refreshes the workspace, activates a tab and shows the panels.
    /// </summary>
    private void FinalizeRendering()
    {
      if (this.actualDisplayIndex != this.expectedDisplayIndex)
        return;
      int num1 = Interlocked.Exchange(ref this.expectedDisplayIndex, 0);
      int num2 = Interlocked.Exchange(ref this.actualDisplayIndex, 0);
      this.activeDocument.RefreshWorkspace();
      this.ActivateTabView();
      this.ShowPanels();
      this.explorerBar.Cursor = Cursors.Default;
    }

    public List<TabView> GetOpenTabViews()
    {
      List<TabView> views = new List<TabView>();
      Array.ForEach<Form>(this.MdiChildren, (Action<Form>) (child =>
      {
        if (!(child is TabView))
          return;
        views.Add(child as TabView);
      }));
      return views;
    }

    /// <summary>
    /// Matches by reference on the View, and returns null when no open tab shows that view.
    /// </summary>
    public TabView GetTabView(VPModel.View view)
    {
      return Array.Find<Form>(Instance.MdiChildren, (Predicate<Form>) (child => child is TabView && (object) (child as TabView).View == (object) view)) as TabView;
    }

    /// <summary>
    /// Returns null when there is no active tab or when its form is not a TabView.
    /// </summary>
    public TabView GetFirstSelectedView()
    {
      TabView tabView = (TabView) null;
      MdiTab activeTab = this.tabbedMdiManager.ActiveTab;
      if (activeTab != null)
        tabView = activeTab.Form as TabView;
      return tabView;
    }

    public UltraTabbedMdiManager UltraTabbedMdiManager
    {
      get
      {
        return this.tabbedMdiManager;
      }
    }

    /// <summary>
    /// Only the first MdiClient found is changed. Removing the paint handler before adding it keeps
    /// a single subscription across repeated calls. The AppWorkspace colour is what makes the paint
    /// handler draw its placeholder text.
    /// </summary>
    public void SetVPBackground(bool isOpen)
    {
      Color color = Color.FromKnownColor(isOpen ? KnownColor.Window : KnownColor.AppWorkspace);
      foreach (Control control in this.Controls)
      {
        if (control is MdiClient)
        {
          MdiClient mdiClient = control as MdiClient;
          mdiClient.BackColor = color;
          mdiClient.Paint -= new PaintEventHandler(this.OnMdiClientPaint);
          mdiClient.Paint += new PaintEventHandler(this.OnMdiClientPaint);
          break;
        }
      }
    }

    /// <summary>
    /// Draws the placeholder only while the client uses the closed-document colour. It writes a
    /// 24-point heading 5 pixels in from the top-left corner and a 14-point hint at top plus 55.
    /// The fonts and the brush are disposed after drawing.
    /// </summary>
    private void OnMdiClientPaint(object sender, PaintEventArgs e)
    {
      if (!((sender as MdiClient).BackColor == Color.FromKnownColor(KnownColor.AppWorkspace)))
        return;
      Graphics graphics = e.Graphics;
      SolidBrush solidBrush = new SolidBrush(Color.FromKnownColor(KnownColor.InactiveCaptionText));
      Graphics g1 = graphics;
      string cyriraNoPortfolioOpen = UiResources.CyriRaNoPortfolioOpen;
      Font font1 = new Font(Durations.GetFamily(35810), 24f);
      SolidBrush brush1 = solidBrush;
      Rectangle clientRectangle = this.ClientRectangle;
      float left1 = (float) (clientRectangle.Left + 5);
      clientRectangle = this.ClientRectangle;
      float top1 = (float) (clientRectangle.Top + 5);
      g1.DrawString(cyriraNoPortfolioOpen, font1, (Brush) brush1, left1, top1);
      string cyriraOpenPortfolio = UiResources.CyriRaOpenPortfolio;
      Font font2 = new Font(Durations.GetFamily(35810), 14f);
      SolidBrush brush2 = solidBrush;
      clientRectangle = this.ClientRectangle;
      float left2 = (float) (clientRectangle.Left + 5);
      clientRectangle = this.ClientRectangle;
      float top2 = (float) (clientRectangle.Top + 55);
      graphics.DrawString(cyriraOpenPortfolio, font2, (Brush) brush2, left2, top2);
      font1.Dispose();
      font2.Dispose();
      solidBrush.Dispose();
    }

    /// <summary>
    /// Resets the tab colours and informs Intelliscan, but the toolbar is only updated once
    /// rendering has caught up with the expected count.
    /// </summary>
    private void OnTabActivated(object sender, MdiTabEventArgs e)
    {
      if (this.isShuttingDown || this.isSuppressingTabEvents)
        return;
      TabView childForm = (e.Tab.Form as TabView);
      e.Tab.Settings.TabAppearance.BackColor = SystemColors.Control;
      e.Tab.Settings.TabAppearance.ForeColor = SystemColors.ControlText;
      if (this.activeDocument.Intelliscan != null)
        this.activeDocument.Intelliscan.ActivateView(childForm);
      if (this.actualDisplayIndex < this.expectedDisplayIndex)
        return;
      this.UpdateToolbarButtons();
    }

    /// <summary>
    /// Before the tab closes, a neighbour is activated if the tab asks for it: the next tab, or the
    /// previous one when closing the last. For example, closing index 2 of 3 tabs activates index
    /// 1. The tab is then removed from Intelliscan only if no other tab, with a different view
    /// name, shares its contract Id.
    /// </summary>
    private void OnTabClosing(object sender, CancelableMdiTabEventArgs e)
    {
      if (this.activeDocument.IsBusy || this.isShuttingDown)
        return;
      MdiTabGroup group = e.Tab.TabGroup;
      TabView tabView1 = e.Tab.Form as TabView;
      if (group.Tabs.Count > 1)
      {
        if (tabView1.ActivateNextTab)
        {
          if (e.Tab.Index == group.Tabs.Count - 1)
            group.Tabs[e.Tab.Index - 1].Activate();
          else
            group.Tabs[e.Tab.Index + 1].Activate();
        }
      }
      if (this.activeDocument.Intelliscan != null)
      {
        foreach (TabView tabView2 in this.MdiChildren)
        {
          if (tabView2.View.Name != tabView1.View.Name && tabView2.View.Contract.Id == tabView1.View.Contract.Id)
            return;
        }
        this.activeDocument.RemoveTabFromIntelliscan(tabView1);
      }
    }

    /// <summary>
    /// Panels are cleared once nothing is active. When the last child closes, the Intelliscan pane
    /// is closed and all contract data is cleared.
    /// </summary>
    private void OnTabClosed(object sender, MdiTabEventArgs e)
    {
      if (this.isShuttingDown)
        return;
      if (this.ActiveMdiChild == null)
        this.ClearPanels();
      this.activeDocument.HasBlockedViews = true;
      if (this.MdiChildren.Length != 0)
        return;
      this.CloseIntelliscanPane(false);
      bool cleared = AppMgr.Instance.ClearAllContractData();
      this.UpdateToolbarButtons();
    }

    /// <summary>
    /// Tab layout persistence is delegated to the active document, which also handles the restore
    /// below.
    /// </summary>
    private void OnStoreTab(object sender, StoreTabEventArgs e)
    {
      this.activeDocument.OnTabStore(sender, e);
    }

    private void OnRestoreTab(object sender, RestoreTabEventArgs e)
    {
      this.activeDocument.OnTabRestore(sender, e);
    }

    private void OnTabGroupChanged(object sender, MdiTabGroupEventArgs e)
    {
      MdiTab activeTab = this.tabbedMdiManager.ActiveTab;
      if (activeTab != null)
        activeTab.Form.Refresh();
      if (e.TabGroup != null && e.TabGroup.SelectedTab != null)
        e.TabGroup.SelectedTab.Form.Refresh();
      this.activeDocument.HasBlockedViews = true;
      this.EnableTabScrollButton(this, true);
    }

    private void OnTabDropped(object sender, MdiTabDroppedEventArgs e)
    {
      this.activeDocument.HasBlockedViews = true;
    }

    private void OnTabsReordered(object sender, MdiTabEventArgs e)
    {
      this.ApplyToVisible();
      this.activeDocument.HasBlockedViews = true;
    }

    /// <summary>
    /// Turns a scroll action into a tab index to select. For example, Next from index 2 selects 3,
    /// and page scrolls select the first displayed tab. An out-of-range result, such as -1 from
    /// Previous at index 0, leaves the selection unchanged.
    /// </summary>
    private void OnTabGroupScrolled(object sender, MdiTabGroupScrolledEventArgs e)
    {
      if (this.isSuppressingTabEvents)
        return;
      int num = -1;
      switch (e.ScrollType)
      {
        case ScrollType.Next:
          num = e.TabGroup.SelectedTab.Index + 1;
          break;
        case ScrollType.Previous:
          num = e.TabGroup.SelectedTab.Index - 1;
          break;
        case ScrollType.First:
          num = 0;
          break;
        case ScrollType.Last:
          num = e.TabGroup.Tabs.Count - 1;
          break;
        case ScrollType.NextPage:
        case ScrollType.PreviousPage:
          num = e.TabGroup.FirstDisplayedTab.Index;
          break;
      }
      if (num <= -1 || num >= e.TabGroup.Tabs.Count)
        return;
      e.TabGroup.SetSelectedTab(e.TabGroup.Tabs[num]);
    }
  }
}
