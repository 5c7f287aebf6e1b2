// Stand-in for Infragistics UltraWinMisc: UltraLabel on a Label, UltraButton and UltraDropDownButton on a Button,
// UltraPopupControlContainer showing its control in a ToolStripDropDown. Not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	public class UltraLabel : Label
	{
		private Appearance appearance;

		public Appearance Appearance
		{
			get
			{
				if (appearance == null)
				{
					Appearance = new Appearance();
				}
				return appearance;
			}
			set
			{
				if (appearance != null)
				{
					appearance.Changed -= OnAppearanceChanged;
				}
				appearance = value;
				if (appearance != null)
				{
					appearance.Changed += OnAppearanceChanged;
				}
				OnAppearanceChanged(this, EventArgs.Empty);
			}
		}

		private void OnAppearanceChanged(object sender, EventArgs e)
		{
			if (appearance != null)
			{
				appearance.ApplyTo(this, Font);
				TextAlign = appearance.Align(TextAlign);
			}
		}
	}

	public class UltraButton : Button
	{
		private Appearance appearance;

		public Appearance Appearance
		{
			get
			{
				if (appearance == null)
				{
					Appearance = new Appearance();
				}
				return appearance;
			}
			set
			{
				if (appearance != null)
				{
					appearance.Changed -= OnAppearanceChanged;
				}
				appearance = value;
				if (appearance != null)
				{
					appearance.Changed += OnAppearanceChanged;
				}
				OnAppearanceChanged(this, EventArgs.Empty);
			}
		}

		public UIElementButtonStyle ButtonStyle { get; set; }

		/// <summary>The back colour drawn under the appearance.</summary>
		public Color BackColorInternal
		{
			get { return BackColor; }
			set
			{
				if (appearance == null || appearance.BackColor.IsEmpty)
				{
					BackColor = value;
				}
			}
		}

		private void OnAppearanceChanged(object sender, EventArgs e)
		{
			if (appearance != null)
			{
				appearance.ApplyTo(this, Font);
			}
		}
	}

	/// <summary>Holds the control a drop-down button shows.</summary>
	public class UltraPopupControlContainer : Component
	{
		public UltraPopupControlContainer(IContainer container)
		{
			if (container != null)
			{
				container.Add(this);
			}
		}

		public Control PopupControl { get; set; }

		public Size Size { get; set; }
	}

	/// <summary>A button that shows its provider's popup control below itself.</summary>
	public class UltraDropDownButton : UltraButton
	{
		private ToolStripDropDown dropDown;

		public string PopupItemKey { get; set; }

		public UltraPopupControlContainer PopupItemProvider { get; set; }

		/// <summary>Shows the popup control below the button.</summary>
		public void DropDown()
		{
			Control popup = PopupItemProvider == null ? null : PopupItemProvider.PopupControl;
			if (popup == null)
			{
				return;
			}
			CloseUp();
			if (popup.Parent != null)
			{
				popup.Parent.Controls.Remove(popup);
			}
			if (!PopupItemProvider.Size.IsEmpty)
			{
				popup.Size = PopupItemProvider.Size;
			}
			popup.Visible = true;
			ToolStripControlHost host = new ToolStripControlHost(popup);
			host.AutoSize = false;
			host.Size = popup.Size;
			host.Margin = Padding.Empty;
			host.Padding = Padding.Empty;
			dropDown = new ToolStripDropDown();
			dropDown.Padding = Padding.Empty;
			dropDown.Items.Add(host);
			dropDown.Show(this, new Point(0, Height));
		}

		/// <summary>Same as DropDown.</summary>
		public void ShowDropDown()
		{
			DropDown();
		}

		/// <summary>Closes the popup if it is open.</summary>
		public void CloseUp()
		{
			if (dropDown != null)
			{
				ToolStripDropDown open = dropDown;
				dropDown = null;
				open.Close();
			}
		}
	}
}
