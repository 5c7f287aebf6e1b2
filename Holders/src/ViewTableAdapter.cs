/*
 * Maps saved chart views between the model, database command parameters, reader rows and an
 * in-memory cache table, and translates legacy market keys into current market numbers. Writing
 * goes through AddParameters or ApplyCache, which push the same eight view values in the same
 * order. Reading goes through FillEntity, whose market column passes through GetMarketId and, for
 * Guid keys, the ResolveMarketId cascade. That cascade narrows the cached markets by symbol, id,
 * exchange and a per-market flag, using CheckMarketMatch, SymbolsMatch and ExchangesMatch, and all
 * of them share the static alias and wildcard tables. CountInvalidMarkets runs the same resolution
 * over a batch of legacy markets and logs how many fail.
 */
namespace Holders {
    using System.Data.SqlClient;
    using System.Collections;
    using System.Collections.Generic;
    using System;
    using VPModel;
    using System.Linq;
    using System.Data;
    
    
    internal sealed class ViewTableAdapter : EntityDataAccess {
        
        /// <summary>
        /// Single shared instance; the private constructor below keeps every caller on this object.
        /// </summary>
        private static readonly ViewTableAdapter instance = new ViewTableAdapter();
        
        /// <summary>
        /// Markets whose id is in this list pass the id test in CheckMarketMatch whatever the
        /// legacy id is.
        /// </summary>
        private static long[] wildcardMarketIds = new long[] {
                0L,
                1L};
        
        /// <summary>
        /// Single-entry symbol alias table. ResolveMarketId and SymbolsMatch use it to rename a
        /// legacy symbol, and CheckMarketMatch accepts any market for a legacy symbol that is one
        /// of its keys.
        /// </summary>
        private static Dictionary<string, string> symbolAliases = new Dictionary<string, string> {
                {
                    StringTable.ReadString(979),
                    StringTable.ReadString(980)}};
        
        private ViewTableAdapter() {
            
        }
        
        public static ViewTableAdapter Instance {
            get {
                return instance;
            }
        }
        
        /// <summary>
        /// Rejects anything that is not a View, then adds eight named parameters. Their order and
        /// values match the row columns written in ApplyCache, so a change to one should be made in
        /// the other.
        /// </summary>
        protected override void AddParameters(VPModel.Entity entity, SqlParameterCollection parameters) {
            VPModel.View view = entity as VPModel.View;
            if ((view == null)) {
                throw new InvalidOperationException(LocalizedStrings.VPADOInvalidEntity);
            }
            parameters[StringTable.ReadString(1921)].Value = view.Id;
            parameters[StringTable.ReadString(8490)].Value = view.WorkspaceId;
            parameters[StringTable.ReadString(4758)].Value = view.MarketId;
            parameters[StringTable.ReadString(4777)].Value = view.DeliveryDate;
            parameters[StringTable.ReadString(3575)].Value = view.Ordinal;
            parameters[StringTable.ReadString(156613)].Value = view.CurrentViewType;
            parameters[StringTable.ReadString(156646)].Value = view.DataBegin;
            parameters[StringTable.ReadString(156667)].Value = view.DataEnd;
        }
        
        protected internal override void FillEntity(VPModel.Entity entity) {
            VPModel.View view = entity as VPModel.View;
            if ((!(entity is VPModel.View))) {
                throw new InvalidOperationException(LocalizedStrings.VPADOInvalidEntity);
            }
            // Reads columns strictly by position, so the order of these eight reads must follow
            // the column order of the query that feeds CurrentReader. The post-increment moves to
            // the next ordinal after each read.
            int column = 0;
            view.Id = GetGuid(column++);
            view.WorkspaceId = GetGuid(column++);
            // The market column may hold a number or a legacy Guid key, so it is read through
            // GetMarketId rather than a plain typed getter.
            view.MarketId = GetMarketId(column++);
            view.DeliveryDate = GetDateTime(column++);
            view.Ordinal = GetInt(column++);
            view.CurrentViewType = ((VPModel.EViewType)(GetInt(column++)));
            view.DataBegin = GetDateTime(column++);
            view.DataEnd = GetDateTime(column++);
            // Every filled view ends with this flag set to false, after all column values are
            // assigned.
            view.IsDirty = false;
        }
        
        /// <summary>
        /// Returns 0 for a null column and for any value type other than int, long or Guid. Numeric
        /// values are returned as they are, and a Guid goes through ResolveMarketId. For example, a
        /// stored 42 returns 42, while a Guid returns the resolved number or a value at or below
        /// zero when it fails.
        /// </summary>
        private long GetMarketId(int ordinal) {
            if (CurrentReader.IsDBNull(ordinal)) {
                return 0;
            }
            object value = CurrentReader.GetValue(ordinal);
            if ((value is int) 
                        || (value is long)) {
                return Convert.ToInt64(CurrentReader.GetValue(ordinal));
            }
            if ((value is System.Guid)) {
                return ResolveMarketId(((System.Guid)(value)));
            }
            return 0;
        }
        
