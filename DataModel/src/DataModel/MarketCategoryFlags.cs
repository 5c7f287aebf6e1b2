using System;

namespace DataModel
{
	/// <summary>
	/// Tested against MarketCategory.CategoryMarketFlags, a MarketFlags value, so each bit is the
	/// bit of the matching MarketFlags member.
	/// </summary>
	[Flags]
	public enum MarketCategoryFlags
	{
		None = 0,
		Cancelled = (int)MarketFlags.Cancelled,
		IsEODOnly = (int)MarketFlags.EODOnly,
		IsIntermarketOnly = (int)MarketFlags.Intermarket,
		IsOptional = (int)MarketFlags.Optional,
		HasPredictions = (int)MarketFlags.HasPredictions
	}
}
