/*
 * Holds a report view: the settings it inherits from ViewBase plus one ReportIndicator per
 * indicator type, keyed by EIndicatorType. A new report gets a fresh Guid and factory display
 * settings. The copy constructor takes the base settings from another report and builds new
 * indicator objects that point back to this one. Clone, Copy and Apply move settings between
 * existing reports, each with its own rule for the indicator table. SetReport and SetToFactory
 * both end by calling ApplyDisplayRange.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace VPModel
{
    [Serializable]
    [DataContract]
    public class Report : ViewBase
    {
        private Dictionary<EIndicatorType, ReportIndicator> reportIndicators = new Dictionary<EIndicatorType, ReportIndicator>();

        /*routine for report which has been created anew*/
        public Report()
        {
            Id = Guid.NewGuid();

            SetToFactory();
        }

        public override Entity New()
        {
            return (new Report());
        }

        public Report(Report report)
            : base(report)
        {
            // The base constructor has already run with the other report; the Id is replaced
            // afterwards so the copy never shares the source's Guid.
            Id = Guid.NewGuid();

            CopyToNew(report);
        }

        /*pretty straightforward clone*/
        public Report Clone()
        {
            Report report = this.MemberwiseClone() as Report;
            // Indicators are cloned one by one and re-pointed at the new report. Keeping the
            // memberwise-copied dictionary would leave both reports editing the same
            // ReportIndicator objects.
            report.reportIndicators = new Dictionary<EIndicatorType, ReportIndicator>(reportIndicators.Count);
            foreach (ReportIndicator reportIndicator in reportIndicators.Values)
            {
                ReportIndicator r = reportIndicator.Clone();
                report.reportIndicators.Add(reportIndicator.Indicator.IndicatorType, r);
                r.Report = report;
            }

            return report;
        }

        /*copy all members from source to dest*/
        public static void Copy(Report source, Report dest)
        {
            ViewBase.Copy(source, dest);

            /*We're trying to avoid overwriting dest's members*/
            Dictionary<EIndicatorType, ReportIndicator> originalDestinationReportIndicators = new Dictionary<EIndicatorType, ReportIndicator>(dest.ReportIndicators);
            // The snapshot above is taken before clearing so dest's indicator objects can be
            // reused. A type in both reports keeps dest's object, updated in place. A type only in
            // source gets a new ReportIndicator owned by dest. A type only in dest is dropped.
            dest.ReportIndicators.Clear();

            /*copy the report_indicators table*/
            foreach (ReportIndicator reportIndicator in source.ReportIndicators.Values)
            {
                ReportIndicator destinationReportIndicator;
                originalDestinationReportIndicators.TryGetValue(reportIndicator.Indicator.IndicatorType, out destinationReportIndicator);
                if (destinationReportIndicator == null)
                {
                    dest.ReportIndicators.Add(reportIndicator.Indicator.IndicatorType, new ReportIndicator(reportIndicator, dest));
                }
                else
                {
                    ReportIndicator.Copy(reportIndicator, destinationReportIndicator);
                    dest.ReportIndicators.Add(destinationReportIndicator.Indicator.IndicatorType, destinationReportIndicator);
                }
            }
        }

        private void CopyToNew(Report source)
        {
            foreach (ReportIndicator reportIndicator in source.ReportIndicators.Values)
            {
                ReportIndicator copiedReportIndicator = new ReportIndicator(reportIndicator, this);
                reportIndicators.Add(copiedReportIndicator.Indicator.IndicatorType, copiedReportIndicator);
            }
        }

        //Applying sets the values, without changing the indicators
        public override void Apply(View viewParam)
        {
            base.Apply(viewParam);

            foreach (ReportIndicator indParam in viewParam.Report.ReportIndicators.Values)
            {
                // The indexer throws KeyNotFoundException when this report lacks a type present in
                // viewParam's report, so both reports must hold the same indicator types.
                ReportIndicator ind = ReportIndicators[indParam.Indicator.IndicatorType];
                ReportIndicator.Apply(indParam, ind);
            }
       }

        [DataMember]
        public Dictionary<EIndicatorType, ReportIndicator> ReportIndicators
        {
            get { return reportIndicators; }
            set { reportIndicators = value; }
        }

        /*normal setting*/
        public void SetReport(Report source)
        {
            // Dates and day count are taken only for the Custom and Days ranges. For any other
            // range this report's own dates and days stay as they were.
            if (EDisplayRange.Custom == source.DisplayRange || EDisplayRange.Days == source.DisplayRange)
            {
                dataFrom = source.dataFrom;
                dataTo = source.dataTo;
                days = source.days;
            }

            Font = source.Font;
            fontColor = source.fontColor;
            backColor = source.backColor;

            DisplayRange = source.DisplayRange;

            Zoom = source.Zoom;

            // Called last so it sees the DisplayRange, dates and days set above.
            ApplyDisplayRange();
        }

        /*all for factory settings*/
        public void SetToFactory()
        {
            this.days = 0;
            this.Font = new System.Drawing.Font("Microsoft San Serif", 10);
            this.fontColor = 0;
            this.backColor = 0;
            this.DisplayRange = EDisplayRange.Days14;

            this.Zoom = 5;

            this.dataTo = DateTime.Today;
            // Gives a window of 14 days ending at today's midnight, since DateTime.Today has no
            // time part; this matches the Days14 range set above.
            this.dataFrom = this.dataTo.AddDays(-14);

            this.ApplyDisplayRange();

        }
    }
}
