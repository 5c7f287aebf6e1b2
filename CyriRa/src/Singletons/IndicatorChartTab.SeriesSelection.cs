using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;
using VPModel;

namespace Singletons
{
	/// <summary>
	/// Represents the TabView for the tabbed document interface. There is one TabView for each open study
	/// </summary>
	internal sealed partial class IndicatorChartTab : CyriRa.TabView
	{
		#region Public Methods

		/// <summary>
		/// Sets the range and label format of each indicator's axis
		/// </summary>
		private void ApplyIndicatorAxes()
		{
			foreach ( VPModel.EIndicatorUnit unit in indicatorsByUnit.Keys )
			{
				if ( !indicatorsByUnit.ContainsKey( unit ) )
				{
					continue;
				}

				if ( unit == VPModel.EIndicatorUnit.Category ||
					unit == VPModel.EIndicatorUnit.Index ||
					unit == VPModel.EIndicatorUnit.People ||
					unit == VPModel.EIndicatorUnit.Analysis
				   )
				{
					continue;
				}

				bool isFirstLine = false;

				foreach ( VPModel.ChartIndicator indicator in indicatorsByUnit[ unit ].Keys )
				{
					if ( VPModel.ModelUtility.IsNull( indicator ) )
					{
						continue;
					}

					if ( indicator.Indicator.IndicatorType == VPModel.EIndicatorType.Bases ||
						indicator.Indicator.IndicatorType == VPModel.EIndicatorType.Positives )
					{
						continue;
					}

					Steema.TeeChart.Axis axis = indicatorsByUnit[ unit ][ indicator ].Axis;
					
					if ( indicator.Indicator.IndicatorType == VPModel.EIndicatorType.DeltaSpline ||
						indicator.Indicator.IndicatorType == VPModel.EIndicatorType.PercentDelta )
					{
						axis.Minimum = Math.Min( axis.Minimum, 0 );
						axis.Maximum = Math.Max( axis.Maximum, 100 );
					}
					else if ( indicator.Indicator.IndicatorType == VPModel.EIndicatorType.RateOfChangeSpline ) 
					{
						axis.Minimum = Math.Min( axis.Minimum, 0 );
						axis.Maximum = Math.Max( axis.Maximum, 101 );
					}
					else
					{
						List<VPModel.ChartIndicator> sortedIndicators = new List<VPModel.ChartIndicator>( indicatorsByUnit[ unit ][ indicator ].SubLines );
						sortedIndicators.Insert( 0, indicator );
						
						ApplyAxisRange( sortedIndicators, axis, isFirstLine );
					}

					isFirstLine = true;
					axis.Labels.ValueFormat = GetAxisStepFormat( axis );
				}
			}
		}

		/// <summary>
		/// Updates context menu items with appropriate 
		/// </summary>
		/// <param name="item"></param>
		/// <param name="indicatorType"></param>
		private void UpdateLinkMenuItem(System.Windows.Forms.ToolStripMenuItem item, VPModel.EIndicatorType indicatorType)
		{
			item.Enabled = chartSettings.CanLinkSelectedLine();

			item.Checked = item.Enabled ? chartSettings.IsLineLinkedToTrend( indicatorType ) : false;

			if ( item.Checked )
			{
				item.CheckState = chartSettings.IsLineLinkedToMultipleTrends( null, indicatorType, indicatorType ) ? System.Windows.Forms.CheckState.Checked : System.Windows.Forms.CheckState.Indeterminate;
			}

			//apply to our cascading children
			foreach ( System.Windows.Forms.ToolStripMenuItem subItem in item.DropDownItems )
			{
				subItem.Enabled = item.Enabled;
			}
		}

		/// <summary>
		/// Updates context menu items with appropriate 
		/// </summary>
		/// <param name="item"></param>
		/// <param name="indicatorType"></param>
		private void UpdateLinkMenuItemForPair(System.Windows.Forms.ToolStripMenuItem item, VPModel.EIndicatorType indicatorType, VPModel.EIndicatorType indicatorType2)
		{
			item.Checked = chartSettings.CanLinkSelectedLine() ? chartSettings.IsLineLinkedToMultipleTrends( null, indicatorType, indicatorType2 ) : false;
		}

