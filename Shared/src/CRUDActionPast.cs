/*
 * Past-tense record of which create, read, update or delete step occurred.
 */
namespace Shared {
    public enum CRUDActionPast {
        Added = 0,
        Read,
        Modified,
        Deleted
    }
}
