// Stand-in for Steema.TeeChart (TChart, Chart, axes, titles, panel, printer): a plain renderer. TChart is a Control
// that keeps what the program sets, works out axis ranges and value/pixel positions from the series and its size,
// and paints axes, series (as plain lines, bars or candles), marks and tools. Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;

namespace Steema.TeeChart
{
	public enum ScrollModes
	{
		None
	}

	public enum MouseEventKinds
	{
		Down,
		Move,
		Up
	}

	public class GetAxisLabelEventArgs : System.EventArgs
	{
		internal GetAxisLabelEventArgs(string labelText)
		{
			LabelText = labelText;
		}

		public string LabelText { get; set; }
	}

	public class GetLegendTextEventArgs : System.EventArgs
	{
		public string Text { get; set; }
	}

	public delegate void GetAxisLabelEventHandler(object sender, GetAxisLabelEventArgs e);

	public delegate void PaintChartEventHandler(object sender, Graphics3D g);

	public class Aspect
	{
		public bool View3D { get; set; }

		public double ZOffset { get; set; }
	}

	public class Title
	{
		private readonly ChartFont font = new ChartFont();
		private readonly ChartBrush brush = new ChartBrush();
		private readonly Shadow shadow = new Shadow();
		private readonly Chart chart;

		internal Title(Chart chart, int fontSize)
		{
			this.chart = chart;
			font.Size = fontSize;
			Visible = true;
			Alignment = StringAlignment.Center;
		}

		public string Text { get; set; }

		public bool Visible { get; set; }

		public ChartFont Font
		{
			get { return font; }
		}

		public ChartBrush Brush
		{
			get { return brush; }
		}

		public Shadow Shadow
		{
			get { return shadow; }
		}

		public bool AdjustFrame { get; set; }

		public StringAlignment Alignment { get; set; }

		public int Top
		{
			get { return ShapeBounds.Top; }
		}

		public int Height
		{
			get { return ShapeBounds.Height; }
		}

		/// <summary>Where the title is drawn; empty height when hidden or without text.</summary>
		public Rectangle ShapeBounds
		{
			get { return chart.TitleBounds(this); }
		}

		internal int TextHeight
		{
			get { return Visible && !string.IsNullOrEmpty(Text) ? font.DrawingFont.Height + 2 : 0; }
		}
	}

	public class Legend
	{
		private readonly ChartFont font = new ChartFont();

		public ChartFont Font
		{
			get { return font; }
		}
	}

	public class Bevel
	{
		public BevelStyles Inner { get; set; }

		public BevelStyles Outer { get; set; }
	}

	/// <summary>The chart's background; margins are in pixels.</summary>
	public class Panel
	{
		private readonly ChartBrush brush = new ChartBrush();
		private readonly Bevel bevel = new Bevel();

		internal Panel()
		{
			brush.Visible = false;
		}

		public ChartBrush Brush
		{
			get { return brush; }
		}

		public Bevel Bevel
		{
			get { return bevel; }
		}

		public double MarginLeft { get; set; }

		public double MarginRight { get; set; }

		public double MarginTop { get; set; }

		public double MarginBottom { get; set; }
	}

	public class Wall
	{
		private readonly ChartBrush brush = new ChartBrush();

		public ChartBrush Brush
		{
			get { return brush; }
		}
	}

	public class Walls
	{
		private readonly Wall back = new Wall();
		private readonly Wall bottom = new Wall();
		private readonly Wall left = new Wall();
		private readonly Wall right = new Wall();

		public Wall Back
		{
			get { return back; }
		}

		public Wall Bottom
		{
			get { return bottom; }
		}

		public Wall Left
		{
			get { return left; }
		}

		public Wall Right
		{
			get { return right; }
		}
	}

	/// <summary>Mouse panning; kept only.</summary>
	public class Scroll
	{
		public ScrollModes Allow { get; set; }
	}

	public class Page
	{
		/// <summary>The chart shows all points on one page.</summary>
		public int Count
		{
			get { return 1; }
		}
	}

	/// <summary>Prints the chart into PrintRectangle (or the page's margin bounds).</summary>
	public class Printer
	{
		private readonly Chart chart;
		private PrintDocument printDocument;

