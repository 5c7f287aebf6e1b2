namespace CyriRa
{
	/// <summary>
	/// The market tree's texts (src/Resources/Text.resx) and messages (src/Resources/Messages.resx).
	/// </summary>
	internal static partial class Resources
	{
		internal static class Text
		{
			private static global::System.Resources.ResourceManager resourceMan;

			internal static global::System.Resources.ResourceManager ResourceManager
			{
				get
				{
					if (resourceMan == null)
					{
						resourceMan = new global::System.Resources.ResourceManager("CyriRa.Resources.Text", typeof(Resources).Assembly);
					}
					return resourceMan;
				}
			}

			internal static string CyriRaContractMarkets
			{
				get { return ResourceManager.GetString("CyriRaContractMarkets"); }
			}

			internal static string CyriRaDefault
			{
				get { return ResourceManager.GetString("CyriRaDefault"); }
			}

			internal static string CyriRaLatest
			{
				get { return ResourceManager.GetString("CyriRaLatest"); }
			}

			internal static string CyriRaProperties
			{
				get { return ResourceManager.GetString("CyriRaProperties"); }
			}

			internal static string CyriRaPropertiesEllipsis
			{
				get { return ResourceManager.GetString("CyriRaPropertiesEllipsis"); }
			}

			internal static string CyriRaSearch
			{
				get { return ResourceManager.GetString("CyriRaSearch"); }
			}

			internal static string CyriRaSelection
			{
				get { return ResourceManager.GetString("CyriRaSelection"); }
			}

			internal static string CyriRaView
			{
				get { return ResourceManager.GetString("CyriRaView"); }
			}
		}

		internal static class Messages
		{
			private static global::System.Resources.ResourceManager resourceMan;

			internal static global::System.Resources.ResourceManager ResourceManager
			{
				get
				{
					if (resourceMan == null)
					{
						resourceMan = new global::System.Resources.ResourceManager("CyriRa.Resources.Messages", typeof(Resources).Assembly);
					}
					return resourceMan;
				}
			}

			internal static string CyriRaReturn
			{
				get { return ResourceManager.GetString("CyriRaReturn"); }
			}
		}
	}
}
