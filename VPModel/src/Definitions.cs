/*
 * Defines the shared enums, delegates and interfaces used across the model: algorithm options,
 * currencies, price display steps, actions and stages, indicator kinds, groups and units, market
 * categories and view types. Nothing here runs, so behaviour depends on where these values are
 * switched on or raised. Enum members get implicit ordinals from zero in the order they are
 * declared. Adding a member anywhere but at the end therefore renumbers every member after it. The
 * Status delegates carry errors, progress and text out of long operations, and IPrioritizable
 * pairs each of its events with a method that raises it.
 */
using System;
namespace VPModel {
        #region Algos
        #region Shared

        /// <summary>
        /// Ordinals run from SMA 0 to None 3, so a zero-initialised EMAType field holds SMA, not
        /// None.
        /// </summary>
        public enum EMAType { SMA, EMA, WMA, None }

        /// <summary>
        /// None is first (0), so an unset field means no normalization.
        /// </summary>
        public enum ENormalization { None, Linear, ZScore, Sigmoidal }

        /// <summary>
        /// The default value is ALL (0).
        /// </summary>
        public enum EOptInput { ALL, BEST, NONE }
        #endregion
    #endregion
    #region Common
    /// <summary>
    /// None is 0, so an unset currency reads as None. The codes are in alphabetical order and
    /// ToString returns the identifier, so USD (ordinal 32) prints "USD".
    /// </summary>
    public enum Currency {
        /// <summary>
        /// None
        /// </summary>
        None,
        ARS,
        AUD,
        BRL,
        CAD,
        CHF,
        CLP,
        CZK,
        DKK,
        EUR,
        GBP,
        HKD,
        HUF,
        IDR,
        ILS,
        INR,
        ISK,
        JPY,
        KRW,
        MXN,
        MYR,
        NOK,
        NZD,
        PHP,
        PLN,
        /// <summary>
        /// Renminbi, also known as the Chinese Yuan
        /// </summary>
        RMB,
        RUB,
        SEK,
        SGD,
        THB,
        TRY,
        TWD,
        USD,
        ZAR,
        /// <summary>
        /// This is the last member, at ordinal 34. A code inserted before it would move it to 35.
        /// </summary>
        MBdFt,
    }

    /// <summary>
    /// Ordinals do not follow fineness: the fraction steps (Quarters 1 to Eights 9) come first,
    /// then WholeNumber 10, the decimal steps Tenths 11 to Millionths 16, then Hundreds 17,
    /// Thousands 18 and ThirtySecondsAndHalves 19. Comparing two factors with &lt; or &gt;
    /// therefore says nothing about precision.
    /// </summary>
    public enum DisplayFactor {
        None,
        Quarters,
        Halves,
        ThirtySecondthsAndQuarters,
        TwoFiftySixths,
        OneTwentyEights,
        SixtyFourths,
        ThirtySecondths,
        Sixteenths,
        Eights,
        WholeNumber,
        Tenths,
        Hundredths,
        Thousandths,
        TenThousandths,
        HundredThousandths,
        Millionths,
        Hundreds,
        Thousands,
        ThirtySecondsAndHalves,
    }

    /// <summary>
    /// Any method or lambda that takes no arguments and returns nothing can be passed where this
    /// callback type is expected.
    /// </summary>
    public delegate void DoEvents();

    #region StatsEnum
    /// <summary>
    /// Ordinals run from None 0 to Train 8. The Progress delegate takes an EAction as its first
    /// argument, so a listener can tell which operation a report belongs to.
    /// </summary>
    public enum EAction {
        None,
        Startup,
        Cleanup,
        CreateIntermarkets,
        Import,
        LoadView,
        LoadViewAllView,
        LoadWorkspace,
        Train
    }

    /// <summary>
    /// PMid2 and PMid3 are declared before PMid1, so PMid1 is 14 while PMid2 is 12. PTypical comes
    /// after the Temp members, at 33.
    /// </summary>
    public enum ECDProp { Open, High, Low, Close, Volume, OpenInterest, MidPoint, CenterPoint, Typical, General, PHigh, PLow, PMid2, PMid3, PMid1, PIndex, PStrength, PClose, POpen, PTS, PTM, PTL, DifPTrendS, DifPTrendM, DifPTrendL, Term1, Term2, Temp, Temp2, Temp3, Temp4, Temp5, Temp6, PTypical }

