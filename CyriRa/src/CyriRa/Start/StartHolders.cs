using System.IO;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabbedMdi;
using Shared;
using Utility.Logging;

namespace CyriRa
{
	// One-call forwarders of the program's start (FormMain.StartApplication and its constructor).
	// Where the call sites do not show which call, the plainest call that fits the arguments and
	// the lines around it was picked; each says so.

	internal static class InstanceHolder112
	{
		// Picked: the first call of a Windows Forms start.
		internal static void Call()
		{
			Application.EnableVisualStyles();
		}
	}

	internal static class InstanceHolder0974
	{
		internal static LogOpener Call(string threadName)
		{
			return new LogOpener(threadName);
		}
	}

	internal static class SentinelHolder074
	{
		// Picked: the second call of a Windows Forms start, before any window is made.
		internal static void Call()
		{
			Application.SetCompatibleTextRenderingDefault(false);
		}
	}

	internal static class InstanceHolder0635
	{
		// Picked: PathManager reads the product from this assembly; it must be told before its first use.
		internal static void Call()
		{
			PathManager.SetProductAssembly();
		}
	}

	internal static class InstanceHolder24
	{
		// Picked: opens the log (its settings come from the program's App.config).
		internal static void Call()
		{
			Log.InitLog();
		}
	}

	internal static class InstanceHolder0555
	{
		// Picked: a bars database kept at the path the settings name.
		internal static bool Call(string path)
		{
			return File.Exists(path);
		}
	}

	internal static class SingletonHolder0732
	{
		internal static PathManager Call()
		{
			return PathManager.Instance;
		}
	}

	internal static class InstanceHolder1166
	{
		// Picked: the one path PathManager lets callers set; the bars schema manager moves that database into place.
		internal static void Invoke(PathManager pathManager, string path)
		{
			pathManager.PreviousBarsDatabasePath = path;
		}
	}

	internal static class InstanceHolder0374
	{
		internal static string Call()
		{
			return Application.ProductVersion;
		}
	}

	internal static class InstanceHolder50
	{
		// Picked: PathManager's start, which records the program's folder.
		internal static void Call()
		{
			PathManager.Instance.Startup(Application.StartupPath);
		}
	}

	internal static class InstanceHolder0112
	{
		// Picked: closes the log opened at the start.
		internal static void Call()
		{
			Log.CloseLog();
		}
	}

	internal static class InstanceHolder088
	{
		// Picked: a plain form setting.
		internal static void Invoke(Form form, bool value)
		{
			form.AutoScroll = value;
		}
	}

	internal static class InstanceHolder0366
	{
		// Picked: the main window holds the tabbed documents.
		internal static void Invoke(Form form, bool value)
		{
			form.IsMdiContainer = value;
		}
	}

	internal static class SingletonHolder0414
	{
		// Picked: a plain form setting.
		internal static void Call(Form form, bool value)
		{
			form.KeyPreview = value;
		}
	}

	internal static class InstanceHolder1422
	{
		// Picked: a plain tool tip setting.
		internal static void Invoke(ToolTip toolTip, bool value)
		{
			toolTip.ShowAlways = value;
		}
	}

	internal static class InstanceHolder1427
	{
		internal static void Invoke(UltraTabbedMdiManager manager, bool value)
		{
			manager.ShowToolTips = value;
		}
	}

	internal static class SingletonHolder0643
	{
		// Picked: the resource name is the hidden prefix and the file name.
		internal static string Call(string prefix, string fileName)
		{
			return string.Concat(prefix, fileName);
		}
	}
}