		internal Printer(Chart chart)
		{
			this.chart = chart;
		}

		public PrintDocument PrintDocument
		{
			get
			{
				if (printDocument == null)
				{
					printDocument = new PrintDocument();
					printDocument.PrintPage += OnPrintPage;
				}
				return printDocument;
			}
		}

		public bool Landscape
		{
			get { return PrintDocument.DefaultPageSettings.Landscape; }
			set { PrintDocument.DefaultPageSettings.Landscape = value; }
		}

		public Rectangle Margins { get; set; }

		/// <summary>The page margins the chart is printed within, as the page settings hold them.</summary>
		public int MarginLeft
		{
			get { return PrintDocument.DefaultPageSettings.Margins.Left; }
			set { PrintDocument.DefaultPageSettings.Margins.Left = value; }
		}

		public int MarginTop
		{
			get { return PrintDocument.DefaultPageSettings.Margins.Top; }
			set { PrintDocument.DefaultPageSettings.Margins.Top = value; }
		}

		public int MarginRight
		{
			get { return PrintDocument.DefaultPageSettings.Margins.Right; }
			set { PrintDocument.DefaultPageSettings.Margins.Right = value; }
		}

		public int MarginBottom
		{
			get { return PrintDocument.DefaultPageSettings.Margins.Bottom; }
			set { PrintDocument.DefaultPageSettings.Margins.Bottom = value; }
		}

		public Rectangle PrintRectangle { get; set; }

		/// <summary>Nothing to prepare; the page is drawn when the document prints.</summary>
		public void BeginPrint()
		{
		}

		private void OnPrintPage(object sender, PrintPageEventArgs e)
		{
			Rectangle area = PrintRectangle.IsEmpty ? e.MarginBounds : PrintRectangle;
			chart.PaintTo(e.Graphics, area);
			e.HasMorePages = false;
		}
	}

	public class AxisLabels
	{
		private readonly ChartFont font = new ChartFont();

		internal AxisLabels()
		{
			ValueFormat = "#,##0.###";
		}

		public ChartFont Font
		{
			get { return font; }
		}

		public string ValueFormat { get; set; }

		/// <summary>Pixels kept beside the axis for its labels; 0 keeps a default width.</summary>
		public int CustomSize { get; set; }
	}

	public class Axis
	{
		private readonly Chart chart;
		private readonly AxisLabels labels = new AxisLabels();
		private readonly ChartPen axisPen = new ChartPen();
		private readonly ChartPen grid = new ChartPen();
		private readonly ChartPen ticks = new ChartPen();
		private readonly ChartPen ticksInner = new ChartPen();
		private readonly ChartPen minorTicks = new ChartPen();
		private double minimum;
		private double maximum;
		private bool automaticMinimum = true;
		private bool automaticMaximum = true;

		/// <summary>A custom axis; add it to Axes.Custom to show it.</summary>
		public Axis(bool horizontal, bool otherSide, Chart chart)
		{
			this.chart = chart;
			Horizontal = horizontal;
			OtherSide = otherSide;
			Visible = true;
			EndPosition = 100;
			grid.Color = Color.Gainsboro;
			ticksInner.Length = 0;
			minorTicks.Length = 2;
		}

		internal bool Horizontal { get; private set; }

		public bool OtherSide { get; private set; }

		public bool Visible { get; set; }

		public AxisLabels Labels
		{
			get { return labels; }
		}

		public ChartPen AxisPen
		{
			get { return axisPen; }
		}

		public ChartPen Grid
		{
			get { return grid; }
		}

		public ChartPen Ticks
		{
			get { return ticks; }
		}

		public ChartPen TicksInner
		{
			get { return ticksInner; }
		}

		public ChartPen MinorTicks
		{
			get { return minorTicks; }
		}

		/// <summary>Start of the axis along the chart rectangle, in percent.</summary>
		public double StartPosition { get; set; }

		/// <summary>End of the axis along the chart rectangle, in percent.</summary>
		public double EndPosition { get; set; }

		/// <summary>The lowest value shown; worked out from the series until set.</summary>
		public double Minimum
		{
			get { return automaticMinimum ? DataRange(true).Min : minimum; }
			set
			{
				minimum = value;
				automaticMinimum = false;
				chart.Changed();
			}
		}

