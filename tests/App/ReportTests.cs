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
	/// Behind the licence check: a report view opened in the main window (FormReport over the report viewer).
	/// </summary>
	[Collection("Work folder")]
	public class ReportTests
	{
		[Fact]
		public void ReportViewOfTheContractListsItsDaysAndRendersAPage()
		{
			using (new WorkFolder())
			{
				FormMain form = BehindLicence.Open();
				string dataBegin = CyriRaMgr.AppMgr.VPProperties.DataBeginDate;
				try
				{
					form.Show();
					// A new portfolio (Portfolio, New Portfolio), whose report page setup is set as a portfolio's load sets it.
					((ToolStripMenuItem)((MenuStrip)typeof(FormMain).GetField("mainMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Items[1]).DropDownItems[0].PerformClick();
					FormReport.ResetPrintDocument();
					// The display-range box's names are hidden strings (README): it gets one empty entry per range.
					ToolStripComboBox ranges = (ToolStripComboBox)typeof(FormMain).GetField("displayRangeBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
					ranges.Items.AddRange(Enum.GetNames(typeof(EDisplayRange)).Select(n => (object)string.Empty).ToArray());
					// A user who keeps data from May 2024, when the contract's bars are.
					CyriRaMgr.AppMgr.VPProperties.DataBeginDate = "2024-05-01";
					// The report's indicators, which the start data does not hold: each the close, in a group no licence withholds.
					foreach (EIndicatorType type in new[] { EIndicatorType.TrendS, EIndicatorType.TrendM, EIndicatorType.TrendL, EIndicatorType.PTrendS, EIndicatorType.PTrendM, EIndicatorType.PTrendL, EIndicatorType.DifPTrendS, EIndicatorType.DifPTrendM, EIndicatorType.DifPTrendL, EIndicatorType.PStrength, EIndicatorType.PIndex, EIndicatorType.PHigh, EIndicatorType.PLow })
					{
						Indicator indicator = new Indicator { Id = Guid.NewGuid(), IndicatorType = type, Name = type.ToString(), Formula = "Close(0)", GroupType = EIndicatorGroupType.Velocity, Ordinal = (int)type };
						Ado.Instance.Cache.Indicators.Add(indicator.Id, indicator);
					}
					// The contract's report view opened in the main window, loaded in the background, then
					// rendered as the main window's render timer renders a loaded view (its data changed).
					View view = new View();
					view.CurrentViewType = EViewType.Report;
					view.Contract = Ado.Instance.Cache.Contracts[BehindLicence.ContractId];
					form.ShowView(view, false);
					bool loaded = false;
					CyriRaMgr.BackgroundTaskList.Instance.FirstBackgroudTask.StartLoadViews((o, e) => { }, (o, e) => loaded = true, new List<View> { view });
					for (DateTime until = DateTime.Now.AddSeconds(30); !loaded && DateTime.Now < until; Thread.Sleep(10))
					{
						Application.DoEvents();
					}
					view.RaiseViewableDataChanged();
					ReportViewer viewer = (ReportViewer)typeof(FormReport).GetField("reportViewer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form.GetTabView(view));
					BindingSource days = (BindingSource)viewer.LocalReport.DataSources[0].Value;
					// The viewer lists the two weeks of days up to the contract's last bar under its market and contract.
					Assert.Equal(11, days.Count);
					Assert.Equal(new DateTime(2024, 5, 31).ToShortDateString(), ((ReportContractData)days[10]).DataDate);
					Assert.Contains("Contract info: Crude Oil - Crude Oil Dec 2024", viewer.Controls.OfType<Label>().Single().Text);
					// The definition it names is in the program, and the report renders as pages.
					Assert.NotNull(typeof(FormMain).Assembly.GetManifestResourceStream(viewer.LocalReport.ReportEmbeddedResource));
					var pages = new List<Stream>();
					Warning[] warnings;
					viewer.LocalReport.Render("Image", null, (name, extension, encoding, mimeType, willSeek) => { var page = new MemoryStream(); pages.Add(page); return page; }, out warnings);
					Assert.NotEmpty(pages);
				}
				finally
				{
					Ado.Instance.Cache.Indicators.Clear();
					CyriRaMgr.AppMgr.VPProperties.DataBeginDate = dataBegin;
					BehindLicence.Close(form);
				}
			}
		}
	}
}
