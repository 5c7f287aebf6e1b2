using System;

namespace DataModel
{
	[Flags]
	public enum MarketFlags
	{
		None = 0,
		Cancelled = 1,
		EODOnly = 2,
		Intermarket = 4,
		Optional = 8,
		HasPredictions = 16,
		CategoryContracted = 32
	}
}
