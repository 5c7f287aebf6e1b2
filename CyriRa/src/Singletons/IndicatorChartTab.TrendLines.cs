namespace Singletons {
using CyriRa;
using GaldaZa;
using System.Windows.Forms;
using Steema.TeeChart;
using Steema.TeeChart.Drawing;

    internal sealed partial class IndicatorChartTab : TabView {
        void InitializeTrendLines() {
            try {
                Holder140.c732065918be37445c261487cf079eb47(chart);
            } catch {
            }
            chartSettings.CreateTrendLines();
            chartSettings.ConfigureTrendLines();
        }
    }
}
