/*
 * Lists contract types, each tagged with an upper-case Description text, while None carries an
 * empty one.
 */
using System.ComponentModel;

namespace DataModel
{
    public enum MobileContractTypes
    {
        [Description("")]
        None,
        [Description("EQUITY")]
        Equity,
        [Description("FOREX")]
        Forex,
        [Description("FUTURE_CASH")]
        FutureCash,
        [Description("FUTURE_CONTRACT")]
        FutureContract,
        [Description("FUTURE_CONTINUOUS")]
        FutureContinuous
    }
}
