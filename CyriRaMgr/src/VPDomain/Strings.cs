namespace VPDomain
{
	/// <summary>
	/// Strings of the workspace manager (Strings.resx).
	/// </summary>
	internal static class Strings
	{
		private static global::System.Resources.ResourceManager resourceMan;

		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new global::System.Resources.ResourceManager("VPDomain.Strings", typeof(Strings).Assembly);
				}
				return resourceMan;
			}
		}

		internal static string IndicatorMAR_Curr
		{
			get
			{
				return ResourceManager.GetString("IndicatorMAR_Curr");
			}
		}

		internal static string WorkspaceMgrLoadChartViewsMissing
		{
			get
			{
				return ResourceManager.GetString("WorkspaceMgrLoadChartViewsMissing");
			}
		}

		internal static string WorkspaceMgrLoadViewsStarted
		{
			get
			{
				return ResourceManager.GetString("WorkspaceMgrLoadViewsStarted");
			}
		}
	}
}
