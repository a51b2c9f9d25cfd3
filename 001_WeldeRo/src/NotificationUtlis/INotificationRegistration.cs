/*
 * Sets a registration from an array of tag strings.
 */
namespace WeldeRo.NotificationUtlis
{
    public interface INotificationRegistration
    {
        void SetRegistration(string[] tagsList);
    }
}
