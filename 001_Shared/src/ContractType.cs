namespace Shared {
    public enum ContractType {
        None = 0,
        Equity,
        Forex,
        FutureCash,
        FutureContract,
        FutureContinuous,
		Fut = FutureContract,
		FutCont = FutureContinuous,
		Cash = FutureCash,
		FutFin = 6,
		FutCom = 7
    }
}
