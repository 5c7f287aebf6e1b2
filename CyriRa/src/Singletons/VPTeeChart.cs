using System;
using VPModel;
using Steema.TeeChart.Styles;

namespace VPUI
{
	/// <summary>
	/// The chart tab's series helpers (IndicatorChartTab.SeriesRefresh): show, clear and refresh one
	/// indicator's TeeChart series.
	/// </summary>
	internal static class VPTeeChart
	{
		// No call site says which indicators hide overlapping series; every indicator shows its.
		internal static bool ShowOverlappingSeries(Indicator indicator)
		{
			return true;
		}

		internal static void ShowTeeChartSeries(Series series)
		{
			series.Active = true;
		}

		// Called once a bar before the bar's value is added, so it keeps the points: the value given
		// is the one that stands for "no value".
		internal static void ClearTeeChartValues(Series series, double nullValue)
		{
			series.DefaultNullValue = nullValue;
		}

		internal static void RefreshTeeChartSeries(Series series)
		{
			series.RefreshSeries();
		}
	}
}
