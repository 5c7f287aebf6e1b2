/*
 * Builds a VPModel.Contract holding the daily bars of one provider contract. GetData loads day
 * bars from DataMgr from the requested start to now. It drops bars that fall on a holiday and bars
 * with any non-positive price. It multiplies the four prices of each remaining bar by the owning
 * market's ScaleFactor and stores each bar under its date.
 */
using System;
using System.Collections.Generic;
using Shared;
using VPModel;
using ProviderContracts;

namespace VPProv
{
    public class BraleDexContract :IProvContract
    {
        /// <summary>
        /// Id of the VPModel contract this wraps; it is the key used to load bars from DataMgr.
        /// </summary>
        private readonly long contractSymbolId;
        private readonly BraleDexMarket market;

        private DateTime deliveryDate;
        public BraleDexContract(BraleDexMarket market,long ContractSymbolID, DateTime contractDeliveryDate)
        {
            this.market = market;
            contractSymbolId = ContractSymbolID;
            deliveryDate = contractDeliveryDate;
        }

        #region IProvContract Members

        public DateTime DeliveryDate
        {
            get { return deliveryDate; }
        }

        /// <summary>
        /// Prices are scaled by the market's ScaleFactor. For example, a factor of 0.01 turns a
        /// close of 12345 into 123.45. Volume and open interest are cast to int, so any fractional
        /// part is dropped.
        /// </summary>
        public VPModel.Contract GetData(DateTime dataStart)
        {
            VPModel.Contract vpContract = new VPModel.Contract();

            vpContract.MarketId = market.VpMarket.Id;
            vpContract.DeliveryDate = deliveryDate;

            DateTime adjustedStart = dataStart;

            // Serializes concurrent GetData calls on the same contract object.
            lock (this)
            {
                try
                {
                    List<Shared.IBar> barList = DataMgr.Instance.GetBars(contractSymbolId, adjustedStart, DateTime.Now, BarDuration.Day);
                    foreach (Shared.IBar eodBar in barList)
                    {
                        DateTime eodDate = eodBar.StartTime;
                        // Bars that start before dataStart, or fall on a day
                        // GaldaZa.Utility.IsHoliday reports, are left out.
                        if (eodDate >= adjustedStart && ! GaldaZa.Utility.IsHoliday(eodDate))
                        {
                            //Skip Null bars.
                            if (eodBar.Open <= 0)
                                continue;
                            if (eodBar.High <= 0)
                                continue;
                            if (eodBar.Low <= 0)
                                continue;

                            if (eodBar.Close <= 0)
                                continue;

                            VPModel.ContractData vpContractData = new VPModel.ContractData();

                            vpContractData.DataDate = eodDate;
                            vpContractData.OpenPrice = eodBar.Open * market.ScaleFactor;
                            vpContractData.HighPrice = eodBar.High * market.ScaleFactor;
                            vpContractData.LowPrice = eodBar.Low * market.ScaleFactor;
                            vpContractData.ClosePrice = eodBar.Close * market.ScaleFactor;
                            vpContractData.Volume = (int) eodBar.Volume;
                            vpContractData.OpenInterest = (int) eodBar.OpenInterest;

                            vpContract.ContractDatas.Add((object) vpContractData.DataDate, (Object)vpContractData);
                        }
                    }

                    return vpContract;
                }
                catch (Exception ex)
                {
                    // Any failure while loading or building rows surfaces as this one exception,
                    // with the original kept as the inner exception.
                    throw new Exception(ProviderMessages.ProviderUnableToLoad, ex);
                }
            }
        }

        #endregion
    }
}
