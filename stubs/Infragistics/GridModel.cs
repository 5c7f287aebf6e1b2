// Stand-in for Infragistics UltraWinGrid, part 1: the layout, bands, columns, rows, cells, sorting and row filters
// an UltraGrid holds. Changes are passed to the grid's DataGridView (see Grid.cs). Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using Infragistics.Win.UltraWinDataSource;

namespace Infragistics.Win.UltraWinGrid
{
	public enum PosChanged
	{
		Moved,
		Swapped,
		HiddenStateChanged,
		Sized
	}

	public enum SortIndicator
	{
		None,
		Ascending,
		Descending
	}

	public enum PerformAutoSizeType
	{
		None,
		VisibleRows
	}

	public enum RowScrollAction
	{
		Top
	}

	public enum FixedHeaderIndicator
	{
		None,
		Button
	}

	public enum RowSizing
	{
		Default,
		Free,
		AutoFree,
		AutoFixed
	}

	public enum ColumnAutoSizeMode
	{
		Default,
		AllRowsInBand
	}

	public enum HeaderClickAction
	{
		Default,
		SortSingle,
		SortMulti
	}

	public enum AllowColSizing
	{
		Default
	}

	public enum AllowColMoving
	{
		Default
	}

	public enum CellClickAction
	{
		Default,
		RowSelect,
		EditAndSelectText
	}

	public enum RowSelectorHeaderStyle
	{
		Default,
		SeparateElement
	}

	public enum LoadStyle
	{
		Default,
		LoadOnDemand
	}

	public enum AllowAddNew
	{
		Default,
		No
	}

	public enum ScrollStyle
	{
		Default,
		Immediate
	}

	public enum ViewStyle
	{
		Default,
		SingleBand
	}

	public enum ViewStyleBand
	{
		Default,
		OutlookGroupBy
	}

	public enum ScrollBounds
	{
		Default,
		ScrollToFill
	}

	public enum RowFilterMode
	{
		Default,
		AllRowsInBand
	}

	public enum SelectType
	{
		Default,
		Single
	}

	[Flags]
	public enum FilterOperandDropDownItems
	{
		CellValues = 1,
		Blanks = 2,
		NonBlanks = 4
	}

	/// <summary>The operators the custom filter dialog offers.</summary>
	[Flags]
	public enum FilterOperatorDropDownItems
	{
		Equals = 1 << 0,
		NotEquals = 1 << 1,
		LessThan = 1 << 2,
		LessThanOrEqualTo = 1 << 3,
		GreaterThan = 1 << 4,
		GreaterThanOrEqualTo = 1 << 5,
		Like = 1 << 6,
		NotLike = 1 << 7,
		StartsWith = 1 << 8,
		DoesNotStartWith = 1 << 9,
		EndsWith = 1 << 10,
		DoesNotEndWith = 1 << 11,
		Contains = 1 << 12,
		DoesNotContain = 1 << 13
	}

	/// <summary>Saved by name and parsed back by the program.</summary>
	public enum FilterLogicalOperator
	{
		And,
		Or
	}

	/// <summary>Saved by name and parsed back by the program; one member per operator of FilterOperatorDropDownItems.</summary>
	public enum FilterComparisionOperator
	{
		Equals,
		NotEquals,
		LessThan,
		LessThanOrEqualTo,
		GreaterThan,
		GreaterThanOrEqualTo,
		Like,
		NotLike,
		StartsWith,
		DoesNotStartWith,
		EndsWith,
		DoesNotEndWith,
		Contains,
		DoesNotContain
	}

	public class UltraGridOverride
	{
		public DefaultableBoolean WrapHeaderText { get; set; }

		public DefaultableBoolean RowSelectors { get; set; }

		public DefaultableBoolean AllowDelete { get; set; }

		public DefaultableBoolean AllowRowFiltering { get; set; }

		public RowSizing RowSizing { get; set; }

		public ColumnAutoSizeMode ColumnAutoSizeMode { get; set; }

		public HeaderClickAction HeaderClickAction { get; set; }

		public AllowColSizing AllowColSizing { get; set; }

		public AllowColMoving AllowColMoving { get; set; }

		public CellClickAction CellClickAction { get; set; }