    /// <summary>
    /// Months15 (13) and Months18 (14) come after Months60 (12), so the ordinal does not grow with
    /// the span. All starts the chart names at 15.
    /// </summary>
    public enum EDisplayRange {
        Days, Custom, Days14, Months1, Months2, Months3, Months6, Months9, Months12, Months24, Months36, Months48, Months60, Months15, Months18,
        // the chart's (names only)
        All, eDR_5_Day, eDR_Week
    }

    /// <summary>
    /// The indicator groups run from Basic 0 to BreakOut 13, and the grid tab entries start at
    /// Volumes 14.
    /// </summary>
    public enum EIndicatorGroupType { Basic, MovingAverage, Momentum, Direction, Volatility, Strength, Premium, IndexCorrelation, Velocity, CompanySentiment, IntermarketCorrelation, Fundamental, EconomicCalendar, BreakOut,
        // Grid: the tabs of the grid properties (TabGridIndicator)
        Volumes, Problems, Recommendations, Alias, PriceNextDay, Attributes,
        // Intelliscan: the tabs of the Intelliscan properties (FormIntelliscanProps, TabIntelliscanIndicator)
        Thermal, easyScanIntelliSCAN, easyScanIntellisCANGroup1, easyScanIntellisCANGroup2, easyScanIntelliCANGroup3, easyScanIntelliCANGroup4, easyScanIntelliCANGroup5,
        // the chart's (names only)
        BWCharting, Oscillator, Other, Stochastic
    }

    /// <summary>
    /// None is last, so a zero-initialised style is MACD.
    /// </summary>
    public enum EIndicatorStyle { MACD, RSI, Stochastic, TSI, None }

    /// <summary>
    /// Date is 0, so a default EIndicatorType holds Date. Volatility, Stochastic and others also
    /// exist as members of other enums here, but members of distinct enum types are unrelated
    /// values, so going from one to another needs an explicit mapping.
    /// </summary>
    public enum EIndicatorType {
        Date, Open, High, Low, Close, Volume, OpenInterest, TrendS, TrendM, TrendL, PHigh, PLow, PTrendS, PTrendM, PTrendL, PIndex, PStrength,
        MACD, MACDTrigger, MACDThreshold1, RSI, PredictedRSIOverbought, PredictedRSIMidLine, PredictedRSIOversold, CandleUp, CandleDown,
        PTrend4, PTrend9, PTrend18, DifPHigh, DifPLow, DifTrendS, DifTrendM, DifTrendL, DifPTrendS, DifPTrendM, DifPTrendL, TSI, TSITrigger,
        TSIThreshold1, TSIThreshold2, PSensitivity, PWilliamsPCTR, PDMI, PCCI, PCCIThreshold1, PCCIThreshold2, PADX, PDMP, PDMN, PASI, PCMO, PCMOOverbought,
        PCMOOversold, PWilliamsPCTRThreshold1, PWilliamsPCTRThreshold2, PADXThreshold1, PADXThreshold2, MassIndex, MassIndexThreshold, Momentum,
        MomentumMidLine, MoneyFlowIndex, MoneyFlowOverbought, MoneyFlowOversold, PriceOscillator, PriceOscillatorMidLine, StochasticOscillator,
        StochasticOscillatorSDS, StochasticOscillatorOverbought, StochasticOscillatorMidLine, StochasticOscillatorOversold, UltimateOscillator, UltimateOscillatorOverbought,
        UltimateOscillatorMidLine, UltimateOscillatorOversold, WilliamsPercentR, WilliamsPercentROverbought, WilliamsPercentRMidLine, WilliamsPercentROversold,

        DetrendedPriceOscillator, DetrendedPriceOscillatorMidLine, TrixOscillator, TrixTrigger, TrixMidLine, WilliamsAD, WilliamsADMidLine, AccumulationDistribution,
        AccumulationDistributionMidLine, OnBalanceVolume, OnBalanceVolumeMidLine, VolumeOscillator, VolumeOscillatorMidLine,

