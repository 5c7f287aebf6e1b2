/*
 * Extends the time-series view with a grid layout: an ordered list of Column entries and a
 * ShowFilter flag, saved to XML after the base fields. The column list sits in a MyData struct,
 * and the backup holds its own copy of that list. A restore therefore brings back the columns
 * present at backup time. CopyTo first lets the base view copy its data, then pushes ShowFilter
 * and newly built columns into any IGridView target.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml;
using System.Xml.Linq;

using Shared;
using Utility.Helpers;

namespace DataModel
{
	[Serializable]
	public class TimeSeriesGridView : TimeSeriesView, IGridView, ICloneableView
	{
		#region Constructors

		public TimeSeriesGridView() 
		{
		}

		#endregion

		#region Serialization Methods

		protected override void DoReadXml(XElement element)
		{
			base.DoReadXml(element);

			element.ForEachItem("Columns", "Column", delegate(XElement columnElement)
			{
				Column column = new Column();
				column.ReadXml(columnElement, this);
				this.current.Columns.Add(column);
			});

			ShowFilter = element.GetBoolValue("ShowFilter", true);
		}

		protected override void DoWriteXml(XmlWriter writer)
		{
			base.DoWriteXml(writer);

			writer.WriteStartElement("Columns");
			foreach (Column column in this.current.Columns)
			{
				writer.WriteStartElement("Column");
				column.WriteXml(writer);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();

			writer.WriteElementBool("ShowFilter", ShowFilter);
		}

		protected override void DoCopy(Entity source)
		{
			base.DoCopy(source);

			source.IfIs<TimeSeriesGridView>(tsgv =>
			{
				// Only the column list is copied; ShowFilter keeps its value, and the Column
				// objects are shared with the source.
				this.current.Columns = new List<Column>(tsgv.current.Columns);
			});
		}

		public override void CopyTo(IView view)
		{
			base.CopyTo(view);

			view.IfIs<IGridView>(gv =>
			{
				gv.ShowFilter = ShowFilter;
				// Runs only when the target implements IGridView; other targets get only what
				// base.CopyTo copies.
				CloneColumns(gv);
			});
		}

		private void CloneColumns(IGridView to)
		{
			// Builds new Column objects rather than sharing the source's, and stamps Updated with
			// the current time. IDs are not copied, so the target's AddColumn assigns fresh ones.
			// A column whose ItemKey the target already holds is dropped, because AddColumn's
			// result is ignored.
			to.ClearColumns();
			foreach (Column column in GetColumns())
			{
				Column newColumn = new Column();
				newColumn.BeginConstructing();
				newColumn.Filter = column.Filter;
				newColumn.Flags = column.Flags;
				newColumn.Formula = column.Formula;
				newColumn.Heading = column.Heading;
				newColumn.ItemKey = column.ItemKey;
				newColumn.Ordinal = column.Ordinal;
				newColumn.SortOrder = column.SortOrder;
				newColumn.Style = column.Style;
				newColumn.Updated = DateTime.Now;
				newColumn.Width = column.Width;
				newColumn.EndConstructing();

				to.AddColumn(newColumn);
			}
		}

		#endregion

		#region Entity Overrides

		protected override void InitializeData()
		{
			base.InitializeData();

			this.current.Columns = new List<Column>();
		}

		#endregion

		#region DomainModel Overrides

		private struct MyData
		{
			public List<Column> Columns { get; set; }
		}

		private MyData? backup;
		private MyData current;

		protected override void DoBackupInstanceData()
		{
			base.DoBackupInstanceData();

			// A new list is made, so adds and removes after the backup don't change what a restore
			// returns to.
			backup = new MyData { Columns = new List<Column>(current.Columns) };
		}

		protected override void DoClearBackupData()
		{
			base.DoClearBackupData();

			backup = null;
		}

		protected override void DoRestoreInstanceData()
		{
			base.DoRestoreInstanceData();

			current = backup.Value;
			backup = null;
		}

		protected override void Validate()
		{
			base.Validate();
		}

		#endregion

		#region IGridView Members

		public Column[] GetColumns()
		{
			return current.Columns.ToArray();
		}

		public Column GetColumn(string itemKey)
		{
			return current.Columns.FirstOrDefault(c => c.ItemKey == itemKey);
		}

		public Column GetColumn(long id)
		{
			return current.Columns.FirstOrDefault(c => c.ID == id);
		}

		public bool SetColumns(List<Column> columns)
		{
			if (columns == null || columns.Count == 0 || current.Columns == columns)
				return false;

			// Clears the current list in place before re-adding; the backup, when one exists,
			// holds a separate list.
			current.Columns.Clear();
			foreach (Column column in columns)
				if (!AddColumn(column))
				{
					RejectChanges();
					return false;
				}
			return true;
		}

		public bool AddColumn(Column column)
		{
			if (column == null)
				return false;

			if (!HasColumn(column))
			{
				SetId(column);
				current.Columns.Add(column);
				return true;
			}
			return false;
		}

		public bool RemoveColumn(Column column)
		{
			if (column == null)
				return false;

			if (HasColumn(column))
			{
				current.Columns.Remove(column);
				return true;
			}
			return false;
		}

		public bool HasColumn(Column column)
		{
			return current.Columns.Exists(c => c.ItemKey == column.ItemKey);
		}

		public bool ClearColumns()
		{
			if (current.Columns.Count > 0)
			{
			    current.Columns.Clear();
			    return true;
			}
			return false;
		}

		private long GetNextColumnId()
		{
			// Gives one past the largest existing ID; with IDs 3 and 7, the new column gets 8.
			return current.Columns.MaxOrDefault(c => c.ID) + 1;
		}

		private void SetId(Column column)
		{
			column.ID = GetNextColumnId();
			column.AcceptChanges();
		}

		#endregion

		#region Other Public Members

		private bool showFilter;
		public bool ShowFilter
		{
			get { return showFilter; }
			set { SetWithNotification(ref showFilter, value); }
		}

		#endregion
	}
}
