// Stand-in for Microsoft.Reporting.WinForms ReportViewer: a UserControl that, on RefreshReport, shows the report's
// parameters as text and its first data source's rows in a DataGridView. Not the vendor's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Microsoft.Reporting.WinForms
{
	public class ReportViewer : UserControl
	{
		private readonly LocalReport localReport = new LocalReport();
		private readonly Label parameterText = new Label();
		private readonly DataGridView rows = new DataGridView();

		public ReportViewer()
		{
			parameterText.Dock = DockStyle.Top;
			parameterText.AutoSize = true;
			parameterText.Padding = new Padding(4);
			rows.Dock = DockStyle.Fill;
			rows.ReadOnly = true;
			rows.AllowUserToAddRows = false;
			rows.AllowUserToDeleteRows = false;
			rows.RowHeadersVisible = false;
			rows.BackgroundColor = SystemColors.Window;
			Controls.Add(rows);
			Controls.Add(parameterText);
			ZoomPercent = 100;
			SystemEvents.UserPreferenceChanged += OnUserPreferenceChanged;
		}

		public event RenderingCompleteEventHandler RenderingComplete;

		public LocalReport LocalReport
		{
			get { return localReport; }
		}

		public ZoomMode ZoomMode { get; set; }

		public int ZoomPercent { get; set; }

		public bool DocumentMapCollapsed { get; set; }

		public int DocumentMapWidth { get; set; }

		public bool IsDocumentMapWidthFixed { get; set; }

		public bool PromptAreaCollapsed { get; set; }

		public bool ShowBackButton { get; set; }

		public bool ShowDocumentMapButton { get; set; }

		public bool ShowPromptAreaButton { get; set; }

		public bool ShowToolBar { get; set; }

		public bool ShowCredentialPrompts { get; set; }

		public bool ShowExportButton { get; set; }

		public bool ShowFindControls { get; set; }

		public bool ShowParameterPrompts { get; set; }

		public bool ShowPrintButton { get; set; }

		public bool ShowRefreshButton { get; set; }

		/// <summary>Accepted; the stand-in always shows the same table.</summary>
		public void SetDisplayMode(DisplayMode mode)
		{
		}

		/// <summary>Shows the parameters and the first data source's rows, then raises RenderingComplete.</summary>
		public void RefreshReport()
		{
			List<string> lines = localReport.HeaderLines();
			parameterText.Text = string.Join(Environment.NewLine, lines.ToArray());
			rows.DataSource = localReport.DataSources.List.Count > 0 ? localReport.DataSources[0].Value : null;
			if (IsHandleCreated)
			{
				BeginInvoke(new MethodInvoker(OnRenderingComplete));
			}
			else
			{
				OnRenderingComplete();
			}
		}

		/// <summary>Forgets the report, its data sources and parameters.</summary>
		public void Reset()
		{
			localReport.Clear();
			rows.DataSource = null;
			parameterText.Text = string.Empty;
		}

		public void OnUserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
		{
			Invalidate(true);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				SystemEvents.UserPreferenceChanged -= OnUserPreferenceChanged;
			}
			base.Dispose(disposing);
		}

		private void OnRenderingComplete()
		{
			RenderingComplete?.Invoke(this, new RenderingCompleteEventArgs());
		}
	}
}
