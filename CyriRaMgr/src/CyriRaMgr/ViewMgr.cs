/*
 * Loads market views and manages their default settings through one shared ViewMgr instance.
 * LoadView builds a view for its contract in a fixed order. It finds the usable date range,
 * patches older contract records and makes sure the chart, report and grid indicator sets exist.
 * It then computes each indicator's market data, followed by derived averages and differences, and
 * finally fills the viewable data and fits each display. Chart, report and grid indicators of the
 * same type share one MarketFact object. The default view, chart, report and grid held in
 * Ado.Instance.Cache are both the source for resetting a view and the target when a view's
 * settings are saved as defaults, and views, contracts and indicators are locked while they
 * change, with nested calls re-entering locks the same thread already holds.
 */
namespace CyriRaMgr
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;

    using Licensing;
    using VPModel;
    using VPHelper;
    using VPAdo;
    using GaldaZa;

    /// <summary>
    /// Singleton: the constructor is protected and the only instance is created once in the static
    /// field below, so callers go through Instance.
    /// </summary>
    public class ViewMgr
    {
        protected ViewMgr()
        {
        }
        static private ViewMgr instance_ = new ViewMgr ();
        static public ViewMgr Instance
        {
           get { return instance_; }
        }

        #region Properties
        /// <summary>
        /// Minimum that the period count in GetBeginAndEnd must exceed; with 5, a contract needs at
        /// least 6 periods for LoadView to go on.
        /// </summary>
        public int RequiredPeriods
        {
            get { return 5; }
        }
        #endregion // Properties
        #region Methods
        #region Initialize
        /// <summary>
        /// Empty body: calling it changes no state.
        /// </summary>
        internal void Initialize()
        {
        }
        #endregion Initialize
        public void Cleanup()
        {
        }
        /// <summary>
        /// Loads a view's data for its contract while holding the contract's lock, so other work
        /// that locks the same contract waits. The steps run in this order: date range, contract
        /// checks, patching older records, indicator creation, base indicator data, averages built
        /// on that data, differences, viewable data, then display fitting. Any failure is raised as
        /// VPException and leaves the view part-way loaded; IsDirty is cleared only when every step
        /// succeeds. The worker is used only for the first progress message.
        /// </summary>
        internal void LoadView(View view ,BackgroundWorker worker)
        {
            Contract contract = view.Contract;
            lock (contract)
            {
                // ------------------------------------
                // Update worker: Now initializing view
                // ------------------------------------
                worker.ReportProgress(-2, String.Format(ManagerResources.ViewMgrLoading, view.Contract.Market.Name));
                
                DateTime begin;
                DateTime end;
                DateTime dataBegin;
                DateTime dataEnd;
                // On failure the indicator sets are still populated, so the view has its chart,
                // report and grid indicators. The load then stops with an exception naming the
                // market and contract.
                if (!GetBeginAndEnd(view.Contract, out begin, out end, out dataBegin, out dataEnd))
                {
                    Instance.PopulateIndicators(view, true);
                    Exception inner = new VPException(String.Format(ManagerResources.ViewMgrLoadView));
                    throw new VPException(String.Format(ManagerResources.ViewMgrLoadView2, view.Contract.Market.Name, view.Contract.Name), inner);
                }

                // The configured begin date, parsed in the invariant culture, can only move the
                // start later. A setting of 2010-01-01 with data from 2012-03-05 gives DataFrom
                // 2012-03-05, while a setting of 2013-01-01 gives 2013-01-01. An empty setting
                // becomes DateTime.MinValue, so the data start wins.
                string beginDate = AppMgr.VPProperties.DataBeginDate;
                DateTime calcBegin = string.IsNullOrEmpty(beginDate) ? DateTime.MinValue : DateTime.Parse(beginDate, CultureInfo.InvariantCulture);
                view.DataFrom = calcBegin > dataBegin ? calcBegin : dataBegin;
                view.DataTo = dataEnd;
                // A contract Id of 0 is treated as no contract defined.
                if (view.Contract.Id == 0L)
                {
                    throw new VPException(AppMgr.GetText(TextTag.ContractNoneDefined));
                }

                view.MarketId = view.Contract.MarketId;
                view.DeliveryDate = view.Contract.DeliveryDate;
                view.Currency = view.Contract.Market.ContractCurrency;
                // A contract without any data records cannot be loaded.
                if (view.Contract.ContractDatas.Count == 0)
                {
                    throw new VPException(AppMgr.GetText(TextTag.ContractUnitSizeInValid));
                }

                // Walks backwards one day at a time from the date DecreaseDate gives for DataFrom
                // and 2, stopping once the date is no longer after begin. Holidays and days
                // without a record are skipped. Each record found after the first takes the
                // unadjusted settle (also as its close), Expire, Rollover and Follower of the
                // later record met before it. Because each copy comes from an already copied
                // record, all of them end up with the first record's values. Example: records with
                // settles 10, 11, 12 met in that order all end with settle and close 10.
                DateTime dt = Utility.DecreaseDate(view.DataFrom, 2);
                ContractData prevData = null;
                for (; dt > begin; dt = dt - TimeSpan.FromDays(1.0))
                {
                    if (Utility.IsHoliday(dt))
                    {
                        continue;
                    }
                    // The lookup by date gives null when no record exists for that day, so the as
                    // cast and the null test skip the day.
                    ContractData data = view.Contract.ContractDatas[dt] as ContractData;
                    if (data == null)
                    {
                        continue;
                    }
                    if (prevData != null)
                    {
                        data.ClosePrice = prevData.SettleNotAdjusted;
                        data.SettleNotAdjusted = prevData.SettleNotAdjusted;
                        data.Expire = prevData.Expire;
                        data.Rollover = prevData.Rollover;
                        data.Follower = prevData.Follower;
                    }
                    prevData = data;
                }

                // The indicator sets must exist and carry the preferred defaults before any
                // indicator data is computed.
                Instance.CreateIndicatorsNSetToDefault(view);
                // First pass: indicators with a formula get market data computed from DataFrom to
                // one day past DataTo, so DataTo itself is included, with the prior periods the
                // formula needs. Indicators without a formula get an empty MarketFact. An
                // unlicensed indicator with a formula keeps whatever MarketFact it had.
                foreach (ChartIndicator chartIndicator in view.Chart.ChartIndicators.Values)
                {
                    if (chartIndicator.Indicator.Formula.Length != 0)
                    {
                        if (AppMgr.IsIndicatorGroupLicensed(chartIndicator.Indicator.GroupType, false))
                        {
                            chartIndicator.MarketFact = VPHelper.Helper.ComputeMarketFact (view.DataFrom, view.DataTo.AddDays(1), view.Contract, chartIndicator.Indicator.Formula, chartIndicator.Indicator.ViewablePriorPeriodsRequired());
                            // Hands the same MarketFact object to the grid and report indicators
                            // of this type.
                            ShareMarketFact(view, chartIndicator);
                        }
                    }
                    else
                    {
                        chartIndicator.MarketFact = new VPModel.MarketFact();
                    }
                }
                // Second pass: these averages are built from another indicator's MarketFact, so
                // they must run after the first pass has filled their sources. For example,
                // FtseMibStix becomes a 9-period EMA of FtseMibStixEma, and SPStochD_SMA a
                // 20-period simple average of SP_d. Each source type must be present in the
                // chart's indicators.
                foreach (ChartIndicator chartIndicator in view.Chart.ChartIndicators.Values)
                {
                    if (AppMgr.IsIndicatorGroupLicensed(chartIndicator.Indicator.GroupType, false))
                    {
                        switch (chartIndicator.Indicator.IndicatorType)
                        {
                            case EIndicatorType.FtseMibStix:
                                SetMovingAverage(view, chartIndicator, EIndicatorType.FtseMibStixEma, 9);
                                break;
                            case EIndicatorType.ToDStochK_EMA:
                                SetMovingAverage(view, chartIndicator, EIndicatorType.ToD_k, 7);
                                break;
                            case EIndicatorType.RSStochK_EMA:
                                SetMovingAverage(view, chartIndicator, EIndicatorType.RS_k, 14);
                                break;
                            case EIndicatorType.DStochK_EMA:
                                SetMovingAverage(view, chartIndicator, EIndicatorType.D_k, 12);
                                break;
                            case EIndicatorType.SPStochD_SMA:
                                SetMovingAverage(view, chartIndicator, EIndicatorType.SP_d, 20, EMAType.SMA);
                                break;
                            case EIndicatorType.SPStochSD_SMA:
                                SetMovingAverage(view, chartIndicator, EIndicatorType.SP_sd, 20, EMAType.SMA);
                                break;
                        }
                    }
                }
                // Difference indicators need both the predicted and the actual data produced by
                // the passes above.
                CommitChartIndicatorData(view);

                // Fill in
                SortedList<DateTime, ContractData> content = view.ViewableData;
                lock (content)
                {
                    view.ViewableData.Clear();

                    dt = view.DataFrom; // Start from begin.
                    // Both ends are inclusive; substitute records are left out, so some days can
                    // be absent from the list.
                    for (; dt <= view.DataTo; dt = dt + TimeSpan.FromDays(1.0))
                    {
                        ContractData data = view.Contract.ContractDatas[dt] as ContractData;
                        if (data != null)
                        {
                            if (!data.IsSubstitute)
                            {
                                view.ViewableData.Add(dt, data);
                            }
                        }
                    }
                }

                // Having only substitute records, or none in range, counts as nothing to display.
                if (view.ViewableData.Count <= 0)
                {
                    throw new VPException(String.Format(ManagerResources.ViewMgrLoadViewNoDataToDisp, view.Contract.Market.Name, view.Contract.Name));
                }
                // SortedList keys are in ascending order, so these are the first and last
                // displayed dates.
                view.DataBegin = view.ViewableData.Keys[0];
                view.DataEnd = view.ViewableData.Keys[view.ViewableData.Count - 1];
                // Each display first applies its range around the current date, then the chart
                // zoom is set. Only displays whose Days is still 0 then get a day count from their
                // own DataFrom and DataTo.
                SmartAutoFit(view.Chart, view.DataFrom, view.DataTo);
                SmartAutoFit(view.Report, view.DataFrom, view.DataTo);
                SmartAutoFit(view.Grid, view.DataFrom, view.DataTo);
                view.Chart.SetZoomForDisplayRange();
                FitVisibleDays(view.Chart);
                FitVisibleDays(view.Report);
                FitVisibleDays(view.Grid);
                view.IsDirty = false;
            }
        }
        /// <summary>
        /// Acts only on a chart with no indicators, so a view that already has indicators keeps its
        /// settings. It adds the indicator sets with parent ids set, then copies the cached default
        /// view and all its indicator defaults. If that copy fails, the error has already been
        /// reported and the load is stopped with an exception.
        /// </summary>
        public void CreateIndicatorsNSetToDefault(View view)
        {
            if (view.Chart.ChartIndicators.Count == 0)
            {
                PopulateIndicators(view, true);
                if (!CreateViewFromPreferences(view))
                {
                    throw new VPException(ManagerResources.ViewMgrSetToDefault);
                }
            }
        }

        /// <summary>
        /// Takes the view's lock with Monitor.Enter and the lockTaken flag, as a lock statement
        /// does, and releases it only if it was taken. Enabled decides whether new indicators get
        /// their parent's Id.
        /// </summary>
        internal void PopulateIndicators(View view,bool Enabled){
            View ParamView = view;
            bool lockTaken = false;
            try{
                System.Threading.Monitor.Enter(ParamView, ref lockTaken);
                PopulateNotLockViewIndicators(view,Enabled);
            }
            finally{
                if (lockTaken)
                    System.Threading.Monitor.Exit(ParamView);
            }
        }
        /// <summary>
        /// Switches the cached default view to the given type and resets only that part to factory
        /// settings; whether the reset succeeded is not returned.
        /// </summary>
        public void ResetDefault(EViewType currentViewType)
        {
            Ado.Instance.Cache.DefaultView.CurrentViewType = currentViewType;
            SetViewToFactory(Ado.Instance.Cache.DefaultView);
        }
        /// <summary>
        /// Resets the part of the view named by CurrentViewType to factory settings, then
        /// re-initializes that part's indicators. The view is marked dirty first, and CurrentDate
        /// moves to the last viewable date when there is one. Any exception is reported through
        /// SafeFireError and turned into a false result rather than thrown.
        /// </summary>
        public bool SetViewToFactory(View view)
        {
            bool set = false;
            try
            {
                View LockParam = view;
                bool lockTaken = false;
                try
                {
                    System.Threading.Monitor.Enter(LockParam, ref lockTaken);
                    view.IsDirty = true;

                    if (view.ViewableData.Count > 0)
                    {
                        view.CurrentDate = view.ViewableData.Keys[view.ViewableData.Count - 1];
                    }
                    switch(view.CurrentViewType)
                    {
                        case VPModel.EViewType.Chart:
                            view.Chart.SetToFactory();
                            break;
                        case VPModel.EViewType.Report:
                            view.Report.SetToFactory();
                            break;
                        case VPModel.EViewType.Grid:
                            view.Grid.SetToFactory();
                            break;
                    }
                    UpdateChartRelevantProperties (view);
                    set = true;
                }
                finally
                {
                    if (lockTaken)
                    {
                        System.Threading.Monitor.Exit(LockParam);
                    }
                }
            }
            catch (Exception ex)
            {
                AppMgr.Instance.SafeFireError(new VPException(ManagerResources.ViewMgrResetDefaults , ex));
                set = false;
            }
            return set;
        }

        /// <summary>
        /// Re-initializes every chart, report and grid indicator, unlike
        /// UpdateChartRelevantProperties, which handles only the current type.
        /// </summary>
        internal void ResetIndicators(View view)
        {
            lock (view)
            {
                foreach(ChartIndicator chartIndicator in view.Chart.ChartIndicators.Values)
                    InitializeChartIndicatorValues(chartIndicator);
                foreach(ReportIndicator reportIndicator in view.Report.ReportIndicators.Values)
                    InitializeReportIndicatorValues(reportIndicator);
                foreach(GridIndicator gridIndicator in view.Grid.GridIndicators.Values)
                    InitializeGridIndicatorValues(gridIndicator);
            }
        }

        /// <summary>
        /// Adds indicators the cached default view lacks, without setting parent ids, then saves
        /// that view with true passed to SaveDefaultView.
        /// </summary>
        public void PopulateAndSetDefaultIndicators()
        {
            View view = Ado.Instance.Cache.DefaultView;
            PopulateIndicators(view, false);
            Ado.Instance.Cache.SaveDefaultView(true);
        }
        /// <summary>
        /// Copies the cached default settings of the current part into the view under the view's
        /// lock. IsDirty is set whatever the call returned, since CreateFactoryDefaultView reports
        /// and catches its own errors.
        /// </summary>
        public bool ResetViewToDefaults(View view)
        {
            bool created = false;
            View LockView = view;
            bool lockTaken1 = false;
            try
            {
                System.Threading.Monitor.Enter(LockView, ref lockTaken1);
                created = CreateFactoryDefaultView(view);
                view.IsDirty = true;
            }
            finally
            {
                if (lockTaken1)
                {
                    System.Threading.Monitor.Exit(LockView);
                }
            }
            return created;
        }
        /// <summary>
        /// Stores the current part of the given view as the cached default. The lock is taken on
        /// the default view, not the given one, and the helper methods lock the default view again,
        /// which the same thread may do.
        /// </summary>
        public void SetViewAsDefaults(View view)
        {
            View defaultView = Ado.Instance.Cache.DefaultView;
            View LockDefaultView= defaultView;
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(LockDefaultView, ref lockTaken);
                defaultView.IsDirty = true;
                switch (view.CurrentViewType)
                {
                    case EViewType.Chart:
                        SetChartDefault(view);
                        break;
                    case EViewType.Report:
                        SetReportDefault(view);
                        break;
                    case EViewType.Grid:
                        SetGridDefault(view);
                        break;
                }
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(LockDefaultView);
                }
            }
        }
        /// <summary>
        /// Only contracts that are neither cash nor continuous and belong to a futures market are
        /// rolled, by looking up the market's current contract as of this contract's OldestData.
        /// That contract is returned only when its OldestData is strictly later; an equal or
        /// earlier date, or no contract found, gives null.
        /// </summary>
        public Contract RolloverContract(Contract contract)
        {
            Contract rollovered = null;
            if (!contract.IsCash() && !contract.IsContinuous() && contract.Market.IsFuture)
            {
                rollovered = AppMgr.Instance.GetCurrentContract(contract.Market, contract.OldestData);
            }
            if (rollovered == null)
            {
                return null;
            }
            if (rollovered.OldestData <= contract.OldestData)
            {
                return null;
            }
            return rollovered;
        }
        /// <summary>
        /// Finds the load range under the contract's lock. begin starts at the configured begin
        /// date (MinValue when empty), and LoadContracts may change it and gives end. A begin of
        /// DateTime.MaxValue means nothing to load: the data dates stay MinValue and false is
        /// returned. Otherwise AdjustDates gives the data range and a count that must exceed
        /// RequiredPeriods, so a count of 5 fails and 6 passes.
        /// </summary>
        private bool GetBeginAndEnd(Contract contract, out DateTime begin, out DateTime end, out DateTime beginDataDate, out DateTime dataEnd)
        {
            bool enoughPeriods = false;
            beginDataDate = DateTime.MinValue;
            dataEnd = DateTime.MinValue;
            Contract LockParam = contract;
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(LockParam, ref lockTaken);
                string beginDate = AppMgr.VPProperties.DataBeginDate;
                DateTime beginDateTime = string.IsNullOrEmpty(beginDate) ? DateTime.MinValue : DateTime.Parse(beginDate, CultureInfo.InvariantCulture);
                begin = beginDateTime;
                Helper.LoadContracts(contract, ref begin, out end);
                if (begin != DateTime.MaxValue)
                {
                    enoughPeriods = Helper.AdjustDates (begin, end, GaldaZa.Constants.ChainCountOne * 2, 0, out beginDataDate, out dataEnd) > RequiredPeriods;
                }
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(LockParam);
                }
            }
            return enoughPeriods;
        }
        /// <summary>
        /// Replaces the indicator's MarketFact with a moving average of the source indicator's data
        /// and shares it with the grid and report. The source is looked up by type and must be in
        /// the chart's indicators; maType defaults to EMA.
        /// </summary>
        private void SetMovingAverage(View view, ChartIndicator chartIndicator, EIndicatorType sourceType, int period, EMAType maType = EMAType.EMA)
        {
            ChartIndicator MA_Spot = view.Chart.ChartIndicators[sourceType];
            chartIndicator.MarketFact = AddMA (view, MA_Spot.MarketFact, period, maType);
            ShareMarketFact(view, chartIndicator);
        }
        private void ShareMarketFact(View view, ChartIndicator chartIndicator)
        {
            EIndicatorType indicatorType = chartIndicator.Indicator.IndicatorType;
            view.Grid.GridIndicators[indicatorType].MarketFact = chartIndicator.MarketFact;
            view.Report.ReportIndicators[indicatorType].MarketFact = chartIndicator.MarketFact;
        }
        /// <summary>
        /// Sets a day count only when none is set yet. Example: DataFrom on the 1st and DataTo on
        /// the 10th span 9 days, so Days becomes 10; Math.Abs keeps the count positive if the dates
        /// are reversed.
        /// </summary>
        private void FitVisibleDays(ViewBase viewBase)
        {
            if (viewBase.Days == 0)
            {
                TimeSpan ts = viewBase.DataTo - viewBase.DataFrom;
                viewBase.Days = Math.Abs(ts.Days) + 1;
            }
        }
        /// <summary>
        /// Each call pairs a predicted indicator with its actual one; pairs whose difference
        /// indicator is absent are skipped.
        /// </summary>
        private void CommitChartIndicatorData(View view)
        {
            ComputeDifference(view, EIndicatorType.PredictedFastMA, EIndicatorType.FastMA, EIndicatorType.FastMADifference);
            ComputeDifference(view, EIndicatorType.PredictedSlowMA, EIndicatorType.SlowMA, EIndicatorType.SlowMADifference);
            ComputeDifference(view, EIndicatorType.PTrendL, EIndicatorType.TrendL, EIndicatorType.DifPTrendL);
            ComputeDifference(view, EIndicatorType.PTrendS, EIndicatorType.TrendS, EIndicatorType.DifPTrendS);
            ComputeDifference(view, EIndicatorType.PTrendM, EIndicatorType.TrendM, EIndicatorType.DifPTrendM);
        }
        /// <summary>
        /// Returns early when the difference indicator is not in the chart; otherwise the predicted
        /// and actual ones must exist too. The difference gets a fresh MarketFact, filled from
        /// DataFrom to one day after DataTo, and that object is shared with the grid and report
        /// indicators.
        /// </summary>
        private void ComputeDifference(View view, EIndicatorType predictedType, EIndicatorType actualType, EIndicatorType differenceType)
        {
            if (!view.Chart.ChartIndicators.ContainsKey(differenceType))
            {
                return;
            }
            ChartIndicator predicted = view.Chart.ChartIndicators[predictedType];
            ChartIndicator actual = view.Chart.ChartIndicators[actualType];
            ChartIndicator difference = view.Chart.ChartIndicators[differenceType];
            difference.MarketFact = new VPModel.MarketFact();
            WelleDex.Staff.Instance.ComputeDifference(view.Contract, actual, predicted, difference, view.DataFrom, view.DataTo.AddDays(1));
            view.Grid.GridIndicators[differenceType].MarketFact = difference.MarketFact;
            view.Report.ReportIndicators[differenceType].MarketFact = difference.MarketFact;
        }
        /// <summary>
        /// Unless the range is Custom, CurrentDate moves to the contract's expire date, or to
        /// DataTo when the expire date is MinValue. The display then applies its range.
        /// </summary>
        private void SmartAutoFit(ViewBase viewBase, DateTime begin, DateTime end)
        {
            View view = viewBase.View;
            if (view.DisplayRange != EDisplayRange.Custom)
            {
                if (view.Contract != null)
                {
                    view.CurrentDate = (DateTime.MinValue == view.Contract.ExpireDate) ? view.DataTo : view.Contract.ExpireDate;
                }
            }
            viewBase.ApplyDisplayRange();
        }
        /// <summary>
        /// Re-initializes only the indicators of the part named by CurrentViewType.
        /// </summary>
        private void UpdateChartRelevantProperties(View view)
        {
            lock (view)
            {
                switch (view.CurrentViewType)
                {
                    case VPModel.EViewType.Chart:
                        foreach (ChartIndicator chartIndicator in view.Chart.ChartIndicators.Values)
                            InitializeChartIndicatorValues(chartIndicator);
                        break;
                    case VPModel.EViewType.Report:
                        foreach (ReportIndicator reportIndicator in view.Report.ReportIndicators.Values)
                            InitializeReportIndicatorValues(reportIndicator);
                        break;
                    case VPModel.EViewType.Grid:
                        foreach (GridIndicator gridIndicator in view.Grid.GridIndicators.Values)
                            InitializeGridIndicatorValues(gridIndicator);
                        break;
                }
            }
        }
        /// <summary>
        /// Copies the cached default chart, report or grid into the view, for the current type
        /// only, then applies the matching indicator defaults. Errors are reported with
        /// SafeFireError and give false.
        /// </summary>
        private bool CreateFactoryDefaultView(View view)
        {
            bool created = false;
            try
            {
                View LockParam = view;
                bool lockTaken = false;
                try
                {
                    System.Threading.Monitor.Enter(LockParam, ref lockTaken);
                    switch (view.CurrentViewType)
                    {
                        case VPModel.EViewType.Chart:
                            view.Chart.SetChart(Ado.Instance.Cache.DefaultChart);
                            break;
                        case VPModel.EViewType.Report:
                            view.Report.SetReport(Ado.Instance.Cache.DefaultReport);
                            break;
                        case VPModel.EViewType.Grid:
                            view.Grid.SetGrid(Ado.Instance.Cache.DefaultGrid);
                            break;
                    }
                    ApplyDefaultIndicators(view);
                    created = true;
                }
                finally
                {
                    if (lockTaken)
                    {
                        System.Threading.Monitor.Exit(LockParam);
                    }
                }
            }
            catch (Exception ex)
            {
                AppMgr.Instance.SafeFireError(new VPException(ManagerResources.ViewMgrResetDefaults, ex));
                created = false;
            }
            return created;
        }
        /// <summary>
        /// Copies the whole cached default view, then the defaults of all three indicator sets.
        /// Errors are reported and give false, and the lock is released as the exception leaves the
        /// lock block.
        /// </summary>
        private bool CreateViewFromPreferences(View view)
        {
            try
            {
                lock (view)
                {
                    view.SetView(Ado.Instance.Cache.DefaultView);
                    ApplyAllDefaultIndicators(view);
                    return true;
                }
            }
            catch (Exception ex)
            {
                AppMgr.Instance.SafeFireError(new VPException(ManagerResources.ViewMgrResetDefaults, ex));
                return false;
            }
        }
        /// <summary>
        /// Takes color, line type and width from the indicator definition and hides the indicator.
        /// Crossover, TrendIndex, PredictedSlowMA and SlowMA are the exceptions and start visible.
        /// Every chart indicator starts shown in the legend.
        /// </summary>
        private void InitializeChartIndicatorValues(ChartIndicator chartIndicator)
        {
            lock (chartIndicator)
            {
                chartIndicator.Color = chartIndicator.Indicator.Color;
                chartIndicator.LineType = chartIndicator.Indicator.LineType;
                chartIndicator.LineWidth = chartIndicator.Indicator.LineWidth;
                chartIndicator.IsVisible = false;
                chartIndicator.ShowInLegend = true;
                switch (chartIndicator.Indicator.IndicatorType)
                {
                    case EIndicatorType.Crossover:
                    case EIndicatorType.TrendIndex:
                    case EIndicatorType.PredictedSlowMA:
                    case EIndicatorType.SlowMA:
                        chartIndicator.IsVisible = true;
                        break;
                }
            }
        }
        /// <summary>
        /// Empty body, so report indicators keep the values they already have.
        /// </summary>
        private void InitializeReportIndicatorValues(ReportIndicator reportIndicator)
        {
        }
        /// <summary>
        /// Takes name and ordinal from the definition, hides the column and sets its width to 0;
        /// the listed types start visible.
        /// </summary>
        private void InitializeGridIndicatorValues(GridIndicator gridIndicator)
        {
            lock (gridIndicator)
            {
                gridIndicator.Name = gridIndicator.Indicator.Name;
                gridIndicator.Ordinal = gridIndicator.Indicator.Ordinal;
                gridIndicator.IsVisible = false;
                gridIndicator.ColumnWidth = 0;
                switch (gridIndicator.Indicator.IndicatorType)
                {
                    case EIndicatorType.Date:
                    case EIndicatorType.PHigh:
                    case EIndicatorType.PLow:
                    case EIndicatorType.PTrendS:
                    case EIndicatorType.PTrendM:
                    case EIndicatorType.PIndex:
                    case EIndicatorType.TrendS:
                    case EIndicatorType.TrendM:
                    case EIndicatorType.TrendIndex:
                    case EIndicatorType.PredictedFastMA:
                    case EIndicatorType.PredictedSlowMA:
                    case EIndicatorType.PTrendL:
                    case EIndicatorType.FastMA:
                    case EIndicatorType.SlowMA:
                    case EIndicatorType.TrendL:
                    case EIndicatorType.StochasticOscillator:
                    case EIndicatorType.StochD:
                    case EIndicatorType.StochasticOscillatorSDS:
                        gridIndicator.IsVisible = true;
                        break;
                }
            }
        }
        /// <summary>
        /// Applies defaults only for the part named by CurrentViewType.
        /// </summary>
        private void ApplyDefaultIndicators(View view)
        {
            lock (view)
            {
                switch (view.CurrentViewType)
                {
                    case EViewType.Chart:
                        ApplyChartDefault(view);
                        break;
                    case EViewType.Report:
                        ApplyReportDefault(view);
                        break;
                    case EViewType.Grid:
                        ApplyGridDefault(view);
                        break;
                }
            }
        }
        /// <summary>
        /// Applies chart, report and grid defaults in turn; each helper locks the view again, which
        /// Monitor allows on the same thread.
        /// </summary>
        private void ApplyAllDefaultIndicators(View view)
        {
            lock (view)
            {
                ApplyChartDefault(view);
                ApplyReportDefault(view);
                ApplyGridDefault(view);
            }
        }
        /// <summary>
        /// Each chart indicator that has a counterpart in the cached default chart gets that
        /// default applied. The Chart indicator keeps its previous visibility when the contract is
        /// not an intraday view, and Volume keeps it when the contract has volume; otherwise the
        /// default's visibility stays. Example: a visible Volume indicator over a hidden default
        /// stays visible on a contract with volume but becomes hidden on one without.
        /// </summary>
        private void ApplyChartDefault(View view)
        {
            lock (view)
            {
                Chart defaultChart = Ado.Instance.Cache.DefaultChart;
                foreach (ChartIndicator chartIndicator in view.Chart.ChartIndicators.Values)
                {
                    EIndicatorType indicatorType = chartIndicator.Indicator.IndicatorType;
                    if (defaultChart.ChartIndicators.ContainsKey(indicatorType))
                    {
                        ChartIndicator chartIndicatorBase = defaultChart.ChartIndicators[indicatorType];
                        bool enabled = chartIndicator.IsVisible;
                        bool enabledAux = false;
                        ChartIndicator.Apply(chartIndicatorBase, chartIndicator);
                        if (indicatorType == EIndicatorType.Chart)
                        {
                            enabledAux = !view.Contract.IsIntradayView;
                        }
                        else if (indicatorType == EIndicatorType.Volume)
                        {
                            enabledAux = view.Contract.HasVolume;
                        }
                        if (enabledAux)
                        {
                            chartIndicator.IsVisible = enabled;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Applies default settings to report indicators that have a counterpart; there is no
        /// visibility rule here.
        /// </summary>
        private void ApplyReportDefault(View view)
        {
            lock (view)
            {
                Report defaultReport = Ado.Instance.Cache.DefaultReport;
                foreach (ReportIndicator reportIndicator in view.Report.ReportIndicators.Values)
                {
                    EIndicatorType indicatorType = reportIndicator.Indicator.IndicatorType;
                    if (defaultReport.ReportIndicators.ContainsKey(indicatorType))
                    {
                        ReportIndicator.Apply(defaultReport.ReportIndicators[indicatorType], reportIndicator);
                    }
                }
            }
        }
        /// <summary>
        /// Same rules as ApplyChartDefault: Chart and Volume grid columns keep their previous
        /// visibility when the contract is not intraday or has volume, respectively.
        /// </summary>
        private void ApplyGridDefault(View view)
        {
            lock (view)
            {
                Grid defaultGrid = Ado.Instance.Cache.DefaultGrid;
                foreach (GridIndicator gridIndicator in view.Grid.GridIndicators.Values)
                {
                    EIndicatorType indicatorType = gridIndicator.Indicator.IndicatorType;
                    if (defaultGrid.GridIndicators.ContainsKey(indicatorType))
                    {
                        GridIndicator gridIndicatorBase = defaultGrid.GridIndicators[indicatorType];
                        bool enabled = gridIndicator.IsVisible;
                        bool enabledAux = false;
                        GridIndicator.Apply(gridIndicatorBase, gridIndicator);
                        if (indicatorType == EIndicatorType.Chart)
                        {
                            enabledAux = !view.Contract.IsIntradayView;
                        }
                        else if (indicatorType == EIndicatorType.Volume)
                        {
                            enabledAux = view.Contract.HasVolume;
                        }
                        if (enabledAux)
                        {
                            gridIndicator.IsVisible = enabled;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Copies the input MarketFact into the Temp4 slot of the contract data from DataFrom to
        /// DataTo, averages it over period into Temp5, and reads Temp5 back into a new MarketFact.
        /// These slots are working storage on the contract's data, so averages computed at the same
        /// time on one contract would overwrite each other; LoadView calls this while holding the
        /// contract lock. An unknown type throws.
        /// </summary>
        private MarketFact AddMA (View view, MarketFact input, int period, EMAType MAType)
        {
            WelleDex.Staff.Instance.MFtoCD (input, view.Contract, ECDProp.Temp4, view.DataFrom, view.DataTo);
            switch (MAType)
            {
                case EMAType.SMA:
                    WelleDex.FastMath.Sma(ECDProp.Temp4, 0, period, ECDProp.Temp5, view.DataFrom, view.DataTo, view.Contract);
                    break;
                case EMAType.EMA:
                    WelleDex.FastMath.Ema(ECDProp.Temp4, 0, period, ECDProp.Temp5, view.DataFrom, view.DataTo, view.Contract);
                    break;
                // None skips the averaging step.
                case EMAType.None:
                    break;
                default:
                    throw new VPException(string.Format(ManagerResources.ViewMgrUnknownMAType, MAType.ToString()), VPException.CODE());
            }
            MarketFact marketFact = new VPModel.MarketFact();
            WelleDex.Staff.Instance.CDtoMF(view.Contract, ECDProp.Temp5, marketFact, view.DataFrom, view.DataTo);
            return marketFact;
        }

        /// <summary>
        /// Adds a chart, report and grid indicator for each allowed indicator type the view lacks,
        /// in ordinal order, and leaves existing entries untouched. Allowed indicators are keyed by
        /// Ordinal, so two with the same ordinal make SortedList.Add throw. SetEnable decides only
        /// whether the parent Id is copied; the parent reference is always set.
        /// </summary>
        private void PopulateNotLockViewIndicators(View view, bool SetEnable)
        {
            SortedList<int, VPModel.Indicator> indicators = new SortedList<int,VPModel.Indicator>();
            foreach (VPModel.Indicator indicator in Ado.Instance.Cache.Indicators.Values)
            {
                if (indicator.IsAllowed)
                {
                    indicators.Add(indicator.Ordinal, indicator);
                }
            }

            // Id starts at the highest grid ordinal already used, or at -1 for an empty grid.
            int Id = -1;
            foreach (GridIndicator gridIndicator in view.Grid.GridIndicators.Values)
            {
                if (gridIndicator.Ordinal > Id)
                    Id = gridIndicator.Ordinal;
            }
            foreach (VPModel.Indicator DSIndicator in indicators.Values)
            {
                if (DSIndicator.IsAllowed)
                {
                    if (!view.Chart.ChartIndicators.ContainsKey(DSIndicator.IndicatorType))
                    {
                        ChartIndicator chartIndicator = new ChartIndicator();
                        if (SetEnable)
                        {
                            chartIndicator.ChartId = view.Chart.Id;
                        }
                        chartIndicator.Chart = view.Chart;
                        chartIndicator.IndicatorId = DSIndicator.Id;
                        chartIndicator.Indicator = DSIndicator;
                        InitializeChartIndicatorValues(chartIndicator);

                        view.Chart.ChartIndicators.Add(DSIndicator.IndicatorType, chartIndicator);
                    }
                    if (!view.Report.ReportIndicators.ContainsKey(DSIndicator.IndicatorType))
                    {
                        ReportIndicator reportIndicator = new ReportIndicator();
                        if (SetEnable)
                        {
                            reportIndicator.ReportId = view.Report.Id;
                        }
                        reportIndicator.Report = view.Report;
                        reportIndicator.IndicatorId = DSIndicator.Id;
                        reportIndicator.Indicator = DSIndicator;
                        InitializeReportIndicatorValues(reportIndicator);

                        view.Report.ReportIndicators.Add(DSIndicator.IndicatorType, reportIndicator);
                    }
                    if (!view.Grid.GridIndicators.ContainsKey(DSIndicator.IndicatorType))
                    {
                        GridIndicator gridIndicator = new GridIndicator();
                        if (SetEnable)
                        {
                            gridIndicator.GridId = view.Grid.Id;
                        }
                        gridIndicator.Grid = view.Grid;
                        gridIndicator.IndicatorId = DSIndicator.Id;
                        gridIndicator.Indicator = DSIndicator;
                        InitializeGridIndicatorValues(gridIndicator);
                        // Overrides the ordinal taken from the definition so new grid columns are
                        // numbered after the existing ones. Existing ordinals 0 to 4 give the new
                        // columns 5, 6 and so on, and an empty grid starts at 0.
                        gridIndicator.Ordinal = ++Id;

                        view.Grid.GridIndicators.Add(DSIndicator.IndicatorType, gridIndicator);
                    }
                }
            }
        }
        /// <summary>
        /// Copies the view's chart into the cached default chart and clears its Id, so the default
        /// is not tied to the view's chart.
        /// </summary>
        private void SetChartDefault(View view)
        {
            View defaultView = Ado.Instance.Cache.DefaultView;
            lock (defaultView)
            {
                Ado.Instance.Cache.DefaultChart.SetChart(view.Chart);
                Ado.Instance.Cache.DefaultChart.Id = Guid.Empty;
                // The view's indicator of the same type, which must exist, is copied into each
                // default chart indicator. The default keeps its own Id and is detached from any
                // chart and market data. Visibility comes from the view, except that Chart keeps
                // the default's previous visibility when the view's contract is not intraday, and
                // Volume when the contract has volume. The contract is read through the view
                // indicator's MarketFact, so that indicator needs one.
                foreach (ChartIndicator chartIndicatorBase in Ado.Instance.Cache.DefaultChartIndicators.Values)
                {
                    Guid indicatorId = chartIndicatorBase.Id;
                    bool enabled = chartIndicatorBase.IsVisible;
                    bool enabledAux = false;
                    ChartIndicator chartIndicator = view.Chart.ChartIndicators[chartIndicatorBase.Indicator.IndicatorType];
                    ChartIndicator.Copy(chartIndicator, chartIndicatorBase);
                    chartIndicatorBase.Id = indicatorId;
                    chartIndicatorBase.ChartId = Guid.Empty;
                    chartIndicatorBase.Chart = null;
                    chartIndicatorBase.MarketFact = null;
                    if (chartIndicatorBase.Indicator.IndicatorType == EIndicatorType.Chart)
                    {
                        enabledAux = !chartIndicator.MarketFact.Contract.IsIntradayView;
                    }
                    else if (chartIndicatorBase.Indicator.IndicatorType == EIndicatorType.Volume)
                    {
                        enabledAux = chartIndicator.MarketFact.Contract.HasVolume;
                    }
                    if (enabledAux)
                    {
                        chartIndicatorBase.IsVisible = enabled;
                    }
                }
            }
        }
        /// <summary>
        /// Same copy as SetChartDefault for report indicators, without the visibility rule.
        /// </summary>
        private void SetReportDefault(View view)
        {
            View defaultView = Ado.Instance.Cache.DefaultView;
            lock (defaultView)
            {
                Ado.Instance.Cache.DefaultReport.SetReport(view.Report);
                Ado.Instance.Cache.DefaultReport.Id = Guid.Empty;
                foreach (ReportIndicator ReportIndicatorBase in Ado.Instance.Cache.DefaultReportIndicators.Values)
                {
                    Guid indicatorId = ReportIndicatorBase.Id;
                    ReportIndicator.Copy(view.Report.ReportIndicators[ReportIndicatorBase.Indicator.IndicatorType], ReportIndicatorBase);
                    ReportIndicatorBase.Id = indicatorId;
                    ReportIndicatorBase.ReportId = Guid.Empty;
                    ReportIndicatorBase.Report = null;
                    ReportIndicatorBase.MarketFact = null;
                }
            }
        }
        /// <summary>
        /// Same copy as SetChartDefault for the grid and its indicators, including the Chart and
        /// Volume visibility rule.
        /// </summary>
        private void SetGridDefault(View view)
        {
            View defaultView = Ado.Instance.Cache.DefaultView;
            lock (defaultView)
            {
                Ado.Instance.Cache.DefaultGrid.SetGrid(view.Grid);
                Ado.Instance.Cache.DefaultGrid.Id = Guid.Empty;
                foreach (GridIndicator gridIndicatorBase in Ado.Instance.Cache.DefaultGridIndicators.Values)
                {
                    Guid indicatorId = gridIndicatorBase.Id;
                    bool enabled = gridIndicatorBase.IsVisible;
                    bool enabledAux = false;
                    GridIndicator gridIndicator = view.Grid.GridIndicators[gridIndicatorBase.Indicator.IndicatorType];
                    GridIndicator.Copy(gridIndicator, gridIndicatorBase);
                    gridIndicatorBase.Id = indicatorId;
                    gridIndicatorBase.GridId = Guid.Empty;
                    gridIndicatorBase.Grid = null;
                    gridIndicatorBase.MarketFact = null;
                    if (gridIndicatorBase.Indicator.IndicatorType == EIndicatorType.Chart)
                    {
                        enabledAux = !gridIndicator.MarketFact.Contract.IsIntradayView;
                    }
                    else if (gridIndicatorBase.Indicator.IndicatorType == EIndicatorType.Volume)
                    {
                        enabledAux = gridIndicator.MarketFact.Contract.HasVolume;
                    }
                    if (enabledAux)
                    {
                        gridIndicatorBase.IsVisible = enabled;
                    }
                }
            }
        }
        #endregion Methods
    }
}
