// Stand-in for Steema.TeeChart.Styles: series keep their points and paint them plainly (lines, bars, candles)
// with their marks. Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using Steema.TeeChart.Drawing;

namespace Steema.TeeChart.Styles
{
	public enum HorizontalAxis
	{
		Bottom
	}

	public enum VerticalAxis
	{
		Left,
		Right,
		Custom
	}

	public enum MarksStyles
	{
		Value,
		Label
	}

	public enum MultiBars
	{
		None,
		Side
	}

	public enum BarStyles
	{
		Rectangle
	}

	public enum CandleStyles
	{
		CandleStick,
		CandleBar
	}

	/// <summary>Skip joins the line over null points; DoNotPaint breaks it there.</summary>
	public enum TreatNullsStyle
	{
		Skip,
		DoNotPaint
	}

	public class ValueList
	{
		internal readonly List<double> Values = new List<double>();

		public double this[int index]
		{
			get { return Values[index]; }
			set { Values[index] = value; }
		}

		public double Maximum
		{
			get { return Values.Count == 0 ? 0 : Values.Max(); }
		}

		/// <summary>When true, the values are OLE dates and horizontal labels show dates.</summary>
		public bool DateTime { get; set; }
	}

	public class StringList
	{
		internal readonly List<string> Items = new List<string>();

		public string this[int index]
		{
			get { return index < Items.Count ? Items[index] : string.Empty; }
			set
			{
				while (Items.Count <= index)
				{
					Items.Add(string.Empty);
				}
				Items[index] = value;
			}
		}

		public int Add(string text)
		{
			Items.Add(text);
			return Items.Count - 1;
		}
	}

	public class SeriesXYPoint
	{
		internal SeriesXYPoint(double y)
		{
			Y = y;
		}

		public double Y { get; private set; }
	}

	public class SeriesPointer
	{
		private readonly ChartPen pen = new ChartPen();

		public Color Color { get; set; }

		public ChartPen Pen
		{
			get { return pen; }
		}
	}

	public class MarksCallout
	{
		private readonly ChartPen arrow = new ChartPen();

		public ChartPen Arrow
		{
			get { return arrow; }
		}
	}

	public class MarkPositions
	{
		internal readonly List<SeriesMarks.Position> List = new List<SeriesMarks.Position>();

		public int Count
		{
			get { return List.Count; }
		}

		public SeriesMarks.Position this[int index]
		{
			get { return List[index]; }
		}

		public int Add(SeriesMarks.Position position)
		{
			List.Add(position);
			return List.Count - 1;
		}

		public void Clear()
		{
			List.Clear();
		}
	}

	/// <summary>The text boxes a series shows next to its points.</summary>
	public class SeriesMarks
	{
		private readonly MarkPositions positions = new MarkPositions();
		private readonly MarksCallout callout = new MarksCallout();
		private readonly ChartPen pen = new ChartPen();
		private readonly Shadow shadow = new Shadow();
		private readonly Series series;

		/// <summary>Where one mark is drawn, in pixels; the fields are changed in place.</summary>
		public class Position
		{
			public Point LeftTop;
			public Point ArrowFrom;
			public Point ArrowTo;
			public int Width;
			public int Height;
			public bool Custom;

			public Rectangle Bounds
			{
				get { return new Rectangle(LeftTop, new Size(Width, Height)); }
			}
		}

		internal SeriesMarks(Series series)
		{
			this.series = series;
			Visible = true;
			Color = Color.LightYellow;
			ArrowLength = 8;
			AutoPosition = true;
		}

		public bool Visible { get; set; }

		public object Tag { get; set; }

		public MarkPositions Positions
		{
			get { return positions; }
		}

		public MarksCallout Callout
		{
			get { return callout; }
		}

		public ChartPen Pen
		{
			get { return pen; }
		}

		public Shadow Shadow
		{
			get { return shadow; }
		}

		public Color Color { get; set; }

		public bool Transparent { get; set; }

		public bool Clip { get; set; }

		public bool MultiLine { get; set; }

		public bool CheckMarkArrowColor { get; set; }

		public MarksStyles Style { get; set; }

		public int ArrowLength { get; set; }

		public bool AutoPosition { get; set; }

		/// <summary>The index of the mark at a pixel, or -1.</summary>
		public int Clicked(int x, int y)
		{
			if (!Visible)
			{
				return -1;
			}
			for (int i = 0; i < positions.Count; i++)
			{
				if (positions[i].Bounds.Contains(x, y))
				{
					return i;
				}
			}
			return -1;
		}

		internal string TextOf(int index)
		{
			if (Style == MarksStyles.Label)
			{
				return series.Labels[index];
			}
			return series.YValues[index].ToString("#,##0.###", CultureInfo.CurrentCulture);
		}

