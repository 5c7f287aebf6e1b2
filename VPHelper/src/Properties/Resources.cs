/*
 * Strongly typed access to Resources.resx: the help keywords of the grid properties' indicator tabs.
 */
namespace VPHelper.Properties
{
	public static class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;

		public static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new global::System.Resources.ResourceManager("VPHelper.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		public static string RFViewGrid
		{
			get { return ResourceManager.GetString("RFViewGrid"); }
		}

		public static string RFQuestionableData
		{
			get { return ResourceManager.GetString("RFQuestionableData"); }
		}

		public static string RFViewAttributs
		{
			get { return ResourceManager.GetString("RFViewAttributs"); }
		}
	}
}