		/// <summary>The highest value shown; worked out from the series until set.</summary>
		public double Maximum
		{
			get { return automaticMaximum ? DataRange(true).Max : maximum; }
			set
			{
				maximum = value;
				automaticMaximum = false;
				chart.Changed();
			}
		}

		/// <summary>Lowest value of the series on this axis.</summary>
		public double MinYValue
		{
			get { return DataRange(false).Min; }
		}

		/// <summary>Highest value of the series on this axis.</summary>
		public double MaxYValue
		{
			get { return DataRange(false).Max; }
		}

		/// <summary>The step between labels, worked out from the range and the axis length.</summary>
		public double Increment
		{
			get
			{
				double range = Maximum - Minimum;
				int room = Math.Max(1, Math.Abs(IEndPos - IStartPos) / (Horizontal ? 80 : 30));
				return NiceStep(range / room);
			}
		}

		/// <summary>Pixel where the axis starts (top of a vertical axis, left of a horizontal one).</summary>
		public int IStartPos
		{
			get
			{
				Rectangle rect = chart.ChartRect;
				return Horizontal ? rect.Left + (int)(rect.Width * StartPosition / 100.0) : rect.Top + (int)(rect.Height * StartPosition / 100.0);
			}
		}

		/// <summary>Pixel where the axis ends (bottom of a vertical axis, right of a horizontal one).</summary>
		public int IEndPos
		{
			get
			{
				Rectangle rect = chart.ChartRect;
				return Horizontal ? rect.Left + (int)(rect.Width * EndPosition / 100.0) : rect.Top + (int)(rect.Height * EndPosition / 100.0);
			}
		}

		/// <summary>The pixel of a value along this axis.</summary>
		public int CalcPosValue(double value)
		{
			double min = Minimum;
			double max = Maximum;
			int start = IStartPos;
			int end = IEndPos;
			if (max <= min)
			{
				return Horizontal ? start : end;
			}
			double fraction = (value - min) / (max - min);
			double position = Horizontal ? start + fraction * (end - start) : end - fraction * (end - start);
			return (int)Math.Round(Math.Max(-100000, Math.Min(100000, position)));
		}

		public int CalcXPosValue(double value)
		{
			return CalcPosValue(value);
		}

		public int CalcYPosValue(double value)
		{
			return CalcPosValue(value);
		}

		/// <summary>The value at a pixel along this axis.</summary>
		public double CalcPosPoint(int position)
		{
			double min = Minimum;
			double max = Maximum;
			int start = IStartPos;
			int end = IEndPos;
			if (end == start)
			{
				return min;
			}
			double fraction = Horizontal ? (position - start) / (double)(end - start) : (end - position) / (double)(end - start);
			return min + fraction * (max - min);
		}

