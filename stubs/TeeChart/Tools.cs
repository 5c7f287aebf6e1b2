// Stand-in for Steema.TeeChart.Tools: cursor, color line, draw line, drag marks, series band and annotation tools.
// Each keeps what the program sets, draws itself plainly and answers the mouse where the program relies on it.
// Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;

namespace Steema.TeeChart.Tools
{
	public enum CursorToolStyles
	{
		Horizontal,
		Vertical,
		Both
	}

	public class CursorChangeEventArgs : System.EventArgs
	{
		internal CursorChangeEventArgs(int y)
		{
			this.y = y;
		}

		/// <summary>The mouse's pixel row.</summary>
		public int y { get; private set; }
	}

	public delegate void CursorChangeEventHandler(object sender, CursorChangeEventArgs e);

	public delegate void DrawLineEventHandler(DrawLine sender);

	public class DragMarkEventArgs : System.EventArgs
	{
	}

	public delegate void DragMarkDraggingEventHandler(object sender, DragMarkEventArgs e);

	public abstract class Tool
	{
		private bool active = true;

		protected Tool()
		{
		}

		protected Tool(Chart chart)
		{
			if (chart != null)
			{
				chart.Tools.Add(this);
			}
		}

		public Chart Chart { get; internal set; }

		public bool Active
		{
			get { return active; }
			set { SetActive(value); }
		}

		public object Tag { get; set; }

		public void Invalidate()
		{
			if (Chart != null)
			{
				Chart.Invalidate();
			}
		}

		protected virtual void SetActive(bool value)
		{
			active = value;
			Invalidate();
		}

		protected virtual void MouseEvent(MouseEventKinds kind, MouseEventArgs e, ref Cursor c)
		{
		}

		internal void OnMouse(MouseEventKinds kind, MouseEventArgs e, ref Cursor c)
		{
			MouseEvent(kind, e, ref c);
		}

		internal virtual void Paint(Graphics3D g)
		{
		}

		/// <summary>Keeps the mouse for this tool until the button is let go.</summary>
		internal void TakeMouse()
		{
			if (Chart != null)
			{
				Chart.MouseOwner = this;
			}
		}

		internal Axis HorizontalAxisOf(Series series)
		{
			return series != null && series.GetHorizAxis != null ? series.GetHorizAxis : Chart.Axes.Bottom;
		}

		internal Axis VerticalAxisOf(Series series)
		{
			return series != null && series.GetVertAxis != null ? series.GetVertAxis : Chart.Axes.Left;
		}
	}

	/// <summary>Crosshair lines at XValue / YValue; follows the mouse when asked and raises Change.</summary>
	public class CursorTool : Tool
	{
		private bool dragging;

		public CursorTool()
		{
			Style = CursorToolStyles.Both;
			Visible = true;
			MouseButton = MouseButtons.Left;
		}

		public event CursorChangeEventHandler Change;

		public CursorToolStyles Style { get; set; }

		public bool FollowMouse { get; set; }

		/// <summary>When set, XValue moves to the nearest point of Series.</summary>
		public bool Snap { get; set; }

		public bool Visible { get; set; }

		public MouseButtons MouseButton { get; set; }

		public Series Series { get; set; }

		public double XValue { get; set; }

		public double YValue { get; set; }

		protected override void MouseEvent(MouseEventKinds kind, MouseEventArgs e, ref Cursor c)
		{
			if (Chart == null)
			{
				return;
			}
			if (kind == MouseEventKinds.Down && MouseButton != MouseButtons.None && (e.Button & MouseButton) != 0)
			{
				dragging = true;
			}
			else if (kind == MouseEventKinds.Up)
			{
				dragging = false;
			}
			if ((kind == MouseEventKinds.Move && (FollowMouse || dragging)) || (kind == MouseEventKinds.Down && dragging))
			{
				if (!Chart.ChartRect.Contains(e.Location))
				{
					return;
				}
				XValue = HorizontalAxisOf(Series).CalcPosPoint(e.X);
				YValue = VerticalAxisOf(Series).CalcPosPoint(e.Y);
				if (Snap && Series != null && Series.Count > 0)
				{
					int nearest = 0;
					for (int i = 1; i < Series.Count; i++)
					{
						if (Math.Abs(Series.XValues[i] - XValue) < Math.Abs(Series.XValues[nearest] - XValue))
						{
							nearest = i;
						}
					}
					XValue = Series.XValues[nearest];
				}
				Invalidate();
				Change?.Invoke(this, new CursorChangeEventArgs(e.Y));
			}
		}

