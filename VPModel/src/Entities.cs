using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using System.Globalization;
using System.ComponentModel.Design;
using System.Runtime.Serialization;

namespace VPModel
{
  /// <summary>
  /// Contract Class for Data Access
  /// </summary>
  [Serializable]
  public class Contract : SystemEntity 
  {
    /// <summary>
    /// True when the contract is shown from intraday bars; this program loads daily bars only.
    /// </summary>
    public bool IsIntradayView { get; set; }

#region "Object Lifecycle"

    public override Entity New() { return new Contract(); }

    /// <summary>
    /// Name of the contract
    /// </summary>
    public override string Name
    {
      get
      {
        return GetName();
      }
    }



    /// <summary>
    /// Type of market
    /// </summary>
    private long marketId = 0;
    public long MarketId 
    {
      get { return marketId; }
      set { marketId = value; }
    }

    /// <summary>
    /// Data Provider id
    /// </summary>
    private long providerId = 0;
    public long ProviderId 
    {
      get { return providerId; }
      set { providerId = value; }
    }

    /// <summary>
    /// Date of delivery
    /// </summary>
    private DateTime deliveryDate = DateTime.MinValue;
    public DateTime DeliveryDate 
    { 
      get { return deliveryDate; }
      set { deliveryDate = value; }
    }

    /// <summary>
    /// Last updated time
    /// </summary>
    private DateTime lastUpdated = DateTime.Now;
    public DateTime LastUpdated 
    {
      get { return lastUpdated; }
      set { lastUpdated = value; }
    }

    /// <summary>
    /// Last accessed time
    /// </summary>
    private DateTime lastAccessed = DateTime.Now;
    public DateTime LastAccessed 
    {
      get { return lastAccessed; }
      set { lastAccessed = value; }
    }

    /// <summary>
    /// Name of the underlying symbol
    /// </summary>
    public string SymbolName { get; set; }

    /// <summary>
    /// Description of the underlying symbol
    /// </summary>
    public string Description { get; set; }

    /// <summary>
    /// Clone an instance of the object
    /// </summary>
    /// <returns>Contract object</returns>
    public Contract Clone()
    {
      Contract ret = MemberwiseClone() as Contract;

      ret.ContractDatas = new SortedList();
      foreach (ContractData child in ContractDatas.Values)
      {
        ContractData cdClone = child.Clone();
        ret.ContractDatas.Add(cdClone.DataDate, cdClone);
      }

      return ret;
    }

    /// <summary>
    /// Creates a copy of the source contract in the destination provided
    /// </summary>
    /// <param name="source">The source Contract</param>
    /// <param name="dest">The destination Contract</param>
    public static void Copy(Contract source, Contract dest)
    {
      dest.id = source.id;
      dest.providerId = source.providerId;
      dest.marketId = source.marketId;
      dest.Market = source.Market;
      dest.deliveryDate = source.deliveryDate;
      dest.LastUpdated = source.LastUpdated;
      dest.LastAccessed = source.LastAccessed;
      dest.ContractDatas = source.ContractDatas.Clone() as SortedList;
      dest.OldestData = source.OldestData;
      dest.NewestData = source.NewestData;
      dest.TotalMissing = source.TotalMissing;
      dest.TotalIncomplete = source.TotalIncomplete;
      dest.AvgClose = source.AvgClose;
      dest.StdDevClose = source.StdDevClose;
      dest.dateLoaded = source.dateLoaded;
      dest.SymbolName = source.SymbolName;
      dest.Description = source.Description;
    }
#endregion

#region "Non-Persistent"
    public SortedList ContractDatas { get; set; } = new SortedList();

    public DateTime OldestData { get; set; } = DateTime.MaxValue;

    public DateTime NewestData { get; set; } = DateTime.MinValue;

    /// <summary>
    /// The grid's crop data of the contract (FormGrid): weather and forecast series, the planting date; none for a market's contract
    /// </summary>
    public bool HasWFData { get; set; }
    public bool HasForecast { get; set; }
    public DateTime PlantingDate { get; set; } = DateTime.MinValue;

    /// <summary>
    /// The contract has prices of the extended trading hours (TabGridIndicator's four-price columns)
    /// </summary>
    public bool HasExtendedHoursOpen { get; set; }
    public bool HasExtendedHoursClose { get; set; }

    public int TotalMissing { get; set; }

    public int TotalIncomplete { get; set; }

    public double AvgClose { get; set; }

    public double StdDevClose { get; set; }

    public Market Market {get; set;}

    public SortedList MA { get; set; }

    /// <summary>
    /// Calculate the Name of the contract based on the Delivery Date value. Not to be confused with
    /// the UI Name object which is an inherited Entity field.
    /// </summary>
    /// <returns>the descriptive name of the contract</returns>
    private string GetFutureName()
    {
      if (IsContinuous(deliveryDate)) return " Continuous";
      if (IsCash(deliveryDate)) return " Cash";
      if (IsCombined(deliveryDate)) return " Combined";
      if (IsOneMonth(deliveryDate)) return " 1 Month";
      if (IsTwoMonth(deliveryDate)) return " 2 Month";
      if (IsThreeMonth(deliveryDate)) return " 3 Month";
      return Description;
    }

