using System;
using System.Collections.Generic;
using Shared;
using VPModel;
using ProviderContracts;
using EODDataDownloader;

namespace VPProv
{
    public class BraleDexContract :IProvContract
    {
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

        public VPModel.Contract GetData(DateTime dataStart)
        {
            VPModel.Contract vpContract = new VPModel.Contract();

            vpContract.MARKET_ID = market.VpMarket.Id;
            vpContract.DELIVERY_DATE = deliveryDate;

            DateTime adjustedStart = dataStart;

            lock (this)
            {
                try
                {
                    List<Shared.IBar> barList = VPBraleDexProvider.EODDataLayer.GetBars(contractSymbolId, adjustedStart, DateTime.Now, BarDuration.BARDURATION_DAILY);
                    foreach (Shared.IBar eodBar in barList)
                    {
                        DateTime eodDate = eodBar.TQDate;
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

                            vpContractData.DATE = eodDate;
                            vpContractData.OPEN = eodBar.Open * market.ScaleFactor;
                            vpContractData.HIGH = eodBar.High * market.ScaleFactor;
                            vpContractData.LOW = eodBar.Low * market.ScaleFactor;
                            vpContractData.CLOSE = eodBar.Close * market.ScaleFactor;
                            vpContractData.VOLUME = (int) eodBar.Volume;
                            vpContractData.OPEN_INTEREST = (int) eodBar.OpenInterest;

                            vpContract.Data.Add((object) vpContractData.Key, (Object)vpContractData);
                        }
                    }

                    return vpContract;
                }
                catch (Exception ex)
                {
                    throw new Exception(ProviderMessages.ProviderUnableToLoad, ex);
                }
            }
        }

        #endregion
    }
}