		public RowSelectorHeaderStyle RowSelectorHeaderStyle { get; set; }

		public AllowAddNew AllowAddNew { get; set; }

		public RowFilterMode RowFilterMode { get; set; }

		public UIElementBorderStyle BorderStyleCell { get; set; }

		public UIElementBorderStyle BorderStyleRow { get; set; }

		public Appearance CardAreaAppearance { get; set; }

		public Appearance CellAppearance { get; set; }

		public Appearance GroupByRowAppearance { get; set; }

		public Appearance HeaderAppearance { get; set; }

		public Appearance RowAppearance { get; set; }

		public Appearance TemplateAddRowAppearance { get; set; }

		public int CellPadding { get; set; }

		public SelectType SelectTypeCell { get; set; }

		public SelectType SelectTypeCol { get; set; }

		public SelectType SelectTypeGroupByRow { get; set; }

		public SelectType SelectTypeRow { get; set; }

		public FilterOperandDropDownItems FilterOperandDropDownItems { get; set; }
	}

	public class GroupByBox
	{
		public Appearance Appearance { get; set; }

		public Appearance BandLabelAppearance { get; set; }

		public Appearance PromptAppearance { get; set; }

		public UIElementBorderStyle BorderStyle { get; set; }

		public bool Hidden { get; set; }
	}

	public class BandsCollection : IEnumerable
	{
		internal readonly List<UltraGridBand> List = new List<UltraGridBand>();

		public int Count
		{
			get { return List.Count; }
		}

		public UltraGridBand this[int index]
		{
			get { return List[index]; }
		}

		public IEnumerator GetEnumerator()
		{
			return List.GetEnumerator();
		}
	}

	/// <summary>Takes the designer's band as the grid's first band.</summary>
	public class BandsSerializer
	{
		private readonly UltraGridLayout layout;

		internal BandsSerializer(UltraGridLayout layout)
		{
			this.layout = layout;
		}

		public void Add(UltraGridBand band)
		{
			layout.SetFirstBand(band);
		}
	}

	public class UltraGridLayout
	{
		private readonly BandsCollection bands = new BandsCollection();
		private readonly UltraGridOverride gridOverride = new UltraGridOverride();
		private readonly GroupByBox groupByBox = new GroupByBox();
		private Appearance appearance;

		internal UltraGridLayout(UltraGrid grid)
		{
			Grid = grid;
			BandsSerializer = new BandsSerializer(this);
			appearance = new Appearance();
			appearance.Changed += OnAppearanceChanged;
		}

		internal UltraGrid Grid { get; private set; }

		public BandsCollection Bands
		{
			get
			{
				FirstBand();
				return bands;
			}
		}

		public BandsSerializer BandsSerializer { get; private set; }

		public UltraGridOverride Override
		{
			get { return gridOverride; }
		}

		public Appearance Appearance
		{
			get { return appearance; }
			set
			{
				if (appearance != null)
				{
					appearance.Changed -= OnAppearanceChanged;
				}
				appearance = value ?? new Appearance();
				appearance.Changed += OnAppearanceChanged;
				OnAppearanceChanged(this, EventArgs.Empty);
			}
		}

		public GroupByBox GroupByBox
		{
			get { return groupByBox; }
		}

		public bool UseFixedHeaders { get; set; }

		public LoadStyle LoadStyle { get; set; }

		public int MaxColScrollRegions { get; set; }

		public int MaxRowScrollRegions { get; set; }

		public ScrollStyle ScrollStyle { get; set; }

		public ViewStyle ViewStyle { get; set; }

		public ViewStyleBand ViewStyleBand { get; set; }

		public ScrollBounds ScrollBounds { get; set; }

		public UIElementBorderStyle BorderStyle { get; set; }

		public DefaultableBoolean CaptionVisible { get; set; }

		public void PerformAutoResizeColumns(bool sizeHiddenColumns, PerformAutoSizeType autoSizeType)
		{
			foreach (UltraGridColumn column in FirstBand().Columns)
			{
				if (sizeHiddenColumns || !column.Hidden)
				{
					column.PerformAutoResize(autoSizeType);
				}
			}
		}