    public static readonly DateTime   ContinuousDate = new DateTime(2167, 1, 1);
    public static readonly DateTime      CashDate = new DateTime(2199, 1, 1);
    public static readonly DateTime CombinedDate = new DateTime(2100, 1, 1);
    public static readonly DateTime OneMonthDate = new DateTime(2101, 1, 1);
    public static readonly DateTime TwoMonthDate = new DateTime(2102, 1, 1);
    public static readonly DateTime ThreeMonthDate = new DateTime(2103, 1, 1);

    /// <summary>
    /// Determine if the contract is a Continuous up to 25 Year Master Continuous Contract
    /// based of the supplied date an instance
    /// </summary>
    /// <returns>true if the contract is a Continuous contract</returns>
    public static bool IsContinuous(DateTime deliveryDate) 
    { 
      return deliveryDate == ContinuousDate; 
    }

    /// <summary>
    /// Determine if the supplied date corresponds with Cash or
    /// non-contract specific data
    /// </summary>
    /// <param name="deliveryDate"></param>
    /// <returns>true if the contract is a Cash contract</returns>
    public static bool IsCash(DateTime deliveryDate) 
    { 
      return deliveryDate == CashDate; 
    }

    public static bool IsCombined(DateTime deliveryDate) 
    { 
      return deliveryDate == CombinedDate; 
    }
    public static bool IsOneMonth(DateTime deliveryDate) 
    { 
      return deliveryDate == OneMonthDate; 
    }     
    public static bool IsTwoMonth(DateTime deliveryDate) 
    { 
      return deliveryDate == TwoMonthDate; 
    } 
    public static bool IsThreeMonth(DateTime deliveryDate) 
    {
      return deliveryDate == ThreeMonthDate; 
    }

    /// <summary>
    /// Determine if this contract is a Continuous up to 25 Year Master 
    /// Continuous Contract
    /// </summary>
    /// <returns>true if the contract is a Continuous contract</returns>
    public bool IsContinuous() 
    { 
      return IsContinuous(deliveryDate); 
    }

    public bool IsOneMonth() 
    { 
      return IsOneMonth(deliveryDate); 
    }
    public bool IsTwoMonth() 
    { 
      return IsTwoMonth(deliveryDate); 
    }
    public bool IsThreeMonth() 
    { 
      return IsThreeMonth(deliveryDate); 
    }

    /// <summary>
    /// Determine if this is a Cash or non-symbol specific contract
    /// </summary>
    /// <returns>true if the contract is a Cash contract</returns>
    public bool IsCash() 
    { 
      return IsCash(deliveryDate);
    }

    public bool IsCombined() 
    { 
      return IsCombined(deliveryDate);
    }

    /// <summary>
    /// Calculates the cash name for a future, stock, or currency
    /// </summary>
    /// <returns>The Name of the cash contract</returns>
    public string GetName() 
    {
      if (IsCash())
      {
        if (Market.IsStock || Market.IsForex)
        {
          var exchange = Market.ExchangeSymbol;
          if (exchange.Length > 0)
            return $" {exchange}";
        }
      }
      return GetFutureName();
    }

    /// <summary>
    /// Clear the in memory ContractData object. The assumption
    /// is that the ContractDatas will be restocked when GetContractDatas()
    /// is called again. This is usually done in response to the
    /// completion of a data update.
    /// </summary>
    public void ClearData() 
    {
      ContractDatas.Clear();
      dateLoaded = DateTime.MinValue;
      OldestData = DateTime.MaxValue;
      NewestData = DateTime.MinValue;
      TotalMissing = 0;
      TotalIncomplete = 0;
      AvgClose = 0.0;
      StdDevClose = 0.0;
    }

    /// <summary>
    /// The specified offset from the data date
    /// </summary>
    /// <param name="dataDate"></param>
    /// <param name="offset"></param>
    /// <param name="propFrom"></param>
    /// <returns></returns>
    public double GetValue(DateTime dataDate, int offset, ECDProp propFrom)
    {
      int at = ContractDatas.IndexOfKey(dataDate);
      at += offset;
      if (at < 0 || at >= ContractDatas.Count)
        throw new Exception(string.Format(Properties.Resources.ContractGetValue, Name, dataDate.ToShortDateString(), offset));
      return (ContractDatas.GetByIndex(at) as ContractData).GetProp(propFrom);
    }

    public void SetValue(DateTime dataDate, ECDProp propTo, double val)
    {
      ContractData cd = ContractDatas[dataDate] as ContractData;
      if (cd == null)
        throw new ArgumentException(string.Format(Properties.Resources.ContractSetValue, dataDate.ToShortDateString()));
      cd.SetProp(propTo, val);
    }
#endregion

    public override string ToString()
    {
      return this.GetName();
    }

    public bool HasVolume
    {
      get
      {
        if (Market.IsForex) return true;
        if (Market.IsStock) return true;
        return !this.IsCash();
      }
    }

