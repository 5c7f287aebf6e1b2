/*
 * Wraps a backing IProvider, set to BraleDexProvider.Instance by Startup, and passes symbol,
 * market and contract queries to it, turning provider contracts into delivery dates. Startup must
 * run before the forwarding methods, because activeProvider stays null until then and is set back
 * to null by Cleanup or by a failed Startup. LoadContract, PadContract and
 * CalculateContractAverages each fill a model contract's ContractDatas, cloning a neighbouring
 * entry into every non-holiday date that has no entry, and compute summary statistics.
 * CollectSymbols searches the provider's data folder tree for folders that hold a given file name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Logger = GaldaZa.Log;
using VPModel;
using ProviderContracts;


namespace VPProv
{
	public class Provider
    {
		public Provider()
        {
        }

        #region Public Methods

		public void Startup(global::VPModel.Provider provider, Dictionary<long, global::VPModel.Market> markets, Dictionary<long, Contract> contracts)
		{
			this.providerModel = provider;
			// Assigned before the try so that the catch block can clean up the same provider that
			// failed to start.
			this.activeProvider = BraleDexProvider.Instance;

			try
			{
				this.activeProvider.Startup(markets, contracts);
			}
			catch(Exception)
			{
				// On failure the backing provider is cleaned up and dropped, so later calls never
				// see a half-started provider; the bare throw keeps the original stack trace.
				this.activeProvider.Cleanup();
				this.activeProvider = null;
				throw;
			}
		}

        public void Cleanup()
		{
			// A second call does nothing, because the field is already null.
			if(activeProvider != null)
			{
				activeProvider.Cleanup();
				activeProvider = null;
			}
		}

        public bool VerifySymbol(string symbol)
        {
            return activeProvider.VerifySymbol(symbol);
        }

        public bool VerifyMarket(string symbol)
        {
            return activeProvider.VerifyMarket(symbol);
        }

        public string GetProviderSymbol(global::VPModel.Market market)
        {
            return market.Symbol;
        }

        public IProvMarket GetMarket(string symbol)
        {
            return activeProvider.GetMarket(symbol);
        }

        public bool IsContractSupported(global::VPModel.Market market, DateTime deliveryDate)
        {
            // Contracts is keyed by delivery date, so support means an exact DateTime match, time
            // of day included.
            IProvMarket provMarket = ActiveProvider.GetMarket(market.Symbol);

            return provMarket.Contracts.ContainsKey(deliveryDate);
                  }

        public bool HasContracts(global::VPModel.Market market)
        {
            IProvMarket provMarket = activeProvider.GetMarket(market.Symbol);

            return provMarket.Contracts.Count > 0;
        }

        public ArrayList GetProviderContracts(global::VPModel.Market market)
        {
            try
            {
                IProvMarket provMarket = activeProvider.GetMarket(market.Symbol);

                // The capacity is preset to the contract count; the list holds boxed DateTime
                // values in the order the Values collection gives them.
                ArrayList contracts = new ArrayList(provMarket.Contracts.Count);

                foreach (IProvContract provContract in provMarket.Contracts.Values)
                {
                    int index = contracts.Add(provContract.DeliveryDate);
                }

                return contracts;
            }
            catch (Exception e)
            {
                // Any failure is rethrown with the market's text in the message and the original
                // exception as the inner exception.
                throw new Exception(string.Format(ProviderMessages.ProviderUnableToGetContracts, market.ToString()), e);
            }
        }

        public DateTime GetDefaultContract(global::VPModel.Market market, bool isCashDefault)
        {
            try
            {
                return activeProvider.GetMarket(market.Symbol).GetDefaultContract(isCashDefault).DeliveryDate;
            }
            catch (Exception e)
            {
                throw new Exception(string.Format(ProviderMessages.ProviderDefaultContracts, market.ToString()), e);
            }
        }

        public DateTime GetCurrentContract(global::VPModel.Market market)
        {
            try
            {
                IProvContract contract = activeProvider.GetMarket(market.Symbol).CurrentContract;

                if (contract != null)
                {
                    return contract.DeliveryDate;
                }

                // DateTime.MinValue means the market has no current contract.
                return DateTime.MinValue;
            }
            catch (Exception e)
            {
                throw new Exception(string.Format(ProviderMessages.ProviderCurrentContract, market.ToString()), e);
            }
        }

        public void LoadContract(global::VPModel.Contract contract, DateTime dataStart)
        {
            try
            {
                // Locking on the contract keeps concurrent loads or pads of the same contract from
                // mixing their writes.
                lock (contract)
                {
                    // The load time is set before the fetch, so it changes even when the fetch
                    // throws.
                    contract.DateLoaded = DateTime.Now;

                    global::VPModel.Contract provContract = activeProvider.GetMarket(contract.Market.Symbol).GetContract(contract.DeliveryDate).GetData(dataStart);

                    // The whole collection is replaced by the provider's data, not merged into it.
                    contract.ContractDatas = provContract.ContractDatas;

                    CalculateContractAverages(contract);
                }
            }
            catch (Exception e)
            {
                throw new Exception(string.Format(ProviderMessages.ProviderUnableToLoadProviderContract, contract.ToString(), contract.Market.ToString()), e);
            }
        }

        /// <summary>
        /// Extends the data outward: the earliest entry is cloned back to dataStart and the latest
        /// forward to dataStop, skipping holidays; dates between existing entries are left alone.
        /// </summary>
        public void PadContract(DateTime dataStart, DateTime dataStop, global::VPModel.Market market, global::VPModel.Contract contract)
		{
			lock(contract)
			{
				if(contract.ContractDatas.Count == 0)
				{
					throw new Exception(string.Format(ProviderMessages.ProviderNoContractDataFound,
						market.ToString(),
						market.Symbol,
						contract.ToString()));
				}

				// The key at index 0 is taken as the earliest date; padding walks backward from
				// the day before it.
				DateTime firstDate = (DateTime)contract.ContractDatas.GetKey(0);

				ContractData pad = contract.ContractDatas[firstDate] as ContractData;

				// If dataStart is on or after firstDate the loop never runs. Example: with
				// firstDate on a Wednesday and dataStart the Monday before, Tuesday and Monday get
				// clones unless they are holidays.
				for(DateTime padDate = firstDate.AddDays(-1); padDate >= dataStart; padDate = padDate.AddDays(-1))
				{
					if(!GaldaZa.Utility.IsHoliday(padDate))
					{
						if(!contract.ContractDatas.ContainsKey(padDate))
						{
							// Each padded day gets its own clone, so setting DataDate and
							// IsSubstitute does not change the source entry.
							ContractData padData = (ContractData)pad.Clone();
							
							padData.IsSubstitute = true;
							padData.DataDate = padDate;

							contract.ContractDatas[padDate] = padData;
						}
					}
				}


				// Read after the backward pass, which only adds earlier dates, so the last key is
				// still the original newest entry.
				DateTime lastDate = (DateTime)contract.ContractDatas.GetKey(contract.ContractDatas.Count - 1);
				
				pad = contract.ContractDatas[lastDate] as ContractData;

				for(DateTime padDate = lastDate.AddDays(+1); padDate <= dataStop; padDate = padDate.AddDays(+1))
				{
					if(!GaldaZa.Utility.IsHoliday(padDate))
					{
						if(!contract.ContractDatas.ContainsKey(padDate))
						{
							ContractData padData = (ContractData)pad.Clone();

							padData.IsSubstitute = true;
							padData.DataDate = padDate;

							contract.ContractDatas[padDate] = padData;
						}
					}
				}
			}
		}

		internal void CalculateContractAverages(global::VPModel.Contract contract)
        {
            // Locks the Provider object itself, so average calculations for different contracts
            // run one at a time; LoadContract calls this while it also holds the contract's lock.
            lock (this)
            {
                if (contract.ContractDatas.Count == 0)
                {
                    return;
                }

                contract.OldestData = (DateTime)contract.ContractDatas.GetKey(0);

                contract.NewestData = (DateTime)contract.ContractDatas.GetKey(contract.ContractDatas.Count - 1);

                // Seeds the clone source, so a gap always has an earlier real entry to copy.
                ContractData pad = contract.ContractDatas.GetByIndex(0) as ContractData;

                contract.AvgClose = 0;
                contract.TotalIncomplete = 0;
                contract.TotalMissing = 0;

                int count = 0;

                // Walks every calendar day from oldest to newest key, ignoring holidays; gaps are
                // filled with a clone of the latest real entry before them.
                for (DateTime padDate = contract.OldestData; padDate <= contract.NewestData; padDate = padDate.AddDays(+1))
                {
                    if (!GaldaZa.Utility.IsHoliday(padDate))
                    {
                        if (contract.ContractDatas.ContainsKey(padDate))
                        {
                            pad = contract.ContractDatas[padDate] as ContractData;

                            // An entry with equal high and low prices counts as incomplete.
                            if (pad.HighPrice == pad.LowPrice)
                            {
                                contract.TotalIncomplete = contract.TotalIncomplete + 1;
                            }

                            // The mean sums Volume and counts only entries that existed before
                            // filling, while the later deviation pass also includes the filled
                            // days.
                            contract.AvgClose += pad.Volume;
                            count++;
                        }
                        else
                        {
                            ContractData padData = (ContractData)pad.Clone();

                            padData.IsSubstitute = true;
                            padData.DataDate = padDate;

                            contract.ContractDatas[padDate] = padData;
                            contract.TotalMissing++;
                        }
                    }
                }

                // Example: Mon volume 10, Tue missing, Wed 20 gives mean 30/2 = 15; Tue becomes a
                // copy of Mon.
                contract.AvgClose = contract.AvgClose / count;

                contract.StdDevClose = 0;

                count = 0;

                for (DateTime padDate = contract.OldestData; padDate <= contract.NewestData; padDate = padDate.AddDays(+1))
                {
                    if (!GaldaZa.Utility.IsHoliday(padDate))
                    {
                        // After the first loop every non-holiday date in range has an entry, so
                        // this lookup finds one.
                        pad = contract.ContractDatas[padDate] as ContractData;
                        
                        contract.StdDevClose += Math.Pow(pad.Volume - contract.AvgClose, 2);
                        
                        count++;
                    }
                }

                // Continuing the example: (25 + 25 + 25) / 3 = 25, and the square root gives 5.
                contract.StdDevClose = System.Math.Sqrt(contract.StdDevClose / count);
            }
        }

		internal List<string> CollectSymbols(string text)
        {
            List<string> symbols = new List<string>();

            // Searches from the provider's DataPath downward.
            GetNearestMatch(text, EnsureTrailingSlash(providerModel.DataPath), symbols);

            return symbols;
        }

        /// <summary>
        /// Depth first: adds the folder, with a trailing backslash, when it directly contains a
        /// file named text, then recurses into each subfolder, so parents come before their
        /// children.
        /// </summary>
        private void GetNearestMatch(string text, string folder, List<string> symbols)
        {
            if (System.IO.File.Exists(EnsureTrailingSlash(folder) + text))
            {
                symbols.Add(EnsureTrailingSlash(folder));
            }

            if (System.IO.Directory.Exists(folder))
            {
                foreach (string dir in System.IO.Directory.GetDirectories(folder))
                {
                    GetNearestMatch(text, dir, symbols);
                }
            }
        }

		/// <summary>
		/// Example: "C:\data" becomes "C:\data\", while "C:\data\" and the empty string come back
		/// unchanged.
		/// </summary>
		private static string EnsureTrailingSlash(string folder)
        {
            if(folder.Length > 0)
            {
                if(!folder.EndsWith("\\"))
                {
                    return folder = folder + "\\";
                }
            }

            return folder;
        }

        #endregion


        #region Public Properties
		public VPModel.Provider ProviderData
		{
			get
			{
				return this.providerModel;
			}
		}
		#endregion


		#region Events

		/// <summary>
		/// The accessors store nothing, so handlers added here are dropped and never called.
		/// </summary>
		public event VPModel.Error FireError
		{
			add
			{
			}
			remove
			{
			}
		}

		public event VPModel.Warning FireWarning
		{
			add
			{
			}
			remove
			{
			}
		}

		#endregion

		#region Private Fields

		private VPModel.Provider providerModel;

        private IProvider activeProvider;

        #endregion


        #region Singleton Design Pattern

        /// <summary>
        /// Created once when the type is initialised; Instance always returns this object.
        /// </summary>
        private static readonly Provider instance = new Provider();

		public static Provider Instance {
			get {
				return instance;
			}
		}

        /// <summary>
        /// The setter swaps the backing provider without Startup; Cleanup then acts on whatever was
        /// last set.
        /// </summary>
        public IProvider ActiveProvider
        {
            get { return activeProvider; }
            set { activeProvider = value; }
        }

		#endregion
	}
}
