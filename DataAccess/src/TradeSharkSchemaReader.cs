/*
 * Turns rows of an SQLite database into model objects such as markets, symbols, indicators and
 * templates. The indexer this[...] yields tables whose rows are filtered with DataTable.Select
 * expressions. Each Load method sends matching rows through a FromRow mapper, which sets fields
 * between BeginConstructing and EndConstructing. Fill methods then attach children: indicators get
 * their items and parameters, and templates get chart, history grid and scan views, which pull in
 * lines or columns and their indicators through link tables. Complex markets come from the
 * ComplexMarket table and then receive their symbols one market at a time.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using DataModel;
using Shared;
using Utility.Logging;
using Utility.Helpers;

namespace DataAccess
{
	public partial class TradeSharkSchemaReader : SQLiteSchemaManagerBase<SQLiteReadOnlyNoPoolingConnectionPolicy>, INonVolatileSchemaManager
	{

		/// <summary>
		/// Builds a reader for the database path held by the shared PathManager singleton, and
		/// records every table name plus a fixed list of names in lazyLoadTables.
		/// </summary>
		public TradeSharkSchemaReader()
		{
			// The data source is assigned before GetTableNames and the table list below, so the
			// path is already in place when they run.
			this.DataSource = Shared.ThreadsafeSingleton<PathManager>.Instance.TradeSharkDatabasePath;
			this.allTables = this.GetTableNames();
			this.lazyLoadTables = new string[] {
				"Category",
				"Exchange",
				"ExchangeProvider",
				"Feature",
				"Group",
				"Holiday",
				"Intermarket",
				"Market",
				"MarketCategory",
				"Provider",
				"Symbol",
				"ViewMarket",
				"SchemaUpdates"
			};
		}

		/// <summary>
		/// Chains to the parameterless constructor so DataSource and the table lists exist before
		/// the named tables are fetched into cache.
		/// </summary>
		public TradeSharkSchemaReader(List<String> tables)
			: this()
		{
			// A non-null cache holding an Intermarket table switches LoadIntermarketsByMarketId
			// onto its cached path.
			this.cache = this.DoFetchTables(tables);
		}

		#region INonVolatileSchemaManager Members

		/// <summary>
		/// Maps each Indicator row that matches the filter, without items or parameters.
		/// DataTable.Select with an empty string returns every row, so the default loads the whole
		/// table.
		/// </summary>
		public List<Indicator> LoadIndicators(string filterExpression = "")
		{
			List<Indicator> indicators = new List<Indicator>();
			foreach (DataRow row in this["Indicator"].Select(filterExpression))
			{
				indicators.Add(IndicatorFromRow(row));
			}
			return indicators;
		}

		/// <summary>
		/// Same as LoadIndicators, but each indicator is filled with its items and parameters. That
		/// costs two extra Select calls per indicator.
		/// </summary>
		public List<Indicator> LoadAndFillIndicators(String filterExpression = "")
		{
			List<Indicator> indicators = new List<Indicator>();
			foreach (DataRow row in this["Indicator"].Select(filterExpression))
			{
				Indicator indicator = IndicatorFromRow(row);
				// FillIndicator uses the indicator's ID, so it runs only after IndicatorFromRow
				// has set that ID.
				this.FillIndicator(indicator);
				indicators.Add(indicator);
			}
			return indicators;
		}

		public List<IndicatorItem> LoadIndicatorItems(String filterExpression = "")
		{
			List<IndicatorItem> items = new List<IndicatorItem>();
			foreach (DataRow row in this["IndicatorItem"].Select(filterExpression))
			{
				IndicatorItem item = IndicatorItemFromRow(row);
				items.Add(item);
			}
			return items;
		}

		public List<IndicatorParameter> LoadIndicatorParameters(String filterExpression = "")
		{
			List<IndicatorParameter> items = new List<IndicatorParameter>();
			foreach (DataRow row in this["IndicatorParameter"].Select(filterExpression))
			{
				IndicatorParameter item = IndicatorParameterFromRow(row);
				items.Add(item);
			}
			return items;
		}

		/// <summary>
		/// Loads template headers without their views. Rows whose RefID is null are mapped to
		/// Guid.Empty by TemplateFromRow and are left out of the result.
		/// </summary>
		public List<Template> LoadTemplates(String filterExpression = "")
		{
			List<Template> templates = new List<Template>();
			foreach (DataRow row in this["Template"].Select(filterExpression))
			{
				Template template = TemplateFromRow(row);
				if (template.RefID != Guid.Empty)
				{
					templates.Add(template);
				}
			}
			return templates;
		}

		/// <summary>
		/// Like LoadTemplates, but each kept template also gets its views through FillTemplate.
		/// Templates with an empty RefID are skipped before the fill.
		/// </summary>
		public List<Template> LoadAndFillTemplates(String filterExpression = "")
		{
			List<Template> templates = new List<Template>();
			foreach (DataRow row in this["Template"].Select(filterExpression))
			{
				Template template = TemplateFromRow(row);
				if (template.RefID != Guid.Empty)
				{
					this.FillTemplate(template);
					templates.Add(template);
				}
			}
			return templates;
		}

		/// <summary>
		/// Returns groups sorted by the Ordinal column. ToArray maps every row at once.
		/// </summary>
		public IEnumerable<Group> LoadGroups(string filterExpression = "")
		{
			return this["Group"].Select(filterExpression, "Ordinal").Select<DataRow, Group>(this.GroupFromRow).ToArray();
		}

		/// <summary>
		/// Each row is mapped inside its own try block, so one row that fails conversion is logged
		/// and skipped while the other markets are still returned.
		/// </summary>
		public List<Market> LoadMarkets(string filterExpression = "")
		{
			List<Market> markets = new List<Market>();
			foreach (DataRow row in this["Market"].Select(filterExpression))
			{
				try
				{
					Market market = MarketFromRow(row);
					markets.Add(market);
				}
				catch(Exception ex)
				{
                    Utility.Logging.Log.Error(ex, "Failed to read market");
				}
			}
			return markets;
		}

		public List<MarketCategory> LoadMarketCategories(String filterExpression = "")
		{
			List<MarketCategory> categories = new List<MarketCategory>();
			foreach (DataRow row in this["MarketCategory"].Select(filterExpression))
			{
				MarketCategory category = MarketCategoryFromRow(row);
				categories.Add(category);
			}
			return categories;
		}

		/// <summary>
		/// Sorted by Name. The result is an unmaterialised projection, so CategoryFromRow runs for
		/// each row only when the caller enumerates it.
		/// </summary>
		public IEnumerable<Category> LoadCategories(String filterExpression = "")
		{
			return this["Category"].Select(filterExpression, "Name").Select<DataRow, Category>(this.CategoryFromRow);
		}

		/// <summary>
		/// Builds a MarketId condition from the id list with BuildFieldCondition. The actual load
		/// goes through LoadSymbols, so the result has that method's ordering and its catch-all
		/// handling.
		/// </summary>
		public List<Symbol> LoadSymbolsByMarket(List<long> marketIds)
		{
			string where = BuildFieldCondition("MarketId", marketIds, -1L);
			List<Symbol> symbols = this.LoadSymbols(where);
			return symbols;
		}

		/// <summary>
		/// Works in two passes. First it collects the Ids of symbols matching the contract-type
		/// test and the name condition, then it loads those Ids through LoadSymbols to get the
		/// standard ordering.
		/// </summary>
		public List<Symbol> LoadSymbolsBySymbolNameProvider(IEnumerable<string> symbolNames, bool continuous)
		{
			// A contract type of 5 marks the continuous case: continuous=true keeps only type 5,
			// false keeps every other type. The "AND Name" prefix passed to BuildFieldCondition
			// joins the name test onto the contract-type test.
			string where = string.Format("ContractType {0} {1}", continuous ? "= 5" : "!= 5", BuildFieldCondition("AND Name", symbolNames, ""));
			List<long> symbolIds = new List<long>();
			// The two-argument indexer takes the filter directly and its Rows are read in full.
			// The Id column must hold a boxed Int64 for the cast.
			foreach(DataRow row in this["Symbol", where].Rows)
			{
				symbolIds.Add((long)row["Id"]);
			}

			// With no matching Ids it returns at once, before any Id condition is built from an
			// empty list.
			if(symbolIds.Count == 0)
			{
				return new List<Symbol>();
			}
			string idFilter = BuildFieldCondition("Id", symbolIds, -1L);
			List<Symbol> symbols = this.LoadSymbols(idFilter);
			return symbols;
		}

		/// <summary>
		/// Single-market form: the id is formatted straight into "MarketId = n", for example
		/// "MarketId = 42".
		/// </summary>
		public List<Symbol> LoadSymbolsByMarket(long marketId)
		{
			string where = string.Format("MarketId = {0}", marketId);
			List<Symbol> symbols = this.LoadSymbols(where);
			return symbols;
		}

		/// <summary>
		/// Returns symbols grouped by contract type: INDEX first, then FutureContinuous, then
		/// CONTINUOUS_PITBULL, then all others. Any exception is logged and produces an empty list.
		/// </summary>
		public List<Symbol> LoadSymbols(String filterExpression = "")
		{
			try
			{
				// Sorting by Description happens before grouping. Where keeps that order inside
				// each group. Example: descriptions "A fut", "B idx", "C idx" come out as "B idx",
				// "C idx", "A fut".
				List<Symbol> symbols = new List<Symbol>(this["Symbol"].Select(filterExpression).Select<DataRow, Symbol>(this.SymbolFromRow).OrderBy(x => x.Description));
				List<Symbol> list = new List<Symbol>();
				list.AddRange(symbols.Where(x => x.ContractType == ContractType.INDEX));
				list.AddRange(symbols.Where(x => x.ContractType == ContractType.FutureContinuous));
				list.AddRange(symbols.Where(x => x.ContractType == ContractType.CONTINUOUS_PITBULL));
				// The last group is the complement of the three above, so each symbol appears
				// exactly once.
				list.AddRange(symbols.Where(x => x.ContractType != ContractType.INDEX && x.ContractType != ContractType.FutureContinuous && x.ContractType != ContractType.CONTINUOUS_PITBULL));
				return list;
			}
			catch (Exception ex)
			{
				Utility.Logging.Log.Error(ex, "Failed to read symbols");
				return new List<Symbol>();
			}
		}

		public List<Provider> LoadProviders(String filterExpression = "")
		{
			List<Provider> providers = new List<Provider>();
			foreach (DataRow row in this["Provider"].Select(filterExpression))
			{
				Provider provider = ProviderFromRow(row);
				providers.Add(provider);
			}
			return providers;
		}

		public List<Intermarket> LoadIntermarkets(String filterExpression = "")
		{
			return this["Intermarket"].Select(filterExpression).Select<DataRow, Intermarket>(this.IntermarketFromRow).ToList<Intermarket>();
		}

		/// <summary>
		/// Filters intermarkets by parent market. When the prefetched cache holds the Intermarket
		/// table, the filter runs through LoadIntermarkets on this["Intermarket"]. Otherwise the
		/// filter goes to the two-argument indexer.
		/// </summary>
		public List<Intermarket> LoadIntermarketsByMarketId(long marketId)
		{
			string filterExpression = string.Format("ParentMarketId = {0}", marketId);
			List<Intermarket> intermarkets = new List<Intermarket>();
			// The null check guards the cache field, which only the list constructor assigns.
			if (this.cache != null && this.cache.Tables.Contains("Intermarket"))
            {
				intermarkets = this.LoadIntermarkets(filterExpression);
            }
			else
			{
				foreach (DataRow row in this["Intermarket", filterExpression].Rows)
				{
					Intermarket intermarket = IntermarketFromRow(row);
					intermarkets.Add(intermarket);
				}
            }
			return intermarkets;
		}

		public List<Feature> LoadFeatures(String filterExpression = "")
		{
			List<Feature> features = new List<Feature>();
			foreach (DataRow row in this["Feature"].Select(filterExpression))
			{
				Feature feature = FeatureFromRow(row);
				features.Add(feature);
			}
			return features;
		}

		public List<Exchange> LoadExchanges(String filterExpression = "")
		{
			List<Exchange> exchanges = new List<Exchange>();
			foreach (DataRow row in this["Exchange"].Select(filterExpression))
			{
				Exchange exchange = ExchangeFromRow(row);
				exchanges.Add(exchange);
			}
			return exchanges;
		}

		public List<ExchangeProvider> LoadExchangeProviders(String filterExpression = "")
		{
			List<ExchangeProvider> exchangeProviders = new List<ExchangeProvider>();
			foreach (DataRow row in this["ExchangeProvider"].Select(filterExpression))
			{
				ExchangeProvider exchangeProvider = ExchangeProviderFromRow(row);
				exchangeProviders.Add(exchangeProvider);
			}
			return exchangeProviders;
		}

		public List<Holiday> LoadHolidays(String filterExpression = "")
		{
			List<Holiday> holidays = new List<Holiday>();
			foreach (DataRow row in this["Holiday"].Select(filterExpression))
			{
				Holiday holiday = HolidayFromRow(row);
				holidays.Add(holiday);
			}
			return holidays;
		}

		/// <summary>
		/// Reads market summaries from ComplexMarket, sorted by group ordinal, then category name,
		/// then market name, and tags each one as a market search result.
		/// </summary>
		public List<MarketInfo> GetMarketIdsByQuery(string filterExpression = "")
		{
			List<MarketInfo> marketIds = new List<MarketInfo>();
			foreach (DataRow row in this["ComplexMarket"].Select(filterExpression, "GroupOrdinal, CategoryName, MarketName"))
			{
				var mi = MarketIdsFromRow(row);
				mi.SearchObjectType = SearchFor.Market;
				// The Flags column must hold a boxed Int32 for the unboxing cast. Rows for which
				// Flags.GetFlag with mask 1 returns true are left out of the result.
				bool isCancelled = Flags.GetFlag((uint)(int)row["Flags"], 1u);
				if(!isCancelled)
				{
					marketIds.Add(mi);
				}
			}
			return marketIds;
		}

		/// <summary>
		/// Returns the summary for one market id, or a default-constructed MarketInfo when no
		/// matching row passes the flag test.
		/// </summary>
		public MarketInfo GetMarketIdsById(long marketId)
		{
			MarketInfo market = new MarketInfo();
			string filterExpression = "MarketId = " + marketId;
			// Every matching row is visited, so if several rows pass the flag test, the last one
			// in the sort order is the one returned.
			foreach(DataRow row in this["ComplexMarket"].Select(filterExpression, "GroupOrdinal, CategoryName, MarketName"))
			{
				bool isCancelled = Flags.GetFlag((uint)(int)row["Flags"], 1u);
				if (!isCancelled)
				{
					market = MarketIdsFromRow(row);
					market.SearchObjectType = SearchFor.Market;
				}
			}
			return market;
		}

		/// <summary>
		/// Static mapper for one ComplexMarket row, used by LoadComplexMarkets. Every column except
		/// LicenseCode and Signature must be non-null for the Convert calls to succeed.
		/// </summary>
		public static ComplexMarket ComplexMarketFromRow(DataRow row)
		{
			ComplexMarket market = new ComplexMarket();
			market.BeginConstructing();
			market.MarketId = Convert.ToInt64(row["MarketId"]);
			market.MarketName = Convert.ToString(row["MarketName"]);
			market.MarketCategoryId = Convert.ToInt64(row["MarketCategoryId"]);
			market.MarketType = (MarketType)Convert.ToInt32(row["MarketType"]);
			market.CategoryId = Convert.ToInt64(row["CategoryId"]);
			market.CategoryName = Convert.ToString(row["CategoryName"]);
			market.GroupId = Convert.ToInt64(row["GroupId"]);
			market.GroupName = Convert.ToString(row["GroupName"]);
			market.GroupType = (GroupType)Convert.ToInt32(row["GroupType"]);
			market.ExchangeSymbol = Convert.ToString(row["ExchangeSymbol"]);
			market.ExchangeId = Convert.ToInt32(row["ExchangeId"]);
			// A null LicenseCode or Signature stays null here; it is not turned into an empty
			// string.
			market.LicenseCode = row.IsNull("LicenseCode") ? null : Convert.ToString(row["LicenseCode"]);
			market.Signature = row.IsNull("Signature") ? null : Convert.ToString(row["Signature"]);
			market.Flags = Convert.ToInt32(row["Flags"]);
			market.EndConstructing();
			return market;
		}

		/// <summary>
		/// Builds a lightweight MarketInfo with an object initializer and no construct bracketing.
		/// Unlike ComplexMarketFromRow, it carries GroupOrdinal and skips type, license and flag
		/// fields.
		/// </summary>
		public static MarketInfo MarketIdsFromRow(DataRow row)
		{
			return new MarketInfo
			{
				MarketId = Convert.ToInt64(row["MarketId"]),
				MarketName = Convert.ToString(row["MarketName"]),
				MarketCategoryId = Convert.ToInt64(row["MarketCategoryId"]),
				CategoryId = Convert.ToInt64(row["CategoryId"]),
				CategoryName = Convert.ToString(row["CategoryName"]),
				GroupId = Convert.ToInt64(row["GroupId"]),
				GroupOrdinal = Convert.ToInt64(row["GroupOrdinal"]),
				ExchangeId = Convert.ToInt32(row["ExchangeId"]),
				ExchangeSymbol = Convert.ToString(row["ExchangeSymbol"])
			};
		}

		/// <summary>
		/// Maps a Feature row. The cast to DataModel.Entity sets the base-class ID and Updated
		/// members. Ordinal is narrowed to Int16, so values outside that range throw
		/// OverflowException.
		/// </summary>
		public Feature FeatureFromRow(DataRow row)
		{
			Feature feature = new Feature();
			feature.BeginConstructing();
			((DataModel.Entity)feature).ID = Convert.ToInt64(row["Id"]);
			feature.Name = Convert.ToString(row["Name"]);
			feature.Description = Convert.ToString(row["Description"]);
			feature.Ordinal = Convert.ToInt16(row["Ordinal"]);
			// Updated is only assigned when the column is non-null, so a null leaves whatever
			// default the entity already has.
			if (!row.IsNull("Updated"))
			{
				((DataModel.Entity)feature).Updated = new DateTime?((DateTime)row["Updated"]);
			}
			feature.EndConstructing();
			return feature;
		}

		public Group GroupFromRow(DataRow row)
		{
			Group group = new Group();
			group.BeginConstructing();
			((DataModel.Entity)group).ID = Convert.ToInt64(row["Id"]);
			group.Name = Convert.ToString(row["Name"]);
			if (!row.IsNull("Description"))
			{
				group.Description = Convert.ToString(row["Description"]);
			}
			group.GroupType = (GroupType)Convert.ToInt32(row["GroupType"]);
			if (!row.IsNull("Updated"))
			{
				((DataModel.Entity)group).Updated = new DateTime?((DateTime)row["Updated"]);
			}
			group.EndConstructing();
			return group;
		}

		/// <summary>
		/// Maps a full Market row. Numeric fields such as PointValue, TickValue and MinMove are
		/// read as single-precision floats. Enum fields are cast from Int32 without a range check.
		/// </summary>
		public Market MarketFromRow(DataRow row)
		{
			Market market = new Market();
			market.BeginConstructing();
			((DataModel.Entity)market).ID = Convert.ToInt64(row["Id"]);
			market.ExchangeId = Convert.ToInt32(row["ExchangeId"]);
			market.Name = Convert.ToString(row["Name"]);
			market.MarketType = (MarketType)Convert.ToInt32(row["MarketType"]);
			market.DisplayFactor = (DisplayFactor)Convert.ToInt32(row["DisplayFactor"]);
			market.ExchangeSymbol = Convert.ToString(row["ExchangeSymbol"]);
			market.ContractMonths = (ContractMonths)Convert.ToInt32(row["ContractMonths"]);
			market.ContractSize = Convert.ToInt32(row["ContractSize"]);
			market.ContractUnit = (ContractUnit)Convert.ToInt32(row["ContractUnit"]);
			market.PointValue = Convert.ToSingle(row["PointValue"]);
			market.TickValue = Convert.ToSingle(row["TickValue"]);
			market.MinMove = Convert.ToSingle(row["MinMove"]);
			market.Currency = (Currency)Convert.ToInt32(row["Currency"]);
			market.DailyPriceLimit = Convert.ToSingle(row["DailyPriceLimit"]);
			market.IsPricePerUnit = Convert.ToBoolean(row["IsPricePerUnit"]);
			// LicenseCode and Signature become null when the column is null; LastTrading and URL
			// are simply not assigned.
			market.LicenseCode = row.IsNull("LicenseCode") ? null : Convert.ToString(row["LicenseCode"]);
			market.Signature = row.IsNull("Signature") ? null : Convert.ToString(row["Signature"]);
			if (!row.IsNull("LastTrading"))
			{
				market.LastTrading = Convert.ToString(row["LastTrading"]);
			}
			market.QuotationFactor = Convert.ToSingle(row["QuotationFactor"]);
			if (!row.IsNull("URL"))
			{
				market.URL = Convert.ToString(row["URL"]);
			}
			if (!row.IsNull("Updated"))
			{
				((DataModel.Entity)market).Updated = new DateTime?((DateTime)row["Updated"]);
			}
			market.EndConstructing();
			return market;
		}

		/// <summary>
		/// Maps an Exchange row. Description, Hours and Url are optional, and CalendarUrl is read
		/// only when that column exists in the row's table.
		/// </summary>
		public Exchange ExchangeFromRow(DataRow row)
		{
			Exchange exchange = new Exchange();
			exchange.BeginConstructing();
			((DataModel.Entity)exchange).ID = Convert.ToInt64(row["Id"]);
			exchange.Name = Convert.ToString(row["Name"]);
			exchange.Abbreviation = Convert.ToString(row["Abbreviation"]);
			if (!row.IsNull("Description"))
			{
				exchange.Description = Convert.ToString(row["Description"]);
			}
			if (!row.IsNull("Hours"))
			{
				exchange.Hours = Convert.ToString(row["Hours"]);
			}
			if (!row.IsNull("Url"))
			{
				exchange.Url = Convert.ToString(row["Url"]);
			}
			// The column-existence check lets tables that lack CalendarUrl still load; without it,
			// IsNull would throw ArgumentException for the unknown column.
			if (row.Table.Columns.Contains("CalendarUrl"))
			{
				if (!row.IsNull("CalendarUrl"))
				{
					exchange.CalendarUrl = Convert.ToString(row["CalendarUrl"]);
				}
			}
			if (!row.IsNull("Updated"))
			{
				((DataModel.Entity)exchange).Updated = new DateTime?((DateTime)row["Updated"]);
			}
			exchange.EndConstructing();
			return exchange;
		}

		/// <summary>
		/// ExchangeProvider rows have no Id of their own here. The link is identified by its
		/// ExchangeId and ProviderId pair plus an Offset.
		/// </summary>
		public ExchangeProvider ExchangeProviderFromRow(DataRow row)
		{

			ExchangeProvider exchangeProvider = new ExchangeProvider();
			exchangeProvider.BeginConstructing();
			exchangeProvider.ExchangeId = Convert.ToInt64(row["ExchangeId"]);
			exchangeProvider.ProviderId = Convert.ToInt64(row["ProviderId"]);
			exchangeProvider.Offset = Convert.ToSingle(row["Offset"]);
			if (!row.IsNull("Updated"))
			{
				((DataModel.Entity)exchangeProvider).Updated = new DateTime?((DateTime)row["Updated"]);
			}
			exchangeProvider.EndConstructing();
			return exchangeProvider;
		}

		/// <summary>
		/// MarketId and ParentMarketId are narrowed to Int32 here, even though market ids elsewhere
		/// in this class are Int64.
		/// </summary>
		public Intermarket IntermarketFromRow(DataRow row)
		{
			Intermarket intermarket = new Intermarket();
			intermarket.BeginConstructing();
			((DataModel.Entity)intermarket).ID = Convert.ToInt64(row["Id"]);
			intermarket.MarketId = Convert.ToInt32(row["MarketId"]);
			intermarket.ParentMarketId = Convert.ToInt32(row["ParentMarketId"]);
			intermarket.IntermarketType = (IntermarketType)Convert.ToInt32(row["IntermarketType"]);
			intermarket.Correlation = Convert.ToSingle(row["Correlation"]);
			intermarket.Duration = (Shared.BarDuration)Convert.ToInt32(row["Duration"]);
			if (!row.IsNull("Updated"))
			{
				((DataModel.Entity)intermarket).Updated = new DateTime?((DateTime)row["Updated"]);
			}
			intermarket.EndConstructing();
			return intermarket;
		}

		/// <summary>
		/// CategoryMarketFlags is cast straight to MarketFlags from its Int32 value.
		/// </summary>
		public MarketCategory MarketCategoryFromRow(DataRow row)
		{
			MarketCategory marketCategory = new MarketCategory();
			marketCategory.BeginConstructing();
			((DataModel.Entity)marketCategory).ID = Convert.ToInt64(row["Id"]);
			marketCategory.CategoryId = Convert.ToInt32(row["CategoryId"]);
			marketCategory.MarketId = Convert.ToInt32(row["MarketId"]);
			marketCategory.CategoryMarketFlags = (MarketFlags)Convert.ToInt32(row["CategoryMarketFlags"]);
			if (!row.IsNull("Updated"))
			{
				((DataModel.Entity)marketCategory).Updated = new DateTime?((DateTime)row["Updated"]);
			}
			marketCategory.EndConstructing();
			return marketCategory;
		}

		public Category CategoryFromRow(DataRow row)
		{
			Category category = new Category();
			category.BeginConstructing();
			((DataModel.Entity)category).ID = Convert.ToInt64(row["Id"]);
			category.GroupId = Convert.ToInt64(row["GroupId"]);
			category.Name = Convert.ToString(row["Name"]);
			if (!row.IsNull("Description"))
			{
				category.Description = Convert.ToString(row["Description"]);
			}
			if (!row.IsNull("Updated"))
			{
				((DataModel.Entity)category).Updated = new DateTime?((DateTime)row["Updated"]);
			}
			category.EndConstructing();
			return category;
		}

		/// <summary>
		/// Celebrated is assigned only when present, so a null date leaves the holiday's default
		/// value.
		/// </summary>
		public Holiday HolidayFromRow(DataRow row)
		{
			Holiday holiday = new Holiday();
			holiday.BeginConstructing();
			((DataModel.Entity)holiday).ID = Convert.ToInt64(row["Id"]);
			holiday.ExchangeId = Convert.ToInt32(row["ExchangeId"]);
			holiday.Name = Convert.ToString(row["Name"]);
			if (!row.IsNull("Celebrated"))
			{
				holiday.Celebrated = (DateTime)row["Celebrated"];
			}
			if (!row.IsNull("Updated"))
			{
				((DataModel.Entity)holiday).Updated = new DateTime?((DateTime)row["Updated"]);
			}
			holiday.EndConstructing();
			return holiday;
		}

		/// <summary>
		/// ContractType read here is the value LoadSymbols groups by and that the symbol-name
		/// lookup compares with 5.
		/// </summary>
		public Symbol SymbolFromRow(DataRow row)
		{
			Symbol symbol = new Symbol();
			symbol.BeginConstructing();
			((DataModel.Entity)symbol).ID = Convert.ToInt64(row["Id"]);
			symbol.MarketId = Convert.ToInt32(row["MarketId"]);
			symbol.Name = Convert.ToString(row["Name"]);
			symbol.Description = Convert.ToString(row["Description"]);
			if (!row.IsNull("ContractExpiration"))
			{
				symbol.ContractExpiration = (DateTime)row["ContractExpiration"];
			}
			symbol.ContractType = (ContractType)Convert.ToInt32(row["ContractType"]);
			if (!row.IsNull("Updated"))
			{
				((DataModel.Entity)symbol).Updated = new DateTime?((DateTime)row["Updated"]);
			}
			symbol.EndConstructing();
			return symbol;
		}

		/// <summary>
		/// Maps a Provider row. Server, DataPath, URL, UserName and Password are optional; IsActive
		/// and IsIntraDay must be non-null for Convert.ToBoolean.
		/// </summary>
		public Provider ProviderFromRow(DataRow row)
		{
			Provider provider = new Provider();
			provider.BeginConstructing();
			((DataModel.Entity)provider).ID = Convert.ToInt64(row["Id"]);
			provider.Name = Convert.ToString(row["Name"]);
			provider.DisplayName = Convert.ToString(row["DisplayName"]);
			if (!row.IsNull("Server"))
			{
				provider.Server = Convert.ToString(row["Server"]);
			}
			if (!row.IsNull("DataPath"))
			{
				provider.DataPath = Convert.ToString(row["DataPath"]);
			}
			if (!row.IsNull("URL"))
			{
				provider.Url = Convert.ToString(row["URL"]);
			}
			if (!row.IsNull("UserName"))
			{
				provider.UserName = Convert.ToString(row["UserName"]);
			}
			if (!row.IsNull("Password"))
			{
				provider.Password = Convert.ToString(row["Password"]);
			}
			provider.IsActive = Convert.ToBoolean(row["IsActive"]);
			provider.IsIntraDay = Convert.ToBoolean(row["IsIntraDay"]);
			provider.EndConstructing();
			return provider;
		}

		/// <summary>
		/// Builds a template header. Templates read here are always marked as system templates.
		/// </summary>
		public Template TemplateFromRow(DataRow row)
		{
			Template template = new Template();
			template.BeginConstructing();
			((DataModel.Entity)template).ID = Convert.ToInt64(row["ID"]);
			template.IsSystemTemplate = true;
			template.Name = Convert.ToString(row["Name"]);
			template.Description = Convert.ToString(row["Description"]);
			template.Flags = Convert.ToInt32(row["Flags"]);
			// A null RefID becomes Guid.Empty, which LoadTemplates, LoadAndFillTemplates and
			// FillTemplate treat as "no views". A non-null value that is not a GUID string makes
			// Guid.Parse throw FormatException.
			if (row.IsNull("RefID"))
			{
				template.RefID = Guid.Empty;
			}
			else
			{
				template.RefID = Guid.Parse(Convert.ToString(row["RefID"]));
			}
			// Unlike the other mappers, a null Updated becomes DateTime.MinValue, so Updated on a
			// template read here always has a value.
			if (row.IsNull("Updated"))
			{
				((DataModel.Entity)template).Updated = new DateTime?(DateTime.MinValue);
			}
			else
			{
				((DataModel.Entity)template).Updated = new DateTime?((DateTime)row["Updated"]);
			}
			// The default hot key is computed after the other fields are set and before
			// EndConstructing.
			template.HotKey = template.GetDefaultHotKey();
			template.EndConstructing();
			return template;
		}

		/// <summary>
		/// Maps an Indicator row, with optional columns tolerated for Signature, MinScaleLimit and
		/// MaxScaleLimit.
		/// </summary>
		public Indicator IndicatorFromRow(DataRow row)
		{
			Indicator indicator = new Indicator();
			indicator.BeginConstructing();
			((DataModel.Entity)indicator).ID = Convert.ToInt64(row["ID"]);
			indicator.Name = Convert.ToString(row["Name"]);
			indicator.Abbreviation = Convert.ToString(row["Abbreviation"]);
			if (!row.IsNull("Description"))
			{
				indicator.Description = Convert.ToString(row["Description"]);
			}
			// Enum.ToObject builds the IndicatorGroupType from the Int64 column value.
			indicator.GroupType = (IndicatorGroupType)Enum.ToObject(typeof(IndicatorGroupType),
				Convert.ToInt64(row["GroupType"]));
			indicator.Region = (Region)Convert.ToInt64(row["Region"]);
			indicator.Axis = (AxisType)Convert.ToInt64(row["Axis"]);
			indicator.Formula = Convert.ToString(row["Formula"]);
			indicator.Duration = (BarDuration)Convert.ToInt32(row["Duration"]);
			indicator.GroupOrdinal = Convert.ToInt32(row["GroupOrdinal"]);
			indicator.Flags = Convert.ToInt32(row["Flags"]);
			indicator.LookbackPeriods = Convert.ToInt32(row["LookbackPeriods"]);
			if (!row.IsNull("Updated"))
			{
				((DataModel.Entity)indicator).Updated = new DateTime?((DateTime)row["Updated"]);
			}
			// LicenseCode must exist as a column; a DBNull value becomes an empty string rather
			// than null.
			indicator.LicenseCode = row["LicenseCode"] == DBNull.Value ? string.Empty : Convert.ToString(row["LicenseCode"]);
			// Signature and the scale limits test for the column first, so a table without them
			// maps to an empty string or null instead of throwing.
			indicator.Signature = row.Table.Columns.Contains("Signature") && row["Signature"] != DBNull.Value ? Convert.ToString(row["Signature"]) : string.Empty;

			indicator.MinScaleLimit = row.Table.Columns.Contains("MinScaleLimit") && row["MinScaleLimit"] != DBNull.Value ? Convert.ToDouble(row["MinScaleLimit"]) : (double?)null;
			indicator.MaxScaleLimit = row.Table.Columns.Contains("MaxScaleLimit") && row["MaxScaleLimit"] != DBNull.Value ? Convert.ToDouble(row["MaxScaleLimit"]) : (double?)null;
			indicator.EndConstructing();
			return indicator;
		}

		/// <summary>
		/// Maps one IndicatorItem row. The same mapper is reused in FillChartTemplate to build the
		/// ItemKey of each chart line.
		/// </summary>
		public IndicatorItem IndicatorItemFromRow(DataRow row)
		{
			IndicatorItem item = new IndicatorItem();
			item.BeginConstructing();
			((DataModel.Entity)item).ID = Convert.ToInt64(row["ID"]);
			item.IndicatorId = Convert.ToInt32(row["IndicatorId"]);
			item.ConstantValue = Convert.ToSingle(row["ConstantValue"]);
			item.Format = (DisplayFactor)row["Format"];
			item.Name = Convert.ToString(row["Name"]);
			item.EditAsType = Convert.ToString(row["EditAsType"]);
			item.Abbreviation = Convert.ToString(row["Abbreviation"]);
			item.Heading = Convert.ToString(row["Heading"]);
			item.Flags = Convert.ToInt64(row["Flags"]);
			item.SeriesIndex = Convert.ToInt32(row["SeriesIndex"]);
			item.Label = Convert.ToString(row["Label"]);
			item.Ordinal = Convert.ToInt64(row["Ordinal"]);
			if (!row.IsNull("Updated"))
			{
				((DataModel.Entity)item).Updated = new DateTime?((DateTime)row["Updated"]);
			}
			item.EndConstructing();
			return item;
		}

		/// <summary>
		/// ParameterMin and ParameterMax are parsed with the invariant culture, so a stored text
		/// value such as "1.5" reads as one and a half under any current culture.
		/// </summary>
		public IndicatorParameter IndicatorParameterFromRow(DataRow row)
		{
			IndicatorParameter param = new IndicatorParameter();
			param.BeginConstructing();
			((DataModel.Entity)param).ID = Convert.ToInt64(row["ID"]);
			param.IndicatorId = Convert.ToInt64(row["IndicatorId"]);
			param.Name = Convert.ToString(row["Name"]);
			param.ParameterValue = Convert.ToString(row["ParameterValue"]);
			if(!row.IsNull("ParameterMin"))
			{
				param.ParameterMin = Convert.ToDouble(row["ParameterMin"], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
			}
			if(!row.IsNull("ParameterMax"))
			{
				param.ParameterMax = Convert.ToDouble(row["ParameterMax"], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
			}
			if (!row.IsNull("Updated"))
			{
				((DataModel.Entity)param).Updated = new DateTime?((DateTime)row["Updated"]);
			}
			param.EndConstructing();
			return param;
		}

		/// <summary>
		/// Attaches to the indicator every item and every parameter whose IndicatorId equals its
		/// ID. The same filter text, for example "IndicatorId = 7", serves both tables.
		/// </summary>
		public void FillIndicator(Indicator indicator)
		{
			string filterExpression = string.Format("IndicatorId = {0}", indicator.ID);
			foreach (IndicatorItem item in this.LoadIndicatorItems(filterExpression))
			{
				indicator.AddIndicatorItem(item);
			}
			foreach (IndicatorParameter param in this.LoadIndicatorParameters(filterExpression))
			{
				indicator.AddIndicatorParameter(param);
			}
		}

		/// <summary>
		/// Fills a template with its saved views. It returns at once for an empty RefID.
		/// </summary>
		public void FillTemplate(Template template)
		{
			if (template.RefID.Equals(Guid.Empty))
			{
				return;
			}
			template.BeginConstructing();
			template.IsSystemTemplate = true;

			// The RefID is quoted in the filter because TemplateRefId is compared as a string, for
			// example "TemplateRefId = 'a…'".
			string templateFilter = string.Format("TemplateRefId = '{0}'", template.RefID);
			DataRow[] templateRows = this["TemplateView"].Select(templateFilter);
			if (templateRows == null)
			{
				return;
			}
			// Each TemplateView row points to a View row by ViewId. A link whose View row is
			// missing is skipped.
			foreach (DataRow templateViewRow in templateRows)
			{
				long viewId = (long)templateViewRow["ViewId"];
				string viewFilter = string.Format("Id = {0}", viewId);
				DataRow viewRow = this["View"].Select(viewFilter).FirstOrDefault();
				if (viewRow != null)
				{
					ISerializableView view = null;
					// ViewType is stored as Int64 and narrowed to int. Values not defined in
					// ViewType produce no view.
					int viewTypeId = (int)((long)templateViewRow["ViewType"]);
					if (Enum.IsDefined(typeof(ViewType), viewTypeId))
					{
						// Each view type names the table its entity lives in and the key column
						// that joins it to the View row. The IntelliScan grid uses ViewId where
						// the others use Id.
						switch ((ViewType)viewTypeId)
						{ 
							case ViewType.Chart:
								view = LoadTemplateViewFromViewRow<Chart>(viewRow, "Chart", "Id", true);
								break;
							case ViewType.HistoryGrid:
								view = LoadTemplateViewFromViewRow<HistoryGrid>(viewRow, "HistoryGrid", "Id", true);
								break;
							case ViewType.IntelliScanGrid:
								view = LoadTemplateViewFromViewRow<IntelliScanGrid>(viewRow, "IntelliscanView", "ViewId", true);
								break;
							default:
								break;
						}

						if (view != null)
						{
							// The name stored on the TemplateView link replaces whatever name the
							// loaded view carries.
							view.Name = (string)templateViewRow["Name"];
							template.AddTemplateView(view);
						}
					}
					template.EndConstructing();
				}
			}
		}

		#endregion

		#region IDisposable Members
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
		#endregion

		/// <summary>
		/// Dispatches on the runtime type of a loaded view to the matching fill routine. Types
		/// other than Chart, HistoryGrid and IntelliScanGrid are left untouched.
		/// </summary>
		private void FillTemplateView<T>(T entity, DataRow viewRow, DataRow entityRow) where T : ISerializableView
		{
			if (entity is Chart)
			{
				FillChartTemplate(entity as IChartTemplateView, viewRow, entityRow);
				return;
			}

			if (entity is HistoryGrid)
			{
				FillGridTemplate(entity as IHistoryGridTemplateView, viewRow, entityRow);
				return;
			}

			if (entity is IntelliScanGrid)
			{
				FillIntelliscanGridTemplate(entity as IIntelliScanGridTemplateView, viewRow, entityRow);
				return;
			}
		}

		/// <summary>
		/// Copies date range, bar range and chart settings, then rebuilds every line of this chart
		/// together with the indicators its lines use.
		/// </summary>
		private void FillChartTemplate(IChartTemplateView chart, DataRow viewRow, DataRow entityRow)
		{
			if(!viewRow.IsNull("DataBegin"))
			{
				// DataBegin and DataEnd are stored as Int32 keys, widened to long, and turned into
				// dates by Entity.ConvertKeyToDate.
				chart.DataBegin = DataModel.Entity.ConvertKeyToDate((long)(int)viewRow["DataBegin"]);
			}
			if(!viewRow.IsNull("DataEnd"))
			{
				chart.DataEnd = DataModel.Entity.ConvertKeyToDate((long)(int)viewRow["DataEnd"]);
			}
			if(!viewRow.IsNull("BarRange"))
			{
				chart.Range = (Shared.BarRange)((int)viewRow["BarRange"]);
			}
			if(!entityRow.IsNull("ChartFlags"))
			{
				chart.Flags = (int)entityRow["ChartFlags"];
			}
            if(!entityRow.IsNull("TitleFlags"))
            {
                chart.TitleFlags = (int)entityRow["TitleFlags"];
            }
            if(!entityRow.IsNull("UISettings"))
            {
                chart.UISettings = (string)entityRow["UISettings"];
            }
			// Scans the whole Line table and keeps rows whose ChartId matches; ChartId must be a
			// boxed Int32.
			foreach (DataRow lineRow in this["Line"].Rows)
			{
				if ((int)lineRow["ChartId"] == chart.ID)
				{
					Line line = new Line();
					line.BeginConstructing();
					line.ID = (long)lineRow["Id"];
					line.ChartId = chart.ID;
					if(!lineRow.IsNull("Style"))
					{
						line.Style = (string)lineRow["Style"];
					}
					line.Flags = (int)lineRow["Flags"];
					if(!lineRow.IsNull("Updated"))
					{
						line.Updated = new DateTime?((DateTime)lineRow["Updated"]);
					}

					string itemLineFilter = string.Format("LineId = {0}", (long)lineRow["Id"]);
					// Each line resolves through ItemLine to an IndicatorItem and then to its
					// Indicator. First throws InvalidOperationException if any link in that chain
					// has no row.
					DataRow linkRow = this["ItemLine"].Select(itemLineFilter).First();
					string atomicItemFilter = string.Format("Id = {0}", (int)linkRow["ItemId"]);
					DataRow atomicItemRow = this["IndicatorItem"].Select(atomicItemFilter).First();

					IndicatorItem item = IndicatorItemFromRow(atomicItemRow);
					string indicatorFilter = string.Format("Id = {0}", item.IndicatorId);
					DataRow indicatorRow = this["Indicator"].Select(indicatorFilter).First();
					Indicator indicator = IndicatorFromRow(indicatorRow);
					// The line's ItemKey is the full abbreviation built from the indicator and the
					// specific item.
					line.ItemKey = IndicatorAbbreviationsHelper.FullAbbreviation(indicator, item);
					line.EndConstructing();

					chart.AddLine(line);
					// HasIndicator is checked so an indicator used by several lines is filled and
					// added once; only the first line that needs it triggers FillIndicator.
					if (!chart.HasIndicator(indicator))
					{
						this.FillIndicator(indicator);
						chart.AddIndicator(indicator);
					}
				}
			}
		}

		/// <summary>
		/// Copies date range and bar range, then rebuilds the grid's columns from the
		/// HistoryGridColumn link table.
		/// </summary>
		private void FillGridTemplate(IHistoryGridTemplateView historyGrid, DataRow viewRow, DataRow entityRow)
		{
			if (!viewRow.IsNull("DataBegin"))
			{
				historyGrid.DataBegin = DataModel.Entity.ConvertKeyToDate((long)(int)viewRow["DataBegin"]);
			}
			if (!viewRow.IsNull("DataEnd"))
			{
				historyGrid.DataEnd = DataModel.Entity.ConvertKeyToDate((long)(int)viewRow["DataEnd"]);
			}
			if (!viewRow.IsNull("BarRange"))
			{
				historyGrid.Range = (Shared.BarRange)((int)viewRow["BarRange"]);
			}
			if(!entityRow.IsNull("GridFlags"))
			{
				// GridFlags is stored as Int64 and narrowed to int.
				historyGrid.Flags = (int)(long)entityRow["GridFlags"];
			}

			// Bit 0x01 of the flags sets ShowFilter. For example, flags 5 give 5 & 1 = 1, so true,
			// while flags 4 give false.
			historyGrid.ShowFilter = (historyGrid.Flags & 0x01) != 0;

			List<long> columnIds = new List<long>();
			// The first pass gathers this grid's column ids from the link table. The second pass
			// walks the Column table, so columns are added in Column table order.
			foreach(DataRow hgcRow in this["HistoryGridColumn"].Rows)
            {
				if((long)hgcRow["HistoryGridId"] == historyGrid.ID)
                {
					columnIds.Add((long)hgcRow["ColumnId"]);
				}
			}

			foreach (DataRow columnRow in this["Column"].Rows)
			{
				long columnId = (long)columnRow["Id"];
				if (columnIds.Contains(columnId))
				{
					long entityColumnId = (long)columnRow["Id"];

					string itemColumnFilter = string.Format("ColumnId = {0}", entityColumnId);
					// Column to indicator goes through ItemColumn, IndicatorItem and Indicator.
					// Each step uses First, which throws if a row is missing.
					DataRow linkRow = this["ItemColumn"].Select(itemColumnFilter).First();
					string atomicItemFilter = string.Format("Id = {0}", (int)linkRow["ItemId"]);
					DataRow atomicItemRow = this["IndicatorItem"].Select(atomicItemFilter).First();
					string indicatorFilter = string.Format("Id = {0}", (int)atomicItemRow["IndicatorId"]);
					DataRow indicatorRow = this["Indicator"].Select(indicatorFilter).First();
					Indicator indicator = IndicatorFromRow(indicatorRow);

					// The item's Abbreviation from the IndicatorItem row is passed along to build
					// the column's ItemKey.
					Column column = ColumnFromRow(columnRow, indicator, (string)atomicItemRow["Abbreviation"]);
					historyGrid.AddColumn(column);
					if (!historyGrid.HasIndicator(indicator))
					{
						this.FillIndicator(indicator);
						historyGrid.AddIndicator(indicator);
					}
				}
			}
		}

		/// <summary>
		/// Loads scan settings from the IntelliScan row named by the entity's IntelliscanId, then
		/// builds its columns the same way the history grid does.
		/// </summary>
		private void FillIntelliscanGridTemplate(IIntelliScanGridTemplateView scan, DataRow viewRow, DataRow entityRow)
		{
			string intelliscanFilter = string.Format("Id = {0}", (long)entityRow["IntelliscanId"]);
			DataRow intelliscanRow = this["IntelliScan"].Select(intelliscanFilter).First();
			long intelliscanId = (long)intelliscanRow["Id"];

			if (!intelliscanRow.IsNull("Duration"))
			{
				// Duration is stored as a byte and cast to BarDuration; Name and Flags must be
				// non-null.
				scan.Duration = (Shared.BarDuration)(byte)intelliscanRow["Duration"];
			}
			scan.Name = (string)intelliscanRow["Name"];
			scan.Flags = (int)intelliscanRow["Flags"];
			// Same bit rule as the history grid: bit 0x01 of the scan's flags turns ShowFilter on.
			scan.ShowFilter = (scan.Flags & 0x01) != 0;

			List<long> columnIds = new List<long>();
			// Column ids are matched against the IntelliScan row's own Id, read from
			// intelliscanRow rather than from the entity row.
			foreach (DataRow icRow in this["IntelliscanColumn"].Rows)
			{
				if ((long)icRow["IntelliscanId"] == intelliscanId)
				{
					columnIds.Add((long)icRow["ColumnId"]);
				}
			}

			foreach (DataRow columnRow in this["Column"].Rows)
			{
				long columnId = (long)columnRow["Id"];
				if (columnIds.Contains(columnId))
				{
					long entityColumnId = (long)columnRow["Id"];

					string itemColumnFilter = string.Format("ColumnId = {0}", entityColumnId);
					DataRow linkRow = this["ItemColumn"].Select(itemColumnFilter).First();
					string atomicItemFilter = string.Format("Id = {0}", (int)linkRow["ItemId"]);
					DataRow atomicItemRow = this["IndicatorItem"].Select(atomicItemFilter).First();
					string indicatorFilter = string.Format("Id = {0}", (int)atomicItemRow["IndicatorId"]);
					DataRow indicatorRow = this["Indicator"].Select(indicatorFilter).First();
					Indicator indicator = IndicatorFromRow(indicatorRow);

					Column column = ColumnFromRow(columnRow, indicator, (string)atomicItemRow["Abbreviation"]);
					scan.AddColumn(column);
					if (!scan.HasIndicator(indicator))
					{
						this.FillIndicator(indicator);
						scan.AddIndicator(indicator);
					}
				}
			}
		}

		/// <summary>
		/// Builds a Column from optional fields, keeping defaults for any null column. ItemKey
		/// combines the indicator with the item abbreviation.
		/// </summary>
		private Column ColumnFromRow(DataRow columnRow, Indicator indicator, string itemAbbreviation)
		{
			Column column = new Column();
			column.BeginConstructing();
			if (!columnRow.IsNull("Ordinal"))
			{
				column.Ordinal = Convert.ToInt32(columnRow["Ordinal"]);
			}
			if (!columnRow.IsNull("Style"))
			{
				column.Style = Convert.ToString(columnRow["Style"]);
			}
			if (!columnRow.IsNull("Filter"))
			{
				column.Filter = Convert.ToString(columnRow["Filter"]);
			}
			if (!columnRow.IsNull("Heading"))
			{
				column.Heading = Convert.ToString(columnRow["Heading"]);
			}
			if (!columnRow.IsNull("Formula"))
			{
				column.Formula = Convert.ToString(columnRow["Formula"]);
			}
			if (!columnRow.IsNull("Flags"))
			{
				// Flags and SortOrder go through Int16, so stored values outside -32768..32767
				// throw OverflowException.
				column.Flags = (int)Convert.ToInt16(columnRow["Flags"]);
			}
			if (!columnRow.IsNull("SortOrder"))
			{
				column.SortOrder = (int)Convert.ToInt16(columnRow["SortOrder"]);
			}
			if (!columnRow.IsNull("Width"))
			{
				// Width is stored as a double and truncated toward zero, so 120.7 becomes 120.
				column.Width = (int)(double)columnRow["Width"];
			}
			column.ItemKey = IndicatorAbbreviationsHelper.FullAbbreviation(indicator, itemAbbreviation);
			column.EndConstructing();
			return column;
		}

		/// <summary>
		/// Gives each complex market its symbols with one LoadSymbolsByMarket call per market, so
		/// symbols come back in LoadSymbols' grouped order.
		/// </summary>
		public void PopulateComplexMarkets(List<ComplexMarket> complexMarkets)
		{
			foreach (var market in complexMarkets)
			{
				var symbols = this.LoadSymbolsByMarket(market.MarketId);
				market.SetSymbols(symbols);
			}
		}

		/// <summary>
		/// Returns complex markets sorted by group ordinal, category name and market name. Markets
		/// whose IsCancelled is true are dropped after mapping, and symbols are not loaded here.
		/// </summary>
		public List<ComplexMarket> LoadComplexMarkets(string filterExpression = "")
		{
			return this["ComplexMarket"]
					  .Select(filterExpression, "GroupOrdinal, CategoryName, MarketName")
					  .Select<DataRow, ComplexMarket>(ComplexMarketFromRow)
					  .WhereNot(cm => cm.IsCancelled)
					  .ToList();

		}

		public void PopulateComplexMarket(ComplexMarket complexMarkets)
		{
			var symbols = this.LoadSymbolsByMarket(complexMarkets.MarketId);
			complexMarkets.SetSymbols(symbols);
		}

		/// <summary>
		/// Loads one category's complex markets and fills in their symbols before returning.
		/// </summary>
		public List<ComplexMarket> LoadComplexMarketsByCategoryId(long categoryId)
		{
			string filterExpression = string.Format("CategoryId = {0}", categoryId);
			var complexMarkets = this.LoadComplexMarkets(filterExpression);
			this.PopulateComplexMarkets(complexMarkets);
			return complexMarkets;
		}

		/// <summary>
		/// The ids are joined into an IN list, so ids 3, 8 and 12 give "CategoryId in (3,8,12)".
		/// The result is then given symbols like the single-category form.
		/// </summary>
		public List<ComplexMarket> LoadComplexMarketsByCategoryIds(long[] categoryIds)
		{
			string joinedIds = string.Join(",", categoryIds);
			string filterExpression = string.Format("CategoryId in ({0})", joinedIds);
			var complexMarkets = this.LoadComplexMarkets(filterExpression);
			this.PopulateComplexMarkets(complexMarkets);
			return complexMarkets;
		}
	}
}