		/// <summary>Draws each mark; a point without a position gets one above it.</summary>
		internal void Paint(Graphics3D g)
		{
			if (!Visible || g.Graphics == null)
			{
				return;
			}
			for (int i = 0; i < series.Count; i++)
			{
				string text = TextOf(i);
				Point point = new Point(series.CalcXPosValue(series.XValues[i]), series.CalcYPosValue(series.YValues[i]));
				if (i >= positions.Count)
				{
					SizeF size = g.MeasureString(g.Font, text);
					Position made = new Position();
					made.Width = (int)Math.Ceiling(size.Width) + 4;
					made.Height = (int)Math.Ceiling(size.Height) + 2;
					made.ArrowFrom = point;
					made.ArrowTo = new Point(point.X, point.Y - ArrowLength);
					made.LeftTop = new Point(point.X - made.Width / 2, made.ArrowTo.Y - made.Height);
					positions.Add(made);
				}
				Position position = positions[i];
				if (callout.Arrow.Visible)
				{
					using (Pen arrowPen = callout.Arrow.Create())
					{
						g.Graphics.DrawLine(arrowPen, position.ArrowFrom, position.ArrowTo);
					}
				}
				if (!Transparent)
				{
					using (SolidBrush back = new SolidBrush(Color))
					{
						g.Graphics.FillRectangle(back, position.Bounds);
					}
				}
				if (pen.Visible)
				{
					using (Pen border = pen.Create())
					{
						g.Graphics.DrawRectangle(border, position.Bounds);
					}
				}
				g.TextOut(g.Font, position.LeftTop.X + 2, position.LeftTop.Y + 1, text);
			}
		}
	}

	/// <summary>A list of points drawn against a horizontal and a vertical axis.</summary>
	public class Series
	{
		private readonly ValueList xValues = new ValueList();
		private readonly ValueList yValues = new ValueList();
		private readonly List<Color> colors = new List<Color>();
		private readonly StringList labels = new StringList();
		private readonly ChartPen pen = new ChartPen();
		private readonly ChartBrush brush = new ChartBrush();
		private readonly SeriesMarks marks;
		private Color color = Color.Red;

		public Series(Chart chart)
		{
			marks = new SeriesMarks(this);
			marks.Visible = false;
			Active = true;
			ShowInLegend = true;
			Title = string.Empty;
			if (chart != null)
			{
				chart.Series.Add(this);
			}
		}

		public event PaintChartEventHandler BeforeDrawValues;

		public event PaintChartEventHandler AfterDrawValues;

		public Chart Chart { get; internal set; }

		public bool Active { get; set; }

		public bool Visible
		{
			get { return Active; }
		}

		public bool ShowInLegend { get; set; }

		public string Title { get; set; }

		public object Tag { get; set; }

		/// <summary>The series colour; lines and bars are drawn with it.</summary>
		public Color Color
		{
			get { return color; }
			set
			{
				color = value;
				pen.Color = value;
				brush.Color = value;
			}
		}

		public bool ColorEach { get; set; }

		public ChartPen Pen
		{
			get { return pen; }
		}

		public ChartBrush Brush
		{
			get { return brush; }
		}

		/// <summary>Same as Brush.</summary>
		public ChartBrush bBrush
		{
			get { return brush; }
		}

		public SeriesMarks Marks
		{
			get { return marks; }
		}

		public StringList Labels
		{
			get { return labels; }
		}

		public ValueList XValues
		{
			get { return xValues; }
		}

		public ValueList YValues
		{
			get { return yValues; }
		}

		/// <summary>A Y value equal to this is a missing point and is not drawn.</summary>
		public double DefaultNullValue { get; set; }

		public HorizontalAxis HorizAxis { get; set; }

		public VerticalAxis VertAxis { get; set; }

		public Axis CustomHorizAxis { get; set; }

		public Axis CustomVertAxis { get; set; }

		public Axis GetHorizAxis
		{
			get { return Chart == null ? null : Chart.Axes.Bottom; }
		}

		public Axis GetVertAxis
		{
			get
			{
				if (Chart == null)
				{
					return null;
				}
				switch (VertAxis)
				{
					case VerticalAxis.Right:
						return Chart.Axes.Right;
					case VerticalAxis.Custom:
						return CustomVertAxis ?? Chart.Axes.Left;
					default:
						return Chart.Axes.Left;
				}
			}
		}

		public int Count
		{
			get { return yValues.Values.Count; }
		}

		public SeriesXYPoint this[int index]
		{
			get { return new SeriesXYPoint(yValues[index]); }
		}

		public int Add(double x, double y)
		{
			return Add(x, y, Color.Empty);
		}

