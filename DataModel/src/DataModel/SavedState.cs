/*
 * Tracks the persistence state of an item; New is value 0 and so the default for an unset field.
 */
namespace DataModel
{
    public enum SavedState
    {
        New,
        Synchronized,
        Modified,
        Removed,
    }
}
