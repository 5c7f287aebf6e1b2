using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CyriRa;
using Microsoft.Reporting.WinForms;
using Tests.Data;
using VPAdo;
using View = VPModel.View;
using EDisplayRange = VPModel.EDisplayRange;
using EIndicatorGroupType = VPModel.EIndicatorGroupType;
using EIndicatorType = VPModel.EIndicatorType;
using Indicator = VPModel.Indicator;
using EViewType = VPModel.EViewType;
using Xunit;

namespace Tests.App
{
	/// <summary>
	/// Behind the licence check: a report view opened in the main window (FormReport over the report viewer) and its tab closed.
	/// </summary>
	[Collection("Work folder")]
	public class ReportTests
	{
		// The report's indicators, each the close.
		static Indicator[] Columns()
		{
			return BehindLicence.Indicators("Close(0)", EIndicatorType.TrendS, EIndicatorType.TrendM, EIndicatorType.TrendL, EIndicatorType.PTrendS, EIndicatorType.PTrendM, EIndicatorType.PTrendL, EIndicatorType.DifPTrendS, EIndicatorType.DifPTrendM, EIndicatorType.DifPTrendL, EIndicatorType.PStrength, EIndicatorType.PIndex, EIndicatorType.PHigh, EIndicatorType.PLow);
		}

		[Fact]
		public void ReportViewOfTheContractListsItsDaysAndRendersAPage()
		{
			BehindLicence.Run(form =>
			{
				form.Show();
				// A new portfolio (Portfolio, New Portfolio), whose report page setup is set as a portfolio's load sets it.
				BehindLicence.NewPortfolio(form);
				FormReport.ResetPrintDocument();
				View view = BehindLicence.LoadView(form, EViewType.Report);
				ReportViewer viewer = BehindLicence.Field<ReportViewer>(form.GetTabView(view), "reportViewer");
				BindingSource days = (BindingSource)viewer.LocalReport.DataSources[0].Value;
				// The viewer lists the two weeks of days up to the contract's last bar under its market and contract.
				Assert.Equal(11, days.Count);
				Assert.Equal(new DateTime(2024, 5, 31).ToShortDateString(), ((ReportContractData)days[10]).DataDate);
				// The made-up bars store no predictions: such a day has no market fact, and the report prints "n/a" there.
				Assert.False(view.ViewableData[new DateTime(2024, 5, 31)].HasMarketFact);
				Assert.Equal(GaldaZa.Constants.CONDEFAULT, ((ReportContractData)days[10]).PHighN);
				Assert.Contains("Contract info: Crude Oil - Crude Oil Dec 2024", viewer.Controls.OfType<Label>().Single().Text);
				// The definition it names is in the program, and the report renders as pages.
				Assert.NotNull(typeof(FormMain).Assembly.GetManifestResourceStream(viewer.LocalReport.ReportEmbeddedResource));
				var pages = new List<Stream>();
				Warning[] warnings;
				viewer.LocalReport.Render("Image", null, (name, extension, encoding, mimeType, willSeek) => { var page = new MemoryStream(); pages.Add(page); return page; }, out warnings);
				Assert.NotEmpty(pages);
				// Window, Close closes its tab with no error.
				using (var boxes = new Tests.Service.WizardDownloadTests.MessageBoxCloser())
				{
					BehindLicence.Field<ToolStripMenuItem>(form, "closeTabMenuItem").PerformClick();
					Assert.Empty(boxes.Texts);
				}
				Assert.Null(form.GetTabView(view));
			},
			Columns());
		}

		[Fact]
		public void AReportsColumnsAreReadBackWithThePortfolio()
		{
			BehindLicence.Run(form =>
			{
				form.Show();
				BehindLicence.NewPortfolio(form);
				View view = BehindLicence.LoadView(form, EViewType.Report);
				string name = form.ActiveDocument.CurrentWorkspace.Name;
				// Saved from the portfolio menu, the portfolios read again and the portfolio opened as the tree opens it.
				BehindLicence.SavePortfolio(form);
				Guid[] saved = view.Report.ReportIndicators.Values.Select(i => i.Id).ToArray();
				BehindLicence.ReopenPortfolio(form, name);
				// Its columns are the rows stored for it, not new ones from the defaults.
				Assert.Equal(saved, form.ActiveDocument.CurrentWorkspace.Views.Values.Single().Report.ReportIndicators.Values.Select(i => i.Id).ToArray());
			},
			Columns());
		}
	}
}
