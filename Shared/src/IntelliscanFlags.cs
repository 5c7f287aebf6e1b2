/*
 * Scan view options as bits; ShowFilters is 1 and has a spaced label.
 */
using System;
using System.ComponentModel;

namespace Shared {
    [Flags]
    public enum IntelliscanFlags {
        None = 0,
        [Description("Show Filters")]
        ShowFilters = 1
    }
}
