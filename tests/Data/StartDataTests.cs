using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using DataAccess;
using DataModel;
using Shared;
using Xunit;

namespace Tests.Data
{
	/// <summary>
	/// The program's start data, read by TradeSharkSchemaReader from a small database made from the
	/// shipped schema (TradeShark.sql).
	/// </summary>
	[Collection("Work folder")]
	public class StartDataTests
	{
		static readonly Guid TemplateRef = new Guid("6b1f0d5e-2f3a-4c7e-9a51-0d2c8e4f7a10");

		static void Insert(SQLiteConnection connection, string table, string columns, params object[] values)
		{
			var names = string.Join(",", values.Select((v, i) => "@p" + i));
			using (var command = new SQLiteCommand("INSERT INTO [" + table + "] (" + columns + ") VALUES (" + names + ")", connection))
			{
				for (int i = 0; i < values.Length; i++)
				{
					command.Parameters.AddWithValue("@p" + i, values[i]);
				}
				command.ExecuteNonQuery();
			}
		}

		internal static void MakeStartDatabase()
		{
			// Where the reader opens it: with Windows separators made this system's.
			var path = PathManager.Instance.TradeSharkDatabasePath.Replace('\\', Path.DirectorySeparatorChar);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			var script = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TradeShark.sql"));
			using (var connection = new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = path, DateTimeFormat = SQLiteDateFormats.Ticks }.ConnectionString))
			{
				connection.Open();
				using (var command = new SQLiteCommand(script, connection))
				{
					command.ExecuteNonQuery();
				}
				var market = "Id, ExchangeId, Name, MarketType, DisplayFactor, ExchangeSymbol, ContractMonths, ContractSize, ContractUnit, PointValue, TickValue, MinMove, Currency, DailyPriceLimit, IsPricePerUnit, QuotationFactor";
				var complex = "MarketId, MarketName, MarketCategoryId, MarketType, CategoryId, CategoryName, GroupId, GroupName, GroupType, GroupOrdinal, ExchangeSymbol, ExchangeId, Flags";
				Insert(connection, "Exchange", "Id, Name, Abbreviation, Updated", 1, "Chicago Mercantile Exchange", "CME", new DateTime(2024, 1, 2));
				Insert(connection, "Provider", "Id, Name, DisplayName, IsActive, IsIntraDay", 1, "Local", "Local data", true, false);
				Insert(connection, "Holiday", "Id, ExchangeId, Name, Celebrated", 1, 1, "Christmas", new DateTime(2024, 12, 25));
				Insert(connection, "Group", "Id, Name, GroupType, Ordinal", 1, "Futures", 0, 1);
				Insert(connection, "Category", "Id, GroupId, Name", 1, 1, "Energy");
				Insert(connection, "Market", market, 1, 1, "Crude Oil", 0, 0, "CL", 0, 1000, 0, 10f, 10f, 0.01f, 0, 0f, true, 1f);
				Insert(connection, "Market", market, 2, 1, "Heating Oil", 0, 0, "HO", 0, 42000, 0, 4.2f, 4.2f, 0.0001f, 0, 0f, true, 1f);
				Insert(connection, "MarketCategory", "Id, CategoryId, MarketId, CategoryMarketFlags", 1, 1, 1, 0);
				Insert(connection, "ComplexMarket", complex, 1, "Crude Oil", 1, 0, 1, "Energy", 1, "Futures", 0, 1, "CL", 1, 0);
				Insert(connection, "ComplexMarket", complex, 2, "Heating Oil", 2, 0, 1, "Energy", 1, "Futures", 0, 1, "HO", 1, (int)MarketFlags.Cancelled);
				Insert(connection, "Symbol", "Id, MarketId, Name, Description, ContractType", 10, 1, "CL", "Crude Oil continuous", (int)ContractType.FutureContinuous);
				Insert(connection, "Symbol", "Id, MarketId, Name, Description, ContractType, ContractExpiration", 11, 1, "CLZ24", "Crude Oil Dec 2024", (int)ContractType.FutureContract, new DateTime(2024, 11, 20));
				Insert(connection, "Indicator", "Id, Name, Abbreviation, GroupType, Region, Axis, Formula, Duration, GroupOrdinal, Flags, LookbackPeriods", 1, "Moving Average", "MA", 0, 0, 0, "SMA(Close, Periods)", (int)BarDuration.Day, 1, 0, 10);
				Insert(connection, "IndicatorItem", "Id, IndicatorId, ConstantValue, Format, Name, EditAsType, Abbreviation, Heading, Flags, SeriesIndex, Label, Ordinal", 1, 1, 0f, 0, "Average", "Line", "AVG", "Average", 0, 0, "Avg", 1);
				Insert(connection, "IndicatorParameter", "Id, IndicatorId, Name, ParameterValue, ParameterMin, ParameterMax", 1, 1, "Periods", "10", 1.0, 200.0);
				Insert(connection, "Template", "Id, Name, Description, Flags, RefID", 1, "Standard", "One chart", 0, TemplateRef.ToString());
				Insert(connection, "TemplateView", "TemplateRefId, ViewId, ViewType, Name", TemplateRef.ToString(), 100, (int)ViewType.Chart, "Price");
				Insert(connection, "View", "Id, DataBegin, BarRange", 100, Entity.ConvertDateToKey(new DateTime(2024, 1, 1)), 0);
				Insert(connection, "Chart", "Id, ChartFlags, TitleFlags", 100, 0, 3);
				Insert(connection, "Line", "Id, ChartId, Flags", 1000, 100, 0);
				Insert(connection, "ItemLine", "LineId, ItemId", 1000, 1);
			}
		}

		[Fact]
		public void MarketsExchangesAndSymbolsLoad()
		{
			using (var folder = new WorkFolder())
			{
				MakeStartDatabase();
				using (var reader = new TradeSharkSchemaReader())
				{
					Assert.True(folder.Holds(reader.DataSource));
					Assert.Equal(new[] { "Crude Oil", "Heating Oil" }, reader.LoadMarkets().Select(m => m.Name));
					Assert.Equal(0.01f, reader.LoadMarkets("Id = 1").Single().MinMove);

					var exchange = reader.LoadExchanges().Single();
					Assert.Equal("CME", exchange.Abbreviation);
					Assert.Equal(new DateTime(2024, 1, 2), exchange.Updated);
					Assert.Equal(new DateTime(2024, 12, 25), reader.LoadHolidays("ExchangeId = 1").Single().Celebrated);
					// as the provider's data reads one exchange by its id
					Assert.Equal("CME", VPProv.DataMgr.Instance.GetExchange(1).Abbreviation);

					// Continuous contracts come before the others.
					var symbols = reader.LoadSymbolsByMarket(1);
					Assert.Equal(new[] { "CL", "CLZ24" }, symbols.Select(s => s.Name));
					Assert.Equal(new DateTime(2024, 11, 20), symbols[1].ContractExpiration);
					Assert.Equal(10, reader.LoadSymbolsBySymbolNameProvider(new[] { "CL" }, true).Single().ID);
					Assert.Empty(reader.LoadSymbolsBySymbolNameProvider(new[] { "CL" }, false));
				}
			}
		}

		[Fact]
		public void GroupsCategoriesAndMarketListsLoadWithoutCancelledMarkets()
		{
			using (var folder = new WorkFolder())
			{
				MakeStartDatabase();
				using (var reader = new TradeSharkSchemaReader())
				{
					Assert.Equal("Futures", reader.LoadGroups().Single().Name);
					Assert.Equal("Energy", reader.LoadCategories().Single().Name);
					Assert.Equal(1, reader.LoadMarketCategories().Single().MarketId);

					var complex = reader.LoadComplexMarketsByCategoryId(1).Single();
					Assert.Equal("Crude Oil", complex.MarketName);
					Assert.Equal(new[] { "CL", "CLZ24" }, complex.GetSymbols().Select(s => s.Name));

					Assert.Equal(new long[] { 1 }, reader.GetMarketIdsByQuery().Select(m => m.MarketId));
					Assert.Equal(SearchFor.Market, reader.GetMarketIdsById(1).SearchObjectType);
				}
			}
		}

		[Fact]
		public void IndicatorsAndTemplatesLoadFilled()
		{
			using (var folder = new WorkFolder())
			{
				MakeStartDatabase();
				using (var reader = new TradeSharkSchemaReader())
				{
					var indicator = reader.LoadAndFillIndicators().Single();
					Assert.Equal("MA", indicator.Abbreviation);
					Assert.Equal("AVG", indicator.GetIndicatorItems().Single().Abbreviation);
					Assert.Equal(200.0, indicator.GetIndicatorParameters().Single().ParameterMax);

					var template = reader.LoadAndFillTemplates().Single();
					Assert.Equal(TemplateRef, template.RefID);
					Assert.True(template.IsSystemTemplate);
					var chart = (Chart)template.GetTemplateViews().Single();
					Assert.Equal("Price", chart.Name);
					Assert.Equal(100, chart.ID);
					Assert.Equal(new DateTime(2024, 1, 1), chart.DataBegin);
					Assert.Equal(3, chart.TitleFlags);
					Assert.Equal(indicator.FullAbbreviation(indicator.GetIndicatorItems().Single()), chart.GetLines().Single().ItemKey);
					Assert.True(chart.HasIndicator(indicator));
				}
			}
		}
	}
}