    public bool HasOpenInterest
    {
      get
      {
        if (Market.IsStock || Market.IsForex) return false;
        return !IsCash();
      }
    }

    // Read by the chart's properties dialog (which indicators it lists); daily bars only, no box patterns.
    public bool IsIntraday { get; set; }
    public bool HasBoxPattern { get; set; }

    public override Entity Parent
    {
      get { return Market; }
    }

    public override bool IsChild(Entity entity)
    {
      if (entity == this) return true;
      return Parent.IsChild(entity);
    }

    private DateTime dateLoaded = DateTime.MinValue;
    /// <summary>
    /// Date the data was last loaded for this in memory Contract
    /// </summary>
    public DateTime DateLoaded
    {
      get { return dateLoaded; }
      set { dateLoaded = value; }
    }

    private DateTime expireDate = DateTime.MaxValue;
    /// <summary>
    /// Date the contract expires. It's a future.
    /// </summary>
    public DateTime ExpireDate
    {
      get { return expireDate; }
      set { expireDate = value; }
    }

    /// <summary>
    /// Predicate to determine if the contract has expired and is the 
    /// ExpireDate is before the current date.
    /// </summary>
    /// <returns>true if the contract has expired</returns>
    public bool IsExpired() {
      return ExpireDate < DateTime.Today;
    }

    /// <summary>
    /// A contract for the physical commodity, preferred over the cash contract as a market's current contract.
    /// </summary>
    public bool IsPhysical { get; set; }

    /// <summary>
    /// A contract the user made; the market tree lists it whatever its date.
    /// </summary>
    public bool IsUserCreated { get; set; }

    /// <summary>
    /// A test contract; the market tree lists it whatever its date.
    /// </summary>
    public bool IsTest { get; set; }

    /// <summary>
    /// The market's name followed by the contract's name.
    /// </summary>
    public string FullName
    {
      get { return Market == null ? Name : Market.Name + " " + Name; }
    }
  }

  /// <summary>
  /// ContractData model class for data object
  /// </summary>
  public class ContractData : UserDataEntity 
  {
    /// <summary>
    /// Settle (close) before the continuous contract's back-adjustment
    /// </summary>
    private double settleNotAdjusted = 0.0;
    public double SettleNotAdjusted
    {
      get { return settleNotAdjusted; }
      set { settleNotAdjusted = value; }
    }

    /// <summary>
    /// Expiration of the contract the data comes from
    /// </summary>
    private DateTime expire = DateTime.MinValue;
    public DateTime Expire
    {
      get { return expire; }
      set { expire = value; }
    }

    /// <summary>
    /// True on the day a continuous contract rolls over to the next contract
    /// </summary>
    private bool rollover = false;
    public bool Rollover
    {
      get { return rollover; }
      set { rollover = value; }
    }

    /// <summary>
    /// Id of the contract that follows the one the data comes from
    /// </summary>
    private long follower = 0;
    public long Follower
    {
      get { return follower; }
      set { follower = value; }
    }

    /// <summary>
    /// min number of intermarket categories.
    /// </summary>
    private static readonly int minIntermarkets = 17;
    public static int MinIntermarkts {get {return minIntermarkets;}}

    /// <summary>
    /// The day has the data of all its intermarkets (the contract properties' note); nothing in the model withdraws it
    /// </summary>
    public bool HasAllIntermarkets { get; set; } = true;

    /// <summary>
    /// The day has its predictions (the market fact's high, low or strength; a day stored without them reads NaN); the report shows them only then
    /// </summary>
    public bool HasMarketFact { get { return (PHigh != 0.0 && !double.IsNaN(PHigh)) || (PLow != 0.0 && !double.IsNaN(PLow)) || (PStrength != 0.0 && !double.IsNaN(PStrength)); } }

    public override Entity New() { return new ContractData(); }

    public ContractData() {}

    public string Name
    {
      get { return DataDate.ToShortDateString(); }
    }

    /// <summary>
    /// Contract id
    /// </summary>
    private long contractId = 0;
    public long ContractId 
    {
      get { return contractId; }
      set { contractId = value; }
    }

    /// <summary>
    /// Data Date
    /// </summary>
    private DateTime dataDate = DateTime.MinValue;
    public DateTime DataDate 
    {
      get { return dataDate; }
      set { dataDate = value; }
    }

    /// <summary>
    /// Open price
    /// </summary>
    private double openPrice = 0.0;
    public double OpenPrice 
    {
      get { return openPrice; }
      set { openPrice = value; }
    }

    /// <summary>
    /// High price
    /// </summary>
    private double highPrice = 0.0;
    public double HighPrice 
    {
      get { return highPrice; }
      set { highPrice = value; }
    }

    /// <summary>
    /// Low price
    /// </summary>
    private double lowPrice = 0.0;
    public double LowPrice 
    {
      get { return lowPrice; }
      set { lowPrice = value; }
    }

