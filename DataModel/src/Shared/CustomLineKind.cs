/*
 * Kinds of custom line with explicit values; Free is 0 and therefore the default.
 */
namespace Shared
{
    public enum CustomLineKind
    {
        Free = 0,
        Vertical = 1,
        Horizontal = 2
    }
}
