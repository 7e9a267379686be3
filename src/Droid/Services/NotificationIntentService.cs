using Android.App;
using Android.Content;

namespace PrilaTra.Droid.Services
{
    /// <summary>
    /// Hands an intent carrying a beacon id to NotificationService on a worker thread.
    /// </summary>
    [Service]
    public class NotificationIntentService : IntentService
    {
        public NotificationIntentService() : base("NotificationIntentService")
        {
        }

        protected override void OnHandleIntent(Intent intent)
        {
            Services.NotificationService.Instance.HandleIncomingIntent(this, intent).Wait();
        }
    }
}
