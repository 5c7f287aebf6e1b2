/*
 * Trend states, including up or down with no change; None is 0.
 */
namespace Shared {
    public enum TrendDirection {
        None = 0,
        Up,
        Down,
        UpNoChange,
        DownNoChange
    }
}