		internal bool IsUsed
		{
			get
			{
				if (this == chart.Axes.Left || this == chart.Axes.Bottom)
				{
					return true;
				}
				foreach (Series series in chart.Series)
				{
					if (series.Active && (series.GetVertAxis == this || series.GetHorizAxis == this))
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>The range of the series drawn on this axis; padded when used as the axis range.</summary>
		private Range DataRange(bool forAxis)
		{
			Range range = new Range();
			foreach (Series series in chart.Series)
			{
				if (!series.Active)
				{
					continue;
				}
				if (Horizontal ? series.GetHorizAxis == this : series.GetVertAxis == this)
				{
					series.AddToRange(Horizontal, ref range);
				}
			}
			if (!range.Any)
			{
				return new Range();
			}
			if (forAxis && range.Min == range.Max)
			{
				range.Min -= 1;
				range.Max += 1;
			}
			return range;
		}

		private static double NiceStep(double raw)
		{
			if (raw <= 0 || double.IsNaN(raw) || double.IsInfinity(raw))
			{
				return 1;
			}
			double power = Math.Pow(10, Math.Floor(Math.Log10(raw)));
			double scaled = raw / power;
			double nice = scaled <= 1 ? 1 : scaled <= 2 ? 2 : scaled <= 5 ? 5 : 10;
			return nice * power;
		}

		internal void Paint(Graphics graphics, TChart owner)
		{
			if (!Visible || !IsUsed)
			{
				return;
			}
			Rectangle rect = chart.ChartRect;
			int start = IStartPos;
			int end = IEndPos;
			int fixedPos = Horizontal ? (OtherSide ? rect.Top : rect.Bottom) : (OtherSide ? rect.Right : rect.Left);
			using (Pen pen = axisPen.Create())
			{
				if (Horizontal)
				{
					graphics.DrawLine(pen, start, fixedPos, end, fixedPos);
				}
				else
				{
					graphics.DrawLine(pen, fixedPos, start, fixedPos, end);
				}
			}
			double min = Minimum;
			double max = Maximum;
			if (max <= min)
			{
				return;
			}
			double step = Increment;
			Font font = labels.Font.DrawingFont;
			using (SolidBrush textBrush = new SolidBrush(labels.Font.Color))
			using (Pen gridPen = grid.Create())
			using (Pen tickPen = ticks.Create())
			{
				int count = 0;
				for (double value = Math.Ceiling(min / step) * step; value <= max + step * 1e-9 && count < 500; value += step, count++)
				{
					int pos = CalcPosValue(value);
					string text = owner.LabelText(this, LabelFor(value));
					SizeF size = graphics.MeasureString(text, font);
					if (Horizontal)
					{
						if (grid.Visible && (this == chart.Axes.Bottom))
						{
							graphics.DrawLine(gridPen, pos, rect.Top, pos, rect.Bottom);
						}
						graphics.DrawLine(tickPen, pos, fixedPos, pos, fixedPos + (OtherSide ? -ticks.Length : ticks.Length));
						float y = OtherSide ? fixedPos - ticks.Length - size.Height : fixedPos + ticks.Length;
						graphics.DrawString(text, font, textBrush, pos - size.Width / 2, y);
					}
					else
					{
						if (grid.Visible && this == chart.Axes.Left)
						{
							graphics.DrawLine(gridPen, rect.Left, pos, rect.Right, pos);
						}
						graphics.DrawLine(tickPen, fixedPos, pos, fixedPos + (OtherSide ? ticks.Length : -ticks.Length), pos);
						float x = OtherSide ? fixedPos + ticks.Length + 1 : fixedPos - ticks.Length - 1 - size.Width;
						graphics.DrawString(text, font, textBrush, x, pos - size.Height / 2);
					}
				}
			}
		}

		/// <summary>A point's label text for a horizontal axis when a series has one, else the formatted value.</summary>
		private string LabelFor(double value)
		{
			if (Horizontal)
			{
				foreach (Series series in chart.Series)
				{
					if (series.Active && series.GetHorizAxis == this)
					{
						string text = series.LabelAt(value);
						if (text != null)
						{
							return text;
						}
					}
				}
			}
			try
			{
				return value.ToString(labels.ValueFormat, CultureInfo.CurrentCulture);
			}
			catch (FormatException)
			{
				return value.ToString(CultureInfo.CurrentCulture);
			}
		}
	}

	/// <summary>A value range that starts empty.</summary>
	internal struct Range
	{
		public bool Any;
		public double Min;
		public double Max;

		public void Add(double value)
		{
			if (double.IsNaN(value) || double.IsInfinity(value))
			{
				return;
			}
			if (!Any)
			{
				Min = value;
				Max = value;
				Any = true;
				return;
			}
			Min = Math.Min(Min, value);
			Max = Math.Max(Max, value);
		}
	}

	public class CustomAxes : IEnumerable
	{
		internal readonly List<Axis> List = new List<Axis>();
		private readonly Chart chart;

		internal CustomAxes(Chart chart)
		{
			this.chart = chart;
		}

		public int Add(Axis axis)
		{
			List.Add(axis);
			chart.Changed();
			return List.Count - 1;
		}

		public void Clear()
		{
			List.Clear();
			chart.Changed();
		}

		public IEnumerator GetEnumerator()
		{
			return List.GetEnumerator();
		}
	}

	public class Axes : IEnumerable
	{
		private readonly Axis left;
		private readonly Axis right;
		private readonly Axis top;
		private readonly Axis bottom;
		private readonly Axis depth;
		private readonly Axis depthTop;
		private readonly CustomAxes custom;

		internal Axes(Chart chart)
		{
			left = new Axis(false, false, chart);
			right = new Axis(false, true, chart);
			top = new Axis(true, true, chart);
			bottom = new Axis(true, false, chart);
			depth = new Axis(true, false, chart);
			depthTop = new Axis(true, true, chart);
			depth.Visible = false;
			depthTop.Visible = false;
			top.Visible = false;
			custom = new CustomAxes(chart);
		}

		public Axis Left
		{
			get { return left; }
		}

		public Axis Right
		{
			get { return right; }
		}

		public Axis Top
		{
			get { return top; }
		}

		public Axis Bottom
		{
			get { return bottom; }
		}

		public Axis Depth
		{
			get { return depth; }
		}

		public Axis DepthTop
		{
			get { return depthTop; }
		}

		public CustomAxes Custom
		{
			get { return custom; }
		}

		/// <summary>The six standard axes and the custom ones.</summary>
		public int Count
		{
			get { return 6 + custom.List.Count; }
		}

		public Axis this[int index]
		{
			get
			{
				switch (index)
				{
					case 0:
						return left;
					case 1:
						return top;
					case 2:
						return right;
					case 3:
						return bottom;
					case 4:
						return depth;
					case 5:
						return depthTop;
					default:
						return custom.List[index - 6];
				}
			}
		}

		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < Count; i++)
			{
				yield return this[i];
			}
		}
	}

