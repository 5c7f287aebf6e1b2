// Stand-in for Infragistics UltraGridExcelExporter and Infragistics.Documents.Excel. The exported file is a plain
// SpreadsheetML 2003 XML workbook (Excel and LibreOffice open it), whatever extension the file name has; no served
// xlsx writer is at hand. Not the vendor's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using Infragistics.Documents.Excel;

namespace Infragistics.Documents.Excel
{
	public enum ExcelDefaultableBoolean
	{
		Default,
		True,
		False
	}

	public class WorksheetCellFormat
	{
		public ExcelDefaultableBoolean WrapText { get; set; }
	}

	public class WorksheetCell
	{
		private readonly WorksheetCellFormat cellFormat = new WorksheetCellFormat();

		public object Value { get; set; }

		public WorksheetCellFormat CellFormat
		{
			get { return cellFormat; }
		}
	}

	public class WorksheetCellCollection
	{
		internal readonly SortedDictionary<int, WorksheetCell> Cells = new SortedDictionary<int, WorksheetCell>();

		public WorksheetCell this[int index]
		{
			get
			{
				WorksheetCell cell;
				if (!Cells.TryGetValue(index, out cell))
				{
					cell = new WorksheetCell();
					Cells[index] = cell;
				}
				return cell;
			}
		}
	}

	public class WorksheetRow
	{
		private readonly WorksheetCellCollection cells = new WorksheetCellCollection();

		public WorksheetCellCollection Cells
		{
			get { return cells; }
		}
	}

	public class WorksheetRowCollection
	{
		internal readonly SortedDictionary<int, WorksheetRow> Rows = new SortedDictionary<int, WorksheetRow>();

		public WorksheetRow this[int index]
		{
			get
			{
				WorksheetRow row;
				if (!Rows.TryGetValue(index, out row))
				{
					row = new WorksheetRow();
					Rows[index] = row;
				}
				return row;
			}
		}
	}

	public class WorksheetColumn
	{
		/// <summary>Width in 1/256 of a character.</summary>
		public int Width { get; set; }
	}

	public class WorksheetColumnCollection
	{
		internal readonly SortedDictionary<int, WorksheetColumn> Columns = new SortedDictionary<int, WorksheetColumn>();

		public WorksheetColumn this[int index]
		{
			get
			{
				WorksheetColumn column;
				if (!Columns.TryGetValue(index, out column))
				{
					column = new WorksheetColumn();
					Columns[index] = column;
				}
				return column;
			}
		}
	}

	public class Worksheet
	{
		private readonly WorksheetRowCollection rows = new WorksheetRowCollection();
		private readonly WorksheetColumnCollection columns = new WorksheetColumnCollection();

		internal Worksheet(string name)
		{
			Name = name;
		}

		internal string Name { get; private set; }

		public WorksheetRowCollection Rows
		{
			get { return rows; }
		}

		public WorksheetColumnCollection Columns
		{
			get { return columns; }
		}
	}

	public class Workbook
	{
		internal readonly List<Worksheet> Worksheets = new List<Worksheet>();