		internal override void Paint(Graphics3D g)
		{
			if (!Visible || g.Graphics == null)
			{
				return;
			}
			Rectangle rect = Chart.ChartRect;
			if (Style != CursorToolStyles.Horizontal)
			{
				int x = HorizontalAxisOf(Series).CalcPosValue(XValue);
				g.Graphics.DrawLine(Pens.Gray, x, rect.Top, x, rect.Bottom);
			}
			if (Style != CursorToolStyles.Vertical)
			{
				int y = VerticalAxisOf(Series).CalcPosValue(YValue);
				g.Graphics.DrawLine(Pens.Gray, rect.Left, y, rect.Right, y);
			}
		}
	}

	/// <summary>A line at a value of an axis; the mouse can drag it.</summary>
	public class ColorLine : Tool
	{
		private readonly ChartPen pen = new ChartPen();
		private Axis axis;
		private bool dragging;

		public ColorLine(Chart chart)
			: base(chart)
		{
			AllowDrag = true;
		}

		public Axis Axis
		{
			get { return axis ?? (Chart != null ? Chart.Axes.Left : null); }
			set { axis = value; }
		}

		public double Value { get; set; }

		public ChartPen Pen
		{
			get { return pen; }
		}

		public bool AllowDrag { get; set; }

		public Chart ParentChart
		{
			get { return Chart; }
		}

		/// <summary>True when the line runs up and down (it marks a value of a horizontal axis).</summary>
		protected bool IsVertical
		{
			get { return Axis != null && Axis.Horizontal; }
		}

		protected bool IsInBounds(int x, int y)
		{
			return Chart != null && Chart.ChartRect.Contains(x, y);
		}

		/// <summary>Called while the mouse drags the line.</summary>
		protected virtual void DoDragLine()
		{
		}

		/// <summary>Called when the mouse lets go of the line.</summary>
		protected virtual void DoEndDragLine()
		{
		}

		protected override void MouseEvent(MouseEventKinds kind, MouseEventArgs e, ref Cursor c)
		{
			if (Axis == null)
			{
				return;
			}
			int position = Axis.CalcPosValue(Value);
			int mouse = IsVertical ? e.X : e.Y;
			if (kind == MouseEventKinds.Down && AllowDrag && e.Button == MouseButtons.Left && Math.Abs(mouse - position) <= 3 && IsInBounds(e.X, e.Y))
			{
				dragging = true;
				TakeMouse();
			}
			else if (kind == MouseEventKinds.Move && dragging)
			{
				Value = Axis.CalcPosPoint(mouse);
				c = IsVertical ? Cursors.VSplit : Cursors.HSplit;
				Invalidate();
				DoDragLine();
			}
			else if (kind == MouseEventKinds.Up && dragging)
			{
				dragging = false;
				DoEndDragLine();
			}
		}

		internal override void Paint(Graphics3D g)
		{
			if (g.Graphics == null || Axis == null || !pen.Visible)
			{
				return;
			}
			Rectangle rect = Chart.ChartRect;
			int position = Axis.CalcPosValue(Value);
			using (Pen line = pen.Create())
			{
				if (IsVertical)
				{
					g.Graphics.DrawLine(line, position, rect.Top, position, rect.Bottom);
				}
				else
				{
					g.Graphics.DrawLine(line, rect.Left, position, rect.Right, position);
				}
			}
		}
	}

