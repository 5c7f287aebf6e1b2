// Stand-in for Infragistics UltraGridPrintDocument and Infragistics.Win.Printing: a PrintDocument that prints a grid's
// shown rows as a plain table under a header line and over a footer line. Not the vendor's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Infragistics.Win.Printing;

namespace Infragistics.Win.Printing
{
	public class HeaderFooterPageSection
	{
		private readonly Appearance appearance = new Appearance();

		public Appearance Appearance
		{
			get { return appearance; }
		}

		public string TextCenter { get; set; }
	}
}

namespace Infragistics.Win.UltraWinGrid
{
	public enum ColumnClipMode
	{
		Default,
		RepeatClippedColumns
	}

	public class UltraGridPrintDocument : PrintDocument
	{
		private readonly HeaderFooterPageSection header = new HeaderFooterPageSection();
		private readonly HeaderFooterPageSection footer = new HeaderFooterPageSection();
		private int nextRow;

		public UltraGrid Grid { get; set; }

		public HeaderFooterPageSection Header
		{
			get { return header; }
		}

		public HeaderFooterPageSection Footer
		{
			get { return footer; }
		}

		/// <summary>Kept; columns are narrowed to the page width instead.</summary>
		public ColumnClipMode ColumnClipMode { get; set; }

		protected override void OnBeginPrint(PrintEventArgs e)
		{
			base.OnBeginPrint(e);
			nextRow = 0;
			if (Grid != null && !Grid.RaiseInitializePrint(Grid.DisplayLayout))
			{
				e.Cancel = true;
			}
		}

		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			base.OnPrintPage(e);
			Rectangle area = e.MarginBounds;
			Font baseFont = Grid != null ? Grid.Font : SystemFonts.DefaultFont;
			float top = area.Top;
			float bottom = area.Bottom;
			Font headerFont = header.Appearance.FontData.Resolve(baseFont);
			Font footerFont = footer.Appearance.FontData.Resolve(baseFont);
			{
				StringFormat centered = new StringFormat();
				centered.Alignment = StringAlignment.Center;
				if (!string.IsNullOrEmpty(header.TextCenter))
				{
					e.Graphics.DrawString(header.TextCenter, headerFont, Brushes.Black, new RectangleF(area.Left, top, area.Width, headerFont.GetHeight(e.Graphics) * 2), centered);
					top += headerFont.GetHeight(e.Graphics) * 2;
				}
				if (!string.IsNullOrEmpty(footer.TextCenter))
				{
					bottom -= footerFont.GetHeight(e.Graphics) * 2;
					e.Graphics.DrawString(footer.TextCenter, footerFont, Brushes.Black, new RectangleF(area.Left, bottom + footerFont.GetHeight(e.Graphics), area.Width, footerFont.GetHeight(e.Graphics)), centered);
				}
			}
			if (headerFont != baseFont)
			{
				headerFont.Dispose();
			}
			if (footerFont != baseFont)
			{
				footerFont.Dispose();
			}
			if (Grid == null)
			{
				e.HasMorePages = false;
				return;
			}
			List<UltraGridColumn> columns = Grid.ShownColumns();
			float total = 0;
			foreach (UltraGridColumn column in columns)
			{
				total += column.Width;
			}
			float scale = total > area.Width ? area.Width / total : 1f;
			float lineHeight = baseFont.GetHeight(e.Graphics) + 4;
			StringFormat cellFormat = new StringFormat(StringFormatFlags.NoWrap);
			cellFormat.Trimming = StringTrimming.EllipsisCharacter;
			float x = area.Left;
			foreach (UltraGridColumn column in columns)
			{
				RectangleF cell = new RectangleF(x, top, column.Width * scale, lineHeight);
				e.Graphics.FillRectangle(Brushes.LightGray, cell);
				e.Graphics.DrawRectangle(Pens.Gray, cell.X, cell.Y, cell.Width, cell.Height);
				e.Graphics.DrawString(column.Header.Caption, baseFont, Brushes.Black, cell, cellFormat);
				x += cell.Width;
			}
			top += lineHeight;
			List<UltraGridRow> shown = Grid.Rows.Shown;
			while (nextRow < shown.Count && top + lineHeight <= bottom)
			{
				x = area.Left;
				foreach (UltraGridColumn column in columns)
				{
					RectangleF cell = new RectangleF(x, top, column.Width * scale, lineHeight);
					e.Graphics.DrawRectangle(Pens.Gray, cell.X, cell.Y, cell.Width, cell.Height);
					e.Graphics.DrawString(column.FormatValue(shown[nextRow].Cells.Of(column).Value), baseFont, Brushes.Black, cell, cellFormat);
					x += cell.Width;
				}
				top += lineHeight;
				nextRow++;
			}
			e.HasMorePages = nextRow < shown.Count;
		}
	}
}
