/*
 * Object kinds numbered from Exchange at 0. Market and ComplexMarket share the label "Market", so
 * a label alone cannot tell them apart.
 */
using System.ComponentModel;

namespace Shared {
    public enum MACBusinessObjectType {
        Exchange,
        Provider,
        Indicator,
        [Description("Indicator Item")]
        IndicatorItem,
        Category,
        Market,
        [Description("Market")]
        ComplexMarket,
        Feature,
        Group,
        Template,
        Symbol,
        [Description("IntelliScan")]
        Intelliscan,
        Grid,
        Chart,
        View
    }
}
