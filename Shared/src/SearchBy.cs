/*
 * Text match modes; StartsWith is 0, the default.
 */
namespace Shared {
    public enum SearchBy {
        StartsWith,
        Contains,
        WholeWord
    }
}
