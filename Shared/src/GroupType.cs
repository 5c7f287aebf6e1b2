/*
 * Market groups. The upper-case names alias 0 to 4, and COMMODITY continues at 9 after UkStock at
 * 8.
 */
namespace Shared {
    public enum GroupType {
        None = 0,
        Future,
        Forex,
        Etf,
        Stock,
        AustraliaStock,
        CanadaStock,
        IndiaStock,
        UkStock,
		NONE = None,
		FUTURE = Future,
		FOREX = Forex,
		ETF = Etf,
		STOCK = Stock,
		COMMODITY = 9,
		CURRENCY = 10,
		INDEX = 11,
		BASKET = 12,
		Security = 13
    }
}
