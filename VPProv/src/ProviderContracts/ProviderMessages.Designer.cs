/*
 * Strongly typed access to ProviderMessages.resx: the messages of the provider's exceptions.
 */
namespace ProviderContracts
{
	internal sealed class ProviderMessages
	{
		private static global::System.Resources.ResourceManager resourceMan;

		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new global::System.Resources.ResourceManager("ProviderContracts.ProviderMessages", typeof(ProviderMessages).Assembly);
				}
				return resourceMan;
			}
		}

		internal static string ProviderUnableToStart
		{
			get
			{
				return ResourceManager.GetString("ProviderUnableToStart");
			}
		}

		internal static string ProviderNoMarketForSymbol
		{
			get
			{
				return ResourceManager.GetString("ProviderNoMarketForSymbol");
			}
		}

		internal static string ProviderNoContractForSymbol
		{
			get
			{
				return ResourceManager.GetString("ProviderNoContractForSymbol");
			}
		}

		internal static string ProviderNoContractForMarket
		{
			get
			{
				return ResourceManager.GetString("ProviderNoContractForMarket");
			}
		}

		internal static string ProviderUnableToGetContracts
		{
			get
			{
				return ResourceManager.GetString("ProviderUnableToGetContracts");
			}
		}

		internal static string ProviderDefaultContracts
		{
			get
			{
				return ResourceManager.GetString("ProviderDefaultContracts");
			}
		}

		internal static string ProviderCurrentContract
		{
			get
			{
				return ResourceManager.GetString("ProviderCurrentContract");
			}
		}

		internal static string ProviderUnableToLoadProviderContract
		{
			get
			{
				return ResourceManager.GetString("ProviderUnableToLoadProviderContract");
			}
		}

		internal static string ProviderNoContractDataFound
		{
			get
			{
				return ResourceManager.GetString("ProviderNoContractDataFound");
			}
		}

		internal static string ProviderUnableToLoad
		{
			get
			{
				return ResourceManager.GetString("ProviderUnableToLoad");
			}
		}
	}
}
