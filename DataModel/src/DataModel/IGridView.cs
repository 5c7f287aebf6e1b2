/*
 * Declares a grid view: a predictive view that also keeps an editable set of columns, looked up by
 * numeric id or by item key, plus a filter-visibility flag.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Shared;

namespace DataModel
{
    public interface IGridView : IPredictiveView
    {
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        Column[] GetColumns();
        Column GetColumn(long id);
        Column GetColumn(string itemKey);
        bool SetColumns(List<Column> columns);
        bool AddColumn(Column column);
        bool RemoveColumn(Column column);
        bool HasColumn(Column column);
        bool ClearColumns();

        bool ShowFilter { get; set; }
    }
}