		internal UltraGridBand FirstBand()
		{
			if (bands.Count == 0)
			{
				UltraGridBand band = new UltraGridBand("Band 0", -1);
				band.Layout = this;
				bands.List.Add(band);
			}
			return bands.List[0];
		}

		internal void SetFirstBand(UltraGridBand band)
		{
			band.Layout = this;
			if (bands.Count == 0)
			{
				bands.List.Add(band);
				return;
			}
			UltraGridBand old = bands.List[0];
			foreach (UltraGridColumn column in old.Columns.List)
			{
				column.Band = band;
				band.Columns.List.Add(column);
			}
			bands.List[0] = band;
			Grid.SyncColumns();
		}

		private void OnAppearanceChanged(object sender, EventArgs e)
		{
			if (Grid != null)
			{
				Grid.ApplyLayoutAppearance();
			}
		}
	}

	public class UltraGridBand
	{
		private readonly ColumnsCollection columns;
		private readonly SortedColumnsCollection sortedColumns;
		private readonly ColumnFiltersCollection columnFilters;
		private readonly UltraGridOverride bandOverride = new UltraGridOverride();

		public UltraGridBand(string key, int parentIndex)
		{
			Key = key;
			columns = new ColumnsCollection(this);
			sortedColumns = new SortedColumnsCollection(this);
			columnFilters = new ColumnFiltersCollection(this);
		}

		public string Key { get; private set; }

		public ColumnsCollection Columns
		{
			get { return columns; }
		}

		public SortedColumnsCollection SortedColumns
		{
			get { return sortedColumns; }
		}

		public ColumnFiltersCollection ColumnFilters
		{
			get { return columnFilters; }
		}

		public UltraGridOverride Override
		{
			get { return bandOverride; }
		}

		public UltraGridLayout Layout { get; internal set; }

		internal UltraGrid Grid
		{
			get { return Layout != null ? Layout.Grid : null; }
		}

		internal bool AllowsFiltering(UltraGridColumn column)
		{
			if (column.AllowRowFiltering != DefaultableBoolean.Default)
			{
				return column.AllowRowFiltering == DefaultableBoolean.True;
			}
			if (bandOverride.AllowRowFiltering != DefaultableBoolean.Default)
			{
				return bandOverride.AllowRowFiltering == DefaultableBoolean.True;
			}
			return Layout != null && Layout.Override.AllowRowFiltering == DefaultableBoolean.True;
		}
	}

	public class ColumnsCollection : IEnumerable
	{
		internal readonly List<UltraGridColumn> List = new List<UltraGridColumn>();
		private readonly UltraGridBand band;

		internal ColumnsCollection(UltraGridBand band)
		{
			this.band = band;
		}

		public int Count
		{
			get { return List.Count; }
		}

		public UltraGridColumn this[int index]
		{
			get { return List[index]; }
		}

		/// <summary>The column with this key, or null.</summary>
		public UltraGridColumn this[string key]
		{
			get { return List.Find(c => c.Key == key); }
		}

		/// <summary>The column showing this data source column.</summary>
		public UltraGridColumn Add(UltraDataColumn dataColumn)
		{
			if (band.Grid != null)
			{
				band.Grid.SyncColumns();
			}
			UltraGridColumn column = this[dataColumn.Band.Columns.List.IndexOf(dataColumn)];
			return column;
		}

		internal UltraGridColumn Create(string key, Type dataType)
		{
			UltraGridColumn column = new UltraGridColumn(band, key, dataType);
			List.Add(column);
			return column;
		}

		public IEnumerator GetEnumerator()
		{
			return List.GetEnumerator();
		}
	}

	public class ColumnHeader
	{
		private int visiblePosition;
		private bool isFixed;
		private string caption;
		private string toolTipText;
		private Appearance appearance;

		internal ColumnHeader(UltraGridColumn column)
		{
			Column = column;
		}

		public UltraGridColumn Column { get; private set; }

		/// <summary>The column's place among the shown columns.</summary>
		public int VisiblePosition
		{
			get
			{
				UltraGrid grid = Column.Band.Grid;
				return grid != null && Column.ViewColumn != null ? Column.ViewColumn.DisplayIndex : visiblePosition;
			}
			set
			{
				visiblePosition = value;
				UltraGrid grid = Column.Band != null ? Column.Band.Grid : null;
				if (grid != null)
				{
					grid.MoveColumn(Column, value);
				}
			}
		}

