/*
 * Update and clear actions, numbered from UpdateAll at 0 to ClearAll at 8.
 */
namespace Shared {
    public enum IntermarketAction {
        UpdateAll = 0,
        UpdateByClass,
        UpdateByGroup,
        ClearKey,
        ClearMin,
        ClearHour,
        ClearDay,
        ClearAllNonKey,
        ClearAll
    }
}
