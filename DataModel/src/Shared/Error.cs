/*
 * Delegate that receives an exception and returns a bool to whoever invokes it.
 */
namespace Shared
{
    public delegate bool Error(System.Exception ex);
}
