/*
 * Notification levels; Information is 0, the default value.
 */
namespace Shared {
    public enum NotificationType {
        Information,
        Warning,
        Critical
    }
}
