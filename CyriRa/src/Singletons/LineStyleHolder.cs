/*
 * Holds one TeeChart Line series in a settable property, starting with the series given at
 * construction.
 */
using Steema.TeeChart.Styles;


namespace Singletons
{
    internal sealed class LineStyleHolder
    {
        public LineStyleHolder(Steema.TeeChart.Styles.Line c)
        {
            Line = c;
        }
        public Steema.TeeChart.Styles.Line Line { get; set; }
    }
}
