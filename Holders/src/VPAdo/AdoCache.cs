using System;
using System.Collections.Generic;
using System.Linq;
using VPModel;

namespace VPAdo
{
	/// <summary>
	/// The model's lists the program keeps in memory: markets, contracts, categories and category
	/// types by Id, the active provider, and the legacy (VP8) markets and exchanges read from the
	/// user data.
	/// </summary>
	public partial class AdoCache
	{
		private Dictionary<Guid, MarketVP8> marketVP8s;
		private Dictionary<Guid, ExchangeVP8> exchangeVP8s;

		public AdoCache()
		{
			Markets = new Dictionary<long, Market>();
			Contracts = new Dictionary<long, Contract>();
			Categories = new Dictionary<long, Category>();
			CategoryTypes = new Dictionary<long, CategoryType>();
		}

		public Dictionary<long, Market> Markets { get; private set; }

		public Dictionary<long, Contract> Contracts { get; private set; }

		public Dictionary<long, Category> Categories { get; private set; }

		public Dictionary<long, CategoryType> CategoryTypes { get; private set; }

		public Provider ActiveProvider { get; set; }

		public Market GetMarket(long marketId)
		{
			Market market;
			Markets.TryGetValue(marketId, out market);
			return market;
		}

		public Market GetMarket(string symbol)
		{
			return Markets.Values.FirstOrDefault(m => m.Symbol == symbol);
		}

		/// <summary>
		/// The contract of the market with that name for that delivery date; null when none.
		/// </summary>
		public Contract GetContract(string marketName, DateTime expiry)
		{
			return Contracts.Values.FirstOrDefault(c => c.DeliveryDate == expiry && GetMarket(c.MarketId) != null && GetMarket(c.MarketId).ToString() == marketName);
		}

		public MarketVP8 GetMarketVP8(Guid id)
		{
			if (marketVP8s == null)
			{
				marketVP8s = Ado.Instance.GetUserData<MarketVP8>(null).ToDictionary(m => m.Id);
			}
			MarketVP8 market;
			marketVP8s.TryGetValue(id, out market);
			return market;
		}

		public ExchangeVP8 GetExchangeVP8(Guid id)
		{
			if (exchangeVP8s == null)
			{
				exchangeVP8s = Ado.Instance.GetUserData<ExchangeVP8>(null).ToDictionary(e => e.Id);
			}
			ExchangeVP8 exchange;
			exchangeVP8s.TryGetValue(id, out exchange);
			return exchange;
		}
	}
}
