/*
 * Contract for a predicted bar, identified by start time, duration, key and symbol id. Each
 * predicted figure is nullable, so a missing value stays distinct from zero.
 */
using System;

namespace Shared {
    public interface IPredictiveBar {
        DateTime StartTime { get; set; }
        BarDuration Duration { get; set; }
        float? PHigh { get; set; }
        float? PLow { get; set; }
        float? PTypical { get; set; }
        float? PTypical2 { get; set; }
        float? PTypical3 { get; set; }
        float? PStrength { get; set; }
        float? PRelativeStrength { get; set; }
        float? PClose { get; set; }
        int Key { get; set; }
        int SymbolId { get; set; }
        void Copy(IPredictiveBar bar);
    }
}
