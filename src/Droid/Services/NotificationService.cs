/*
 * Shows and schedules Android notifications for beacons, with the beacon ID as the common key.
 * RegisterNotificationJob schedules a JobScheduler job for AlarmJobService, with the job ID set to
 * the beacon ID and the beacon ID stored in the job extras. HandleIncomingIntent reads a beacon ID
 * from an intent, requires a stored user, looks the beacon up in GenericConstants.Beacons and
 * passes it to DisplayNotification. DisplayNotification posts the notification under the beacon
 * ID; tapping it opens MainActivity with that ID as an extra, which IsNotificationIntent and
 * RemoveNotification then recognise. One shared instance comes from Instance, and that instance
 * holds a single notification builder.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.App.Job;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Service.Notification;
using AndroidX.Core.App;
using PrilaTra.Droid.Interfaces;
using PrilaTra.Droid.Helpers;
using PrilaTra.Repositories;
using PrilaTra.Store.Models;

namespace PrilaTra.Droid.Services
{
    public class NotificationService : INotificationService
    {
        public static readonly int Identifier = 666;
        public static readonly string ChannelID = "PrilaTra";
        /// <summary>
        /// The same key names the beacon ID in the tap intent, the incoming intent and the job's
        /// PersistableBundle.
        /// </summary>
        public static readonly string INTENT_BEACON_ID = "intent_beacon_id";
        public static readonly string IntentNotificationID = "id";

		/// <summary>
		/// Created on first display and then reused, so each call overwrites the settings left by
		/// the previous one.
		/// </summary>
		NotificationCompat.Builder checkInNotificationBuilder;

		static INotificationService instance = null;
		/// <summary>
		/// Created lazily on first access and kept in the static field for every later caller.
		/// </summary>
		public static INotificationService Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new NotificationService();
				}

				return instance;
			}
		}

        /// <summary>
        /// Each helper uses "as", so the result is null if the service has a different type.
        /// </summary>
        JobScheduler GetJobScheduler(Context context) { return context.GetSystemService(Context.JobSchedulerService) as JobScheduler; }
        NotificationManager GetManager(Context context) { return context.GetSystemService(Context.NotificationService) as NotificationManager; }
        AlarmManager GetAlarm(Context context) { return context.GetSystemService(Context.AlarmService) as AlarmManager;  }

        public async Task HandleIncomingIntent(Context context, Intent intent)
        {
            // The -1 default marks a missing extra, so a beacon whose ID is -1 could not be told
            // apart.
            var id = intent.GetIntExtra(INTENT_BEACON_ID, -1);
            if (id == -1)
            {
                return;
            }

            // Without a user, pending jobs are cancelled so no further scheduled notifications
            // fire.
            var user = UserRepository.Instance.getUser();
            if (user == null)
            {
                RemoveAllScheduledJobNotifications(context);
                return;
            }

            // An ID that matches no known beacon ends here without any notification.
            var beacon = GenericConstants.Beacons.Find(b => b.ID == id);
            if (beacon == null)
            {
                return;
            }

            DisplayNotification(context, beacon);
        }

        public bool DisplayNotification(Context context, Beacon beacon)
        {
            // Skips posting when a notification with this beacon's ID is still active, so a beacon
            // shows at most once at a time.
            if (IsNotificationDisplayingWithId(context, beacon.ID))
                return false;

            // Runs on every display; on O and later the channel must exist before Notify.
            CreateChannel(context);

            var bigTextStyle = new NotificationCompat.BigTextStyle();
            bigTextStyle.SetBigContentTitle("Goed gedaan!");
            
            if (checkInNotificationBuilder == null)
            {
                checkInNotificationBuilder = new NotificationCompat.Builder(context, ChannelID);
            }
            checkInNotificationBuilder.SetStyle(bigTextStyle);
            
            checkInNotificationBuilder.SetPriority(NotificationCompat.PriorityDefault);
            checkInNotificationBuilder.SetLargeIcon(BitmapFactory.DecodeResource(context.Resources, Resource.Drawable.splash_icon));
            checkInNotificationBuilder.SetContentTitle("Goed gedaan!");
            checkInNotificationBuilder.SetPriority(NotificationCompat.PriorityDefault);
            checkInNotificationBuilder.SetAutoCancel(false);
            checkInNotificationBuilder.SetDefaults(NotificationCompat.DefaultVibrate);
            checkInNotificationBuilder.SetContentText("Je hebt het plaatje \"" + beacon.NotificationMsg + "\" gevonden!");

            // Both branches set the same small icon; only Lollipop and later also get public
            // visibility and the accent colour.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                checkInNotificationBuilder.SetVisibility(NotificationCompat.VisibilityPublic);
                checkInNotificationBuilder.SetColor(AndroidX.Core.Content.ContextCompat.GetColor(context, Resource.Color.colorPrimary));
                checkInNotificationBuilder.SetSmallIcon(Resource.Drawable.splash_icon);
            }
            else
            {
                checkInNotificationBuilder.SetSmallIcon(Resource.Drawable.splash_icon);
            }

            // Open notification link
            var resultIntent = new Intent(context, typeof(MainActivity));
            resultIntent.PutExtra(INTENT_BEACON_ID, beacon.ID);
            // The beacon ID as request code gives each beacon its own PendingIntent; UpdateCurrent
            // refreshes the extras of one that already exists.
            var resultPendingIntent = PendingIntent.GetActivity(context, beacon.ID, resultIntent, PendingIntentFlags.UpdateCurrent);
						checkInNotificationBuilder.SetContentIntent(resultPendingIntent);
            // Posting under beacon.ID is what lets IsNotificationDisplayingWithId and
            // RemoveNotificationWithId find this notification later.
            GetManager(context).Notify(beacon.ID, checkInNotificationBuilder.Build());

            return true;
        }
        bool IsNotificationDisplayingWithId(Context context, int id)
        {
            StatusBarNotification[] notifications = GetManager(context).GetActiveNotifications();

            foreach (StatusBarNotification notification in notifications)
            {
                if (notification.Id == id)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Cancels only scheduled jobs; notifications already shown stay visible.
        /// </summary>
        public async Task ResetNotifications(Context context)
        {
            RemoveAllScheduledJobNotifications(context);
        }

        public void CreateChannel(Context context)
        {
            // Notification channels exist only from API 26, so older versions need no setup.
            if (Build.VERSION.SdkInt < BuildVersionCodes.O)
            {
                return;
            }

            // The builder in this class posts only to ChannelID; the "background" channel is just
            // registered here.
            GetManager(context).CreateNotificationChannel(new NotificationChannel(ChannelID, "DravoNo notificaties", NotificationImportance.Default));
            GetManager(context).CreateNotificationChannel(new NotificationChannel("background", "DravoNo notificaties", NotificationImportance.Default));
        }

        public bool IsNotificationIntent(Intent intent)
        {
            // Only the presence of the extra is checked, not its value.
            return intent != null && intent.HasExtra(INTENT_BEACON_ID);
        }

        public void RemoveNotification(Context context, Intent intent)
        {
            if (!IsNotificationIntent(intent)) {
                return;
            }

            // Any notification intent clears all of this app's notifications, not just the one for
            // its beacon.
            GetManager(context).CancelAll();
        }

        public void RemoveNotificationWithId(Context context, int id)
        {
            NotificationManager notificationManager = (NotificationManager)context.GetSystemService(Context.NotificationService);
            notificationManager.Cancel(id);
        }

        List<DateTime> RegisteredDates = new List<DateTime>();

        public void RegisterNotificationJob(Context context, Beacon beacon, DateTime dateTime)
        {
            // Example: a time 5 s ahead gives 5001 ms. A time already past gives a negative value
            // and nothing is scheduled.
            int timeInMilliseconds = 1 + (int)(dateTime - DateTime.Now).TotalMilliseconds;
            if (timeInMilliseconds < 0)
            {
                return;
            }

            var bundle = new PersistableBundle();
            bundle.PutInt(INTENT_BEACON_ID, beacon.ID);

            // The job ID is the beacon ID, so scheduling the same beacon again replaces its
            // pending job.
            ComponentName serviceComponent = new ComponentName(context, Java.Lang.Class.FromType(typeof(AlarmJobService)).Name);
            var builder = new JobInfo.Builder(beacon.ID, serviceComponent).SetExtras(bundle);

            builder.SetMinimumLatency(timeInMilliseconds);
            // The job becomes eligible after the latency and must run within the next 2 s. With
            // 5001 ms that is between 5001 and 7001 ms.
            builder.SetOverrideDeadline(timeInMilliseconds + 2000);
            GetJobScheduler(context).Schedule(builder.Build());
        }

        PendingIntent CreatePendingIntent(Context context, DateTime dateTime, Beacon beacon)
        {
            var intent = new Intent(context, typeof(NotificationIntentService));
            intent.PutExtra(INTENT_BEACON_ID, beacon.ID);

            // CancelCurrent drops any earlier PendingIntent with this beacon's request code before
            // creating the new one.
            return PendingIntent.GetService(context, beacon.ID, intent, PendingIntentFlags.CancelCurrent);
        }

        public void RemoveAllNotifications(Context context)
        {
            GetManager(context).CancelAll();
        }

        public void RemoveAllScheduledJobNotifications(Context context)
        {
            // This is not supported in Android versions before Oreo
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                // Below Oreo this method does nothing, so jobs scheduled there are left in place.
                GetJobScheduler(context).CancelAll();
            }
        }
    }
}
