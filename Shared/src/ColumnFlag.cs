/*
 * Per-column options as bits; visible and pinned together give 3.
 */
using System;

namespace Shared {
    [Flags]
    public enum ColumnFlag {
        None         = 0,
        IsVisible    = 1,
        IsPinned     = 2,
        IsDescending = 4
    }
}
