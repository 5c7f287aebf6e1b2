namespace Holders
{
	/// <summary>
	/// Names of the chart mapper's columns and parameters and of its procedure: the member's name
	/// without its DBName (or SPName) ending.
	/// </summary>
	internal static class Text
	{
		internal const string ALConfigurationIDDBName = "ALConfigurationID";
		internal const string AllowStaggeredLabelsDBName = "AllowStaggeredLabels";
		internal const string BackColorDBName = "BackColor";
		internal const string BarStyleDBName = "BarStyle";
		internal const string BarWithDBName = "BarWith";
		internal const string ChartIDDBName = "ChartID";
		internal const string CreatedDateDBName = "CreatedDate";
		internal const string CutOffLineValueDBName = "CutOffLineValue";
		internal const string DisplayRangeDBName = "DisplayRange";
		internal const string ForeColorDBName = "ForeColor";
		internal const string IsVisibleDBName = "IsVisible";
		internal const string LoadChartsSPName = "LoadCharts";
		internal const string ModifiedDateDBName = "ModifiedDate";
		internal const string SerialisedFontDBName = "SerialisedFont";
		internal const string ShowLegendDBName = "ShowLegend";
		internal const string ShowLineAtZeroDBName = "ShowLineAtZero";
		internal const string ShowLineAtZeroPaperDBName = "ShowLineAtZeroPaper";
		internal const string ShowPaperXAxisCutOffLineDBName = "ShowPaperXAxisCutOffLine";
		internal const string ShowScreenXAxisCutOffLineDBName = "ShowScreenXAxisCutOffLine";
		internal const string ShowStatisticsDBName = "ShowStatistics";
		internal const string ShowValuesOfZeroOrLess = "ShowValuesOfZeroOrLess";
		internal const string ShowXAxisLabelsDBName = "ShowXAxisLabels";
	}
}