		/// <summary>
		/// Updates cursor's value and position
		/// </summary>
		private void SelectTrendSeries()
		{
			cursorTool.Series = null;

			//find back most indicator with a point closest to the cursor
			//if first found point is at the cursor, use that series

			selectedIndicator = null;

			foreach ( VPModel.EIndicatorUnit unit in indicatorsByUnit.Keys )
			{		
				foreach ( VPModel.ChartIndicator indicator in indicatorsByUnit[ unit ].Keys )
				{
					if ( VPModel.ModelUtility.IsNull( indicator ) )
					{
						continue;
					}

					if ( IsIndicatorVisible( indicator ) && indicator.Indicator.LineType != LineType.None )
					{
						//if this is the first value we're checking make it the selected indicator
						if ( selectedIndicator == null )
						{
							selectedIndicator = indicator;
						}
						else
						{
							bool processedLine = false;

							foreach ( System.DateTime date in View.ViewableData.Keys )
							{
								bool selectedHasDate = IsDateIncluded( selectedIndicator, date );
								bool indicatorHasDate = IsDateIncluded( indicator, date );

								//if neither line has this date move on to the next date
								if ( !selectedHasDate && !indicatorHasDate )
								{
									continue;
								}
								else if ( selectedHasDate && indicatorHasDate )
								{
									//both lines have this date; keep the selected indicator
									break;
								}
								else 
								{
									processedLine = true;

									if ( !selectedHasDate )
									{
										selectedIndicator = indicator;
									}

									break;
								}
							}

							if ( !processedLine )
							{
								//if the current indicator is yes or no default to the current indicator
								if ( indicator.Indicator.ValueType == VPModel.EIndicatorValueType.YesNo )
								{
									selectedIndicator = indicator;
									break;
								}
							}
						}
					}
				}

				if ( selectedIndicator != null && selectedIndicator.Indicator.ValueType == VPModel.EIndicatorValueType.YesNo )
				{
					break;
				}
			}

			if ( selectedIndicator == null )
			{
				return;
			}

			cursorTool.Series = selectedIndicator.Tag as Steema.TeeChart.Styles.Series;
			cursorTool.Series.Chart.Invalidate();

			//position it where we have the selected indicator
			if ( View.ViewableData.Count > 0 )
			{
				if ( 0d == cursorTool.XValue )
				{
					cursorTool.XValue = View.ViewableData.Count - 1;
				}

				int index = Convert.ToInt32( cursorTool.XValue );

				if ( index < View.ViewableData.Keys.Count )
				{
					if ( 0 > index )
					{
						index = View.ViewableData.Count - 1;
					}

					System.DateTime cursor = View.ViewableData.Keys[ index ];
					double position = Convert.ToDouble( selectedIndicator.MarketFact.ComputedValues[ ( object )cursor ] );

					if ( Double.MinValue != position )
					{
						cursorTool.YValue = position;
					}
				}
			}
		}
		
		/// <summary>
		/// Colours the band gradient from the colours of both banded lines
		/// </summary>
		/// <param name="tool">Tool providing the banded lines.</param>
		private static void ApplyBandGradient( Steema.TeeChart.Tools.SeriesBandTool tool )
		{
			Steema.TeeChart.Styles.Line line1 = ( tool.Series ) as Steema.TeeChart.Styles.Line;
			Steema.TeeChart.Styles.Line line2 = ( tool.Series2 ) as Steema.TeeChart.Styles.Line;

			Steema.TeeChart.Drawing.Gradient pen = tool.Gradient;
			pen.StartColor = !( line2.YValues[ 0 ] > line1.YValues[ 0 ] ) ? ( ( Steema.TeeChart.Styles.Series )line1 ).bBrush.Color : ( ( Steema.TeeChart.Styles.Series )line2 ).bBrush.Color;
			tool.Gradient.EndColor = line2.YValues[ 0 ] > line1.YValues[ 0 ] ? ( ( Steema.TeeChart.Styles.Series )line1 ).bBrush.Color : ( ( Steema.TeeChart.Styles.Series )line2 ).bBrush.Color;
		}

