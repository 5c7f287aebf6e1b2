/*
 * Ways to draw a bar; Stick is 0, the default value.
 */
namespace Shared {
    public enum CandleStyle {
        Stick,
        Bar,
        OpenClose,
        Line
    }
}
