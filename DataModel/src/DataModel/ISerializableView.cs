/*
 * Declares a predictive view that also carries a settable name.
 */
namespace DataModel
{
    public interface ISerializableView : IPredictiveView
    {
        string Name { get; set; }
    }
}