	public class SeriesCollection : IEnumerable
	{
		internal readonly List<Series> List = new List<Series>();
		private readonly Chart chart;

		internal SeriesCollection(Chart chart)
		{
			this.chart = chart;
		}

		public int Count
		{
			get { return List.Count; }
		}

		public Series this[int index]
		{
			get { return List[index]; }
		}

		/// <summary>Adds the series unless it is in already.</summary>
		public Series Add(Series series)
		{
			if (!List.Contains(series))
			{
				List.Add(series);
				series.Chart = chart;
				chart.Changed();
			}
			return series;
		}

		public int IndexOf(Series series)
		{
			return List.IndexOf(series);
		}

		public void Remove(Series series)
		{
			List.Remove(series);
			chart.Changed();
		}

		public void RemoveAllSeries()
		{
			List.Clear();
			chart.Changed();
		}

		public IEnumerator GetEnumerator()
		{
			return List.ToArray().GetEnumerator();
		}
	}

	public class ToolsCollection : IEnumerable
	{
		internal readonly List<Tool> List = new List<Tool>();
		private readonly Chart chart;

		internal ToolsCollection(Chart chart)
		{
			this.chart = chart;
		}

		public int Count
		{
			get { return List.Count; }
		}

		public Tool this[int index]
		{
			get { return List[index]; }
		}

		/// <summary>Adds the tool unless it is in already; the index of the tool.</summary>
		public int Add(Tool tool)
		{
			if (!List.Contains(tool))
			{
				List.Add(tool);
				tool.Chart = chart;
				chart.Changed();
			}
			return List.IndexOf(tool);
		}

		public void Remove(Tool tool)
		{
			List.Remove(tool);
			chart.Changed();
		}

		public IEnumerator GetEnumerator()
		{
			return List.ToArray().GetEnumerator();
		}
	}

	/// <summary>What a TChart shows: axes, series, tools and titles, laid out in the bounds it paints into.</summary>
	public class Chart
	{
		private readonly TChart parent;
		private readonly Axes axes;
		private readonly SeriesCollection series;
		private readonly ToolsCollection tools;
		private readonly Page page = new Page();
		private Rectangle? paintBounds;

		internal Chart(TChart parent)
		{
			this.parent = parent;
			axes = new Axes(this);
			series = new SeriesCollection(this);
			tools = new ToolsCollection(this);
			Aspect = new Aspect();
			Header = new Title(this, 12);
			SubHeader = new Title(this, 8);
			Footer = new Title(this, 8);
			Legend = new Legend();
			Panel = new Panel();
			Walls = new Walls();
			Panning = new Scroll();
			Printer = new Printer(this);
			Graphics3D = new Graphics3D();
		}

		public TChart Parent
		{
			get { return parent; }
		}

		public Axes Axes
		{
			get { return axes; }
		}