		/// <summary>The position last set or taken from the view.</summary>
		internal int StoredPosition
		{
			get { return visiblePosition; }
			set { visiblePosition = value; }
		}

		public bool Fixed
		{
			get { return isFixed; }
			set { isFixed = value; Column.Changed(); }
		}

		public string Caption
		{
			get { return caption ?? Column.Key; }
			set { caption = value; Column.Changed(); }
		}

		public string ToolTipText
		{
			get { return toolTipText; }
			set { toolTipText = value; Column.Changed(); }
		}

		public FixedHeaderIndicator FixedHeaderIndicator { get; set; }

		public Appearance Appearance
		{
			get
			{
				if (appearance == null)
				{
					appearance = new Appearance();
					appearance.Changed += (s, e) => Column.Changed();
				}
				return appearance;
			}
		}

		internal Appearance AppearanceIfAny
		{
			get { return appearance; }
		}
	}

	public class UltraGridColumn
	{
		private readonly ColumnHeader header;
		private bool hidden;
		private int width = 100;
		private string format;
		private IFormatProvider formatInfo;
		private Appearance cellAppearance;

		internal UltraGridColumn(UltraGridBand band, string key, Type dataType)
		{
			Band = band;
			Key = key;
			DataType = dataType ?? typeof(string);
			header = new ColumnHeader(this);
		}

		internal System.Windows.Forms.DataGridViewColumn ViewColumn { get; set; }

		public UltraGridBand Band { get; internal set; }

		public string Key { get; private set; }

		public Type DataType { get; private set; }

		public int Index
		{
			get { return Band.Columns.List.IndexOf(this); }
		}

		public ColumnHeader Header
		{
			get { return header; }
		}

		public object Tag { get; set; }

		public bool Hidden
		{
			get { return hidden; }
			set { hidden = value; Changed(); }
		}

		/// <summary>The column's width; a width of 0 (a new grid column's) leaves the column's own width.</summary>
		public int Width
		{
			get { return ViewColumn != null ? ViewColumn.Width : width; }
			set { width = value > 0 ? value : width; Changed(); }
		}

		internal int StoredWidth
		{
			get { return width; }
			set { width = value; }
		}

		public string Format
		{
			get { return format; }
			set { format = value; Changed(); }
		}

		public IFormatProvider FormatInfo
		{
			get { return formatInfo; }
			set { formatInfo = value; Changed(); }
		}

		/// <summary>Compares two UltraGridCell objects when the column sorts.</summary>
		public IComparer SortComparer { get; set; }

		/// <summary>Setting it sorts by this column (or stops sorting by it).</summary>
		public SortIndicator SortIndicator
		{
			get
			{
				SortedColumnsCollection sorted = Band.SortedColumns;
				int at = sorted.List.IndexOf(this);
				if (at < 0)
				{
					return SortIndicator.None;
				}
				return sorted.Descending[at] ? SortIndicator.Descending : SortIndicator.Ascending;
			}
			set
			{
				Band.SortedColumns.Set(this, value);
			}
		}

		public DefaultableBoolean AllowRowFiltering { get; set; }

		public DefaultableBoolean AllowGroupBy { get; set; }

		public FilterOperatorDropDownItems FilterOperatorDropDownItems { get; set; }

		public Appearance CellAppearance
		{
			get
			{
				if (cellAppearance == null)
				{
					cellAppearance = new Appearance();
					cellAppearance.Changed += (s, e) => Changed();
				}
				return cellAppearance;
			}
		}

		internal Appearance CellAppearanceIfAny
		{
			get { return cellAppearance; }
		}

		public void PerformAutoResize(PerformAutoSizeType autoSizeType)
		{
			PerformAutoResize(autoSizeType, true);
		}

		public void PerformAutoResize(PerformAutoSizeType autoSizeType, bool includeHeader)
		{
			UltraGrid grid = Band.Grid;
			if (grid != null)
			{
				grid.AutoSizeColumn(this, autoSizeType, includeHeader);
			}
		}

