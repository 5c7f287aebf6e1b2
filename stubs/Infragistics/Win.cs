// Stand-in for Infragistics.Win (appearances, fonts, shared enums, value lists, menu items). Not the vendor's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public enum DefaultableBoolean
	{
		Default,
		True,
		False
	}

	public enum Alpha
	{
		Transparent,
		UseAlphaLevel,
		Opaque
	}

	public enum UIElementButtonStyle
	{
		Button3D,
		VisualStudio2005ButtonToolbox
	}

	public enum UIElementBorderStyle
	{
		Solid,
		Dotted
	}

	public enum GradientStyle
	{
		Vertical,
		Horizontal
	}

	public enum GradientAlignment
	{
		Element
	}

	public enum TextTrimming
	{
		EllipsisCharacter
	}

	public enum HAlign
	{
		Default,
		Center,
		Right
	}

	public enum ToolTipImage
	{
		Custom,
		Info,
		Warning,
		Error
	}

	/// <summary>Font settings of an appearance; Default leaves the control's font as it is.</summary>
	public class FontData
	{
		private string name;
		private float sizeInPoints;
		private DefaultableBoolean bold;
		private DefaultableBoolean italic;
		private DefaultableBoolean underline;
		private DefaultableBoolean strikeout;

		internal event EventHandler Changed;

		public string Name
		{
			get { return name; }
			set { name = value; OnChanged(); }
		}

		public float SizeInPoints
		{
			get { return sizeInPoints; }
			set { sizeInPoints = value; OnChanged(); }
		}

		public DefaultableBoolean Bold
		{
			get { return bold; }
			set { bold = value; OnChanged(); }
		}

		public DefaultableBoolean Italic
		{
			get { return italic; }
			set { italic = value; OnChanged(); }
		}

		public DefaultableBoolean Underline
		{
			get { return underline; }
			set { underline = value; OnChanged(); }
		}

		public DefaultableBoolean Strikeout
		{
			get { return strikeout; }
			set { strikeout = value; OnChanged(); }
		}

		private void OnChanged()
		{
			Changed?.Invoke(this, EventArgs.Empty);
		}

		internal bool IsDefault
		{
			get
			{
				return string.IsNullOrEmpty(name) && sizeInPoints <= 0 && bold == DefaultableBoolean.Default && italic == DefaultableBoolean.Default
					&& underline == DefaultableBoolean.Default && strikeout == DefaultableBoolean.Default;
			}
		}

		/// <summary>The font these settings make from a base font.</summary>
		internal Font Resolve(Font baseFont)
		{
			if (IsDefault || baseFont == null)
			{
				return baseFont;
			}
			FontStyle style = baseFont.Style;
			style = Flag(style, FontStyle.Bold, bold);
			style = Flag(style, FontStyle.Italic, italic);
			style = Flag(style, FontStyle.Underline, underline);
			style = Flag(style, FontStyle.Strikeout, strikeout);
			string family = string.IsNullOrEmpty(name) ? baseFont.FontFamily.Name : name;
			float size = sizeInPoints > 0 ? sizeInPoints : baseFont.SizeInPoints;
			try
			{
				return new Font(family, size, style, GraphicsUnit.Point);
			}
			catch (ArgumentException)
			{
				return new Font(baseFont.FontFamily, size, style, GraphicsUnit.Point);
			}
		}

		private static FontStyle Flag(FontStyle style, FontStyle flag, DefaultableBoolean value)
		{
			if (value == DefaultableBoolean.True)
			{
				return style | flag;
			}
			if (value == DefaultableBoolean.False)
			{
				return style & ~flag;
			}
			return style;
		}
	}

	/// <summary>Colours, font and alignment given to a control or a part of one.</summary>
	public class Appearance
	{
		private Color backColor = Color.Empty;
		private Color foreColor = Color.Empty;
		private HAlign textHAlign;
		private object image;
		private readonly FontData fontData = new FontData();

		internal event EventHandler Changed;

		public Appearance()
		{
			fontData.Changed += (s, e) => OnChanged();
		}

		public Color BackColor
		{
			get { return backColor; }
			set { backColor = value; OnChanged(); }
		}

		public Color BackColor2 { get; set; }

		public Color BorderColor { get; set; }

		public Color BorderColor3DBase { get; set; }

		public Color ForeColor
		{
			get { return foreColor; }
			set { foreColor = value; OnChanged(); }
		}

		public short AlphaLevel { get; set; }

		public Alpha BackColorAlpha { get; set; }

		public Alpha BorderAlpha { get; set; }

		public Alpha ThemedElementAlpha { get; set; }

		public Alpha ForegroundAlpha { get; set; }

		public GradientStyle BackGradientStyle { get; set; }

		public GradientAlignment BackGradientAlignment { get; set; }

		public TextTrimming TextTrimming { get; set; }

		public HAlign TextHAlign
		{
			get { return textHAlign; }
			set { textHAlign = value; OnChanged(); }
		}

		public string TextHAlignAsString
		{
			get { return textHAlign.ToString(); }
			set
			{
				HAlign parsed;
				TextHAlign = Enum.TryParse(value, true, out parsed) ? parsed : HAlign.Default;
			}
		}

		public string TextVAlignAsString { get; set; }

		public FontData FontData
		{
			get { return fontData; }
		}

		/// <summary>An Image, or an int index into the owner's image list.</summary>
		public object Image
		{
			get { return image; }
			set { image = value; OnChanged(); }
		}

		private void OnChanged()
		{
			Changed?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>Puts the colours and font of this appearance on a control.</summary>
		internal void ApplyTo(Control control, Font baseFont)
		{
			if (!backColor.IsEmpty)
			{
				try
				{
					control.BackColor = backColor;
				}
				catch (ArgumentException)
				{
					// the control does not take a transparent back colour
				}
			}
			if (!foreColor.IsEmpty)
			{
				control.ForeColor = foreColor;
			}
			if (!fontData.IsDefault)
			{
				control.Font = fontData.Resolve(baseFont ?? control.Font);
			}
		}

		internal ContentAlignment Align(ContentAlignment current)
		{
			switch (textHAlign)
			{
				case HAlign.Center:
					return ContentAlignment.MiddleCenter;
				case HAlign.Right:
					return ContentAlignment.MiddleRight;
				default:
					return current;
			}
		}
	}

	/// <summary>One entry of a drop-down value list.</summary>
	public class ValueListItem
	{
		internal ValueListItem(object dataValue, string displayText)
		{
			DataValue = dataValue;
			DisplayText = displayText;
		}

		internal object DataValue { get; private set; }

		public string DisplayText { get; set; }
	}

	public class ValueListItemsCollection : List<ValueListItem>
	{
	}

	public class ValueList
	{
		private readonly ValueListItemsCollection items = new ValueListItemsCollection();

		public ValueListItemsCollection ValueListItems
		{
			get { return items; }
		}
	}
}

namespace Infragistics.Win.IGControls
{
	/// <summary>A menu item of the tab context menu; a Windows Forms MenuItem with an image.</summary>
	public class IGMenuItem : MenuItem
	{
		public IGMenuItem(string text)
			: base(text)
		{
		}

		public Image Image { get; set; }
	}

	/// <summary>The context menu shown for a tab; a Windows Forms ContextMenu.</summary>
	public class IGPopupMenu : ContextMenu
	{
		public Size ImageSize { get; set; }

		public bool ShowImages { get; set; }
	}
}

namespace Infragistics.Shared
{
	// Only imported by the program; this keeps the namespace in existence.
	internal static class NamespaceAnchor
	{
	}
}

namespace Infragistics.Shared.Serialization
{
	// Only imported by the program; this keeps the namespace in existence.
	internal static class NamespaceAnchor
	{
	}
}

namespace Infragistics.Win.UltraWinSchedule
{
	// Only imported by the program; this keeps the namespace in existence.
	internal static class NamespaceAnchor
	{
	}
}
