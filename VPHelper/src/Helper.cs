/*
 * Loads a contract's price bars from the bar store into dated ContractData entries, fills calendar
 * gaps and computes range statistics, then makes sure every intermarket contract linked to its
 * market has data over the same span. LoadContracts drives this: it calls CleanContract on the
 * freshly loaded data, uses ComputeContract to fetch or create each intermarket contract, and asks
 * the Provider singleton to load and pad them. Other helpers trim a date window by margins, wrap
 * market-fact computation, log market facts and rebuild each cached market's contract list from
 * the provider's expiries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Shared;

using GaldaZa;
using VPProv;
using VPAdo;
using WelleDex;
using VPModel;
using VPExceptions;
using Provider = VPProv.Provider;
using ServiceRegistry = App.Metadata;

namespace VPHelper
{
    public class Helper
    {
        public static void LoadContracts(Contract contract, ref DateTime dataStart, out DateTime dataStop)
        {
            try
            {
                // Locking the contract keeps other threads that lock it from seeing MA and
                // ContractDatas half rebuilt.
                lock (contract)
                {
                    contract.MA = new SortedList();

                    DataAccess.BarsSchemaManager barsSchemaManager = Ado.Instance.BarManager;
                    // Only bars of this symbol with the given duration are read; entries are keyed
                    // by StartTime, so the descending order is not what orders ContractDatas.
                    string wfl = String.Format("SymbolId={0} and Duration={1} order by StartTime desc", contract.Id, 7);
                    List<Shared.IBar> bars = barsSchemaManager.LoadPBars(wfl);

                    Contract loaded = new Contract();

                    foreach (DataModel.PBar bar in bars.Cast<DataModel.PBar>())
                    {
                        ContractData data = new ContractData();

                        data.DataDate = bar.StartTime;

                        data.OpenPrice = bar.Open;
                        data.HighPrice = bar.High;
                        data.LowPrice = bar.Low;
                        data.ClosePrice = bar.Close;

                        data.Volume = (int)bar.Volume;
                        data.OpenInterest = (int)bar.OpenInterest;

                        data.PHigh = bar[BarField.PHigh];
                        data.PLow = bar[BarField.PLow];

                        // PMid2 is derived from the typical price, e.g. PTypical 10, PHigh 12 and
                        // PLow 9 give 30 - 12 - 9 = 9.
                        data.PMid2 = 3f * bar[BarField.PTypical] - data.PHigh - data.PLow;

                        data.PStrength = bar[BarField.PStrength];
                        data.PMid3 = bar[BarField.PTypical2];

                        loaded.ContractDatas.Add(data.DataDate, data);
                    }

                    // The new entries replace the old collection whole, and CleanContract then
                    // sets the date bounds and fills gaps before anything below reads them.
                    contract.ContractDatas = loaded.ContractDatas;
                    CleanContract(contract);
                }
            }
            catch (Exception ex)
            {
                throw;
            }

            // OldestData is never left earlier than the caller's start; dataStart then comes back
            // as the later of the two.
            if (contract.OldestData < dataStart)
            {
                contract.OldestData = dataStart;
            }

            dataStart = contract.OldestData;
            dataStop = contract.NewestData;

            // With no data there is nothing to align intermarkets to; dataStop has already been
            // set to NewestData.
            if (contract.ContractDatas.Count == 0) return;
            foreach (Intermarket intermarket in contract.Market.Intermarkets.Values)
            {
                Market market = Ado.Instance.Cache.GetMarket(intermarket.MarketId);
                intermarket.Contract = ComputeContract(market, intermarket.DeliveryDate);

                if (intermarket.Contract.ContractDatas.Count == 0)
                {
                    // Only contracts the provider supports are loaded from it from dataStart
                    // onward.
                    if (Provider.Instance.IsContractSupported(market, intermarket.Contract.DeliveryDate))
                    {
                        Provider.Instance.LoadContract(intermarket.Contract, dataStart);
                    }
                    if (intermarket.Contract.ContractDatas.Count == 0)
                    {
                        intermarket.Contract.MA = new SortedList();

                        // When still empty, a single substitute bar at the main contract's oldest
                        // date, with every price set to the market mean and volume and open
                        // interest of 1, gives the intermarket something to pad from.
                        ContractData data = new ContractData();
                        data.DataDate = contract.OldestData;
                        data.OpenPrice = intermarket.Contract.Market.Mean;
                        data.HighPrice = intermarket.Contract.Market.Mean;
                        data.LowPrice = intermarket.Contract.Market.Mean;
                        data.ClosePrice = intermarket.Contract.Market.Mean;
                        data.Volume = data.OpenInterest = 1d;
                        data.IsSubstitute = true;

                        intermarket.Contract.ContractDatas.Add(contract.OldestData, data);
                        intermarket.Contract.OldestData = contract.OldestData;
                        intermarket.Contract.NewestData = contract.NewestData;
                    }
                }
            }

            // Padding runs in a second pass, after every intermarket contract has at least one
            // entry.
            foreach (Intermarket intermarket in contract.Market.Intermarkets.Values)
            {
                Market market = Ado.Instance.Cache.GetMarket(intermarket.MarketId);

                Provider.Instance.PadContract(dataStart, dataStop, market, intermarket.Contract);
            }

            // The indexer is expected to find an entry on every non-holiday day, which relies on
            // CleanContract having filled the gaps in the main contract.
            for (DateTime day = contract.OldestData; day <= contract.NewestData; day = day + TimeSpan.FromDays(1))
            {
                if (!GaldaZa.Utility.IsHoliday(day))
                    (contract.ContractDatas[day] as ContractData).Charted = true;
            }
        }

        /// <summary>
        /// Assumes ContractDatas is ordered by date, so key 0 is the oldest and the last key the
        /// newest. Missing non-holiday days are filled forward with a clone of the latest real day,
        /// marked as a substitute.
        /// </summary>
        public static void CleanContract(Contract contract)
        {
            if(contract.ContractDatas.Count == 0) { return; }

            contract.OldestData = (DateTime)contract.ContractDatas.GetKey(0);
            contract.NewestData = (DateTime)contract.ContractDatas.GetKey(contract.ContractDatas.Count - 1);
            // Seeds the fill with the oldest entry so a gap always has a day to copy.
            ContractData dataLast = contract.ContractDatas.GetByIndex(0) as ContractData;

            contract.AvgClose = 0;
            contract.TotalIncomplete = 0;
            contract.TotalMissing = 0;

            int dayCount = 0;
            for (DateTime day = contract.OldestData; day <= contract.NewestData; day = day + TimeSpan.FromDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(day))
                    continue;

                if (contract.ContractDatas.ContainsKey(day))
                {
                    dataLast = contract.ContractDatas[day] as ContractData;

                    // A day whose open equals its close is counted as incomplete.
                    if (dataLast.OpenPrice == dataLast.ClosePrice)
                    {
                        contract.TotalIncomplete++;
                    }

                    // AvgClose accumulates the day's high-low range, not the close, and only over
                    // days that were present.
                    contract.AvgClose += dataLast.HighPrice - dataLast.LowPrice;
                    dayCount++;
                }
                else
                {
                    ContractData data = dataLast.Clone();
                    data.IsSubstitute = true;
                    data.DataDate = day;
                    contract.ContractDatas.Add(day, data);
                    contract.TotalMissing++;
                }
            }
            // Example: ranges 2 and 4 on two present days give AvgClose 3.
            contract.AvgClose = contract.AvgClose / dayCount;

            contract.StdDevClose = 0;
            int dataCount = 0;
            // This pass covers all non-holiday days, substitutes included; with ranges 2 and 4 and
            // AvgClose 3, squared deviations 1 and 1 give 2 / 2 = 1, then rounded to a whole
            // number.
            for (DateTime day = contract.OldestData; day <= contract.NewestData; day = day + TimeSpan.FromDays(1))
            {
                if (GaldaZa.Utility.IsHoliday(day))
                    continue;

                ContractData data1 = contract.ContractDatas[day] as ContractData;
                contract.StdDevClose += Math.Pow(data1.HighPrice - data1.LowPrice - contract.AvgClose, 2d);
                dataCount++;
            }
            contract.StdDevClose = Math.Round(contract.StdDevClose / dataCount);
        }

        /// <summary>
        /// Counts the intermarkets that hold real (non-substitute) data for the date; entries that
        /// come back null or are not ContractData count nothing.
        /// </summary>
        private static int CountNullOnMultipleMarkets(DateTime date, Market market)
        {
            int count = 0;
            foreach (Intermarket intermarket in market.Intermarkets.Values)
            {
                Market other = Ado.Instance.Cache.GetMarket(intermarket.MarketId);
                int shift = 0;
                // When this market is Forex, CFE or Eurex and the other is not, the other market
                // is read one period earlier.
                if ((market.IsForex && !other.IsForex) || (market.IsCFE && !other.IsCFE) || (market.IsEurex && !other.IsEurex))
                    shift = 1;
                DateTime day = GaldaZa.Utility.DecreaseDate(date, shift);
                ContractData data = intermarket.Contract.ContractDatas[day] as ContractData;
                if (data != null)
                {
                    if (!data.IsSubstitute)
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Returns the cached contract for the market and expiry when there is one; otherwise a new
        /// contract tied to the active provider is returned without this method storing it
        /// anywhere.
        /// </summary>
        private static Contract ComputeContract(Market market, DateTime expiry)
        {
            Contract contract = Ado.Instance.Cache.GetContract(market.ToString(), expiry);

            if (contract == null)
            {
                contract = new Contract();
                contract.SymbolName = market.ToString();
                contract.DeliveryDate = expiry;
                contract.ProviderId = Ado.Instance.Cache.ActiveProvider.Id;

                contract.Market = market;
            }
            return contract;
        }

        /// <summary>
        /// Negative margins count as positive, so the window always narrows: e.g. leftMargin -3
        /// moves dataBegin three periods after dataStart. The return value is the period count
        /// between the trimmed bounds.
        /// </summary>
        public static int AdjustDates(DateTime dataStart, DateTime dataStop, int leftMargin, int rightMargin, out DateTime dataBegin, out DateTime dataEnd)
        {
            dataBegin = GaldaZa.Utility.IncreaseDate(dataStart, Math.Abs(leftMargin));
            dataEnd = GaldaZa.Utility.DecreaseDate(dataStop, Math.Abs(rightMargin));

            return GaldaZa.Utility.CountPeriods(dataBegin, dataEnd);
        }

        /// <summary>
        /// Returns only the first digit found, as a single-digit value: "X2Y13" gives 2. An empty
        /// formula or one with no digit throws a VPException.
        /// </summary>
        private static int GetOutputOffset(string formula)
        {
            if (formula == string.Empty)
            {
                throw new VPException(ServiceRegistry.Strings.VPHelperGetOutputOffset);
            }

            int i = 0;
            foreach (char c in formula.ToCharArray())
            {
                if (Char.IsDigit(c))
                {
                    return Int32.Parse(formula.Substring(i, 1));
                }
                i++;
            }
            throw new VPException(String.Format(ServiceRegistry.Strings.VPHelperUnableToFindFormula, formula));
        }

        private static SortedList GetSortedList(Hashtable hashtable)
        {
            return null;
        }

        private static void WriteMarketFactCallback(MarketFact marketFact, int index, Log log, short userState)
        {
            Market market = Ado.Instance.Cache.GetMarket(marketFact.MarketId);

            // The index is padded to two digits (5 becomes "05"), followed by the market name and
            // the two-digit year of the delivery date.
            log.Append(String.Format("{0:00}/{1}/{2:yy}\t{3}", index, market.Name, marketFact.Contract.DeliveryDate, ""));
        }

        public static MarketFact ComputeMarketFact(DateTime begin, DateTime end, Contract contract, string formula)
        {
            return ComputeMarketFact(begin, end, contract, formula, 0);
        }

        /// <summary>
        /// The MarketFact is built here with contract, market id and formula, handed to
        /// Staff.Instance.ComputeMarketFact with null for the two optional arguments, and that same
        /// object is returned.
        /// </summary>
        public static MarketFact ComputeMarketFact(DateTime begin, DateTime end, Contract contract, string formula, int requiredPriorPeriods)
        {
            MarketFact marketFact = new MarketFact();
            marketFact.Contract = contract;
            marketFact.MarketId = contract.MarketId;
            marketFact.Formula = formula;

            Market market = Ado.Instance.Cache.GetMarket(contract.MarketId);

            Staff.Instance.ComputeMarketFact(
                marketFact,
                market,
                null,
                begin,
                end,
                null,
                requiredPriorPeriods);

            return marketFact;
        }

        /// <summary>
        /// Each market's contract list is refreshed from the provider's expiries.
        /// </summary>
        public static void PopulateContracts()
        {
            foreach (Market market in Ado.Instance.Cache.Markets.Values)
            {
                try
                {
                    foreach (DateTime expiry in Provider.Instance.GetProviderContracts(market))
                    {
                        Contract contract = ComputeContract(market, expiry);
                        contract.Market = market;

                        // Removing an existing entry first lets a contract with the same name
                        // replace the old one instead of making Add fail on a duplicate key.
                        if (market.Contracts.ContainsKey(contract.Name) == true)
                        {
                            market.Contracts.Remove(contract.Name);
                        }
                        market.Contracts.Add(contract.Name, contract);
                    }
                }
                catch (Exception ex)
                {
                    Utility.Logging.Log.Error(ex);
                }
            }
        }
    }
}