		/// <summary>The text a value of this column shows.</summary>
		internal string FormatValue(object value)
		{
			if (value == null || value == DBNull.Value)
			{
				return string.Empty;
			}
			IFormattable formattable = value as IFormattable;
			if (formattable != null && (format != null || formatInfo != null))
			{
				return formattable.ToString(format, formatInfo);
			}
			return Convert.ToString(value, formatInfo ?? CultureInfo.CurrentCulture);
		}

		internal void Changed()
		{
			UltraGrid grid = Band != null ? Band.Grid : null;
			if (grid != null)
			{
				grid.SyncViewColumn(this);
			}
		}
	}

	public class SortedColumnsCollection
	{
		internal readonly List<UltraGridColumn> List = new List<UltraGridColumn>();
		internal readonly List<bool> Descending = new List<bool>();
		private readonly UltraGridBand band;

		internal SortedColumnsCollection(UltraGridBand band)
		{
			this.band = band;
		}

		public int Count
		{
			get { return List.Count; }
		}

		public UltraGridColumn this[int index]
		{
			get { return List[index]; }
		}

		public void Clear()
		{
			List.Clear();
			Descending.Clear();
			Resort();
		}

		public void Add(UltraGridColumn column, bool descending)
		{
			Set(column, descending ? SortIndicator.Descending : SortIndicator.Ascending);
		}

		public void RefreshSort(bool regroup)
		{
			Resort();
		}

		internal void Set(UltraGridColumn column, SortIndicator indicator)
		{
			int at = List.IndexOf(column);
			if (indicator == SortIndicator.None)
			{
				if (at >= 0)
				{
					List.RemoveAt(at);
					Descending.RemoveAt(at);
				}
			}
			else if (at >= 0)
			{
				Descending[at] = indicator == SortIndicator.Descending;
			}
			else
			{
				List.Add(column);
				Descending.Add(indicator == SortIndicator.Descending);
			}
			Resort();
		}

		private void Resort()
		{
			if (band.Grid != null)
			{
				band.Grid.RefreshRows();
			}
		}
	}

	public class FilterCondition
	{
		/// <summary>A value, or an UltraGridColumn whose cell in the same row is compared.</summary>
		public object CompareValue { get; set; }

		public FilterComparisionOperator ComparisionOperator { get; set; }

		internal bool Matches(UltraGridRow row, UltraGridColumn column)
		{
			object left = row.Cells[column.Key].Value;
			UltraGridColumn otherColumn = CompareValue as UltraGridColumn;
			object right = otherColumn != null ? row.Cells[otherColumn.Key].Value : CompareValue;
			string leftText = column.FormatValue(left);
			string rightText = Convert.ToString(right, CultureInfo.CurrentCulture) ?? string.Empty;
			StringComparison ignoreCase = StringComparison.CurrentCultureIgnoreCase;
			switch (ComparisionOperator)
			{
				case FilterComparisionOperator.Equals:
					return Compare(left, right, leftText, rightText) == 0;
				case FilterComparisionOperator.NotEquals:
					return Compare(left, right, leftText, rightText) != 0;
				case FilterComparisionOperator.LessThan:
					return Compare(left, right, leftText, rightText) < 0;
				case FilterComparisionOperator.LessThanOrEqualTo:
					return Compare(left, right, leftText, rightText) <= 0;
				case FilterComparisionOperator.GreaterThan:
					return Compare(left, right, leftText, rightText) > 0;
				case FilterComparisionOperator.GreaterThanOrEqualTo:
					return Compare(left, right, leftText, rightText) >= 0;
				case FilterComparisionOperator.Like:
					return IsLike(leftText, rightText);
				case FilterComparisionOperator.NotLike:
					return !IsLike(leftText, rightText);
				case FilterComparisionOperator.StartsWith:
					return leftText.StartsWith(rightText, ignoreCase);
				case FilterComparisionOperator.DoesNotStartWith:
					return !leftText.StartsWith(rightText, ignoreCase);
				case FilterComparisionOperator.EndsWith:
					return leftText.EndsWith(rightText, ignoreCase);
				case FilterComparisionOperator.DoesNotEndWith:
					return !leftText.EndsWith(rightText, ignoreCase);
				case FilterComparisionOperator.Contains:
					return leftText.IndexOf(rightText, ignoreCase) >= 0;
				case FilterComparisionOperator.DoesNotContain:
					return leftText.IndexOf(rightText, ignoreCase) < 0;
				default:
					return true;
			}
		}

