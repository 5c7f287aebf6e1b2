/*
 * Sort order; Ascending is 0, so the default is ascending.
 */
namespace Shared {
    public enum SortDirection {
        Ascending,
        Descending
    }
}