	/// <summary>One line of a DrawLine tool, in axis values.</summary>
	public class DrawLineItem
	{
		private readonly DrawLine owner;

		public DrawLineItem(DrawLine owner)
		{
			this.owner = owner;
		}

		public PointDouble StartPos { get; set; }

		public PointDouble EndPos { get; set; }

		/// <summary>The pen of this line; null draws with the tool's pen.</summary>
		public ChartPen Pen { get; set; }

		public Rectangle StartHandle
		{
			get { return Handle(owner.PixelOf(StartPos)); }
		}

		public Rectangle EndHandle
		{
			get { return Handle(owner.PixelOf(EndPos)); }
		}

		private static Rectangle Handle(Point center)
		{
			return new Rectangle(center.X - 3, center.Y - 3, 6, 6);
		}
	}

	public class DrawLineItemCollection
	{
		internal readonly List<DrawLineItem> List = new List<DrawLineItem>();

		public int Count
		{
			get { return List.Count; }
		}

		public DrawLineItem this[int index]
		{
			get { return List[index]; }
		}

		public int Add(DrawLineItem item)
		{
			List.Add(item);
			return List.Count - 1;
		}

		public int IndexOf(DrawLineItem item)
		{
			return List.IndexOf(item);
		}

		public void Remove(DrawLineItem item)
		{
			List.Remove(item);
		}
	}

	/// <summary>Lines the user draws and drags with the mouse.</summary>
	public class DrawLine : Tool
	{
		private readonly DrawLineItemCollection lines = new DrawLineItemCollection();
		private readonly ChartPen pen = new ChartPen();
		private DrawLineItem selected;
		private DrawLineItem dragItem;
		private DrawLineItem newItem;
		private int dragPart;
		private bool dragStarted;
		private Point lastMouse;

		public DrawLine(Chart chart)
			: base(chart)
		{
			Button = MouseButtons.Left;
			EnableDraw = true;
			EnableSelect = true;
		}

		public event DrawLineEventHandler DragLine;

		public event DrawLineEventHandler DraggedLine;

		public event DrawLineEventHandler NewLine;

		public event DrawLineEventHandler Select;

		public DrawLineItemCollection Lines
		{
			get { return lines; }
		}

		public ChartPen Pen
		{
			get { return pen; }
		}

		public DrawLineItem Selected
		{
			get { return selected; }
			set
			{
				selected = value;
				Invalidate();
			}
		}

		public MouseButtons Button { get; set; }

		public bool EnableDraw { get; set; }

		public bool EnableSelect { get; set; }

		/// <summary>The series whose axes the line values are in; Bottom and Left when none.</summary>
		public Series Series { get; set; }

		/// <summary>The line passing within a few pixels of a point, or null.</summary>
		public DrawLineItem Clicked(int x, int y)
		{
			for (int i = lines.Count - 1; i >= 0; i--)
			{
				if (Distance(new Point(x, y), PixelOf(lines[i].StartPos), PixelOf(lines[i].EndPos)) <= 4)
				{
					return lines[i];
				}
			}
			return null;
		}

		public void DeleteSelected()
		{
			if (selected != null)
			{
				lines.Remove(selected);
				selected = null;
				Invalidate();
			}
		}

		/// <summary>The line under a point, as Clicked.</summary>
		protected DrawLineItem GetCurrentDrawLineItem(int x, int y)
		{
			return Clicked(x, y);
		}

		internal Point PixelOf(PointDouble value)
		{
			if (Chart == null)
			{
				return Point.Empty;
			}
			return new Point(HorizontalAxisOf(Series).CalcPosValue(value.X), VerticalAxisOf(Series).CalcPosValue(value.Y));
		}

		private PointDouble ValueOf(Point pixel)
		{
			return new PointDouble(HorizontalAxisOf(Series).CalcPosPoint(pixel.X), VerticalAxisOf(Series).CalcPosPoint(pixel.Y));
		}

