/*
 * Match modes from StartsWith through exact Equals; StartsWith is 0, the default.
 */
namespace Shared {
    public enum SearchType {
        StartsWith,
        Contains,
        Equals
    }
}