		/// <summary>Compares as numbers when both sides are numbers, else as text.</summary>
		private static int Compare(object left, object right, string leftText, string rightText)
		{
			double a;
			double b;
			if (ToNumber(left, out a) && ToNumber(right, out b))
			{
				return a.CompareTo(b);
			}
			return string.Compare(leftText, rightText, StringComparison.CurrentCultureIgnoreCase);
		}

		internal static bool ToNumber(object value, out double number)
		{
			number = 0;
			if (value == null || value is DateTime || value is bool)
			{
				return false;
			}
			if (value is IConvertible && !(value is string))
			{
				try
				{
					number = Convert.ToDouble(value, CultureInfo.CurrentCulture);
					return true;
				}
				catch (FormatException)
				{
					return false;
				}
				catch (InvalidCastException)
				{
					return false;
				}
			}
			return double.TryParse(Convert.ToString(value, CultureInfo.CurrentCulture), NumberStyles.Any, CultureInfo.CurrentCulture, out number);
		}

		private static bool IsLike(string text, string pattern)
		{
			string expression = "^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";
			return Regex.IsMatch(text, expression, RegexOptions.IgnoreCase);
		}
	}

	public class FilterConditionsCollection : IEnumerable
	{
		internal readonly List<FilterCondition> List = new List<FilterCondition>();

		public int Count
		{
			get { return List.Count; }
		}

		public void Add(FilterCondition condition)
		{
			List.Add(condition);
		}

		public IEnumerator GetEnumerator()
		{
			return List.GetEnumerator();
		}
	}

	public class ColumnFilter
	{
		private readonly FilterConditionsCollection conditions = new FilterConditionsCollection();

		internal ColumnFilter(UltraGridColumn column)
		{
			Column = column;
		}

		internal UltraGridColumn Column { get; private set; }

		public FilterConditionsCollection FilterConditions
		{
			get { return conditions; }
		}

		public FilterLogicalOperator LogicalOperator { get; set; }

		public void ClearFilterConditions()
		{
			conditions.List.Clear();
		}

		internal bool Matches(UltraGridRow row)
		{
			if (conditions.Count == 0)
			{
				return true;
			}
			bool any = false;
			foreach (FilterCondition condition in conditions.List)
			{
				bool match = condition.Matches(row, Column);
				if (LogicalOperator == FilterLogicalOperator.And && !match)
				{
					return false;
				}
				any = any || match;
			}
			return LogicalOperator == FilterLogicalOperator.And || any;
		}
	}

	public class ColumnFiltersCollection : IEnumerable
	{
		private readonly Dictionary<UltraGridColumn, ColumnFilter> filters = new Dictionary<UltraGridColumn, ColumnFilter>();
		private readonly UltraGridBand band;

		internal ColumnFiltersCollection(UltraGridBand band)
		{
			this.band = band;
		}

		/// <summary>The filter of the column with this key.</summary>
		public ColumnFilter this[string key]
		{
			get
			{
				UltraGridColumn column = band.Columns[key];
				return column == null ? null : Of(column);
			}
		}

		internal ColumnFilter Of(UltraGridColumn column)
		{
			ColumnFilter filter;
			if (!filters.TryGetValue(column, out filter))
			{
				filter = new ColumnFilter(column);
				filters[column] = filter;
			}
			return filter;
		}

		internal void Clear()
		{
			filters.Clear();
		}

		internal bool Matches(UltraGridRow row)
		{
			foreach (ColumnFilter filter in filters.Values)
			{
				if (band.Columns.List.Contains(filter.Column) && !filter.Matches(row))
				{
					return false;
				}
			}
			return true;
		}

		public IEnumerator GetEnumerator()
		{
			foreach (UltraGridColumn column in band.Columns.List)
			{
				yield return Of(column);
			}
		}
	}

	public class UltraGridCell
	{
		private Appearance appearance;

		internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
		{
			Row = row;
			Column = column;
		}

		public UltraGridRow Row { get; private set; }