		protected override void MouseEvent(MouseEventKinds kind, MouseEventArgs e, ref Cursor c)
		{
			if (Chart == null)
			{
				return;
			}
			if (kind == MouseEventKinds.Down)
			{
				if ((e.Button & Button) == 0)
				{
					return;
				}
				DrawLineItem hit = EnableSelect ? Clicked(e.X, e.Y) : null;
				if (hit != null)
				{
					Selected = hit;
					Select?.Invoke(this);
					dragItem = hit;
					dragStarted = false;
					dragPart = hit.StartHandle.Contains(e.Location) ? 1 : hit.EndHandle.Contains(e.Location) ? 2 : 0;
					lastMouse = e.Location;
					TakeMouse();
				}
				else if (EnableDraw && Chart.ChartRect.Contains(e.Location))
				{
					newItem = new DrawLineItem(this);
					newItem.StartPos = ValueOf(e.Location);
					newItem.EndPos = newItem.StartPos;
					TakeMouse();
				}
			}
			else if (kind == MouseEventKinds.Move)
			{
				if (dragItem != null && (e.Button & Button) != 0)
				{
					if (!dragStarted)
					{
						dragStarted = true;
						DragLine?.Invoke(this);
					}
					Point start = PixelOf(dragItem.StartPos);
					Point end = PixelOf(dragItem.EndPos);
					Size delta = new Size(e.X - lastMouse.X, e.Y - lastMouse.Y);
					if (dragPart != 2)
					{
						dragItem.StartPos = ValueOf(start + delta);
					}
					if (dragPart != 1)
					{
						dragItem.EndPos = ValueOf(end + delta);
					}
					lastMouse = e.Location;
					Invalidate();
				}
				else if (newItem != null)
				{
					newItem.EndPos = ValueOf(e.Location);
					Invalidate();
				}
			}
			else if (kind == MouseEventKinds.Up)
			{
				if (dragItem != null)
				{
					dragItem = null;
					if (dragStarted)
					{
						DraggedLine?.Invoke(this);
					}
				}
				if (newItem != null)
				{
					DrawLineItem made = newItem;
					newItem = null;
					lines.Add(made);
					Invalidate();
					NewLine?.Invoke(this);
				}
			}
		}

		internal override void Paint(Graphics3D g)
		{
			if (g.Graphics == null)
			{
				return;
			}
			List<DrawLineItem> all = new List<DrawLineItem>(lines.List);
			if (newItem != null)
			{
				all.Add(newItem);
			}
			foreach (DrawLineItem item in all)
			{
				ChartPen itemPen = item.Pen ?? pen;
				if (!itemPen.Visible)
				{
					continue;
				}
				using (Pen line = itemPen.Create())
				{
					g.Graphics.DrawLine(line, PixelOf(item.StartPos), PixelOf(item.EndPos));
				}
				if (item == selected)
				{
					g.Graphics.FillRectangle(Brushes.Black, item.StartHandle);
					g.Graphics.FillRectangle(Brushes.Black, item.EndHandle);
				}
			}
		}