		/// <summary>
		/// Puts the cursor on the specified series
		/// </summary>
		/// <param name="series"></param>
		/// <param name="indicator"></param>
		/// <param name="lineAxisOffset"></param>
		private void SelectSeries(Steema.TeeChart.Styles.Series series, VPModel.ChartIndicator indicator, int lineAxisOffset)
		{
			cursorTool.Series = series;
			selectedIndicator = indicator;
			Steema.TeeChart.Axis axis = GetSeriesAxis( series );
			if ( 0 != lineAxisOffset )
			{
				cursorTool.YValue = axis.CalcPosPoint( lineAxisOffset );
			}
		}

		/// <summary>
		/// Applies the specified font to a chart font
		/// </summary>
		private void ApplyFont(Font font, Steema.TeeChart.Drawing.ChartFont chartFont)
		{
			chartFont.Name = font.Name;
			chartFont.Size = Convert.ToInt32( font.Size );
			chartFont.Bold = font.Bold;
			chartFont.Italic = font.Italic;
			chartFont.Underline = font.Underline;
			chartFont.Strikeout = font.Strikeout;

			if ( View.FontColor != 0 )
			{
				chartFont.Color = Color.FromArgb( View.FontColor );
				return;
			}

			chartFont.Color = Color.Black;
		}

		/// <summary>
		/// Shrinks the font until the label box fits beside the axis and fills the box
		/// </summary>
		private void DrawAnnotationBox(Steema.TeeChart.Drawing.Graphics3D g, Steema.TeeChart.Axis axis)
		{
			float drag = g.FontHeight;

			drag += drag * .12f;

			while ( axis.IStartPos + ( axis.IStartPos >= 49 ? 2 : 1 ) - leftMargin < drag &&
				g.Font.Size > 1 )
			{
				g.Font.Size = g.Font.Size - 1;
				drag = g.FontHeight;
				drag += drag * .12f;
			}

			RectangleF rect = new RectangleF( chart.Axes.Bottom.IStartPos + 1, leftMargin, chart.Axes.Bottom.IEndPos - chart.Axes.Bottom.IStartPos - 2, drag );
			
			using ( SolidBrush boxBrush = new SolidBrush( Color.FromArgb( 220, Color.FromKnownColor( KnownColor.ControlLight ) ) ) )
			{
				g.FillRectangle( boxBrush, Convert.ToInt32( rect.Left ), Convert.ToInt32( rect.Top ), Convert.ToInt32( rect.Right ), Convert.ToInt32( rect.Bottom ) );
			}
		}

		/// <summary>
		/// Draws letters in chart indicating current trend or study
		/// </summary>
		private void DrawIndicatorLabel(Steema.TeeChart.Drawing.Graphics3D g, VPModel.ChartIndicator indicator, Steema.TeeChart.Drawing.ChartFont stringFont, ref float x, string unit)
		{
			if ( !String.IsNullOrWhiteSpace( unit ) )
			{
				g.Font = stringFont;
				g.Font.Color = null == indicator ? stringFont.Color : Color.FromArgb( indicator.Color );

				string t = unit.Substring( 0, unit.IndexOf( '-' ) != -1 ? unit.IndexOf( '-' ) : 0 );
				string n = unit.Substring( t.Length );

				if ( x + g.TextWidth( t ) + g.TextWidth( n ) + 4 > chart.Axes.Bottom.IEndPos )
				{
					x = x + g.TextWidth( t ) + g.TextWidth( n ) + 4;
				}
				else
				{
					g.TextOut( stringFont, ( int )x, leftMargin, t );

					x = x + g.TextWidth( t );

					if ( null == indicator || ( null != indicator && View.Chart.ShowNames ) )
					{
						g.TextOut( stringFont, ( int )x, leftMargin, n );

						x = x + ( g.TextWidth( n ) + 4 );
					}
				}
			}
		}
		#endregion
	}
}
