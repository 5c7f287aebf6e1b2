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
        public int RequiredPeriods
        {
            get { return 5; }
        }
        #endregion // Properties
        #region Methods
        #region Initialize
        internal void Initialize()
        {
        }
        #endregion Initialize
        public void Cleanup()
        {
        }
        internal void LoadView(View view ,BackgroundWorker worker)
        {
            Contract contract = view.Contract;
            lock (contract)
            {
                // ------------------------------------
                // Update worker: Now initializing view
                // ------------------------------------
                worker.ReportProgress(-2, String.Format(ManagerResources.ViewMgrLoading, view.Contract.Commodity.Name));
                
                DateTime begin;
                DateTime end;
                DateTime dataBegin;
                DateTime dataEnd;
                if (!GetBeginAndEnd(view.Contract, out begin, out end, out dataBegin, out dataEnd))
                {
                    view.LoadIndicators (true);
                    Exception inner = new VPException(String.Format(ManagerResources.ViewMgrLoadView));
                    throw VPException.GenericException(String.Format(ManagerResources.ViewMgrLoadView2, view.Contract.Commodity.Name, view.Contract.Display), inner);
                }

                DateTime calcBegin = DateTime.Parse(AppMgr.VPProperties.DataBeginDate, CultureInfo.InvariantCulture);
                view.DataFrom = calcBegin > dataBegin ? calcBegin : dataBegin;
                view.DataTo = dataEnd;
                if (view.Contract.Id == 0L)
                {
                    throw new VPException(AppMgr.GetText(TextTag.ContractNoneDefined));
                }

                view.CommodityId = view.Contract.Commodity.Id;
                view.Currency = view.Contract.Currency;
                if (view.Contract.Data.Count == 0)
                {
                    throw new VPException(AppMgr.GetText(TextTag.ContractUnitSizeInValid));
                }

                DateTime dt = Utility.DecreaseDate(view.DataFrom, 2);
                ContractData prevData = null;
                for (; dt > begin; dt = dt - TimeSpan.FromDays(1.0))
                {
                    if (Utility.IsHoliday(dt))
                    {
                        continue;
                    }
                    ContractData data = view.Contract.Data[dt] as ContractData;
                    if (prevData != null)
                    {
                        data.Settle = prevData.SettleNotAdjusted;
                        data.SettleNotAdjusted = prevData.SettleNotAdjusted;
                        data.Expire = prevData.Expire;
                        data.Rollover = prevData.Rollover;
                        data.Follower = prevData.Follower;
                    }
                    prevData = data;
                }

                Instance.CreateIndicatorsNSetToDefault(view);
                foreach (ChartIndicator chartIndicator in view.Chart.Indicators.Values)
                {
                    if (chartIndicator.Indicator.Formula.Length != 0)
                    {
                        if (AppMgr.IsIndicatorGroupLicensed(chartIndicator.Indicator.GroupType, false))
                        {
                            chartIndicator.MarketFact = VPHelper.Helper.ComputeMarketFact (view.DataFrom, view.DataTo, view.Contract, chartIndicator.Indicator.Formula, chartIndicator.Indicator.Federal);
                            ShareMarketFact(view, chartIndicator);
                        }
                    }
                }
                foreach (ChartIndicator chartIndicator in view.Chart.Indicators.Values)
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
                                SetMovingAverage(view, chartIndicator, EIndicatorType.SP_d, 20);
                                break;
                            case EIndicatorType.SPStochSD_SMA:
                                SetMovingAverage(view, chartIndicator, EIndicatorType.SP_sd, 20);
                                break;
                        }
                    }
                }
                CommitChartIndicatorData(view);

                // Fill in
                SortedList<DateTime, ContractData> content = view.ViewableData;
                lock (content)
                {
                    view.ViewableData.Clear();

                    dt = view.DataFrom; // Start from begin.
                    for (; dt <= view.DataTo; dt = dt + TimeSpan.FromDays(1.0))
                    {
                        ContractData data = view.Contract.Data[dt] as ContractData;
                        if (data != null)
                        {
                            if (!data.IsEmpty)
                            {
                                view.ViewableData.Add(dt, data);
                            }
                        }
                    }
                }

                if (view.ViewableData.Count <= 0)
                {
                    throw new VPException(String.Format(ManagerResources.ViewMgrLoadViewNoDataToDisp, view.Contract.Commodity.Name, view.Contract.Display));
                }
                view.DataFrom = view.ViewableData.Keys[0];
                view.DataTo = view.ViewableData.Keys[view.ViewableData.Count - 1];
                SmartAutoFit(view.Chart, view.DataFrom, view.DataTo);
                SmartAutoFit(view.Report, view.DataFrom, view.DataTo);
                SmartAutoFit(view.Grid, view.DataFrom, view.DataTo);
                view.Chart.Refresh();
                FitVisibleDays(view.Chart);
                FitVisibleDays(view.Report);
                FitVisibleDays(view.Grid);
                view.NeedToRecal = false;
            }
        }
        public void CreateIndicatorsNSetToDefault(View view)
        {
            if (view.Chart.Indicators.Count == 0)
            {
                PopulateIndicators(view, true);
                if (!CreateViewFromPreferences(view))
                {
                    throw new VPException(ManagerResources.ViewMgrSetToDefault);
                }
            }
        }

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
        public void ResetDefault(EViewType currentViewType)
        {
            Ado.Instance.Cache.DefaultView.ViewType = currentViewType;
            SetViewToFactory(Ado.Instance.Cache.DefaultView);
        }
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
                    view.NeedToRecal = true;

                    if (view.ViewableData.Count > 0)
                    {
                        view.CurrentDate = view.ViewableData.Keys[view.ViewableData.Count - 1];
                    }
                    switch(view.ViewType)
                    {
                        case VPModel.EViewType.Chart:
                            view.Chart.ResetToFactory();
                            break;
                        case VPModel.EViewType.Report:
                            view.Report.ResetToFactory();
                            break;
                        case VPModel.EViewType.Grid:
                            view.Grid.ResetToFactory();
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
                AppMgr.Instance.SafeFireError(VPException.GenericException(ManagerResources.ViewMgrResetDefaults , ex));
                set = false;
            }
            return set;
        }

        internal void ResetIndicators(View view)
        {
            lock (view)
            {
                foreach(ChartIndicator chartIndicator in view.Chart.Indicators.Values)
                    InitializeChartIndicatorValues(chartIndicator);
                foreach(ReportIndicator reportIndicator in view.Report.Indicators.Values)
                    InitializeReportIndicatorValues(reportIndicator);
                foreach(GridIndicator gridIndicator in view.Grid.Indicators.Values)
                    InitializeGridIndicatorValues(gridIndicator);
            }
        }

        public void PopulateAndSetDefaultIndicators()
        {
            View view = Ado.Instance.Cache.DefaultView;
            PopulateIndicators(view, false);
            Ado.Instance.Cache.SaveDefaultView(true);
        }
        public bool ResetViewToDefaults(View view)
        {
            bool created = false;
            View LockView = view;
            bool lockTaken1 = false;
            try
            {
                System.Threading.Monitor.Enter(LockView, ref lockTaken1);
                created = CreateFactoryDefaultView(view);
                view.IsModified = true;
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
        public void SetViewAsDefaults(View view)
        {
            View defaultView = Ado.Instance.Cache.DefaultView;
            View LockDefaultView= defaultView;
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(LockDefaultView, ref lockTaken);
                defaultView.NeedToRecal = true;
                switch (view.ViewType)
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
        public Contract RolloverContract(Contract contract)
        {
            Contract rollovered = null;
            if (!contract.IsContCurr && !contract.IsCont && contract.IsFuture)
            {
                rollovered = AppMgr.Instance.GetCurrentContract(contract.Commodity, contract.Begin);
            }
            if (rollovered == null)
            {
                return null;
            }
            if (rollovered.Begin <= contract.Begin)
            {
                return null;
            }
            return rollovered;
        }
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
                    enoughPeriods = Helper.AdjustDates (begin, end, VPModel.Constants.Periods * 2, 0, out beginDataDate, out dataEnd) > RequiredPeriods;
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
        private void SetMovingAverage(View view, ChartIndicator chartIndicator, EIndicatorType sourceType, int period)
        {
            ChartIndicator MA_Spot = view.Chart.Indicators[sourceType];
            chartIndicator.MarketFact = AddMA (view, MA_Spot.MarketFact, period, EMAType.EMA);
            ShareMarketFact(view, chartIndicator);
        }
        private void ShareMarketFact(View view, ChartIndicator chartIndicator)
        {
            EIndicatorType indicatorType = chartIndicator.Indicator.IndicatorType;
            view.Grid.Indicators[indicatorType].MarketFact = chartIndicator.MarketFact;
            view.Report.Indicators[indicatorType].MarketFact = chartIndicator.MarketFact;
        }
        private void FitVisibleDays(ViewBase viewBase)
        {
            if (viewBase.VisibleDays == 0)
            {
                TimeSpan ts = viewBase.LastDate - viewBase.FirstDate;
                viewBase.VisibleDays = Math.Abs(ts.Days) + 1;
            }
        }
        private void CommitChartIndicatorData(View view)
        {
            ComputeDifference(view, EIndicatorType.PredictedFastMA, EIndicatorType.FastMA, EIndicatorType.FastMADifference);
            ComputeDifference(view, EIndicatorType.PredictedSlowMA, EIndicatorType.SlowMA, EIndicatorType.SlowMADifference);
            ComputeDifference(view, EIndicatorType.PredictedLongMA, EIndicatorType.LongMA, EIndicatorType.LongMADifference);
            ComputeDifference(view, EIndicatorType.PredictedShortMA, EIndicatorType.ShortMA, EIndicatorType.ShortMADifference);
            ComputeDifference(view, EIndicatorType.PredictedMediumMA, EIndicatorType.MediumMA, EIndicatorType.MediumMADifference);
        }
        private void ComputeDifference(View view, EIndicatorType predictedType, EIndicatorType actualType, EIndicatorType differenceType)
        {
            if (!view.Chart.Indicators.ContainsKey(differenceType))
            {
                return;
            }
            ChartIndicator predicted = view.Chart.Indicators[predictedType];
            ChartIndicator actual = view.Chart.Indicators[actualType];
            ChartIndicator difference = view.Chart.Indicators[differenceType];
            difference.MarketFact = VPModel.MarketFact.GetTemplateNotNull();
            WelleDex.Staff.Instance.ComputeDifference(view.Contract, actual, predicted, difference, view.DataFrom, view.DataTo);
            view.Grid.Indicators[differenceType].MarketFact = difference.MarketFact;
            view.Report.Indicators[differenceType].MarketFact = difference.MarketFact;
        }
        private void SmartAutoFit(ViewBase viewBase, DateTime begin, DateTime end)
        {
            View view = viewBase.ParentView;
            if (view.ScrollMode != EScrollMode.Fixed)
            {
                if (view.Contract != null)
                {
                    view.CurrentDate = (DateTime.MinValue == view.Contract.Expiration) ? view.DataTo : view.Contract.Expiration;
                }
            }
            viewBase.AutoFit();
        }
        private void UpdateChartRelevantProperties(View view)
        {
            lock (view)
            {
                switch (view.ViewType)
                {
                    case VPModel.EViewType.Chart:
                        foreach (ChartIndicator chartIndicator in view.Chart.Indicators.Values)
                            InitializeChartIndicatorValues(chartIndicator);
                        break;
                    case VPModel.EViewType.Report:
                        foreach (ReportIndicator reportIndicator in view.Report.Indicators.Values)
                            InitializeReportIndicatorValues(reportIndicator);
                        break;
                    case VPModel.EViewType.Grid:
                        foreach (GridIndicator gridIndicator in view.Grid.Indicators.Values)
                            InitializeGridIndicatorValues(gridIndicator);
                        break;
                }
            }
        }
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
                    switch (view.ViewType)
                    {
                        case VPModel.EViewType.Chart:
                            view.Chart.CopyProps(Ado.Instance.Cache.DefaultChart);
                            break;
                        case VPModel.EViewType.Report:
                            view.Report.CopyProps(Ado.Instance.Cache.DefaultReport);
                            break;
                        case VPModel.EViewType.Grid:
                            view.Grid.CopyProps(Ado.Instance.Cache.DefaultGrid);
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
                AppMgr.Instance.SafeFireError(VPException.GenericException(ManagerResources.ViewMgrResetDefaults, ex));
                created = false;
            }
            return created;
        }
        private bool CreateViewFromPreferences(View view)
        {
            try
            {
                lock (view)
                {
                    view.CopyProps(Ado.Instance.Cache.DefaultView);
                    ApplyAllDefaultIndicators(view);
                    return true;
                }
            }
            catch (Exception ex)
            {
                AppMgr.Instance.SafeFireError(VPException.GenericException(ManagerResources.ViewMgrResetDefaults, ex));
                return false;
            }
        }
        private void InitializeChartIndicatorValues(ChartIndicator chartIndicator)
        {
            lock (chartIndicator)
            {
                chartIndicator.Color = chartIndicator.Indicator.DefaultColor;
                chartIndicator.LineStyle = chartIndicator.Indicator.DefaultLineStyle;
                chartIndicator.LineWidth = chartIndicator.Indicator.DefaultLineWidth;
                chartIndicator.Enabled = false;
                chartIndicator.ShowInLegend = true;
                switch (chartIndicator.Indicator.IndicatorType)
                {
                    case EIndicatorType.Crossover:
                    case EIndicatorType.TrendIndex:
                    case EIndicatorType.PredictedSlowMA:
                    case EIndicatorType.SlowMA:
                        chartIndicator.Enabled = true;
                        break;
                }
            }
        }
        private void InitializeReportIndicatorValues(ReportIndicator reportIndicator)
        {
        }
        private void InitializeGridIndicatorValues(GridIndicator gridIndicator)
        {
            lock (gridIndicator)
            {
                gridIndicator.Caption = gridIndicator.Indicator.Name;
                gridIndicator.RowIndex = gridIndicator.Indicator.DisplayOrder;
                gridIndicator.Enabled = false;
                gridIndicator.Width = 0;
                switch (gridIndicator.Indicator.IndicatorType)
                {
                    case EIndicatorType.PredictedHigh:
                    case EIndicatorType.PredictedLow:
                    case EIndicatorType.PredictedShortMA:
                    case EIndicatorType.PredictedMediumMA:
                    case EIndicatorType.NeuralIndex:
                    case EIndicatorType.ShortMA:
                    case EIndicatorType.MediumMA:
                    case EIndicatorType.TrendIndex:
                    case EIndicatorType.PredictedFastMA:
                    case EIndicatorType.PredictedSlowMA:
                    case EIndicatorType.PredictedLongMA:
                    case EIndicatorType.FastMA:
                    case EIndicatorType.SlowMA:
                    case EIndicatorType.LongMA:
                    case EIndicatorType.StochK:
                    case EIndicatorType.StochD:
                    case EIndicatorType.StochSD:
                        gridIndicator.Enabled = true;
                        break;
                }
            }
        }
        private void ApplyDefaultIndicators(View view)
        {
            lock (view)
            {
                switch (view.ViewType)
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
        private void ApplyAllDefaultIndicators(View view)
        {
            lock (view)
            {
                ApplyChartDefault(view);
                ApplyReportDefault(view);
                ApplyGridDefault(view);
            }
        }
        private void ApplyChartDefault(View view)
        {
            lock (view)
            {
                Chart defaultChart = Ado.Instance.Cache.DefaultChart;
                foreach (ChartIndicator chartIndicator in view.Chart.Indicators.Values)
                {
                    EIndicatorType indicatorType = chartIndicator.Indicator.IndicatorType;
                    if (defaultChart.Indicators.ContainsKey(indicatorType))
                    {
                        ChartIndicator chartIndicatorBase = defaultChart.Indicators[indicatorType];
                        bool enabled = chartIndicator.Enabled;
                        bool enabledAux = false;
                        ChartIndicator.CopyDefaults(chartIndicatorBase, chartIndicator);
                        if (indicatorType == EIndicatorType.Chart)
                        {
                            enabledAux = !view.Contract.IsIntradayView;
                        }
                        else if (indicatorType == EIndicatorType.Volume)
                        {
                            enabledAux = !view.Contract.HasInvalidIndicator;
                        }
                        if (enabledAux)
                        {
                            chartIndicator.Enabled = enabled;
                        }
                    }
                }
            }
        }
        private void ApplyReportDefault(View view)
        {
            lock (view)
            {
                Report defaultReport = Ado.Instance.Cache.DefaultReport;
                foreach (ReportIndicator reportIndicator in view.Report.Indicators.Values)
                {
                    EIndicatorType indicatorType = reportIndicator.Indicator.IndicatorType;
                    if (defaultReport.Indicators.ContainsKey(indicatorType))
                    {
                        ReportIndicator.CopyDefaults(defaultReport.Indicators[indicatorType], reportIndicator);
                    }
                }
            }
        }
        private void ApplyGridDefault(View view)
        {
            lock (view)
            {
                Grid defaultGrid = Ado.Instance.Cache.DefaultGrid;
                foreach (GridIndicator gridIndicator in view.Grid.Indicators.Values)
                {
                    EIndicatorType indicatorType = gridIndicator.Indicator.IndicatorType;
                    if (defaultGrid.Indicators.ContainsKey(indicatorType))
                    {
                        GridIndicator gridIndicatorBase = defaultGrid.Indicators[indicatorType];
                        bool enabled = gridIndicator.Enabled;
                        bool enabledAux = false;
                        GridIndicator.CopyDefaults(gridIndicatorBase, gridIndicator);
                        if (indicatorType == EIndicatorType.Chart)
                        {
                            enabledAux = !view.Contract.IsIntradayView;
                        }
                        else if (indicatorType == EIndicatorType.Volume)
                        {
                            enabledAux = !view.Contract.HasInvalidIndicator;
                        }
                        if (enabledAux)
                        {
                            gridIndicator.Enabled = enabled;
                        }
                    }
                }
            }
        }
        private MarketFact AddMA (View view, MarketFact input, int period, EMAType MAType)
        {
            WelleDex.Staff.Instance.MFtoCD (input, view.Contract, ECDProp.AdjNC, view.DataFrom, view.DataTo);
            switch (MAType)
            {
                case EMAType.SMA:
                    WelleDex.FastMath.Sma(ECDProp.AdjNC, 0, period, ECDProp.IndEma1, view.DataFrom, view.DataTo, view.Contract);
                    break;
                case EMAType.EMA:
                    WelleDex.FastMath.Ema(ECDProp.AdjNC, 0, period, ECDProp.IndEma1, view.DataFrom, view.DataTo, view.Contract);
                    break;
                case EMAType.None:
                    break;
                default:
                    throw new VPException(string.Format(ManagerResources.ViewMgrUnknownMAType, MAType.ToString()), VPException.CODE());
            }
            MarketFact marketFact = VPModel.MarketFact.GetTemplateNotNull();
            WelleDex.Staff.Instance.CDtoMF(view.Contract, ECDProp.IndEma1, marketFact, view.DataFrom, view.DataTo);
            return marketFact;
        }

        private void PopulateNotLockViewIndicators(View view, bool SetEnable)
        {
            SortedList<int, VPModel.Indicator> indicators = new SortedList<int,VPModel.Indicator>();
            foreach (VPModel.Indicator indicator in Ado.Instance.Cache.Indicators.Values)
            {
                if (indicator.Enabled)
                {
                    indicators.Add(indicator.DisplayOrder, indicator);
                }
            }

            int Id = -1;
            foreach (GridIndicator gridIndicator in view.Grid.Indicators.Values)
            {
                if (gridIndicator.RowIndex > Id)
                    Id = gridIndicator.RowIndex;
            }
            foreach (VPModel.Indicator DSIndicator in indicators.Values)
            {
                if (DSIndicator.Enabled)
                {
                    if (!view.Chart.Indicators.ContainsKey(DSIndicator.IndicatorType))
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

                        view.Chart.Indicators.Add(DSIndicator.IndicatorType, chartIndicator);
                    }
                    if (!view.Report.Indicators.ContainsKey(DSIndicator.IndicatorType))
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

                        view.Report.Indicators.Add(DSIndicator.IndicatorType, reportIndicator);
                    }
                    if (!view.Grid.Indicators.ContainsKey(DSIndicator.IndicatorType))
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
                        gridIndicator.RowIndex = ++Id;

                        view.Grid.Indicators.Add(DSIndicator.IndicatorType, gridIndicator);
                    }
                }
            }
        }
        private void SetChartDefault(View view)
        {
            View defaultView = Ado.Instance.Cache.DefaultView;
            lock (defaultView)
            {
                Ado.Instance.Cache.DefaultChart.CopyProps(view.Chart);
                Ado.Instance.Cache.DefaultChart.Id = Guid.Empty;
                foreach (ChartIndicator chartIndicatorBase in Ado.Instance.Cache.DefaultChartIndicators.Values)
                {
                    Guid indicatorId = chartIndicatorBase.Id;
                    bool enabled = chartIndicatorBase.Enabled;
                    bool enabledAux = false;
                    ChartIndicator chartIndicator = view.Chart.Indicators[chartIndicatorBase.Indicator.IndicatorType];
                    ChartIndicator.CopyProps(chartIndicator, chartIndicatorBase);
                    chartIndicatorBase.Id = indicatorId;
                    chartIndicatorBase.ChartId = Guid.Empty;
                    chartIndicatorBase.Chart = null;
                    chartIndicatorBase.MarketFactAux = null;
                    if (chartIndicatorBase.Indicator.IndicatorType == EIndicatorType.Chart)
                    {
                        enabledAux = !chartIndicator.MarketFact.Contract.IsIntradayView;
                    }
                    else if (chartIndicatorBase.Indicator.IndicatorType == EIndicatorType.Volume)
                    {
                        enabledAux = !chartIndicator.MarketFact.Contract.HasInvalidIndicator;
                    }
                    if (enabledAux)
                    {
                        chartIndicatorBase.Enabled = enabled;
                    }
                }
            }
        }
        private void SetReportDefault(View view)
        {
            View defaultView = Ado.Instance.Cache.DefaultView;
            lock (defaultView)
            {
                Ado.Instance.Cache.DefaultReport.CopyProps(view.Report);
                Ado.Instance.Cache.DefaultReport.Id = Guid.Empty;
                foreach (ReportIndicator ReportIndicatorBase in Ado.Instance.Cache.DefaultReportIndicators.Values)
                {
                    Guid indicatorId = ReportIndicatorBase.Id;
                    ReportIndicator.CopyProps(view.Report.Indicators[ReportIndicatorBase.Indicator.IndicatorType], ReportIndicatorBase);
                    ReportIndicatorBase.Id = indicatorId;
                    ReportIndicatorBase.ReportId = Guid.Empty;
                    ReportIndicatorBase.Report = null;
                    ReportIndicatorBase.MarketFactAux = null;
                }
            }
        }
        private void SetGridDefault(View view)
        {
            View defaultView = Ado.Instance.Cache.DefaultView;
            lock (defaultView)
            {
                Ado.Instance.Cache.DefaultGrid.CopyProps(view.Grid);
                Ado.Instance.Cache.DefaultGrid.Id = Guid.Empty;
                foreach (GridIndicator gridIndicatorBase in Ado.Instance.Cache.DefaultGridIndicators.Values)
                {
                    Guid indicatorId = gridIndicatorBase.Id;
                    bool enabled = gridIndicatorBase.Enabled;
                    bool enabledAux = false;
                    GridIndicator gridIndicator = view.Grid.Indicators[gridIndicatorBase.Indicator.IndicatorType];
                    GridIndicator.CopyProps(gridIndicator, gridIndicatorBase);
                    gridIndicatorBase.Id = indicatorId;
                    gridIndicatorBase.GridId = Guid.Empty;
                    gridIndicatorBase.Grid = null;
                    gridIndicatorBase.MarketFactAux = null;
                    if (gridIndicatorBase.Indicator.IndicatorType == EIndicatorType.Chart)
                    {
                        enabledAux = !gridIndicator.MarketFact.Contract.IsIntradayView;
                    }
                    else if (gridIndicatorBase.Indicator.IndicatorType == EIndicatorType.Volume)
                    {
                        enabledAux = !gridIndicator.MarketFact.Contract.HasInvalidIndicator;
                    }
                    if (enabledAux)
                    {
                        gridIndicatorBase.Enabled = enabled;
                    }
                }
            }
        }
        #endregion Methods
    }
}
