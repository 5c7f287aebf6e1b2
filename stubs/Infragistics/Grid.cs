// Stand-in for Infragistics UltraWinGrid, part 2: UltraGrid on a Windows Forms DataGridView in virtual mode, showing
// an UltraDataSource; header click sorts, header right click offers row filters, and the grid raises the events the
// program handles. Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDataSource;

namespace Infragistics.Win.UltraWinGrid
{
	public class AfterColPosChangedEventArgs : EventArgs
	{
		internal AfterColPosChangedEventArgs(PosChanged posChanged, ColumnHeader[] columnHeaders)
		{
			PosChanged = posChanged;
			ColumnHeaders = columnHeaders;
		}

		public PosChanged PosChanged { get; private set; }

		public ColumnHeader[] ColumnHeaders { get; private set; }
	}

	public class BandEventArgs : EventArgs
	{
		internal BandEventArgs(UltraGridBand band)
		{
			Band = band;
		}

		public UltraGridBand Band { get; private set; }
	}

	public class AfterSelectChangeEventArgs : EventArgs
	{
	}

	public class CancelablePrintEventArgs : CancelEventArgs
	{
		internal CancelablePrintEventArgs(UltraGridLayout printLayout)
		{
			PrintLayout = printLayout;
		}

		public UltraGridLayout PrintLayout { get; private set; }
	}

	public class BeforeRowFilterDropDownPopulateEventArgs : EventArgs
	{
		internal BeforeRowFilterDropDownPopulateEventArgs(UltraGridColumn column, ValueList valueList)
		{
			Column = column;
			ValueList = valueList;
		}

		public UltraGridColumn Column { get; private set; }

		public ValueList ValueList { get; private set; }
	}

	public class BeforeCustomRowFilterDialogEventArgs : EventArgs
	{
		internal BeforeCustomRowFilterDialogEventArgs(Form dialog)
		{
			Dialog = dialog;
		}

		public Form Dialog { get; private set; }
	}

	public class AfterRowFilterChangedEventArgs : EventArgs
	{
		internal AfterRowFilterChangedEventArgs(UltraGridColumn column, ColumnFilter newColumnFilter)
		{
			Column = column;
			NewColumnFilter = newColumnFilter;
		}

		public UltraGridColumn Column { get; private set; }

		public ColumnFilter NewColumnFilter { get; private set; }
	}

	public delegate void AfterColPosChangedEventHandler(object sender, AfterColPosChangedEventArgs e);

	public delegate void BandEventHandler(object sender, BandEventArgs e);

