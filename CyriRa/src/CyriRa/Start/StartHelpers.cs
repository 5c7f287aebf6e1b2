using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Shared;
using Singletons;
using Utility.Logging;

namespace CyriRa
{
	/// <summary>
	/// The program's texts by name, from its resources (UiResources); arguments are formatted in.
	/// </summary>
	internal static class Localizer
	{
		internal static string GetString(string name, CultureInfo culture = null, params object[] args)
		{
			string text = UiResources.ResourceManager.GetString(name, culture);
			return args == null || args.Length == 0 || text == null ? text : string.Format(culture, text, args);
		}
	}

	/// <summary>
	/// Writes an exception the program goes on after to the log.
	/// </summary>
	internal static class ExceptionHandler
	{
		internal static void HandleException(Exception exception, string message = null)
		{
			Log.Error(exception, message ?? string.Empty);
		}
	}

	/// <summary>
	/// The settings could not be made ready.
	/// </summary>
	internal sealed class AppMgrException : Exception
	{
		public AppMgrException(string message)
			: base(message)
		{
		}
	}

	/// <summary>
	/// The help file in the program's help folder: put there at install, taken away at reset.
	/// </summary>
	internal static class ProductDataDriverHelp
	{
		private static string InstalledHelpFile
		{
			get
			{
				return Path.Combine(PathManager.Instance.TradeSharkHelpFilesDirectory, Path.GetFileName(FormMain.HelpFileName));
			}
		}

		internal static void InstallHelp()
		{
			if (File.Exists(FormMain.HelpFileName))
			{
				Directory.CreateDirectory(Path.GetDirectoryName(InstalledHelpFile));
				File.Copy(FormMain.HelpFileName, InstalledHelpFile, true);
			}
		}

		internal static void ResetHelp()
		{
			if (File.Exists(InstalledHelpFile))
			{
				File.Delete(InstalledHelpFile);
			}
		}
	}
}
