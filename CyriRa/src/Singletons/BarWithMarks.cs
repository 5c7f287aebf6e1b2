/*
 * Extends the TeeChart bar series with a public way to place mark text, plus a flag and two
 * coordinates for a mark position. The flag and coordinates are only stored and returned by their
 * properties, and DrawMarkText does not consult them.
 */
using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;

namespace Singletons
{
    internal sealed class BarWithMarks : Bar
    {
        private bool m_IsMarkPositionDefined;
        private float m_Left;
        private float m_Top;

        public BarWithMarks(Steema.TeeChart.Chart i_Chart) : base(i_Chart) 
        {
        }

        /// <summary>
        /// Passes every argument unchanged to the base class's mark placement, so the stored Left
        /// and Top do not affect where text goes.
        /// </summary>
        public void DrawMarkText(TextShape target_shape, string value, int x, int y, Steema.TeeChart.Styles.SeriesMarks.Position position)
        {
            base.AssignMarkPosition(target_shape, value, x, y, position);
        }

        public bool IsMarkPositionDefined
        {
            get
            {
                return m_IsMarkPositionDefined;
            }
            set
            {
                m_IsMarkPositionDefined = value;
            }
        }

        public float Left
        {
            get
            {
                return m_Left;
            }
            set
            {
                m_Left = value;
            }
        }

        public float Top
        {
            get
            {
                return m_Top;
            }
            set
            {
                m_Top = value;
            }
        }
    }
}
