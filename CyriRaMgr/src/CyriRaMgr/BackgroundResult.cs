using System.Collections.Generic;
using VPModel;

namespace CyriRaMgr
{
	/// <summary>
	/// Result of loading views in the background: the views that could not be loaded.
	/// </summary>
	public class BackgroundResult
	{
		private readonly List<View> viewsNotLoaded = new List<View>();

		public List<View> ViewsNotLoaded
		{
			get { return viewsNotLoaded; }
		}

		private readonly List<View> succesfullyLoadedViews = new List<View>();

		public List<View> SuccesfullyLoadedViews
		{
			get { return succesfullyLoadedViews; }
		}
	}
}