		public UltraGridColumn Column { get; private set; }

		public object Value
		{
			get { return Row.GetValue(Column); }
			set { Row.SetValue(Column, value); }
		}

		public Appearance Appearance
		{
			get
			{
				if (appearance == null)
				{
					appearance = new Appearance();
				}
				return appearance;
			}
		}

		internal Appearance AppearanceIfAny
		{
			get { return appearance; }
		}
	}

	public class CellsCollection : IEnumerable
	{
		private readonly UltraGridRow row;
		private readonly Dictionary<UltraGridColumn, UltraGridCell> cells = new Dictionary<UltraGridColumn, UltraGridCell>();

		internal CellsCollection(UltraGridRow row)
		{
			this.row = row;
		}

		public UltraGridCell this[int index]
		{
			get { return Of(row.Band.Columns[index]); }
		}

		/// <summary>The cell of the column with this key, or null.</summary>
		public UltraGridCell this[string key]
		{
			get
			{
				UltraGridColumn column = row.Band.Columns[key];
				return column == null ? null : Of(column);
			}
		}

		internal UltraGridCell Of(UltraGridColumn column)
		{
			UltraGridCell cell;
			if (!cells.TryGetValue(column, out cell))
			{
				cell = new UltraGridCell(row, column);
				cells[column] = cell;
			}
			return cell;
		}

		internal UltraGridCell IfAny(UltraGridColumn column)
		{
			UltraGridCell cell;
			return cells.TryGetValue(column, out cell) ? cell : null;
		}

		public IEnumerator GetEnumerator()
		{
			foreach (UltraGridColumn column in row.Band.Columns.List)
			{
				yield return Of(column);
			}
		}
	}

	public class UltraGridRow
	{
		private readonly UltraGrid grid;
		private readonly CellsCollection cells;

		internal UltraGridRow(UltraGrid grid, UltraDataRow dataRow)
		{
			this.grid = grid;
			DataRow = dataRow;
			cells = new CellsCollection(this);
		}

		internal UltraDataRow DataRow { get; private set; }

		internal UltraGridBand Band
		{
			get { return grid.DisplayLayout.Bands[0]; }
		}

		public CellsCollection Cells
		{
			get { return cells; }
		}

		/// <summary>The data source row shown.</summary>
		public object ListObject
		{
			get { return DataRow; }
		}

		/// <summary>Place in the grid's rows, in shown order.</summary>
		public int Index { get; internal set; }

		public bool Selected
		{
			get { return grid.IsRowSelected(this); }
			set { grid.SelectRow(this, value); }
		}

		public bool Activated
		{
			get { return grid.ActiveRow == this; }
			set
			{
				if (value)
				{
					Activate();
				}
			}
		}

		public void Activate()
		{
			grid.ActiveRow = this;
		}

		internal object GetValue(UltraGridColumn column)
		{
			UltraDataColumn dataColumn = grid.DataColumnOf(column);
			return dataColumn == null ? null : DataRow.GetValue(dataColumn);
		}

		internal void SetValue(UltraGridColumn column, object value)
		{
			DataRow.SetCellValue(column.Key, value);
		}
	}

	public class RowsCollection : IEnumerable
	{
		/// <summary>All rows in shown (sorted) order.</summary>
		internal List<UltraGridRow> List = new List<UltraGridRow>();

		/// <summary>Rows that pass the filters, in shown order.</summary>
		internal List<UltraGridRow> Shown = new List<UltraGridRow>();

		/// <summary>Rows by the index of their data source row.</summary>
		internal List<UltraGridRow> ByListIndex = new List<UltraGridRow>();

		public int Count
		{
			get { return List.Count; }
		}

		public UltraGridRow this[int index]
		{
			get { return List[index]; }
		}

		/// <summary>Rows that pass the column filters.</summary>
		public int FilteredInRowCount
		{
			get { return Shown.Count; }
		}

		/// <summary>The row showing the data source row at this index.</summary>
		public UltraGridRow GetRowWithListIndex(int index)
		{
			return index >= 0 && index < ByListIndex.Count ? ByListIndex[index] : null;
		}

		public IEnumerator GetEnumerator()
		{
			return List.ToArray().GetEnumerator();
		}
	}
}
