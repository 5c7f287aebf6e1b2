using System;
using System.Runtime.Serialization;

namespace VPModel
{
    [DataContract]
    public class ReportIndicator : IndicatorBase
    {
        private Report report = null;
        private Guid reportId = Guid.Empty;

        public ReportIndicator()
        {
        }

        public override Entity New()
        {
            return (new ReportIndicator());
        }

        public ReportIndicator(ReportIndicator reportIndicator, Report report)
        {
            Id = Guid.NewGuid();

            CopyToNew(reportIndicator, report);
        }

        [DataMember]
		public Guid ReportId
		{
			get { return reportId; }
			set { reportId = value; }
		}

		#region Clone & Copy
		/// <summary>
        /// Make a copy of the ReportIndicator instance
        /// </summary>
        /// <returns>ReportIndicator instance copy</returns>
        public ReportIndicator Clone()
        {
            return this.MemberwiseClone() as ReportIndicator;
        }

        /// <summary>
        /// Copy ReportIndicator instance members from source to
        /// dest
        /// </summary>
        /// <param name="source">source ReportIndicator instance</param>
        /// <param name="dest">dest ReportIndicator instance</param>
        public static void Copy(ReportIndicator source, ReportIndicator dest)
        {
            IndicatorBase.Copy(source, dest);
            
            dest.reportId = source.reportId;
            dest.report = source.report;
        }

        public static void Apply(ReportIndicator source, ReportIndicator dest)
        {
        }
        #endregion

        /// <summary> Copies Report_Indicator into a new one. </summary>
        /// <param name='reportIndicator'>Report_Indicator to copy</param>
        /// <param name='report'>to which Report it belongs</param>
        private void CopyToNew(ReportIndicator reportIndicator, Report report)
        {
            this.reportId = report.Id;
            this.report = report;

            CopyToNewBase(reportIndicator);
            ReportIndicator.Apply(reportIndicator, this);
        }

        //inner ref
        [IgnoreDataMember]
        public Report Report
        {
            get { return report; }
            set { report = value; }
        }

    }
}
