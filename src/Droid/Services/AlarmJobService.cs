using Android.App;
using Android.App.Job;
using Android.Content;

namespace PrilaTra.Droid.Services
{
    /// <summary>
    /// Runs a notification job that NotificationService.RegisterNotificationJob scheduled: the
    /// job's beacon id is handed on as an intent extra.
    /// </summary>
    [Service(Permission = "android.permission.BIND_JOB_SERVICE")]
    public class AlarmJobService : JobService
    {
        public override bool OnStartJob(JobParameters @params)
        {
            var intent = new Intent();
            intent.PutExtra(Services.NotificationService.INTENT_BEACON_ID, @params.Extras.GetInt(Services.NotificationService.INTENT_BEACON_ID));
            Services.NotificationService.Instance.HandleIncomingIntent(this, intent);
            // The work is done here, so the job is finished.
            return false;
        }

        public override bool OnStopJob(JobParameters @params)
        {
            return false;
        }
    }
}
