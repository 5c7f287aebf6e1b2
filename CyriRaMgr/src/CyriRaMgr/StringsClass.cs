/*
 * The product update's string pool, read by enum number. Its texts are hidden strings (an encoded
 * resource not in the repository): with none shipped, every read yields the empty string.
 */
namespace CyriRaMgr
{
	public static class StringsClass
	{
		public enum DotNum
		{
			E_NOTIFYCANCEL,
			E_NOTIFYCANCELCAP,
			E_LANDAVIA_UPDATE_INSTALL,
			E_INSTALLFILENOTFOUND,
			E_FAILEDVERSIONINSTALL,
			E_LANDAVIA_UPDATE_DOWNLOAD,
			E_CONNECTINGTOLANDAVIA,
			E_FAILEDVERSIONDOWNLOADSTOP,
			E_FAILEDVERSIONDOWNLOAD,
			E_INSTALL,
			E_DOWNLOADED,
			E_ABORTDOWNLOADING,
			E_ABORTDOWNLOADINGCAP
		}

		public static string Get(DotNum number, params object[] args)
		{
			return string.Empty;
		}
	}
}
