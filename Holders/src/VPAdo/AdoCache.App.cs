using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess;
using VPModel;

namespace VPAdo.Cache
{
	/// <summary>
	/// The parts of the program the current licence allows; the application manager sets them
	/// before the cache starts.
	/// </summary>
	[Flags]
	public enum ActiveFeatures
	{
		Futures = 1,
		Forex = 1 << 1,
		US = 1 << 2,
		Canada = 1 << 3,
		WebData = 1 << 4,
		O_Options = 1 << 5,
		NextGenWeb = 1 << 6,
		NextGenIndia = 1 << 7,
		NextGenUk = 1 << 8,
		NextGenAsx = 1 << 9,
		IntelliscanGroupCanada = 1 << 10,
		IntelliscanGroupSentiment = 1 << 11,
		IntelliscanGroupEconomic = 1 << 12,
		IntelliscanGroupMR = 1 << 13,
		IntelliscanGroupUS = 1 << 14,
		IntelliscanGroupBreakout = 1 << 15
	}
}

namespace VPAdo
{
	/// <summary>
	/// What the application manager asks of the cache: the allowed features, the start, the
	/// indicators and the default view, the rollovers and the VP8 properties.
	/// </summary>
	public partial class AdoCache
	{
		public Cache.ActiveFeatures AllowedFeatures { get; set; }

		public Dictionary<Guid, Indicator> Indicators { get; private set; } = new Dictionary<Guid, Indicator>();

		public Dictionary<Guid, IntelliscanIndicator> IntelliscanIndicators { get; private set; } = new Dictionary<Guid, IntelliscanIndicator>();

		/// <summary>
		/// The view whose settings new views start from: its chart, report and grid at the model's
		/// factory settings.
		/// </summary>
		public View DefaultView { get; set; } = FactoryView();

		static View FactoryView()
		{
			View view = new View();
			view.Chart.SetToFactory();
			view.Report.SetToFactory();
			view.Grid.SetToFactory();
			return view;
		}

		/// <summary>
		/// Reads the lists, the indicator catalogue and the Intelliscan columns, and marks each category
		/// type available when the allowed features hold its feature.
		/// </summary>
		public void StartupApp()
		{
			LoadStartData();
			LoadIndicators();
			foreach (CategoryType categoryType in CategoryTypes.Values)
			{
				categoryType.IsAvailable = IsAllowed(FeatureOf(categoryType.Type));
			}
		}

		/// <summary>
		/// Fills the lists anew from the start data (the mappers that filled them read hidden SQL): each
		/// group a category type, each category one of its group's type, each market in the
		/// categories that list it (a cancelled listing marks it cancelled), each of a market's
		/// symbols a contract, its delivery date the symbol's expiry (none: the continuous date); the
		/// active provider the start data's active one.
		/// </summary>
		private void LoadStartData()
		{
			TradeSharkSchemaReader reader = Ado.Instance.NonVolatileData;
			CategoryTypes.Clear();
			Categories.Clear();
			Markets.Clear();
			Contracts.Clear();
			foreach (DataModel.Group group in reader.LoadGroups())
			{
				ECategoryType type;
				Enum.TryParse(group.GroupType.ToString(), true, out type);
				CategoryTypes[group.ID] = new CategoryType { Id = group.ID, Name = group.Name, Type = type };
			}
			foreach (DataModel.Category row in reader.LoadCategories())
			{
				CategoryType categoryType;
				if (CategoryTypes.TryGetValue(row.GroupId, out categoryType))
				{
					Category category = new Category { Id = row.ID, Name = row.Name, CategoryType = categoryType };
					Categories[category.Id] = category;
					categoryType.Categories[category.Name] = category;
				}
			}
			Dictionary<long, DataModel.Market> markets = reader.LoadMarkets().ToDictionary(m => m.ID);
			foreach (DataModel.MarketCategory listing in reader.LoadMarketCategories())
			{
				Category category;
				DataModel.Market row;
				if (Categories.TryGetValue(listing.CategoryId, out category) && markets.TryGetValue(listing.MarketId, out row))
				{
					Market market = new Market { Id = row.ID, Name = row.Name, Description = row.Name, Symbol = row.ExchangeSymbol, ExchangeId = row.ExchangeId, QuotationFactor = row.QuotationFactor, IsValid = true, IsCancelled = listing.IsCancelled, Category = category };
					Markets[market.Id] = market;
					category.Markets[market.Name] = market;
				}
			}
			foreach (DataModel.Symbol symbol in reader.LoadSymbolsByMarket(Markets.Keys.ToList()))
			{
				Market market = Markets[symbol.MarketId];
				Contract contract = new Contract { Id = symbol.ID, MarketId = market.Id, Market = market, SymbolName = symbol.Name, Description = symbol.Description, DeliveryDate = symbol.ContractExpiration == DateTime.MinValue ? Contract.ContinuousDate : symbol.ContractExpiration };
				Contracts[contract.Id] = contract;
				market.Contracts[contract.Name] = contract;
			}
			DataModel.Provider provider = reader.LoadProviders().FirstOrDefault(p => p.IsActive);
			ActiveProvider = provider == null ? null : new Provider { Id = provider.ID, Name = provider.Name, DataPath = provider.DataPath, IsActive = true };
		}

