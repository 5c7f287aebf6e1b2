/*
 * Whether a search targets markets or symbols; Market is 0, the default.
 */
namespace Shared {
    public enum SearchFor {
        Market,
        Symbol
    }
}
