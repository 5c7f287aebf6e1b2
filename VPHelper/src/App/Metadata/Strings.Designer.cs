/*
 * Strongly typed access to Strings.resx: the message box caption of MarketSearch and Helper's
 * formula messages (Helper reaches this class as ServiceRegistry.Strings).
 */
namespace App.Metadata
{
	internal sealed class Strings
	{
		private static global::System.Resources.ResourceManager resourceMan;

		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new global::System.Resources.ResourceManager("App.Metadata.Strings", typeof(Strings).Assembly);
				}
				return resourceMan;
			}
		}

		internal static string VPDefault
		{
			get
			{
				return ResourceManager.GetString("VPDefault");
			}
		}

		internal static string VPHelperGetOutputOffset
		{
			get
			{
				return ResourceManager.GetString("VPHelperGetOutputOffset");
			}
		}

		internal static string VPHelperUnableToFindFormula
		{
			get
			{
				return ResourceManager.GetString("VPHelperUnableToFindFormula");
			}
		}
	}
}
