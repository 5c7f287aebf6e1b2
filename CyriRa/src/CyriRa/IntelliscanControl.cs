/*
 * Shows a grid with one row per contract in the supplied views and one column per valid workspace
 * scan indicator, each cell computed from the view's chart indicator values and its contract data
 * records. InitColumns builds the columns in saved Ordinal order and tags each one with its
 * WorkspaceISIndicator. LoadViews then clears the rows and, for each contract with enough data,
 * sets the shared selectedView field, fills a row through AddRow and colors it through
 * AddRowDetail. All calculation helpers read selectedView, so they work only while LoadViews has
 * it set. Grid events write column order, width, visibility, sort and filters back to the tagged
 * indicators and mark the document as having blocked views; filters are stored as a
 * BinaryFormatter-serialized string array. A boxed ignoreUpdate flag stops a second load or
 * activation from starting while one is running, and stops grid events from being written back
 * during it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinDataSource;
using Singletons;
using CyriRaMgr;
using VPModel;
using VPUI;
using View = VPModel.View;

namespace CyriRa
{
	/// <summary>
	/// Hosts the grid and its data source. Each data row's Tag is the View it was built from, which
	/// selection, removal and double-click use to find the contract by id.
	/// </summary>
	public class IntelliscanControl : UserControl
	{
		/// <summary>
		/// Supplied by the caller through Views. LoadViews iterates it, and RemoveView and Cleanup
		/// change this same list object, because the setter stores the reference it is given.
		/// </summary>
		private List<View> views;
		/// <summary>
		/// The view whose contract is being scanned. LoadViews sets it for one row build and then
		/// clears it, and every Get* helper and NormalizeData dereference it, so those helpers must
		/// not run while it is null.
		/// </summary>
		private View selectedView;
		private System.ComponentModel.IContainer components;
		private UltraGrid grid;
		private UltraDataSource scratchData;
		private ContextMenuStrip gridContextMenu;
		private ToolStripMenuItem menuSaveWS;
		private ToolStripMenuItem menuProperties;
		private HelpProvider helpProvider;
		/// <summary>
		/// Cap on how far back the signal, entry, trend, crossover and band searches look; for
		/// example GetSignalPeriods stops once its count passes 100, and GetBandPosition examines
		/// at most the last 100 records.
		/// </summary>
		private readonly int maxPeriod = 100;
		/// <summary>
		/// Reentrancy flag kept as a boxed bool so it can be locked on. CheckIgnoreUpdate claims
		/// it, EnableIgnoreUpdate releases it, and IsIgnoringUpdate lets grid event handlers skip
		/// write-back while a load or activation is driving the grid.
		/// </summary>
		private object ignoreUpdate = false;
		/// <summary>
		/// Created once, the first time the custom filter dialog opens, and reused for every later
		/// opening.
		/// </summary>
		private Icon filterDialogIcon;
		/// <summary>
		/// Signature of the properties dialog's apply event; ShowProperties connects it to
		/// RunApplyIntelliscanProperties so edits can be applied before the dialog closes.
		/// </summary>
		public delegate void ApplyIntelliscanProperties(Dictionary<Guid, WorkspaceISIndicator> workspaceISIndicators);
		
		public IntelliscanControl()
		{
			InitializeComponent();
			// Together with the composited extended style set in CreateParams, these flags have
			// the control do all of its own painting during WM_PAINT into a double buffer, with no
			// separate background erase.
			SetStyle(ControlStyles.UserPaint |
				ControlStyles.Opaque |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.CacheText |
				ControlStyles.OptimizedDoubleBuffer,
				true);
			helpProvider.HelpNamespace = FormMain.HelpFileName;
		}
		
		public List<View> Views
		{
			get { return this.views; }
			set { this.views = value; }
		}
		
		/// <summary>
		/// Adds one data column and one matching grid column per valid indicator. Existing columns
		/// are never removed here, so a rebuild must reset scratchData first, as
		/// RefreshAfterPropertyChange does. Columns must exist before LoadViews, because AddRow
		/// fills cells only for grid columns.
		/// </summary>
		public void InitColumns()
		{
			grid.BeginUpdate();
			try
			{
				// Keyed by Ordinal so columns come out in their saved order; two valid indicators
				// with the same Ordinal make Add throw ArgumentException and stop the build.
				SortedList<int, WorkspaceISIndicator> sortedList = new SortedList<int, WorkspaceISIndicator>();
				foreach (WorkspaceISIndicator isIndicator in FormMain.Instance.ActiveDocument.CurrentWorkspace.WorkspaceISIndicators.Values)
				{
					if (isIndicator.IntelliscanIndicator.IsValid)
						sortedList.Add(isIndicator.Ordinal, isIndicator);
				}
				foreach (WorkspaceISIndicator isIndicator in sortedList.Values)
				{
					// The indicator's data type chooses the CLR column type, and that type decides
					// the number format and the filter operators offered below.
					Type type = GaldaZa.Utility.UIDataType(isIndicator.IntelliscanIndicator.DataType);
					UltraDataColumn dataColumn = scratchData.Band.Columns.Add(isIndicator.IntelliscanIndicator.Name, type);
					UltraGridColumn column = grid.DisplayLayout.Bands[0].Columns.Add(dataColumn);
					
					column.Header.ToolTipText = isIndicator.IntelliscanIndicator.Heading;
					// Every handler, ApplyColumnSettings, ApplyColumnWidths and AddRow cast Tag
					// back to WorkspaceISIndicator, so every column in band 0 is expected to be
					// created here.
					column.Tag = isIndicator;
					if (type == typeof(double))
					{
						// Double columns get the shared number format, except columns whose
						// calculation is Signal.
						if (isIndicator.IntelliscanIndicator.Calc != IntelliscanText.Signal)
							column.Format = IntelliscanText.NumberFormat;
					}
					column.Hidden = !isIndicator.IsVisible;
					column.Header.FixedHeaderIndicator = FixedHeaderIndicator.None;
					column.Header.Caption = isIndicator.IntelliscanIndicator.Heading;
					column.AllowGroupBy = DefaultableBoolean.False;
					column.SortComparer = new srtComparer();
					// Sorted holds the saved sort: positive for ascending, negative for
					// descending, zero for none; grid_AfterSortChange writes it back as 1, -1 or
					// 0.
					if (isIndicator.Sorted > 0)
						column.SortIndicator = SortIndicator.Ascending;
					else if (isIndicator.Sorted < 0)
						column.SortIndicator = SortIndicator.Descending;

					// String columns offer text-matching operators; every other type offers
					// equality and ordering comparisons.
					if (dataColumn.DataType == typeof(string))
						column.FilterOperatorDropDownItems = FilterOperatorDropDownItems.Equals |
							FilterOperatorDropDownItems.NotEquals |
							FilterOperatorDropDownItems.Like |
							FilterOperatorDropDownItems.NotLike |
							FilterOperatorDropDownItems.StartsWith |
							FilterOperatorDropDownItems.DoesNotStartWith |
							FilterOperatorDropDownItems.EndsWith |
							FilterOperatorDropDownItems.DoesNotEndWith |
							FilterOperatorDropDownItems.Contains |
							FilterOperatorDropDownItems.DoesNotContain;
					else
						column.FilterOperatorDropDownItems = FilterOperatorDropDownItems.Equals |
							FilterOperatorDropDownItems.NotEquals |
							FilterOperatorDropDownItems.LessThan |
							FilterOperatorDropDownItems.LessThanOrEqualTo |
							FilterOperatorDropDownItems.GreaterThan |
							FilterOperatorDropDownItems.GreaterThanOrEqualTo;
				}
			}
			finally
			{
				// EndUpdate runs in finally so the grid resumes drawing even if an indicator
				// throws partway through.
				grid.EndUpdate();
			}
		}
		
		/// <summary>
		/// Rebuilds every row from views. It returns at once if another load or activation holds
		/// the flag. A row is added only for views that have a contract and non-empty ViewableData,
		/// and only once per contract id. An exception from AddRow, such as an unknown calculation,
		/// leaves this method after the flag release has been queued.
		/// </summary>
		public void LoadViews(TabView activeView)
		{
			if (!CheckIgnoreUpdate())
				return;
			try
			{
				// Contract ids that already have a row; a second view of the same contract is
				// skipped.
				List<long> doneViewIDs = new List<long>();
				grid.BeginUpdate();
				try
				{
					scratchData.Rows.Clear();
					foreach (View currentView in views)
					{
						if (currentView.Contract != null)
						{
							if (!doneViewIDs.Contains(currentView.Contract.Id))
							{
								if (currentView.ViewableData.Count != 0)
								{
									selectedView = currentView;
									
									// GetContractData(2) skips the two newest non-substitute
									// records, and the body breaks after its first pass. A row is
									// therefore added only when the view has at least three
									// non-substitute records dated on or after DataFrom; otherwise
									// the view gets no row. The yielded record itself is not used.
									foreach (ContractData data in GetContractData(2))
									{
										UltraDataRow row = AddRow();
										doneViewIDs.Add(selectedView.Contract.Id);
										AddRowDetail(row);
										break;
									}
									// Cleared after each view so no helper can run against a stale
									// view.
									selectedView = null;
								}
							}
						}
					} 
				}
				finally
				{
					grid.EndUpdate();
				}
				
				// Widths and sort are applied once all rows exist, because auto-sizing measures
				// the visible rows.
				ApplyColumnWidths();
				grid.DisplayLayout.Bands[0].SortedColumns.RefreshSort(false);
				
				// With no view passed in, the main form's first selected view is used, and the row
				// with the same contract id is selected and activated.
				if (activeView == null)
					activeView = FormMain.Instance.GetFirstSelectedView();
				
				if (activeView != null)
				{
					foreach (UltraGridRow row in grid.Rows)
					{
						// AddRow sets every row's Tag to a View, so this cast holds for each row.
						if (((row.ListObject as UltraDataRow).Tag as View).Contract.Id == activeView.View.Contract.Id)
						{
							row.Selected = true;
							row.Activated = true;
							break;
						}
					}
				}
				// Refreshes the pane caption with the filtered and total row counts.
				ColFilterChanged();
			}
			finally
			{
				// The flag is released through BeginInvoke instead of directly, so it stays set
				// until the message loop processes the posted call, after this method has
				// returned.
				BeginInvoke(new System.Action(EnableIgnoreUpdate));
			}
		}
		
		/// <summary>
		/// Empties the data source, layout, views list and selected view. After this, columns come
		/// back only through InitColumns.
		/// </summary>
		public void Cleanup()
		{
			scratchData.Reset();
			grid.ResetDisplayLayout();
			this.views.Clear();
			this.selectedView = null;
		}
		
		/// <summary>
		/// Makes sure the current workspace has a WSTabs collection before the main form saves the
		/// pane. Any exception is caught, wrapped in an ApplicationException that names the pane,
		/// and passed to UI.ShowError instead of being rethrown.
		/// </summary>
		public void Save()
		{
			try 
			{
				if (FormMain.Instance.ActiveDocument.CurrentWorkspace.WSTabs == null)
					FormMain.Instance.ActiveDocument.CurrentWorkspace.WSTabs = new WSTabCollection();
				FormMain.Instance.SaveIntelliscanPane();
			}
			catch (Exception exc)
			{
				UI.ShowError((Form)null, new ApplicationException(string.Format(UiResources.CyriRaUnableToSave, TitleStrings.IntelliscanPane), exc));
			}
		}
		
		/// <summary>
		/// Same as Save, but for the given workspace, through SaveIntelliscanPaneAsIs.
		/// </summary>
		public void SaveAs(Workspace workspace)
		{
			try 
			{
				if (workspace.WSTabs == null)
					workspace.WSTabs = new WSTabCollection();
				FormMain.Instance.SaveIntelliscanPaneAsIs(workspace);
			}
			catch (Exception exc)
			{
				UI.ShowError((Form)null, new ApplicationException(string.Format(UiResources.CyriRaUnableToSave, TitleStrings.IntelliscanPane), exc));
			}
		}
			
		/// <summary>
		/// Finds the data row for the tab's contract, then removes both that row and the View
		/// stored in its Tag from Views. Nothing changes when no row matches.
		/// </summary>
		public void RemoveView(TabView tabView)
		{
			UltraDataRow matchRow = null;
			View matchView = null;
			foreach (UltraDataRow bandRow in scratchData.Rows)
			{
				View row = bandRow.Tag as View;
				if (tabView.View.Contract.Id == row.Contract.Id)
				{
					matchRow = bandRow;
					matchView = row;
					break;
				}
			}
			if (matchRow != null)
			{
				scratchData.Rows.Remove(matchRow);
				Views.Remove(matchView);
				ColFilterChanged();
			}
		}
		
		/// <summary>
		/// Selects and activates the row for the tab's contract. It is skipped while another update
		/// holds the flag, and the flag is released synchronously in finally, including on the
		/// early return after a match.
		/// </summary>
		public void ActivateView(TabView tabView)
		{
			if (!CheckIgnoreUpdate())
				return;
			try
			{
				// Clearing first leaves nothing selected when no row matches the contract.
				grid.ActiveRow = null;
				grid.Selected.Rows.Clear();
				foreach (UltraGridRow row in grid.Rows)
				{
					View view = (row.ListObject as UltraDataRow).Tag as View;
					if (tabView.View.Contract.Id == view.Contract.Id)
					{
						row.Selected = true;
						row.Activated = true;
						return;
					}
				}
			}
			finally
			{
				EnableIgnoreUpdate();
			}
		}
		
		/// <summary>
		/// Edits a clone of the workspace indicators, so a cancelled dialog leaves the live ones
		/// untouched unless the dialog already raised its apply event. OK copies the clone back
		/// through RunApplyIntelliscanProperties. Exceptions are passed to UI.ShowError.
		/// </summary>
		public void ShowProperties()
		{
			try
			{
				using (FormIntelliscanProps page = new FormIntelliscanProps())
				{
					Dictionary<Guid, WorkspaceISIndicator> cloneISIndicators = WorkSpaceMgr.Instance.CloneISIndicators(FormMain.Instance.ActiveDocument.CurrentWorkspace);
					
					page.Populate(cloneISIndicators);
					page.FireApplyIntelliscanProperties += new ApplyIntelliscanProperties(RunApplyIntelliscanProperties);
					
					if (page.ShowDialog() == DialogResult.OK)
						RunApplyIntelliscanProperties(cloneISIndicators);
					
					// Removal works with a new delegate instance because delegates compare equal
					// when their target and method match.
					page.FireApplyIntelliscanProperties -= new ApplyIntelliscanProperties(RunApplyIntelliscanProperties);
				}
			}
			catch (Exception exc)
			{
				UI.ShowError((Form)null, exc);
			}
		}
		
		/// <summary>
		/// Order matters: layout first, then saved filters restored onto the existing columns
		/// (initial mode), then rows. The columns themselves must already have been created by
		/// InitColumns, which is not called here.
		/// </summary>
		private void IntelliscanControl_Load(object sender, EventArgs e)
		{
			SetupLayout();
			ApplyColumnSettings(true);
			LoadViews(null);
		}
		
		/// <summary>
		/// Saves the workspace pane and then asks the main form to close it; exceptions from either
		/// step are passed to UI.ShowError.
		/// </summary>
		private void menuSaveWS_Click(object sender, EventArgs e)
		{
			try 
			{
				Save();
				FormMain.Instance.CloseIntelliscanPane(false);
			}
			catch (Exception exc)
			{
				UI.ShowError(FormMain.Instance, exc);
			}
		}
		
		/// <summary>
		/// Resets the workspace indicators through WorkSpaceMgr, rebuilds the whole grid from them
		/// and marks the document as having blocked views.
		/// </summary>
		private void ResetToDefaults_Click(object sender, EventArgs e)
		{
			grid.SuspendLayout();
			try
			{
				WorkSpaceMgr.Instance.ResetISToDefaults(FormMain.Instance.ActiveDocument.CurrentWorkspace.WorkspaceISIndicators);
				RefreshAfterPropertyChange();
				FormMain.Instance.ActiveDocument.HasBlockedViews = true;
			}
			catch (Exception exc)
			{
				UI.ShowError(FormMain.Instance, exc);
			}
			finally
			{
				grid.ResumeLayout();
			}
		}
		
		/// <summary>
		/// Opens the tab for the active row's contract. With no active row the dereference throws
		/// inside the try and reaches the catch. Focus then returns to the top-level form.
		/// </summary>
		private void grid_DoubleClick(object sender, EventArgs e)
		{
			if (!CheckIgnoreUpdate())
				return;
			try
			{
				ActivateRowView(grid.ActiveRow.ListObject as UltraDataRow);
			}
			catch (Exception exc)
			{
				UI.ShowError(FormMain.Instance, exc);
			}
			finally
			{
				EnableIgnoreUpdate();
				grid.TopLevelControl.Focus();
			}
		}
		
		private void grid_BeforeEnterEditMode(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				// Cancelling every edit keeps cells read-only, even though CellClickAction allows
				// editing.
				e.Cancel = true;
			}
			catch (Exception exc)
			{
				UI.ShowError(FormMain.Instance, exc);
			}
		}
		
		/// <summary>
		/// Newlines in filter dropdown value items become spaces, so multi-line values show on one
		/// line; items whose text starts with FilterItemPrefix are left as they are.
		/// </summary>
		private void grid_BeforeRowFilterDropDownPopulate(object sender, BeforeRowFilterDropDownPopulateEventArgs e)
		{
			foreach (ValueListItem item in e.ValueList.ValueListItems)
			{
				if (!item.DisplayText.StartsWith(IntelliscanText.FilterItemPrefix))
				{
					item.DisplayText = item.DisplayText.Replace('\n', ' ');
				}
			}
		}
		
		/// <summary>
		/// Adds keyword help, a title, a help button and an icon to the grid's custom filter dialog
		/// before it is shown.
		/// </summary>
		private void grid_BeforeCustomRowFilterDialog(object sender, BeforeCustomRowFilterDialogEventArgs e)
		{
			try
			{
				this.helpProvider.SetHelpKeyword(e.Dialog, IntelliscanText.FilterDialogHelpKeyword);
				this.helpProvider.SetHelpNavigator(e.Dialog, HelpNavigator.KeywordIndex);
				e.Dialog.HelpButton = true;
				// The title becomes the scan title, a colon and the dialog's own title with its
				// newlines flattened to spaces.
				e.Dialog.Text = string.Format(UiResources.CyriRaIntelliscan + ": " + e.Dialog.Text.Replace('\n', ' '), new object[0]);
				if (filterDialogIcon == null)
					filterDialogIcon = Icon.FromHandle(UiResources.Accounts_Find.GetHicon());
				e.Dialog.Icon = filterDialogIcon;
			}
			catch (Exception exc)
			{
				UI.ShowError(FormMain.Instance, exc);
			}
		}
		
		private void menuProperties_Click(object sender, EventArgs e)
		{
			ShowProperties();
		}
		
		/// <summary>
		/// Saves the new filter on the column's indicator as serialized bytes, or null when it has
		/// no conditions, so it survives a rebuild; then updates the caption.
		/// </summary>
		private void grid_AfterRowFilterChanged(object sender, AfterRowFilterChangedEventArgs e)
		{
			try
			{
				FormMain.Instance.ActiveDocument.HasBlockedViews = true;
				(e.Column.Tag as WorkspaceISIndicator).Filter = FilterConditionsToArray(e.NewColumnFilter);
				ColFilterChanged();
			}
			catch (Exception exc)
			{
				UI.ShowError((Form)null, exc);
			}
		}
		
		/// <summary>
		/// After a move or swap, Ordinal and Pinned are rewritten for every column from its visible
		/// position. For hide and resize, only the affected headers update IsVisible or
		/// ColumnWidth. Nothing is saved while a load holds the flag.
		/// </summary>
		private void grid_AfterColPosChanged(object sender, AfterColPosChangedEventArgs e)
		{
			if (IsIgnoringUpdate())
				return;
			if (e.PosChanged == PosChanged.Moved || e.PosChanged == PosChanged.Swapped)
			{
				for (int i = 0; i < grid.DisplayLayout.Bands[0].Columns.Count; i++)
				{
					UltraGridColumn col = grid.DisplayLayout.Bands[0].Columns[i];
					WorkspaceISIndicator isIndicator = col.Tag as WorkspaceISIndicator;
					isIndicator.Ordinal = col.Header.VisiblePosition;
					isIndicator.Pinned = col.Header.Fixed;
				}
			}
			else
			{
				foreach (Infragistics.Win.UltraWinGrid.ColumnHeader header in e.ColumnHeaders)
				{
					UltraGridColumn col = header.Column;
					WorkspaceISIndicator isIndicator = col.Tag as WorkspaceISIndicator;
					if (e.PosChanged == PosChanged.HiddenStateChanged)
					{
						isIndicator.IsVisible = !col.Hidden;
					}
					if (e.PosChanged == PosChanged.Sized)
					{
						isIndicator.ColumnWidth = col.Width;
					}
				}
			}
			
			// Any saved layout change marks the document as having blocked views.
			FormMain.Instance.ActiveDocument.HasBlockedViews = true;
		}
		
		/// <summary>
		/// Copies each column's sort indicator to Sorted as 1, -1 or 0. A column whose sort changed
		/// and has no saved width (a negative ColumnWidth) is auto-resized. The view then scrolls
		/// back to the top.
		/// </summary>
		private void grid_AfterSortChange(object sender, BandEventArgs e)
		{
			if (IsIgnoringUpdate())
				return;

			foreach (UltraGridColumn column in grid.DisplayLayout.Bands[0].Columns)
			{
				WorkspaceISIndicator isIndicator = column.Tag as WorkspaceISIndicator;
				bool changed = false;
				if (column.SortIndicator == SortIndicator.Ascending)
				{
					if (isIndicator.Sorted != 1) 
					{
						isIndicator.Sorted = 1;
						changed = true;
					}
				}
				else if (column.SortIndicator == SortIndicator.Descending)
				{
					if (isIndicator.Sorted != -1)
					{
						isIndicator.Sorted = -1;
						changed = true;
					}
				}
				else if (column.SortIndicator == SortIndicator.None)
				{
					if (isIndicator.Sorted != 0)
					{
						isIndicator.Sorted = 0;
						changed = true;
					}
				}
				
				if (changed)
				{
					if (isIndicator.ColumnWidth < 0)
					{
						column.PerformAutoResize(PerformAutoSizeType.None, true);
					}
				}
			}
			grid.ActiveRowScrollRegion.Scroll(RowScrollAction.Top);
			FormMain.Instance.ActiveDocument.HasBlockedViews = true;
		}
		
		/// <summary>
		/// Keeps the active row in view. Skipped during loads and when no row is active.
		/// </summary>
		private void grid_AfterRowActivate(object sender, EventArgs e)
		{
			if (IsIgnoringUpdate() || grid.ActiveRow == null)
				return;

			grid.ActiveRowScrollRegion.ScrollRowIntoView(grid.ActiveRow);
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				cp.ExStyle |= 0x02000000; // Turn on WS_EX_COMPOSITED
				return cp;
			}
		}

		/// <summary>
		/// The override has an empty body, so the base Move handling, including raising the Move
		/// event, does not run.
		/// </summary>
		protected override void OnMove(EventArgs e)
		{
		}

		/// <summary>
		/// Copies each edited clone onto the live indicator with the same IntelliscanIndicatorId,
		/// then rebuilds the grid. Every live indicator id must be a key in the passed dictionary,
		/// or the indexer throws KeyNotFoundException.
		/// </summary>
		protected void RunApplyIntelliscanProperties(Dictionary<Guid, WorkspaceISIndicator> workspaceISIndicators)
		{
			foreach (WorkspaceISIndicator isIndicator in FormMain.Instance.ActiveDocument.CurrentWorkspace.WorkspaceISIndicators.Values)
			{
				WorkspaceISIndicator.Copy(workspaceISIndicators[isIndicator.IntelliscanIndicatorId], isIndicator);
			}
			RefreshAfterPropertyChange();
			FormMain.Instance.ActiveDocument.HasBlockedViews = true;
		}

		/// <summary>
		/// Full rebuild: reset the data source (InitColumns only adds), recreate the columns,
		/// reapply layout and saved filters, then reload the rows.
		/// </summary>
		private void RefreshAfterPropertyChange()
		{
			scratchData.Reset();
			InitColumns();
			SetupLayout();
			ApplyColumnSettings(true);
			LoadViews(null);
		}

		/// <summary>
		/// Looks through the open tabs for the row's contract. The first chart tab found is
		/// activated immediately; otherwise the last grid tab wins; otherwise the first tab of any
		/// other type. For example, tabs of types other, grid, grid give the second grid tab.
		/// </summary>
		private void ActivateRowView(UltraDataRow row)
		{
			View view = row.Tag as View;
			List<TabView> openTabViews = FormMain.Instance.GetOpenTabViews();
			TabView match = null;
			foreach (TabView tabView in openTabViews)
			{
				if (tabView.View.Contract.Id == view.Contract.Id)
				{
					if (tabView.View.CurrentViewType == EViewType.Chart)
					{
						tabView.Activate();
						// Cleared so the activation after the loop does not run again for the
						// chart tab.
						match = null;
						break;
					}
					if (tabView.View.CurrentViewType == EViewType.Grid)
						match = tabView;
					else if (match == null)
						match = tabView;
				}
			}
			if (match != null)
				match.Activate();
		}

		/// <summary>
		/// When any column has a filter condition, the caption shows the filtered-in and total
		/// counts, for example 12 of 40 rows; otherwise it shows the plain title.
		/// </summary>
		private void ColFilterChanged()
		{
			bool filtered = false;
			foreach (ColumnFilter filter in grid.DisplayLayout.Bands[0].ColumnFilters)
			{
				if (filter.FilterConditions.Count > 0)
				{
					filtered = true;
					break;
				}
			}
			if (filtered)
			{
				FormMain.Instance.DocControlPaneExplorer.Text = string.Format(UiResources.CyriRaIntelliscanFilter, grid.Rows.FilteredInRowCount, scratchData.Rows.Count);
				return;
			}
			FormMain.Instance.DocControlPaneExplorer.Text = UiResources.CyriRaIntelliscan;
		}

		private void SetupLayout()
		{
			grid.DisplayLayout.Override.RowSelectorHeaderStyle = RowSelectorHeaderStyle.SeparateElement;
			grid.DisplayLayout.UseFixedHeaders = true;
		}

		/// <summary>
		/// With initial true, every column is processed: hidden columns lose their filter and
		/// visible ones get their saved filter restored. With initial false, only columns whose
		/// Hidden state disagrees with IsVisible are changed; their hidden state is synced, and a
		/// newly hidden column saves its filter into the indicator before the grid's copy is
		/// cleared.
		/// </summary>
		private void ApplyColumnSettings(bool initial)
		{
			grid.BeginUpdate();
			try
			{
				foreach (UltraGridColumn column in grid.DisplayLayout.Bands[0].Columns)
				{
					WorkspaceISIndicator isIndicator = column.Tag as WorkspaceISIndicator;
					// Hidden equal to IsVisible means the grid and the indicator disagree, for
					// example Hidden true while IsVisible is true.
					if (column.Hidden == isIndicator.IsVisible || initial)
					{
						if (!initial)
							column.Hidden = !isIndicator.IsVisible;
						if (column.Hidden)
						{
							// Saving before clearing lets a hidden column's filter come back when
							// the column is shown again, while no filter stays active on a column
							// the user cannot see.
							if (!initial)
								isIndicator.Filter = FilterConditionsToArray(column.Band.ColumnFilters[column.Key]);
							column.Band.ColumnFilters[column.Key].ClearFilterConditions();
						}
						else
						{
							column.Band.ColumnFilters[column.Key].ClearFilterConditions();
							if (isIndicator.Filter != null)
								LoadColumnFilter(isIndicator, column.Band.ColumnFilters[column.Key]);
						}
					}
				}
			}
			finally
			{
				grid.EndUpdate();
			}
		}

		/// <summary>
		/// Sets widths only for visible columns: a negative saved width means auto-size to the
		/// visible rows; otherwise the saved width is applied.
		/// </summary>
		private void ApplyColumnWidths()
		{
			grid.BeginUpdate();
			try
			{
				for (int i = 0; i < grid.DisplayLayout.Bands[0].Columns.Count; i++)
				{
					UltraGridColumn column = grid.DisplayLayout.Bands[0].Columns[i];
					WorkspaceISIndicator isIndicator = column.Tag as WorkspaceISIndicator;
					if (isIndicator.IsVisible)
					{
						if (isIndicator.ColumnWidth < 0)
							column.PerformAutoResize(PerformAutoSizeType.VisibleRows, true);
						else
							column.Width = isIndicator.ColumnWidth;
					}
				}
			}
			finally
			{
				grid.EndUpdate();
			}
		}

		/// <summary>
		/// Adds a data row for selectedView and fills one cell per visible column; hidden columns
		/// stay empty. The indicator's Calc chooses the helper, and an unknown Calc throws, which
		/// ends the row build and leaves LoadViews.
		/// </summary>
		private UltraDataRow AddRow()
		{
			UltraDataRow row = scratchData.Rows.Add();
			foreach (UltraGridColumn column in grid.DisplayLayout.Bands[0].Columns)
			{
				WorkspaceISIndicator isIndicator = column.Tag as WorkspaceISIndicator;
				if (column.Hidden)
					continue;

				List<EIndicatorType> indicatorTypes = isIndicator.IntelliscanIndicator.GetEIndicatorTypes();
				// Only the first indicator type is checked. When it is a predicted indicator and
				// the view has no data, the cell is set to null without calling any helper.
				if (indicatorTypes.Count > 0 && ModelUtility.IsPredictedIndicator(indicatorTypes[0]) && !selectedView.HasData)
				{
					row.SetCellValue(column.Key, null);
					continue;
				}

				object value = null;
				switch (isIndicator.IntelliscanIndicator.Calc)
				{
					case IntelliscanText.CrossDirection:
					{
						int period;
						string direction;
						double result;
						// The direction column keeps the direction even when GetCrossover returns
						// false, in which case it is Indeterminate; the value and period columns
						// stay null on false.
						GetCrossover(indicatorTypes[0], indicatorTypes[1], out period, out direction, out result);
						value = direction;
						break;
					}
					case IntelliscanText.CrossValue:
					{
						int period;
						string direction;
						double result;
						if (GetCrossover(indicatorTypes[0], indicatorTypes[1], out period, out direction, out result))
							value = result;
						break;
					}
					case IntelliscanText.CrossPeriods:
					{
						int period;
						string direction;
						double result;
						if (GetCrossover(indicatorTypes[0], indicatorTypes[1], out period, out direction, out result))
							value = period;
						break;
					}
					case IntelliscanText.Difference:
						// Difference uses the newest record, period 0; DifferenceChange compares
						// period 0 with period 1.
						value = GetDifference(selectedView.Contract.Market, indicatorTypes[0], indicatorTypes[1], 0);
						break;
					case IntelliscanText.DifferenceChange:
						value = GetDifferenceChange(selectedView.Contract.Market, indicatorTypes[0], indicatorTypes[1], 0, 1);
						break;
					case IntelliscanText.TrendDirection:
						value = GetTrendDirection(indicatorTypes[0]);
						break;
					case IntelliscanText.TrendPeriods:
					{
						string direction;
						value = GetTrendPeriods(indicatorTypes[0], out direction);
						break;
					}
					case IntelliscanText.BandDirection:
					{
						string direction;
						int period;
						GetBandPosition(indicatorTypes[0], indicatorTypes[1], indicatorTypes[2], out direction, out period);
						value = direction;
						break;
					}
					case IntelliscanText.BandPeriods:
					{
						string direction;
						int period;
						if (GetBandPosition(indicatorTypes[0], indicatorTypes[1], indicatorTypes[2], out direction, out period))
							value = period;
						break;
					}
					case IntelliscanText.IndexedValue:
					{
						double result;
						if (GetIndexedValue(indicatorTypes[0], 0, out result))
							value = result;
						break;
					}
					case IntelliscanText.DataValue:
					{
						double result;
						if (GetDataValue(indicatorTypes[0], 0, out result))
							value = result;
						break;
					}
					case IntelliscanText.VolumeValue:
					{
						double result;
						if (GetDataValue(EIndicatorType.Volume, 0, out result))
							value = result;
						break;
					}
					case IntelliscanText.OpenInterestValue:
					{
						double result;
						if (GetDataValue(EIndicatorType.OpenInterest, 0, out result))
							value = result;
						break;
					}
					case IntelliscanText.RangePosition:
						value = GetRangePosition();
						break;
					case IntelliscanText.Exchange:
						value = selectedView.Contract.Market.Exchange.ToString();
						break;
					case IntelliscanText.Market:
						value = selectedView.Contract.Market.ToString();
						break;
					case IntelliscanText.Contract:
						value = selectedView.Contract.ToString();
						break;
					case IntelliscanText.TypicalPriceChange:
						value = GetTypicalPriceChange();
						break;
					case IntelliscanText.AverageChange:
						if (selectedView.HasData)
							value = GetAverageChange();
						break;
					case IntelliscanText.EntryDirection:
						if (selectedView.HasData)
						{
							int direction;
							value = GetEntry(selectedView.Contract.Market, out direction);
						}
						break;
					case IntelliscanText.EntryPeriods:
						if (selectedView.HasData)
							value = GetEntryPeriods(selectedView.Contract.Market);
						break;
					case IntelliscanText.Signal:
						value = GetCurrentSignal();
						break;
					case IntelliscanText.SignalPeriods:
						value = GetSignalPeriods();
						break;
					default:
						throw new ApplicationException(string.Format(UiResources.CyriRaUnableToPerformIntelliscan, isIndicator.IntelliscanIndicator.Name));
				}

				// double.MinValue is the no-value marker throughout the helpers; it becomes null
				// so the cell is blank.
				if (value is double && (double) value == double.MinValue)
					value = null;
				row.SetCellValue(column.Key, value);
			}
			// Ties the row to its view for selection, RemoveView and double-click.
			row.Tag = selectedView;
			return row;
		}

		/// <summary>
		/// Colors each cell by its text and must run right after AddRow, while selectedView is
		/// still set, because the change column reads Momentum. Exchange, market and contract
		/// columns are not colored. Signal text with the negative prefix, Momentum at or below
		/// zero, RangeBelow, and NegativeText or Entry.In prefixes give red, RangePositive gives
		/// green, and other cells get the layout's default color.
		/// </summary>
		private void AddRowDetail(UltraDataRow row)
		{
			foreach (UltraGridColumn column in grid.DisplayLayout.Bands[0].Columns)
			{
				WorkspaceISIndicator isIndicator = column.Tag as WorkspaceISIndicator;
				string calculation = isIndicator.IntelliscanIndicator.Calc;
				if (calculation == IntelliscanText.Exchange || calculation == IntelliscanText.Market || calculation == IntelliscanText.Contract)
					continue;

				// Null cell values become an empty string here, so the prefix checks below do not
				// throw.
				string text = Convert.ToString(row.GetCellValue(column.Key));
				// The grid row is found by the data row's list index, so this works only once
				// AddRow has added the data row to scratchData.
				UltraGridCell cell = grid.Rows.GetRowWithListIndex(row.Index).Cells[column.Key];
				if (calculation == IntelliscanText.Signal)
				{
					if (text.StartsWith(IntelliscanText.SignalNegative))
						cell.Appearance.ForeColor = Color.Red;
				}
				else if (isIndicator.IntelliscanIndicator.Name == IntelliscanText.ChangeIndicatorName)
				{
					double value;
					if (GetRawDataValue(EIndicatorType.Momentum, 0, out value) && value <= 0)
						cell.Appearance.ForeColor = Color.Red;
				}
				else if (calculation == IntelliscanText.RangePosition)
				{
					if (text.StartsWith(IntelliscanText.RangeBelow))
						cell.Appearance.ForeColor = Color.Red;
					else if (text.StartsWith(IntelliscanText.RangePositive))
						cell.Appearance.ForeColor = Color.Green;
				}
				else if (text.StartsWith(IntelliscanText.NegativeText) || text.StartsWith(Entry.In))
				{
					cell.Appearance.ForeColor = Color.Red;
				}
				else
				{
					cell.Appearance.ForeColor = grid.DisplayLayout.Appearance.ForeColor;
				}
			}
		}

		/// <summary>
		/// Flattens a column filter into strings: the logical operator, then a triple per condition
		/// of marker, operand and comparison operator. Column operands are stored by key, other
		/// operands by ToString. Returns null when there are no conditions.
		/// </summary>
		private byte[] FilterConditionsToArray(ColumnFilter filter)
		{
			if (filter.FilterConditions.Count == 0)
				return null;

			// Three slots per condition plus one for the logical operator; for example, two
			// conditions need seven strings.
			string[] values = new string[filter.FilterConditions.Count * 3 + 1];
			values[0] = filter.LogicalOperator.ToString();
			int index = 1;
			foreach (FilterCondition condition in filter.FilterConditions)
			{
				if (condition.CompareValue is UltraGridColumn)
				{
					values[index] = IntelliscanText.ColumnMarker;
					values[index + 1] = (condition.CompareValue as UltraGridColumn).Key;
				}
				else
				{
					values[index] = IntelliscanText.ValueMarker;
					values[index + 1] = condition.CompareValue.ToString();
				}
				values[index + 2] = condition.ComparisionOperator.ToString();
				index += 3;
			}
			using (MemoryStream stream = new MemoryStream())
			{
				// The bytes are stored in the indicator's Filter, and LoadColumnFilter reverses
				// this.
				new BinaryFormatter().Serialize(stream, values);
				return stream.ToArray();
			}
		}

		/// <summary>
		/// Rebuilds a column filter from the indicator's saved bytes. Any failure, such as
		/// unreadable bytes, another serialized type, a missing column or an unknown enum name, is
		/// caught, reported through UI.ShowError with its message, and leaves the filter with no
		/// conditions.
		/// </summary>
		private void LoadColumnFilter(WorkspaceISIndicator isIndicator, ColumnFilter filter)
		{
			filter.ClearFilterConditions();
			try
			{
				string[] values;
				using (MemoryStream stream = new MemoryStream(isIndicator.Filter))
				{
					BinaryFormatter formatter = new BinaryFormatter();
					// The binder limits deserialization to string[].
					formatter.Binder = new FilterBinder();
					values = formatter.Deserialize(stream) as string[];
				}
				// Enum names are parsed back because FilterConditionsToArray stored them through
				// ToString.
				filter.LogicalOperator = (FilterLogicalOperator) Enum.Parse(typeof(FilterLogicalOperator), values[0]);
				for (int i = 1; i < values.Length; i += 3)
				{
					FilterCondition condition = new FilterCondition();
					if (values[i] == IntelliscanText.ColumnMarker)
					{
						// A column operand is found by its key; a missing column throws, so the
						// whole saved filter is discarded.
						UltraGridColumn column = grid.DisplayLayout.Bands[0].Columns[values[i + 1]];
						if (column == null)
							throw new ApplicationException(IntelliscanText.FilterColumnMissing);
						condition.CompareValue = column;
					}
					else
					{
						// Value operands come back as strings, whatever the column type.
						condition.CompareValue = values[i + 1];
					}
					condition.ComparisionOperator = (FilterComparisionOperator) Enum.Parse(typeof(FilterComparisionOperator), values[i + 2]);
					filter.FilterConditions.Add(condition);
				}
			}
			catch (Exception exc)
			{
				UI.ShowError((Form)null, new ApplicationException(string.Format(UiResources.MsgIntelliscanFilterError, exc.Message)));
				filter.ClearFilterConditions();
			}
		}

		/// <summary>
		/// Returns typeof(string[]) only for that exact type name; any other name throws
		/// SerializationException, which LoadColumnFilter catches.
		/// </summary>
		private sealed class FilterBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				if (typeName == typeof(string[]).FullName)
					return typeof(string[]);
				throw new SerializationException(typeName);
			}
		}

		/// <summary>
		/// Lazily yields the view's records from newest to oldest, leaving out substitutes and
		/// stopping at the first record dated before DataFrom; the first skip non-substitute
		/// records are passed over. For example, records A, B (substitute), C, D from newest, with
		/// skip 1, yield C then D. Each call walks the records again.
		/// </summary>
		private IEnumerable<ContractData> GetContractData(int skip)
		{
			int count = 0;
			for (int i = selectedView.Contract.ContractDatas.Count - 1; i >= 0; i--)
			{
				ContractData data = selectedView.Contract.ContractDatas.GetByIndex(i) as ContractData;
				if (data.DataDate < selectedView.DataFrom)
					yield break;
				if (data.IsSubstitute)
					continue;
				count++;
				if (count > skip)
					yield return data;
			}
		}

		/// <summary>
		/// Returns the newest record's GetPIndex value, or null when there is no record or its
		/// PClose is the no-value marker.
		/// </summary>
		private object GetCurrentSignal()
		{
			foreach (ContractData data in GetContractData(0))
			{
				if (data.PClose == double.MinValue)
					break;
				return data.GetPIndex();
			}
			return null;
		}

		/// <summary>
		/// Counts consecutive records from the newest back whose GetPIndex matches the current
		/// signal, starting at 1. It stops at a marker PClose, a different value, or once the count
		/// passes maxPeriod, so the largest result is 101.
		/// </summary>
		private object GetSignalPeriods()
		{
			object signal = GetCurrentSignal();
			if (signal == null)
				return null;

			int periods = 1;
			string value = signal as string;
			foreach (ContractData data in GetContractData(1))
			{
				if (data.PClose == double.MinValue)
					break;
				if (data.GetPIndex() != value)
					break;
				periods++;
				if (periods > maxPeriod)
					break;
			}
			return periods;
		}

		/// <summary>
		/// Compares the newest record's normalized predicted high and low with its actual high and
		/// low: both outside gives RangeExpanding, only the high above gives RangeAbove, only the
		/// low below gives RangeBelow, and otherwise Indeterminate.
		/// </summary>
		private object GetRangePosition()
		{
			ContractData match = null;
			foreach (ContractData data in GetContractData(0))
			{
				match = data;
				break;
			}
			
			if ((match == null) || (match.PHigh == double.MinValue) || (match.PLow == double.MinValue))
				return null;

			double predictedHigh = NormalizeData(EIndicatorType.PHigh, match.PHigh);
			double predictedLow = NormalizeData(EIndicatorType.PLow, match.PLow);
			double high = NormalizeData(EIndicatorType.High, match.HighPrice);
			double low = NormalizeData(EIndicatorType.Low, match.LowPrice);
			if (predictedHigh > high)
			{
				if (predictedLow < low)
					return IntelliscanText.RangeExpanding;
				return IntelliscanText.RangeAbove;
			}
			if (predictedLow < low)
				return IntelliscanText.RangeBelow;
			return Direction.Indeterminate;
		}

		/// <summary>
		/// Percent change of the typical price between the two newest records, rounded to two
		/// places; typical 102 after 100 gives 2.0. Null when there are fewer than two records,
		/// either value is the marker, or the older value is zero.
		/// </summary>
		private object GetTypicalPriceChange()
		{
			ContractData match = null;
			ContractData match2 = null;
			foreach (ContractData data in GetContractData(0))
			{
				if (match == null)
				{
					match = data;
				}
				else if (match2 == null)
				{
					match2 = data;
					break;
				}
			}
			if ((match == null) || (match2 == null))
				return null;
			if (match.GetProp(ECDProp.Typical) == double.MinValue || match2.GetProp(ECDProp.Typical) == double.MinValue || match2.GetProp(ECDProp.Typical) == 0)
				return null;
			return System.Math.Round(100 * (match.GetProp(ECDProp.Typical) - match2.GetProp(ECDProp.Typical)) / match2.GetProp(ECDProp.Typical), 2);
		}

		/// <summary>
		/// Percent change of a close against the average of up to 10 closes, rounded to two places.
		/// A zero close on the newest record moves on to the next one. For example, close 110
		/// against an average of 100 gives 10.0.
		/// </summary>
		private object GetAverageChange()
		{
			ContractData match = null;
			bool latest = true;
			foreach (ContractData data in GetContractData(0))
			{
				if (latest)
				{
					if (data.ClosePrice == 0)
					{
						latest = false;
						continue;
					}
				}
				match = data;
				break;
			}
			
			// With no usable records the average is zero, and null is returned before match is
			// read.
			double prev = GetPreviousClose(10);
			if (prev == 0)
				return null;
			return System.Math.Round(100 * (match.ClosePrice - prev) / prev, 2);
		}

		/// <summary>
		/// Uses the three newest records. For a buy-signal market it compares the second and third
		/// closes and sets direction to 1; otherwise it compares the newest and second closes and
		/// sets direction to 0. Either way the result is Up when the newer close is higher, else
		/// In. Null when there is no data or fewer than three records.
		/// </summary>
		private object GetEntry(Market market, out int direction)
		{
			direction = 0;
			
			if (!selectedView.HasData)
				return null;
			
			ContractData larger = null;
			ContractData middle = null;
			ContractData lower = null;
			foreach (ContractData data in GetContractData(0))
			{
				if (larger == null)
					larger = data;
				else if (middle == null)
				{
					middle = data;
				}
				else if (lower == null)
				{
					lower = data;
					break;
				}
			}
			
			if (larger == null || middle == null || lower == null)
				return null;
			
			if (market.IsBuySignal)
			{
				direction = 1;
				if (middle.ClosePrice > lower.ClosePrice)
					return Entry.Up;
				else
					return Entry.In;
			}
			else
			{
				direction = 0;
				if (larger.ClosePrice > middle.ClosePrice)
					return Entry.Up;
				else
					return Entry.In;
			}
		}

		/// <summary>
		/// Starting at the record GetEntry compared (skip equals direction), it walks older records
		/// while the closes keep extending the entry: for Up each older close must be lower than
		/// the last kept one, for In higher. Equal closes pass without moving the match, and the
		/// walk stops after maxPeriod steps. The result is CountPeriods from the earliest matched
		/// date to the starting record's date, minus one.
		/// </summary>
		private object GetEntryPeriods(Market market)
		{
			int direction;
			object result = GetEntry(market, out direction);
			if (result == null)
				return null;
			
			string newstring = result as string;
			double latest = 0;
			DateTime match = DateTime.MinValue;
			DateTime lastDate = DateTime.MinValue;
			foreach (ContractData data in GetContractData(direction))
			{
				latest = data.ClosePrice;
				match = data.DataDate;
				lastDate = data.DataDate;
				break;
			}
			
			int count = 0;
			foreach (ContractData data2 in GetContractData(direction + 1))
			{
				DateTime d = data2.DataDate;
				double v = data2.ClosePrice;
				
				if (latest > v)
				{
					if (newstring != Entry.Up)
						break;
					latest = v;
					match = d;
				}
				else if (latest < v)
				{
					if (newstring != Entry.In)
						break;
					latest = v;
					match = d;
				}

				if (++count > maxPeriod)
					break;
			}
			
			return GaldaZa.Utility.CountPeriods(match, lastDate) - 1;
		}

		/// <summary>
		/// Averages up to max closes from the newest back, skipping a zero newest close and
		/// stopping at the no-value marker; closes 0, 10, 12, 14 with max 10 give 12. Returns 0
		/// when no close was counted.
		/// </summary>
		private double GetPreviousClose(int max)
		{
			double value = 0;
			double total = 0;
			int closeCount = 0;
			bool first = true;
			foreach (ContractData data in GetContractData(0))
			{
				if (first)
				{
					first = false;
					if (data.ClosePrice == 0)
						continue;
				}
				
				if (data.ClosePrice == double.MinValue)
					break;
				
				total += data.ClosePrice;
				closeCount++;
				if (closeCount >= max)
					break;
			}
			
			if (closeCount != 0)
				value = total / closeCount;
			
			return value;
		}

		/// <summary>
		/// Returns the indicator's normalized computed value for the record reached after skipping
		/// dataIndex records of GetContractData. Returns false when that record has no computed
		/// value, and returns true with result still double.MinValue when no such record exists, so
		/// callers test the marker. Throws when the chart lacks the indicator.
		/// </summary>
		private bool GetDataValue(EIndicatorType indicatorType, int dataIndex, out double result)
		{
			result = double.MinValue;
			if (!selectedView.Chart.ChartIndicators.ContainsKey(indicatorType))
				throw new ApplicationException(string.Format(UiResources.CyriRaIndicatorNotSupported, indicatorType.ToString()));
			
			MarketFact fact = selectedView.Chart.ChartIndicators[indicatorType].MarketFact;
			foreach (ContractData data in GetContractData(dataIndex))
			{
				if (fact.ComputedValues.ContainsKey(data.DataDate))
				{
					result = (double) fact.ComputedValues[data.DataDate];
					result = NormalizeData(indicatorType, result);
					return true;
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Indexes the computed values by position from the end instead of by record date, so
		/// substitutes and DataFrom play no part; with 50 values, dataIndex 0 reads position 49.
		/// False when the position would be negative.
		/// </summary>
		private bool GetIndexedValue(EIndicatorType indicatorType, int dataIndex, out double result)
		{
			result = double.MinValue;
			if (!selectedView.Chart.ChartIndicators.ContainsKey(indicatorType))
				throw new ApplicationException(string.Format(UiResources.CyriRaIndicatorNotSupported, indicatorType.ToString()));
			
			MarketFact fact = selectedView.Chart.ChartIndicators[indicatorType].MarketFact;
			int i = fact.ComputedValues.Count - 1 - dataIndex;
			if (i < 0)
				return false;
			result = (double) fact.ComputedValues.GetByIndex(i);
			result = NormalizeData(indicatorType, result);
			return true;
		}

		/// <summary>
		/// Same lookup as GetDataValue but without normalization. Result is 0 when false is
		/// returned, and double.MinValue with true when no record exists.
		/// </summary>
		private bool GetRawDataValue(EIndicatorType indicatorType, int dataIndex, out double result)
		{
			result = 0;
			if (!selectedView.Chart.ChartIndicators.ContainsKey(indicatorType))
				throw new ApplicationException(string.Format(UiResources.CyriRaIndicatorNotSupported, indicatorType.ToString()));
			
			MarketFact fact = selectedView.Chart.ChartIndicators[indicatorType].MarketFact;
			foreach (ContractData data in GetContractData(dataIndex))
			{
				if (fact.ComputedValues.ContainsKey(data.DataDate))
				{
					result = (double) fact.ComputedValues[data.DataDate];
					return true;
				}
				return false;
			}
			result = double.MinValue;
			return true;
		}

		/// <summary>
		/// Reads both raw values at the same period, converts each through the market's display
		/// value with no indicator, subtracts them, and normalizes the difference as the numerator
		/// indicator. Null when either value is missing or is the marker.
		/// </summary>
		private object GetDifference(Market market, EIndicatorType numeratorIndicatorType, EIndicatorType denominatorIndicatorType, int period)
		{
			double numerator;
			if (!GetRawDataValue(numeratorIndicatorType, period, out numerator))
				return null;
			
			double denominator;
			if (!GetRawDataValue(denominatorIndicatorType, period, out denominator))
				return null;
			
			if (numerator == double.MinValue || denominator == double.MinValue)
				return null;
			
			double currentValue = market.GetDisplayValue(null, numerator);
			double previousValue = market.GetDisplayValue(null, denominator);
			
			double actualValue = currentValue - previousValue;
			
			return NormalizeData(numeratorIndicatorType, actualValue);
		}

		/// <summary>
		/// Percent change between the differences at the two periods, relative to the denominator
		/// indicator's normalized value at the denominator period, rounded to two places;
		/// differences 5 and 3 with a value of 40 give 5.0. Null when either difference is null or
		/// that value is zero.
		/// </summary>
		private object GetDifferenceChange(Market market, EIndicatorType numeratorIndicatorType, EIndicatorType denominatorIndicatorType, int numeratorPeriod, int denominatorPeriod)
		{
			object x = GetDifference(market, numeratorIndicatorType, denominatorIndicatorType, numeratorPeriod);
			object y = GetDifference(market, numeratorIndicatorType, denominatorIndicatorType, denominatorPeriod);
			if (x == null || y == null)
				return null;
			
			double value;
			GetDataValue(denominatorIndicatorType, denominatorPeriod, out value);
			if (value == 0)
				return null;
			
			return System.Math.Round(100 * ((double) x - (double) y) / value, 2);
		}

		/// <summary>
		/// Compares neighbouring values from the newest back, passing over equal pairs, until two
		/// differ: Up when the newer one is larger, else In. Values 5, 5, 4 give Up at the second
		/// pair. Indeterminate on a marker or once wk passes maxPeriod. Both start at 0 so the loop
		/// runs at least once.
		/// </summary>
		private object GetTrendDirection(EIndicatorType indicatorType)
		{
			double value = 0;
			double previousValue = 0;
			int wk = 0;

			while (value == previousValue)
			{
				bool val0 = GetDataValue(indicatorType, wk, out value);
				bool val1 = GetDataValue(indicatorType, ++wk, out previousValue);

				if (value == double.MinValue || previousValue == double.MinValue)
					return Direction.Indeterminate;
				
				if (wk > maxPeriod)
					return Direction.Indeterminate;
			}
			
			if (value > previousValue)
				return Entry.Up;
			else
				return Entry.In;
		}

		/// <summary>
		/// For a set trend, walks older values while they extend it (for Up, each older value lower
		/// than the last kept one), recording that record's date; equal values pass without moving
		/// the match. The k-th record yielded by GetContractData(1) is the same record GetDataValue
		/// reads at index k. The result is CountPeriods from the match to the date of the last
		/// ContractDatas entry, minus one.
		/// </summary>
		private object GetTrendPeriods(EIndicatorType indicatorType, out string result)
		{
			result = GetTrendDirection(indicatorType) as string;
			if (result == Direction.Indeterminate)
				return null;
			
			double currentValue;
			bool val0 = GetDataValue(indicatorType, 0, out currentValue);
			
			DateTime lastDate = (selectedView.Contract.ContractDatas.GetByIndex(selectedView.Contract.ContractDatas.Count - 1) as ContractData).DataDate;
			DateTime match = lastDate;
			int wk = 0;
			foreach (ContractData data in GetContractData(1))
			{
				double valueGT;
				if (GetDataValue(indicatorType, ++wk, out valueGT))
				{
					if (valueGT == double.MinValue)
					{
						break;
					}
					DateTime currentDateGT = data.DataDate;
					
					if (currentValue > valueGT)
					{
						if (result != Entry.Up)
						{
							break;
						}
						else
						{
							currentValue = valueGT;
							match = currentDateGT;
						}
					}
					else if (currentValue < valueGT)
					{
						if (result != Entry.In)
						{
							break;
						}
						else
						{
							currentValue = valueGT;
							match = currentDateGT;
						}
					}
				}
			}

			return GaldaZa.Utility.CountPeriods(match, lastDate) - 1;
		}

		/// <summary>
		/// Takes which of the two indicators is higher at the newest record (or at the first older
		/// record where they differ), then walks older records until the order flips. direction is
		/// the newer side, result is the first indicator's normalized value on the record just
		/// newer than the flip, and period comes from the flip date. With A 10 over B 8, then 9
		/// over 8.5, then 7 under 8, the result is Up with value 9. False on a marker, on no flip,
		/// or when maxPeriod is passed.
		/// </summary>
		private bool GetCrossover(EIndicatorType indicatorType, EIndicatorType secondIndicatorType, out int period, out string direction, out double result)
		{
			period = 0;
			direction = Direction.Indeterminate;
			result = double.MinValue;
			
			double value;
			bool val0 = GetDataValue(indicatorType, 0, out value);
			
			double secondValue;
			bool val1 = GetDataValue(secondIndicatorType, 0, out secondValue);
			
			if (value == double.MinValue || secondValue == double.MinValue)
				return false;
			
			string lastDirection = Direction.Indeterminate;
			if (value > secondValue)
				lastDirection = Entry.Up;
			else if (value < secondValue)
				lastDirection = Entry.In;

			DateTime lastDate = (selectedView.Contract.ContractDatas.GetByIndex(selectedView.Contract.ContractDatas.Count - 1) as ContractData).DataDate;
			DateTime match = DateTime.MinValue;
			// Holds the first indicator's value from the previous, newer record, so on a flip it
			// is the value just before the order changed.
			double countValue = value;

			foreach (ContractData data in GetContractData(1))
			{
				if (++period > maxPeriod)
					return false;
				
				match = data.DataDate;
				countValue = value;
				if (GetDataValue(indicatorType, period, out value))
				{
					if (GetDataValue(secondIndicatorType, period, out secondValue))
					{
						if (value == double.MinValue || secondValue == double.MinValue)
							return false;
						if (value > secondValue)
						{
							if (lastDirection == Entry.In)
							{
								direction = lastDirection;
								break;
							}
							if (lastDirection == Direction.Indeterminate)
								lastDirection = Entry.Up;
						}
						else if (value < secondValue)
						{
							if (lastDirection == Entry.Up)
							{
								direction = lastDirection;
								break;
							}
							if (lastDirection == Direction.Indeterminate)
								lastDirection = Entry.In;
						}
					}
				}
			}

			if (direction == Direction.Indeterminate)
				return false;
			
			result = NormalizeData(indicatorType, countValue);
			period = GaldaZa.Utility.CountPeriods(match, lastDate) - 1;
			
			return true;
		}

		/// <summary>
		/// Scans the last maxPeriod entries from oldest to newest. A non-substitute entry whose
		/// first value is above both others sets Up, below both sets In, and in between leaves the
		/// direction unchanged. fromDate moves only when the direction changes, so it ends at the
		/// start of the latest run. Entries lacking any value, or holding the marker, are skipped.
		/// The period here has no minus one. False when no entry was ever above or below both.
		/// </summary>
		private bool GetBandPosition(EIndicatorType indicatorType, EIndicatorType secondIndicatorType, EIndicatorType thirdIndicatorType, out string direction, out int period)
		{
			MarketFact fact = selectedView.Chart.ChartIndicators[indicatorType].MarketFact;
			MarketFact secondFacts = selectedView.Chart.ChartIndicators[secondIndicatorType].MarketFact;
			MarketFact thirdFacts = selectedView.Chart.ChartIndicators[thirdIndicatorType].MarketFact;
			direction = Direction.Indeterminate;
			period = 0;
			DateTime lastDate = (selectedView.Contract.ContractDatas.GetByIndex(selectedView.Contract.ContractDatas.Count - 1) as ContractData).DataDate;
			DateTime fromDate = DateTime.MinValue;
			for (int wk = maxPeriod; wk > 0; wk--)
			{
				int lastIndex = selectedView.Contract.ContractDatas.Count - wk;
				if (lastIndex >= 0)
				{
					ContractData myData = (ContractData) selectedView.Contract.ContractDatas.GetByIndex(lastIndex);
					if (fact.ComputedValues.ContainsKey(myData.DataDate)
						&& secondFacts.ComputedValues.ContainsKey(myData.DataDate)
						&& thirdFacts.ComputedValues.ContainsKey(myData.DataDate))
					{
						double result0 = (double) fact.ComputedValues[myData.DataDate];
						double result1 = (double) secondFacts.ComputedValues[myData.DataDate];
						double result2 = (double) thirdFacts.ComputedValues[myData.DataDate];
						if (result0 == double.MinValue || result1 == double.MinValue || result2 == double.MinValue)
						{
							continue;
						}
						result0 = NormalizeData(indicatorType, result0);
						result1 = NormalizeData(secondIndicatorType, result1);
						result2 = NormalizeData(thirdIndicatorType, result2);

						if (!myData.IsSubstitute)
						{
							if (result0 > result1 && result0 > result2)
							{
								if (direction != Entry.Up)
								{
									direction = Entry.Up;
									fromDate = myData.DataDate;
								}
							}
							else if (result0 < result1 && result0 < result2)
							{
								if (direction != Entry.In)
								{
									direction = Entry.In;
									fromDate = myData.DataDate;
								}
							}
						}
					}
				}
			}
			
			if (fromDate != DateTime.MinValue)
			{
				period = GaldaZa.Utility.CountPeriods(fromDate, lastDate);
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Converts a raw value to its display value through the market, using the chart's
		/// indicator; selectedView must be set and its chart must contain the indicator.
		/// </summary>
		private double NormalizeData(EIndicatorType indicatorType, double value)
		{
			ChartIndicator chart = selectedView.Chart.ChartIndicators[indicatorType];
			return selectedView.Contract.Market.GetDisplayValue(chart.Indicator, value);
		}

		private void EnableIgnoreUpdate()
		{
			object obj = ignoreUpdate;
			lock (obj)
				ignoreUpdate = false;
		}

		/// <summary>
		/// Test-and-set: claims the flag and returns true when it is free; returns false when it is
		/// already claimed, and the caller then does nothing.
		/// </summary>
		private bool CheckIgnoreUpdate()
		{
			object obj = ignoreUpdate;
			lock (obj)
			{
				if ((bool) ignoreUpdate)
					return false;
				ignoreUpdate = true;
				return true;
			}
		}

		/// <summary>
		/// Read-only check used by grid event handlers to skip write-back while a load or
		/// activation holds the flag.
		/// </summary>
		private bool IsIgnoringUpdate()
		{
			object obj = ignoreUpdate;
			lock (obj)
				return (bool) ignoreUpdate;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the grid with row filtering across all rows, multi-column sort on header click, a
		/// hidden group-by box and no add or delete. It binds the grid to scratchData, wires the
		/// grid events and the Properties and Save menu clicks, and hooks Load to
		/// IntelliscanControl_Load.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (IntelliscanControl));
			this.grid = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.gridContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuProperties = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSaveWS = new System.Windows.Forms.ToolStripMenuItem();
			this.scratchData = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			((System.ComponentModel.ISupportInitialize) (this.grid)).BeginInit();
			this.gridContextMenu.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) (this.scratchData)).BeginInit();
			this.SuspendLayout();
			// 
			// grid
			// 
			grid.ContextMenuStrip = gridContextMenu;
			grid.DataSource = scratchData;
			appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			grid.DisplayLayout.Appearance = appearance1;
			ultraGridBand1.Override.FilterOperandDropDownItems = Infragistics.Win.UltraWinGrid.FilterOperandDropDownItems.CellValues | Infragistics.Win.UltraWinGrid.FilterOperandDropDownItems.Blanks | Infragistics.Win.UltraWinGrid.FilterOperandDropDownItems.NonBlanks;
			grid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			grid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			grid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance2.BorderColor = System.Drawing.SystemColors.Window;
			grid.DisplayLayout.GroupByBox.Appearance = appearance2;
			appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
			grid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
			grid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			grid.DisplayLayout.GroupByBox.Hidden = true;
			appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance4.BackColor2 = System.Drawing.SystemColors.Control;
			appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
			grid.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
			grid.DisplayLayout.MaxColScrollRegions = 1;
			grid.DisplayLayout.MaxRowScrollRegions = 1;
			grid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			grid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			grid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
			grid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
			grid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
			appearance5.BackColor = System.Drawing.SystemColors.Window;
			grid.DisplayLayout.Override.CardAreaAppearance = appearance5;
			appearance6.BorderColor = System.Drawing.Color.Silver;
			appearance6.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			grid.DisplayLayout.Override.CellAppearance = appearance6;
			grid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
			grid.DisplayLayout.Override.CellPadding = 0;
			grid.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
			appearance7.BackColor = System.Drawing.SystemColors.Control;
			appearance7.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance7.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance7.BorderColor = System.Drawing.SystemColors.Window;
			grid.DisplayLayout.Override.GroupByRowAppearance = appearance7;
			appearance8.TextHAlignAsString = "Center";
			grid.DisplayLayout.Override.HeaderAppearance = appearance8;
			grid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			appearance9.BackColor = System.Drawing.SystemColors.Window;
			appearance9.BorderColor = System.Drawing.Color.Silver;
			grid.DisplayLayout.Override.RowAppearance = appearance9;
			grid.DisplayLayout.Override.RowFilterMode = Infragistics.Win.UltraWinGrid.RowFilterMode.AllRowsInBand;
			grid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			grid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
			grid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
			grid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.Single;
			grid.DisplayLayout.Override.SelectTypeGroupByRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			grid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			appearance10.BackColor = System.Drawing.SystemColors.ControlLight;
			grid.DisplayLayout.Override.TemplateAddRowAppearance = appearance10;
			grid.DisplayLayout.Override.WrapHeaderText = Infragistics.Win.DefaultableBoolean.True;
			grid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			grid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			grid.DisplayLayout.UseFixedHeaders = true;
			grid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
			grid.Dock = System.Windows.Forms.DockStyle.Fill;
			grid.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			helpProvider.SetHelpKeyword(grid, UiResources.DesktopStatusBlank);
			grid.Location = new System.Drawing.Point(0, 0);
			grid.Name = "grid";
			helpProvider.SetShowHelp(grid, false);
			grid.Size = new System.Drawing.Size(792, 598);
			grid.TabIndex = 2;
			grid.Text = IntelliscanText.GridText;
			grid.DoubleClick += new System.EventHandler(grid_DoubleClick);
			grid.BeforeEnterEditMode += new System.ComponentModel.CancelEventHandler(grid_BeforeEnterEditMode);
			grid.AfterSortChange += new Infragistics.Win.UltraWinGrid.BandEventHandler(grid_AfterSortChange);
			grid.AfterColPosChanged += new Infragistics.Win.UltraWinGrid.AfterColPosChangedEventHandler(grid_AfterColPosChanged);
			grid.AfterRowFilterChanged += new Infragistics.Win.UltraWinGrid.AfterRowFilterChangedEventHandler(grid_AfterRowFilterChanged);
			grid.BeforeRowFilterDropDownPopulate += new Infragistics.Win.UltraWinGrid.BeforeRowFilterDropDownPopulateEventHandler(grid_BeforeRowFilterDropDownPopulate);
			grid.BeforeCustomRowFilterDialog += new Infragistics.Win.UltraWinGrid.BeforeCustomRowFilterDialogEventHandler(grid_BeforeCustomRowFilterDialog);
			grid.AfterRowActivate += new System.EventHandler(grid_AfterRowActivate);
			// 
			// gridContextMenu
			// 
			gridContextMenu.ForeColor = System.Drawing.Color.FromArgb(0, 21, 110);
			gridContextMenu.ImageScalingSize = new System.Drawing.Size(24, 24);
			gridContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[]{menuProperties, menuSaveWS});
			gridContextMenu.Name = "gridContextMenu";
			gridContextMenu.Size = new System.Drawing.Size(148, 64);
			// 
			// menuProperties
			// 
			menuProperties.ForeColor = System.Drawing.Color.FromArgb(0, 21, 110);
			menuProperties.Image = UiResources.Configuration_1;
			menuProperties.Name = "menuProperties";
			menuProperties.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O;
			menuProperties.Size = new System.Drawing.Size(147, 30);
			menuProperties.Text = IntelliscanText.MenuPropertiesText;
			menuProperties.Click += new System.EventHandler(menuProperties_Click);
			// 
			// menuSaveWS
			// 
			menuSaveWS.ForeColor = System.Drawing.Color.FromArgb(0, 21, 110);
			menuSaveWS.Image = (System.Drawing.Image) resources.GetObject("menuSaveWS.Image");
			menuSaveWS.Name = "menuSaveWS";
			menuSaveWS.Size = new System.Drawing.Size(147, 30);
			menuSaveWS.Text = IntelliscanText.MenuSaveWorkspaceText;
			menuSaveWS.Click += new System.EventHandler(menuSaveWS_Click);
			// 
			// scratchData
			// 
			scratchData.Band.AllowAdd = Infragistics.Win.DefaultableBoolean.False;
			scratchData.Band.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			// 
			// IntelliscanControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			ContextMenuStrip = gridContextMenu;
			this.Controls.Add(this.grid);
			this.DoubleBuffered = true;
			helpProvider.SetHelpKeyword(this, IntelliscanText.HelpKeyword);
			helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.KeywordIndex);
			Name = "IntelliscanControl";
			helpProvider.SetShowHelp(this, true);
			this.Size = new System.Drawing.Size(792, 598);
			Load += new System.EventHandler(IntelliscanControl_Load);
			((System.ComponentModel.ISupportInitialize) (this.grid)).EndInit();
			this.gridContextMenu.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize) (this.scratchData)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
