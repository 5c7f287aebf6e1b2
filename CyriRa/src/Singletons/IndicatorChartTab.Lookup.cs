/*
 * Lookup helpers over indicatorsByUnit, which maps each unit to its chart indicators and, for each
 * indicator, an AxisSubLineGroup holding its axis. Two methods skip the Percent, MBar and Proba
 * units and search the rest for custom indicators. A third checks whether a series is tied,
 * through an indicator's Tag, to an indicator of certain line types.
 */
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using CyriRa;
using VPModel;

namespace Singletons
{
	internal sealed partial class IndicatorChartTab : TabView
	{
		/// <summary>
		/// Pairs each group in Values with the key at the same position by counting with num, so
		/// Keys and Values must enumerate in the same order; on an axis match it returns true only
		/// if that indicator's type is marked custom.
		/// </summary>
		private bool TryFindAxisIndicator(Axis c, out Indicator e)
		{
			e = null;
			foreach (EIndicatorUnit eindicatorUnit in this.indicatorsByUnit.Keys)
			{
				if (this.indicatorsByUnit.ContainsKey(eindicatorUnit))
				{
					if (eindicatorUnit != EIndicatorUnit.EIndicatorUnit_Percent && eindicatorUnit != EIndicatorUnit.EIndicatorUnit_MBar && eindicatorUnit != EIndicatorUnit.EIndicatorUnit_Proba)
					{
						int num = 0;
						foreach (AxisSubLineGroup indicatorSeriesMap in this.indicatorsByUnit[eindicatorUnit].Values)
						{
							if (c == indicatorSeriesMap.Axis)
							{
								e = this.indicatorsByUnit[eindicatorUnit].Keys[num].Indicator;
								// A non-custom match leaves e set and scanning continues, so a
								// false result may still return a non-null e.
								if (this.View.Chart.ChartIndicators[e.IndicatorType].IsCustom)
								{
									return true;
								}
							}
							num++;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Unlike TryFindAxisIndicator, this reads IsCustom from each key directly rather than
		/// looking it up by indicator type.
		/// </summary>
		private bool HasCustomIndicators()
		{
			foreach (EIndicatorUnit eindicatorUnit in this.indicatorsByUnit.Keys)
			{
				if (this.indicatorsByUnit.ContainsKey(eindicatorUnit))
				{
					if (eindicatorUnit != EIndicatorUnit.EIndicatorUnit_Percent && eindicatorUnit != EIndicatorUnit.EIndicatorUnit_MBar && eindicatorUnit != EIndicatorUnit.EIndicatorUnit_Proba)
					{
						foreach (ChartIndicator chartIndicator in this.indicatorsByUnit[eindicatorUnit].Keys)
						{
							if (chartIndicator.IsCustom)
							{
								return true;
							}
						}
					}
				}
			}
			return false;
		}

		private static bool IsOverlayType(EIndicatorType c)
		{
			return c == EIndicatorType.EIND_LINE || c == EIndicatorType.EIND_LINE_MER || c == EIndicatorType.EIND_LINE_VENT_MER || c == EIndicatorType.EIND_LINE_HEURE_DEPART;
		}

		private bool IsSeriesUnlinked(Series c)
		{
			foreach (EIndicatorUnit eindicatorUnit in this.indicatorsByUnit.Keys)
			{
				foreach (ChartIndicator chartIndicator in this.indicatorsByUnit[eindicatorUnit].Keys)
				{
					// EIND_LINE_VENT_PC and the types listed below fall through to the Tag check;
					// any other type is skipped.
					if (chartIndicator.Indicator.IndicatorType != EIndicatorType.EIND_LINE_VENT_PC)
					{
						if (chartIndicator.Indicator.IndicatorType != EIndicatorType.EIND_LINE_BAND_PC && chartIndicator.Indicator.IndicatorType != EIndicatorType.EIND_LINE_BAND && chartIndicator.Indicator.IndicatorType != EIndicatorType.EIND_LINE_QUANTI && chartIndicator.Indicator.IndicatorType != EIndicatorType.EIND_LINE_QUANTI_PERSO && chartIndicator.Indicator.IndicatorType != EIndicatorType.EIND_LINE_HEURE_DEPART_P_CENT && chartIndicator.Indicator.IndicatorType != EIndicatorType.EIND_LINE_MER && chartIndicator.Indicator.IndicatorType != EIndicatorType.EIND_LINE_VENT_MER && chartIndicator.Indicator.IndicatorType != EIndicatorType.EIND_LINE_INTERPOLE)
						{
							continue;
						}
					}
					Series series = chartIndicator.Tag as Series;
					if (c == series)
					{
						return false;
					}
				}
			}
			// Reached when no indicator's Tag matches c, including when the map is empty.
			return true;
		}
	}
}
