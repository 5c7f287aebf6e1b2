/*
 * Declares a disposable loader that reads schema entities (indicators, templates, groups, markets,
 * symbols, exchanges, providers, holidays and complex markets) from the source named by
 * DataSource, mostly through a Load method taking an optional filter expression and a FromRow
 * method that maps one DataRow to one entity.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace DataModel
{
    /// <summary>
    /// Marked Obsolete, so each use of this interface raises a build warning.
    /// </summary>
    [Obsolete("Use Dapper dapper dapper!")]
    public interface INonVolatileSchemaManager : IDisposable
    {
        string DataSource { get; set; }
        /// <summary>
        /// The overload is chosen by element type: a sequence of long ids binds here and a sequence
        /// of strings binds to the next one; valueIfNone is optional in both.
        /// </summary>
        string BuildFieldCondition(string fieldName, IEnumerable<long> ids, long valueIfNone = 0);
        string BuildFieldCondition(string fieldName, IEnumerable<string> names, string valueIfNone = "");

        List<Indicator> LoadIndicators(string filterExpression = "");
        List<Indicator> LoadAndFillIndicators(string filterExpression = "");
        Indicator IndicatorFromRow(DataRow row);
        void FillIndicator(Indicator indicator);

        List<IndicatorItem> LoadIndicatorItems(string filterExpression = "");
        IndicatorItem IndicatorItemFromRow(DataRow row);

        List<IndicatorParameter> LoadIndicatorParameters(string filterExpression = "");
        IndicatorParameter IndicatorParameterFromRow(DataRow row);

        List<Template> LoadTemplates(string filterExpression = "");
        List<Template> LoadAndFillTemplates(string filterExpression = "");
        void FillTemplate(Template template);

        /// <summary>
        /// Groups and categories come back as IEnumerable rather than List, so callers should not
        /// rely on indexing or Count without materializing first.
        /// </summary>
        IEnumerable<Group> LoadGroups(string filterExpression = "");
        Group GroupFromRow(DataRow row);

        List<Feature> LoadFeatures(string filterExpression = "");
        Feature FeatureFromRow(DataRow row);

        List<Market> LoadMarkets(string filterExpression = "");
        Market MarketFromRow(DataRow row);
        List<MarketInfo> GetMarketIdsByQuery(string query = "");
        /// <summary>
        /// Takes a single id that defaults to 0 and returns one MarketInfo struct, which cannot be
        /// null, unlike the list returned by the query form above.
        /// </summary>
        MarketInfo GetMarketIdsById(long marketId = 0);

        List<Intermarket> LoadIntermarkets(string filterExpression = "");
        List<Intermarket> LoadIntermarketsByMarketId(long marketId);
        Intermarket IntermarketFromRow(DataRow row);

        List<MarketCategory> LoadMarketCategories(string filterExpression = "");
        MarketCategory MarketCategoryFromRow(DataRow row);

        IEnumerable<Category> LoadCategories(string filterExpression = "");
        Category CategoryFromRow(DataRow row);

        List<Exchange> LoadExchanges(string filterExpression = "");
        Exchange ExchangeFromRow(DataRow row);

        List<ExchangeProvider> LoadExchangeProviders(string filterExpression = "");
        ExchangeProvider ExchangeProviderFromRow(DataRow row);

        List<Provider> LoadProviders(string filterExpression = "");
        Provider ProviderFromRow(DataRow row);

        List<Symbol> LoadSymbols(string filterExpression = "");
        List<Symbol> LoadSymbolsByMarket(long marketId);
        Symbol SymbolFromRow(DataRow row);

        List<Holiday> LoadHolidays(string filterExpression = "");
        Holiday HolidayFromRow(DataRow row);

        List<ComplexMarket> LoadComplexMarkets(string filterExpression = "");
        List<ComplexMarket> LoadComplexMarketsByCategoryId(long categoryId);
        List<ComplexMarket> LoadComplexMarketsByCategoryIds(long[] categoryIds);
        /// <summary>
        /// Populate missing data in all members of <paramref name="complexMarkets"/>
        /// </summary>
        /// <param name="complexMarkets">Array of complex markets to be populated</param>
        void PopulateComplexMarkets(List<ComplexMarket> complexMarkets);
        /// <summary>
        /// Populate missing data in <paramref name="complexMarket"/>
        /// </summary>
        /// <param name="complexMarket">Complex market to be populated</param>
        void PopulateComplexMarket(ComplexMarket complexMarket);
    }
}
