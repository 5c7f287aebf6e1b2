/*
 * Chart display options combined as bits.
 */
using System;

namespace Shared {
    [Flags]
    public enum ChartFlags {
        None                  = 0,
        FollowMouse           = 1,
        VerticalCrosshair     = 2,
        HorizontalCrosshair   = 4,
        /// <summary>
        /// BothCrosshair is its own bit, 8, not the sum of VerticalCrosshair and
        /// HorizontalCrosshair.
        /// </summary>
        BothCrosshair         = 8,
        VerticalFollowMouse   = 16,
        HorizontalFollowMouse = 32,
        ShowToolTips          = 64,
        ShowGridlines         = 128
    }
}
