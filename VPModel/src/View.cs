/*
 * Models one view in a workspace that can show its data as a chart, a grid or a report. It owns
 * one Chart, Grid and Report, each linked back to this view, and CurrentViewType picks which of
 * them is current. Most display settings and paging calls forward to that current component and
 * throw InvalidDataException when there is none. The loaded data is kept apart as ContractData
 * keyed by date, and the date-navigation methods walk that list one day at a time to find days
 * that have data. Events tell listeners about data changes, priority changes and removal.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data.Linq.Mapping;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;

namespace VPModel
{
    [Serializable]
    [DataContract]
    public class View : UserDataEntity, IPrioritizable
    {
        private long marketId;
        private DateTime deliveryDate = DateTime.Today;
		private int ordinal;
		private Guid workspaceId = Guid.Empty;
        private EViewType currentViewType;

        /// <summary>
        /// Stored on the view itself and carried over by Clone, Copy and CopyToNew, unlike DataFrom
        /// and DataTo, which live on the current component.
        /// </summary>
        protected DateTime dataBegin = DateTime.Today, dataEnd = DateTime.Today;
        /*data range of the chart. valid only for whole chart ranged chart. */
       private Contract contract;
        /*contract linked to the view*/

        private EViewAction viewAction;
        /// <summary>
        /// A date counts as having data only if it is an exact key here. Navigation steps by whole
        /// days from a given date, so that date's time of day must match the keys' for any lookup
        /// to hit.
        /// </summary>
        private SortedList<DateTime, ContractData> viewableData = new SortedList<DateTime, ContractData>();

        /// <summary>
        /// Starts true, so a new view counts as needing a load.
        /// </summary>
        protected bool isDirty = true;
        protected bool failedToLoad = false;

        //actual view types
        private Chart chart = new Chart();
        /// <summary>
        /// Each component is created by its field initializer. The copy constructor relies on these
        /// defaults whenever the source lacks a component.
        /// </summary>
        private Report report = new Report();
        private Grid grid = new Grid();

        /// <summary>
        /// Null until CurrentViewType is set; every forwarding member below throws while it is
        /// null.
        /// </summary>
        private ViewBase currentView = null;

        /// <summary>
        /// Set to true by ResetView and carried over by Copy and CopyToNew.
        /// </summary>
        private bool isRest=false;

        public View() 
        {
            Id = Guid.NewGuid();

            // Linking each component back to this view happens before the current type is chosen.
            chart.View = this;
            report.View = this;
            grid.View = this;

            // Set last so that currentView refers to the chart created above.
            this.CurrentViewType = EViewType.Chart;
        }

        public override Entity New()
        {
            return (new View());
        }

        /// <summary>
        /// Makes an independent copy attached to the given workspace, with a fresh Id rather than
        /// the source's.
        /// </summary>
        public View(View view, Workspace workspace)
        {
            this.id = Guid.NewGuid();

            CopyToNew(view, workspace);
        }

        [DataMember(Order=2)]
        public long MarketId
		{
			get { return marketId; }
			set { marketId = value; }
		}
        [DataMember(Order=2)]
        public DateTime DeliveryDate
        {
            get { return deliveryDate; }
            set { deliveryDate = value; }
        }
        [DataMember(Order=2)]
		public Guid WorkspaceId
		{
			get { return workspaceId; }
			set { workspaceId = value; }
		}
        [DataMember(Order=2)]
		public int Ordinal
		{
			get { return ordinal; }
			set { ordinal = value; }
		}

        /// <summary>
        /// Order 1 places this after Chart, Report and Grid (Order 0) and before the forwarding
        /// members (Order 2). When deserializing, currentView is therefore resolved to an
        /// already-read component before DataFrom, Days and the like are forwarded to it.
        /// </summary>
        [DataMember(Order=1)]
        public EViewType CurrentViewType
        {
            get { return currentViewType; }
            set
            {
                currentViewType = value;

                // Any value other than the three known types clears currentView and throws. The
                // field keeps the bad value, so later forwarding calls fail with the "not set"
                // error.
                switch(currentViewType)
                {
                    case EViewType.Chart:
                        currentView = chart;
                        break;
                    case EViewType.Grid:
                        currentView = grid;
                        break;
                    case EViewType.Report:
                        currentView = report;
                        break;
                    default:
                        currentView = null;
                        throw (new InvalidDataException(Properties.Resources.ViewCurrentViewTypeNotCorrectValue));
                }
            }
        }


        [DataMember(Order = 2)]
        public DateTime DataBegin
        {
            get { return dataBegin; }
            set { dataBegin = value; }
        }

        [DataMember(Order = 2)]
        public DateTime DataEnd
        {
            get { return dataEnd; }
            set { dataEnd = value; }
        }

        #region Clone & Copy
        /// <summary>
        /// The components are cloned and assigned through their setters, which link each clone back
        /// to the new view and re-resolve currentView so it no longer points at this view's
        /// component. viewableData is shared with this view, not copied. Event subscribers are kept
        /// too, because MemberwiseClone copies the events' delegate fields.
        /// </summary>
        public View Clone()
        {
            View view = this.MemberwiseClone() as View;
            view.Chart=view.Chart.Clone();
            view.Report=view.Report.Clone();
            view.Grid=view.Grid.Clone();

            view.viewableData = viewableData;

            return view;
        }

        /// <summary>
        /// Fills an existing dest. dest keeps its own Chart, Report and Grid objects, whose
        /// contents are copied by each component's Copy. Going through the CurrentViewType property
        /// resolves dest's currentView again. The data list is shared, and fields not listed here,
        /// such as ordinal and currency, keep dest's values.
        /// </summary>
        public static void Copy(View source, View dest)
        {
            dest.id = source.id;
            dest.marketId = source.marketId;

            dest.workspaceId = source.workspaceId;
            dest.CurrentViewType = source.CurrentViewType;

            dest.dataBegin = source.dataBegin;
            dest.dataEnd = source.dataEnd;

            VPModel.Chart.Copy(source.chart, dest.chart);
            VPModel.Report.Copy(source.report, dest.report);
            VPModel.Grid.Copy(source.grid, dest.grid);

            dest.viewableData = source.viewableData;
            dest.Contract = source.Contract;
            dest.deliveryDate = source.deliveryDate;
            dest.viewAction = source.viewAction;
            dest.isDirty = source.isDirty;
            dest.isRest = source.isRest;
        }
        #endregion

        /// <summary>
        /// Replaces the default components with copies made by their copy constructors and links
        /// each one to this view. CurrentViewType is set only afterwards, so currentView refers to
        /// the new copies and not the source's. Unlike Copy, ordinal is carried over and the
        /// workspace Id comes from parent, while the data list is still shared with source.
        /// </summary>
        private void CopyToNew(View source, Workspace parent)
        {
            this.marketId = source.marketId;

			this.workspaceId = parent.Id;
            this.ordinal = source.ordinal;

            if (source.chart != null)
                this.chart = new Chart(source.chart);
            if (source.grid != null)
                this.grid = new Grid(source.grid);
            if (source.report != null)
                this.report = new Report(source.report);

            this.chart.View = this;
            this.grid.View = this;
            this.report.View = this;

            this.CurrentViewType = source.CurrentViewType;

            this.dataBegin = source.dataBegin;
            this.dataEnd = source.dataEnd;

            this.viewableData = source.viewableData;
            this.contract = source.contract;
            this.deliveryDate = source.deliveryDate;
            this.viewAction = source.viewAction;
            this.isDirty = source.isDirty;

            this.isRest = source.isRest;            
        }

        /// <summary>
        /// The range belongs to the current component, so changing CurrentViewType changes which
        /// range is read or written.
        /// </summary>
        [DataMember(Order=2)]
        public DateTime DataFrom
        {
            get
            {
                if (currentView != null)
                    return currentView.DataFrom;
                throw (new InvalidDataException(Properties.Resources.ViewCurrentViewTypeNotSet));
            }
            set
            {
                if (currentView != null)
                    currentView.DataFrom = value;
                else
                    throw (new InvalidDataException(Properties.Resources.ViewCurrentViewTypeNotSet));
            }
        }

        [DataMember(Order=2)]
        public DateTime DataTo
        {
            get
            {
                if (currentView != null)
                    return currentView.DataTo;
                throw (new InvalidDataException(Properties.Resources.ViewCurrentViewTypeNotSet));
            }
            set
            {
                if (currentView != null)
                    currentView.DataTo = value;
                else
                    throw (new InvalidDataException(Properties.Resources.ViewCurrentViewTypeNotSet));
            }
        }


        /// <summary>
        /// Counts the days from DataFrom to DataTo, both included, that have data. For example, a
        /// range of Monday to Friday with data on Monday, Wednesday and Thursday gives 3. Unlike
        /// the other forwarding members, this one returns 0 instead of throwing when no component
        /// is current.
        /// </summary>
        [IgnoreDataMember]
        public int ViewableDays
        {
            get
            {
                if (currentView == null)
                    return 0;

                int days = 0;
                for (DateTime i = currentView.DataFrom; i <= currentView.DataTo; i += TimeSpan.FromDays(1))
                {
                    if (viewableData.ContainsKey(i))
                        days += 1;
                }

                return days;
            }
        }

        [DataMember(Order=2)]
		public EDisplayRange DisplayRange
		{
			get 
            { 
                if (currentView != null)
                    return currentView.DisplayRange;
                throw (new InvalidDataException(Properties.Resources.ViewCurrentViewTypeNotSet));
            }
			set 
			{ 
                if (currentView != null)
                    currentView.DisplayRange = value;
                else
                    throw (new InvalidDataException(Properties.Resources.ViewCurrentViewTypeNotSet));
            }
        }

        #region Days
        [DataMember(Order=2)]
        public int Days
        {
            get
            {
                if (currentView != null)
                {
                    return currentView.Days;
                }
                throw new InvalidDataException(Properties.Resources.ViewCurrentViewTypeNotSet);
            }
            set
            {
                if (currentView != null)
                    currentView.Days = value;
                else
                    throw (new InvalidDataException(Properties.Resources.ViewCurrentViewTypeNotSet));
            }
        }

        [IgnoreDataMember]
        public int MinDays
        {
            get
            {
                if (currentView != null)
                    return currentView.MinDays;
                throw (new InvalidDataException(Properties.Resources.ViewCurrentViewTypeNotSet));
            }
        }

        [IgnoreDataMember]
        public int MaxDays
        {
            get
            {
                if (currentView != null)
                    return currentView.MaxDays;
                throw (new InvalidDataException(Properties.Resources.ViewCurrentViewTypeNotSet));
            }
        }
        #endregion
        #region Font
        /// <summary>
        /// Mapped to a FontData column by the LINQ to SQL attribute, but left out of data-contract
        /// serialization.
        /// </summary>
        [Column(Name = "FontData")]
        [IgnoreDataMember]
        public System.Drawing.Font Font
        {
            get
            {
                if (currentView != null)
                    return currentView.Font;
                throw (new InvalidDataException(Properties.Resources.ViewCurrentViewTypeNotSet));
            }
            set
            {
                if (currentView != null)
                    currentView.Font = value;
                else
                    throw (new InvalidDataException(Properties.Resources.ViewCurrentViewTypeNotSet));
            }
        }

        [DataMember(Order=2)]
        public int FontColor
        {
            get
            {
                if (currentView != null)
                    return currentView.FontColor;
                throw (new InvalidDataException(Properties.Resources.ViewCurrentViewTypeNotSet));
            }
            set
            {
                if (currentView != null)
                    currentView.FontColor = value;
                else
                    throw (new InvalidDataException(Properties.Resources.ViewCurrentViewTypeNotSet));
            }
        }

        [DataMember(Order=2)]
        public int BackColor
        {
            get
            {
                if (currentView != null)
                    return currentView.BackColor;
                throw (new InvalidDataException(Properties.Resources.ViewCurrentViewTypeNotSet));
            }
            set
            {
                if (currentView != null)
                    currentView.BackColor = value;
                else
                    throw (new InvalidDataException(Properties.Resources.ViewCurrentViewTypeNotSet));
            }
        }
        #endregion

        [DataMember(Order=2)]
        public int Zoom
        {
            get
            {
                if (currentView != null)
                    return currentView.Zoom;
                throw (new InvalidDataException(Properties.Resources.ViewCurrentViewTypeNotSet));
            }
            set
            {
                if (currentView != null)
                    currentView.Zoom = value;
                else
                    throw (new InvalidDataException(Properties.Resources.ViewCurrentViewTypeNotSet));
            }
        }

        /// <summary>
        /// Passes on the current component's own result; this class keeps no zoom state of its own.
        /// </summary>
        public bool ZoomOut()
        {
            if (currentView != null)
                return currentView.ZoomOut();
            throw (new InvalidDataException(Properties.Resources.ViewCurrentViewTypeNotSet));
        }

        public bool ZoomIn()
        {
            if (currentView != null)
                return currentView.ZoomIn();
            throw (new InvalidDataException(Properties.Resources.ViewCurrentViewTypeNotSet));
        }

        public bool IsZoomedOutMax()
        {
            if (currentView != null)
                return currentView.IsZoomedOutMax();
            throw (new InvalidDataException(Properties.Resources.ViewCurrentViewTypeNotSet));
        }

        public bool IsZoomedInMax()
        {
            if (currentView != null)
                return currentView.IsZoomedInMax();
            throw (new InvalidDataException(Properties.Resources.ViewCurrentViewTypeNotSet));
        }

        public bool IsZoomed()
        {
            if (currentView != null)
                return currentView.IsZoomed();
            throw (new InvalidDataException(Properties.Resources.ViewCurrentViewTypeNotSet));
        }

        /*list of data that the view has*/
        /*it represent actual downloaded data*/

        [DataMember(Order = 2)]
        public SortedList<DateTime, ContractData> ViewableData
        {
            get { return viewableData; }
            set { viewableData = value; }
        }

        /*whether the view has bars to show (the chart tab enables its chart and scroll bar by it)*/
        public bool HasData
        {
            // Becomes true as soon as any date is loaded, and false again after ResetData clears
            // the list.
            get { return viewableData.Count > 0; }
        }


        [DataMember(Order = 2)]
        public Contract Contract
        {
            get { return contract; }
            set { contract = value; }
        }

        /*currency of the contract's market, set when the view is loaded*/
        private string currency;
        [DataMember(Order = 2)]
        public string Currency
        {
            get { return currency; }
            set { currency = value; }
        }

        /*date the view is positioned on (the cursor date)*/
        private DateTime currentDate = DateTime.Today;
        [DataMember(Order = 2)]
        public DateTime CurrentDate
        {
            get { return currentDate; }
            set { currentDate = value; }
        }

        /*period the view applies to, the market's period when the view is made*/
        private DateTime applicationPeriod;
        [DataMember(Order = 2)]
        public DateTime ApplicationPeriod
        {
            get { return applicationPeriod; }
            set { applicationPeriod = value; }
        }

        #region Public Operations
        [DataMember(Order = 2)]
        public EViewAction ViewAction
        {
            get { return viewAction; }
            set { viewAction = value; }
        }

        [DataMember(Order = 2)]
        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }

        [DataMember(Order = 2)]
        public bool FailedToLoad
        {
            get { return failedToLoad; }
            set { failedToLoad = value; }
        }

        public void PrevPage()
        {
            if (currentView != null)
                currentView.PrevPage();
            else
                throw (new InvalidDataException(Properties.Resources.ViewCurrentViewTypeNotSet));
        }

        public void NextPage()
        {
            if (currentView != null)
                currentView.NextPage();
            else
                throw (new InvalidDataException(Properties.Resources.ViewCurrentViewTypeNotSet));
        }

        public void ApplyDisplayRange()
        {
            if (currentView != null)
                currentView.ApplyDisplayRange();
            else
                throw (new InvalidDataException(Properties.Resources.ViewCurrentViewTypeNotSet));
        }

        /* forwards/backwards one viewable day by data */
        public DateTime AdvanceDate(DateTime startDate, int offset)
        {
			// Returns the day offset data-days away from startDate, where the first data day
			// reached (startDate itself if it has data) counts as 0. With data on the 1st, 2nd,
			// 4th and 5th: start 1 with offset 2 gives the 4th; start 5 with offset -1 gives the
			// 4th; start 3 with offset 0 gives the 4th. An empty list gives DateTime.MinValue.
			int viewableDaysCount = viewableData.Count;
            if (viewableDaysCount == 0) 
                return DateTime.MinValue;

            // A positive or zero offset walks forward toward the last key; a negative one walks
            // backward toward the first key and counts offset up to 0.
            int step = 1;
            DateTime endDay = viewableData.Keys[viewableDaysCount - 1];

            if (0 > offset)
            {
                step = -1;
                endDay = viewableData.Keys[0];
            }

            // The loop stops before reaching endDay. Running out of days, or starting past the
            // end, returns endDay itself: the last key going forward, the first going backward.
            for (DateTime date = startDate; step > 0 ? date < endDay : date > endDay; date = date.AddDays(step))
            {
                if (viewableData.ContainsKey(date))
                {
                    if (0 == offset)
                        return date;

                    offset -= step;
                }
            }
            return endDay;
        }

        /* if start is a viewble day - nothing changes, else moves forward to nearest day */
        public DateTime NearestNextDate(DateTime startDate)
        {
            // Returns startDate if it has data, else the next date that does. With data on the 1st
            // and 4th, a start of the 2nd gives the 4th, while a start after the last key returns
            // that last key, an earlier date.
            if (viewableData.Count == 0 )
                return DateTime.MinValue;

            DateTime endDay = viewableData.Keys[viewableData.Count - 1];

            for (DateTime date = startDate; date <= endDay; date += TimeSpan.FromDays(1))
            {
                if (viewableData.ContainsKey(date))
                    return date;
            }
            return endDay;
        }

        /* if start is a viewble day - nothing changes, else moves backwards to nearest day */
        public DateTime NearestPreviousDate(DateTime startDate)
        {
            // Mirrors NearestNextDate backward. With data on the 1st and 4th, a start of the 3rd
            // gives the 1st, while a start before the first key returns the first key.
            if (viewableData.Count == 0)
                return DateTime.MinValue;

            DateTime endDay = viewableData.Keys[0];

            for (DateTime date = startDate; date >= endDay; date -= TimeSpan.FromDays(1))
            {
                if (viewableData.ContainsKey(date))
                    return date;
            }

            return endDay;
        }

        public void Apply(View viewParam)
        {
            // Dispatches on the argument's view type, not on this view's current type, and hands
            // the whole viewParam to this view's matching component.
            switch (viewParam.CurrentViewType)
            {
                case EViewType.Chart:
                    chart.Apply(viewParam);
                    break;
                case EViewType.Report:
                    report.Apply(viewParam);
                    break;
                case EViewType.Grid:
                    grid.Apply(viewParam);
                    break;
                default:
                    throw (new InvalidDataException(Properties.Resources.ViewCurrentViewTypeNotSet));
            }
        }

        /// <summary>
        /// The setter ignores its value; the current component changes only through
        /// CurrentViewType.
        /// </summary>
        public ViewBase CurrentView
        {
            get { return currentView; }
            set { }
        }

        [DataMember(Order=0)]
        public Chart Chart
        {
            get { return chart; }
            // Links the new chart back to this view and runs the CurrentViewType setter again, so
            // currentView follows the new object when the chart is current.
            set 
            {
                this.chart = value;
                this.chart.View = this; 

                CurrentViewType = currentViewType;
            }
        }

        [DataMember(Order=0)]
        public Report Report
        {
            get { return report; }
            // A null report is stored without linking or re-resolving currentView, so currentView
            // may still refer to the previous report.
            set
            {
                this.report = value;
                if (this.report == null)
                    return;

                this.report.View = this; 
                CurrentViewType = currentViewType;
            }
        }

        [DataMember(Order=0)]
        public Grid Grid
        {
            get { return grid; }
            set 
            { 
                this.grid = value;
                this.grid.View = this;
                CurrentViewType = currentViewType;
            }
        }

        /*whether the grid shows the indicator's column (the grid properties' check boxes)*/
        public bool GetIsViewed(EIndicatorType indicatorType)
        {
            // False when there is no grid, when the grid has no entry for this indicator type, or
            // when the entry is hidden.
            GridIndicator gridIndicator;
            return grid != null && grid.GridIndicators.TryGetValue(indicatorType, out gridIndicator) && gridIndicator.IsVisible;
        }

        /*the grid offers the ask and bid price columns (the grid properties' High and Low check boxes); the model has no quote data that withdraws them*/
        [IgnoreDataMember]
        public bool UseAsk { get; set; } = true;

        [IgnoreDataMember]
        public bool UseBid { get; set; } = true;

        // Read by the chart tab (whether the band indicators widen the value range) and its properties dialog; not stored.
        public class ScannerOptions { public bool IsUseCurrency { get; set; } = true; public bool IsUsePercent { get; set; } = true; }
        /// <summary>
        /// Each view gets its own options object; the reference cannot be replaced, only its flags
        /// changed.
        /// </summary>
        public ScannerOptions App_ScannerOpt { get; } = new ScannerOptions();
        public bool CandleTypeAll { get; set; }
        public bool MarketProfileCandleTypeAll { get; set; }

        public void ResetData()
        {
            // Clears the list in place, which also empties it for any other view that shares it
            // through Clone, Copy or the copy constructor. Dates are pushed to DateTime.MaxValue.
            ViewableData.Clear();
            DeliveryDate = DateTime.MaxValue;
            DataBegin = DateTime.MaxValue;
            DataEnd = DateTime.MaxValue;
            Ordinal = 0;
        }

        /*all for factory settings*/
        public void SetToFactory()
        {
            // Resets all three components, not only the current one.
            chart.SetToFactory();
            report.SetToFactory();
            grid.SetToFactory();
        }

        public void SetView(View source)
        {
            // Each component takes its settings from the source's matching component through its
            // own Set method and keeps its identity, so links and currentView are unchanged.
            chart.SetChart(source.chart);
            report.SetReport(source.report);
            grid.SetGrid(source.grid);
        }

        #endregion

        /*this is for paging in Wall*/
        public delegate void ViewableDataChangedHandler();
        /// <summary>
        /// Raised only by RaiseViewableDataChanged and cleared by EmptyViewChangedHandlers.
        /// </summary>
        public event ViewableDataChangedHandler OnViewableDataChanged;

        public void RaiseViewableDataChanged()
        {
            if (OnViewableDataChanged != null)
                OnViewableDataChanged();
        }

        #region IPrioritizable
        public event PriorityChangedHandler OnPriorityChanged;
        public event RemoveHandler OnRemove;

        [DataMemberAttribute(Order = 2)]
        public bool IsRest
        {
            get { return isRest; }
            set { isRest = value; }
        }

        public void ResetView(View source)
        {
            // The flag is set before the settings are copied from source.
            isRest = true;
            this.SetView(source);
        }

        /// <summary>
        /// Passes this view as the sender; does nothing when there are no subscribers.
        /// </summary>
        public void RaisePriorityChanged()
        {
            if (OnPriorityChanged != null)
                OnPriorityChanged(this);
        }

        public void RaiseRemove()
        {
            if (OnRemove != null)
                OnRemove(this);
        }
        #endregion

        public void EmptyViewChangedHandlers()
        {
            // Clears only the data-changed subscribers; OnPriorityChanged and OnRemove keep
            // theirs.
            OnViewableDataChanged = null;
        }

        /*the report's footer: the chart's zoom and offset in points (0: the default) and its price display settings; the model keeps none of them apart, so they read their defaults*/
        public const int DefaultZoomPoints = 0;
        public const int DefaultOffsetPoints = 0;

        [IgnoreDataMember]
        public int ZoomPoints { get; set; }

        [IgnoreDataMember]
        public int OffsetPoints { get; set; }

        [IgnoreDataMember]
        public DisplaySettings DisplaySettings { get; } = new DisplaySettings();

        /*set when a view with too short a range is given up (FormReport); nothing reads it*/
        [IgnoreDataMember]
        public bool CancelSuppression { get; set; }

        /*the indicators' values are computed over the whole loaded data when the view manager loads the view, so a new range leaves nothing to update*/
        public void UpdateIndicators(bool force)
        {
        }

        public enum applyZoomType
        {
            None = 0,
            In = 1,
            Out = 2,
        }
    }
}
