using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using Steema.TeeChart;
using CyriRa;
using VPModel;
using VPUI;

namespace Singletons
{
	internal sealed partial class IndicatorChartTab : TabView
	{

#region "Print functions"

		protected override void PrepareToPrint()
		{
			chart.Printer.BeginPrint();

			PageSettings pSetting = PrintDocument.DefaultPageSettings;

			// Setting printer specific stuff
			chart.Printer.Landscape = pSetting.Landscape;
			chart.Printer.Margins = Rectangle.FromLTRB(pSetting.Margins.Left, pSetting.Margins.Top, pSetting.Margins.Right, pSetting.Margins.Bottom);

			System.Drawing.Rectangle chartRect = new Rectangle(pSetting.Margins.Left, pSetting.Margins.Top, pSetting.Bounds.Width - (pSetting.Margins.Left + pSetting.Margins.Right), pSetting.Bounds.Height - (pSetting.Margins.Top + pSetting.Margins.Bottom));

			chart.Printer.PrintRectangle = chartRect;

			chart.Header.Text = string.Format(Durations.Get(1166), captionText);
			chart.Header.Visible = true;
			chart.Header.Alignment = StringAlignment.Near;
			chart.Footer.Visible = View.Chart.ShowFooter;
			chart.Footer.Text = string.Empty;
		}

		private void DrawLogo(Steema.TeeChart.Drawing.Graphics3D g3d)
		{
			if (chart.Visible)
			{
				System.Drawing.Image VPLogo = UiResources.VPLogo;
				System.Drawing.Rectangle inRect = chart.Chart.ChartRect;
				System.Drawing.Rectangle r1 = new System.Drawing.Rectangle(inRect.Right - VPLogo.Width, chart.Header.Top, VPLogo.Width, chart.Header.Height);
				g3d.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
				g3d.Draw(r1, VPLogo, true);
				VPLogo.Dispose();
			}
		}

#endregion

#region "Event"

		protected override void RunApplyProperties(VPModel.View newView, bool applyToAll)
		{
			isInitialized = false;

			if (newView.Contract != View.Contract)
			{
				throw new Exception("Failed to refresh, scanner doesn't allow to change setting.");
			}

			try
			{
				VPModel.View.Copy(newView, View);

#if OTHERPRODUCT
				ReverseEngine.AddView(View.Chart);
#endif
				Reset();
				VPModel.View.Copy(View, newView);
				IsDirty = true;
			}
			catch (Exception ex)
			{
				VPUI.UI.ShowError(this, ex);
			}

			if (applyToAll)
			{
				CyriRa.FormMain.Instance.ApplyToAllOthers(View);
			}
		}

#endregion

#region "Function"

		private void UpdateAxes()
		{
			ScaleZeroUnitAxis();
			ScaleUnitOneAxis();
			ScaleUnitThreeAxis();
			ScaleSpreadAxis();
			ApplyIndicatorAxes();
		}

		private void ScaleZeroUnitAxis()
		{
			double dMin = double.MaxValue;
			double dMax = double.MinValue;

			int i;
			int endI = View.ViewableData.IndexOfKey(View.DataTo);
			for (i = View.ViewableData.IndexOfKey(View.DataFrom); i <= endI; i++)
			{
				if (i < 0)
				{
					continue;
				}
				System.DateTime tt = View.ViewableData.Keys[i];

				foreach (VPModel.ChartIndicator indicator in View.Chart.ChartIndicators.Values)
				{
					if (indicator.Indicator.IndicatorUnit == VPModel.EIndicatorUnit.TrendPrice) //EIndicatorUnit=0
					{
						if (indicator.IsVisible)
						{
							ExpandValueRange(indicator, tt, ref dMin, ref dMax);
						}
					}
				}
			}

			ExpandRange(ref dMin, ref dMax);

			if (dMin != chart.Axes.Left.Minimum)
			{
				chart.Axes.Left.Minimum = dMin;
			}

			if (dMax != chart.Axes.Left.Maximum)
			{
				chart.Axes.Left.Maximum = dMax;
			}
		}

