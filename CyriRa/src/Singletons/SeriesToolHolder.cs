namespace Singletons
{
	// DrawLineManager.InitDrawLine: fastLine.Add<CaptureDrawLine>(drawLine); the call site shows only the
	// draw line handed to its hidden series: the plainest fit, the series keeps it.
	internal static class SeriesToolHolder
	{
		internal static void Add<T>(this Steema.TeeChart.Styles.Series series, T item) { series.Tag = item; }
	}
}
