/*
 * Declares the indicator set of a view, with lookup by id or abbreviation, add, remove, test and
 * clear, plus resolving an item key to its indicator or to one indicator item.
 */
using System.Diagnostics.CodeAnalysis;

namespace DataModel
{
    public interface IPredictiveView : IView
    {
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        Indicator[] GetIndicators();
        Indicator GetIndicator(long id);
        bool AddIndicator(Indicator indicator);
        bool RemoveIndicator(Indicator indicator);
        bool HasIndicator(Indicator indicator);
        bool ClearIndicators();

        Indicator GetIndicatorByAbbreviation(string abbreviation);

        Indicator GetIndicatorFromItemKey(string itemKey);
        IndicatorItem GetIndicatorItemFromItemKey(string itemKey);
    }
}
