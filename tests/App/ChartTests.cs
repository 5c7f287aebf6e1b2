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
		// The chart view as the market tree opens it and the window loads it.
		static IndicatorChartTab LoadChart(FormMain form)
		{
			form.Show();
			BehindLicence.NewPortfolio(form);
			return (IndicatorChartTab)form.GetTabView(BehindLicence.LoadView(form, EViewType.Chart));
		}

		// Properties on the tool bar; on the indicators' page the user ticks the indicator (and selects it to make the change given), then OK.
		static void ShowInProperties(FormMain form, ChartIndicator indicator, Action<IndicatorGroupTabPage> change = null)
		{
			using (BehindLicence.Answer("IndicatorSettingsForm", dialog =>
			{
				TabControl tabs = Field<TabControl>(dialog, "chartTabs");
				ListViewItem item = tabs.TabPages.OfType<IndicatorGroupTabPage>().SelectMany(p => p.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>()).Single(i => ((ChartIndicator)i.Tag).Indicator == indicator.Indicator);
				tabs.SelectedTab = (TabPage)item.ListView.Parent;
				item.Checked = true;
				if (change != null)
				{
					// a click selects the one row
					item.ListView.SelectedItems.Clear();
					item.Selected = true;
					change((IndicatorGroupTabPage)item.ListView.Parent);
				}
				Field<Button>(dialog, "okButton").PerformClick();
			}))
			{
				Press(Field<ToolStripButton>(form, "openButton"));
			}
		}

		// The contract's chart view loaded as the window loads it, over the catalogue, its candles shown as the user shows them.
		internal static IndicatorChartTab OpenChart(FormMain form)
		{
			IndicatorChartTab tab = LoadChart(form);
			ShowInProperties(form, tab.View.Chart.ChartIndicators[EIndicatorType.CandleUp]);
			return tab;
		}

		[Fact]
		public void ChartShowsTheContractsBars()
		{
			BehindLicence.Run(form =>
			{
				using (var boxes = new Tests.Service.WizardDownloadTests.MessageBoxCloser())
				{
					IndicatorChartTab tab = OpenChart(form);
					var candles = (Steema.TeeChart.Styles.Candle)tab.View.Chart.ChartIndicators[EIndicatorType.CandleUp].Tag;
					// One candle a bar of the view (the 18 from the third on), the last (i = 19) closing at 82, its high one
					// above and its low two below.
					Assert.Equal(18, tab.View.ViewableData.Count);
					Assert.Equal(18, candles.Count);
					Assert.Equal(82d, candles.YValues[17]);
					Assert.Equal(83d, Field<System.Collections.Generic.List<double>>(candles, "highs")[17]);
					Assert.Equal(80d, Field<System.Collections.Generic.List<double>>(candles, "lows")[17]);
					// The stochastic's simple average: on its last day, the mean of the 20 days up to it, those before the view as none.
					System.Collections.SortedList closes = tab.View.Chart.ChartIndicators[EIndicatorType.SP_d].MarketFact.ComputedValues;
					System.Collections.SortedList average = tab.View.Chart.ChartIndicators[EIndicatorType.SPStochD_SMA].MarketFact.ComputedValues;
					DateTime last = (DateTime)average.GetKey(average.Count - 1);
					Assert.Equal(closes.Keys.Cast<DateTime>().Where(day => day <= last).Sum(day => (double)closes[day]) / 20, (double)average[last], 9);
					Assert.Empty(boxes.Texts);
				}
			}, Catalogue());
		}

		// A catalogue of the indicators the chart reads by type (candles and the open, drawn from the bars and so without a formula, market
		// and buyer/seller strength), a moving average a new chart shows (on the trend price axis, whose range lets lines be
		// drawn), those its properties dialog reads (of the pieces' other products) and a stochastic with its simple average.
		internal static Indicator[] Catalogue()
		{
			Indicator[] catalogue = BehindLicence.Indicators("", EIndicatorType.CandleUp, EIndicatorType.CandleDown, EIndicatorType.Open).Concat(BehindLicence.Indicators("Close(0)", EIndicatorType.SlowMA, EIndicatorType.BarHL, EIndicatorType.MarketStrength, EIndicatorType.BuyerSellerStrength, EIndicatorType.KLineChart, EIndicatorType.Volume, EIndicatorType.BuySellChart, EIndicatorType.WinLossChart, EIndicatorType.MovingAverage, EIndicatorType.BollingerBand, EIndicatorType.KDChart, EIndicatorType.RSIChart, EIndicatorType.BiasChart, EIndicatorType.OBVChart, EIndicatorType.WilliamsChart, EIndicatorType.MACDChart, EIndicatorType.MarketProfile, EIndicatorType.ZoomChart, EIndicatorType.BSSummaryTable, EIndicatorType.ForeigherTable, EIndicatorType.DealerTable, EIndicatorType.DepositoryBSTable, EIndicatorType.FutureProfitsAndLossesTable, EIndicatorType.BSSummaryTableNoDay, EIndicatorType.BSQuotasTable, EIndicatorType.QuotasTable, EIndicatorType.LeverageTable, EIndicatorType.SliceBSTable, EIndicatorType.BidAskTable, EIndicatorType.OpenPxDiffTable, EIndicatorType.TotalBuySellRatio, EIndicatorType.BluePlanet, EIndicatorType.TailTable, EIndicatorType.BwTable, EIndicatorType.RisTable, EIndicatorType.RocTable, EIndicatorType.SP_d, EIndicatorType.SPStochD_SMA)).ToArray();
			foreach (Indicator indicator in catalogue)
			{
				// drawn as lines, their checksums matching; the candles on a price range of their own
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

				ShowInProperties(form, strength);
				Assert.Equal(drawn + 1, chart.Series.Cast<Steema.TeeChart.Styles.Series>().Count(s => s.Count > 0));
				// its line: a point a day of the view and one for the next day
				Assert.Equal(tab.View.ViewableData.Count + 1, ((Steema.TeeChart.Styles.Series)strength.Tag).Count);
				// the bars' open prices, a point a day
				ChartIndicator open = tab.View.Chart.ChartIndicators[EIndicatorType.Open];
				ShowInProperties(form, open);
				var openLine = (Steema.TeeChart.Styles.Series)open.Tag;
				Assert.Equal(tab.View.ViewableData.Values.Select(d => d.OpenPrice), Enumerable.Range(0, tab.View.ViewableData.Count).Select(i => openLine.YValues[i]));
			}, Catalogue());
		}

		[Fact]
		public void AColourChosenForAnIndicatorsSecondLineGoesToThatLinePastASpacer()
		{
			// the moving average's lines: a spacer, which its rows skip, then its signal line
			Indicator[] catalogue = Catalogue();
			Indicator average = catalogue.Single(i => i.IndicatorType == EIndicatorType.MovingAverage);
			Indicator[] lines = BehindLicence.Indicators("Close(0)", EIndicatorType.Spacer, EIndicatorType.SignalLine);
			for (int ordinal = 0; ordinal < lines.Length; ordinal++)
			{
				lines[ordinal].ParentIndicatorId = average.Id;
				lines[ordinal].Ordinal = 1000 + ordinal;
				lines[ordinal].LineType = LineType.Indicator;
				lines[ordinal].Hash = GaldaZa.Crypt.Hash(lines[ordinal].Id.ToString() + lines[ordinal].Ordinal + lines[ordinal].GroupType);
			}
			BehindLicence.Run(form =>
			{
				IndicatorChartTab tab = LoadChart(form);
				ShowInProperties(form, tab.View.Chart.ChartIndicators[EIndicatorType.MovingAverage], page => Field<VPUI.ColorButton>(page, "colorButton_Input2").CenterColor = System.Drawing.Color.Red);
				Assert.Equal(System.Drawing.Color.Red.ToArgb(), tab.View.Chart.ChartIndicators[EIndicatorType.SignalLine].Color);
			}, catalogue.Concat(lines).ToArray());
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