		/// <summary>
		/// Reads the indicator catalogue and the Intelliscan columns from the user data, keyed by Id; each
		/// indicator with a parent is listed among its parent's children by its ordinal.
		/// </summary>
		private void LoadIndicators()
		{
			Indicators = Ado.Instance.GetUserData<Indicator>(null).ToDictionary(i => i.Id);
			IntelliscanIndicators = Ado.Instance.GetUserData<IntelliscanIndicator>(null).ToDictionary(i => i.Id);
			foreach (Indicator indicator in Indicators.Values)
			{
				Indicator parent;
				if (Indicators.TryGetValue(indicator.ParentIndicatorId, out parent))
				{
					indicator.ParentIndicator = parent;
					parent.ChildIndicators[indicator.Ordinal] = indicator;
				}
			}
		}

		/// <summary>
		/// Disallows the indicators of the Intelliscan groups whose feature is not allowed.
		/// </summary>
		public void ProcessAllowedIndicators()
		{
			foreach (Indicator indicator in Indicators.Values)
			{
				Cache.ActiveFeatures? feature = FeatureOf(indicator.GroupType);
				if (feature.HasValue && !IsAllowed(feature))
				{
					indicator.IsAllowed = false;
				}
			}
		}

		/// <summary>
		/// Stores the default view in the user data; with saveViews, also its chart, grid and report.
		/// </summary>
		public void SaveDefaultView(bool saveViews)
		{
			Ado.Instance.WriteUserDataItem(DefaultView);
			if (saveViews)
			{
				Ado.Instance.WriteUserDataItem(DefaultView.Chart);
				Ado.Instance.WriteUserDataItem(DefaultView.Grid);
				Ado.Instance.WriteUserDataItem(DefaultView.Report);
			}
		}

		/// <summary>
		/// Reads each market's rollovers again from the transition dates of its symbols in the start data.
		/// </summary>
		public void ReloadRollovers()
		{
			TradeSharkSchemaReader reader = Ado.Instance.NonVolatileData;
			foreach (Market market in Markets.Values)
			{
				SortedDictionary<string, Rollover> rollovers = new SortedDictionary<string, Rollover>();
				foreach (DataModel.Symbol symbol in reader.LoadSymbolsByMarket(market.Id))
				{
					foreach (DataModel.ContinuousContractTransitionDateData transition in symbol.TransitionDatesData)
					{
						Rollover rollover = new Rollover();
						rollover.MarketId = market.Id;
						rollover.Market = market;
						rollover.Contract = transition.SymbolName;
						rollover.TransitionDate = transition.Date;
						rollovers[rollover.Contract] = rollover;
					}
				}
				market.Rollovers = rollovers;
			}
		}

		/// <summary>
		/// The value of the VP8 property with that name, read by the VP8 upgrade; null when there is none.
		/// </summary>
		public string GetPropertyVP8Value(string key)
		{
			return Ado.Instance.GetVP8PropertyText(key);
		}

		private bool IsAllowed(Cache.ActiveFeatures? feature)
		{
			return feature.HasValue && (AllowedFeatures & feature.Value) != 0;
		}

		private static Cache.ActiveFeatures? FeatureOf(ECategoryType type)
		{
			switch (type)
			{
				case ECategoryType.Future:
					return Cache.ActiveFeatures.Futures;
				case ECategoryType.Forex:
					return Cache.ActiveFeatures.Forex;
				case ECategoryType.Stock:
				case ECategoryType.ETF:
					return Cache.ActiveFeatures.US;
				case ECategoryType.CanadaStock:
				case ECategoryType.CanadaFund:
					return Cache.ActiveFeatures.Canada;
				case ECategoryType.AustraliaStock:
					return Cache.ActiveFeatures.NextGenAsx;
				case ECategoryType.UKStock:
					return Cache.ActiveFeatures.NextGenUk;
				case ECategoryType.IndiaStock:
					return Cache.ActiveFeatures.NextGenIndia;
				default:
					return null;
			}
		}

		private static Cache.ActiveFeatures? FeatureOf(EIndicatorGroupType groupType)
		{
			switch (groupType)
			{
				case EIndicatorGroupType.CompanySentiment:
					return Cache.ActiveFeatures.IntelliscanGroupSentiment;
				case EIndicatorGroupType.EconomicCalendar:
					return Cache.ActiveFeatures.IntelliscanGroupEconomic;
				case EIndicatorGroupType.IntermarketCorrelation:
					return Cache.ActiveFeatures.IntelliscanGroupMR;
				case EIndicatorGroupType.Fundamental:
					return Cache.ActiveFeatures.IntelliscanGroupUS;
				case EIndicatorGroupType.BreakOut:
					return Cache.ActiveFeatures.IntelliscanGroupBreakout;
				default:
					return null;
			}
		}
	}
}