        // Trend
        AroonOscillator, DirectionalMovementSystem, DirectionalMovementSystemPlusDI, DirectionalMovementSystemMinusDI, DirectionalMovementSystemOverbought, DirectionalMovementSystemOversold,
        AutoRegression, ARIMA, LinearRegression, ParabolicStopAndReverse, VerticalHorizontalFilter,

        // Volatility
        AroonUp, AroonDown, QStick, QStickMidLine, Inertia, InertiaMidLine, Bollinger, BollingerUpper, BollingerLower, BollingerBand,
        RandomWalkIndexHighs, RandomWalkIndexLows, AverageTrueRange, ChaikinVolatility, ChaikinVolatilityMidLine, RelativeVolatilityIndex, RelativeVolatilityIndexOverbought,
        RelativeVolatilityIndexMidLine, RelativeVolatilityIndexOversold, Volatility, VolatilityBandsUpper, VolatilityBandsLower,

        ChaikinMoneyFlow, ChaikinMoneyFlowMidLine, EaseOfMovement, EaseOfMovementTrigger, EaseOfMovementMidLine, NegativeVolumeIndex,
        NegativeVolumeIndexTrigger, PositiveVolumeIndex, PositiveVolumeIndexTrigger, PriceVolumeTrend, TradeVolumeIndex, ChaikinAD, ChaikinADZeroLine,
        MarketFacilitationIndex, MarketFacilitationIndexZeroLine, PeriodEMA4, PeriodEMA9, PeriodEMA18, PredictedLongEMA, PredictedLongSMA, PredictedMediumEMA,
        PredictedMediumSMA, PredictedShortEMA, PredictedShortSMA, DifSpringS, SpringS, PStrZeroLine, SpringM, MassIndexLowerLevel, PTSDiffZeroLine, PTMDiffZeroLine,
        PTLDiffZeroLine, PHighDiffZeroLine, PLowDiffZeroLine, WilliamsEMAI, WilliamsPSI, WilliamsPSIUpper, WilliamsPSILower, WilliamsOI,

        // View manager: price chart, crossover and trend index, fast and slow moving averages, stochastics and their moving averages
        Chart, Crossover, TrendIndex, PredictedFastMA, FastMA, FastMADifference, PredictedSlowMA, SlowMA, SlowMADifference, StochD,
        FtseMibStix, FtseMibStixEma, ToDStochK_EMA, ToD_k, RSStochK_EMA, RS_k, DStochK_EMA, D_k, SPStochD_SMA, SP_d, SPStochSD_SMA, SP_sd,
        // Grid: the weather and crop columns (FormGrid) and the extra price and volume columns (TabGridIndicator)
        RefET, Tbase, Tceiling, RawData, WFData, Forecast, YieldGapStat, YieldGapPct, PET, YieldGap, PETAnomaly, YieldGapAnomaly, Custom1, Custom2, Custom3,
        RelativeHumidity, WindSpeed, Sunshine, RecommendedOpen, RecommendedClose, FourPriceOpen, FourPriceClose, TradeStatistic, PriceChange, VolumeTop,
        VolumeWindow, Price, Percent, OpenInterestChange, CumulativeVolume, Attribute, AttributeChange,
        // the chart's (names only)
        ABSORPTION, Auxiliary1, Auxiliary2, Auxiliary3, BarHL, BarOC, Bases, BiasChart, BID_ASK_RATIO, BidAskTable,
        BluePlanet, BSQuotasTable, BSSummaryTable, BSSummaryTableNoDay, BUY_VOLUME, BuyerSellerStrength, BuySellChart,
        BwTable, CASHFLOW, CDOI_WC, CUMULATIVE_DELTA, Cumulative_Delta, CustomTrend, DealerTable, DELTA, DeltaSpline,
        DepositoryBSTable, EIND_LINE, EIND_LINE_BAND, EIND_LINE_BAND_PC, EIND_LINE_HEURE_DEPART,
        EIND_LINE_HEURE_DEPART_P_CENT, EIND_LINE_INTERPOLE, EIND_LINE_MER, EIND_LINE_QUANTI, EIND_LINE_QUANTI_PERSO,
        EIND_LINE_VENT_MER, EIND_LINE_VENT_PC, EMA, Exchangerate, ForeigherTable, FreeExchangerate,
        FutureProfitsAndLossesTable, HeikinAshi, HeikinAshiC, HIchart, Histogram, Histogram1, Histogram2,
        HistogramLine, HistogramLine2, HistogramLine3, HistogramLine4, IMBALANCE, irDGallon, irDMille, irFriday, irHDD,
        irHOpt, irLOpt, irMay, irNov, irU30, irWInv, KDChart, KLineChart, LeverageTable, MACDChart, MarketProfile,
        /// <summary>
        /// None is declared here among the chart names rather than first, so its ordinal is far
        /// from zero.
        /// </summary>
        MarketStrength, MED3, MovingAverage, Net_Volume, NoIndicator, None, OBVChart, OpenPxDiffTable, ORD_VOL,
        ORD_VOL_Average, PastPeakTroughBounds, PChannelLower, PChannelMiddle, PChannelUpper, Percent_Change,
        PercentDelta, PHighLong, PHighMiddle, PHighShort, PLowLong, PLowMiddle, PLowShort, Positives, PP,
        QualExchangeRate, QualExchangeRateAverage, QUANTITY, QuotasTable, Range_Fast, Range_Medium, Range_Slow,
        RateOfChangeSpline, RisTable, RM_JR, RocTable, Rolling1HourStrat, RP, RSIChart, SELL_VOLUME, SignalLine,
        SliceBSTable, Spacer, Spread, TailTable, TOTALBOUGHT, TotalBuySellRatio, TOTALSOLD, TRADE_COUNT, Trades_Fast,
        Trades_Medium, Trades_Slow, TYPICAL_PRICE, Volume_Fast, Volume_Medium, Volume_Slow, VWAP, WEIGHTED_PRICE,
        WilliamsChart, WinLossChart, Zero_Span, ZoomChart
    }