    /// <summary>
    /// Close price
    /// </summary>
    private double closePrice = 0.0;
    public double ClosePrice 
    {
      get { return closePrice; }
      set { closePrice = value; }
    }

    /// <summary>
    /// Volume
    /// </summary>
    private double volume = 0.0;
    public double Volume 
    {
      get { return volume; }
      set { volume = value; }
    }

    /// <summary>
    /// Open interest
    /// </summary>
    private double openInterest = 0.0;
    public double OpenInterest 
    {
      get { return openInterest; }
      set { openInterest = value; }
    }

    /// <summary>
    /// Prediction high
    /// </summary>
    private double pHigh = 0.0;
    public double PHigh 
    {
      get { return pHigh; }
      set { pHigh = value; }
    }

    /// <summary>
    /// Prediction low
    /// </summary>
    private double pLow = 0.0;
    public double PLow 
    {
      get { return pLow; }
      set { pLow = value; }
    }

    /// <summary>
    /// Prediction high close (displaced midpoint)
    /// </summary>
    private double pMid2 = 0.0;
    public double PMid2 
    {
      get { return pMid2; }
      set { pMid2 = value; }
    }

    /// <summary>
    /// Prediction low close (displaced midpoint)
    /// </summary>
    private double pMid3 = 0.0;
    public double PMid3 
    {
      get { return pMid3; }
      set { pMid3 = value; }
    }

    /// <summary>
    /// Prediction strength, up or down
    /// </summary>
    private double pStrength = 0.0;
    public double PStrength 
    {  
      get { return pStrength; }
      set { pStrength = value; }
    }

    /// <summary>
    /// Prediction Open, currently close of day
    /// </summary>
    private double pOpen = 0.0;
    public double POpen 
    {
      get { return pOpen; }
      set { pOpen = value; }
    }

    /// <summary>
    /// Prediction close (midpoint)
    /// </summary>
    private double pClose = 0.0;
    public double PClose 
    {
      get { return pClose; }
      set { pClose = value; }
    }

    /// <summary>
    /// True if this data is inserted as a substitute for missing data
    /// </summary>
    private bool isSubstitute = false;
    public bool IsSubstitute 
    {
      get { return isSubstitute; }
      set { isSubstitute = value; }
    }

    /// <summary>
    /// The grid's weather and crop values of the day (FormGrid); no provider fills them, so they read "no value" (double.MinValue)
    /// </summary>
    public double RefET { get; set; } = double.MinValue;
    public double Tbase { get; set; } = double.MinValue;
    public double Tceiling { get; set; } = double.MinValue;
    public double RawData { get; set; } = double.MinValue;
    public double WFData { get; set; } = double.MinValue;
    public double Forecast { get; set; } = double.MinValue;
    public string YieldGapStat { get; set; } = string.Empty;
    public double YieldGapPct { get; set; } = double.MinValue;
    public double PET { get; set; } = double.MinValue;
    public double YieldGap { get; set; } = double.MinValue;

    /// <summary>
    /// Non-persistent data used to determine if the tick was created
    /// dynamically and displayed in a different way on screen
    /// </summary>
    private bool showPredict = false;
    public bool ShowPredict 
    {
      get { return showPredict; }
      set { showPredict = value; }
    }

    public bool Charted { get; set; }

    // Values the chart tab reads of other products' bars (intraday, order flow, histogram lines); no provider fills them.
    public bool IsOpenEnded { get; set; }
    public double WeightedPrice { get; set; }
    public double MarketStrength { get; set; }
    public double BuyerSellerStrength { get; set; }
    public double Line1 { get; set; }
    public double Line2 { get; set; }
    public double Line3 { get; set; }
    public double Line4 { get; set; }
    public double Histogram1 { get; set; }
    public double Histogram2 { get; set; }

    public ContractData Clone() 
    {
      // Clone the object
      return MemberwiseClone() as ContractData;
    }

    /// <summary>
    /// Creates a copy of the source ContractData in the destination provided
    /// </summary>
    /// <param name="source">The source ContractData</param>
    /// <param name="dest">The destination ContractData</param>
    public static void Copy(ContractData source,  ContractData dest) 
    {
      dest.id = source.id;
      dest.contractId = source.contractId;
      dest.dataDate = source.dataDate;
      dest.openPrice = source.openPrice;
      dest.highPrice = source.highPrice;
      dest.lowPrice = source.lowPrice;
      dest.closePrice = source.closePrice;
      dest.volume = source.volume;
      dest.openInterest = source.openInterest;
      dest.pHigh = source.pHigh;
      dest.pLow = source.pLow;
      dest.pMid2 = source.pMid2;
      dest.pMid3 = source.pMid3;
      dest.pStrength = source.pStrength;
      dest.pOpen = source.pOpen;
      dest.pClose = source.pClose;
      dest.term1 = source.term1;
      dest.term2 = source.term2;
      dest.temp = source.temp;
      dest.temp2 = source.temp2;
      dest.temp3 = source.temp3;
      dest.temp4 = source.temp4;
      dest.temp5 = source.temp5;
      dest.temp6 = source.temp6;
      dest.isSubstitute = source.isSubstitute;
      dest.showPredict = source.showPredict;
    }

#region "Non-Persistent"

