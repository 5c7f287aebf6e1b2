/*
 * Helpers of the data-file download.
 */
using System.IO;

namespace TelmeVo
{
	public static class Utils
	{
		/// <summary>
		/// The folder the data file is fetched through: the system's temporary folder.
		/// </summary>
		public static string GetTemporaryFolder()
		{
			return Path.GetTempPath();
		}
	}
}
