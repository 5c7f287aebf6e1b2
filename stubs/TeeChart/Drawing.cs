// Stand-in for Steema.TeeChart.Drawing: pens, brushes, fonts and Graphics3D, a thin wrapper over the
// System.Drawing.Graphics the chart paints with. Not the vendor's code.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Steema.TeeChart.Drawing
{
	public enum BevelStyles
	{
		None
	}

	public enum BufferStyle
	{
		DoubleBuffer
	}

	/// <summary>A point in axis values.</summary>
	public struct PointDouble
	{
		public double X;
		public double Y;

		public PointDouble(double x, double y)
		{
			X = x;
			Y = y;
		}
	}

	public class ChartPen
	{
		public ChartPen()
		{
			Color = Color.Black;
			Width = 1;
			Visible = true;
			Length = 4;
		}

		public Color Color { get; set; }

		public int Width { get; set; }

		public DashStyle Style { get; set; }

		public bool Visible { get; set; }

		/// <summary>Tick length, for the pens that draw axis ticks.</summary>
		public int Length { get; set; }

		internal Pen Create()
		{
			Pen pen = new Pen(Color.IsEmpty ? Color.Black : Color, Math.Max(1, Width));
			pen.DashStyle = Style;
			return pen;
		}
	}

	public class Gradient
	{
		public Color StartColor { get; set; }

		public Color MiddleColor { get; set; }

		public Color EndColor { get; set; }

		public float SigmaFocus { get; set; }

		public float SigmaScale { get; set; }

		public bool UseMiddle { get; set; }

		public bool Visible { get; set; }
	}

	public class ChartBrush
	{
		private readonly Gradient gradient = new Gradient();

		internal ChartBrush()
		{
			Color = Color.White;
			Solid = true;
			Visible = true;
		}

		public Color Color { get; set; }

		public Color ForegroundColor { get; set; }

		public Gradient Gradient
		{
			get { return gradient; }
		}

		public bool Solid { get; set; }

		public HatchStyle Style { get; set; }

		/// <summary>0 (opaque) to 100 (invisible).</summary>
		public int Transparency { get; set; }

		public bool Visible { get; set; }

		internal Brush Create()
		{
			int alpha = (int)(Color.A * (100 - Math.Min(100, Math.Max(0, Transparency))) / 100.0);
			Color back = Color.FromArgb(alpha, Color);
			if (!Solid)
			{
				Color fore = ForegroundColor.IsEmpty ? Color.Black : ForegroundColor;
				return new HatchBrush(Style, Color.FromArgb(alpha, fore), back);
			}
			return new SolidBrush(back);
		}
	}

	public class ChartFont
	{
		private Font font;

		public ChartFont()
		{
			Name = "Tahoma";
			Size = 8;
			Color = Color.Black;
		}

		public string Name { get; set; }

		public int Size { get; set; }

		public bool Bold { get; set; }

		public bool Italic { get; set; }

		public bool Underline { get; set; }

		public bool Strikeout { get; set; }

		public Color Color { get; set; }

		/// <summary>The System.Drawing font for the current settings.</summary>
		internal Font DrawingFont
		{
			get
			{
				FontStyle style = (Bold ? FontStyle.Bold : 0) | (Italic ? FontStyle.Italic : 0) | (Underline ? FontStyle.Underline : 0) | (Strikeout ? FontStyle.Strikeout : 0);
				float size = Math.Max(1, Size);
				if (font == null || font.Name != Name || font.Size != size || font.Style != style)
				{
					try
					{
						font = new Font(Name ?? "Tahoma", size, style, GraphicsUnit.Point);
					}
					catch (ArgumentException)
					{
						font = new Font(FontFamily.GenericSansSerif, size, style, GraphicsUnit.Point);
					}
				}
				return font;
			}
		}
	}

	public class Shadow
	{
		public bool Visible { get; set; }
	}

	/// <summary>A text box: its brush fills the box.</summary>
	public class TextShape
	{
		private readonly ChartBrush brush = new ChartBrush();

		public TextShape(Chart chart)
		{
		}

		public ChartBrush Brush
		{
			get { return brush; }
		}
	}

	/// <summary>Draws on the Graphics of the current paint; measures with a scratch Graphics otherwise.</summary>
	public class Graphics3D
	{
		private static readonly Graphics measure = Graphics.FromImage(new Bitmap(1, 1));
		private ChartFont font = new ChartFont();
		private SmoothingMode smoothingMode;
		private TextRenderingHint textAntiAliasing;

		internal Graphics3D()
		{
		}

		internal Graphics Graphics { get; private set; }

		public ChartFont Font
		{
			get { return font; }
			set { font = value ?? new ChartFont(); }
		}

		public int FontHeight
		{
			get { return font.DrawingFont.Height; }
		}

		public SmoothingMode SmoothingMode
		{
			get { return smoothingMode; }
			set
			{
				smoothingMode = value;
				if (Graphics != null && value != SmoothingMode.Invalid)
				{
					Graphics.SmoothingMode = value;
				}
			}
		}

		public TextRenderingHint TextAntiAliasing
		{
			get { return textAntiAliasing; }
			set
			{
				textAntiAliasing = value;
				if (Graphics != null)
				{
					Graphics.TextRenderingHint = value;
				}
			}
		}

		public BufferStyle BufferStyle { get; set; }

		/// <summary>No shadows are drawn; nothing to clear.</summary>
		public void ClearShadow()
		{
		}

		public void ClipRectangle(int left, int top, int right, int bottom)
		{
			if (Graphics != null)
			{
				Graphics.SetClip(System.Drawing.Rectangle.FromLTRB(left, top, right, bottom));
			}
		}

		public void UnClip()
		{
			if (Graphics != null)
			{
				Graphics.ResetClip();
			}
		}

		public void Draw(Rectangle rectangle, Image image, bool transparent)
		{
			if (Graphics != null && image != null)
			{
				Graphics.DrawImage(image, rectangle);
			}
		}

		public void FillRectangle(Brush brush, int left, int top, int right, int bottom)
		{
			if (Graphics != null)
			{
				Graphics.FillRectangle(brush, System.Drawing.Rectangle.FromLTRB(left, top, right, bottom));
			}
		}

		/// <summary>Outlines the rectangle.</summary>
		public void Rectangle(int left, int top, int right, int bottom)
		{
			if (Graphics != null)
			{
				Graphics.DrawRectangle(Pens.Gray, System.Drawing.Rectangle.FromLTRB(left, top, right, bottom));
			}
		}

		public SizeF MeasureString(ChartFont chartFont, string text)
		{
			return (Graphics ?? measure).MeasureString(text ?? string.Empty, chartFont.DrawingFont);
		}

		public float TextWidth(string text)
		{
			return TextWidth(font, text);
		}

		public float TextWidth(ChartFont chartFont, string text)
		{
			return MeasureString(chartFont, text).Width;
		}

		public void TextOut(ChartFont chartFont, int x, int y, string text)
		{
			if (Graphics != null)
			{
				using (SolidBrush brush = new SolidBrush(chartFont.Color))
				{
					Graphics.DrawString(text ?? string.Empty, chartFont.DrawingFont, brush, x, y);
				}
			}
		}

		internal void Begin(Graphics graphics)
		{
			Graphics = graphics;
			if (smoothingMode != SmoothingMode.Invalid && smoothingMode != SmoothingMode.Default)
			{
				graphics.SmoothingMode = smoothingMode;
			}
			graphics.TextRenderingHint = textAntiAliasing;
		}

		internal void End()
		{
			Graphics = null;
		}
	}
}