    private double term1 = 0.0;
    public double Term1
    { 
      get { return term1; }
      set { term1 = value; }
    }

    private double term2 = 0.0;
    public double Term2
    { 
      get { return term2; }
      set { term2 = value; }
    }

    private double temp = 0.0;
    public double Temp
    { 
      get { return temp; }
      set { temp = value; }
    }

    private double temp2 = 0.0;
    public double Temp2
    { 
      get { return temp2; }
      set { temp2 = value; }
    }

    private double temp3 = 0.0;
    public double Temp3
    { 
      get { return temp3; }
      set { temp3 = value; }
    }

    private double temp4 = 0.0;
    public double Temp4
    { 
      get { return temp4; }
      set { temp4 = value; }
    }

    private double temp5 = 0.0;
    public double Temp5
    { 
      get { return temp5; }
      set { temp5 = value; }
    }

    private double  temp6 = 0.0;
    public double Temp6
    { 
      get { return temp6; }
      set { temp6 = value; }
    }
#endregion

#region "Props"
    /// <summary>
    /// Returns the value of the specified prop.
    /// </summary>
    /// <param name="propFrom">Quotation property to get the value for</param>
    /// <returns>The value for the specified quote</returns>
    /// <exception cref="ArgumentException">Thrown if the prop is 
    /// not found</exception>
    public double GetProp(ECDProp propFrom) 
    {
      switch(propFrom)     
      {
      case	ECDProp.Open:
        return OpenPrice;
      case ECDProp.High:
        return HighPrice;
      case ECDProp.Low:
        return LowPrice;
      case ECDProp.Close:
        return ClosePrice;
      case ECDProp.Volume:
          return Volume;
      case ECDProp.OpenInterest:
        return OpenInterest;
      case ECDProp.MidPoint:
        return (HighPrice + LowPrice) / 2.0;
      case ECDProp.CenterPoint:
        return (OpenPrice + ClosePrice) / 2.0;
      case ECDProp.Typical:
        return (HighPrice + LowPrice + ClosePrice) / 3.0;
      case ECDProp.General:
        return (OpenPrice + HighPrice + LowPrice + ClosePrice) / 4.0;
      case ECDProp.PHigh:
        return PHigh;
      case ECDProp.PLow:
        return PLow;
      case ECDProp.PMid2:
        return PMid2;
      case ECDProp.PMid3:
        return PMid3;
      case ECDProp.PMid1:
        return (PHigh + PLow) / 2.0;
      case ECDProp.PIndex:
        return this.PStrength > 0 ? 1 : 0;
      case ECDProp.PStrength:
        return PStrength;
      case ECDProp.POpen:
          return ClosePrice;
      case ECDProp.PClose:
          return PMid2;
      case ECDProp.PTS:
        return (ClosePrice + PHigh + PLow) / 3.0;
      case ECDProp.PTM:
        return (PHigh + PLow + PMid2) / 3.0;
      case ECDProp.PTL:
        return (PHigh + PLow + PMid2 + PMid3) / 4.0;
      case ECDProp.DifPTrendS:
        return ((ClosePrice + PHigh + PLow) / 3.0) - ((HighPrice + LowPrice + ClosePrice) / 3.0);
      case ECDProp.DifPTrendM:
        return ((PHigh + PLow + PMid2) / 3.0) - ((HighPrice + LowPrice + ClosePrice) / 3.0);
      case ECDProp.DifPTrendL:
        return ((PHigh + PLow + PMid2 + PMid3) / 4.0) - ((HighPrice + LowPrice + ClosePrice) / 3.0);
      case ECDProp.Term1:
        return Term1;
      case ECDProp.Term2:
        return Term2;
      case ECDProp.Temp:
        return Temp;
      case ECDProp.Temp2:
        return Temp2;
      case ECDProp.Temp3:
        return Temp3;
      case ECDProp.Temp4:
        return Temp4;
      case ECDProp.Temp5:
        return Temp5;
      case ECDProp.Temp6:
        return Temp6;
      case ECDProp.PTypical:
        return (PHigh + PLow + PMid2) / 3.0;
      default :
        throw new ArgumentException(Properties.Resources.ContractDataGetProp, "PropFrom");
      }
    }

