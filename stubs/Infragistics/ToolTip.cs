// Stand-in for Infragistics UltraWinToolTip: UltraToolTipManager on a Windows Forms ToolTip (balloon with title and icon).
// Not the vendor's code.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolTip
{
	public class UltraToolTipInfo
	{
		public UltraToolTipInfo(string toolTipText, ToolTipImage toolTipImage, string toolTipTitle, DefaultableBoolean enabled)
		{
			ToolTipText = toolTipText;
			ToolTipImage = toolTipImage;
			ToolTipTitle = toolTipTitle;
			Enabled = enabled;
		}

		internal string ToolTipText { get; private set; }

		internal ToolTipImage ToolTipImage { get; private set; }

		internal string ToolTipTitle { get; private set; }

		internal DefaultableBoolean Enabled { get; private set; }
	}

	public class UltraToolTipManager : Component
	{
		private readonly Dictionary<Control, UltraToolTipInfo> infos = new Dictionary<Control, UltraToolTipInfo>();
		private readonly ToolTip toolTip = new ToolTip();

		public UltraToolTipManager(IContainer container)
		{
			if (container != null)
			{
				container.Add(this);
			}
			Enabled = true;
		}

		/// <summary>When false, ShowToolTip still shows a tip asked for by the program; only automatic tips stop.</summary>
		public bool Enabled { get; set; }

		public void SetUltraToolTip(Control control, UltraToolTipInfo info)
		{
			infos[control] = info;
		}

		public UltraToolTipInfo GetUltraToolTip(Control control)
		{
			UltraToolTipInfo info;
			return infos.TryGetValue(control, out info) ? info : null;
		}

		/// <summary>Shows the control's tip at a point on the screen.</summary>
		public void ShowToolTip(Control control, Point screenLocation)
		{
			UltraToolTipInfo info = GetUltraToolTip(control);
			if (info == null || info.Enabled == DefaultableBoolean.False || !control.IsHandleCreated)
			{
				return;
			}
			toolTip.IsBalloon = true;
			toolTip.ToolTipTitle = info.ToolTipTitle ?? string.Empty;
			toolTip.ToolTipIcon = IconOf(info.ToolTipImage);
			Point client = control.PointToClient(screenLocation);
			toolTip.Show(info.ToolTipText ?? string.Empty, control, client, 10000);
		}

		private static ToolTipIcon IconOf(ToolTipImage image)
		{
			switch (image)
			{
				case ToolTipImage.Info:
					return ToolTipIcon.Info;
				case ToolTipImage.Warning:
					return ToolTipIcon.Warning;
				case ToolTipImage.Error:
					return ToolTipIcon.Error;
				default:
					return ToolTipIcon.None;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				toolTip.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