	public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);

	public delegate void InitializePrintEventHandler(object sender, CancelablePrintEventArgs e);

	public delegate void BeforeRowFilterDropDownPopulateEventHandler(object sender, BeforeRowFilterDropDownPopulateEventArgs e);

	public delegate void BeforeCustomRowFilterDialogEventHandler(object sender, BeforeCustomRowFilterDialogEventArgs e);

	public delegate void AfterRowFilterChangedEventHandler(object sender, AfterRowFilterChangedEventArgs e);

	public class SelectedRowsCollection
	{
		private readonly UltraGrid grid;

		internal SelectedRowsCollection(UltraGrid grid)
		{
			this.grid = grid;
		}

		public void Clear()
		{
			grid.ClearSelection();
		}
	}

	public class GridSelection
	{
		internal GridSelection(UltraGrid grid)
		{
			Rows = new SelectedRowsCollection(grid);
		}

		public SelectedRowsCollection Rows { get; private set; }
	}

	public class RowScrollRegion
	{
		private readonly UltraGrid grid;

		internal RowScrollRegion(UltraGrid grid)
		{
			this.grid = grid;
		}

		public void Scroll(RowScrollAction action)
		{
			if (grid.RowCount > 0)
			{
				grid.FirstDisplayedScrollingRowIndex = 0;
			}
		}

		public void ScrollRowIntoView(UltraGridRow row)
		{
			int at = row == null ? -1 : grid.Rows.Shown.IndexOf(row);
			if (at >= 0 && !grid.IsRowOnScreen(at))
			{
				grid.FirstDisplayedScrollingRowIndex = at;
			}
		}
	}

	public class UltraGrid : DataGridView, ISupportInitialize
	{
		private const string AllItem = "(All)";
		private const string CustomItem = "(Custom)";
		private readonly UltraGridLayout layout;
		private readonly RowsCollection rows = new RowsCollection();
		private readonly GridSelection selected;
		private readonly RowScrollRegion scrollRegion;
		private UltraDataSource source;
		private int syncing;
		private UltraGridRow lastActive;

		public UltraGrid()
		{
			layout = new UltraGridLayout(this);
			selected = new GridSelection(this);
			scrollRegion = new RowScrollRegion(this);
			VirtualMode = true;
			ReadOnly = true;
			AllowUserToAddRows = false;
			AllowUserToDeleteRows = false;
			AllowUserToOrderColumns = true;
			SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			MultiSelect = false;
			RowHeadersVisible = false;
			AutoGenerateColumns = false;
			BackgroundColor = SystemColors.Window;
		}

		public event AfterColPosChangedEventHandler AfterColPosChanged;

		public event BandEventHandler AfterSortChange;

		public event AfterSelectChangeEventHandler AfterSelectChange;

		public event InitializePrintEventHandler InitializePrint;

		public event AfterRowFilterChangedEventHandler AfterRowFilterChanged;

		public event BeforeRowFilterDropDownPopulateEventHandler BeforeRowFilterDropDownPopulate;

		public event BeforeCustomRowFilterDialogEventHandler BeforeCustomRowFilterDialog;

		public event CancelEventHandler BeforeEnterEditMode;

		public event EventHandler AfterRowActivate;

		/// <summary>An UltraDataSource.</summary>
		public new object DataSource
		{
			get { return source; }
			set
			{
				if (source != null)
				{
					source.ColumnsChanged -= OnSourceColumnsChanged;
					source.RowsChanged -= OnSourceRowsChanged;
				}
				source = value as UltraDataSource;
				if (source != null)
				{
					source.ColumnsChanged += OnSourceColumnsChanged;
					source.RowsChanged += OnSourceRowsChanged;
				}
				SyncColumns();
			}
		}

		public UltraGridLayout DisplayLayout
		{
			get { return layout; }
		}

		public new RowsCollection Rows
		{
			get { return rows; }
		}

		public GridSelection Selected
		{
			get { return selected; }
		}

		public RowScrollRegion ActiveRowScrollRegion
		{
			get { return scrollRegion; }
		}

		/// <summary>The row with the current cell; null clears it.</summary>
		public UltraGridRow ActiveRow
		{
			get
			{
				DataGridViewCell cell = CurrentCell;
				return cell != null && cell.RowIndex >= 0 && cell.RowIndex < rows.Shown.Count ? rows.Shown[cell.RowIndex] : null;
			}
			set
			{
				if (value == null)
				{
					CurrentCell = null;
					return;
				}
				int at = rows.Shown.IndexOf(value);
				DataGridViewColumn first = DisplayOrder().Find(c => c.Visible);
				if (at >= 0 && first != null)
				{
					CurrentCell = base.Rows[at].Cells[first.Index];
				}
				CheckActiveRow();
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public void BeginUpdate()
		{
			SuspendLayout();
		}

		public void EndUpdate()
		{
			ResumeLayout();
			Invalidate();
		}

		/// <summary>Forgets column settings, sorting and filters and shows the data source's columns afresh.</summary>
		public void ResetDisplayLayout()
		{
			UltraGridBand band = layout.FirstBand();
			band.SortedColumns.List.Clear();
			band.SortedColumns.Descending.Clear();
			band.ColumnFilters.Clear();
			band.Columns.List.Clear();
			SyncColumns();
		}

		internal UltraDataColumn DataColumnOf(UltraGridColumn column)
		{
			return source == null ? null : source.Band.Columns.Find(column.Key);
		}

		internal bool IsRowSelected(UltraGridRow row)
		{
			int at = rows.Shown.IndexOf(row);
			return at >= 0 && at < RowCount && base.Rows[at].Selected;
		}

		internal void SelectRow(UltraGridRow row, bool value)
		{
			int at = rows.Shown.IndexOf(row);
			if (at >= 0 && at < RowCount)
			{
				base.Rows[at].Selected = value;
			}
		}

		internal bool IsRowOnScreen(int at)
		{
			int first = FirstDisplayedScrollingRowIndex;
			return first >= 0 && at >= first && at < first + DisplayedRowCount(false);
		}

		/// <summary>One grid column per data source column, in the data source's order.</summary>
		internal void SyncColumns()
		{
			UltraGridBand band = layout.FirstBand();
			List<UltraGridColumn> kept = new List<UltraGridColumn>();
			if (source != null)
			{
				foreach (UltraDataColumn dataColumn in source.Band.Columns.List)
				{
					UltraGridColumn column = band.Columns.List.Find(c => c.Key == KeyOf(dataColumn));
					if (column == null)
					{
						column = new UltraGridColumn(band, KeyOf(dataColumn), dataColumn.DataType);
					}
					kept.Add(column);
				}
			}
			band.Columns.List.Clear();
			band.Columns.List.AddRange(kept);
			syncing++;
			try
			{
				// Mono keeps its first shown column when the columns go, and a paint of fewer columns then reads past
				// them: the scroll goes back to the first column while the old ones are there (a resize reads the bar).
				HorizontalScrollBar.Value = 0;
				OnResize(EventArgs.Empty);
				Columns.Clear();
				foreach (UltraGridColumn column in kept)
				{
					DataGridViewTextBoxColumn viewColumn = new DataGridViewTextBoxColumn();
					viewColumn.Name = column.Key;
					viewColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
					viewColumn.Width = column.StoredWidth;
					column.ViewColumn = viewColumn;
					Columns.Add(viewColumn);
				}
				foreach (UltraGridColumn column in kept)
				{
					SyncViewColumn(column);
				}
				ApplyPositions();
			}
			finally
			{
				syncing--;
			}
			RefreshRows();
		}

		/// <summary>Puts a column at a place among the shown columns; the others shift.</summary>
		internal void MoveColumn(UltraGridColumn column, int position)
		{
			if (column.ViewColumn == null || column.ViewColumn.DataGridView != this)
			{
				return;
			}
			List<DataGridViewColumn> order = DisplayOrder();
			order.Remove(column.ViewColumn);
			order.Insert(Math.Min(Math.Max(position, 0), order.Count), column.ViewColumn);
			Reorder(order);
		}

		/// <summary>Orders the shown columns by their kept positions.</summary>
		internal void ApplyPositions()
		{
			List<UltraGridColumn> ordered = layout.FirstBand().Columns.List.FindAll(c => c.ViewColumn != null && c.ViewColumn.DataGridView == this);
			ordered.Sort((a, b) => a.Header.StoredPosition != b.Header.StoredPosition ? a.Header.StoredPosition.CompareTo(b.Header.StoredPosition) : a.Index.CompareTo(b.Index));
			Reorder(ordered.ConvertAll(c => c.ViewColumn));
		}

		private List<DataGridViewColumn> DisplayOrder()
		{
			List<DataGridViewColumn> order = new List<DataGridViewColumn>();
			foreach (DataGridViewColumn viewColumn in Columns)
			{
				order.Add(viewColumn);
			}
			order.Sort((a, b) => a.DisplayIndex.CompareTo(b.DisplayIndex));
			return order;
		}

		/// <summary>Moves each column to the end in turn, which leaves them in the given order on .NET and on Mono
		/// (Mono does not shift the other columns when a DisplayIndex is set, so it is given one past the end).</summary>
		private void Reorder(List<DataGridViewColumn> order)
		{
			bool mono = Type.GetType("Mono.Runtime") != null;
			syncing++;
			try
			{
				foreach (DataGridViewColumn viewColumn in order)
				{
					viewColumn.DisplayIndex = mono ? Columns.Count : Columns.Count - 1;
				}
				foreach (UltraGridColumn column in layout.FirstBand().Columns.List)
				{
					if (column.ViewColumn != null && column.ViewColumn.DataGridView == this)
					{
						column.Header.StoredPosition = column.ViewColumn.DisplayIndex;
					}
				}
			}
			finally
			{
				syncing--;
			}
			Invalidate();
		}

		/// <summary>Puts a column's settings on its DataGridView column.</summary>
		internal void SyncViewColumn(UltraGridColumn column)
		{
			DataGridViewColumn viewColumn = column.ViewColumn;
			if (viewColumn == null || viewColumn.DataGridView != this)
			{
				return;
			}
			syncing++;
			try
			{
				viewColumn.HeaderText = column.Header.Caption;
				viewColumn.ToolTipText = column.Header.ToolTipText ?? string.Empty;
				viewColumn.Visible = !column.Hidden;
				viewColumn.Width = Math.Max(viewColumn.MinimumWidth, column.StoredWidth);
				viewColumn.Frozen = column.Header.Fixed && layout.UseFixedHeaders;
				Appearance cellAppearance = column.CellAppearanceIfAny;
				if (cellAppearance != null)
				{
					if (cellAppearance.TextHAlign == HAlign.Right)
					{
						viewColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
					}
					else if (cellAppearance.TextHAlign == HAlign.Center)
					{
						viewColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
					}
					if (!cellAppearance.ForeColor.IsEmpty)
					{
						viewColumn.DefaultCellStyle.ForeColor = cellAppearance.ForeColor;
					}
				}
				Appearance headerAppearance = column.Header.AppearanceIfAny;
				if (headerAppearance != null && !headerAppearance.BackColor.IsEmpty)
				{
					viewColumn.HeaderCell.Style.BackColor = headerAppearance.BackColor;
				}
				SortIndicator indicator = column.SortIndicator;
				viewColumn.HeaderCell.SortGlyphDirection = indicator == SortIndicator.Ascending ? SortOrder.Ascending
					: indicator == SortIndicator.Descending ? SortOrder.Descending : SortOrder.None;
			}
			finally
			{
				syncing--;
			}
		}

		/// <summary>Makes the rows from the data source, sorts and filters them and shows the result.</summary>
		internal void RefreshRows()
		{
			UltraGridBand band = layout.FirstBand();
			Dictionary<UltraDataRow, UltraGridRow> old = new Dictionary<UltraDataRow, UltraGridRow>();
			foreach (UltraGridRow row in rows.ByListIndex)
			{
				old[row.DataRow] = row;
			}
			List<UltraGridRow> byList = new List<UltraGridRow>();
			if (source != null)
			{
				foreach (UltraDataRow dataRow in source.Rows.List)
				{
					UltraGridRow row;
					if (!old.TryGetValue(dataRow, out row))
					{
						row = new UltraGridRow(this, dataRow);
					}
					byList.Add(row);
				}
			}
			rows.ByListIndex = byList;
			List<UltraGridRow> sorted = new List<UltraGridRow>(byList);
			if (band.SortedColumns.Count > 0)
			{
				SortRows(sorted, band);
			}
			for (int i = 0; i < sorted.Count; i++)
			{
				sorted[i].Index = i;
			}
			rows.List = sorted;
			rows.Shown = sorted.FindAll(r => band.ColumnFilters.Matches(r));
			syncing++;
			try
			{
				RowCount = 0;
				if (Columns.Count > 0)
				{
					RowCount = rows.Shown.Count;
				}
				foreach (UltraGridColumn column in band.Columns.List)
				{
					SyncViewColumn(column);
				}
			}
			finally
			{
				syncing--;
			}
			Invalidate();
		}

		internal void ApplyLayoutAppearance()
		{
			Appearance appearance = layout.Appearance;
			if (appearance == null)
			{
				return;
			}
			if (!appearance.BackColor.IsEmpty && appearance.BackColor.A == 255)
			{
				DefaultCellStyle.BackColor = appearance.BackColor;
				BackgroundColor = appearance.BackColor;
			}
			if (!appearance.ForeColor.IsEmpty)
			{
				DefaultCellStyle.ForeColor = appearance.ForeColor;
			}
			Font font = appearance.FontData.Resolve(Font);
			if (font != null && !font.Equals(DefaultCellStyle.Font))
			{
				DefaultCellStyle.Font = font;
			}
			Invalidate();
		}

		/// <summary>Widens or narrows a column to its header and (for VisibleRows) the shown cells' text.</summary>
		internal void AutoSizeColumn(UltraGridColumn column, PerformAutoSizeType autoSizeType, bool includeHeader)
		{
			if (column.ViewColumn == null || column.ViewColumn.DataGridView != this)
			{
				return;
			}
			Font font = DefaultCellStyle.Font ?? Font;
			int width = includeHeader || autoSizeType == PerformAutoSizeType.None ? TextRenderer.MeasureText(column.Header.Caption, ColumnHeadersDefaultCellStyle.Font ?? Font).Width + 24 : 0;
			if (autoSizeType == PerformAutoSizeType.VisibleRows)
			{
				int first = RowCount > 0 ? Math.Max(0, FirstDisplayedScrollingRowIndex) : 0;
				int count = Math.Max(DisplayedRowCount(true), Math.Min(RowCount, 40));
				for (int i = first; i < Math.Min(rows.Shown.Count, first + count); i++)
				{
					string text = column.FormatValue(rows.Shown[i].Cells.Of(column).Value);
					width = Math.Max(width, TextRenderer.MeasureText(text, font).Width + 8);
				}
			}
			column.Width = Math.Max(column.ViewColumn.MinimumWidth, width);
		}

		/// <summary>Sorted by the band's sort columns, each with its comparer of cells or by value.</summary>
		private static void SortRows(List<UltraGridRow> list, UltraGridBand band)
		{
			List<UltraGridColumn> columns = new List<UltraGridColumn>(band.SortedColumns.List);
			List<bool> descending = new List<bool>(band.SortedColumns.Descending);
			Comparison<UltraGridRow> comparison = (x, y) =>
			{
				for (int i = 0; i < columns.Count; i++)
				{
					UltraGridCell a = x.Cells.Of(columns[i]);
					UltraGridCell b = y.Cells.Of(columns[i]);
					int result = columns[i].SortComparer != null ? columns[i].SortComparer.Compare(a, b) : CompareValues(a.Value, b.Value);
					if (result != 0)
					{
						return descending[i] ? -result : result;
					}
				}
				return x.DataRow.Index.CompareTo(y.DataRow.Index);
			};
			list.Sort(comparison);
		}

		private static int CompareValues(object a, object b)
		{
			if (a == null || b == null)
			{
				return a == null ? (b == null ? 0 : -1) : 1;
			}
			double x;
			double y;
			if (FilterCondition.ToNumber(a, out x) && FilterCondition.ToNumber(b, out y))
			{
				return x.CompareTo(y);
			}
			IComparable comparable = a as IComparable;
			if (comparable != null && a.GetType() == b.GetType())
			{
				return comparable.CompareTo(b);
			}
			return string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCulture);
		}

		private static string KeyOf(UltraDataColumn dataColumn)
		{
			return dataColumn.Key;
		}

		private void OnSourceColumnsChanged(object sender, EventArgs e)
		{
			SyncColumns();
		}

		private void OnSourceRowsChanged(object sender, EventArgs e)
		{
			RefreshRows();
		}

		private UltraGridColumn ColumnAt(int viewIndex)
		{
			if (viewIndex < 0 || viewIndex >= Columns.Count)
			{
				return null;
			}
			DataGridViewColumn viewColumn = Columns[viewIndex];
			return layout.FirstBand().Columns.List.Find(c => c.ViewColumn == viewColumn);
		}

		protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
		{
			base.OnCellValueNeeded(e);
			UltraGridColumn column = ColumnAt(e.ColumnIndex);
			if (column != null && e.RowIndex >= 0 && e.RowIndex < rows.Shown.Count)
			{
				e.Value = column.FormatValue(rows.Shown[e.RowIndex].Cells.Of(column).Value);
			}
		}

		protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
		{
			base.OnCellFormatting(e);
			UltraGridColumn column = ColumnAt(e.ColumnIndex);
			if (column == null || e.RowIndex < 0 || e.RowIndex >= rows.Shown.Count)
			{
				return;
			}
			UltraGridCell cell = rows.Shown[e.RowIndex].Cells.IfAny(column);
			Appearance appearance = cell == null ? null : cell.AppearanceIfAny;
			if (appearance != null)
			{
				if (!appearance.BackColor.IsEmpty && appearance.BackColor.A == 255)
				{
					e.CellStyle.BackColor = appearance.BackColor;
				}
				if (!appearance.ForeColor.IsEmpty)
				{
					e.CellStyle.ForeColor = appearance.ForeColor;
				}
			}
		}

		protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
		{
			base.OnCellBeginEdit(e);
			CancelEventArgs args = new CancelEventArgs();
			BeforeEnterEditMode?.Invoke(this, args);
			e.Cancel = e.Cancel || args.Cancel;
		}

		protected override void OnCurrentCellChanged(EventArgs e)
		{
			base.OnCurrentCellChanged(e);
			CheckActiveRow();
		}

		/// <summary>Raises AfterRowActivate when the current row is another one than last time.</summary>
		private void CheckActiveRow()
		{
			UltraGridRow active = ActiveRow;
			if (active != lastActive)
			{
				lastActive = active;
				if (syncing == 0 && active != null)
				{
					AfterRowActivate?.Invoke(this, EventArgs.Empty);
				}
			}
		}

		protected override void OnSelectionChanged(EventArgs e)
		{
			base.OnSelectionChanged(e);
			CheckActiveRow();
			if (syncing == 0)
			{
				AfterSelectChange?.Invoke(this, new AfterSelectChangeEventArgs());
			}
		}

		protected override void OnColumnDisplayIndexChanged(DataGridViewColumnEventArgs e)
		{
			base.OnColumnDisplayIndexChanged(e);
			UltraGridColumn column = ColumnAt(e.Column.Index);
			if (syncing == 0 && column != null)
			{
				foreach (UltraGridColumn each in layout.FirstBand().Columns.List)
				{
					if (each.ViewColumn != null)
					{
						each.Header.StoredPosition = each.ViewColumn.DisplayIndex;
					}
				}
				AfterColPosChanged?.Invoke(this, new AfterColPosChangedEventArgs(PosChanged.Moved, new ColumnHeader[] { column.Header }));
			}
		}

		protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
		{
			base.OnColumnWidthChanged(e);
			UltraGridColumn column = ColumnAt(e.Column.Index);
			if (column != null)
			{
				column.StoredWidth = e.Column.Width;
			}
			if (syncing == 0 && column != null)
			{
				AfterColPosChanged?.Invoke(this, new AfterColPosChangedEventArgs(PosChanged.Sized, new ColumnHeader[] { column.Header }));
			}
		}

		protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
		{
			base.OnColumnHeaderMouseClick(e);
			UltraGridColumn column = ColumnAt(e.ColumnIndex);
			if (column == null)
			{
				return;
			}
			if (e.Button == MouseButtons.Right)
			{
				if (column.Band.AllowsFiltering(column))
				{
					ShowFilterMenu(column, PointToClient(Cursor.Position));
				}
				return;
			}
			if (e.Button != MouseButtons.Left)
			{
				return;
			}
			SortedColumnsCollection sorted = column.Band.SortedColumns;
			SortIndicator next = column.SortIndicator == SortIndicator.Ascending ? SortIndicator.Descending : SortIndicator.Ascending;
			bool multi = layout.Override.HeaderClickAction == HeaderClickAction.SortMulti && (ModifierKeys & Keys.Control) == Keys.Control;
			if (!multi)
			{
				sorted.List.Clear();
				sorted.Descending.Clear();
			}
			sorted.Set(column, next);
			AfterSortChange?.Invoke(this, new BandEventArgs(column.Band));
		}

		private void ShowFilterMenu(UltraGridColumn column, Point location)
		{
			ValueList valueList = new ValueList();
			valueList.ValueListItems.Add(new ValueListItem(AllItem, AllItem));
			valueList.ValueListItems.Add(new ValueListItem(CustomItem, CustomItem));
			List<string> seen = new List<string>();
			foreach (UltraGridRow row in rows.List)
			{
				string text = column.FormatValue(row.Cells.Of(column).Value);
				if (!seen.Contains(text) && seen.Count < 200)
				{
					seen.Add(text);
				}
			}
			seen.Sort(StringComparer.CurrentCulture);
			foreach (string text in seen)
			{
				valueList.ValueListItems.Add(new ValueListItem(text, text));
			}
			BeforeRowFilterDropDownPopulate?.Invoke(this, new BeforeRowFilterDropDownPopulateEventArgs(column, valueList));
			ContextMenuStrip menu = new ContextMenuStrip();
			foreach (ValueListItem item in valueList.ValueListItems)
			{
				ValueListItem chosen = item;
				menu.Items.Add(item.DisplayText, null, (s, e) => OnFilterItemChosen(column, chosen));
			}
			menu.Closed += (s, e) => BeginInvoke(new MethodInvoker(menu.Dispose));
			menu.Show(this, location);
		}

		private void OnFilterItemChosen(UltraGridColumn column, ValueListItem item)
		{
			ColumnFilter filter = column.Band.ColumnFilters.Of(column);
			if (Equals(item.DataValue, AllItem))
			{
				filter.ClearFilterConditions();
			}
			else if (Equals(item.DataValue, CustomItem))
			{
				FilterCondition condition = AskCustomCondition(column);
				if (condition == null)
				{
					return;
				}
				filter.ClearFilterConditions();
				filter.FilterConditions.Add(condition);
			}
			else
			{
				filter.ClearFilterConditions();
				FilterCondition condition = new FilterCondition();
				condition.ComparisionOperator = FilterComparisionOperator.Equals;
				condition.CompareValue = item.DataValue;
				filter.FilterConditions.Add(condition);
			}
			RefreshRows();
			AfterRowFilterChanged?.Invoke(this, new AfterRowFilterChangedEventArgs(column, filter));
		}

		/// <summary>A small dialog with an operator list and a value box.</summary>
		private FilterCondition AskCustomCondition(UltraGridColumn column)
		{
			using (Form dialog = new Form())
			{
				dialog.Text = "Custom filter: " + column.Header.Caption;
				dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
				dialog.StartPosition = FormStartPosition.CenterParent;
				dialog.MinimizeBox = false;
				dialog.MaximizeBox = false;
				dialog.ClientSize = new Size(360, 80);
				ComboBox operators = new ComboBox();
				operators.DropDownStyle = ComboBoxStyle.DropDownList;
				operators.SetBounds(8, 10, 160, 21);
				foreach (FilterComparisionOperator op in Enum.GetValues(typeof(FilterComparisionOperator)))
				{
					FilterOperatorDropDownItems flag = (FilterOperatorDropDownItems)Enum.Parse(typeof(FilterOperatorDropDownItems), op.ToString());
					if (column.FilterOperatorDropDownItems == 0 || (column.FilterOperatorDropDownItems & flag) == flag)
					{
						operators.Items.Add(op);
					}
				}
				if (operators.Items.Count > 0)
				{
					operators.SelectedIndex = 0;
				}
				TextBox value = new TextBox();
				value.SetBounds(176, 10, 176, 21);
				Button ok = new Button();
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				ok.SetBounds(196, 46, 75, 23);
				Button cancel = new Button();
				cancel.Text = "Cancel";
				cancel.DialogResult = DialogResult.Cancel;
				cancel.SetBounds(277, 46, 75, 23);
				dialog.Controls.AddRange(new Control[] { operators, value, ok, cancel });
				dialog.AcceptButton = ok;
				dialog.CancelButton = cancel;
				BeforeCustomRowFilterDialog?.Invoke(this, new BeforeCustomRowFilterDialogEventArgs(dialog));
				if (dialog.ShowDialog(this) != DialogResult.OK || operators.SelectedItem == null)
				{
					return null;
				}
				FilterCondition condition = new FilterCondition();
				condition.ComparisionOperator = (FilterComparisionOperator)operators.SelectedItem;
				condition.CompareValue = value.Text;
				return condition;
			}
		}

		/// <summary>Lets the program adjust the layout before printing; false when it cancels.</summary>
		internal bool RaiseInitializePrint(UltraGridLayout printLayout)
		{
			CancelablePrintEventArgs args = new CancelablePrintEventArgs(printLayout);
			InitializePrint?.Invoke(this, args);
			return !args.Cancel;
		}

		internal List<UltraGridColumn> ShownColumns()
		{
			List<UltraGridColumn> shown = layout.FirstBand().Columns.List.FindAll(c => !c.Hidden);
			shown.Sort((a, b) => a.Header.VisiblePosition.CompareTo(b.Header.VisiblePosition));
			return shown;
		}
	}
}