        /// <summary>
        /// Looks up the legacy market for the key and attaches its exchange. It then narrows all
        /// cached markets step by step and stops as soon as exactly one candidate is left, which it
        /// verifies with CheckMarketMatch. Failures return the negated result of a logged warning,
        /// or -2 from CheckMarketMatch, so callers treat any value at or below zero as unresolved.
        /// </summary>
        private static long ResolveMarketId(System.Guid marketKey) {
            VPModel.MarketVP8 marketVP8 = VPAdo.Ado.Instance.Cache.GetMarketVP8(marketKey);
            if ((marketVP8 == null)) {
                return -Utility.Logging.LogExtensions.WithWarning<int>(1, StringTable.ReadString(156684), new object[] {
                    marketKey});
            }
            // Must run before any exchange comparison, because ExchangesMatch and the warning
            // arguments read the legacy market's exchange.
            AttachExchange(marketVP8);
            IEnumerable<VPModel.Market> markets = ((IEnumerable)(VPAdo.Ado.Instance.Cache.Markets.Values)).OfType<VPModel.Market>();
            string symbolKey = marketVP8.Symbol;
            // An aliased symbol is logged and replaced, so candidates are searched under the alias
            // target.
            if (symbolAliases.ContainsKey(symbolKey)) {
                Utility.Logging.Log.Trace(StringTable.ReadString(156747), new object[] {
                    symbolKey,
                    symbolAliases[symbolKey]});
                symbolKey = symbolAliases[symbolKey];
            }
            List<VPModel.Market> candidates = markets.Where(market => string.Equals(market.Symbol, symbolKey)).ToList();
            // Falls back from symbol matching to id matching when no symbol matches.
            if ((candidates.Count == 0)) {
                candidates = markets.Where(market => string.Equals(market.Name, marketVP8.Name)).ToList();
            }
            // With one candidate, the first check is silent. If it fails (-2), a single market
            // sharing the legacy id is tried instead, this time with logging; otherwise the
            // original candidate is re-checked so that the mismatch gets logged.
            if ((candidates.Count == 1)) {
                long marketId = CheckMarketMatch(marketVP8, candidates.First(), false);
                if ((marketId < 0)) {
                    List<VPModel.Market> sameIdMarkets = markets.Where(market => string.Equals(market.Name, marketVP8.Name)).ToList();
                    if ((sameIdMarkets.Count == 1)) {
                        return CheckMarketMatch(marketVP8, sameIdMarkets.First(), true);
                    }
                    return CheckMarketMatch(marketVP8, candidates.First(), true);
                }
                return marketId;
            }
            // Several candidates: keep those on a compatible exchange. For example, two markets
            // with the same symbol on different exchanges narrow to the one on the legacy
            // exchange. If none is compatible, keep the ones whose id matches instead.
            if (candidates.Any()) {
                List<VPModel.Market> compatible = candidates.Where(market => ExchangesMatch(market, marketVP8)).ToList();
                if (Utility.Helpers.LinqHelper.IsAny<VPModel.Market>(((IEnumerable<VPModel.Market>)(compatible)))) {
                    candidates = compatible;
                }
                else {
                    candidates = candidates.Where(market => string.Equals(market.Name, marketVP8.Name)).ToList();
                }
            }
            if ((candidates.Count == 1)) {
                return CheckMarketMatch(marketVP8, candidates.First(), true);
            }
            // Still ambiguous: drop the cancelled markets.
            if (candidates.Any()) {
                candidates = candidates.Where(market => !market.IsCancelled).ToList();
            }
            if ((candidates.Count == 1)) {
                return CheckMarketMatch(marketVP8, candidates.First(), true);
            }
            // Last narrowing: search all markets again for both the unaliased legacy symbol and
            // the legacy id at once.
            if (candidates.Any()) {
                candidates = markets.Where(market => string.Equals(market.Symbol, marketVP8.Symbol)).Where(market => string.Equals(market.Name, marketVP8.Name)).ToList();
            }
            if ((candidates.Count == 1)) {
                return CheckMarketMatch(marketVP8, candidates.First(), true);
            }
            // Several candidates left logs one warning and no candidate at all logs another; both
            // log the legacy id, symbol and exchange.
            if (candidates.Any()) {
                return -Utility.Logging.LogExtensions.WithWarning<int>(1, StringTable.ReadString(156798), new object[] {
                    marketVP8.Name,
                    marketVP8.Symbol,
                    marketVP8.Exchange.Name});
            }
            return -Utility.Logging.LogExtensions.WithWarning<int>(1, StringTable.ReadString(156859), new object[] {
                marketVP8.Name,
                marketVP8.Symbol,
                marketVP8.Exchange.Name});
        }
        
