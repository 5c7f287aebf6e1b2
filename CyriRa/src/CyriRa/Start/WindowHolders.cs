using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinTabbedMdi;

namespace CyriRa
{
	// One-call forwarders of the main window (FormMain.Menus and FormMain.NestedTypes). Where the call sites do
	// not show which call, the plainest call that fits the arguments and the lines around it was
	// picked; each says so.

	internal static class SingletonHolder0362
	{
		internal static void Invoke(UltraTabbedMdiManager manager)
		{
			manager.BeginUpdate();
		}
	}

	internal static class SingletonHolder0492
	{
		internal static void Invoke(UltraTabbedMdiManager manager)
		{
			manager.EndUpdate();
		}
	}

	internal static class Sentinel140
	{
		// Picked: the counterpart of the ResumeLayout(false) at the end.
		internal static void Invoke(Control control)
		{
			control.SuspendLayout();
		}
	}

	internal static class InstanceHolder0355
	{
		internal static void Invoke(Control control, bool performLayout)
		{
			control.ResumeLayout(performLayout);
		}
	}

	internal static class InstanceHolder1304
	{
		internal static void Invoke(UltraExplorerBar bar)
		{
			bar.BeginUpdate();
		}
	}

	internal static class InstanceHolder0282
	{
		internal static void Invoke(UltraExplorerBar bar)
		{
			bar.EndUpdate();
		}
	}

	internal static class SingletonHolder0802
	{
		internal static void Invoke(Control control)
		{
			control.PerformLayout();
		}
	}

	internal static class SingletonHolder141
	{
		internal static void Invoke(Control control)
		{
			control.Invalidate();
		}
	}

	internal static class SingletonHolder0306
	{
		internal static UltraExplorerBarGroupsCollection Invoke(UltraExplorerBar bar)
		{
			return bar.Groups;
		}
	}

	internal static class InstanceHolder023
	{
		internal static UltraExplorerBarGroup Invoke(UltraExplorerBarGroupsCollection groups, string key)
		{
			return groups[key];
		}
	}

	internal static class SingletonHolder1042
	{
		internal static DockablePaneBase Invoke(UltraDockManager manager, string key)
		{
			return manager.PaneFromKey(key);
		}
	}

	internal static class InstanceHolder1414
	{
		internal static DockAreaPane Invoke(DockableControlPane pane)
		{
			return pane.DockAreaPane;
		}
	}

	internal static class InstanceHolder1254
	{
		internal static Size Invoke(DockAreaPane area)
		{
			return area.Size;
		}
	}

	internal static class SingletonHolder1173
	{
		internal static Size Invoke(Control control)
		{
			return control.Size;
		}
	}

	internal static class SingletonHolder0225
	{
		internal static bool Invoke(UltraExplorerBarGroup group)
		{
			return group.Expanded;
		}
	}

	internal static class Sentinel110
	{
		internal static UltraExplorerBarGroupSettings Invoke(UltraExplorerBarGroup group)
		{
			return group.Settings;
		}
	}

	internal static class SentinelOneHundredSeven
	{
		internal static void Invoke(UltraExplorerBarGroupSettings settings, int height)
		{
			settings.ContainerHeight = height;
		}
	}

	internal static class SentinelFiftyOne
	{
		internal static Form Call(Form form)
		{
			return form.ActiveMdiChild;
		}
	}

	internal static class InstanceHolder92
	{
		internal static void Invoke(ToolStripItem item, bool enabled)
		{
			item.Enabled = enabled;
		}
	}

	internal static class InstanceHolder1022
	{
		internal static void Invoke(ToolStripMenuItem item, bool isChecked)
		{
			item.Checked = isChecked;
		}
	}

	internal static class InstanceHolder0696
	{
		internal static PrinterSettings.StringCollection Call()
		{
			return PrinterSettings.InstalledPrinters;
		}
	}

	internal static class SentinelThirtySeven
	{
		internal static int Invoke(PrinterSettings.StringCollection printers)
		{
			return printers.Count;
		}
	}

	internal static class Holder71
	{
		internal static PageSetupDialog Call()
		{
			return new PageSetupDialog();
		}
	}

	internal static class Sentinel028
	{
		internal static void Invoke(PageSetupDialog dialog, EventHandler handler)
		{
			dialog.HelpRequest += handler;
		}
	}

	internal static class Sentinel003
	{
		internal static void Invoke(PageSetupDialog dialog, bool showHelp)
		{
			dialog.ShowHelp = showHelp;
		}
	}

	internal static class SentinelHolder118
	{
		internal static void Invoke(PageSetupDialog dialog, PrintDocument document)
		{
			dialog.Document = document;
		}
	}

	internal static class InstanceHolder0575
	{
		internal static Type Call(RuntimeTypeHandle handle)
		{
			return Type.GetTypeFromHandle(handle);
		}
	}

	internal static class InstanceHolder0923
	{
		internal static Type Invoke(object value)
		{
			return value.GetType();
		}
	}

	internal static class InstanceHolder0102
	{
		internal static bool Call(Type left, Type right)
		{
			return left == right;
		}
	}

	internal static class SingletonHolder0902
	{
		// Picked: a report's page keeps the orientation its layout sets.
		internal static void Invoke(PageSetupDialog dialog, bool allow)
		{
			dialog.AllowOrientation = allow;
		}
	}

