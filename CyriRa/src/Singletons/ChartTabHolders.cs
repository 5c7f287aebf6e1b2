using System;
using System.Collections;
using System.Collections.Generic;

using Steema.TeeChart;
using Steema.TeeChart.Drawing;

using VPModel;

namespace Singletons
{
	// One-call forwarders of IndicatorChartTab.SeriesSetup.cs (ConfigureIndicatorSeries, FormatSeriesTitle, ArrangeAxes).

	internal static class SingletonHolder0904
	{
		internal static VPModel.Chart Invoke(View view) { return view.Chart; }
	}

	internal static class SingletonHolder0153
	{
		internal static Dictionary<EIndicatorType, ChartIndicator> Invoke(VPModel.Chart chart) { return chart.ChartIndicators; }
	}

	internal static class IndicatorLookupHolder
	{
		internal static ChartIndicator Invoke(Dictionary<EIndicatorType, ChartIndicator> indicators, EIndicatorType type) { return indicators[type]; }
	}

	internal static class InstanceHolder0526
	{
		internal static void Invoke(ChartIndicator indicator, bool value) { indicator.IsVisible = value; }
	}

	internal static class IndicatorTypeHelper
	{
		internal static EIndicatorType Invoke(Indicator indicator) { return indicator.IndicatorType; }
	}

	internal static class InstanceHolder0546
	{
		internal static string Invoke(Indicator indicator) { return indicator.Name; }
	}

	internal static class InstanceHolder1394
	{
		internal static string Invoke(string text, string oldValue, string newValue) { return text.Replace(oldValue, newValue); }
	}

	internal static class ChartBoundsReader
	{
		internal static Graphics3D Invoke(TChart chart) { return chart.Graphics3D; }
	}

	internal static class SingletonHolder0015
	{
		internal static Axes Invoke(TChart chart) { return chart.Axes; }
	}

	internal static class SingletonHolder1117
	{
		// The axis whose label font measures the left labels: the call site shows only Axes; the left axis is taken.
		internal static Axis Invoke(Axes axes) { return axes.Left; }
	}

	internal static class InstanceHolder078
	{
		internal static AxisLabels Invoke(Axis axis) { return axis.Labels; }
	}

	internal static class SingletonHolder0722
	{
		internal static ChartFont Invoke(AxisLabels labels) { return labels.Font; }
	}

	internal static class InstanceHolder0252
	{
		// The date whose text gives the left labels' width: the last date shown is taken.
		internal static DateTime Invoke(View view) { return view.DataTo; }
	}

	internal static class SingletonHolder1115
	{
		internal static string Call(ref DateTime date) { return date.ToShortDateString(); }
	}

	internal static class SentinelEightyThree
	{
		internal static float Invoke(Graphics3D graphics, ChartFont font, string text) { return graphics.TextWidth(font, text); }
	}

	internal static class Sentinel027
	{
		internal static int Call(float value) { return Convert.ToInt32(value); }
	}

	internal static class SentinelHolder015
	{
		internal static int Invoke(AxisLabels labels) { return labels.CustomSize; }
	}

	internal static class Holder10
	{
		internal static void Invoke(AxisLabels labels, int size) { labels.CustomSize = size; }
	}

	internal static class InstanceHolder0444
	{
		internal static bool Invoke(Axis axis) { return axis.Visible; }
	}

	internal static class InstanceHolder0792
	{
		internal static Axis Invoke(Axes axes) { return axes.Right; }
	}

	internal static class SingletonHolder0893
	{
		internal static Axis Invoke(Axes axes) { return axes.Left; }
	}

	internal static class SentinelThirteen
	{
		internal static CustomAxes Invoke(Axes axes) { return axes.Custom; }
	}

	internal static class InstanceHolder113
	{
		internal static IEnumerator Invoke(CustomAxes axes) { return axes.GetEnumerator(); }
	}

	internal static class SingletonHolder0976
	{
		internal static bool Invoke(IEnumerator enumerator) { return enumerator.MoveNext(); }
	}

