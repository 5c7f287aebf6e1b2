/*
 * Chart axis choices; PRICE is its own value, 3, following Right at 2.
 */
namespace Shared {
    public enum AxisType {
        None = 0,
        Left,
        Right,
		PRICE = 3
    }
}
