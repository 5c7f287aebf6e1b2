using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CyriRa;
using Singletons;
using Steema.TeeChart;
using Tests.Data;
using VPAdo;
using VPModel;
using Xunit;
using static Tests.App.BehindLicence;

namespace Tests.App
{
	/// <summary>
	/// Behind the licence check over the made-up data: the chart view of contract 11 (20 daily bars), its properties dialog and zoom.
	/// </summary>
	[Collection("Work folder")]
	public class ChartTests
	{
		static ChartIndicator Line(EIndicatorType type, string formula, bool visible)
		{
			var indicator = new Indicator { IndicatorType = type, Name = type.ToString(), Formula = formula, IsAllowed = true, IsValid = true, IndicatorUnit = EIndicatorUnit.Price, LineType = LineType.Indicator, Color = -16776961, LineWidth = 1 };
			var line = new ChartIndicator { Indicator = indicator, IsVisible = visible, IsActive = true, LineWidth = 1, Color = -16776961 };
			return line;
		}

		// The contract's chart view over its bars as the bars database gives them (the view loader asks for more periods than
		// 20), shown by FormMain.ShowView as the window shows a loaded view, then told its data changed as the loader tells it.
		internal static IndicatorChartTab OpenChart(FormMain form)
		{
			Contract contract = Ado.Instance.Cache.Contracts[BehindLicence.ContractId];
			DateTime begin = DateTime.MinValue, end;
			VPHelper.Helper.LoadContracts(contract, ref begin, out end);
			var view = new VPModel.View { CurrentViewType = EViewType.Chart, Contract = contract };
			foreach (DateTime day in contract.ContractDatas.Keys)
			{
				view.ViewableData.Add(day, (ContractData)contract.ContractDatas[day]);
			}
			view.DataFrom = view.ViewableData.Keys[0];
			view.DataTo = view.ViewableData.Keys[view.ViewableData.Count - 1];
			// Behind the refusing licence no indicator is allowed: the chart's own, made up as the start data would give them.
			view.Chart.ChartIndicators.Add(EIndicatorType.CandleUp, Line(EIndicatorType.CandleUp, null, true));
			view.Chart.ChartIndicators[EIndicatorType.CandleUp].Indicator.IndicatorUnit = EIndicatorUnit.PriceRange;
			view.Chart.ChartIndicators.Add(EIndicatorType.BarHL, Line(EIndicatorType.BarHL, "High(0)", false));
			view.Chart.ChartIndicators.Add(EIndicatorType.Close, Line(EIndicatorType.Close, "Close(0)", true));
			view.Chart.ChartIndicators.Add(EIndicatorType.MarketStrength, Line(EIndicatorType.MarketStrength, "Close(0)", false));
			view.Chart.ChartIndicators.Add(EIndicatorType.BuyerSellerStrength, Line(EIndicatorType.BuyerSellerStrength, "Close(0)", false));
			foreach (ChartIndicator line in view.Chart.ChartIndicators.Values)
			{
				// the candles' colour indicator has no formula: no values of its own
				line.MarketFact = line.Indicator.Formula == null ? new MarketFact() : VPHelper.Helper.ComputeMarketFact(view.DataFrom, view.DataTo, contract, line.Indicator.Formula);
			}
			form.Show();
			var tab = (IndicatorChartTab)form.ShowView(view, true);
			view.RaiseViewableDataChanged();
			Application.DoEvents();
			return tab;
		}

		[Fact]
		public void ChartShowsTheContractsBars()
		{
			BehindLicence.Run(form =>
			{
				IndicatorChartTab tab = OpenChart(form);
				Steema.TeeChart.Styles.Series bars = Field<TChart>(tab, "chart").Series[0];
				Assert.Equal(20, bars.Count);
				Assert.Equal(82d, bars.YValues[bars.Count - 1]);
			});
		}

		// The chart view as the market tree opens it and the window loads it.
		static IndicatorChartTab LoadChart(FormMain form)
		{
			form.Show();
			BehindLicence.NewPortfolio(form);
			return (IndicatorChartTab)form.GetTabView(BehindLicence.LoadView(form, EViewType.Chart));
		}