	internal static class SentinelEighty
	{
		internal static object Invoke(IEnumerator enumerator) { return enumerator.Current; }
	}

	internal static class SingletonHolder0826
	{
		internal static void Invoke(IDisposable disposable) { disposable.Dispose(); }
	}

	internal static class InstanceHolder106
	{
		internal static int Call(double value) { return Convert.ToInt32(value); }
	}

	internal static class SpanHolder
	{
		// A span in pixels rounded up to whole pixels (the call site shows only a double passed on).
		internal static double Call(double value) { return Math.Ceiling(value); }
	}

	internal static class SingletonHolder124
	{
		internal static bool Invoke(Axis axis) { return axis.OtherSide; }
	}

	internal static class SingletonHolder1075
	{
		internal static int Call(int first, int second) { return Math.Max(first, second); }
	}

	internal static class PanelHolder
	{
		internal static Panel Invoke(TChart chart) { return chart.Panel; }
	}

	internal static class InstanceHolder27
	{
		internal static void Invoke(Panel panel, double value) { panel.MarginLeft = value; }
	}

	internal static class SingletonHolder0394
	{
		internal static void Invoke(Panel panel, double value) { panel.MarginRight = value; }
	}

	internal static class InstanceHolder0254
	{
		internal static ChartPen Invoke(Axis axis) { return axis.Ticks; }
	}

	internal static class SingletonHolder127
	{
		internal static ChartPen Invoke(Axis axis) { return axis.TicksInner; }
	}

	internal static class SingletonHolder89
	{
		internal static ChartPen Invoke(Axis axis) { return axis.MinorTicks; }
	}

	internal static class InstanceHolder1007
	{
		internal static int Invoke(ChartPen pen) { return pen.Length; }
	}

	internal static class Holder104
	{
		internal static Axes Invoke(TChart chart) { return chart.Axes; }
	}

	internal static class InstanceHolder0733
	{
		internal static Axis Invoke(Axes axes) { return axes.Bottom; }
	}

	internal static class SingletonHolder068
	{
		internal static AxisLabels Invoke(Axis axis) { return axis.Labels; }
	}

	internal static class InstanceHolder1202
	{
		// A chart property set to 80 whose chain the call sites do not show: the bottom axis labels' size is taken.
		internal static void Invoke(AxisLabels labels, int value) { labels.CustomSize = value; }
	}

	internal static class BevelHolder
	{
		internal static Bevel Invoke(Panel panel) { return panel.Bevel; }
	}

	internal static class Sentinel134
	{
		internal static void Invoke(Bevel bevel, BevelStyles style) { bevel.Inner = style; }
	}

	internal static class Sentinel097
	{
		internal static void Invoke(Bevel bevel, BevelStyles style) { bevel.Outer = style; }
	}

	// One-call forwarder of IndicatorChartTab.TrendLines.cs (InitializeTrendLines).
	internal static class Holder140
	{
		// The call before the trend lines are made from the chart's axes: a redraw, as Reset does before them (chart.Draw()).
		internal static void c732065918be37445c261487cf079eb47(TChart chart) { chart.Draw(); }
	}

	// One-call forwarders of IndicatorSettingsForm.LineStyles.cs (trend-line thickness and colour, indicator
	// thickness and colour, start and end points, title font).

	internal static class EnumeratorHolder
	{
		internal static IEnumerator Invoke(IEnumerable items) { return items.GetEnumerator(); }
	}

	// The handlers apply the combo's thickness or colour to the trend lines the user picked.
	internal static class InstanceHolder40
	{
		internal static System.Windows.Forms.ListView.SelectedListViewItemCollection Invoke(System.Windows.Forms.ListView list) { return list.SelectedItems; }
	}

	internal static class InstanceHolder1012
	{
		internal static object Invoke(System.Windows.Forms.ListViewItem item) { return item.Tag; }
	}

	internal static class InstanceHolder0182
	{
		internal static void Invoke(CustomTrendLine trendLine, int value) { trendLine.Width = value; }
	}

