// Stand-in for Infragistics UltraWinEditors and UltraWinProgressBar: UltraTextEditor on a TextBox,
// UltraDateTimeEditor on a DateTimePicker, UltraPictureBox on a PictureBox, UltraProgressBar on a ProgressBar.
// Not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	public class UltraTextEditor : TextBox, ISupportInitialize
	{
		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	public class UltraDateTimeEditor : DateTimePicker, ISupportInitialize
	{
		public UltraDateTimeEditor()
		{
			Format = DateTimePickerFormat.Short;
		}

		/// <summary>The input mask; the picker keeps the short date format.</summary>
		public string MaskInput { get; set; }

		public bool Nullable { get; set; }

		public char PromptChar { get; set; }

		public new DateTime MinDate
		{
			get { return base.MinDate; }
			set { base.MinDate = Clamp(value, DateTimePicker.MinimumDateTime, DateTimePicker.MaximumDateTime); }
		}

		public new DateTime MaxDate
		{
			get { return base.MaxDate; }
			set { base.MaxDate = Clamp(value, DateTimePicker.MinimumDateTime, DateTimePicker.MaximumDateTime); }
		}

		/// <summary>The chosen date.</summary>
		public DateTime DateTime
		{
			get { return base.Value; }
			set { base.Value = Clamp(value, base.MinDate, base.MaxDate); }
		}

		/// <summary>The chosen date as an object; a DateTime when set.</summary>
		public new object Value
		{
			get { return base.Value; }
			set
			{
				if (value is DateTime)
				{
					DateTime = (DateTime)value;
				}
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		private static DateTime Clamp(DateTime value, DateTime min, DateTime max)
		{
			if (value < min)
			{
				return min;
			}
			return value > max ? max : value;
		}
	}

	public class UltraPictureBox : PictureBox
	{
		public Color BorderShadowColor { get; set; }

		/// <summary>The picture; an Image or anything else (then nothing is shown).</summary>
		public new object Image
		{
			get { return base.Image; }
			set { base.Image = value as System.Drawing.Image; }
		}
	}
}

namespace Infragistics.Win.UltraWinProgressBar
{
	public class UltraProgressBar : ProgressBar
	{
		private Appearance appearance;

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
			set
			{
				appearance = value;
				if (appearance != null)
				{
					appearance.ApplyTo(this, Font);
				}
			}
		}

		public Appearance FillAppearance { get; set; }

		public bool UseAppStyling { get; set; }
	}
}
