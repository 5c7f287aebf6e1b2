using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Shared;

using DataModel;
using GaldaZa;
using VPProv;
using VPAdo;
using WelleDex;
using VPModel;

namespace VPHelper
{
    public class Helper
    {
        public static void LoadContracts(Contract contract, ref DateTime dataStart, out DateTime dataStop)
        {
            try
            {
                lock (contract)
                {
                    contract.MA = new SortedList();

                    DataAccess.BarsSchemaManager barsSchemaManager = Ado.Instance.BarManager;
                    string wfl = String.Format("{0}=? and {1}=? order by {2} desc", BarField.FullName, BarField.BarType, BarField.BarNumber);
                    List<Shared.IBar> bars = barsSchemaManager.GetBarList(wfl, contract.ToString(), 7);

                    Contract loaded = new Contract();

                    foreach (DataModel.PBar bar in bars.Cast<DataModel.PBar>())
                    {
                        ContractData data = new ContractData();

                        data.DateTime = bar.StartDate;

                        data.Open = bar.OpenValue;
                        data.High = bar.Maximum;
                        data.Low = bar.Minimum;
                        data.Close = bar.Value;

                        data.Vol = (int)bar.TotalValue;
                        data.OI = (int)bar.TotalTrade;

                        data.Bid = bar.GetValue(BarField.BidValue);
                        data.Ask = bar.GetValue(BarField.AskValue);

                        data.Morning = 3f * bar.GetValue(BarField.OpenAuction) - data.Bid - data.Ask;

                        data.Bidd = bar.GetValue(BarField.AskTrade);
                        data.Aski = bar.GetValue(BarField.BidTrade);

                        loaded.Data.Add(data.DateTime, data);
                    }

                    contract.Data = loaded.Data;
                    CleanContract(contract);
                }
            }
            catch (Exception ex)
            {
                throw;
            }

            if (contract.FirstDayCharted < dataStart)
            {
                contract.FirstDayCharted = dataStart;
            }

            dataStart = contract.FirstDayCharted;
            dataStop = contract.LastDayCharted;

            if (contract.Data.Count == 0) return;
            foreach (Intermarket intermarket in contract.market.Intermarkets.Values)
            {
                Market market = Ado.Instance.Cache.GetMarket(intermarket.Symbol);
                intermarket.Contract = ComputeContract(market, intermarket.Expiry);

                if (intermarket.Contract.Data.Count == 0)
                {
                    if (Provider.Instance.IsContractSupported(market, intermarket.Contract.Expiry))
                    {
                        Provider.Instance.LoadContract(intermarket.Contract, dataStart);
                    }
                    if (intermarket.Contract.Data.Count == 0)
                    {
                        intermarket.Contract.MA = new SortedList();

                        ContractData data = new ContractData();
                        data.DateTime = contract.FirstDayCharted;
                        data.Open = intermarket.Contract.market.DefaultPrice;
                        data.High = intermarket.Contract.market.DefaultPrice;
                        data.Low = intermarket.Contract.market.DefaultPrice;
                        data.Close = intermarket.Contract.market.DefaultPrice;
                        data.Vol = data.OI = 1d;
                        data.Changed = true;

                        intermarket.Contract.Data.Add(contract.FirstDayCharted, data);
                        intermarket.Contract.FirstDayCharted = contract.FirstDayCharted;
                        intermarket.Contract.LastDayCharted = contract.LastDayCharted;
                    }
                }
            }

            foreach (Intermarket intermarket in contract.market.Intermarkets.Values)
            {
                Market market = Ado.Instance.Cache.GetMarket(intermarket.Symbol);

                Provider.Instance.PadContract(dataStart, dataStop, market, intermarket.Contract);
            }

            for (DateTime day = contract.FirstDayCharted; day <= contract.LastDayCharted; day = day + TimeSpan.FromDays(1))
            {
                if (!Utility.IsHoliday(day))
                    (contract.Data[day] as ContractData).Charted = true;
            }
        }