    /// <summary>
    /// Set the prop and value on the object
    /// </summary>
    /// <param name="val">Value to be set, if it is extraneous such as TSTOP, it should be converted via
    /// double.Parse(val as string) before calling the method</param>
    /// <param name="propTo">Property to set the value into</param>
    public void SetProp(ECDProp propTo, double val) 
    {
      switch(propTo)     
      {
      case	ECDProp.Open:
        openPrice = val;
        break;      
      case ECDProp.High:
        highPrice = val;
        break;
      case ECDProp.Low:
        lowPrice = val;
        break;
      case ECDProp.Close:
        closePrice = val;
        break;
      case ECDProp.Volume:
        volume = val;
        break;
      case ECDProp.OpenInterest:
        openInterest = val;
        break;
      case ECDProp.PHigh:
        pHigh = val;
        break;
      case ECDProp.PLow:
        pLow = val;
        break;
      case ECDProp.PMid2:
        pMid2 = val;
        break;
      case ECDProp.PMid3:
        pMid3 = val;
        break;
      case ECDProp.PStrength:
        pStrength = val;
        break;
      case ECDProp.PClose:
          pClose = val;
          break;
      case ECDProp.POpen:
          pOpen = val;
          break;
      case ECDProp.Term1:
        Term1 = val;
        break;
      case ECDProp.Term2:
        Term2 = val;
        break;
      case ECDProp.Temp:
        Temp = val;
        break;
      case ECDProp.Temp2:
        Temp2 = val;
        break;
      case ECDProp.Temp3:
        Temp3 = val;
        break;
      case ECDProp.Temp4:
        Temp4 = val;
        break;
      case ECDProp.Temp5:
        Temp5 = val;
        break;
      case ECDProp.Temp6:
        Temp6 = val;
        break;
      default :
        throw new ArgumentException(Properties.Resources.ContractDataSetProp, "PropTo");
      }
    }

    // Prop String to Enumerated type ECDProp conversion

    /// <summary>
    /// Evaluate the string to see if it is a Contract Data Prop
    /// </summary> 
    /// <param name="prop">Candidate quote string</param>
    /// <returns>true if is a ECDProp quote</returns>
    public static bool IsCDProp(string prop) 
    {
      string quote = prop.ToUpper(CultureInfo.InvariantCulture);
      switch(quote)     
      {
      case	"OPEN":
        return true;      
      case "HIGH":
        return true;
      case "LOW":
        return true;
      case "CLOSE":
        return true;
      case "VOLUME":
        return true;
      case "OPENINTEREST":
        return true;
      case "MIDPOINT":
        return true;
      case "CENTERPOINT":
        return true;
      case "TYPICAL":
        return true;
      case "GENERAL":
        return true;
      case "PHIGH":
        return true;
      case "PLOW":
        return true;
      case "PMID1":
        return true;
      case "PMID2":
        return true;
      case "PMID4":
        return true;
      case "PINDEX":
        return true;
      case "PSTRENGTH":
        return true;
      case "POPEN":
          return true;
      case "PCLOSE":
          return true;
      case "PTS":
        return true;
      case "PTM":
        return true;
      case "PTL":
        return true;
      case "DIFPTRENDL":
        return true;
      case "DIFPTRENDS":
        return true;
      case "DIFPTRENDM":
        return true;
      case "TERM1":
        return true;
      case "TERM2":
        return true;
      case "TEMP":
        return true;
      case "TEMP2":
        return true;
      case "TEMP3":
        return true;
      case "TEMP4":
        return true;
      case "TEMP5":
        return true;
      case "TEMP6":
        return true;
      case "PTYPICAL":
        return true;
      default:
        return false;
      }
    }

    /// <summary>
    /// Convert the string to a ECDProp enumeration
    /// </summary> 
    /// <param name="prop">String value to be converted</param>
    /// <returns>ECDProp enumeration value of the string supplied</returns>
    /// <exception cref="ArgumentException">If the string value is not 
    /// a valid ECDProp</exception>
    public static ECDProp StringToProp(string prop) 
    {
      string p = prop.ToUpper(CultureInfo.InvariantCulture);
      switch(p)     
      {
      case "OPEN":
        return ECDProp.Open;      
      case	"HIGH":
        return ECDProp.High;      
      case "LOW":
        return ECDProp.Low;
      case "CLOSE":
        return ECDProp.Close;
      case "VOLUME":
        return ECDProp.Volume;
      case "OPENINTEREST":
        return ECDProp.OpenInterest;
      case "MIDPOINT":
        return ECDProp.MidPoint;
      case "CENTERPOINT":
        return ECDProp.CenterPoint;
      case "TYPICAL":
        return ECDProp.Typical;
      case "GENERAL":
        return ECDProp.General;
      case "PHIGH":
        return ECDProp.PHigh;
      case "PLOW":
        return ECDProp.PLow;
      case "PMID1":
        return ECDProp.PMid1;
      case "PMID2":
        return ECDProp.PMid2;
      case "PMID4":
        return ECDProp.PMid3;
      case "PINDEX":
        return ECDProp.PIndex;
      case "PSTRENGTH":
        return ECDProp.PStrength;
      case "POPEN":
          return ECDProp.POpen;
      case "PCLOSE":
          return ECDProp.PClose;
      case "PTS":
        return ECDProp.PTS;
      case "PTM":
        return ECDProp.PTM;
      case "PTL":
        return ECDProp.PTL;
      case "DIFPTRENDL":
        return ECDProp.DifPTrendL;
      case "DIFPTRENDS":
        return ECDProp.DifPTrendS;
      case "DIFPTRENDM":
        return ECDProp.DifPTrendM;
      case "TERM1":
        return ECDProp.Term1;
      case "TERM2":
        return ECDProp.Term2;
      case "TEMP":
        return ECDProp.Temp;
      case "TEMP2":
        return ECDProp.Temp2;
      case "TEMP3":
        return ECDProp.Temp3;
      case "TEMP4":
        return ECDProp.Temp4;
      case "TEMP5":
        return ECDProp.Temp5;
      case "TEMP6":
        return ECDProp.Temp6;
      case "PTYPICAL":
        return ECDProp.PTypical;
      default:
        throw new ArgumentException(prop, "quote");  
      }
    }

