using System;
using System.Collections.Generic;
using System.Linq;
using VPModel;

namespace VPAdo
{
	/// <summary>
	/// What the view and workspace managers ask of the cache: the default view's chart, report and
	/// grid and their indicators, and the indicators by id or type.
	/// </summary>
	/// <remarks>
	/// The defaults are the parts of <see cref="DefaultView"/>, which starts from the model's
	/// factory settings and which <see cref="SaveDefaultView"/> stores in the user data; so the
	/// view manager's changes to them are what is saved.
	/// </remarks>
	public partial class AdoCache
	{
		/// <summary>
		/// The chart new charts take their settings from.
		/// </summary>
		public Chart DefaultChart
		{
			get { return DefaultView.Chart; }
		}

		/// <summary>
		/// The report new reports take their settings from.
		/// </summary>
		public Report DefaultReport
		{
			get { return DefaultView.Report; }
		}

		/// <summary>
		/// The grid new grids take their settings from.
		/// </summary>
		public Grid DefaultGrid
		{
			get { return DefaultView.Grid; }
		}

		/// <summary>
		/// The default chart's indicators, by indicator type.
		/// </summary>
		public Dictionary<EIndicatorType, ChartIndicator> DefaultChartIndicators
		{
			get { return DefaultChart.ChartIndicators; }
		}

		/// <summary>
		/// The default report's indicators, by indicator type.
		/// </summary>
		public Dictionary<EIndicatorType, ReportIndicator> DefaultReportIndicators
		{
			get { return DefaultReport.ReportIndicators; }
		}

		/// <summary>
		/// The default grid's indicators, by indicator type.
		/// </summary>
		public Dictionary<EIndicatorType, GridIndicator> DefaultGridIndicators
		{
			get { return DefaultGrid.GridIndicators; }
		}

		/// <summary>
		/// The indicator with that id; null when there is none.
		/// </summary>
		public Indicator GetIndicator(Guid indicatorId)
		{
			Indicator indicator;
			Indicators.TryGetValue(indicatorId, out indicator);
			return indicator;
		}

		/// <summary>
		/// The indicator of that type; null when there is none.
		/// </summary>
		public Indicator GetIndicator(EIndicatorType indicatorType)
		{
			return Indicators.Values.FirstOrDefault(i => i.IndicatorType == indicatorType);
		}

		/// <summary>
		/// The Intelliscan indicator with that id; null when there is none.
		/// </summary>
		public IntelliscanIndicator GetIntelliscanIndicator(Guid intelliscanIndicatorId)
		{
			IntelliscanIndicator intelliscanIndicator;
			IntelliscanIndicators.TryGetValue(intelliscanIndicatorId, out intelliscanIndicator);
			return intelliscanIndicator;
		}
	}
}
