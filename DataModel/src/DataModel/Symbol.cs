/*
 * Describes one tradable instrument: market, name, contract type, expiration, continuous link,
 * time offset and an intraday-only flag. It also exposes flags such as HasVolume and IsExpired
 * that are derived from the contract type. Editable fields sit in a MyData struct that the Entity
 * base backs up, restores and copies, and the XML methods store the expiration as an integer key.
 * GetCurrentContract and GetDefaultContract pick one symbol from a SymbolDescriptor list through
 * GetFutureSymbols2. That method reads RolloverSettings once and uses IsExpired2 to decide which
 * Fut symbols are eligible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Utility.Helpers;
using System.Xml.Linq;
using Shared;

namespace DataModel
{
    [Serializable]
    public class Symbol : Entity 
    {
        /// <summary>
        /// A struct of value fields and strings, so assigning it copies the whole editable state.
        /// transitionDates sits outside it and is not covered by backup, restore or copy.
        /// </summary>
        private struct MyData
        {
            public long MarketId;
            //the shortest variation on the name of this symbol used to identify Symbol within UI.
            public string Name;
            public string Description;
            /// <summary>
            /// Nullable in storage; the ContractExpiration property reports null as
            /// DateTime.MinValue.
            /// </summary>
            public DateTime? ContractExpiration;
            public ContractType ContractType;
            public long ContinuousId;
            public float GMTOffset;
            /// <summary>
            /// indicates the symbol may only be updated by IntradayData
            /// </summary>
            public bool IsIntradayOnly;
        }
        private MyData? backup;
        private MyData current;
        /// <summary>
        /// Never null: it starts empty and the setter replaces null with an empty array.
        /// </summary>
        private ContinuousContractTransitionDateData[] transitionDates = new ContinuousContractTransitionDateData[0];
        public Symbol( )
        {

        }
        #region read write xml
        protected override void DoReadXml(XElement element)
        {
            base.DoReadXml(element);
            current.MarketId = XmlHelper.GetIntValue(element, "MarketId", 0);
            current.Name = XmlHelper.GetStringValue(element, "Name" );
            current.Description= XmlHelper.GetStringValue(element, "Description");
            // The expiration is stored in XML as an integer key; a missing element is read as key
            // 0 and then converted by ConvertKeyToDate.
            current.ContractExpiration = ConvertKeyToDate( XmlHelper.GetIntValue( element, "ContractExpiration", 0 ));
            // ContractType is stored by its enum name and parsed back with EnumUtils.ParseEnum.
            current.ContractType = EnumUtils.ParseEnum<ContractType>(XmlHelper.GetStringValue(element, "ContractType"));
            current.ContinuousId = XmlHelper.GetLongValue(element, "ContinuousId", 0 );
            current.GMTOffset = XmlHelper.GetFloatValue( element, "GMTOffset", 0 );
            // The text is converted with ToBoolean, which is given false as its fallback.
            current.IsIntradayOnly = XmlHelper.GetStringValue(element, "IsIntradayOnly").ToBoolean( false );
        }
        protected override void DoWriteXml(XmlWriter writer)
        {
            base.DoWriteXml(writer);
            XmlHelper.WriteElementLong(writer, "MarketId", current.MarketId );
            writer.WriteElementString("Name", current.Name);
            writer.WriteElementString("Description", current.Description);
            // Writes the expiration through ConvertDateToKey, the counterpart of the
            // ConvertKeyToDate call in DoReadXml.
            XmlHelper.WriteElementInt(writer, "ContractExpiration", ConvertDateToKey( current.ContractExpiration.Value ));
            writer.WriteElementString("ContractType", current.ContractType.ToString());
            XmlHelper.WriteElementLong(writer, "ContinuousId", current.ContinuousId);
            XmlHelper.WriteElementFloat(writer, "GMTOffset", current.GMTOffset);
            XmlHelper.WriteElementBool(writer, "IsIntradayOnly", current.IsIntradayOnly );
        }
        #endregion
        protected override void DoCopy( Entity source )
        {
            base.DoCopy( source );
            var uSource = source as Symbol;
            // Struct copy of all fields; TransitionDatesData is not copied and keeps this
            // instance's array.
            if( uSource != null )
                current = uSource.current;
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            current.MarketId=0;
            current.Name=string.Empty;
            // Starts at DateTime.MinValue, so a Fut symbol whose expiration is never set counts as
            // expired in IsExpired.
            current.ContractExpiration=DateTime.MinValue;
            current.ContractType = 0;
            current.ContinuousId = 0;
            current.GMTOffset = 0;
            current.IsIntradayOnly = false;
        }

        protected override void DoBackupInstanceData()
        {
            base.DoBackupInstanceData();
            backup = current;
        }

        protected override void DoClearBackupData()
        {
            base.DoClearBackupData();
            backup = null;
        }

        protected override void DoRestoreInstanceData()
        {
            base.DoRestoreInstanceData();
            // Requires a backup from DoBackupInstanceData; otherwise .Value throws
            // InvalidOperationException.
            current = backup.Value;
            backup = null;
        }

        protected override void Validate()
        {
            base.Validate();
        }

        #region Property accessors
        /// <summary>
        /// gets/sets the value for MarketId
        /// </summary>
        public long MarketId
        {
            get { return current.MarketId; }
            set
            {
                // Each setter passes the struct member by ref to SetWithNotification, so the field
                // inside current is updated in place.
                SetWithNotification(ref current.MarketId, value, "MarketId");
            }
        }
		/// <summary>
		/// gets/sets the value for Name
		/// </summary>
	    public string Name
	    {
	        // A null name reads as empty, and an assigned null is stored as empty.
	        get { return current.Name.EmptyIfNull(); }
	        set
	        {
                SetWithNotification(ref current.Name, value.EmptyIfNull(), "Name");
            }
	    }
        
        /// <summary>
        /// gets/sets the value for ContractExpiration
        /// </summary>
	    public DateTime ContractExpiration
	        {
	        get 
	        { 
	            // A null stored expiration reads as DateTime.MinValue.
	            if( current.ContractExpiration == null )
	                return DateTime.MinValue;
	            return current.ContractExpiration.Value; 
	        }
	        set
            {
                SetWithNotification(ref current.ContractExpiration, value, "ContractExpiration");
            }
	    }
        /// <summary>
        /// gets/sets the value for ContractType
        /// </summary>
        public ContractType ContractType
        {
            get { return current.ContractType; }
            set
            {
                SetWithNotification(ref current.ContractType, value, "ContractType");
            }
        }
        /// <summary>
        /// gets/sets the value for ContinuousId
        /// </summary>
        public long ContinuousId
        {
            get { return current.ContinuousId; }
            set
            {
                SetWithNotification(ref current.ContinuousId, value, "ContinuousId");
            }
        }

        /// <summary>
        /// gets/sets the value for GMTOffset
        /// </summary>
        public float GMTOffset
        {
            get { return current.GMTOffset; }
            set
            {
                SetWithNotification(ref current.GMTOffset, value, "GMTOffset");
            }
        }

        /// <summary>
        /// gets/sets rule any new data contributing to bar in Updater may only be from IntradayData source and not from world access calls
        /// </summary>
        public bool IsIntradayOnly
        {
            get { return current.IsIntradayOnly; }
            set
            {
                SetWithNotification(ref current.IsIntradayOnly, value, "IsIntradayOnly");
            }
        }

        public ContinuousContractTransitionDateData[] TransitionDatesData
        {
            get { return transitionDates; }
            // Assigning null stores an empty array, so readers can iterate without a null check.
            set { transitionDates = value ?? new ContinuousContractTransitionDateData[0]; }
        }

        public bool HasOpenInterest
        {
            // Only Fut and FutCont report open interest; FutFin, FutCom, Cash and any unlisted
            // type return false.
            get { switch (ContractType)
	{
	    case ContractType.FutFin:
	    case ContractType.FutCom:
	    case ContractType.Cash:
            return false;

        case ContractType.Fut:
	    case ContractType.FutCont:
	        return true;
	    default:
	        return false;
	}
            }
        }

        public bool HasVolume
        {
            get
            {
	            // Every listed type except Cash has volume; unlisted types return false.
	            switch (ContractType)
	            {
	                case ContractType.Cash:
	                    return false;

                    case ContractType.FutFin:
                    case ContractType.FutCom:
                    case ContractType.Fut:
                    case ContractType.FutCont:
	                    return true;
	                default:
	                    return false;
	            }
            }
        }

        public bool IsFuture
        {
            get
            {
                // Returns true for Cash, Fut and FutCont, the three types that GetFutureSymbols2
                // sorts into its results; every other type returns false.
                switch (ContractType)
                {
                    case ContractType.Cash:
                    case ContractType.Fut:
                    case ContractType.FutCont:
                        return true;
                    default:
                        return false;
                }
            }
		}

        public bool IsExpired
        {
            get
            {
                switch (ContractType)
                {
                    case ContractType.Fut:
                        // Only Fut contracts can expire. The comparison uses local dates without
                        // the time part, so a contract expiring today is not yet expired; one
                        // expiring on day 10 counts as expired from day 11.
                        return this.ContractExpiration.Date < DateTime.Now.Date;
                    default:
                        return false;
                }
            }
        }

        public string Description
        {
            get { return current.Description.EmptyIfNull(); }
            set
            {
                SetWithNotification(ref current.Description, value.EmptyIfNull(), "Description");
            }
        }
        #endregion

        /// <summary>
        /// Find the correct symbol given a list of symbols to chose from based on the global setting of how many days in advance of the roll over date
        /// it is ok to start using a different symbol than the default shown. 
        /// </summary>
        /// <param name="FuturesNumberOfDaysPriorToContractSwitch">the global setting of how many days in advance of the roll over date
        /// it is ok to start using a different symbol than the default shown. </param>
        /// <param name="symbols">the list of symbols to chose from.</param>
        /// <returns>the correct symbol for the given parameter settings.</returns>
        public static Symbol GetCurrentContract(int FuturesNumberOfDaysPriorToContractSwitch,
            List<SymbolDescriptor> symbols)
        {
            // A single entry is returned whatever its contract type, without reading rollover
            // settings.
            if (symbols.Count == 1)//evaluates true if one is in regular behavior mode
                return symbols[0].Symbol;

            // Checked after the single-entry case; an empty list yields null.
            if (symbols.Count == 0)
                return null;

            Symbol someFutSymbol, someFutContSymbol, someCashSymbol;
            GetFutureSymbols2(symbols, FuturesNumberOfDaysPriorToContractSwitch, out someFutSymbol, out someFutContSymbol, out someCashSymbol);

            // The preference order is the eligible Fut with the nearest expiration, then the
            // continuous contract, then cash. For example, a list with an ineligible Fut, a
            // FutCont and a Cash returns the FutCont. The result is null when no entry qualifies
            // as one of these three.
            return someFutSymbol ?? someFutContSymbol ?? someCashSymbol;
        }

        /// <summary>
        /// based on the passed global setting, AppGettingStarted.SymbolDisplayDefault, 
        /// determine what the default symbol is to use when creating/adding a new view
        /// to the  unified view interface grouping.
        /// </summary>
        /// <param name="globalDefault">a contract ts with ontinuous, expiring, or cash</param>
        /// <param name="symbols"></param>
        /// <param name="FuturesNumberOfDaysPriorToContractSwitch"></param>
        /// <returns></returns>
        public static Symbol GetDefaultContract(ContractType globalDefault,
            int FuturesNumberOfDaysPriorToContractSwitch, List<SymbolDescriptor> symbols)
        {
            // A list for which IsNone is true yields null.
            if (symbols.IsNone())
                return null;

            Symbol firstSymbolInList = symbols[0].Symbol;
            if (symbols.Count == 1)//evaluates true if one is in regular behavior mode
                return firstSymbolInList;

                Symbol someFutSymbol, someFutContSymbol, someCashSymbol;
                GetFutureSymbols2(symbols, FuturesNumberOfDaysPriorToContractSwitch, out someFutSymbol , out someFutContSymbol , out someCashSymbol);

            if (someFutSymbol == null && someFutContSymbol == null && someCashSymbol == null)//List is non-empty but contains only regular symbols
                return firstSymbolInList;

                // globalDefault decides which of the three found symbols is tried first, and the
                // others follow as fallbacks. For example, Cash with no Cash entry returns the
                // eligible Fut, or the FutCont if no Fut is eligible. Any other globalDefault
                // returns the first entry.
                switch (globalDefault)
                {
                    case ContractType.Cash:
                        return someCashSymbol ?? someFutSymbol ?? someFutContSymbol;
                    case ContractType.FutCont:
                        return someFutContSymbol ?? someFutSymbol ?? someCashSymbol;
                    case ContractType.Fut:
                        return someFutSymbol ?? someFutContSymbol ?? someCashSymbol;
                    default:
                        return firstSymbolInList;
                }
        }

        /// <summary>
        /// return the full name include the market, overrides ToString()
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Combines the base Entity text with the name; base text "X" and name "ES" give "X
            // (ES)".
            return "{0} ({1})".FormatWith(base.ToString(), Name);
        }

        private static void GetFutureSymbols_(List<Symbol> symbols,int FuturesNumberOfDaysPriorToContractSwitch, out Symbol currentSymbol, out Symbol continuousSymbol, out Symbol cashSymbol)
        {
            DateTime dayToCompare = DateTime.Now.AddDays(FuturesNumberOfDaysPriorToContractSwitch);

            currentSymbol = null;
            continuousSymbol = null;
            cashSymbol = null;

            foreach (Symbol item in symbols)
            {
                if (item.ContractType == ContractType.Fut)
                {
                    if (item.ContractExpiration > dayToCompare &&
                        (currentSymbol == null||
                        item.ContractExpiration < currentSymbol.ContractExpiration))
                        currentSymbol = item;
                }

                else if (item.ContractType == ContractType.FutCont)
                    continuousSymbol = item;

                else if (item.ContractType == ContractType.Cash)
                    cashSymbol = item;
            }
        }

        /// <summary>
        /// Scans every descriptor once and reads RolloverSettings once per call. Among Fut symbols
        /// that pass IsExpired2 it keeps the one with the earliest ContractExpiration. For FutCont
        /// and Cash, the last matching entry in the list wins. Example: eligible Fut entries
        /// expiring on day 20 and day 50 yield the day-20 one.
        /// </summary>
        private static void GetFutureSymbols2(List<SymbolDescriptor> parameters,int defaultNumberOfDaysPriorToContractSwitch, out Symbol currentSymbol, out Symbol continuousSymbol, out Symbol cashSymbol)
        {
            var settings = RolloverSettings.Read();

            currentSymbol = null;
            continuousSymbol = null;
            cashSymbol = null;

            foreach (var parameter in parameters)
            {
                Symbol symbol = parameter.Symbol;
                long marketId = parameter.MarketId;
                long categoryId = parameter.CategoryId;

                if (symbol.ContractType == ContractType.Fut)
                {
                    // The strict less-than keeps the earlier list entry when two eligible Fut
                    // symbols share an expiration.
                    if (IsExpired2(symbol, marketId, categoryId, settings, defaultNumberOfDaysPriorToContractSwitch) &&
                        (currentSymbol == null||
                        symbol.ContractExpiration < currentSymbol.ContractExpiration))
                        currentSymbol = symbol;
                }

                else if (symbol.ContractType == ContractType.FutCont)
                    continuousSymbol = symbol;

                else if (symbol.ContractType == ContractType.Cash)
                    cashSymbol = symbol;
            }
        }
        static bool IsExpired2(Symbol symbol, long marketId, long categoryId, RolloverSettings settings, int defaultNumberOfDaysPriorToContractSwitch)
        {
            // A date from settings for this market, category and expiration takes priority. When
            // settings give none, the expiration is moved back by the default number of days;
            // expiration on day 20 with a default of 5 gives day 15.
            var rolloverDate = settings.GetExpirationDateFor(marketId, categoryId, symbol.ContractExpiration) ?? symbol.ContractExpiration.AddDays(-defaultNumberOfDaysPriorToContractSwitch);
            var today = DateTime.Today;
            // True while today is strictly before that date, so in the example the symbol
            // qualifies through day 14 and drops out from day 15.
            return rolloverDate != null && today < rolloverDate;
        }

    }

    /// <summary>
    /// Pairs a Symbol with the market and category ids that GetFutureSymbols2 passes to IsExpired2
    /// for the rollover lookup; the values are assigned only in the constructor.
    /// </summary>
    public class SymbolDescriptor
    {
        public SymbolDescriptor(Symbol symbol, long marketId, long categoryId)
        {
            Symbol = symbol;
            MarketId = marketId;
            CategoryId = categoryId;
        }
        public Symbol Symbol { get; private set; }
        public long CategoryId { get; private set; }
        public long MarketId { get; private set; }


    }
}