        /// <summary>
        /// Replaces the legacy market's exchange with the cached exchange for its exchange key
        /// whenever it is null or a different object.
        /// </summary>
        private static void AttachExchange(VPModel.MarketVP8 marketVP8) {
            VPModel.ExchangeVP8 exchange = VPAdo.Ado.Instance.Cache.GetExchangeVP8(marketVP8.ExchangeId);
            if ((marketVP8.Exchange == null)) {
                marketVP8.Exchange = exchange;
            }
            if ((marketVP8.Exchange != exchange)) {
                marketVP8.Exchange = exchange;
            }
        }
        
        /// <summary>
        /// Accepts the market on any of five tests: ids equal, one symbol beginning with the other, either way round, a
        /// wildcard market id, or an aliased legacy symbol. Once accepted, symbol or exchange
        /// differences are only logged, and the market's number is still returned. Rejection
        /// returns -2, and logs only when logMismatch is set.
        /// </summary>
        private static long CheckMarketMatch(VPModel.MarketVP8 marketVP8, VPModel.Market market, bool logMismatch = true) {
            if ((string.Equals(market.Name, marketVP8.Name) 
                        || (market.Name.StartsWith(marketVP8.Name) 
                        || (marketVP8.Name.StartsWith(market.Name) 
                        || (Utility.Helpers.ValueHelper.In<long>(market.Id, wildcardMarketIds) 
                        || symbolAliases.ContainsKey(marketVP8.Symbol)))))) {
                if ((SymbolsMatch(market, marketVP8) == false)) {
                    Utility.Logging.Log.Trace(StringTable.ReadString(156930), new object[] {
                        marketVP8.Name,
                        marketVP8.Symbol,
                        market.Symbol});
                }
                if ((ExchangesMatch(market, marketVP8) == false)) {
                    Utility.Logging.Log.Trace(StringTable.ReadString(157019), new object[] {
                        marketVP8.Symbol,
                        marketVP8.Exchange.Name,
                        market.Exchange.Name});
                }
                return market.Id;
            }
            if (logMismatch) {
                Utility.Logging.Log.Warning(StringTable.ReadString(157112), new object[] {
                    marketVP8.Symbol,
                    marketVP8.Name,
                    market.Name});
            }
            return -2;
        }
        
        /// <summary>
        /// Reduces both symbols to their root: apply the same Replace, split on
        /// '.' or '-', take the first piece, then apply the alias to the legacy root. Equal roots
        /// match. Otherwise the result comes from comparing the legacy root with a string formatted
        /// from the first character of the market root.
        /// </summary>
        private static bool SymbolsMatch(VPModel.Market market, VPModel.MarketVP8 marketVP8) {
            string marketRoot = Enumerable.First<string>(market.Symbol.Replace(StringTable.ReadString(157197), StringTable.ReadString(25)).Split(new char[] {
                                '.',
                                '-'}));
            string legacyRoot = Enumerable.First<string>(marketVP8.Symbol.Replace(StringTable.ReadString(157197), StringTable.ReadString(25)).Split(new char[] {
                                '.',
                                '-'}));
            if (symbolAliases.ContainsKey(legacyRoot)) {
                legacyRoot = symbolAliases[legacyRoot];
            }
            if ((string.Equals(marketRoot, legacyRoot) == false)) {
                return (string.Equals(legacyRoot, string.Format(StringTable.ReadString(157200), new object[] {
                                marketRoot.Substring(0, 1)})));
            }
            return true;
        }
        
