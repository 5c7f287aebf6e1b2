using System;
using System.Windows.Forms;
using System.Data.SQLite;
using VPModel;
using System.Collections.Generic;
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Steema.TeeChart.Drawing;

namespace Singletons
{
    /// <summary>
    /// Sort series bantool overlays
    /// </summary>
    internal sealed class SeriesBandToolComparer : IComparer<Steema.TeeChart.Tools.SeriesBandTool>
    {
        public int Compare(
            Steema.TeeChart.Tools.SeriesBandTool x, Steema.TeeChart.Tools.SeriesBandTool y)
        {
            int result;
            result = x.Series.Title.Length - y.Series.Title.Length;
            if (result != 0)
            {
                return result;
            }
            //If the first titles have the same length, then compare them in alphabetic order.
            result = string.Compare(x.Series.Title, y.Series.Title, StringComparison.OrdinalIgnoreCase);
            if (result != 0)
            {
                return result;
            }
            //If the first titles are equal, then compare the lengths of the second titles.
            result = x.Series2.Title.Length - y.Series2.Title.Length;
            if (result != 0)
            {
                return result;
            }
            //If the second titles have the same length, then compare them in alphabetic order.
            return string.Compare(x.Series2.Title, y.Series2.Title, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// Sorts the indicators by their indicator type
    /// </summary>
    internal sealed class ChartIndicatorTypeComparer : IComparer<ChartIndicator>
    {
        public int Compare(ChartIndicator x, ChartIndicator y)
        {
            EIndicatorType xType = x.Indicator.IndicatorType;
            return xType.CompareTo(y.Indicator.IndicatorType);
        }
    }



    /// <summary>
    /// Container object to store all the indicators belonging to a particular axis
    /// </summary>
    internal sealed class AxisSubLineGroup
    {
        public AxisSubLineGroup(Axis axis)
        {
            Axis = axis;
            SubLines = new List<ChartIndicator>();
        }

        private Axis m_Axis;
        public Axis Axis
        {
            get
            {
                return m_Axis;
            }
            set
            {
                m_Axis = value;
            }
        }

        private List<ChartIndicator> m_SubLines;
        public List<ChartIndicator> SubLines
        {
            get
            {
                return m_SubLines;
            }
            set
            {
                m_SubLines = value;
            }
        }
    }
}
