/*
 * Strongly typed access to TradingResources.resx: the names of the indicators and the range
 * words that FastMath puts into its argument messages.
 */
namespace VPProperty
{
	internal sealed class TradingResources
	{
		private static global::System.Resources.ResourceManager resourceMan;

		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new global::System.Resources.ResourceManager("VPProperty.TradingResources", typeof(TradingResources).Assembly);
				}
				return resourceMan;
			}
		}

		internal static string GreaterThanZero
		{
			get
			{
				return ResourceManager.GetString("GreaterThanZero");
			}
		}

		internal static string FastMathSMA
		{
			get
			{
				return ResourceManager.GetString("FastMathSMA");
			}
		}

		internal static string FastMathRSI
		{
			get
			{
				return ResourceManager.GetString("FastMathRSI");
			}
		}

		internal static string FastMathMacd
		{
			get
			{
				return ResourceManager.GetString("FastMathMacd");
			}
		}

		internal static string FastMathWWS
		{
			get
			{
				return ResourceManager.GetString("FastMathWWS");
			}
		}
	}
}
