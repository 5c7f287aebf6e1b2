using System;
using System.Collections;
using System.Collections.Generic;

using Steema.TeeChart;
using Steema.TeeChart.Drawing;

using VPModel;

namespace Singletons
{
	// One-call forwarders of IndicatorChartTab.5.cs (ConfigureIndicatorSeries, FormatSeriesTitle, ArrangeAxes).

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

	// One-call forwarder of IndicatorChartTab.15.cs (InitializeTrendLines).
	internal static class Holder140
	{
		// The call before the trend lines are made from the chart's axes: a redraw, as Reset does before them (chart.Draw()).
		internal static void c732065918be37445c261487cf079eb47(TChart chart) { chart.Draw(); }
	}
}