	internal static class InstanceHolder0403
	{
		internal static DialogResult Invoke(CommonDialog dialog)
		{
			return dialog.ShowDialog();
		}
	}

	internal static class InstanceHolder0363
	{
		internal static DialogResult Invoke(Form form)
		{
			return form.ShowDialog();
		}
	}

	internal static class SingletonHolder038
	{
		internal static PageSettings Invoke(PageSetupDialog dialog)
		{
			return dialog.PageSettings;
		}
	}

	internal static class SingletonHolder017
	{
		internal static Margins Invoke(PageSettings settings)
		{
			return settings.Margins;
		}
	}

	internal static class Sentinel038
	{
		// Picked: the left margin, the one SingletonHolder0672 sets.
		internal static int Invoke(Margins margins)
		{
			return margins.Left;
		}
	}

	internal static class SingletonHolder0672
	{
		internal static void Invoke(Margins margins, int value)
		{
			margins.Left = value;
		}
	}

	internal static class SingletonHolder0446
	{
		internal static DialogResult Call(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			return MessageBox.Show(text, caption, buttons, icon, defaultButton);
		}
	}

	internal static class SingletonHolder0826
	{
		internal static void Invoke(IDisposable value)
		{
			value.Dispose();
		}
	}

	internal static class InstanceHolder0683
	{
		internal static void Call(Control parent, string url, HelpNavigator navigator, object parameter)
		{
			Help.ShowHelp(parent, url, navigator, parameter);
		}
	}

	internal static class InstanceHolder0095
	{
		internal static bool Invoke(ToolStripItem item)
		{
			return item.Enabled;
		}
	}

	internal static class SentinelEighteen
	{
		internal static bool Invoke(DockablePaneBase pane)
		{
			return pane.IsVisible;
		}
	}

	internal static class SingletonHolder1366
	{
		internal static Control Invoke(DockableControlPane pane)
		{
			return pane.Control;
		}
	}

	internal static class SingletonHolder0964
	{
		internal static bool Invoke(DockablePaneBase pane)
		{
			return pane.Closed;
		}
	}

	internal static class SingletonHolder1174
	{
		// Picked: redraws the window once the tab groups have changed.
		internal static void Call(Form form)
		{
			form.Refresh();
		}

		internal static DialogResult Invoke(FormProductUpdate form)
		{
			return form.ShowDialog();
		}
	}

	internal static class SingletonHolder1394
	{
		internal static bool Invoke(ToolStrip toolStrip)
		{
			return toolStrip.Visible;
		}
	}

	internal static class SingletonHolder0294
	{
		internal static Size Invoke(ToolStrip toolStrip)
		{
			return toolStrip.ImageScalingSize;
		}
	}

	internal static class SingletonHolder1273
	{
		// Picked: the view's dates span some data.
		internal static bool Call(DateTime from, DateTime to)
		{
			return from < to;
		}
	}

	internal static class InstanceHolder0252
	{
		internal static DateTime Invoke(VPModel.View view)
		{
			return view.DataBegin;
		}
	}

	internal static class SentinelSeventyEight
	{
		internal static DateTime Invoke(VPModel.View view)
		{
			return view.DataEnd;
		}
	}

	internal static class SingletonHolder25
	{
		internal static DateTime Invoke(VPModel.View view)
		{
			return view.DataFrom;
		}
	}

	internal static class SingletonHolder0635
	{
		internal static DateTime Invoke(VPModel.View view)
		{
			return view.DataTo;
		}
	}

	internal static class SingletonHolder0582
	{
		// Picked: a view zoomed out as far as it goes.
		internal static bool Invoke(VPModel.View view)
		{
			return view.IsZoomedOutMax();
		}
	}

	internal static class InstanceHolder87
	{
		// Picked: a view zoomed in as far as it goes.
		internal static bool Invoke(VPModel.View view)
		{
			return view.IsZoomedInMax();
		}
	}

	internal static class InstanceHolder1405
	{
		internal static VPModel.EDisplayRange Invoke(VPModel.View view)
		{
			return view.DisplayRange;
		}
	}

	internal static class SingletonHolder0832
	{
		internal static VPModel.EViewType Invoke(VPModel.View view)
		{
			return view.CurrentViewType;
		}
	}

	internal static class Holder73
	{
		internal static StringBuilder Invoke(StringBuilder output, string line)
		{
			return output.AppendLine(line);
		}
	}

	internal static class OutputLineReader
	{
		internal static string Invoke(DataReceivedEventArgs e)
		{
			return e.Data;
		}
	}

	internal static class SingletonHolder0594
	{
		internal static IdentityReference Invoke(FileSystemAccessRule rule)
		{
			return rule.IdentityReference;
		}
	}

	internal static class InstanceHolder95
	{
		internal static string Invoke(IdentityReference identity)
		{
			return identity.Value;
		}
	}

	internal static class IdentityTokens
	{
		internal static string Invoke(WindowsIdentity identity)
		{
			return identity.Name;
		}
	}

	internal static class InstanceHolder0586
	{
		internal static bool Equal(string left, string right)
		{
			return string.Equals(left, right, StringComparison.OrdinalIgnoreCase);
		}
	}

	internal static class InstanceHolder0712
	{
		internal static void Invoke(List<TabView> tabs, TabView tab)
		{
			tabs.Add(tab);
		}
	}
}
