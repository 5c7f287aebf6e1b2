/*
 * A single shared provider that builds one BraleDexMarket per symbol at Startup and serves them by
 * symbol. Startup wraps each non-continuous market with its QuotationFactor as the scale factor,
 * then adds and classifies each market's contracts. Cleanup empties the market table. Symbol
 * checks go against the market table or the symbol key list.
 */
using System;
using System.Collections.Generic;
using System.Collections;


using Shared;
using VPModel;
using ProviderContracts;

namespace VPProv
{
    public class BraleDexProvider : IProvider
    {
        #region Private Fields
        
        Hashtable markets = new Hashtable();
        List<string> symbols = new List<string>();

        #endregion

        /// <summary>
        /// The private constructor and static field make Instance the only object of this type.
        /// </summary>
        BraleDexProvider() {}
        static readonly BraleDexProvider instance = new BraleDexProvider();
        /// <summary>
        /// Both accessors are empty, so handlers are never stored and no warning is ever raised.
        /// </summary>
        public event Warning FireWarning
        {
            add { }
            remove { }
        }

        public static BraleDexProvider Instance
        {
            get { return instance; }
        }

        #region IProvider Members

        
        public void Startup(Dictionary<long, Market> vpMarkets, Dictionary<long, Contract> vpContracts)
        {
            try
            {
                // Cleared so that a repeated Startup rebuilds the table from scratch.
                this.markets.Clear();

                foreach (Market market in vpMarkets.Values)
                {
                    if (market.IsContinuous == true)
                        continue;

                    BraleDexMarket newMarket = new BraleDexMarket(market.Symbol, market, market.QuotationFactor);
                    // When two markets share a symbol, the first one kept wins and later ones are
                    // dropped.
                    if (! this.markets.ContainsKey(market.Symbol))
                        this.markets.Add(market.Symbol, newMarket);
                }
                // Cleanup takes the same lock, so it waits until the contracts have been added and
                // classified.
                lock (this.markets.SyncRoot)
                {
                    foreach (BraleDexMarket market in this.markets.Values)
                    {
                        market.AddContracts(vpContracts);
                        market.ClassifyContracts();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format(ProviderMessages.ProviderUnableToStart, Provider.Instance.ProviderData.Name), ex);
            }
        }
        public void Cleanup()
        {
            lock (this.markets.SyncRoot)
            {
                this.markets.Clear();
            }
        }

        /// <summary>
        /// The Hashtable string key is matched exactly, so case matters.
        /// </summary>
        public IProvMarket GetMarket(string symbol)
        {
            if (this.markets.ContainsKey(symbol))
                return this.markets[symbol] as IProvMarket;

            throw new Exception(string.Format(ProviderMessages.ProviderNoMarketForSymbol, Provider.Instance.ProviderData.Name, symbol));
        }
        
        /// <summary>
        /// Matches only strings in the format of the keys built by SetSymbolTable, name plus market
        /// id, after uppercasing.
        /// </summary>
        public bool VerifySymbol(string symbol)
        {
            symbol = symbol.ToUpper();
            if (symbols.IndexOf(symbol) > -1)
                return true;

            return false;
        }

        public bool VerifyMarket(string symbol)
        {
            symbol = symbol.ToUpper();
            // The comparison is ordinal, so a stored symbol with lowercase letters never matches
            // the uppercased input.
            foreach (BraleDexMarket market in markets.Values)
            {
                if (string.Equals(market.Symbol, symbol))
                    return true;
            }
            return false;
        }
        #endregion

        private void SetSymbolTable()
        {
            foreach (DataModel.Symbol symbol in DataMgr.Instance.LoadAllSymbols())
            {
                // The key layout comes from a resource format string; repeated keys are stored
                // once.
                string key = string.Format(GaldaZa.Properties.Resources.ProviderSymbolKeyFormat, symbol.Name, (object)symbol.MarketId);
                if (!symbols.Contains(key))
                    symbols.Add(key);
            }
        }
    }
}
