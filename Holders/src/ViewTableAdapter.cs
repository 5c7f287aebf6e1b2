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
                throw ValueHolder042.Call(LocalizedStrings.VPADOInvalidEntity);
            }
            Holder025.Invoke(ValueHolder058.Invoke(parameters, StringTable.ReadString(1921)), ((object)(ValueHolder082.Invoke(view))));
            Holder025.Invoke(ValueHolder058.Invoke(parameters, StringTable.ReadString(8490)), ((object)(SilverSlot.Invoke(view))));
            Holder025.Invoke(ValueHolder058.Invoke(parameters, StringTable.ReadString(4758)), ((object)(SingletonHolder022.Invoke(view))));
            Holder025.Invoke(ValueHolder058.Invoke(parameters, StringTable.ReadString(4777)), ((object)(InstanceHolder1372.Invoke(view))));
            Holder025.Invoke(ValueHolder058.Invoke(parameters, StringTable.ReadString(3575)), ((object)(ValueHolder034.Invoke(view))));
            Holder025.Invoke(ValueHolder058.Invoke(parameters, StringTable.ReadString(156613)), ((object)(SingletonHolder039.Invoke(view))));
            Holder025.Invoke(ValueHolder058.Invoke(parameters, StringTable.ReadString(156646)), ((object)(ValueHolder010.Invoke(view))));
            Holder025.Invoke(ValueHolder058.Invoke(parameters, StringTable.ReadString(156667)), ((object)(InstanceHolder085.Invoke(view))));
        }
        
        protected internal override void FillEntity(VPModel.Entity entity) {
            VPModel.View view = entity as VPModel.View;
            if ((!(entity is VPModel.View))) {
                throw ValueHolder042.Call(LocalizedStrings.VPADOInvalidEntity);
            }
            // Reads columns strictly by position, so the order of these eight reads must follow
            // the column order of the query that feeds CurrentReader. The post-increment moves to
            // the next ordinal after each read.
            int column = 0;
            InstanceHolder1012.Invoke(view, GetGuid(column++));
            Sentinel72.Invoke(view, GetGuid(column++));
            // The market column may hold a number or a legacy Guid key, so it is read through
            // GetMarketId rather than a plain typed getter.
            SingletonHolder116.Invoke(view, GetMarketId(column++));
            BlueLedger.Invoke(view, GetDateTime(column++));
            ValueHolder127.Invoke(view, GetInt(column++));
            InstanceHolder0482.Invoke(view, ((VPModel.EViewType)(GetInt(column++))));
            InstanceHolder129.Invoke(view, GetDateTime(column++));
            JadeLocker.Invoke(view, GetDateTime(column++));
            // Every filled view ends with this flag set to false, after all column values are
            // assigned.
            ValueHolder147.Invoke(view, false);
        }
        
        /// <summary>
        /// Returns 0 for a null column and for any value type other than int, long or Guid. Numeric
        /// values are returned as they are, and a Guid goes through ResolveMarketId. For example, a
        /// stored 42 returns 42, while a Guid returns the resolved number or a value at or below
        /// zero when it fails.
        /// </summary>
        private long GetMarketId(int ordinal) {
            if (ValueHolder090.Invoke(CurrentReader, ordinal)) {
                return 0;
            }
            object value = SingletonHolder049.Invoke(CurrentReader, ordinal);
            if ((value is int) 
                        || (value is long)) {
                return VioletSlot.Invoke(CurrentReader, ordinal);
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
            IEnumerable<VPModel.Market> markets = ((IEnumerable)(ValueHolder096.Invoke(VPAdo.Ado.Instance.Cache.Markets))).OfType<VPModel.Market>();
            string symbolKey = Holder130.Invoke(marketVP8);
            // An aliased symbol is logged and replaced, so candidates are searched under the alias
            // target.
            if (ValueHolder094.Invoke(symbolAliases, symbolKey)) {
                ValueHolder130.Call(StringTable.ReadString(156747), new object[] {
                    symbolKey,
                    Sentinel46.Invoke(symbolAliases, symbolKey)});
                symbolKey = Sentinel46.Invoke(symbolAliases, symbolKey);
            }
            List<VPModel.Market> candidates = markets.Where(market => ValueHolder091.Call(Holder018.Invoke(market), symbolKey)).ToList();
            // Falls back from symbol matching to id matching when no symbol matches.
            if ((SingletonHolder034.Invoke(candidates) == 0)) {
                candidates = markets.Where(market => ValueHolder091.Call(Sentinel65.Invoke(market), Sentinel65.Invoke(marketVP8))).ToList();
            }
            // With one candidate, the first check is silent. If it fails (-2), a single market
            // sharing the legacy id is tried instead, this time with logging; otherwise the
            // original candidate is re-checked so that the mismatch gets logged.
            if ((SingletonHolder034.Invoke(candidates) == 1)) {
                long marketId = CheckMarketMatch(marketVP8, candidates.First(), false);
                if ((marketId < 0)) {
                    List<VPModel.Market> sameIdMarkets = markets.Where(market => ValueHolder091.Call(Sentinel65.Invoke(market), Sentinel65.Invoke(marketVP8))).ToList();
                    if ((SingletonHolder034.Invoke(sameIdMarkets) == 1)) {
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
                    candidates = candidates.Where(market => ValueHolder091.Call(Sentinel65.Invoke(market), Sentinel65.Invoke(marketVP8))).ToList();
                }
            }
            if ((SingletonHolder034.Invoke(candidates) == 1)) {
                return CheckMarketMatch(marketVP8, candidates.First(), true);
            }
            // Still ambiguous: drop markets for which Holder032 holds.
            if (candidates.Any()) {
                candidates = candidates.Where(market => !Holder032.Invoke(market)).ToList();
            }
            if ((SingletonHolder034.Invoke(candidates) == 1)) {
                return CheckMarketMatch(marketVP8, candidates.First(), true);
            }
            // Last narrowing: search all markets again for both the unaliased legacy symbol and
            // the legacy id at once.
            if (candidates.Any()) {
                candidates = markets.Where(market => ValueHolder091.Call(Holder018.Invoke(market), Holder130.Invoke(marketVP8))).Where(market => ValueHolder091.Call(Sentinel65.Invoke(market), Sentinel65.Invoke(marketVP8))).ToList();
            }
            if ((SingletonHolder034.Invoke(candidates) == 1)) {
                return CheckMarketMatch(marketVP8, candidates.First(), true);
            }
            // Several candidates left logs one warning and no candidate at all logs another; both
            // log the legacy id, symbol and exchange.
            if (candidates.Any()) {
                return -Utility.Logging.LogExtensions.WithWarning<int>(1, StringTable.ReadString(156798), new object[] {
                    Sentinel65.Invoke(marketVP8),
                    Holder130.Invoke(marketVP8),
                    Sentinel65.Invoke(Marker68.Invoke(marketVP8))});
            }
            return -Utility.Logging.LogExtensions.WithWarning<int>(1, StringTable.ReadString(156859), new object[] {
                Sentinel65.Invoke(marketVP8),
                Holder130.Invoke(marketVP8),
                Sentinel65.Invoke(Marker68.Invoke(marketVP8))});
        }
        
        /// <summary>
        /// Replaces the legacy market's exchange with the cached exchange for its exchange key
        /// whenever it is null or a different object.
        /// </summary>
        private static void AttachExchange(VPModel.MarketVP8 marketVP8) {
            VPModel.ExchangeVP8 exchange = VPAdo.Ado.Instance.Cache.GetExchangeVP8(InstanceHolder1042.Invoke(marketVP8));
            if ((Marker68.Invoke(marketVP8) == null)) {
                ValueHolder111.Invoke(marketVP8, exchange);
            }
            if ((Marker68.Invoke(marketVP8) != exchange)) {
                ValueHolder111.Invoke(marketVP8, exchange);
            }
        }
        
        /// <summary>
        /// Accepts the market on any of five tests: ids equal, Holder052 holding in either order, a
        /// wildcard market id, or an aliased legacy symbol. Once accepted, symbol or exchange
        /// differences are only logged, and the market's number is still returned. Rejection
        /// returns -2, and logs only when logMismatch is set.
        /// </summary>
        private static long CheckMarketMatch(VPModel.MarketVP8 marketVP8, VPModel.Market market, bool logMismatch = true) {
            if ((ValueHolder091.Call(Sentinel65.Invoke(market), Sentinel65.Invoke(marketVP8)) 
                        || (Holder052.Invoke(Sentinel65.Invoke(market), Sentinel65.Invoke(marketVP8)) 
                        || (Holder052.Invoke(Sentinel65.Invoke(marketVP8), Sentinel65.Invoke(market)) 
                        || (Utility.Helpers.ValueHelper.In<long>(Sentinel29.Invoke(market), wildcardMarketIds) 
                        || ValueHolder094.Invoke(symbolAliases, Holder130.Invoke(marketVP8))))))) {
                if ((SymbolsMatch(market, marketVP8) == false)) {
                    ValueHolder130.Call(StringTable.ReadString(156930), new object[] {
                        Sentinel65.Invoke(marketVP8),
                        Holder130.Invoke(marketVP8),
                        Holder018.Invoke(market)});
                }
                if ((ExchangesMatch(market, marketVP8) == false)) {
                    ValueHolder130.Call(StringTable.ReadString(157019), new object[] {
                        Holder130.Invoke(marketVP8),
                        Sentinel65.Invoke(Marker68.Invoke(marketVP8)),
                        ValueHolder080.Invoke(CoralArchive.Invoke(market))});
                }
                return Sentinel29.Invoke(market);
            }
            if (logMismatch) {
                InstanceHolder1222.Call(StringTable.ReadString(157112), new object[] {
                    Holder130.Invoke(marketVP8),
                    Sentinel65.Invoke(marketVP8),
                    Sentinel65.Invoke(market)});
            }
            return -2;
        }
        
        /// <summary>
        /// Reduces both symbols to their root: apply the same ValueHolder063 replacement, split on
        /// '.' or '-', take the first piece, then apply the alias to the legacy root. Equal roots
        /// match. Otherwise the result comes from comparing the legacy root with a string formatted
        /// from the first character of the market root.
        /// </summary>
        private static bool SymbolsMatch(VPModel.Market market, VPModel.MarketVP8 marketVP8) {
            string marketRoot = Enumerable.First<string>(Sentinel63.Invoke(ValueHolder063.Invoke(Holder018.Invoke(market), StringTable.ReadString(157197), StringTable.ReadString(25)), new char[] {
                                '.',
                                '-'}));
            string legacyRoot = Enumerable.First<string>(Sentinel63.Invoke(ValueHolder063.Invoke(Holder130.Invoke(marketVP8), StringTable.ReadString(157197), StringTable.ReadString(25)), new char[] {
                                '.',
                                '-'}));
            if (ValueHolder094.Invoke(symbolAliases, legacyRoot)) {
                legacyRoot = Sentinel46.Invoke(symbolAliases, legacyRoot);
            }
            if ((ValueHolder091.Call(marketRoot, legacyRoot) == false)) {
                return (SingletonHolder047.Call(legacyRoot, InstanceHolder133.Call(StringTable.ReadString(157200), new object[] {
                                Marker09.Invoke(marketRoot, 0, 1)})));
            }
            return true;
        }
        
        /// <summary>
        /// Exchanges match when their names compare equal under SingletonHolder047. Otherwise only
        /// fixed pairings of exchange name and market exchange name match, each tested through
        /// InstanceHolder0622. The last pairing is checked in both directions, and everything else
        /// returns false.
        /// </summary>
        private static bool ExchangesMatch(VPModel.Market market, VPModel.MarketVP8 marketVP8) {
            VPModel.ExchangeVP8 exchange = Marker68.Invoke(marketVP8);
            if ((SingletonHolder047.Call(ValueHolder080.Invoke(CoralArchive.Invoke(market)), Sentinel65.Invoke(exchange)) == false)) {
                if ((((InstanceHolder0622.Call(Sentinel65.Invoke(exchange), StringTable.ReadString(157209)) == false) 
                            || (InstanceHolder0622.Call(ValueHolder080.Invoke(CoralArchive.Invoke(market)), StringTable.ReadString(157236)) == false)))) {
                    if ((((InstanceHolder0622.Call(Sentinel65.Invoke(exchange), StringTable.ReadString(157245)) == false) 
                                || (InstanceHolder0622.Call(ValueHolder080.Invoke(CoralArchive.Invoke(market)), StringTable.ReadString(157236)) == false)))) {
                        if ((((InstanceHolder0622.Call(Sentinel65.Invoke(exchange), StringTable.ReadString(157209)) == false) 
                                    || (InstanceHolder0622.Call(ValueHolder080.Invoke(CoralArchive.Invoke(market)), StringTable.ReadString(157245)) == false)))) {
                            if ((((InstanceHolder0622.Call(Sentinel65.Invoke(exchange), StringTable.ReadString(157258)) == false) 
                                        || (InstanceHolder0622.Call(ValueHolder080.Invoke(CoralArchive.Invoke(market)), StringTable.ReadString(157283)) == false)))) {
                                if (InstanceHolder0622.Call(Sentinel65.Invoke(exchange), StringTable.ReadString(157283))) {
                                    return InstanceHolder0622.Call(ValueHolder080.Invoke(CoralArchive.Invoke(market)), StringTable.ReadString(157258));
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
            throw ValueHolder002.Call();
        }
        
        protected override void OnNotImplemented() {
            if ((Table == null)) {
                // Creates the cache table once with eight columns. ApplyCache writes to them by
                // these same names, so a renamed or added column must change in both places.
                Table = Marker89.Call(StringTable.ReadString(978));
                ValueHolder120.Invoke(InstanceHolder143.Invoke(Table), Marker28.Call(StringTable.ReadString(2068), VioletLedger.Call(typeof(System.Guid).TypeHandle)));
                ValueHolder120.Invoke(InstanceHolder143.Invoke(Table), Marker28.Call(StringTable.ReadString(157290), VioletLedger.Call(typeof(System.Guid).TypeHandle)));
                ValueHolder120.Invoke(InstanceHolder143.Invoke(Table), Marker28.Call(StringTable.ReadString(6731), VioletLedger.Call(typeof(long).TypeHandle)));
                ValueHolder120.Invoke(InstanceHolder143.Invoke(Table), Marker28.Call(StringTable.ReadString(6777), VioletLedger.Call(typeof(System.DateTime).TypeHandle)));
                ValueHolder120.Invoke(InstanceHolder143.Invoke(Table), Marker28.Call(StringTable.ReadString(6506), VioletLedger.Call(typeof(int).TypeHandle)));
                ValueHolder120.Invoke(InstanceHolder143.Invoke(Table), Marker28.Call(StringTable.ReadString(157313), VioletLedger.Call(typeof(int).TypeHandle)));
                ValueHolder120.Invoke(InstanceHolder143.Invoke(Table), Marker28.Call(StringTable.ReadString(157344), VioletLedger.Call(typeof(System.DateTime).TypeHandle)));
                ValueHolder120.Invoke(InstanceHolder143.Invoke(Table), Marker28.Call(StringTable.ReadString(157363), VioletLedger.Call(typeof(System.DateTime).TypeHandle)));
            }
        }
        
        protected override void ApplyCache(Hashtable cache) {
            // Clears existing rows first, so that the table holds exactly the views in the cache
            // afterwards rather than adding them to old rows.
            SingletonHolder005.Invoke(Sentinel18.Invoke(Table));
            // Walks the cache values, each expected to be a View; any other value makes the cast
            // throw. It builds and adds one row per view.
            IEnumerator enumerator = ValueHolder017.Invoke(SlateRegistry.Invoke(cache));
            try {
                while (RedCache.Invoke(enumerator)) {
                    VPModel.View view = ((VPModel.View)(ValueHolder085.Invoke(enumerator)));
                    System.Data.DataRow row = SingletonHolder112.Invoke(Table);
                    Sentinel71.Invoke(row, StringTable.ReadString(2068), ((object)(ValueHolder082.Invoke(view))));
                    Sentinel71.Invoke(row, StringTable.ReadString(157290), ((object)(SilverSlot.Invoke(view))));
                    Sentinel71.Invoke(row, StringTable.ReadString(6731), ((object)(SingletonHolder022.Invoke(view))));
                    Sentinel71.Invoke(row, StringTable.ReadString(6777), ((object)(InstanceHolder1372.Invoke(view))));
                    Sentinel71.Invoke(row, StringTable.ReadString(6506), ((object)(ValueHolder034.Invoke(view))));
                    Sentinel71.Invoke(row, StringTable.ReadString(157313), ((object)(SingletonHolder039.Invoke(view))));
                    Sentinel71.Invoke(row, StringTable.ReadString(157344), ((object)(ValueHolder010.Invoke(view))));
                    Sentinel71.Invoke(row, StringTable.ReadString(157363), ((object)(InstanceHolder085.Invoke(view))));
                    CoralBucket.Invoke(Sentinel18.Invoke(Table), row);
                }
            }
            finally {
                // Disposes the enumerator if it supports it, the same cleanup a foreach loop
                // performs.
                System.IDisposable disposable = (enumerator as System.IDisposable);
                if ((disposable != null)) {
                    Sentinel11.Invoke(disposable);
                }
            }
        }
        
        /// <summary>
        /// Logs a start message, then resolves every market for which InstanceHolder0392 is false
        /// and counts each result at or below zero as invalid. Each failed resolution also logs its
        /// own warning inside ResolveMarketId, and the total is logged at the end.
        /// </summary>
        internal static void CountInvalidMarkets(System.Collections.Generic.IList<VPModel.MarketVP8> markets) {
            ValueHolder095.Call(StringTable.ReadString(157378));
            int invalidCount = 0;
            // The filtered list is materialised with ToList, so the walk below runs over a fixed
            // copy of the selection.
            List<VPModel.MarketVP8>.Enumerator enumerator = Sentinel19.Invoke(markets.Where(market => !InstanceHolder0392.Invoke(market)).ToList());
            try {
                while (ValueHolder012.Call(ref enumerator)) {
                    if ((ResolveMarketId(ValueHolder082.Invoke(InstanceHolder013.Call(ref enumerator))) <= 0)) {
                        invalidCount++;
                    }
                }
            }
            finally {
                enumerator.Dispose();
            }
            ValueHolder130.Call(StringTable.ReadString(157485), new object[] {
                invalidCount});
        }
    }
}
