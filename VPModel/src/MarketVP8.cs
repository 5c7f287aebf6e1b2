using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using System.Collections;

namespace VPModel
{
    [Table(Name = "Market")]
    public class MarketVP8 : UserDataEntity
	{
		public MarketVP8 ()
		{
		}

        public override Entity New()
        {
            return new MarketVP8();
        }


        public Guid CategoryId { get; set; }

        public override string Name { get; set; }
        public string Description { get; set; }
        public DisplayFactor Dcf { get; set; }

        public ContractUnit ContractUnit { get; set; }

        public string Symbol { get; set; }

        public Guid ExchangeId { get; set; }
        public string ExchangeSymbol { get; set; }

        public string ContractMonths { get; set; }
        public double ContractSize { get; set; }

        public double PointValue { get; set; }
        public double TickValue { get; set; }
        public string ContractCurrency { get; set; }
        public string TradingHours { get; set; }
        public string ContractExpiration { get; set; }
        public double LimitMove { get; set; }
        public double MinMove { get; set; }
        public double Mean { get; set; }
        public double StdDev { get; set; }
        public bool IsCancelled { get; set; }

        public bool IsRegistered { get; set; }

        public string Hash { get; set; }
        public bool IsValid { get; set; }
        public bool IsIntermarket { get; set; }
        public bool IsNotIntermarket { get; set; }
        public double QuotationFactor { get; set; }
        public Hashtable Intermarkets { get; set; }

        private SortedList marketVersions = new SortedList();
        public SortedList MarketVersions
        {
            get { return marketVersions; }
        }

        private SortedList contracts = new SortedList();
        public SortedList Contracts
        {
            get { return contracts; }
        }

        public SortedDictionary<string, Rollover> Rollovers { get; set; }


        public override ICollection Children
        {
            get { return contracts.Values; }
        }

        public Category Category { get; set; }
        public ExchangeVP8 Exchange { get; set; }
        public string Url { get; set; }

        public override string ToString()
        {
            return Name;
        }
	}
}