		private static double Distance(Point p, Point a, Point b)
		{
			double dx = b.X - a.X;
			double dy = b.Y - a.Y;
			double length = dx * dx + dy * dy;
			double t = length == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / length));
			double x = a.X + t * dx - p.X;
			double y = a.Y + t * dy - p.Y;
			return Math.Sqrt(x * x + y * y);
		}
	}

	/// <summary>Lets the mouse move the marks of a series.</summary>
	public class DragMarks : Tool
	{
		private int dragIndex = -1;
		private Point lastMouse;

		public DragMarks(Chart chart)
			: base(chart)
		{
		}

		public event DragMarkDraggingEventHandler Dragging;

		public Series Series { get; set; }

		/// <summary>Called when a mark has been let go.</summary>
		protected virtual void OnDragged(DragMarkEventArgs e)
		{
		}

		/// <summary>Called while a mark moves; raises Dragging.</summary>
		protected virtual void OnDragging(DragMarkEventArgs e)
		{
			Dragging?.Invoke(this, e);
		}

		protected override void MouseEvent(MouseEventKinds kind, MouseEventArgs e, ref Cursor c)
		{
			if (Series == null)
			{
				return;
			}
			if (kind == MouseEventKinds.Down && e.Button == MouseButtons.Left)
			{
				dragIndex = Series.Marks.Clicked(e.X, e.Y);
				lastMouse = e.Location;
				if (dragIndex >= 0)
				{
					TakeMouse();
				}
			}
			else if (kind == MouseEventKinds.Move && dragIndex >= 0 && dragIndex < Series.Marks.Positions.Count)
			{
				SeriesMarks.Position position = Series.Marks.Positions[dragIndex];
				position.LeftTop.X += e.X - lastMouse.X;
				position.LeftTop.Y += e.Y - lastMouse.Y;
				position.ArrowTo = new Point(position.LeftTop.X + position.Width / 2, position.LeftTop.Y + position.Height);
				position.Custom = true;
				lastMouse = e.Location;
				c = Cursors.SizeAll;
				OnDragging(new DragMarkEventArgs());
				Invalidate();
			}
			else if (kind == MouseEventKinds.Up && dragIndex >= 0)
			{
				dragIndex = -1;
				OnDragged(new DragMarkEventArgs());
			}
		}
	}

	/// <summary>Fills the band between two series.</summary>
	public class SeriesBandTool : Tool
	{
		private readonly ChartBrush brush = new ChartBrush();
		private readonly Gradient gradient = new Gradient();

		public SeriesBandTool()
		{
		}

		public SeriesBandTool(Chart chart)
			: base(chart)
		{
		}

		public Series Series { get; set; }

		public Series Series2 { get; set; }

		public ChartBrush Brush
		{
			get { return brush; }
		}

		public Gradient Gradient
		{
			get { return gradient; }
		}

		internal override void Paint(Graphics3D g)
		{
			if (g.Graphics == null || Series == null || Series2 == null || !brush.Visible)
			{
				return;
			}
			int count = Math.Min(Series.Count, Series2.Count);
			List<Point> outline = new List<Point>();
			for (int i = 0; i < count; i++)
			{
				outline.Add(new Point(Series.CalcXPosValue(Series.XValues[i]), Series.CalcYPosValue(Series.YValues[i])));
			}
			for (int i = count - 1; i >= 0; i--)
			{
				outline.Add(new Point(Series2.CalcXPosValue(Series2.XValues[i]), Series2.CalcYPosValue(Series2.YValues[i])));
			}
			if (outline.Count < 3)
			{
				return;
			}
			g.Graphics.SetClip(Chart.ChartRect);
			using (System.Drawing.Brush fill = brush.Create())
			{
				g.Graphics.FillPolygon(fill, outline.ToArray());
			}
			g.Graphics.ResetClip();
		}
	}

	/// <summary>A text box at a pixel position.</summary>
	public class Annotation : Tool, IDisposable
	{
		private readonly TextShape shape;

		public Annotation(Chart chart)
			: base(chart)
		{
			shape = new TextShape(chart);
		}

		public string Text { get; set; }

		public int Left { get; set; }

		public int Top { get; set; }

		public TextShape Shape
		{
			get { return shape; }
		}

		/// <summary>Takes the annotation off its chart.</summary>
		public void Dispose()
		{
			if (Chart != null)
			{
				Chart.Tools.Remove(this);
			}
		}

		internal override void Paint(Graphics3D g)
		{
			if (g.Graphics == null || string.IsNullOrEmpty(Text))
			{
				return;
			}
			SizeF size = g.MeasureString(g.Font, Text);
			Rectangle box = new Rectangle(Left, Top, (int)size.Width + 6, (int)size.Height + 4);
			using (System.Drawing.Brush fill = shape.Brush.Create())
			{
				g.Graphics.FillRectangle(fill, box);
			}
			g.TextOut(g.Font, Left + 3, Top + 2, Text);
		}
	}
}
