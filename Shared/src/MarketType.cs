/*
 * Market kinds with display labels; TrackingIndex is labelled "Trading Index", and Cash and Other
 * are fixed at 6 and 7.
 */
using System.ComponentModel;

namespace Shared {
    public enum MarketType {
        [Description("None")]
        None = 0,
        [Description("Futures")]
        Futures,
        [Description("Stock")]
        Stock,
        [Description("Foreign Exchange")]
        Forex,
        [Description("ETF")]
        ETF,
        [Description("Trading Index")]
        TrackingIndex,
		[Description("Cash")]
		Cash = 6,
		[Description("Other")]
		Other = 7
    }
}