		/// <summary>Adds a point; a transparent colour hides it.</summary>
		public int Add(double x, double y, Color pointColor)
		{
			xValues.Values.Add(x);
			yValues.Values.Add(y);
			colors.Add(pointColor);
			Changed();
			return Count - 1;
		}

		public virtual void Clear()
		{
			xValues.Values.Clear();
			yValues.Values.Clear();
			colors.Clear();
			labels.Items.Clear();
			Changed();
		}

		public double MinYValue()
		{
			Range range = new Range();
			for (int i = 0; i < Count; i++)
			{
				if (!IsNull(i))
				{
					range.Add(yValues[i]);
				}
			}
			return range.Min;
		}

		public int CalcXPosValue(double value)
		{
			return GetHorizAxis == null ? 0 : GetHorizAxis.CalcPosValue(value);
		}

		public int CalcYPosValue(double value)
		{
			return GetVertAxis == null ? 0 : GetVertAxis.CalcPosValue(value);
		}

		public void RefreshSeries()
		{
			Changed();
		}

		internal bool IsNull(int index)
		{
			double y = yValues[index];
			return y == DefaultNullValue && DefaultNullValue != 0 || double.IsNaN(y) || colors[index] == Color.Transparent;
		}

		internal Color ColorOf(int index)
		{
			return ColorEach && !colors[index].IsEmpty ? colors[index] : color;
		}

		internal virtual void AddToRange(bool horizontal, ref Range range)
		{
			for (int i = 0; i < Count; i++)
			{
				if (!IsNull(i))
				{
					range.Add(horizontal ? xValues[i] : yValues[i]);
				}
			}
		}

		/// <summary>The label of the point at an x value, or null.</summary>
		internal string LabelAt(double x)
		{
			for (int i = 0; i < Count && i < labels.Items.Count; i++)
			{
				if (xValues[i] == x && !string.IsNullOrEmpty(labels.Items[i]))
				{
					return labels.Items[i];
				}
			}
			if (xValues.DateTime && Count > 0)
			{
				return System.DateTime.FromOADate(x).ToShortDateString();
			}
			return null;
		}

		internal void Paint(Graphics3D g)
		{
			BeforeDrawValues?.Invoke(this, g);
			if (g.Graphics != null)
			{
				DrawValues(g.Graphics);
				marks.Paint(g);
			}
			AfterDrawValues?.Invoke(this, g);
		}

		/// <summary>A plain line through the points.</summary>
		internal virtual void DrawValues(Graphics graphics)
		{
			List<Point> run = new List<Point>();
			using (Pen line = pen.Create())
			{
				line.Color = color.IsEmpty ? Color.Black : color;
				for (int i = 0; i < Count; i++)
				{
					if (IsNull(i))
					{
						if (BreaksAtNulls)
						{
							DrawRun(graphics, line, run);
						}
						continue;
					}
					run.Add(new Point(CalcXPosValue(xValues[i]), CalcYPosValue(yValues[i])));
				}
				DrawRun(graphics, line, run);
			}
		}

		internal virtual bool BreaksAtNulls
		{
			get { return false; }
		}

		private static void DrawRun(Graphics graphics, Pen line, List<Point> run)
		{
			if (run.Count > 1)
			{
				graphics.DrawLines(line, run.ToArray());
			}
			run.Clear();
		}

		internal void Changed()
		{
			if (Chart != null)
			{
				Chart.Changed();
			}
		}
	}

	public class FastLine : Series
	{
		private readonly SeriesPointer pointer = new SeriesPointer();

		public FastLine(Chart chart)
			: base(chart)
		{
		}

		public ChartPen LinePen
		{
			get { return Pen; }
		}

		public SeriesPointer Pointer
		{
			get { return pointer; }
		}

		public TreatNullsStyle TreatNulls { get; set; }

		internal override bool BreaksAtNulls
		{
			get { return TreatNulls == TreatNullsStyle.DoNotPaint; }
		}
	}

	public class Line : Series
	{
		public Line(Chart chart)
			: base(chart)
		{
		}
	}

	public class Bar : Series
	{
		public Bar(Chart chart)
			: base(chart)
		{
			BarWidthPercent = 70;
			Marks.Visible = true;
		}

		public MultiBars MultiBar { get; set; }

		public BarStyles BarStyle { get; set; }

		public int BarWidthPercent { get; set; }

		/// <summary>Bar width in pixels; 0 uses BarWidthPercent.</summary>
		public int CustomBarWidth { get; set; }

		/// <summary>The value the bars start from.</summary>
		public double Origin { get; set; }

		public bool UseAxis { get; set; }

