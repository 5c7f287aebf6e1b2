/*
 * Strongly typed access to Resources.resx: the key BraleDexProvider files a symbol under ({0} symbol name, {1} market id).
 */
namespace GaldaZa.Properties
{
	internal sealed class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;

		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new global::System.Resources.ResourceManager("GaldaZa.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		internal static string ProviderSymbolKeyFormat
		{
			get
			{
				return ResourceManager.GetString("ProviderSymbolKeyFormat");
			}
		}
	}
}
