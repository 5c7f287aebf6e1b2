using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CyriRa;
using CyriRaMgr;
using Singletons;
using Steema.TeeChart;
using Tests.Data;
using VPModel;
using Xunit;
using static Tests.App.BehindLicence;

namespace Tests.App
{
	/// <summary>
	/// Behind the licence check over the made-up data: a trend line drawn on the chart view of contract 11
	/// in a new portfolio, kept through the portfolio's save and reopening.
	/// </summary>
	[Collection("Work folder")]
	public class TrendLineTests
	{
		/// <summary>The mouse at a bar's close as the candles show it (on their axis).</summary>
		static void Mouse(IndicatorChartTab tab, string handler, int bar)
		{
			TChart chart = Field<TChart>(tab, "chart");
			var candles = (Steema.TeeChart.Styles.Series)tab.View.Chart.ChartIndicators[EIndicatorType.CandleUp].Tag;
			var at = new MouseEventArgs(MouseButtons.Left, 1, chart.Axes.Bottom.CalcXPosValue(bar), candles.GetVertAxis.CalcYPosValue(candles.YValues[bar]), 0);
			typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(chart, new object[] { at });
		}

		static void AssertLineFromBar5To14(VPModel.View view)
		{
			CustomTrendLine line = view.Chart.CustomTrendLines.Values.Single();
			Assert.Equal(new DateTime(2024, 5, 13), line.StartX);
			Assert.Equal(new DateTime(2024, 5, 24), line.EndX);
			// the closes 78 and 82, as near as a pixel reads them
			Assert.InRange(line.StartY, 77.95, 78.05);
			Assert.InRange(line.EndY, 81.95, 82.05);
		}

		[Fact]
		public void ATrendLineDrawnBetweenTwoBarsIsKeptWithThePortfolio()
		{
			BehindLicence.Run(form =>
			{
				IndicatorChartTab tab = ChartTests.OpenChart(form);
				string name = form.ActiveDocument.CurrentWorkspace.Name;
				// Drawn as the user draws it (line drawing is on): pressed on the sixth bar, let go on the fifteenth (the
				// view's fourth and thirteenth: it loaded from the third bar on).
				Mouse(tab, "OnMouseDown", 3);
				Mouse(tab, "OnMouseMove", 12);
				Mouse(tab, "OnMouseUp", 12);
				AssertLineFromBar5To14(tab.View);

				// Saved from the portfolio menu, the portfolios read again and the portfolio opened as the tree opens it.
				SavePortfolio(form);
				// Saved, the portfolio holds its view as it is: closing the window would not ask to save it again.
				Assert.False(form.ActiveDocument.HasBlockedViews);
				ReopenPortfolio(form, name);
				AssertLineFromBar5To14(form.ActiveDocument.CurrentWorkspace.Views.Values.Single());
			}, ChartTests.Catalogue());
		}
	}
}