    /// <summary>
    /// Convert the ECDProp enumeration to a string
    /// </summary> 
    /// <param name="prop">ECDProp value to be converted</param>
    /// <returns>String name of the ECDProp value supplied</returns>
    /// <exception cref="ArgumentException">If the value is not 
    /// a known ECDProp</exception>
    public static string PropToString(ECDProp prop) 
    {
      switch(prop)     
      {
      case ECDProp.Open:
        return "Open";      
      case ECDProp.High:
        return "High";      
      case ECDProp.Low:
        return "Low";
      case ECDProp.Close:
        return "Close";
      case ECDProp.Volume:
        return "Volume";
      case ECDProp.OpenInterest:
        return "OpenInterest";
      case ECDProp.MidPoint:
        return "MidPoint";
      case ECDProp.CenterPoint:
        return "CenterPoint";
      case ECDProp.Typical:
        return "Typical";
      case ECDProp.General:
        return "General";
      case ECDProp.PHigh:
        return "PHigh";
      case ECDProp.PLow:
        return "PLow";
      case ECDProp.PMid1:
        return "PMid1";
      case ECDProp.PMid2:
        return "PMid2";
      case ECDProp.PMid3:
        return "PMid3";
      case ECDProp.PIndex:
        return "PIndex";
      case ECDProp.PStrength:
        return "PStrength";
      case ECDProp.POpen:
          return "POpen";
      case ECDProp.PClose:
          return "PClose";
      case ECDProp.PTS:
        return "PTS";
      case ECDProp.PTM:
        return "PTM";
      case ECDProp.PTL:
        return "PTL";
      case ECDProp.DifPTrendL:
        return "DifPTrendL";
      case ECDProp.DifPTrendS:
        return "DifPTrendS";
      case ECDProp.DifPTrendM:
        return "DifPTrendM";
      case ECDProp.Term1:
        return "Term1";
      case ECDProp.Term2:
        return "Term2";
      case ECDProp.Temp:
        return "Temp";
      case ECDProp.Temp2:
        return "Temp2";
      case ECDProp.Temp3:
        return "Temp3";
      case ECDProp.Temp4:
        return "Temp4";
      case ECDProp.Temp5:
        return "Temp5";
      case ECDProp.Temp6:
        return "Temp6";
      case ECDProp.PTypical:
        return "PTypical";
      default:
        throw new ArgumentException(Properties.Resources.ContractDataGetProp, "PropFrom");
      }
    }

    /// <summary>
    /// Test a ECDProp object and look for the Prediction flag
    /// </summary>
    /// <param name="prop">ECDProp object</param>
    /// <returns>true of Prediction Object</returns>
    public static bool IsPropPrediction(ECDProp prop) 
    {
      switch (prop) 
      {
      case ECDProp.PHigh:
      case ECDProp.PLow:
      case ECDProp.PMid2:
      case ECDProp.PMid3:
      case ECDProp.PMid1:
      case ECDProp.PIndex:
      case ECDProp.PStrength:
      case ECDProp.PClose:
      case ECDProp.POpen:
      case ECDProp.PTS:
      case ECDProp.PTM:
      case ECDProp.PTL:
      case ECDProp.DifPTrendS:
      case ECDProp.DifPTrendM:
      case ECDProp.DifPTrendL:
      case ECDProp.PTypical:
        return true;
      default:
        return false;
      }
    }
    #endregion

    public string GetPIndex()
    {
      return $"{GetProp(ECDProp.PIndex):f0}";
    }

  }

  [DataContract]
  public class CustomBand : UserDataEntity 
  {
    private	System.Guid chartId = Guid.Empty;
    private	Chart chart = null;
    private	System.Guid line1Id = Guid.Empty;
    private	System.Guid line2Id = Guid.Empty;

    public CustomBand() : base() {}

    public override Entity New() { return new CustomBand(); }

    public CustomBand(CustomBand customBand, Chart chart) 
    {
      Id = System.Guid.NewGuid();
      CopyToNew(customBand, chart);
    }

    [DataMember]
    public System.Guid ChartId 
    { 
      get { return chartId; }
      set { chartId = value; }
    }

    [DataMember]
    public System.Guid Line1Id 
    { 
      get { return line1Id; }
      set { line1Id = value; }
    }

    [DataMember]
    public System.Guid Line2Id 
    {
      get { return line2Id; }
      set { line2Id = value; }
    }

    [IgnoreDataMember]
    public Chart Chart 
    { 
      get { return chart; }
      set { chart = value; }
    }

