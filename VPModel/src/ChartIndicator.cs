using System;
using System.Runtime.Serialization;

namespace VPModel
{
    [DataContract]
    public class ChartIndicator : IndicatorBase
    {
        private int color;
        private int lineWidth;
        private double threshold;
        private bool isVisible;
        private Chart chart;

        private Guid chartId = Guid.Empty;
        private bool isActive = true;
        private LineType lineType;
        private bool showInLegend = true;

        public ChartIndicator()
        {
        }

        public override Entity New()
        {
            return new ChartIndicator();
        }

        public ChartIndicator(ChartIndicator chartIndicator, Chart chart)
        {
            Id = Guid.NewGuid();
            CopyToNew(chartIndicator, chart);
        }

        #region Database columns
        [DataMember]
        public Guid ChartId
        {
            get
            {
                return this.chartId;
            }

            set
            {
                this.chartId = value;
            }
        }

        [DataMember]
        public int Color
        {
            get
            {
                return this.color;
            }

            set
            {
                this.color = value;
            }
        }

        [DataMember]
        public int LineWidth
        {
            get
            {
                return this.lineWidth;
            }

            set
            {
                this.lineWidth = value;
            }
        }

        [DataMember]
        public double Threshold
        {
            get
            {
                return this.threshold;
            }

            set
            {
                this.threshold = value;
            }
        }

        [DataMember]
        public bool IsVisible
        {
            get
            {
                return this.isVisible;
            }

            set
            {
                this.isVisible = value;
            }
        }

        [DataMember]
        public bool IsActive
        {
            get
            {
                return this.isActive;
            }

            set
            {
                this.isActive = value;
            }
        }

        [DataMember]
        public LineType LineType
        {
            get
            {
                return this.lineType;
            }

            set
            {
                this.lineType = value;
            }
        }

        [DataMember]
        public bool ShowInLegend
        {
            get
            {
                return this.showInLegend;
            }

            set
            {
                this.showInLegend = value;
            }
        }
        #endregion

        public ChartIndicator Clone()
        {
            return this.MemberwiseClone() as ChartIndicator;
        }

        public static void Copy(ChartIndicator source, ChartIndicator dest)
        {
            IndicatorBase.Copy(source, dest);

            dest.chartId = source.chartId;
            dest.chart = source.chart;
            ChartIndicator.Apply(source, dest);
        }

        public static void Apply(ChartIndicator source, ChartIndicator dest)
        {
            dest.color = source.color;
            dest.lineWidth = source.lineWidth;
            dest.threshold = source.threshold;
            dest.isVisible = source.isVisible;
            dest.isActive = source.isActive;
            dest.lineType = source.lineType;
            dest.showInLegend = source.showInLegend;
        }

        // Copy constructor except the new object is always considered a valid new insert
        private void CopyToNew(ChartIndicator source, Chart parent)
        {
            this.chartId = parent.Id;
            this.chart = parent;
            this.CopyToNewBase(source);

            ChartIndicator.Apply(source, this);
        }
        
        #region Properties
        [IgnoreDataMember]
        public Chart Chart
        {
            get
            {
                return this.chart;
            }

            set
            {
                this.chart = value;
            }
        }
        #endregion

        // Read by the chart tab's labels and axes; no provider fills them.
        public bool IsEmptyRow { get; set; }
        public double LastValue { get; set; }
        public bool IsCustom { get; set; }

        public static bool RequiresVolume(ChartIndicator ci, Contract contract)
        {
            return (ci.Indicator.UsesVolume && !contract.HasVolume) ||
                (ci.Indicator.IndicatorType == EIndicatorType.OpenInterest && !contract.HasOpenInterest);
        }
    }
}
