using System;

namespace VPModel
{
    public class Annotation : UserDataEntity
    {
        private DateTime xAxis;
        private float yAxis;
        private DateTime created;
        private DateTime updated;
        private Chart chart;

        private Guid chartId = Guid.Empty;
        private Guid linkedTo = Guid.Empty;
        private string description = string.Empty;

        public Annotation()
        {
        }

        public override Entity New()
        {
            return new Annotation();
        }
        
        public Annotation(Annotation annotation, Chart chart)
        {
            Id = Guid.NewGuid();
            CopyToNew(annotation, chart);
        }

        #region Database columns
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

        public Guid LinkedTo
        {
            get
            {
                return this.linkedTo;
            }

            set
            {
                this.linkedTo = value;
            }
        }

        public string Description
        {
            get
            {
                return this.description;
            }

            set
            {
                this.description = value;
            }
        }
        #endregion

        public DateTime XAxis
        {
            get
            {
                return this.xAxis;
            }

            set
            {
                this.xAxis = value;
            }
        }

        public float YAxis
        {
            get
            {
                return this.yAxis;
            }

            set
            {
                this.yAxis = value;
            }
        }

        public DateTime Created
        {
            get
            {
                return this.created;
            }

            set
            {
                this.created = value;
            }
        }

        public DateTime Updated
        {
            get
            {
                return this.updated;
            }

            set
            {
                this.updated = value;
            }
        }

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

        public Annotation Clone()
        {
            return this.MemberwiseClone() as Annotation;
        }

        public static void Copy(Annotation source, Annotation dest)
        {
            dest.Id = source.Id;
            dest.chartId = source.chartId;
            dest.description = source.description;
            dest.chart = source.chart;
            dest.created = source.created;
            dest.updated = source.updated;
            Annotation.Apply(source, dest);
        }

        public static void Apply(Annotation source, Annotation dest)
        {
            dest.linkedTo = source.linkedTo;
            dest.xAxis = source.xAxis;
            dest.yAxis = source.yAxis;
        }

        private void CopyToNew(Annotation source, Chart parent)
        {
            this.chartId = source.chartId;
            this.description = source.description;
            this.chart = source.chart;
            this.created = source.created;
            this.updated = source.updated;
            Annotation.Apply(source, this);
        }
    }
}