    /// <summary>
    /// TrendPrice is 0 and is the default unit.
    /// </summary>
    public enum EIndicatorUnit { TrendPrice, Price, PredictedNeuralIndex, PredictedDifference, MomentumVolume, Volume, TrendIndex, Trend, MomentumIndex, MomentumOscillator, VolatilityIndex, Volatility, StrengthIndex, Strength,
        // the chart's (names only)
        Analysis, Category, Default, EIndicatorUnit_MBar, EIndicatorUnit_Percent, EIndicatorUnit_Proba, Index,
        People, PriceRange
    }

    /// <summary>
    /// The ordinals are TRIAL 0, TRAIN 1 and TEST 2.
    /// </summary>
    public enum ELessonType { TRIAL, TRAIN, TEST }

    /// <summary>
    /// The enum has no Flags attribute, so Both is its own member (2). PrimaryMarket | Intermarkets
    /// is 0 | 1 = 1, which is Intermarkets, not Both.
    /// </summary>
    public enum EScope { PrimaryMarket, Intermarkets, Both }

    /// <summary>
    /// Ordinals run from None 0 through Finished 13, and Failed is 14, after Finished. A test such
    /// as stage &gt;= Finished therefore also matches Failed.
    /// </summary>
    public enum EStage { None, Scheduled, Facts, LoadData, CalcValues, CalcStats, OptInputs, OptNeurons, OptDataRange, OptAlgorithm, OptScaling, Train, Test, Finished, Failed }

