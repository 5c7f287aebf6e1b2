using System.Resources;

namespace CyriRaMgr
{
	/// <summary>
	/// The program's numbered resource strings (TabIntelliscanIndicator's tab and indicator names): a hidden
	/// string pool with no resource shipped, so every read is the empty string.
	/// </summary>
	public sealed class AppResMgr
	{
		public static readonly AppResMgr Instance = new AppResMgr();

		/// <summary>The indicator names' resources; none is shipped.</summary>
		public ResourceManager IndicatorResMgr
		{
			get { return null; }
		}

		public string GetResString(int id)
		{
			return string.Empty;
		}

		public string GetResStringFromID(string id, ResourceManager resourceManager)
		{
			return string.Empty;
		}
	}
}
