namespace CyriRa
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using Microsoft.Reporting.WinForms;
    using System.Windows.Forms;
    public partial class FormReportPrintPreview : Form
    {
        private IContainer components;
        private ReportViewer reportViewer;
        private ToolTip toolTip;
        private ReportParameter[] reportParams = new ReportParameter[4];
        private ReportParameter[] reportFormatParams = new ReportParameter[5];
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            components = new Container();
            reportViewer = new ReportViewer();
            toolTip = new ToolTip(components);
            SuspendLayout();
            reportViewer.Dock = DockStyle.Fill;
            reportViewer.Location = new System.Drawing.Point(0, 0);
            reportViewer.Name = "reportViewer";
            reportViewer.PromptAreaCollapsed = false;
            reportViewer.ShowCredentialPrompts = false;
            reportViewer.ShowDocumentMapButton = false;
            reportViewer.ShowExportButton = false;
            reportViewer.ShowFindControls = false;
            reportViewer.ShowParameterPrompts = false;
            reportViewer.ShowPrintButton = false;
            reportViewer.ShowRefreshButton = false;
            reportViewer.Size = new System.Drawing.Size(787, 478);
            reportViewer.TabIndex = 0;
            AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(787, 478);
            Controls.Add(reportViewer);
            Name = "FormReportPrintPreview";
            Text = "FormReportPrintPreview";
            Load += new EventHandler(FormReportPrintPreview_Load);
            ResumeLayout(false);
        }
    }
}
