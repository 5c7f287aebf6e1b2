/*
 * Holds one market's provider contracts, keyed by delivery date, and picks which of them serve as
 * defaults. The provider's Startup calls AddContracts and then ClassifyContracts. Classification
 * has to come after the contracts are added, because until then the default fields stay null and
 * GetDefaultContract throws. The four default fields are shared state, and ClassifyContracts and
 * GetDefaultContract both lock on the instance while using them. ScaleFactor is read by each
 * contract's GetData to scale its prices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

using VPModel;
using ProviderContracts;

namespace VPProv
{
    public class BraleDexMarket : IProvMarket
    {
        #region Private Fields

        private string symbol;
        private Market market;

        /// <summary>
        /// Maps a DateTime delivery date to a BraleDexContract. There is at most one contract per
        /// date, and the first one added wins.
        /// </summary>
        private Hashtable contracts = new Hashtable();

        BraleDexContract defaultContract;
        BraleDexContract defaultCashContract;
        BraleDexContract defaultFrontContract;
        BraleDexContract defaultLastContract;

        /// <summary>
        /// The constructor always overwrites this with the conversion factor it is given.
        /// </summary>
        double scaleFactor = 1;
        #endregion

        public BraleDexMarket(string symbol, VPModel.Market vpMarket, double providerConversionFactor)
        {
            this.symbol = symbol;
            this.market = vpMarket;
            this.scaleFactor = providerConversionFactor;
        }

        #region BraleDexMarket Members

        #region Properties

        public string Symbol
        {
            get { return symbol; }
        }

        public VPModel.Market VpMarket
        {
            get
            {
                return market;
            }
        }

        public double ScaleFactor
        {
            get { return scaleFactor; }
            set { scaleFactor = value; }
        }

        public Hashtable Contracts
        {
            get
            {
                return contracts;
            }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Only an exact DateTime key match is found, including time of day; otherwise this throws.
        /// </summary>
        public IProvContract GetContract(DateTime deliveryDate)
        {
           if (contracts.ContainsKey(deliveryDate))
                return contracts[deliveryDate] as IProvContract;

            throw new Exception(string.Format(ProviderMessages.ProviderNoContractForSymbol, Provider.Instance.ProviderData.Name, this.Symbol, deliveryDate.ToShortDateString()));
        }

        /// <summary>
        /// The fallback order with isCashDefault true is cash, continuous, front, last. With it
        /// false the order is continuous, cash, front, last. This throws only when all four are
        /// null.
        /// </summary>
        public IProvContract GetDefaultContract(bool isCashDefault)
        {
            lock (this)
            {
                if (isCashDefault)
                {
                    if (defaultCashContract != null)
                        return defaultCashContract;
                    else if (defaultContract != null)
                        return defaultContract;
                }
                else
                {
                    if (defaultContract != null)
                        return defaultContract;
                    else if (defaultCashContract != null)
                        return defaultCashContract;
                }

                if (defaultFrontContract != null)
                    return defaultFrontContract;
                else if (defaultLastContract != null)
                    return defaultLastContract;
                else
                    throw new Exception(String.Format(ProviderMessages.ProviderNoContractForMarket, Provider.Instance.ProviderData.Name, this.Symbol));
            }
        }

        #region Properties

        /// <summary>
        /// Returns the front contract only, with no fallback, so it is null when no delivery date
        /// is on or after the last classification time.
        /// </summary>
        public IProvContract CurrentContract
        {
            get 
            {
                return defaultFrontContract;
            }
        }


        #endregion
        #region Methods
		internal void AddContracts(Dictionary<long, Contract> contracts)
		{
			// Continuous, cancelled or invalid markets get no contracts, so for them
			// GetDefaultContract always throws.
			if (market.IsContinuous ||
				market.IsCancelled ||
				!market.IsValid)
				return;

			// Only contracts whose MarketId matches this market are taken; the dictionary's long
			// keys are ignored.
			foreach (Contract contract in contracts.Values.Cast<Contract>().Where(c => c.MarketId == VpMarket.Id))
			{
				BraleDexContract newContract = new BraleDexContract(this, contract.Id, contract.DeliveryDate);
				if (this.contracts.ContainsKey(newContract.DeliveryDate))
					continue;

				this.contracts.Add(newContract.DeliveryDate, newContract);
			}
		}

        public void ClassifyContracts()
        {
            lock (this)
            {
                // Cleared first so that re-running the classification drops picks from earlier
                // contract sets.
                defaultContract = null;
                defaultCashContract = null;
                defaultFrontContract = null;
                defaultLastContract = null;

                foreach (BraleDexContract providerContract in contracts.Values)
                {
                    // Sentinel dates are checked before the date comparison, so a continuous or
                    // cash contract is never chosen as front.
                    if (providerContract.DeliveryDate.CompareTo(Contract.ContinuousDate) == 0)
                    {
                        defaultContract = providerContract;
                    }
                    else if (providerContract.DeliveryDate.CompareTo(Contract.CashDate) == 0)
                    {
                        defaultCashContract = providerContract;
                    }
                    else if (providerContract.DeliveryDate.CompareTo(DateTime.Now) >= 0)
                    {
                        if (defaultFrontContract == null || providerContract.DeliveryDate.CompareTo(defaultFrontContract.DeliveryDate) < 0)
                        {
                            defaultFrontContract = providerContract;
                        }
                    }

                    // Every contract competes for last, the continuous and cash ones included.
                    if (defaultLastContract == null || providerContract.DeliveryDate.CompareTo(defaultLastContract.DeliveryDate) > 0)
                    {
                        defaultLastContract = providerContract;
                    }
                }
            }
        }

        #endregion
		#endregion

		#endregion
	}
}
