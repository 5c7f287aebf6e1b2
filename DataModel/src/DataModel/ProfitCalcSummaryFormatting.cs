/*
 * Chooses whether a profit calculation summary spans one line or two; OneLine is value 0 and so
 * the default.
 */
namespace DataModel
{
    public enum ProfitCalcSummaryFormatting
    {
        OneLine,
        TwoLines
    }
}
