/*
 * What the download wizard and the product update call on the application manager: the files
 * beside the bars database, the program's data folder and its end.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DataModel;
using Shared;

namespace CyriRaMgr
{
	public partial class AppMgr
	{
		/// <summary>
		/// The file of that name in the bars database's folder.
		/// </summary>
		public string GetBarsFile(string name)
		{
			return Path.Combine(Path.GetDirectoryName(ThreadsafeSingleton<PathManager>.Instance.BarsDatabasePath), name);
		}

		/// <summary>
		/// The program's folder in the user's application data.
		/// </summary>
		public static string GetAppDataPath()
		{
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Application.CompanyName, Application.ProductName);
		}

		/// <summary>
		/// Ends the program.
		/// </summary>
		public static void CloseApp()
		{
			Application.Exit();
		}
	}
}