		private void ScaleUnitOneAxis()
		{
			double dMin = double.MaxValue;
			double dMax = double.MinValue;

			int i;
			int endI = View.ViewableData.IndexOfKey(View.DataTo);
			for (i = View.ViewableData.IndexOfKey(View.DataFrom); i <= endI; i++)
			{
				if (i < 0)
				{
					continue;
				}

				// get bid/ask data from contractdata class
				VPModel.ContractData ctrData = View.ViewableData.Values[i];

				if (!(candleIndicator == null))
				{
					if (candleIndicator.IsVisible)
					{
						dMin = Math.Min(dMin, ctrData.LowPrice);
						if (ctrData.OpenPrice != 0)
						{
							dMin = Math.Min(dMin, ctrData.OpenPrice);
						}

						dMax = Math.Max(dMax, ctrData.HighPrice);
						if (ctrData.OpenPrice != 0)
						{
							dMax = Math.Max(dMax, ctrData.OpenPrice);
						}
					}
				}

				foreach (VPModel.ChartIndicator indicator in View.Chart.ChartIndicators.Values)
				{
					if (indicator.Indicator.IndicatorUnit == VPModel.EIndicatorUnit.Price) //EIndicatorUnit=1
					{
						try
						{
							if (indicator.IsVisible)
							{
								if (indicator.Indicator.IndicatorType == VPModel.EIndicatorType.PastPeakTroughBounds)
								{
									System.Collections.Generic.List<VPModel.ChartIndicator> srs = new System.Collections.Generic.List<VPModel.ChartIndicator>(indicatorsByUnit[VPModel.EIndicatorUnit.Price][indicator].SubLines);
									srs.Insert(0, indicator);
									ApplyAxisRange(srs, indicatorsByUnit[VPModel.EIndicatorUnit.Price][indicator].Axis, false);
								}
								else
								{
									ExpandValueRange(indicator, ctrData.DataDate, ref dMin, ref dMax);
								}
							}
						}
						catch (Exception ex)
						{
							VPUI.UI.ShowError(this, ex);
						}
					}
				}
			}

			ExpandRange(ref dMin, ref dMax);

			if (dMin != chart.Axes.Right.Minimum)
			{
				chart.Axes.Right.Minimum = dMin;
			}
			if (dMax != chart.Axes.Right.Maximum)
			{
				chart.Axes.Right.Maximum = dMax;
			}
		}

		private void ScaleSpreadAxis()
		{
			double dMax = double.MinValue;
			double dMin = double.MaxValue;

			int i;
			int endI = View.ViewableData.IndexOfKey(View.DataTo);
			for (i = View.ViewableData.IndexOfKey(View.DataFrom); i <= endI; i++)
			{

				if (i < 0)
				{
					continue;
				}

				System.DateTime tt = View.ViewableData.Keys[i];

				if (firstBandIndicator != null)
				{
					if (firstBandIndicator.IsVisible && secondBandIndicator != null)
					{
						if (secondBandIndicator.IsVisible)
						{
							if (View.App_ScannerOpt.IsUseCurrency)
							{
								if (View.App_ScannerOpt.IsUsePercent)
								{
									double first_val = (double) firstBandIndicator.MarketFact.ComputedValues[tt];
									double second_val = (double) secondBandIndicator.MarketFact.ComputedValues[tt];

									if (double.MinValue == first_val || double.MinValue == second_val)
									{
										continue;
									}

									double spd_val = Math.Max(first_val, second_val);
									if (double.IsNaN(spd_val) || double.MinValue == spd_val)
									{
										continue;
									}
									dMax = Math.Max(dMax, spd_val);

									continue;
								}
							}
						}
					}
				}

				if (firstBandIndicator != null)
				{
					if (firstBandIndicator.IsVisible)
					{
						if (View.App_ScannerOpt.IsUseCurrency)
						{
							ExpandValueRange(firstBandIndicator, tt, ref dMin, ref dMax);
						}
					}
				}


				if (secondBandIndicator != null)
				{
					if (secondBandIndicator.IsVisible)
					{
						if (View.App_ScannerOpt.IsUsePercent)
						{
							ExpandValueRange(secondBandIndicator, tt, ref dMin, ref dMax);
						}
					}
				}
			}

			if (dMax < 10)
			{
				dMax = 10;
			}

			ExpandRange(ref dMin, ref dMax);

			if (dMax != bottomAxis.Maximum)
			{
				bottomAxis.Maximum = dMax;
			}
		}

		private void ScaleUnitThreeAxis()
		{
			double dMin = double.MaxValue;
			double dMax = double.MinValue;

			int i;
			int endI = View.ViewableData.IndexOfKey(View.DataTo);
			for (i = View.ViewableData.IndexOfKey(View.DataFrom); i <= endI; i++)
			{

				if (i < 0)
				{
					continue;
				}

				System.DateTime tt = View.ViewableData.Keys[i];

				foreach (VPModel.EIndicatorType indicatorType in Enum.GetValues(typeof(VPModel.EIndicatorType)))
				{
					if (View.Chart.ChartIndicators.ContainsKey(indicatorType))
					{
						VPModel.ChartIndicator indicator = View.Chart.ChartIndicators[indicatorType];
						try
						{
							VPModel.EIndicatorUnit unit = indicator.Indicator.IndicatorUnit;
							if (unit == VPModel.EIndicatorUnit.PredictedDifference) //EIndicatorUnit=3
							{
								ExpandValueRange(indicator, tt, ref dMin, ref dMax);
							}
						}
						catch (Exception ex)
						{
							VPUI.UI.ShowError(this, ex);
						}
					}
				}
			}

			ExpandRange(ref dMin, ref dMax);

			double maxAbs = Math.Abs(dMax);

			if (Math.Abs(dMin) > maxAbs)
			{
				maxAbs = Math.Abs(dMin);
			}

			if (dMin != leftAxis.Minimum)
			{
				leftAxis.Minimum = maxAbs * -1;
			}
			if (dMax != leftAxis.Maximum)
			{
				leftAxis.Maximum = maxAbs;
			}
		}

#endregion

	}
}
