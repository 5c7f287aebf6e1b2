using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace VPModel
{
    [Serializable]
    [DataContract]
    public class Chart : ViewBase
    {
        private bool showTitle = true;
        private bool showLeftGridlines = true;
        private bool showRightGridlines = true;
        private bool showLegend = true;
        private bool legendCheckboxes;
        private EBarStyle barStyle;
        private bool cursorVertical = true;
        private bool cursorHorizontal;
        private bool cursorSnap;
        private bool cursorFollow;
        private bool showDeltas;

        private Dictionary<EIndicatorType, ChartIndicator> chartIndicators = new Dictionary<EIndicatorType, ChartIndicator>();
        private Dictionary<Guid, CustomTrendLine> customTrendLines = new Dictionary<Guid, CustomTrendLine>();
        private Dictionary<Guid, CustomBand> customBands = new Dictionary<Guid, CustomBand>();
        private Dictionary<Guid, Annotation> annotations = new Dictionary<Guid, Annotation>();

        // Construction
        public Chart()
        {
            Id = Guid.NewGuid();

            SetToFactory();
        }

        public override Entity New()
        {
            return new Chart();
        }

        public Chart(Chart chart)
            : base(chart)
        {
            Id = Guid.NewGuid();
            CopyToNew(chart);
        }

        #region Database settings
        [DataMember]
        public bool ShowTitle
        {
            get
            {
                return this.showTitle;
            }

            set
            {
                this.showTitle = value;
            }
        }

        [DataMember]
        public bool ShowLeftGridlines
        {
            get
            {
                return this.showLeftGridlines;
            }

            set
            {
                this.showLeftGridlines = value;
            }
        }

        [DataMember]
        public bool ShowRightGridlines
        {
            get
            {
                return this.showRightGridlines;
            }

            set
            {
                this.showRightGridlines = value;
            }
        }

        [DataMember]
        public bool ShowLegend
        {
            get
            {
                return this.showLegend;
            }

            set
            {
                this.showLegend = value;
            }
        }

        [DataMember]
        public bool LegendCheckboxes
        {
            get
            {
                return this.legendCheckboxes;
            }

            set
            {
                this.legendCheckboxes = value;
            }
        }

        [DataMember]
        public EBarStyle BarStyle
        {
            get
            {
                return this.barStyle;
            }

            set
            {
                this.barStyle = value;
            }
        }

        [DataMember]
        public bool CursorVertical
        {
            get
            {
                return this.cursorVertical;
            }

            set
            {
                this.cursorVertical = value;
            }
        }

        [DataMember]
        public bool CursorHorizontal
        {
            get
            {
                return this.cursorHorizontal;
            }

            set
            {
                this.cursorHorizontal = value;
            }
        }

        [DataMember]
        public bool CursorSnap
        {
            get
            {
                return this.cursorSnap;
            }

            set
            {
                this.cursorSnap = value;
            }
        }

        [DataMember]
        public bool CursorFollow
        {
            get
            {
                return this.cursorFollow;
            }

            set
            {
                this.cursorFollow = value;
            }
        }

        [DataMember]
        public bool ShowDeltas
        {
            get
            {
                return this.showDeltas;
            }

            set
            {
                this.showDeltas = value;
            }
        }

        // Display option of the chart's properties dialog (the indicators' names on the chart); not a database column.
        public bool ShowNames
        {
            get;
            set;
        }

        // Display option of the chart's properties dialog (the indicators' values on the chart); not a database column.
        public bool ShowValues
        {
            get;
            set;
        }

        // Display option of the chart's properties dialog (the axis labels); not a database column.
        public bool ShowLabels
        {
            get;
            set;
        }

        // Display option of the chart's properties dialog (the title's place: with PositionVertical, centre/top/bottom); not a database column.
        public bool PositionHorizontal
        {
            get;
            set;
        }

        // Display option of the chart's properties dialog (the title's place: with PositionHorizontal, centre/top/bottom); not a database column.
        public bool PositionVertical
        {
            get;
            set;
        }

        // Display option of the chart's properties dialog (the trend lines); not a database column.
        public bool ShowTrendLines
        {
            get;
            set;
        }

        // Read by the chart tab (footer, high/low lines, the close's price line, the axes' colours); not database columns.
        public bool ShowFooter { get; set; }
        public bool ShowHighLow { get; set; }
        public bool ShowPriceLine { get; set; } = true;
        public System.Drawing.Color LeftAxisColor { get; set; } = System.Drawing.Color.Black;
        public System.Drawing.Color RightAxisColor { get; set; } = System.Drawing.Color.Black;

        [DataMember]
        public Dictionary<EIndicatorType, ChartIndicator> ChartIndicators
        {
            get
            {
                return this.chartIndicators;
            }

            set
            {
                this.chartIndicators = value;
            }
        }

        [DataMember]
        public Dictionary<Guid, CustomTrendLine> CustomTrendLines
        {
            get
            {
                return this.customTrendLines;
            }

            set
            {
                this.customTrendLines = value;
            }
        }

        [DataMember]
        public Dictionary<Guid, CustomBand> CustomBands
        {
            get
            {
                return this.customBands;
            }

            set
            {
                this.customBands = value;
            }
        }

        [DataMember]
        public Dictionary<Guid, Annotation> Annotations
        {
            get
            {
                return this.annotations;
            }

            set
            {
                this.annotations = value;
            }
        }
        #endregion

        public Chart Clone()
        {
            Chart c = MemberwiseClone() as Chart;
            c.chartIndicators = new Dictionary<EIndicatorType, ChartIndicator>(this.chartIndicators.Count);
            foreach (ChartIndicator ci in this.chartIndicators.Values)
            {
                ChartIndicator ci1 = ci.Clone();
                c.chartIndicators.Add(ci.Indicator.IndicatorType, ci1);
                ci1.Chart = c;
            }

            c.customTrendLines = new Dictionary<Guid, CustomTrendLine>(this.customTrendLines.Count);
            foreach (CustomTrendLine ctl in this.customTrendLines.Values)
            {
                CustomTrendLine ctl1 = ctl.Clone();
                c.customTrendLines.Add(ctl.Id, ctl1);
                ctl1.Chart = c;
            }

            c.customBands = new Dictionary<Guid, CustomBand>(this.customBands.Count);
            foreach (CustomBand cb in this.customBands.Values)
            {
                CustomBand cb1 = cb.Clone();
                c.customBands.Add(cb.Id, cb1);
                cb1.Chart = c;
            }

            c.annotations = new Dictionary<Guid, Annotation>(this.annotations.Count);
            foreach (Annotation a in this.annotations.Values)
            {
                Annotation a1 = a.Clone();
                c.annotations.Add(a.Id, a1);
                a1.Chart = c;
            }

            return c;
        }

        public static void Copy(Chart source, Chart dest)
        {
            ViewBase.Copy(source, dest);

            dest.showTitle = source.showTitle;
            dest.showLeftGridlines = source.showLeftGridlines;
            dest.showRightGridlines = source.showRightGridlines;
            dest.showLegend = source.showLegend;
            dest.legendCheckboxes = source.legendCheckboxes;

            dest.barStyle = source.barStyle;
            dest.cursorVertical = source.cursorVertical;
            dest.cursorHorizontal = source.cursorHorizontal;
            dest.cursorSnap = source.cursorSnap;
            dest.cursorFollow = source.cursorFollow;
            dest.showDeltas = source.showDeltas;

            Chart.CopyChartIndicators(source.ChartIndicators, dest.ChartIndicators);
            Chart.CopyCustomTrendLines(source.CustomTrendLines, dest.CustomTrendLines);
            Chart.CopyCustomBands(source.CustomBands, dest.CustomBands);
            Chart.CopyAnnotations(source.Annotations, dest.Annotations);
        }

        private void CopyToNew(Chart source)
        {
            this.showTitle = source.showTitle;
            this.showLeftGridlines = source.showLeftGridlines;
            this.showRightGridlines = source.showRightGridlines;
            this.showLegend = source.showLegend;
            this.legendCheckboxes = source.legendCheckboxes;

            this.barStyle = source.barStyle;
            this.cursorVertical = source.cursorVertical;
            this.cursorHorizontal = source.cursorHorizontal;
            this.cursorSnap = source.cursorSnap;
            this.cursorFollow = source.cursorFollow;
            this.showDeltas = source.showDeltas;

            foreach (ChartIndicator si in source.ChartIndicators.Values)
            {
                ChartIndicator ci = new ChartIndicator(si, this);
                this.chartIndicators.Add(ci.Indicator.IndicatorType, ci);
            }

            foreach (CustomTrendLine stl in source.CustomTrendLines.Values)
            {
                CustomTrendLine ctl = new CustomTrendLine(stl, this);
                this.customTrendLines.Add(ctl.Id, ctl);
            }

            foreach (CustomBand cb in source.CustomBands.Values)
            {
                CustomBand cb1 = new CustomBand(cb, this);
                this.customBands.Add(cb1.Id, cb1);
            }

            foreach (Annotation sa in source.Annotations.Values)
            {
                Annotation ca = new Annotation(sa, this);
                this.annotations.Add(ca.Id, ca);
            }
        }

        public static void CopyChartIndicators(Dictionary<EIndicatorType, ChartIndicator> source, Dictionary<EIndicatorType, ChartIndicator> dest)
        {
            Dictionary<EIndicatorType, ChartIndicator> old = new Dictionary<EIndicatorType, ChartIndicator>(dest);
            dest.Clear();

            foreach (ChartIndicator source_indicator in source.Values)
            {
                ChartIndicator dest_indicator;
                old.TryGetValue(source_indicator.Indicator.IndicatorType, out dest_indicator);
                if (dest_indicator == null)
                {
                    dest.Add(source_indicator.Indicator.IndicatorType, source_indicator);
                }
                else
                {
                    ChartIndicator.Copy(source_indicator, dest_indicator);
                    dest.Add(dest_indicator.Indicator.IndicatorType, dest_indicator);
                }
            }
        }

        public static void CopyCustomTrendLines(Dictionary<Guid, CustomTrendLine> source, Dictionary<Guid, CustomTrendLine> dest)
        {
            Dictionary<Guid, CustomTrendLine> old = new Dictionary<Guid, CustomTrendLine>(dest);
            dest.Clear();

            foreach (CustomTrendLine source_cs in source.Values)
            {
                CustomTrendLine dest_cs;
                old.TryGetValue(source_cs.Id, out dest_cs);
                if (dest_cs == null)
                {
                    dest.Add(source_cs.Id, source_cs);
                }
                else
                {
                    CustomTrendLine.Copy(source_cs, dest_cs);
                    dest.Add(dest_cs.Id, dest_cs);
                }
            }
        }

        public static void CopyCustomBands(Dictionary<Guid, CustomBand> source, Dictionary<Guid, CustomBand> dest)
        {
            Dictionary<Guid, CustomBand> old = new Dictionary<Guid, CustomBand>(dest);
            dest.Clear();

            foreach (CustomBand source_cb in source.Values)
            {
                CustomBand dest_cb;
                old.TryGetValue(source_cb.Id, out dest_cb);
                if (dest_cb == null)
                {
                    dest.Add(source_cb.Id, source_cb);
                }
                else
                {
                    CustomBand.Copy(source_cb, dest_cb);
                    dest.Add(dest_cb.Id, dest_cb);
                }
            }
        }

        public static void CopyAnnotations(Dictionary<Guid, Annotation> source, Dictionary<Guid, Annotation> dest)
        {
            Dictionary<Guid, Annotation> old = new Dictionary<Guid, Annotation>(dest);
            dest.Clear();

            foreach (Annotation source_cs in source.Values)
            {
                Annotation dest_cs;
                old.TryGetValue(source_cs.Id, out dest_cs);
                if (dest_cs == null)
                {
                    dest.Add(source_cs.Id, source_cs);
                }
                else
                {
                    Annotation.Copy(source_cs, dest_cs);
                    dest.Add(dest_cs.Id, dest_cs);
                }
            }
        }

        public override bool IsZoomedOutMax()
        {
            int days = (this.View.DataEnd - this.View.DataBegin).Days;
            int maxZoom = 0;
            if (days > 1463)
            {
                maxZoom = 10;
            }
            else if (days > 1097)
            {
                maxZoom = 9;
            }
            else if (days > 732)
            {
                maxZoom = 8;
            }
            else if (days > 366)
            {
                maxZoom = 7;
            }
            else if (days > 273)
            {
                maxZoom = 6;
            }
            else if (days > 183)
            {
                maxZoom = 5;
            }
            else if (days > 93)
            {
                maxZoom = 4;
            }
            else if (days > 62)
            {
                maxZoom = 3;
            }
            else if (days > 28)
            {
                maxZoom = 2;
            }
            else if (days > 14)
            {
                maxZoom = 1;
            }
            else if (days > 8)
            {
                maxZoom = 0;
            }

            return base.IsZoomedOutMax() || this.zoom >= maxZoom ||
                (this.View.DataFrom == this.View.DataBegin && this.View.DataTo == this.View.DataEnd);
        }

        public void SetZoomForDisplayRange()
        {
            switch (displayRange)
            {
                case EDisplayRange.Days:
                case EDisplayRange.Custom:
                    TimeSpan tsDays = dataTo - dataFrom;
                    if (tsDays.TotalDays >= 5 * 365)
                    {
                        zoom = 10;
                    }
                    else if (tsDays.TotalDays >= 4.00 * 365)
                    {
                        zoom = 9;
                    }
                    else if (tsDays.TotalDays >= 3.00 * 365)
                    {
                        zoom = 8;
                    }
                    else if (tsDays.TotalDays >= 2.00 * 365)
                    {
                        zoom = 7;
                    }
                    else if (tsDays.TotalDays >= (int)365)
                    {
                        zoom = 6;
                    }
                    else if (tsDays.TotalDays >= (int)9 * 30)
                    {
                        zoom = 5;
                    }
                    else if (tsDays.TotalDays >= (int)6 * 30)
                    {
                        zoom = 4;
                    }
                    else if (tsDays.TotalDays >= (int)3 * 30)
                    {
                        zoom = 3;
                    }
                    else if (tsDays.TotalDays >= (int)2 * 30)
                    {
                        zoom = 2;
                    }
                    else if (tsDays.TotalDays >= (int)1 * 30)
                    {
                        zoom = 1;
                    }
                    else
                    {
                        zoom = 0;
                    }

                    break;

                case EDisplayRange.Days14:
                    zoom = 0;
                    break;

                case EDisplayRange.Months1:
                    zoom = 1;
                    break;

                case EDisplayRange.Months2:
                    zoom = 2;
                    break;

                case EDisplayRange.Months3:
                    zoom = 3;
                    break;

                case EDisplayRange.Months6:
                    zoom = 4;
                    break;

                case EDisplayRange.Months9:
                    zoom = 5;
                    break;

                case EDisplayRange.Months12:
                    zoom = 6;
                    break;

                case EDisplayRange.Months24:
                    zoom = 7;
                    break;

                case EDisplayRange.Months36:
                    zoom = 8;
                    break;

                case EDisplayRange.Months48:
                    zoom = 9;
                    break;

                case EDisplayRange.Months60:
                    zoom = 10;
                    break;
            }
        }

        public void SetDisplayRangeForZoom()
        {
            switch (zoom)
            {
                case 0:
                    displayRange = EDisplayRange.Days14;
                    break;
                case 1:
                    displayRange = EDisplayRange.Months1;
                    break;
                case 2:
                    displayRange = EDisplayRange.Months2;
                    break;

                case 3:
                    displayRange = EDisplayRange.Months3;
                    break;

                case 4:
                    displayRange = EDisplayRange.Months6;
                    break;

                case 5:
                    displayRange = EDisplayRange.Months9;
                    break;

                case 6:
                    displayRange = EDisplayRange.Months12;
                    break;

                case 7:
                    displayRange = EDisplayRange.Months24;
                    break;

                case 8:
                    displayRange = EDisplayRange.Months36;
                    break;

                case 9:
                    displayRange = EDisplayRange.Months48;
                    break;

                case 10:
                    displayRange = EDisplayRange.Months60;
                    break;
            }
        }

        public override void Apply(View viewParam)
        {
            base.Apply(viewParam);

            this.showTitle = viewParam.Chart.ShowTitle;
            this.showLeftGridlines = viewParam.Chart.ShowLeftGridlines;
            this.showRightGridlines = viewParam.Chart.ShowRightGridlines;
            this.showLegend = viewParam.Chart.ShowLegend;
            this.legendCheckboxes = viewParam.Chart.LegendCheckboxes;

            this.barStyle = viewParam.Chart.BarStyle;
            this.cursorVertical = viewParam.Chart.CursorVertical;
            this.cursorHorizontal = viewParam.Chart.CursorHorizontal;
            this.cursorSnap = viewParam.Chart.CursorSnap;
            this.cursorFollow = viewParam.Chart.CursorFollow;
            this.showDeltas = viewParam.Chart.ShowDeltas;

            // Apply only the chart indicator values needed depending on the market this chart has.
            // The user may have made chart indicator changes while another market's chart was open.
            // The use must not be allowed to make changes that aren't applicable for the current market.
            foreach (ChartIndicator ci in viewParam.Chart.ChartIndicators.Values)
            {
                ChartIndicator chartIndicator = this.ChartIndicators[ci.Indicator.IndicatorType];
                bool visible = chartIndicator.IsVisible;
                bool hide = false;
                if (ci.Indicator.IndicatorType == EIndicatorType.Volume)
                {
                    hide = !ci.MarketFact.Contract.HasVolume || !chartIndicator.MarketFact.Contract.HasVolume;
                }
                else if (ci.Indicator.IndicatorType == EIndicatorType.OpenInterest)
                {
                    hide = !ci.MarketFact.Contract.HasOpenInterest || !chartIndicator.MarketFact.Contract.HasOpenInterest;
                }

                ChartIndicator.Apply(ci, chartIndicator);

                if (hide)
                {
                    chartIndicator.IsVisible = visible;
                }
            }
        }

        public void SetChart(Chart source)
        {
            if (EDisplayRange.Custom == source.DisplayRange ||
                EDisplayRange.Days == source.DisplayRange)
            {
                this.dataFrom = source.dataFrom;
                this.dataTo = source.dataTo;
                this.days = source.days;
            }

            Font = source.Font;
            fontColor = source.fontColor;
            backColor = source.backColor;
            Zoom = source.Zoom;
            DisplayRange = source.DisplayRange;

            this.showTitle = source.ShowTitle;
            this.showLeftGridlines = source.ShowLeftGridlines;
            this.showRightGridlines = source.ShowRightGridlines;
            this.showLegend = source.ShowLegend;
            this.legendCheckboxes = source.LegendCheckboxes;

            this.barStyle = source.BarStyle;
            this.cursorVertical = source.CursorVertical;
            this.cursorHorizontal = source.CursorHorizontal;
            this.cursorSnap = source.CursorSnap;
            this.cursorFollow = source.CursorFollow;
            this.showDeltas = source.ShowDeltas;

            ApplyDisplayRange();
            this.SetZoomForDisplayRange();
        }

        public void SetToFactory()
        {
            this.days = 0;
            Font = new System.Drawing.Font("Microsoft Sans Serif", 10);
            fontColor = 0;
            backColor = 0;
            Zoom = 5;
            DisplayRange = EDisplayRange.Months3;

            this.showTitle = true;
            this.showLeftGridlines = true;
            this.showRightGridlines = true;
            this.showLegend = true;
            this.legendCheckboxes = false;

            this.barStyle = EBarStyle.CandleSticks;
            this.cursorVertical = true;
            this.cursorHorizontal = false;
            this.cursorSnap = false;
            this.cursorFollow = false;
            this.showDeltas = false;

            this.dataTo = DateTime.Today;
            this.dataFrom = this.dataTo.AddMonths(-3);
            ApplyDisplayRange();
            this.SetZoomForDisplayRange();
        }
    }
}
