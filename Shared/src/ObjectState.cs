/*
 * Change-state bits; no member is 0, so default(ObjectState) has no name.
 */
using System;

namespace Shared {
    [Flags]
    public enum ObjectState {
        Unchanged = 1,
        Added     = 2,
        Modified  = 4,
        Deleted   = 8
    }
}
