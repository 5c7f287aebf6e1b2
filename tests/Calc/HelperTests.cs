using System;
using VPAdo;
using VPHelper;
using VPModel;
using Xunit;

namespace Tests.Calc
{
	// The market search fills the program's own market cache, which the window tests read.
	[Collection("Work folder")]
	public class HelperTests
	{
		[Fact]
		public void TimeEstimatesScaleTheTimeSoFarAndReadAsText()
		{
			// 5 of 10 done in a minute: about a minute more.
			TimeSpan left = TimeEstimateHelper.DetermineEstimatedTimeRemaining_TimeSpan(TimeSpan.FromMinutes(1), 10, 5);
			Assert.Equal(60, left.TotalSeconds, 0);

			Assert.Equal("About 5 minutes", TimeEstimateHelper.DetermineEstimatedTimeRemaining_String(new TimeSpan(0, 5, 30)));
			Assert.Equal("About 1 hour, 20 minutes", TimeEstimateHelper.DetermineEstimatedTimeRemaining_String(new TimeSpan(1, 20, 0)));
			Assert.Equal("2 hours 3 minutes 1 second", TimeEstimateHelper.TimeSpanFormat(new TimeSpan(2, 3, 1)));
		}

		[Fact]
		public void MarketSearchFindsMarketsWithContractsBySymbolAndByName()
		{
			Ado.Instance.Cache.Markets.Clear();
			Action<long, string, string, bool> add = (id, symbol, description, traded) =>
			{
				var market = new Market { Id = id, Symbol = symbol, Description = description };
				if (traded)
				{
					market.Contracts.Add(new DateTime(2024, 12, 14), new Contract { MarketId = id });
				}
				Ado.Instance.Cache.Markets.Add(id, market);
			};
			add(1, "ZC", "Corn", true);
			add(2, "ZS", "Soybeans", true);
			add(3, "ZM", "Soybean Meal", true);
			add(4, "ZL", "Soybean Oil", false);

			// By symbol: the matches in symbol order, stepped through.
			Assert.Equal("ZC", MarketSearch.Search("z", (int)SearchFor.Symbol, (int)SearchBy.StartsWith, false).Symbol);
			Assert.Equal(3, MarketSearch.MarketsFound);
			Assert.Equal("ZM", MarketSearch.GetNext().Symbol);
			Assert.Equal("ZS", MarketSearch.GetLast().Symbol);

			// By name: a market with no contracts is not offered; case counts when asked.
			Assert.Equal("ZM", MarketSearch.Search("soybean", (int)SearchFor.Market, (int)SearchBy.Contains, false).Symbol);
			Assert.Equal(2, MarketSearch.MarketsFound);
			Assert.Equal("ZM", MarketSearch.Search("Meal", (int)SearchFor.Market, (int)SearchBy.EndsWith, true).Symbol);
			Assert.Equal(1, MarketSearch.MarketsFound);
		}
	}
}
