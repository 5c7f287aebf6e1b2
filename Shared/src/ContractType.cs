/*
 * Instrument contract kinds.
 */
namespace Shared {
    public enum ContractType {
        None = 0,
        Equity,
        Forex,
        FutureCash,
        FutureContract,
        FutureContinuous,
		/// <summary>
		/// Fut, FutCont and Cash alias 4, 5 and 3, and FutFin continues at 6.
		/// </summary>
		Fut = FutureContract,
		FutCont = FutureContinuous,
		Cash = FutureCash,
		FutFin = 6,
		FutCom = 7,
		INDEX = 8,
		CONTINUOUS_PITBULL = 9,
		Spot = 10
    }
}