    public CustomBand Clone() 
    {
      // Clone the object
      return MemberwiseClone() as CustomBand;
    }

    public static void Copy(
      CustomBand source, 
      CustomBand dest) 
    {
      dest.id = source.id;
      dest.chartId = source.chartId;
      dest.chart = source.chart;
      dest.line1Id = source.line1Id;
      dest.line2Id = source.line2Id;
    }

    private void CopyToNew(CustomBand source, Chart parent) 
    {
      chartId = parent.Id;
      chart = parent;
      line1Id = source.line1Id;
      line2Id = source.line2Id;
    }
  }

  
  [DataContract]
  public class CustomTrendLine : UserDataEntity 
  {
#region "Private Fields"
    private	Guid chartId = Guid.Empty;
    private	string name = string.Empty;
    private	int color = 0;
    private	int width = 0;
    private	DateTime startX = DateTime.MinValue;
    private	float startY = 0;
    private	DateTime endX = DateTime.MinValue;
    private	float endY = 0;
    private	bool opportunityCalculator = false;
    private	Chart chart = null;
#endregion
#region "Object Lifecycle"

    public CustomTrendLine() : base() {}

    public override Entity New() { return new CustomTrendLine(); }

    public CustomTrendLine(CustomTrendLine customTrendLine, Chart chart) 
    {
      Id = System.Guid.NewGuid();
      CopyToNew(customTrendLine, chart);
    }
#endregion

#region "Properties"

    [DataMember]
    public System.Guid ChartId 
    { 
      get { return chartId; }
      set { chartId = value; }
    }

    [Column(Name = "IndicatorId")]
    [DataMember]
    public System.Guid IndicatorIdFrom { get; set; }

    [DataMember]
    public System.Guid IndicatorIdTo { get; set; }

    [IgnoreDataMember]
    public Indicator IndicatorFrom { get; set; }

    [IgnoreDataMember]
    public Indicator IndicatorTo { get; set; }

    [DataMember]
    public override string Name 
    {
      get { return name; }
      set { name = value; }
    }

    [DataMember]
    public int Color 
    {
      get { return color; }
      set { color = value; }
    }

    [DataMember]
    public int Width 
    {
      get { return width; }
      set { width = value; }
    }

    [DataMember]
    public DateTime StartX 
    {
      get { return startX; }
      set { startX = value; }
    }

    [DataMember]
    public float StartY 
    {
      get { return startY; }
      set { startY = value; }
    }  

    [DataMember]
    public float StartXF { get; set; }

    [DataMember]
    public DateTime EndX 
    {
      get { return endX; }
      set { endX = value; }
    }

    [DataMember]
    public float EndY 
    {
      get { return endY; }
      set { endY = value; }
    }

    [DataMember]
    public float EndXF { get; set; }

    [IgnoreDataMember]
    public Chart Chart 
    {
      get { return chart; }
      set { chart = value; }
    }

    [DataMember]
    public bool OpportunityCalculator 
    {
      get { return opportunityCalculator; }
      set { opportunityCalculator = value; }
    }

    [DataMember]
    public float CalcX { get; set; }

    [DataMember]
    public float CalcY { get; set; }
#endregion

    public CustomTrendLine Clone() 
    {
      // Clone the object
      return MemberwiseClone() as CustomTrendLine;
    }

    
    public static void Copy(
      CustomTrendLine source, 
      CustomTrendLine dest) 
    {
      dest.id = source.id;
      dest.chartId = source.chartId;
      dest.IndicatorIdFrom = source.IndicatorIdFrom;
      dest.IndicatorIdTo = source.IndicatorIdTo;
      dest.name = source.name;
      dest.chart = source.chart;
      dest.IndicatorFrom = source.IndicatorFrom;
      dest.IndicatorTo = source.IndicatorTo;
      Apply(source, dest);
    }

    
    public static void Apply(
      CustomTrendLine source, 
      CustomTrendLine dest) 
    {
      dest.color = source.color;
      dest.width = source.width;
      dest.startX = source.startX;
      dest.StartXF = source.StartXF;
      dest.startY = source.startY;
      dest.endX = source.endX;
      dest.EndXF = source.EndXF;
      dest.endY = source.endY;
      dest.CalcX = source.CalcX;
      dest.CalcY = source.CalcY;
      dest.opportunityCalculator = source.opportunityCalculator;
    }

    private void CopyToNew(
      CustomTrendLine source, 
      Chart parent) 
    {
      chartId = parent.Id;
      chart = parent;
      IndicatorIdFrom = source.IndicatorIdFrom;
      IndicatorIdTo = source.IndicatorIdTo;
      IndicatorFrom = source.IndicatorFrom;
      IndicatorTo = source.IndicatorTo;
      name = source.name;
      Apply(source, this);
    }
  }

  [Table(Name = "Exchange")]
    public class ExchangeVP8 : UserDataEntity 
    {
        public ExchangeVP8() : base() { }

        public override Entity New() { return new ExchangeVP8(); }

        public override string Name {get; set;} 
        public string Url {get; set;}
    }
}
