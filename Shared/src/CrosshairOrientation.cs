/*
 * Crosshair directions as bit values; Both is 6, Vertical 2 plus Horizontal 4.
 */
namespace Shared {
    public enum CrosshairOrientation {
        None = 0,
        Vertical = 2,
        Horizontal = 4,
        Both = 6
    }
}
