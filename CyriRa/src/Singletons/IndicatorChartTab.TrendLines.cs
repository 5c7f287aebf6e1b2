/*
 * Sets up trend lines for the chart tab by drawing the chart once, then having its settings create
 * and configure them.
 */
namespace Singletons {
using CyriRa;
using GaldaZa;
using System.Windows.Forms;
using Steema.TeeChart;
using Steema.TeeChart.Drawing;

    internal sealed partial class IndicatorChartTab : TabView {
        void InitializeTrendLines() {
            // Any exception from drawing is discarded, so trend-line creation and configuration
            // still run.
            try {
                chart.Draw();
            } catch {
            }
            chartSettings.CreateTrendLines();
            chartSettings.ConfigureTrendLines();
        }
    }
}
