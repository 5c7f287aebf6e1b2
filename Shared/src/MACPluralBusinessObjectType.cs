/*
 * Plural counterparts whose values 0 to 10 match the singular enum name by name; Intelliscan,
 * Grid, Chart and View have no plural.
 */
using System.ComponentModel;

namespace Shared {
    public enum MACPluralBusinessObjectType {
        Exchanges,
        Providers,
        Indicators,
        [Description("Indicator Items")]
        IndicatorItems,
        Categories,
        Markets,
        [Description("Markets")]
        ComplexMarkets,
        Features,
        Groups,
        Templates,
        Symbols
    }
}
