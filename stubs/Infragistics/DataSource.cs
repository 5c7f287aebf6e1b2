// Stand-in for Infragistics UltraWinDataSource: UltraDataSource, a list of rows and columns whose cell values are set
// by the program or asked for through CellDataRequested (and kept once given); a cell without data reads DBNull.Value,
// as a bound grid cell does. An UltraGrid shows it.
// Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinDataSource
{
	public class CellDataRequestedEventArgs : EventArgs
	{
		internal CellDataRequestedEventArgs(UltraDataRow row, UltraDataColumn column)
		{
			Row = row;
			Column = column;
		}

		public UltraDataRow Row { get; private set; }

		public UltraDataColumn Column { get; private set; }

		public object Data { get; set; }
	}

	public delegate void CellDataRequestedEventHandler(object sender, CellDataRequestedEventArgs e);

	public class UltraDataColumn
	{
		internal UltraDataColumn(UltraDataBand band, string key, Type dataType)
		{
			Band = band;
			Key = key;
			DataType = dataType ?? typeof(string);
		}

		internal UltraDataBand Band { get; private set; }

		internal string Key { get; private set; }

		public Type DataType { get; private set; }

		public int Index
		{
			get { return Band.Columns.List.IndexOf(this); }
		}
	}

	public class UltraDataColumnsCollection : IEnumerable
	{
		internal readonly List<UltraDataColumn> List = new List<UltraDataColumn>();
		private readonly UltraDataBand band;

		internal UltraDataColumnsCollection(UltraDataBand band)
		{
			this.band = band;
		}

		public UltraDataColumn Add(string key)
		{
			return Add(key, typeof(string));
		}

		public UltraDataColumn Add(string key, Type dataType)
		{
			UltraDataColumn column = new UltraDataColumn(band, key, dataType);
			List.Add(column);
			band.Source.NotifyColumnsChanged();
			return column;
		}

		internal UltraDataColumn Find(string key)
		{
			return List.Find(c => c.Key == key);
		}

		public IEnumerator GetEnumerator()
		{
			return List.GetEnumerator();
		}
	}

	public class UltraDataBand
	{
		private readonly UltraDataColumnsCollection columns;

		internal UltraDataBand(UltraDataSource source)
		{
			Source = source;
			columns = new UltraDataColumnsCollection(this);
		}

		internal UltraDataSource Source { get; private set; }

		public UltraDataColumnsCollection Columns
		{
			get { return columns; }
		}

		public DefaultableBoolean AllowAdd { get; set; }

		public DefaultableBoolean AllowDelete { get; set; }
	}

	public class UltraDataRow
	{
		private readonly Dictionary<UltraDataColumn, object> values = new Dictionary<UltraDataColumn, object>();
		private readonly Dictionary<UltraDataColumn, object> requested = new Dictionary<UltraDataColumn, object>();
		private readonly UltraDataSource source;

		internal UltraDataRow(UltraDataSource source)
		{
			this.source = source;
		}

		public object Tag { get; set; }

		public int Index { get; internal set; }

		public void SetCellValue(string key, object value)
		{
			UltraDataColumn column = source.Band.Columns.Find(key);
			if (column == null)
			{
				throw new ArgumentException("No column with key " + key, "key");
			}
			values[column] = value;
			source.NotifyRowsChanged();
		}

		public object GetCellValue(string key)
		{
			UltraDataColumn column = source.Band.Columns.Find(key);
			if (column == null)
			{
				throw new ArgumentException("No column with key " + key, "key");
			}
			return GetValue(column);
		}

		internal object GetValue(UltraDataColumn column)
		{
			object value;
			if (values.TryGetValue(column, out value) || requested.TryGetValue(column, out value))
			{
				return value;
			}
			if (!source.HasDataRequests)
			{
				return DBNull.Value;
			}
			value = source.RequestData(this, column);
			if (value != null)
			{
				requested[column] = value;
			}
			return value ?? DBNull.Value;
		}

		internal void ForgetRequestedValues()
		{
			requested.Clear();
		}
	}

	public class UltraDataRowsCollection : IEnumerable
	{
		internal readonly List<UltraDataRow> List = new List<UltraDataRow>();
		private readonly UltraDataSource source;

		internal UltraDataRowsCollection(UltraDataSource source)
		{
			this.source = source;
		}

		public int Count
		{
			get { return List.Count; }
		}

		public UltraDataRow Add()
		{
			UltraDataRow row = new UltraDataRow(source);
			row.Index = List.Count;
			List.Add(row);
			source.NotifyRowsChanged();
			return row;
		}

		public void Remove(UltraDataRow row)
		{
			List.Remove(row);
			Renumber();
			source.NotifyRowsChanged();
		}

		public void Clear()
		{
			List.Clear();
			source.NotifyRowsChanged();
		}

		/// <summary>Adds or drops rows at the end until there are count rows.</summary>
		public void SetCount(int count)
		{
			while (List.Count > count)
			{
				List.RemoveAt(List.Count - 1);
			}
			while (List.Count < count)
			{
				List.Add(new UltraDataRow(source));
			}
			Renumber();
			source.NotifyRowsChanged();
		}

		private void Renumber()
		{
			for (int i = 0; i < List.Count; i++)
			{
				List[i].Index = i;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return List.GetEnumerator();
		}
	}

	public class UltraDataSource : Component, ISupportInitialize
	{
		private UltraDataBand band;
		private UltraDataRowsCollection rows;
		private CellDataRequestedEventHandler cellDataRequested;

		public UltraDataSource(IContainer container)
		{
			if (container != null)
			{
				container.Add(this);
			}
			band = new UltraDataBand(this);
			rows = new UltraDataRowsCollection(this);
		}

		/// <summary>Asks the program for a cell value not set before; an answer other than null is kept.</summary>
		public event CellDataRequestedEventHandler CellDataRequested
		{
			add
			{
				cellDataRequested += value;
				ForgetRequestedValues();
			}
			remove
			{
				cellDataRequested -= value;
			}
		}

		internal event EventHandler ColumnsChanged;

		internal event EventHandler RowsChanged;

		public UltraDataBand Band
		{
			get { return band; }
		}

		public UltraDataRowsCollection Rows
		{
			get { return rows; }
		}

		public bool AllowAdd { get; set; }

		public bool AllowDelete { get; set; }

		internal bool HasDataRequests
		{
			get { return cellDataRequested != null; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		/// <summary>Drops all columns and rows.</summary>
		public void Reset()
		{
			band.Columns.List.Clear();
			rows.List.Clear();
			NotifyColumnsChanged();
			NotifyRowsChanged();
		}

		internal object RequestData(UltraDataRow row, UltraDataColumn column)
		{
			CellDataRequestedEventArgs args = new CellDataRequestedEventArgs(row, column);
			cellDataRequested?.Invoke(this, args);
			return args.Data;
		}

		internal void NotifyColumnsChanged()
		{
			ColumnsChanged?.Invoke(this, EventArgs.Empty);
		}

		internal void NotifyRowsChanged()
		{
			RowsChanged?.Invoke(this, EventArgs.Empty);
		}

		private void ForgetRequestedValues()
		{
			foreach (UltraDataRow row in rows.List)
			{
				row.ForgetRequestedValues();
			}
		}
	}
}