        /// <summary>
        /// Exchanges match when their names are equal. Otherwise only
        /// fixed pairings of exchange name and market exchange name match, each tested for
        /// equality. The last pairing is checked in both directions, and everything else
        /// returns false.
        /// </summary>
        private static bool ExchangesMatch(VPModel.Market market, VPModel.MarketVP8 marketVP8) {
            VPModel.ExchangeVP8 exchange = marketVP8.Exchange;
            if ((string.Equals(market.Exchange.Name, exchange.Name) == false)) {
                if ((((string.Equals(exchange.Name, StringTable.ReadString(157209)) == false) 
                            || (string.Equals(market.Exchange.Name, StringTable.ReadString(157236)) == false)))) {
                    if ((((string.Equals(exchange.Name, StringTable.ReadString(157245)) == false) 
                                || (string.Equals(market.Exchange.Name, StringTable.ReadString(157236)) == false)))) {
                        if ((((string.Equals(exchange.Name, StringTable.ReadString(157209)) == false) 
                                    || (string.Equals(market.Exchange.Name, StringTable.ReadString(157245)) == false)))) {
                            if ((((string.Equals(exchange.Name, StringTable.ReadString(157258)) == false) 
                                        || (string.Equals(market.Exchange.Name, StringTable.ReadString(157283)) == false)))) {
                                if (string.Equals(exchange.Name, StringTable.ReadString(157283))) {
                                    return string.Equals(market.Exchange.Name, StringTable.ReadString(157258));
                                }
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }
        
        protected override void FillEntityFromRow(System.Data.DataRow row, VPModel.Entity entity) {
            throw new NotSupportedException();
        }
        
        protected override void OnNotImplemented() {
            if ((Table == null)) {
                // Creates the cache table once with eight columns. ApplyCache writes to them by
                // these same names, so a renamed or added column must change in both places.
                Table = new DataTable(StringTable.ReadString(978));
                Table.Columns.Add(new DataColumn(StringTable.ReadString(2068), Type.GetTypeFromHandle(typeof(System.Guid).TypeHandle)));
                Table.Columns.Add(new DataColumn(StringTable.ReadString(157290), Type.GetTypeFromHandle(typeof(System.Guid).TypeHandle)));
                Table.Columns.Add(new DataColumn(StringTable.ReadString(6731), Type.GetTypeFromHandle(typeof(long).TypeHandle)));
                Table.Columns.Add(new DataColumn(StringTable.ReadString(6777), Type.GetTypeFromHandle(typeof(System.DateTime).TypeHandle)));
                Table.Columns.Add(new DataColumn(StringTable.ReadString(6506), Type.GetTypeFromHandle(typeof(int).TypeHandle)));
                Table.Columns.Add(new DataColumn(StringTable.ReadString(157313), Type.GetTypeFromHandle(typeof(int).TypeHandle)));
                Table.Columns.Add(new DataColumn(StringTable.ReadString(157344), Type.GetTypeFromHandle(typeof(System.DateTime).TypeHandle)));
                Table.Columns.Add(new DataColumn(StringTable.ReadString(157363), Type.GetTypeFromHandle(typeof(System.DateTime).TypeHandle)));
            }
        }
        
        protected override void ApplyCache(Hashtable cache) {
            // Clears existing rows first, so that the table holds exactly the views in the cache
            // afterwards rather than adding them to old rows.
            Table.Rows.Clear();
            // Walks the cache values, each expected to be a View; any other value makes the cast
            // throw. It builds and adds one row per view.
            IEnumerator enumerator = cache.Values.GetEnumerator();
            try {
                while (enumerator.MoveNext()) {
                    VPModel.View view = ((VPModel.View)(enumerator.Current));
                    System.Data.DataRow row = Table.NewRow();
                    row[StringTable.ReadString(2068)] = view.Id;
                    row[StringTable.ReadString(157290)] = view.WorkspaceId;
                    row[StringTable.ReadString(6731)] = view.MarketId;
                    row[StringTable.ReadString(6777)] = view.DeliveryDate;
                    row[StringTable.ReadString(6506)] = view.Ordinal;
                    row[StringTable.ReadString(157313)] = view.CurrentViewType;
                    row[StringTable.ReadString(157344)] = view.DataBegin;
                    row[StringTable.ReadString(157363)] = view.DataEnd;
                    Table.Rows.Add(row);
                }
            }
            finally {
                // Disposes the enumerator if it supports it, the same cleanup a foreach loop
                // performs.
                System.IDisposable disposable = (enumerator as System.IDisposable);
                if ((disposable != null)) {
                    disposable.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Logs a start message, then resolves every market that is not cancelled
        /// and counts each result at or below zero as invalid. Each failed resolution also logs its
        /// own warning inside ResolveMarketId, and the total is logged at the end.
        /// </summary>
        internal static void CountInvalidMarkets(System.Collections.Generic.IList<VPModel.MarketVP8> markets) {
            Utility.Logging.Log.Trace(StringTable.ReadString(157378));
            int invalidCount = 0;
            // The filtered list is materialised with ToList, so the walk below runs over a fixed
            // copy of the selection.
            List<VPModel.MarketVP8>.Enumerator enumerator = markets.Where(market => !market.IsCancelled).ToList().GetEnumerator();
            try {
                while (enumerator.MoveNext()) {
                    if ((ResolveMarketId(enumerator.Current.Id) <= 0)) {
                        invalidCount++;
                    }
                }
            }
            finally {
                enumerator.Dispose();
            }
            Utility.Logging.Log.Trace(StringTable.ReadString(157485), new object[] {
                invalidCount});
        }
    }
}