		/// <summary>Places a mark with this text at x, y.</summary>
		protected void AssignMarkPosition(TextShape shape, string text, int x, int y, SeriesMarks.Position position)
		{
			Chart chart = Chart;
			SizeF size = chart != null ? chart.Graphics3D.MeasureString(chart.Graphics3D.Font, text) : new SizeF(40, 14);
			position.LeftTop = new Point(x, y);
			position.Width = (int)Math.Ceiling(size.Width) + 4;
			position.Height = (int)Math.Ceiling(size.Height) + 2;
			position.ArrowTo = new Point(x + position.Width / 2, y + position.Height);
			position.ArrowFrom = position.ArrowTo;
		}

		internal override void AddToRange(bool horizontal, ref Range range)
		{
			base.AddToRange(horizontal, ref range);
			if (!horizontal && Count > 0)
			{
				range.Add(Origin);
			}
		}

		internal override void DrawValues(Graphics graphics)
		{
			int width = CustomBarWidth;
			if (width <= 0)
			{
				Axis axis = GetHorizAxis;
				double span = axis == null ? 1 : Math.Max(1, axis.Maximum - axis.Minimum);
				width = Math.Max(1, (int)(Math.Abs(axis == null ? 10 : axis.IEndPos - axis.IStartPos) / (span + 1) * BarWidthPercent / 100.0));
			}
			int origin = CalcYPosValue(Origin);
			for (int i = 0; i < Count; i++)
			{
				if (IsNull(i))
				{
					continue;
				}
				int x = CalcXPosValue(XValues[i]);
				int y = CalcYPosValue(YValues[i]);
				Rectangle bar = Rectangle.FromLTRB(x - width / 2, Math.Min(y, origin), x - width / 2 + width, Math.Max(y, origin));
				Color fill = ColorOf(i);
				if (fill.A > 0)
				{
					using (SolidBrush brush = new SolidBrush(fill))
					{
						graphics.FillRectangle(brush, bar);
					}
				}
				if (Pen.Visible)
				{
					using (Pen border = Pen.Create())
					{
						graphics.DrawRectangle(border, bar);
					}
				}
			}
		}
	}

	public class Candle : Series
	{
		private readonly List<double> opens = new List<double>();
		private readonly List<double> highs = new List<double>();
		private readonly List<double> lows = new List<double>();
		private readonly ChartPen highLowPen = new ChartPen();

		public Candle(Chart chart)
			: base(chart)
		{
			CandleWidth = 4;
			OpenCloseWidth = 4;
			UpCloseColor = Color.White;
		}

		public CandleStyles Style { get; set; }

		public int CandleWidth { get; set; }

		public int OpenCloseWidth { get; set; }

		public Color UpCloseColor { get; set; }

		public ChartPen HighLowPen
		{
			get { return highLowPen; }
		}

		public int LineWidth { get; set; }

		/// <summary>Adds a bar; its Y value is the close.</summary>
		public int AddCandle(double x, double open, double high, double low, double close)
		{
			opens.Add(open);
			highs.Add(high);
			lows.Add(low);
			return Add(x, close);
		}

		public override void Clear()
		{
			opens.Clear();
			highs.Clear();
			lows.Clear();
			base.Clear();
		}

		internal override void AddToRange(bool horizontal, ref Range range)
		{
			base.AddToRange(horizontal, ref range);
			if (!horizontal)
			{
				for (int i = 0; i < highs.Count; i++)
				{
					range.Add(highs[i]);
					range.Add(lows[i]);
				}
			}
		}

		internal override void DrawValues(Graphics graphics)
		{
			using (Pen line = new Pen(Color.IsEmpty ? Color.Black : Color, Math.Max(1, HighLowPen.Width)))
			using (SolidBrush up = new SolidBrush(UpCloseColor))
			using (SolidBrush down = new SolidBrush(Color.IsEmpty ? Color.Black : Color))
			{
				for (int i = 0; i < Count && i < highs.Count; i++)
				{
					int x = CalcXPosValue(XValues[i]);
					int open = CalcYPosValue(opens[i]);
					int close = CalcYPosValue(YValues[i]);
					graphics.DrawLine(line, x, CalcYPosValue(highs[i]), x, CalcYPosValue(lows[i]));
					int half = Math.Max(1, (Style == CandleStyles.CandleStick ? OpenCloseWidth : CandleWidth) / 2);
					if (Style == CandleStyles.CandleStick)
					{
						graphics.DrawLine(line, x - half, open, x, open);
						graphics.DrawLine(line, x, close, x + half, close);
					}
					else
					{
						Rectangle body = Rectangle.FromLTRB(x - half, Math.Min(open, close), x + half, Math.Max(open, close) + 1);
						graphics.FillRectangle(YValues[i] >= opens[i] ? up : down, body);
						graphics.DrawRectangle(line, body);
					}
				}
			}
		}
	}
}
