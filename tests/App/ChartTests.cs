using System;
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
	/// Behind the licence check over the made-up data: the chart view of contract 11 (20 daily bars).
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
			using (new WorkFolder())
			{
				FormMain form = BehindLicence.Open();
				try
				{
					IndicatorChartTab tab = OpenChart(form);
					Steema.TeeChart.Styles.Series bars = Field<TChart>(tab, "chart").Series[0];
					Assert.Equal(20, bars.Count);
					Assert.Equal(82d, bars.YValues[bars.Count - 1]);
				}
				finally
				{
					BehindLicence.Close(form);
				}
			}
		}
	}
}
