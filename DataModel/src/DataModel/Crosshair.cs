/*
 * Plain settings for a crosshair: owning chart id, visibility, orientation and position.
 */
namespace DataModel
{
    public class Crosshair
    {
        public long ChartId { get; set; }
        public bool IsVisible { get; set; }
        public Shared.CrosshairOrientation Orientation { get; set; }
        public double Position { get; set; }
    }
}
