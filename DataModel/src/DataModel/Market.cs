/*
 * Market holds every per-instance value in one private struct. Copying, backing up and restoring
 * the data is therefore a single struct assignment, and each XML read or write walks the same
 * fields by element name. The class is also its own IFormatProvider and ICustomFormatter: numeric
 * value types are turned into float and rendered by PointTickHelper using a DisplayFactor.
 * Tick-based factors are shifted to the next one for prices that are small relative to the factor.
 * Restoring needs an earlier backup, and the currency-specific CultureInfo is cached until
 * Currency changes.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Globalization;
using Utility.Helpers;
using Shared;

namespace DataModel
{
    /// <summary>
    /// Business entity Market
    /// <para />A market represents a specific series of prices for an item or commodity 
    /// </summary>
    [Serializable]
    public class Market : Entity, ICustomFormatter, IFormatProvider
    {
        /// <summary>
        /// Keeping all fields in one struct means that `current = x` or `backup = current` moves
        /// every value at once. Any new field added here is then covered by copy, backup and
        /// restore without extra code, but it still needs its own lines in DoReadXml, DoWriteXml
        /// and InitializeData.
        /// </summary>
        private struct MyData
        {
            public long ExchangeId;
            public string Name;
            public MarketType MarketType;
            public DisplayFactor DisplayFactor;
            public string ExchangeSymbol;
            public ContractMonths ContractMonths;
            public int ContractSize;
            public ContractUnit ContractUnit;
            public float PointValue;
            public float TickValue;
            public float MinMove;
            public Currency Currency;
            public float DailyPriceLimit;
            public bool IsPricePerUnit;
            public string LastTrading;
            public float QuotationFactor;
            public string URL;
            public string LicenseCode;
            public string Signature;
        }

        /// <summary>
        /// This is built lazily by the CultureInfo property and compared against cultureCurrency,
        /// so it is rebuilt only after Currency changes.
        /// </summary>
        private CultureInfo cultureInfo; // Contains the current PriceCulture based on the Currency
        private Currency cultureCurrency; // The Currency cultureInfo was made for
        /// <summary>
        /// A null value means no snapshot exists; DoRestoreInstanceData depends on a snapshot being
        /// present.
        /// </summary>
        private MyData? backup;
        private MyData current;
        #region IFormatProvider Members

        /// <summary>
        /// Returning this only for ICustomFormatter makes composite formatting with this market as
        /// the provider, such as string.Format(market, "{0:Ticks32}", price), call Format(string,
        /// object, IFormatProvider).
        /// </summary>
        public object GetFormat(Type formatType)
        {
            if (formatType == typeof(ICustomFormatter))
                return this;
            else
                return null;
        }

        #endregion

        #region ICustomFormatter Members

        /// <summary>
        /// Uses the market's own DisplayFactor by passing UseMarketSetting.
        /// </summary>
        public string Format(object arg)
        {
            return Format(DisplayFactor.UseMarketSetting, arg);
        }

        public string Format(DisplayFactor displayFactor, object arg)
        {
            // A null argument, a float NaN, or anything whose text is empty formats as an empty
            // string rather than "0".
            if (arg == null || (arg is float && float.IsNaN((float)arg)) || arg.ToString() == string.Empty)
                return string.Empty;

            // Reference types, including numeric strings such as "12.5", are not parsed; they also
            // give an empty string.
            if (!arg.GetType().IsValueType)
                return string.Empty;

            float num = 0.0f;
            // UseMarketSetting is resolved here to the stored factor, so the adjustment below sees
            // a concrete factor.
            if (displayFactor == DisplayFactor.UseMarketSetting)
                displayFactor = current.DisplayFactor;

            try
            {
                // Value types that are not convertible to float, such as DateTime, throw
                // InvalidCastException and yield the literal text "Error" instead of an exception.
                num = Convert.ToSingle(arg, CultureInfo.InvariantCulture.NumberFormat);
            }
            catch (InvalidCastException)
            {
                return ("Error");
            }

            // The adjustment is applied to each call separately and is never stored, so the
            // market's DisplayFactor itself is left unchanged.
            displayFactor = AdjustDisplayFactor(displayFactor, num);
            return PointTickHelper.Format(num, displayFactor);
        }

        // checks for small numbers and large tickValue to adjust the displayFactor
        private static DisplayFactor AdjustDisplayFactor(DisplayFactor displayFactor, float price)
        {
            // Only the six listed tick factors can be shifted, and the shift is to the next enum
            // member. For an underlying value n, the test is 10^(10-n) > |price|*0.1. As an
            // example, with n = 8 the threshold is 100, so any price with absolute value below
            // 1000 moves to the next factor. A price of 0 always passes the test.
            if ((displayFactor.In(DisplayFactor.Ticks8,
                            DisplayFactor.Ticks32,
                            DisplayFactor.Ticks64,
                            DisplayFactor.Ticks128,
                            DisplayFactor.Ticks256,
                            DisplayFactor.Ticks1024)) &&
                        Math.Pow(10, 10 - (int)displayFactor) > Math.Abs(price) * 0.1)
                displayFactor++;
            // Every other factor, and every tick factor that fails the test, is returned
            // unchanged.
            return displayFactor;
        }

        /// <summary>
        /// The format string from a composite format item is taken as a DisplayFactor name, and
        /// formatProvider is ignored.
        /// </summary>
        public string Format(string displayFactor, object arg, IFormatProvider formatProvider)
        {
            return Format(EnumUtils.ParseEnum<DisplayFactor>(displayFactor), arg);
        }
        #endregion
        #region XML serialization and deserialization

        /// <summary>
        /// The base data is read first, then each field from the child element of the same name.
        /// DisplayFactor, MarketType and the other enums are read by name, matching the ToString
        /// output written by DoWriteXml.
        /// </summary>
        protected override void DoReadXml(XElement element)
        {
            base.DoReadXml(element);

            current.ExchangeId = XmlHelper.GetLongValue(element, "ExchangeId");
            current.Name = XmlHelper.GetStringValue(element, "Name");
            current.MarketType = XmlHelper.GetEnumValue<MarketType>(element, "MarketType");
            current.DisplayFactor =XmlHelper.GetEnumValue<DisplayFactor>(element, "DisplayFactor");
            current.ExchangeSymbol = XmlHelper.GetStringValue(element, "ExchangeSymbol");
            current.ContractMonths = XmlHelper.GetEnumValue<ContractMonths>(element, "ContractMonths");
            current.ContractSize = XmlHelper.GetIntValue(element, "ContractSize");
            current.ContractUnit = XmlHelper.GetEnumValue<ContractUnit>(element, "ContractUnit");
            current.PointValue = XmlHelper.GetFloatValue(element, "PointValue");
            current.TickValue = XmlHelper.GetFloatValue(element, "TickValue");
            current.MinMove = XmlHelper.GetFloatValue(element, "MinMove");
            current.Currency = XmlHelper.GetEnumValue<Currency>(element, "Currency");
            current.DailyPriceLimit = XmlHelper.GetFloatValue(element, "DailyPriceLimit");
            current.IsPricePerUnit = XmlHelper.GetBoolValue(element, "IsPricePerUnit");
            current.LastTrading = XmlHelper.GetStringValue(element, "LastTrading");
            current.QuotationFactor = XmlHelper.GetFloatValue(element, "QuotationFactor");
            current.URL = XmlHelper.GetStringValue(element, "URL");
            current.LicenseCode = XmlHelper.GetStringValue(element, "LicenseCode");
            current.Signature = XmlHelper.GetStringValue(element, "Signature");
        }

        /// <summary>
        /// The element names and order here mirror DoReadXml, so a written market reads back to the
        /// same values. Renaming an element on only one side breaks round-tripping.
        /// </summary>
        protected override void DoWriteXml(XmlWriter writer)
        {
            base.DoWriteXml(writer);

            XmlHelper.WriteElementLong(writer, "ExchangeId", current.ExchangeId);
            writer.WriteElementString("Name", current.Name);
            writer.WriteElementString("MarketType", current.MarketType.ToString());
            writer.WriteElementString("DisplayFactor", current.DisplayFactor.ToString());
            writer.WriteElementString("ExchangeSymbol", current.ExchangeSymbol);
            writer.WriteElementString("ContractMonths", current.ContractMonths.ToString());
            XmlHelper.WriteElementInt(writer, "ContractSize", current.ContractSize);
            writer.WriteElementString("ContractUnit", current.ContractUnit.ToString());
            XmlHelper.WriteElementFloat(writer, "PointValue", current.PointValue);
            XmlHelper.WriteElementFloat(writer, "TickValue", current.TickValue);
            XmlHelper.WriteElementFloat(writer, "MinMove", current.MinMove);
            writer.WriteElementString("Currency", current.Currency.ToString());
            XmlHelper.WriteElementFloat(writer, "DailyPriceLimit", current.DailyPriceLimit);
            XmlHelper.WriteElementBool(writer, "IsPricePerUnit", current.IsPricePerUnit);
            writer.WriteElementString("LastTrading", current.LastTrading);
            XmlHelper.WriteElementFloat(writer, "QuotationFactor", current.QuotationFactor);
            writer.WriteElementString("URL", current.URL);
            writer.WriteElementString("LicenseCode", current.LicenseCode);
            writer.WriteElementString("Signature", current.Signature);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// One struct assignment copies all Market fields. A source that is not a Market leaves
        /// current unchanged after the base copy. The culture cache notices any change of Currency
        /// by itself.
        /// </summary>
        protected override void DoCopy(Entity source)
        {
            base.DoCopy(source);

            //Copy all content into this entity
            Market entity = source as Market;
            if (entity != null)
            {
                current = entity.current;
                }
        }

        /// <summary>
        /// Enums are reset to their zero member, except MarketType, which is set to Other. All
        /// strings start as empty, never null.
        /// </summary>
        protected override void InitializeData()
        {
            base.InitializeData();

            current.ExchangeId = 0;
            current.Name = string.Empty;
            current.MarketType = MarketType.Other;
            current.DisplayFactor = 0;
            current.ExchangeSymbol = string.Empty;
            current.ContractMonths = 0;
            current.ContractSize = 0;
            current.ContractUnit = 0;
            current.PointValue = 0;
            current.TickValue = 0;
            current.MinMove = 0;
            current.Currency = 0;
            current.DailyPriceLimit = 0;
            current.IsPricePerUnit = false;
            current.LastTrading = string.Empty;
            current.QuotationFactor = 0;
            current.URL = string.Empty;
            current.LicenseCode = "";
            current.Signature = "";
        }

        /// <summary>
        /// Snapshots all fields by value, so later property changes to current do not touch the
        /// backup.
        /// </summary>
        protected override void DoBackupInstanceData()
        {
            base.DoBackupInstanceData();
            backup = current;
        }

        /// <summary>
        /// Dropping the snapshot means a later DoRestoreInstanceData without a new backup would
        /// fail.
        /// </summary>
        protected override void DoClearBackupData()
        {
            base.DoClearBackupData();
            backup = null;
        }

        /// <summary>
        /// backup.Value throws InvalidOperationException if no backup was taken, so
        /// DoBackupInstanceData must run first. The snapshot is cleared afterwards, so each backup
        /// can be restored only once.
        /// </summary>
        protected override void DoRestoreInstanceData()
        {

            base.DoRestoreInstanceData();
            current = backup.Value;
            backup = null;
        }

        /// <summary>
        /// Adds no Market-specific checks; only the base validation runs.
        /// </summary>
        protected override void Validate()
        {

            base.Validate();
        }

        #endregion
        #region MVVM Notifiable Properties

        /// <summary>
        /// Each setter passes a ref to the field inside current. Because current is a field and not
        /// a property, SetWithNotification updates the stored struct in place and raises the named
        /// change notification.
        /// </summary>
        public long ExchangeId
        {
            get { return current.ExchangeId; }
            set { this.SetWithNotification(ref current.ExchangeId, value, "ExchangeId"); }
        }

        public string Name
        {
            // The getter maps null to empty too, because DoReadXml and DoCopy assign current.Name
            // without going through the setter.
            get { return StringHelper.EmptyIfNull(current.Name); }
            set { this.SetWithNotification(ref current.Name, StringHelper.EmptyIfNull(value), "Name"); }
        }

        public MarketType MarketType
        {
            get { return current.MarketType; }
            set { this.SetWithNotification(ref current.MarketType, value, "MarketType"); }
        }

        public DisplayFactor DisplayFactor
        {
            get { return current.DisplayFactor; }
            set { this.SetWithNotification(ref current.DisplayFactor, value, "DisplayFactor"); }
        }

        public string ExchangeSymbol
        {
            get { return StringHelper.EmptyIfNull(current.ExchangeSymbol); }
            set { this.SetWithNotification(ref current.ExchangeSymbol, StringHelper.EmptyIfNull(value), "ExchangeSymbol"); }
        }

        public ContractMonths ContractMonths
        {
            get { return current.ContractMonths; }
            set { this.SetWithNotification(ref current.ContractMonths, value, "ContractMonths"); }
        }

        public int ContractSize
        {
            get { return current.ContractSize; }
            set { this.SetWithNotification(ref current.ContractSize, value, "ContractSize"); }
        }

        public ContractUnit ContractUnit
        {
            get { return current.ContractUnit; }
            set { this.SetWithNotification(ref current.ContractUnit, value, "ContractUnit"); }
        }

        public float PointValue
        {
            get { return current.PointValue; }
            set { this.SetWithNotification(ref current.PointValue, value, "PointValue"); }
        }

        public float TickValue
        {
            get { return current.TickValue; }
            set { this.SetWithNotification(ref current.TickValue, value, "TickValue"); }
        }

        public float MinMove
        {
            get { return current.MinMove; }
            set { this.SetWithNotification(ref current.MinMove, value, "MinMove"); }
        }

        public Currency Currency
        {
            get { return current.Currency; }
            set { this.SetWithNotification(ref current.Currency, value, "Currency"); }
        }

        public float DailyPriceLimit
        {
            get { return current.DailyPriceLimit; }
            set { this.SetWithNotification(ref current.DailyPriceLimit, value, "DailyPriceLimit"); }
        }

        public bool IsPricePerUnit
        {
            get { return current.IsPricePerUnit; }
            set { this.SetWithNotification(ref current.IsPricePerUnit, value, "IsPricePerUnit"); }
        }

        public string LastTrading
        {
            get { return StringHelper.EmptyIfNull(current.LastTrading); }
            set { this.SetWithNotification(ref current.LastTrading, StringHelper.EmptyIfNull(value), "LastTrading"); }
        }

        public float QuotationFactor
        {
            get { return current.QuotationFactor; }
            set { this.SetWithNotification(ref current.QuotationFactor, value, "QuotationFactor"); }
        }

        public string URL
        {
            get { return StringHelper.EmptyIfNull(current.URL); }
            set { this.SetWithNotification(ref current.URL, StringHelper.EmptyIfNull(value), "URL"); }
        }

        /// <summary>
        /// Compares the cached currency with current.Currency on every read. This way, changes made
        /// through the setter, DoReadXml, DoCopy or a restore all cause a rebuild without any
        /// explicit invalidation.
        /// </summary>
        public CultureInfo CultureInfo
        {
            get
            {
                if (cultureInfo == null || cultureCurrency != current.Currency)
                {
                    cultureCurrency = current.Currency;
                    cultureInfo = PointTickHelper.GetCultureInfo(cultureCurrency);
                }
                return cultureInfo;
            }
        }
        /// <summary>
        /// Reads the stored DisplayFactor, not the per-price adjusted one used by Format.
        /// </summary>
        public bool IsPointsAndTicks { get { return PointTickHelper.IsPointsAndTicks(current.DisplayFactor); } }

        public string LicenseCode
        {
            get { return current.LicenseCode; }
            set
            {
                // The setter turns null into empty, but the getter returns the stored value as it
                // is, including whatever DoReadXml assigned.
                this.SetWithNotification(ref current.LicenseCode, StringHelper.EmptyIfNull(value), "LicenseCode");
            }
        }

        public string Signature
        {
            get { return current.Signature; }
            set { this.SetWithNotification(ref current.Signature, StringHelper.EmptyIfNull(value), "Signature"); }
        }
        #endregion

        /// <summary>
        /// Returns DisplayFactor converted to string as excel compatible format.
        /// ie convert DisplayFactor.Whole to "0"; DisplayFactor.Cents" to "0.00"; etc
        /// </summary>
        /// <returns></returns>
        public string GetExcelFormat()
        {
            // Uses the stored DisplayFactor with no adjustment for price size.
            return PointTickHelper.GetExcelFormat(DisplayFactor);
        }

        /// <summary>
        /// Converts dollars to priceTick string.
        /// </summary>
        /// <param name="dollars"></param>
        /// <returns></returns>
        public string GetCurrencyString(decimal dollars)
        {
            // Converts using the market's TickValue and the currency-based CultureInfo, so it
            // reflects the current Currency on every call.
            return PointTickHelper.GetCurrencyString(dollars, TickValue, CultureInfo);
        }
    }
}
