/*
 * Market regions: None at 0, then Standard, UK, India, Canada and Australia.
 */
namespace Shared {
    public enum MarketClass {
        None = 0,
        Standard,
        UK,
        India,
        Canada,
        Australia
    }
}
