/*
 * Six named icon values; their declaration order fixes each underlying integer, with Bell as zero.
 */
namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon
    {
        Bell,
        Clock,
        Event,
        Heart,
        Message,
        Star
    }
}