    /// <summary>
    /// NextDay is 0 and None is last, so an unset field reads as NextDay.
    /// </summary>
    public enum ETrendStyle { NextDay, ShortTerm, MediumTerm, LongTerm, TripleCrossover, None }
    #endregion
    #region CategoryType
    /// <summary>
    /// The country and exchange variants are separate members, not flags combined with Stock, so
    /// AustraliaStock is not equal to Stock.
    /// </summary>
    public enum ECategoryType {
        /// <summary>
        /// None
        /// </summary>
        None,
        /// <summary>
        /// Type: Future
        /// </summary>
        Future,
        /// <summary>
        /// Type: Forex
        /// </summary>
        Forex,
        /// <summary>
        /// Type: ETF
        /// </summary>
        ETF,
        /// <summary>
        /// Type: Stock
        /// </summary>
        Stock,
        /// <summary>
        /// Type: Stock, Country: Australia
        /// </summary>
        AustraliaStock,
        /// <summary>
        /// Type: Stock, Country: Canada
        /// </summary>
        CanadaStock,
        /// <summary>
        /// Type: Fund, Country: Canada
        /// </summary>
        CanadaFund,
        /// <summary>
        /// Type: Stock, Country: India
        /// </summary>
        IndiaStock,
        /// <summary>
        /// Type: Stock, Country: UK
        /// </summary>
        UKStock,
        /// <summary>
        /// Type: Stock, Exchange: Eurex
        /// </summary>
        Eurex,
        /// <summary>
        /// Type: Stock, Exchange: Hong Kong
        /// </summary>
        HKG,
        /// <summary>
        /// Type: Stock, Exchange: ICE
        /// </summary>
        ICE,
    }
    #endregion
    #region Status
    /// <summary>
    /// The handler receives the exception object itself, not only its message.
    /// </summary>
    public delegate void Error(Exception ex);
    /// <summary>
    /// finished and success are separate flags, so a report can be finished without having
    /// succeeded. details is typed Object, so a handler must test or cast it, using eAction to know
    /// what to expect.
    /// </summary>
    public delegate void Progress(EAction eAction, bool finished, bool success, Object details, int progBar);
    /// <summary>
    /// Status and Warning have the same signature but are distinct delegate types. An instance of
    /// one cannot be assigned to a variable of the other without wrapping it.
    /// </summary>
    public delegate void Status(string text);
    public delegate void Warning(string text);
    #endregion
    /// <summary>
    /// byNone is 0, so an unset OrderType reads as byNone.
    /// </summary>
    public enum OrderType { byNone, byGuid, byToString }
    /// <summary>
    /// StartsWith is 0 and is the default search mode.
    /// </summary>
    public enum SearchBy { StartsWith, Contains, WholeWord, EndsWith }
    public enum SearchFor { Market, Symbol }
    #endregion
    #region Utility
    /// <summary>
    /// Both handler types receive the item that raised the event, so one handler can serve many
    /// items.
    /// </summary>
    public delegate void PriorityChangedHandler(IPrioritizable priorityChanged);
    public delegate void RemoveHandler(IPrioritizable remove);

    /// <summary>
    /// The property has both get and set, so code outside the implementing type can change the
    /// checked state.
    /// </summary>
    public interface ICheckable { bool IsChecked { get; set; } }

    /// <summary>
    /// A C# event can only be invoked from inside its declaring class. The public Raise methods let
    /// outside code fire OnPriorityChanged or OnRemove on an implementer.
    /// </summary>
    public interface IPrioritizable {
        event PriorityChangedHandler OnPriorityChanged;
        void RaisePriorityChanged();
        event RemoveHandler OnRemove;
        void RaiseRemove();
    }
    #endregion
    #region ViewerType
    /// <summary>
    /// Bars 0, CandleSticks 1 and None 2 come first, and the chart names start at Bar 3. Bar and
    /// Bars are therefore different values.
    /// </summary>
    public enum EBarStyle { Bars, CandleSticks, None,
        // the chart's (names only)
        Bar, Close, Cylinder, HeikinAshi, Line, Point, Pyramid, Rectangle
    }
    /// <summary>
    /// CreateView is 0 and is the default action.
    /// </summary>
    public enum EViewAction { CreateView, ReplaceContract, ReplaceAllContracts }
    /// <summary>
    /// All (3) sits among the concrete view types rather than at the end, so the members after it
    /// have ordinals above it.
    /// </summary>
    public enum EViewType { Chart, Report, Grid, All, LowsAndHighs, RawData, CropCoef,
        // the chart's (names only)
        SideBySide, Stacked
    }
    /// <summary>
    /// None is 0, so an unset line type reads as None.
    /// </summary>
    public enum LineType { None, Indicator, Fixed, Moveable }

    /// <summary>
    /// The ordinals are Value 0 and YesNo 1, so the default is Value.
    /// </summary>
    public enum EIndicatorValueType { Value, YesNo }
    #endregion
}