		public SeriesCollection Series
		{
			get { return series; }
		}

		public ToolsCollection Tools
		{
			get { return tools; }
		}

		public Page Page
		{
			get { return page; }
		}

		/// <summary>Kept only; the stand-in draws with GDI+.</summary>
		public bool iOpenGL { get; set; }

		/// <summary>The rectangle the series are drawn in.</summary>
		public Rectangle ChartRect
		{
			get
			{
				Rectangle bounds = Bounds;
				int top = bounds.Top + 4 + (int)Panel.MarginTop + Header.TextHeight + SubHeader.TextHeight;
				int bottom = bounds.Bottom - 4 - (int)Panel.MarginBottom - Footer.TextHeight - (axes.Bottom.Visible ? axes.Bottom.Labels.Font.DrawingFont.Height + 6 : 0);
				int left = bounds.Left + (int)Panel.MarginLeft + SideSpace(false);
				int right = bounds.Right - (int)Panel.MarginRight - SideSpace(true);
				return Rectangle.FromLTRB(left, top, Math.Max(left + 1, right), Math.Max(top + 1, bottom));
			}
		}

		internal Aspect Aspect { get; private set; }

		internal Title Header { get; private set; }

		internal Title SubHeader { get; private set; }

		internal Title Footer { get; private set; }

		internal Legend Legend { get; private set; }

		internal Panel Panel { get; private set; }

		internal Walls Walls { get; private set; }

		internal Scroll Panning { get; private set; }

		internal Printer Printer { get; private set; }

		internal Graphics3D Graphics3D { get; private set; }

		private Rectangle Bounds
		{
			get { return paintBounds ?? parent.ClientRectangle; }
		}

		public void Invalidate()
		{
			parent.Invalidate();
		}

		internal void Changed()
		{
			if (parent.AutoRepaint)
			{
				parent.Invalidate();
			}
		}

		internal Rectangle TitleBounds(Title title)
		{
			Rectangle bounds = Bounds;
			int top = bounds.Top + 4 + (int)Panel.MarginTop;
			if (title == Footer)
			{
				return new Rectangle(bounds.Left, bounds.Bottom - 4 - Footer.TextHeight, bounds.Width, Footer.TextHeight);
			}
			if (title == SubHeader)
			{
				top += Header.TextHeight;
			}
			return new Rectangle(bounds.Left, top, bounds.Width, title.TextHeight);
		}

		/// <summary>Room for the labels of the shown vertical axes on one side.</summary>
		private int SideSpace(bool otherSide)
		{
			int space = 8;
			foreach (Axis axis in axes)
			{
				if (axis.Visible && !axis.Horizontal && axis.OtherSide == otherSide && axis.IsUsed)
				{
					space = Math.Max(space, (axis.Labels.CustomSize > 0 ? axis.Labels.CustomSize : 50) + axis.Ticks.Length);
				}
			}
			return space;
		}

		/// <summary>Paints the whole chart into bounds.</summary>
		internal void PaintTo(Graphics graphics, Rectangle bounds)
		{
			paintBounds = bounds;
			Graphics3D.Begin(graphics);
			try
			{
				using (SolidBrush back = new SolidBrush(Panel.Brush.Visible ? Panel.Brush.Color : parent.BackColor))
				{
					graphics.FillRectangle(back, bounds);
				}
				Rectangle rect = ChartRect;
				graphics.DrawRectangle(Pens.Silver, rect);
				PaintTitle(graphics, Header);
				PaintTitle(graphics, SubHeader);
				foreach (Axis axis in axes)
				{
					axis.Paint(graphics, parent);
				}
				foreach (Series one in series)
				{
					if (one.Active)
					{
						graphics.SetClip(rect);
						one.Paint(Graphics3D);
						graphics.ResetClip();
					}
				}
				foreach (Tool tool in tools)
				{
					if (tool.Active)
					{
						tool.Paint(Graphics3D);
					}
				}
				PaintTitle(graphics, Footer);
				parent.OnAfterDraw(Graphics3D);
			}
			finally
			{
				Graphics3D.End();
				paintBounds = null;
			}
		}