		// A catalogue of the indicators the chart reads by type (candles, market and buyer/seller strength) and those its
		// properties dialog reads (of the pieces' other products).
		static Indicator[] Catalogue()
		{
			Indicator[] catalogue = BehindLicence.Indicators("Close(0)", EIndicatorType.CandleUp, EIndicatorType.CandleDown, EIndicatorType.BarHL, EIndicatorType.MarketStrength, EIndicatorType.BuyerSellerStrength, EIndicatorType.KLineChart, EIndicatorType.Volume, EIndicatorType.BuySellChart, EIndicatorType.WinLossChart, EIndicatorType.MovingAverage, EIndicatorType.BollingerBand, EIndicatorType.KDChart, EIndicatorType.RSIChart, EIndicatorType.BiasChart, EIndicatorType.OBVChart, EIndicatorType.WilliamsChart, EIndicatorType.MACDChart, EIndicatorType.MarketProfile, EIndicatorType.ZoomChart, EIndicatorType.BSSummaryTable, EIndicatorType.ForeigherTable, EIndicatorType.DealerTable, EIndicatorType.DepositoryBSTable, EIndicatorType.FutureProfitsAndLossesTable, EIndicatorType.BSSummaryTableNoDay, EIndicatorType.BSQuotasTable, EIndicatorType.QuotasTable, EIndicatorType.LeverageTable, EIndicatorType.SliceBSTable, EIndicatorType.BidAskTable, EIndicatorType.OpenPxDiffTable, EIndicatorType.TotalBuySellRatio, EIndicatorType.BluePlanet, EIndicatorType.TailTable, EIndicatorType.BwTable, EIndicatorType.RisTable, EIndicatorType.RocTable);
			foreach (Indicator indicator in catalogue)
			{
				// drawn as lines, their checksums matching; the candles on a price range of their own (as OpenChart's)
				indicator.LineType = LineType.Indicator;
				indicator.Hash = GaldaZa.Crypt.Hash(indicator.Id.ToString() + indicator.Ordinal + indicator.GroupType);
				indicator.IndicatorUnit = indicator.IndicatorType == EIndicatorType.CandleUp ? EIndicatorUnit.PriceRange : indicator.IndicatorUnit;
			}
			return catalogue;
		}

		// A tool bar button as the user presses it: only when the window enables it (Mono's PerformClick presses it anyway).
		static void Press(ToolStripButton button)
		{
			Assert.True(button.Enabled);
			button.PerformClick();
		}

		[Fact]
		public void AnIndicatorSwitchedOnInThePropertiesAddsItsSeries()
		{
			BehindLicence.Run(form =>
			{
				IndicatorChartTab tab = LoadChart(form);
				TChart chart = Field<TChart>(tab, "chart");
				ChartIndicator strength = tab.View.Chart.ChartIndicators[EIndicatorType.MarketStrength];
				int drawn = chart.Series.Cast<Steema.TeeChart.Styles.Series>().Count(s => s.Count > 0);

				// Properties on the tool bar; on the indicators' page the user ticks the market strength, then OK.
				var answer = new Timer { Interval = 200 };
				answer.Tick += delegate
				{
					foreach (Form dialog in Application.OpenForms.OfType<IndicatorSettingsForm>().ToList())
					{
						answer.Stop();
						TabControl tabs = Field<TabControl>(dialog, "chartTabs");
						ListViewItem item = tabs.TabPages.OfType<IndicatorGroupTabPage>().SelectMany(p => p.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>()).Single(i => ((ChartIndicator)i.Tag).Indicator == strength.Indicator);
						tabs.SelectedTab = (TabPage)item.ListView.Parent;
						item.Checked = true;
						Field<Button>(dialog, "okButton").PerformClick();
					}
				};
				answer.Start();
				Press(Field<ToolStripButton>(form, "openButton"));
				Assert.Equal(drawn + 1, chart.Series.Cast<Steema.TeeChart.Styles.Series>().Count(s => s.Count > 0));
				// its line: a point a day of the view and one for the next day
				Assert.Equal(tab.View.ViewableData.Count + 1, ((Steema.TeeChart.Styles.Series)strength.Tag).Count);
			}, Catalogue());
		}

		[Fact]
		public void ZoomChangesTheBottomAxisRange()
		{
			BehindLicence.Run(form =>
			{
				Steema.TeeChart.Axis bottom = Field<TChart>(LoadChart(form), "chart").Axes.Bottom;
				double shown = bottom.Maximum - bottom.Minimum;
				// Zoom In zooms when it is pressed in (every other click): two weeks is its third step from three months,
				// which show the four weeks of bars; Zoom Out shows them again.
				for (int click = 0; click < 5; click++)
				{
					Press(Field<ToolStripButton>(form, "fitWidthButton"));
				}
				Assert.True(bottom.Maximum - bottom.Minimum < shown);
				Press(Field<ToolStripButton>(form, "fitHeightButton"));
				Assert.Equal(shown, bottom.Maximum - bottom.Minimum);
			}, Catalogue());
		}
	}
}
