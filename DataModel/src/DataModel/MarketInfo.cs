/*
 * Flat value type that places one market in its hierarchy: group, category, market category,
 * exchange, market and symbol ids and names, plus the kind of object being searched for.
 */
namespace DataModel
{
    public struct MarketInfo
    {
        public long GroupId;
        public long GroupOrdinal;
        public long CategoryId;
        public string CategoryName;
        public long MarketCategoryId;
        public long ExchangeId;
        public string ExchangeSymbol;
        public long MarketId;
        public string MarketName;
        public long SymbolId;
        public string SymbolName;
        public string SymbolDescription;
        public Shared.SearchFor SearchObjectType;
    }
}
