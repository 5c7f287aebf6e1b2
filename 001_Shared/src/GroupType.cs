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
        UkStock
    }
}
