/*
 * Declares one operation, which copies state from another instance of this interface into this
 * one.
 */
namespace DataModel
{
    public interface IRolloverParam
    {
        void CopyFrom(IRolloverParam copy);
    }
}
