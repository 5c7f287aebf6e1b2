/*
 * Orders two Infragistics grid cells for sorting. Database nulls sort after all values, text
 * columns compare as strings, Int16/Int32/Int64 columns compare as 64-bit integers, and any other
 * column type is cast to Double.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;


// Custom Comparer
namespace CyriRa
{
    public class srtComparer : IComparer
    {
        public srtComparer()
        {
        }

        int IComparer.Compare(object c, object e)
        {
            // Both arguments must be UltraGridCell, or the cast throws.
            UltraGridCell cell1 = (UltraGridCell)c;
            UltraGridCell cell2 = (UltraGridCell)e;

            // Check for NULLs (must return immediately if NULL)
            if (cell1.Value.GetType() == typeof(System.DBNull))
            {
                if (cell2.Value.GetType() == typeof(System.DBNull))
                { return 0; }
            }

            // Only cell1 is null here, so it ranks after cell2 and nulls end up last in an
            // ascending sort.
            if (cell1.Value.GetType() == typeof(System.DBNull))
            { return 1; }

            if (cell2.Value.GetType() == typeof(System.DBNull))
            { return -1; }
            
            // Eval Strings
            if (cell1.Column.DataType == typeof(System.String))
            { return string.Compare((System.String)cell1.Value, (System.String)cell2.Value); }

            // Eval Integers
            if ((cell1.Column.DataType == typeof(System.Int16)) || (cell1.Column.DataType == typeof(System.Int32)) || (cell1.Column.DataType == typeof(System.Int64)))
            {
                // The column type is read from cell1 only. Widening to Int64 compares Int16, Int32
                // and Int64 values alike.
                if (Convert.ToInt64(cell1.Value) > Convert.ToInt64(cell2.Value))
                {  return 1; }
                else
                {
                    if (Convert.ToInt64(cell1.Value) == Convert.ToInt64(cell2.Value))
                    { return 0; }
                    else
                    { return -1; }
                }
            }

            // Eval Double
            if ((System.Double)cell1.Value > (System.Double)cell2.Value)
            {  return 1; }
            else
            {
                // Both tests are false when either value is NaN, so 3.0 against NaN returns 0.
                if (!((System.Double)cell1.Value < (System.Double)cell2.Value))
                { return 0; }
                else
                { return -1; }
            }
        }
    } 
}
