/*
 * Predicted-range trend choices, None, Down, Up and Both, numbered 0 to 3.
 */
namespace Shared {
    public enum PRangeTrend {
        None = 0,
        Down,
        Up,
        Both
    }
}
