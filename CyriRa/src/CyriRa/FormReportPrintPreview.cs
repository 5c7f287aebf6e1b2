/*
 * Shows a local report in print layout: the four-argument constructor attaches one data source,
 * the embedded report definition and two parameter sets, and the Load handler applies them and
 * renders. Subreports are fed the same data source as the main report.
 */
namespace CyriRa
{
    using System;
    using System.Windows.Forms;
    using Microsoft.Reporting.WinForms;
    public partial class FormReportPrintPreview : Form
    {
        public FormReportPrintPreview()
        {
            this.InitializeComponent();
            this.toolTip.OwnerDraw = false;
        }

        public FormReportPrintPreview(ReportDataSource dailyReportSource, ReportParameter[] reportParams, ReportParameter[] reportFormatParams, string embeddedResource)
        {
            this.InitializeComponent();
            this.toolTip.OwnerDraw = false;
            // This becomes DataSources[0], the entry the subreport handler reuses.
            this.reportViewer.LocalReport.DataSources.Add(dailyReportSource);
            this.reportViewer.LocalReport.ReportEmbeddedResource = embeddedResource;
            this.reportParams = reportParams;
            this.reportFormatParams = reportFormatParams;
        }

        private void FormReportPrintPreview_Load(object sender, EventArgs e)
        {
            // The handler is hooked before RefreshReport so subreport requests raised while
            // rendering find their data.
            this.reportViewer.LocalReport.SubreportProcessing += new SubreportProcessingEventHandler(this.reportViewer_SubreportProcessing);
            this.reportViewer.LocalReport.SetParameters(this.reportParams);
            this.reportViewer.SetDisplayMode(DisplayMode.PrintLayout);
            // The second parameter set is applied by its own call, still before rendering.
            this.reportViewer.LocalReport.SetParameters(this.reportFormatParams);
            this.reportViewer.RefreshReport();
        }

        private void reportViewer_SubreportProcessing(object sender, SubreportProcessingEventArgs e)
        {
            // Every subreport request gets the main report's first data source, whatever subreport
            // asked.
            e.DataSources.Add(this.reportViewer.LocalReport.DataSources[0]);
        }
    }
}
