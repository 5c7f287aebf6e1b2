/*
 * Cancel reasons, numbered from None at 0; only InsufficientData carries a Description, its spaced
 * label.
 */
using System.ComponentModel;

namespace Shared {
    public enum CancelReason {
        None = 0,
        Delisted,
        Merged,
        Untrainable,
        [Description("Insufficient Data")]
        InsufficientData,
        Requested,
        Privatized
    }
}