        public static void CleanContract(Contract contract)
        {
            if(contract.Data.Count == 0) { return; }

            contract.FirstDayCharted = (DateTime)contract.Data.GetKey(0);
            contract.LastDayCharted = (DateTime)contract.Data.GetKey(contract.Data.Count - 1);
            ContractData dataLast = contract.Data.GetByIndex(0) as ContractData;

            contract.ValueMax = 0;
            contract.OpenActiveDays = 0;
            contract.MissingOI = 0;

            int dayCount = 0;
            for (DateTime day = contract.FirstDayCharted; day <= contract.LastDayCharted; day = day + TimeSpan.FromDays(1))
            {
                if (Utility.IsHoliday(day))
                    continue;

                if (contract.Data.ContainsKey(day))
                {
                    dataLast = contract.Data[day] as ContractData;

                    if (dataLast.Open == dataLast.Close)
                    {
                        contract.OpenActiveDays++;
                    }

                    contract.ValueMax += dataLast.Range;
                    dayCount++;
                }
                else
                {
                    ContractData data = dataLast.Clone();
                    data.Changed = true;
                    data.DateTime = day;
                    contract.Data.Add(day, data);
                    contract.MissingOI++;
                }
            }
            contract.ValueMax = contract.ValueMax / dayCount;

            contract.High = 0;
            int dataCount = 0;
            for (DateTime day = contract.FirstDayCharted; day <= contract.LastDayCharted; day = day + TimeSpan.FromDays(1))
            {
                if (Utility.IsHoliday(day))
                    continue;

                ContractData data1 = contract.Data[day] as ContractData;
                contract.High += Math.Pow(data1.Range - contract.ValueMax, 2d);
                dataCount++;
            }
            contract.High = Math.Round(contract.High / dataCount);
        }

        private static int CountNullOnMultipleMarkets(DateTime date, Market market)
        {
            int count = 0;
            foreach (Intermarket intermarket in market.Intermarkets.Values)
            {
                Market other = Ado.Instance.Cache.GetMarket(intermarket.Symbol);
                int shift = 0;
                if ((market.IsForex && !other.IsForex) || (market.IsCFE && !other.IsCFE) || (market.IsEurex && !other.IsEurex))
                    shift = 1;
                DateTime day = Utility.DecreaseDate(date, shift);
                ContractData data = intermarket.Contract.Data[day] as ContractData;
                if (data != null)
                {
                    if (!data.Changed)
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        private static Contract ComputeContract(Market market, DateTime expiry)
        {
            Contract contract = Ado.Instance.Cache.GetContract(market.ToString(), expiry);

            if (contract == null)
            {
                contract = new Contract();
                contract.Symbol = market.ToString();
                contract.Expiry = expiry;
                contract.Provider = Ado.Instance.Cache.ActiveProvider.ToString();

                contract.market = market;
            }
            return contract;
        }

        public static int AdjustDates(DateTime dataStart, DateTime dataStop, int leftMargin, int rightMargin, out DateTime dataBegin, out DateTime dataEnd)
        {
            dataBegin = Utility.IncreaseDate(dataStart, Math.Abs(leftMargin));
            dataEnd = Utility.DecreaseDate(dataStop, Math.Abs(rightMargin));

            return Utility.CountPeriods(dataBegin, dataEnd);
        }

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
            Market market = Ado.Instance.Cache.GetMarket(marketFact.Symbol);

            log.Append(String.Format("{0:00}/{1}/{2:yy}\t{3}", index, market.Name, marketFact.Contract.Day, "", marketFact.Prior,
                marketFact.Forward, marketFact.Profit, userState));
        }

        public static MarketFact ComputeMarketFact(DateTime begin, DateTime end, Contract contract, string formula)
        {
            return ComputeMarketFact(begin, end, contract, formula, 0);
        }

        public static MarketFact ComputeMarketFact(DateTime begin, DateTime end, Contract contract, string formula, int requiredPriorPeriods)
        {
            MarketFact marketFact = new MarketFact();
            marketFact.Contract = contract;
            marketFact.Symbol = contract.Symbol;
            marketFact.Formula = formula;

            Market market = Ado.Instance.Cache.GetMarket(contract.Symbol);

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

        public static void PopulateContracts()
        {
            foreach (Market market in Ado.Instance.Cache.Markets.Values)
            {
                try
                {
                    foreach (DateTime expiry in Provider.Instance.GetProviderContracts(market))
                    {
                        Contract contract = ComputeContract(market, expiry);
                        contract.market = market;

                        if (market.Contracts.ContainsKey(contract.Name) == true)
                        {
                            market.Contracts.Remove(contract.Name);
                        }
                        market.Contracts.Add(contract.Name, contract);
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteError(ex);
                }
            }
        }
    }
}