		private void PaintTitle(Graphics graphics, Title title)
		{
			if (title.TextHeight == 0)
			{
				return;
			}
			StringFormat format = new StringFormat();
			format.Alignment = title.Alignment;
			using (SolidBrush brush = new SolidBrush(title.Font.Color))
			{
				graphics.DrawString(title.Text, title.Font.DrawingFont, brush, title.ShapeBounds, format);
			}
		}

		/// <summary>The tool that took the mouse on the last press; it alone gets the moves and the release.</summary>
		internal Tool MouseOwner { get; set; }

		internal void Mouse(MouseEventKinds kind, MouseEventArgs e)
		{
			Cursor cursor = parent.Cursor;
			if (kind == MouseEventKinds.Down)
			{
				MouseOwner = null;
			}
			Tool owner = MouseOwner;
			foreach (Tool tool in tools)
			{
				if (tool.Active && (owner == null || tool == owner))
				{
					tool.OnMouse(kind, e, ref cursor);
					if (kind == MouseEventKinds.Down && MouseOwner != null)
					{
						break;
					}
				}
			}
			if (kind == MouseEventKinds.Up)
			{
				MouseOwner = null;
			}
			if (cursor != parent.Cursor)
			{
				parent.Cursor = cursor;
			}
		}
	}

	/// <summary>The chart control.</summary>
	public class TChart : Control
	{
		private readonly Chart chart;
		private bool autoRepaint = true;

		public TChart()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			BackColor = Color.White;
			chart = new Chart(this);
		}

		public event GetAxisLabelEventHandler GetAxisLabel;

		public event PaintChartEventHandler AfterDraw;

		public Chart Chart
		{
			get { return chart; }
		}

		public Axes Axes
		{
			get { return chart.Axes; }
		}

		public SeriesCollection Series
		{
			get { return chart.Series; }
		}

		public ToolsCollection Tools
		{
			get { return chart.Tools; }
		}

		public Aspect Aspect
		{
			get { return chart.Aspect; }
		}

		public Title Header
		{
			get { return chart.Header; }
		}

		public Title SubHeader
		{
			get { return chart.SubHeader; }
		}

		public Title Footer
		{
			get { return chart.Footer; }
		}

		public Legend Legend
		{
			get { return chart.Legend; }
		}

		public Panel Panel
		{
			get { return chart.Panel; }
		}

		public Walls Walls
		{
			get { return chart.Walls; }
		}

		public Scroll Panning
		{
			get { return chart.Panning; }
		}

		public Printer Printer
		{
			get { return chart.Printer; }
		}

		public Graphics3D Graphics3D
		{
			get { return chart.Graphics3D; }
		}

		/// <summary>When false, changes do not repaint by themselves.</summary>
		/// <summary>Whether the bottom axis labels' rectangle is kept for printing (a kept flag).</summary>
		public bool BottomAxisLabelsRect { get; set; }

		public bool AutoRepaint
		{
			get { return autoRepaint; }
			set
			{
				autoRepaint = value;
				if (value)
				{
					Invalidate();
				}
			}
		}

		/// <summary>The chart drawn into a new bitmap of the control's size.</summary>
		public Bitmap Bitmap
		{
			get
			{
				Bitmap bitmap = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					chart.PaintTo(graphics, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
				}
				return bitmap;
			}
		}

		/// <summary>Paints now when the control is shown.</summary>
		public void Draw()
		{
			if (IsHandleCreated && Visible)
			{
				Refresh();
			}
		}

		internal string LabelText(Axis axis, string text)
		{
			GetAxisLabelEventArgs args = new GetAxisLabelEventArgs(text);
			GetAxisLabel?.Invoke(axis, args);
			return args.LabelText ?? string.Empty;
		}

		internal void OnAfterDraw(Graphics3D graphics)
		{
			AfterDraw?.Invoke(this, graphics);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			chart.PaintTo(e.Graphics, ClientRectangle);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			chart.Mouse(MouseEventKinds.Down, e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			chart.Mouse(MouseEventKinds.Move, e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			chart.Mouse(MouseEventKinds.Up, e);
		}
	}
}

namespace Steema.TeeChart.Themes
{
	// Only imported by the program; this keeps the namespace in existence.
	internal static class NamespaceAnchor
	{
	}
}
