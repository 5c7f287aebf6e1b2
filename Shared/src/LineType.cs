/*
 * Series drawing styles, numbered from None at 0 to Point at 10.
 */
namespace Shared {
    public enum LineType {
        None = 0,
        Candle,
        FastLine,
        Volume,
        Bar,
        ColorLine,
        Area,
        SeriesBand,
        QuoteLine,
        ColorBand,
        Point
    }
}