		/// <summary>Writes the workbook as SpreadsheetML 2003 XML.</summary>
		internal void Save(string fileName)
		{
			const string ss = "urn:schemas-microsoft-com:office:spreadsheet";
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.Encoding = new UTF8Encoding(false);
			using (XmlWriter writer = XmlWriter.Create(fileName, settings))
			{
				writer.WriteStartDocument();
				writer.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
				writer.WriteStartElement("Workbook", ss);
				writer.WriteAttributeString("xmlns", "ss", null, ss);
				writer.WriteStartElement("Styles", ss);
				writer.WriteStartElement("Style", ss);
				writer.WriteAttributeString("ID", ss, "wrap");
				writer.WriteStartElement("Alignment", ss);
				writer.WriteAttributeString("WrapText", ss, "1");
				writer.WriteEndElement();
				writer.WriteEndElement();
				writer.WriteEndElement();
				foreach (Worksheet sheet in Worksheets)
				{
					writer.WriteStartElement("Worksheet", ss);
					writer.WriteAttributeString("Name", ss, sheet.Name);
					writer.WriteStartElement("Table", ss);
					foreach (KeyValuePair<int, WorksheetColumn> column in sheet.Columns.Columns)
					{
						writer.WriteStartElement("Column", ss);
						writer.WriteAttributeString("Index", ss, (column.Key + 1).ToString(CultureInfo.InvariantCulture));
						writer.WriteAttributeString("Width", ss, (column.Value.Width / 256.0 * 7.0).ToString("0.##", CultureInfo.InvariantCulture));
						writer.WriteEndElement();
					}
					foreach (KeyValuePair<int, WorksheetRow> row in sheet.Rows.Rows)
					{
						writer.WriteStartElement("Row", ss);
						writer.WriteAttributeString("Index", ss, (row.Key + 1).ToString(CultureInfo.InvariantCulture));
						foreach (KeyValuePair<int, WorksheetCell> cell in row.Value.Cells.Cells)
						{
							writer.WriteStartElement("Cell", ss);
							writer.WriteAttributeString("Index", ss, (cell.Key + 1).ToString(CultureInfo.InvariantCulture));
							if (cell.Value.CellFormat.WrapText == ExcelDefaultableBoolean.True)
							{
								writer.WriteAttributeString("StyleID", ss, "wrap");
							}
							writer.WriteStartElement("Data", ss);
							object value = cell.Value.Value;
							bool number = value is double || value is float || value is int || value is long || value is decimal || value is short;
							writer.WriteAttributeString("Type", ss, number ? "Number" : "String");
							writer.WriteString(number ? Convert.ToString(value, CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.CurrentCulture));
							writer.WriteEndElement();
							writer.WriteEndElement();
						}
						writer.WriteEndElement();
					}
					writer.WriteEndElement();
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
				writer.WriteEndDocument();
			}
		}
	}
}

namespace Infragistics.Win.UltraWinGrid.ExcelExport
{
	public class HeaderCellExportedEventArgs : EventArgs
	{
		internal HeaderCellExportedEventArgs(Worksheet worksheet, int rowIndex, int columnIndex)
		{
			CurrentWorksheet = worksheet;
			CurrentRowIndex = rowIndex;
			CurrentColumnIndex = columnIndex;
		}

		public Worksheet CurrentWorksheet { get; private set; }

		public int CurrentRowIndex { get; private set; }

		public int CurrentColumnIndex { get; private set; }
	}

	public class CellExportedEventArgs : EventArgs
	{
		internal CellExportedEventArgs(Worksheet worksheet, UltraGridRow row, UltraGridColumn column, int columnIndex)
		{
			CurrentWorksheet = worksheet;
			GridRow = row;
			GridColumn = column;
			CurrentColumnIndex = columnIndex;
		}

		public Worksheet CurrentWorksheet { get; private set; }

		public UltraGridRow GridRow { get; private set; }

		public UltraGridColumn GridColumn { get; private set; }

		public int CurrentColumnIndex { get; private set; }
	}

	public delegate void HeaderCellExportedEventHandler(object sender, HeaderCellExportedEventArgs e);

	public delegate void CellExportedEventHandler(object sender, CellExportedEventArgs e);

	public class UltraGridExcelExporter
	{
		public event HeaderCellExportedEventHandler HeaderCellExported;

		public event CellExportedEventHandler CellExported;

		/// <summary>Writes the grid's shown columns (header row first) and filtered-in rows to a SpreadsheetML 2003 file.</summary>
		public Workbook Export(UltraGrid grid, string fileName)
		{
			Workbook workbook = new Workbook();
			Worksheet sheet = new Worksheet("Sheet1");
			workbook.Worksheets.Add(sheet);
			List<UltraGridColumn> columns = grid.ShownColumns();
			for (int c = 0; c < columns.Count; c++)
			{
				sheet.Rows[0].Cells[c].Value = columns[c].Header.Caption;
				HeaderCellExported?.Invoke(this, new HeaderCellExportedEventArgs(sheet, 0, c));
			}
			int r = 1;
			foreach (UltraGridRow row in grid.Rows.Shown)
			{
				for (int c = 0; c < columns.Count; c++)
				{
					object value = row.Cells.Of(columns[c]).Value;
					sheet.Rows[r].Cells[c].Value = value is string || value == null ? (object)columns[c].FormatValue(value) : value;
					CellExported?.Invoke(this, new CellExportedEventArgs(sheet, row, columns[c], c));
				}
				r++;
			}
			workbook.Save(fileName);
			return workbook;
		}
	}
}