	internal static class SingletonHolder080
	{
		internal static int Invoke(System.Windows.Forms.ComboBox combo) { return combo.SelectedIndex; }
	}

	internal static class SingletonHolder0903
	{
		internal static System.Windows.Forms.ListViewItem.ListViewSubItemCollection Invoke(System.Windows.Forms.ListViewItem item) { return item.SubItems; }
	}

	internal static class InstanceHolder0682
	{
		internal static System.Windows.Forms.ListViewItem.ListViewSubItem Invoke(System.Windows.Forms.ListViewItem.ListViewSubItemCollection subItems, int index) { return subItems[index]; }
	}

	internal static class InstanceHolder0426
	{
		internal static int Invoke(CustomTrendLine trendLine) { return trendLine.Width; }
	}

	internal static class InstanceHolder1185
	{
		internal static void Invoke(System.Windows.Forms.ListViewItem.ListViewSubItem subItem, string text) { subItem.Text = text; }
	}

	internal static class SingletonHolder0496
	{
		internal static string InvokeRef(ref int value) { return value.ToString(); }
	}

	internal static class TrendLineColorHolder
	{
		internal static void Invoke(CustomTrendLine trendLine, int color) { trendLine.Color = color; }
	}

	internal static class SingletonHolder0914
	{
		internal static int InvokeRef(ref System.Drawing.Color color) { return color.ToArgb(); }
	}

	internal static class SingletonHolder088
	{
		internal static void Invoke(ChartIndicator indicator, int value) { indicator.LineWidth = value; }
	}

	internal static class SingletonHolder0843
	{
		internal static void Invoke(ChartIndicator indicator, int color) { indicator.Color = color; }
	}

	internal static class SentinelHolder099
	{
		internal static int Invoke(ChartIndicator indicator) { return indicator.LineWidth; }
	}

	internal static class Sentinel125
	{
		internal static void Invoke(System.Windows.Forms.TextBox box, string text) { box.Text = text; }
	}

	internal static class InstanceHolder1355
	{
		internal static Contract Invoke(View view) { return view.Contract; }
	}

	internal static class SentinelOneHundredTen
	{
		internal static Market Invoke(Contract contract) { return contract.Market; }
	}

	internal static class InstanceHolder107
	{
		internal static string Invoke(Market market, Indicator indicator, double price) { return market.GetDisplayString(indicator, price); }
	}

	internal static class InstanceHolder1062
	{
		internal static float Invoke(CustomTrendLine trendLine) { return trendLine.StartY; }
	}

	internal static class InstanceHolder0644
	{
		internal static float Invoke(CustomTrendLine trendLine) { return trendLine.EndY; }
	}

	internal static class SentinelHolder117
	{
		internal static DateTime Invoke(CustomTrendLine trendLine) { return trendLine.EndX; }
	}

	internal static class SingletonHolder0793
	{
		internal static bool InvokeRef(DateTime first, DateTime second) { return first == second; }
	}

	internal static class SingletonHolder1313
	{
		internal static void Invoke(View view, System.Drawing.Font font) { view.Font = font; }
	}

	internal static class SingletonHolder0864
	{
		internal static System.Drawing.Font Invoke(System.Windows.Forms.FontDialog dialog) { return dialog.Font; }
	}

	internal static class SingletonHolder0622
	{
		internal static System.Drawing.Color Invoke(System.Windows.Forms.FontDialog dialog) { return dialog.Color; }
	}

	internal static class InstanceHolder1163
	{
		internal static void Invoke(View view, int color) { view.FontColor = color; }
	}

	// DrawLineManager.InitDrawLine: fastLine.Add<CaptureDrawLine>(drawLine); the call site shows only the
	// draw line handed to its hidden series: the plainest fit, the series keeps it.
	internal static class SeriesToolHolder
	{
		internal static void Add<T>(this Steema.TeeChart.Styles.Series series, T item) { series.Tag = item; }
	}
}
