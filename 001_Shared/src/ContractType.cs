namespace Shared {
    public enum ContractType {
        None = 0,
        Equity,
        Forex,
        FutureCash,
        FutureContract,
        FutureContinuous
    }
}
