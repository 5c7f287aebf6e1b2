/*
 * Grid options as bits; ShowFilters, value 1, has a spaced display label.
 */
using System;
using System.ComponentModel;

namespace Shared {
    [Flags]
    public enum GridFlags {
        None = 0,
        [Description("Show Filters")]
        ShowFilters = 1
    }
}
