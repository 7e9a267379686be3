/*
 * Contract for Android notification handling: creating a channel, showing a notification for a
 * Beacon, recognising and handling notification intents, and removing one notification, one by id,
 * or all of them.
 */
using Android.Content;
using PrilaTra.Store.Models;
using System.Threading.Tasks;

namespace PrilaTra.Droid.Interfaces
{
    public interface INotificationService
    {
        void CreateChannel(Context context);
        Task ResetNotifications(Context context);
        Task HandleIncomingIntent(Context context, Intent intent);
        bool IsNotificationIntent(Intent intent);
        bool DisplayNotification(Context context, Beacon beacon);
        void RemoveNotification(Context context, Intent intent);
        void RemoveNotificationWithId(Context context, int id);
        void RemoveAllNotifications(Context context);
    }
}
