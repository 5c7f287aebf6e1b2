using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.ComponentModel;

namespace VPModel
{
	public class Market : SystemEntity
	{
		public Market ()
			: base()
		{
		}

        public override Entity New()
        {
            return new Market();
        }

        private long categoryId;
        public long CategoryId
        {
            get { return categoryId; }
            set { categoryId = value; }
        }

		private string name;
		public override string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		private string description;
		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				description = value;
			}
		}


		private DisplayFactor dcf;
		public DisplayFactor Dcf
		{
			get
			{
				return dcf;
			}
			set
			{
				dcf = value;
			}
		}

		public bool IsPointsTicks
		{
			get
			{
				return privIsPointsTicks();
			}
		}

        private ContractUnit contractUnit;
        public ContractUnit ContractUnit
        {
            get { return contractUnit; }
            set { contractUnit = value; }
        }

        private string symbol;
		public string Symbol
		{
			get
			{
				return symbol;
			}
			set
			{
				symbol = value;
			}
		}

        private long exchangeId;
        public long ExchangeId
        {
            get { return exchangeId; }
            set { exchangeId = value; }
        }

		private string exchangeSymbol;
		public string ExchangeSymbol
		{
			get
			{
				return exchangeSymbol;
			}
			set
			{
				exchangeSymbol = value;
			}
		}


		private string contractMonths;
		public string ContractMonths
		{
			get
			{
				return contractMonths;
			}
			set
			{
				contractMonths = value;
			}
		}

		private double contractSize;
		public double ContractSize
		{
			get
			{
				return contractSize;
			}
			set
			{
				contractSize = value;
			}
		}


		private double pointValue;
		public double PointValue
		{
			get
			{
				return pointValue;
			}
			set
			{
				pointValue = value;
			}
		}

		private double tickValue;
		public double TickValue
		{
			get
			{
				return tickValue;
			}
			set
			{
				tickValue = value;
			}
		}

		private string contractCurrency;
		public string ContractCurrency
		{
			get
			{
				return contractCurrency;
			}
			set
			{
				contractCurrency = value;
			}
		}

		private string tradingHours;
		public string TradingHours
		{
			get
			{
				return tradingHours;
			}
			set
			{
				tradingHours = value;
			}
		}

		private string contractExpiration;
		public string ContractExpiration
		{
			get
			{
				return contractExpiration;
			}
			set
			{
				contractExpiration = value;
			}
		}

        private double limitMove;
		public double LimitMove
		{
			get
			{
				return limitMove;
			}
			set
			{
				limitMove = value;
			}
		}

        private double minMove = .01;
        public double MinMove
        {
            get { return minMove; }
            set { minMove = value; }
        }

        private double mean;
        public double Mean
		{
			get
			{
				return mean;
			}
			set
			{
				mean = value;
			}
		}

		private double stdDev;
		public double StdDev
		{
			get
			{
				return stdDev;
			}
			set
			{
				stdDev = value;
			}
		}

		private bool isCancelled;
		public bool IsCancelled
		{
			get
			{
				return isCancelled;
			}
			set
			{
				isCancelled = value;
			}
		}

		private bool isRegistered;
		public bool IsRegistered
		{
			get
			{
				return isRegistered;
			}
			set
			{
				isRegistered = value;
			}
		}


		private string hash;
		public string Hash
		{
			get
			{
				return hash;
			}
			set
			{
				hash = value;
			}
		}

		private bool isValid;
		public bool IsValid
		{
			get
			{
				return isValid;
			}
			set
			{
				isValid = value;
			}
		}

		private bool isIntermarket;
		public bool IsIntermarket
		{
			get
			{
				return isIntermarket;
			}
			set
			{
				isIntermarket = value;
			}
		}

		private string licenseCode;
		public string LicenseCode
		{
			get
			{
				return licenseCode;
			}
			set
			{
				licenseCode = value;
			}
		}


		private bool isNotIntermarket;
		public bool IsNotIntermarket
		{
			get
			{
				return isNotIntermarket;
			}
			set
			{
				isNotIntermarket = value;
			}
		}

        public bool HasPredictions { get; set; }

        public bool IsContinuous { get; set; }

        public bool IsCFE { get; set; }

        public bool IsEurex { get; set; }

        /// <summary>Whether the market's entry is judged from the bar before the last (the Intelliscan's entry columns).</summary>
        public bool IsBuySignal { get; set; }

        private double quotationFactor;
		public double QuotationFactor
		{
			get
			{
				return quotationFactor;
			}
            set { quotationFactor = value; }
		}

		private Hashtable intermarkets = new Hashtable();
		public Hashtable Intermarkets
		{
			get
			{
				return intermarkets;
			}
			set
			{
				intermarkets = value;
			}
		}

        private SortedList marketVersions = new SortedList();

		private SortedList contracts = new SortedList();
		public SortedList Contracts
		{
			get
			{
				return contracts;
			}
		}

		private SortedDictionary<string,Rollover> rollovers = new SortedDictionary<string,Rollover>();
		public SortedDictionary<string, Rollover> Rollovers
		{
			get
			{
				return rollovers;
			}
			set
			{
				rollovers = value;
			}
		}

        public override Entity Parent
        {
            get { return this.category; }
        }

        public override ICollection Children
        {
            get { return contracts.Values; }
        }

        Category category;
        public Category Category
        {
            get { return category; }
            set { category = value; }
        }

        Exchange exchange;
        public Exchange Exchange
        {
            get { return exchange; }
            set { exchange = value; }
        }

 

        public bool IsStock
        {
            get
            {
                return category.CategoryType.IsStock;
            }
        }

        public bool IsIndiaStock
        {
            get
            {
                return (category.CategoryType.Type == ECategoryType.IndiaStock);
            }
        }

        public bool IsUKStock
        {
            get
            {
                return ((category.CategoryType.Type == ECategoryType.UKStock) 
					|| (category.CategoryType.Type == ECategoryType.ETF && category.Name == "United Kingdom"));
            }
        }

        public bool IsAustraliaStock
        {
            get
            {
                return ((category.CategoryType.Type == ECategoryType.AustraliaStock) 
					|| (category.CategoryType.Type == ECategoryType.ETF && category.Name ==  "Australia"));
            }
        }

        public bool IsCanadaStock
        {
            get
            {
                return ((category.CategoryType.Type == ECategoryType.CanadaStock)
                    || (category.CategoryType.Type == ECategoryType.CanadaFund)
					|| (category.CategoryType.Type == ECategoryType.ETF && category.Name == "Canada"));
            }
        }

        public bool IsForex
        {
            get
            {
                return category.CategoryType.IsForex;
            }
        }

        public bool IsFuture
        {
            get
            {
                return category.CategoryType.IsFuture;
            }
        }

        public string GetContractUnitString
        {
            get
            {
                return  ContractUnit.ToString().Replace('_', ' ');
            }
        }

        string url;
        public string Url
        {
            get { return url; }
            set { url = value; }
        }
 
		public Market Clone()
		{
			Market n = MemberwiseClone() as Market;
			n.intermarkets = intermarkets.Clone() as Hashtable;
			n.contracts = contracts.Clone() as SortedList;
            n.marketVersions = marketVersions.Clone() as SortedList;
			n.rollovers = new SortedDictionary<string,Rollover>();
			foreach (Rollover r in rollovers.Values)
			{
				Rollover newRollover = r.Clone();
				n.rollovers.Add(r.Contract, newRollover);
				newRollover.Market = n;
			}
			return n;
		}

		public static void Copy(Market source, Market dest)
		{
			dest.id = source.id;
            dest.categoryId = source.categoryId;
			dest.name = source.name;
			dest.description = source.description;
            dest.dcf = source.dcf;
			dest.symbol = source.symbol;
            dest.exchangeId = source.exchangeId;
			dest.exchangeSymbol = source.exchangeSymbol;
			dest.contractMonths = source.contractMonths;
			dest.contractSize = source.contractSize;
			dest.pointValue = source.pointValue;
			dest.tickValue = source.tickValue;
			dest.contractCurrency = source.contractCurrency;
			dest.tradingHours = source.tradingHours;
			dest.contractExpiration = source.contractExpiration;
			dest.limitMove = source.limitMove;
			dest.minMove = source.minMove;
			dest.mean = source.mean;
			dest.stdDev = source.stdDev;
			dest.isCancelled = source.isCancelled;
			dest.isRegistered = source.isRegistered;
			dest.hash = source.hash;
			dest.isValid = source.isValid;
			dest.isIntermarket = source.isIntermarket;
			dest.licenseCode = source.licenseCode;
			dest.isNotIntermarket = source.isNotIntermarket;
            dest.contractUnit = source.contractUnit;
            dest.quotationFactor = source.quotationFactor;
            dest.url = source.url;
			dest.intermarkets = source.intermarkets.Clone() as Hashtable;
			dest.contracts = source.contracts.Clone() as SortedList;
            dest.category = source.category;
            dest.exchange = source.exchange;

            dest.rollovers.Clear();
			foreach (Rollover r in source.rollovers.Values)
			{
				Rollover trueNewRollover = new Rollover();
				Rollover.Copy(r, trueNewRollover);
				dest.rollovers.Add(trueNewRollover.Contract, trueNewRollover);
			}
		}

		public Intermarket GetIntermarketByMarketId(long marketId)
		{
			foreach (Intermarket im in Intermarkets.Values)
			{
				if (im.MarketId == marketId)
					return im;
			}
			return null;
		}

        public Contract GetContract(DateTime userContractDeliveryDate)
        {
            Contract contract = null;
            if (contracts.Count > 0)
            {
                // chose the consistent 2 years filter
                List<Contract> contractList = contracts.Values.Cast<Contract>().ToList().Where(x => x.DeliveryDate > userContractDeliveryDate.AddYears(-2)).OrderBy(x => x.DeliveryDate).ToList();

                int dayDiffMin = Int32.MaxValue;
                foreach (Contract sc in contractList)
                {
                    TimeSpan span = sc.DeliveryDate - userContractDeliveryDate;
                    int dayDiff = Convert.ToInt32(Math.Abs(span.TotalDays));
                    if (userContractDeliveryDate == Contract.ContinuousDate || userContractDeliveryDate == Contract.CashDate)
                    {
                        if (sc.DeliveryDate == userContractDeliveryDate)
                        {
                            contract = sc;
                            break;
                        }
                        continue;
                    }
                    if (dayDiff < dayDiffMin)
                    {
                        dayDiffMin = dayDiff;
                        contract = sc;
                    }
                    else if (dayDiff > dayDiffMin)
                    {
                        break;
                    }
                }
            }
            return contract;
        }

		public override string ToString()
		{
			return Name;
		}

		public override bool IsChild(Entity entity)
		{
			if (entity == this)
				return true;

			return this.Parent.IsChild(entity);
		}

		public string FormatPointsTicks(Double price, double points, double ticks)
		{
			String sign = GetSign(points, ticks);
			points = Math.Abs(points);
			ticks = Math.Abs(ticks);
				
			switch (dcf)
			{
				case DisplayFactor.None:
					return Math.Round(price,4).ToString();
				case DisplayFactor.Quarters:
					return String.Format("{0}{1}^{2:0}",sign,points,ticks);
				case DisplayFactor.Halves:
					return String.Format("{0}{1}^{2:0}",sign,points,ticks);
				case DisplayFactor.ThirtySecondthsAndQuarters:
					return String.Format("{0}{1}^{2:00.00}", sign, points, ticks);
				case DisplayFactor.ThirtySecondsAndHalves:
					return String.Format("{0}{1}^{2:00.0}",sign,points,ticks);
				case DisplayFactor.TwoFiftySixths:
					return String.Format("{0}{1}^{2:000}", sign, points, ticks);
				case DisplayFactor.OneTwentyEights:
					return String.Format("{0}{1}^{2:000}", sign, points, ticks);
				case DisplayFactor.SixtyFourths:
					return String.Format("{0}{1}^{2:00}",sign,points,ticks);
				case DisplayFactor.ThirtySecondths:
					return String.Format("{0}{1}^{2:00}",sign,points,ticks);
				case DisplayFactor.Sixteenths:
					return String.Format("{0}{1}^{2:00}",sign,points,ticks);
				case DisplayFactor.Eights:
					return String.Format("{0}{1}^{2:0}",sign,points,ticks);
				case DisplayFactor.WholeNumber:
					return String.Format("{0:n0}", price);
				case DisplayFactor.Tenths:
					return String.Format("{0:f1}", price);
				case DisplayFactor.Hundredths:
					return String.Format("{0:f2}", price);
				case DisplayFactor.Thousandths:
					return String.Format("{0:f3}", price);
				case DisplayFactor.TenThousandths:
					return String.Format("{0:f4}", price);
				case DisplayFactor.HundredThousandths:
					return String.Format("{0:f5}", price);
				case DisplayFactor.Millionths:
					return String.Format("{0:f6}", price);
                case DisplayFactor.Hundreds:
					return String.Format("{0:f0}", price * 100.0);
                case DisplayFactor.Thousands:
                    return String.Format("{0:f0}", price * 1000.0);
                default:
					throw new ArgumentException(Properties.Resources.MarketGetCurrencyString + " " + dcf.ToString(),"dcf");
			}

		}

		public string GetDisplayString(Indicator indicator, double price)
		{
			double points, ticks;
			GetPointsTicks(price,out points,out ticks);
			if (indicator != null)
			{
				switch(indicator.IndicatorType)
				{
					case EIndicatorType.Volume:
					case EIndicatorType.OpenInterest:
					case EIndicatorType.WilliamsPSI:
					case EIndicatorType.PIndex:
						return Math.Round(price,0,MidpointRounding.AwayFromZero).ToString();
					
					case EIndicatorType.RSI:
					case EIndicatorType.TSI:
					case EIndicatorType.TSITrigger:
					case EIndicatorType.StochasticOscillator:
					case EIndicatorType.StochasticOscillatorSDS:
						return Math.Round(price,1,MidpointRounding.AwayFromZero).ToString();
					case EIndicatorType.WilliamsEMAI:
						return Math.Round(price,5,MidpointRounding.AwayFromZero).ToString("f5");
					case EIndicatorType.Date:
						return String.Format("{0:###0.#0}0", FormatPointsTicks(price, points, ticks));
				}

			}
			return FormatPointsTicks(price, points, ticks);
		}

		public double GetDisplayValue(Indicator indicator, double price)
		{
			double points, ticks;
			GetPointsTicks(price,out points,out ticks);
			if (indicator != null)
			{
				switch(indicator.IndicatorType)
				{
					case EIndicatorType.Volume:
					case EIndicatorType.OpenInterest:
					case EIndicatorType.WilliamsPSI:
					case EIndicatorType.PIndex:
						return Math.Round(price,0,MidpointRounding.AwayFromZero);
					
					case EIndicatorType.RSI:
					case EIndicatorType.TSI:
					case EIndicatorType.TSITrigger:
					case EIndicatorType.StochasticOscillator:
					case EIndicatorType.StochasticOscillatorSDS:
						return Math.Round(price,1,MidpointRounding.AwayFromZero);
					case EIndicatorType.WilliamsEMAI:
						return Math.Round(price,5,MidpointRounding.AwayFromZero);
				}

			}
			return RoundByMarket(price);
		}

        public double GetCurrencyValue(double price)
        {
            double ticks, points;
            double minPointTicks = minMove;
            // MinMove can be either a PointsTicks or straight value, we need to accomodate this
            if (this.privIsPointsTicks())
            {
                this.GetPointsTicks(minMove, out points, out minPointTicks);
            }
            this.GetPointsTicks(price, out points, out ticks);
            double val = points * this.pointValue;
            val += (ticks / (minPointTicks != 0 ? minPointTicks : 1)) * this.tickValue;
            return val;
        }

		public string GetStatusString(Indicator indicator, double price)
		{
			return (indicator.Abbreviation.Length > 0 ? indicator.Abbreviation + ": " : "") +
				   GetDisplayString(indicator, price);
		}

		public void GetPointsTicks(Double price, out double points, out double ticks)
		{
			switch (dcf)
			{
				case DisplayFactor.Quarters:
					CalcPointsTicks(price,4,out points,out ticks);
					break;
				case DisplayFactor.Halves:
					CalcPointsTicks(price,2,out points,out ticks);
					break;
				case DisplayFactor.ThirtySecondthsAndQuarters:
					CalcPointsTicks(price,128,out points,out ticks);
					ticks = ticks / 4.0;
					break;
				case DisplayFactor.ThirtySecondsAndHalves:
					CalcPointsTicks(price,64,out points,out ticks);
					ticks = ticks / 2.0;
					break;
				case DisplayFactor.TwoFiftySixths:
					CalcPointsTicks(price,256,out points,out ticks);
					break;
				case DisplayFactor.OneTwentyEights:
					CalcPointsTicks(price,128,out points,out ticks);
					break;
				case DisplayFactor.SixtyFourths:
					CalcPointsTicks(price,64,out points,out ticks);
					break;
				case DisplayFactor.ThirtySecondths:
					CalcPointsTicks(price,32,out points,out ticks);
					break;
				case DisplayFactor.Sixteenths:
					CalcPointsTicks(price,16,out points, out ticks);
					break;
				case DisplayFactor.Eights:
					CalcPointsTicks(price,8,out points,out ticks);
					break;
				case DisplayFactor.None:
				case DisplayFactor.WholeNumber:
				case DisplayFactor.Tenths:
				case DisplayFactor.Hundredths:
				case DisplayFactor.Thousandths:
				case DisplayFactor.TenThousandths:
				case DisplayFactor.HundredThousandths:
				case DisplayFactor.Millionths:
                case DisplayFactor.Hundreds:
                case DisplayFactor.Thousands:
                    points = (int)price;
					ticks = price - points;
					break;
				default:
					throw new ArgumentException((String.Format(Properties.Resources.MarketPointsTicks, dcf.ToString())),"dcf");
			}
		}

		public bool HasRealData()
		{
			if (contracts.Count == 0)
				return true;
			Contract c = contracts.GetByIndex(0) as Contract;
			if (c.ContractDatas.Count == 0)
				return true;
			ContractData cd = c.ContractDatas.GetByIndex(0) as ContractData;
			return cd.OpenPrice != mean || cd.HighPrice != mean || cd.LowPrice != mean || cd.ClosePrice != mean;
		}


		private bool privIsPointsTicks()
		{
			switch (dcf)
			{
				case DisplayFactor.None:
				case DisplayFactor.WholeNumber:
				case DisplayFactor.Tenths:
				case DisplayFactor.Hundredths:
				case DisplayFactor.Thousandths:
				case DisplayFactor.TenThousandths:
				case DisplayFactor.HundredThousandths:
				case DisplayFactor.Millionths:
					return false;
				case DisplayFactor.Quarters:
				case DisplayFactor.Halves:
				case DisplayFactor.ThirtySecondthsAndQuarters:
				case DisplayFactor.TwoFiftySixths:
				case DisplayFactor.OneTwentyEights:
				case DisplayFactor.SixtyFourths:
				case DisplayFactor.ThirtySecondths:
				case DisplayFactor.Sixteenths:
				case DisplayFactor.Eights:
				case DisplayFactor.ThirtySecondsAndHalves:
					return true;
				default:
					return false;
			}

		}

		private void CalcPointsTicks(double price, double parts, out double points, out double ticks)
		{
			points = (int)price;
			double temp = price - points;
            ticks = Math.Round(parts * temp, 0, MidpointRounding.AwayFromZero);
            if (Math.Abs(ticks) == parts)
            {
                if (ticks < 0)
                    points--;
                else
                    points++;
                ticks = 0.0;
            }
		}

		private string FormatTicksDecimal(int precision, double points, double ticks)
		{
            double short_ticks = Math.Round(ticks, precision, MidpointRounding.AwayFromZero);
            return String.Format(String.Format("{{0:f{0}}}",precision),points+short_ticks);
		}

		static private string FormatTicks(int parts, double pointsparm, double ticksparam)
		{
			double ticks = Math.Abs(ticksparam);
			double points = Math.Abs(pointsparm);
			String sign = "";
			if (pointsparm < 0 || ticksparam < 0)
			{
				sign = "-";
			}
			
			if (parts > 999)
			{
				return String.Format("{0}{1}^{2}",sign,points,(ticks/10).ToString("00.0"));
				
			}
			else if (parts > 99)
			{
				return String.Format("{0}{1}^{2:000}",sign,points,ticks);
			}
			else if (parts > 9)
			{
				return String.Format("{0}{1}^{2:00}",sign,points,ticks);
			}
			else
			{
				return String.Format("{0}{1}^{2:0}",sign,points,ticks);
			}
		}

		static private string FormatTicks2(int precision, double points, double ticks)
		{
			if (ticks > 1)
				return String.Format("{0}.{1}",(int)points,(int)ticks);
			return String.Format(String.Format("{{0:f{0}}}",precision),points+ticks);
		}

		private string GetSign(double points, double ticks)
		{
			if (points < 0 || ticks < 0) 
				return "-";
			return " ";
		}

		private string FormatTicks32ndQuarters(double points, double ticks)
		{
			double ticks1 = Math.Abs(ticks);
			double points1 = Math.Abs(points);
			double ticksnew = Math.Round((double)ticks1/4,2,MidpointRounding.AwayFromZero);
			String sign = GetSign(points,ticks);
			return String.Format("{0}{1}^{2:00.00}",sign,points1,ticksnew);
		}

		private double RoundByMarket(double value)
		{
			int decimalPlaces = 4;
			switch (dcf)
			{
				case DisplayFactor.WholeNumber:
					decimalPlaces = 0;
					break;
				case DisplayFactor.Tenths:
					decimalPlaces = 1;
					break;
				case DisplayFactor.Hundredths:
					decimalPlaces = 2;
					break;
				case DisplayFactor.Thousandths:
					decimalPlaces = 3;
					break;
				case DisplayFactor.HundredThousandths:
					decimalPlaces = 5;
					break;
				case DisplayFactor.Millionths:
					decimalPlaces = 6;
					break;
			}
			return Math.Round(value, decimalPlaces, MidpointRounding.AwayFromZero);
		}

		/// <summary>
		/// A research market open to unregistered users.
		/// </summary>
		public bool IsUnregistered_RandD { get; set; }

		/// <summary>
		/// A market of the default set, licensed by its own code.
		/// </summary>
		public bool IsDefault { get; set; }

		/// <summary>
		/// A default market that comes with the program and needs no licence.
		/// </summary>
		public bool IsApp { get; set; }

		/// <summary>
		/// A market licensed as a pad entry.
		/// </summary>
		public bool IsPad { get; set; }

		/// <summary>
		/// A market licensed as a print entry.
		/// </summary>
		public bool IsPprint { get; set; }

		/// <summary>
		/// Set by the licence manager from the current licence.
		/// </summary>
		public bool IsLicensed { get; set; }

		/// <summary>
		/// A market the market tree leaves out.
		/// </summary>
		public bool IsEpiInsight { get; set; }

		/// <summary>
		/// The period a new view of the market applies to.
		/// </summary>
		public DateTime PeriodDateTime { get; set; }
	}
}
