// Stand-in for Mono.Android's Android.App, Android.Content, Android.OS and Android.Preferences:
// contexts, activities, services, intents, receivers, preferences, notifications and jobs,
// doing their plain host work through Android.Runtime.Host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string ForegroundService = "android.permission.FOREGROUND_SERVICE";
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string Camera = "android.permission.CAMERA";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
        }
    }

    /// <summary>The framework's own resources.</summary>
    public static class Resource
    {
        public static class Id { public const int Home = 16908332; }
        public static class String { public const int Ok = 17039370; }
        public static class Attribute { public const int ActionBarSize = 16843499; }
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        protected readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void PutInt(string key, int value) => values[key] = value;
        public int GetInt(string key) => values.TryGetValue(key, out var v) ? (int)v : 0;
    }

    public class PersistableBundle : Bundle { }

    public interface IBinder { }

    public enum BuildVersionCodes { Lollipop = 21, M = 23, N = 24, O = 26, P = 28, Q = 29 }

    public static class Build
    {
        /// <summary>
        /// The API level is fixed at Q (29) in this stub, whereas Android reports the running
        /// device's level, so any code that branches on the version always takes the Q path.
        /// </summary>
        public static class VERSION { public static BuildVersionCodes SdkInt => BuildVersionCodes.Q; }
        public static class VersionCodes { public const BuildVersionCodes N = BuildVersionCodes.N; }
    }

    public static class Environment
    {
        public static string DirectoryPictures = "Pictures";
        public static Java.IO.File GetExternalStoragePublicDirectory(string type) =>
            new Java.IO.File(Path.Combine(Host.DataDir, "external", type));
    }
}

namespace Android.Content
{
    public enum FileCreationMode { Private = 0 }

    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000, GrantReadUriPermission = 1 }

    public abstract class Context : Java.Lang.Object
    {
        public const string LayoutInflaterService = "layout_inflater";
        public const string NotificationService = "notification";
        public const string JobSchedulerService = "jobscheduler";
        public const string AlarmService = "alarm";
        public const string InputMethodService = "input_method";

        public Res.Resources Resources => Res.Resources.Instance;
        public Res.Resources.Theme Theme => Res.Resources.Instance.NewTheme();
        public Res.AssetManager Assets => new Res.AssetManager();
        public string PackageName => Host.PackageName;
        public PackageManager PackageManager => new PackageManager();
        public Context ApplicationContext => Host.Application;

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case LayoutInflaterService: return new LayoutInflater(this);
                case NotificationService: return Android.App.NotificationManager.Instance;
                case JobSchedulerService: return Android.App.Job.JobScheduler.Instance;
                case AlarmService: return new Android.App.AlarmManager();
                case InputMethodService: return new Android.Views.InputMethods.InputMethodManager();
            }
            return null;
        }

        public string GetString(int resId) => Resources.GetString(resId);
        public virtual void StartActivity(Intent intent) => Host.Post(() => Host.StartActivity(intent));
        public ComponentName StartService(Intent intent) => Host.StartService(intent);
        public void SendBroadcast(Intent intent) => Host.SendBroadcast(intent);

        /// <summary>
        /// The filter is stored but the return value is always null in this stub, whereas Android
        /// returns the current sticky broadcast that matches the filter, if there is one.
        /// </summary>
        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            Host.Receivers.Add((receiver, filter));
            return null;
        }

        public void UnregisterReceiver(BroadcastReceiver receiver)
        {
            if (Host.Receivers.RemoveAll(r => r.receiver == receiver) == 0)
                throw new Java.Lang.IllegalArgumentException("Receiver not registered: " + receiver);
        }

        /// <summary>
        /// The mode is ignored, and each call builds a new preferences object over the same file in
        /// this stub, whereas Android hands out one shared instance per name.
        /// </summary>
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Open(name);
    }

    public class ContextWrapper : Context { }

    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionMediaScannerScanFile = "android.intent.action.MEDIA_SCANNER_SCAN_FILE";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        public Dictionary<string, object> Extras { get; } = new Dictionary<string, object>();
        public string Action { get; set; }
        public string Type { get; private set; }
        public string Package { get; private set; }
        public Android.Net.Uri Data { get; set; }
        public ActivityFlags Flags { get; private set; }
        public System.Type ComponentType { get; private set; }

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context context, System.Type type) { ComponentType = type; }

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetPackage(string package) { Package = package; return this; }
        public Intent SetData(Android.Net.Uri uri) { Data = uri; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent PutExtra(string name, string value) { Extras[name] = value; return this; }
        public Intent PutExtra(string name, int value) { Extras[name] = value; return this; }
        public Intent PutExtra(string name, IParcelable value) { Extras[name] = value; return this; }
        public bool HasExtra(string name) => Extras.ContainsKey(name);
        public int GetIntExtra(string name, int defaultValue) => Extras.TryGetValue(name, out var v) && v is int i ? i : defaultValue;
        public string GetStringExtra(string name) => Extras.TryGetValue(name, out var v) ? v as string : null;

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.Extras[ExtraIntent] = target;
            chooser.Extras[ExtraTitle] = title;
            return chooser;
        }

        /// <summary>The intent an outside app acts on: the chooser's target.</summary>
        public Intent Target => Extras.TryGetValue(ExtraIntent, out var t) ? (Intent)t : this;
    }

    public interface IParcelable { }

    public class IntentFilter : Java.Lang.Object
    {
        public List<string> Actions { get; } = new List<string>();
        public IntentFilter(string action) { Actions.Add(action); }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class ComponentName : Java.Lang.Object
    {
        public string PackageName { get; }
        public string ClassName { get; }
        public ComponentName(string package, string className) { PackageName = package; ClassName = className; }
        public ComponentName(Context context, string className) : this(Host.PackageName, className) { }
    }

    public interface IDialogInterface { void Dismiss(); }

    public interface IDialogInterfaceOnClickListener { void OnClick(IDialogInterface dialog, int which); }

    public class DialogClickEventArgs : EventArgs
    {
        public int Which { get; }
        public DialogClickEventArgs(int which) { Which = which; }
    }

    public interface ISharedPreferences
    {
        bool GetBoolean(string key, bool defValue);
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor Remove(string key);
        bool Commit();
        void Apply();
    }

    /// <summary>A preferences file in the device's data folder, as JSON.</summary>
    class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        readonly string file;
        readonly Dictionary<string, JsonElement> pending = new Dictionary<string, JsonElement>();
        readonly HashSet<string> removed = new HashSet<string>();

        SharedPreferences(string name) { file = Path.Combine(Host.DataDir, "shared_prefs", name + ".json"); }
        public static ISharedPreferences Open(string name) => new SharedPreferences(name);

        Dictionary<string, JsonElement> Read() => File.Exists(file)
            ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file))
            : new Dictionary<string, JsonElement>();

        public bool GetBoolean(string key, bool defValue) => Read().TryGetValue(key, out var v) ? v.GetBoolean() : defValue;
        public string GetString(string key, string defValue) => Read().TryGetValue(key, out var v) ? v.GetString() : defValue;
        /// <summary>
        /// The editor is the preferences object itself in this stub, so pending puts and removes
        /// are shared by every Edit() call on it, whereas Android returns a separate editor from
        /// each call.
        /// </summary>
        public ISharedPreferencesEditor Edit() => this;
        public ISharedPreferencesEditor PutBoolean(string key, bool value) { pending[key] = JsonSerializer.SerializeToElement(value); return this; }
        public ISharedPreferencesEditor PutString(string key, string value) { pending[key] = JsonSerializer.SerializeToElement(value); return this; }
        public ISharedPreferencesEditor Remove(string key) { removed.Add(key); return this; }

        public bool Commit()
        {
            lock (typeof(SharedPreferences))
            {
                var all = Read();
                foreach (var k in removed) all.Remove(k);
                foreach (var kv in pending) all[kv.Key] = kv.Value;
                pending.Clear(); removed.Clear();
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, JsonSerializer.Serialize(all));
            }
            // The result is always true in this stub and a failed write throws instead, whereas
            // Android's Commit returns false when the write fails.
            return true;
        }

        /// <summary>
        /// This stub writes the file synchronously, whereas Android's Apply updates memory at once
        /// and writes to disk in the background.
        /// </summary>
        public void Apply() => Commit();
    }
}

namespace Android.Content.PM
{
    public enum Permission { Granted = 0, Denied = -1 }

    public enum ScreenOrientation { Unspecified = -1, Portrait = 1 }

    [Flags]
    public enum ConfigChanges { Orientation = 128, ScreenSize = 1024 }

    public enum PackageInfoFlags { MatchDefaultOnly = 65536 }

    public class ResolveInfo : Java.Lang.Object { }

    public class PackageManager : Java.Lang.Object
    {
        /// <summary>The phone has a camera app and a gallery.</summary>
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags) => new List<ResolveInfo> { new ResolveInfo() };
    }
}

namespace Android.Preferences
{
    public static class PreferenceManager
    {
        public static ISharedPreferences GetDefaultSharedPreferences(Context context) =>
            context.GetSharedPreferences(Host.PackageName + "_preferences", FileCreationMode.Private);
    }
}

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1 }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ApplicationAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class ServiceAttribute : Attribute
    {
        public string Name { get; set; }
        public string Permission { get; set; }
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class IntentFilterAttribute : Attribute
    {
        public string[] Actions { get; }
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
    }

    public class Application : ContextWrapper
    {
        public Application() { }
        public Application(IntPtr javaReference, JniHandleOwnership transfer) { }
        public static Context Context => Host.Application;
        public virtual void OnCreate() { }
    }

    public class Activity : ContextWrapper
    {
        View contentView;
        int theme;

        public Intent Intent { get; set; }
        public Application Application => Host.Application;
        public bool IsFinishing { get; private set; }
        public bool IsResumed { get; private set; }
        public View ContentView => contentView;
        public View CurrentFocus => Host.Invoke(() => contentView?.FindFocus());
        public LayoutInflater LayoutInflater => new LayoutInflater(this);

        /// <summary>
        /// The id is only stored in this stub: Theme still returns a new theme from Resources,
        /// whereas Android applies the set theme to the context.
        /// </summary>
        public void SetTheme(int resId) { theme = resId; }
        public void SetContentView(int layoutResId) { contentView = LayoutInflater.Inflate(layoutResId, null); }
        public T FindViewById<T>(int id) where T : View => contentView?.FindViewById<T>(id);

        public void RunOnUiThread(Action action)
        {
            if (Host.IsMainThread) action();
            else Host.Post(action);
        }

        public override void StartActivity(Intent intent) => Host.Post(() => Host.StartActivity(intent));

        public void StartActivityForResult(Intent intent, int requestCode) =>
            Host.StartActivity(intent, (result, data) => OnActivityResult(requestCode, result, data));

        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            Host.Post(Destroy);
        }

        internal void Create()
        {
            OnCreate(null);
            OnStart();
            OnResume();
            IsResumed = true;
            OnPostResume();
        }

        internal void Destroy()
        {
            if (!Host.Activities.Contains(this)) return;
            IsFinishing = true;
            if (IsResumed) { IsResumed = false; OnPause(); }
            OnStop();
            OnDestroy();
            Host.Activities.Remove(this);
            Host.Dialogs.RemoveAll(d => (d as AndroidX.AppCompat.App.AlertDialog)?.Owner == this || (d as ProgressDialog)?.Owner == this);
        }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPostResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnBackPressed() => Finish();
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
    }

    public enum StartCommandFlags { None = 0 }
    public enum StartCommandResult { NotSticky = 2, Sticky = 1 }

    public abstract class Service : ContextWrapper
    {
        public virtual void OnCreate() { }
        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;
        public abstract IBinder OnBind(Intent intent);
        public virtual void OnDestroy() { }
    }

    /// <summary>Handles each intent on a worker thread, one at a time.</summary>
    public abstract class IntentService : Service
    {
        readonly object gate = new object();
        protected IntentService(string name) { }
        public override IBinder OnBind(Intent intent) => null;
        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            System.Threading.Tasks.Task.Run(() => { lock (gate) OnHandleIntent(intent); });
            return StartCommandResult.NotSticky;
        }
        protected abstract void OnHandleIntent(Intent intent);
    }

    public class ProgressDialog : Java.Lang.Object, IDialogInterface
    {
        internal Activity Owner;
        public string Message { get; private set; }
        public bool IsShowing => Host.Dialogs.Contains(this);
        public ProgressDialog(Context context) { Owner = context as Activity; }
        public void SetMessage(string message) { Message = message; }
        /// <summary>
        /// The flag is ignored in this stub, whereas Android uses it to decide whether back or an
        /// outside touch dismisses the dialog.
        /// </summary>
        public void SetCancelable(bool cancelable) { }
        public void Show() { if (!IsShowing) Host.Dialogs.Add(this); }
        public void Dismiss() { Host.Dialogs.Remove(this); }
    }

    public class DatePickerDialog : Java.Lang.Object, IDialogInterface
    {
        public class DateSetEventArgs : EventArgs
        {
            public DateTime Date { get; }
            public DateSetEventArgs(DateTime date) { Date = date; }
        }

        public DateTime Date { get; }
        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth)
        {
            // The callback is dropped in this stub, so DateSet is never raised. The month argument
            // is zero-based, as in Android, so 0 becomes January.
            Date = new DateTime(year, monthOfYear + 1, dayOfMonth);
        }
        public void Show() => Host.Dialogs.Add(this);
        public void Dismiss() => Host.Dialogs.Remove(this);
    }

    public class AlarmManager : Java.Lang.Object { }

    public enum NotificationImportance { Default = 3 }

    public class NotificationChannel : Java.Lang.Object
    {
        public string Id { get; }
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; }
    }

    public class Notification : Java.Lang.Object
    {
        public int Id { get; internal set; }
        public string ChannelId { get; internal set; }
        public string Title { get; internal set; }
        public string Text { get; internal set; }
        public PendingIntent ContentIntent { get; internal set; }
    }

    public class NotificationManager : Java.Lang.Object
    {
        internal static readonly NotificationManager Instance = new NotificationManager();
        readonly HashSet<string> channels = new HashSet<string>();

        public void CreateNotificationChannel(NotificationChannel channel) => channels.Add(channel.Id);

        public void Notify(int id, Notification notification)
        {
            // From Android 8.0 a notification on a channel that does not exist is not shown.
            if (!channels.Contains(notification.ChannelId)) return;
            notification.Id = id;
            lock (Host.Notifications)
            {
                Host.Notifications.RemoveAll(n => n.Id == id);
                Host.Notifications.Add(notification);
            }
        }

        public Android.Service.Notification.StatusBarNotification[] GetActiveNotifications()
        {
            lock (Host.Notifications)
                return Host.Notifications.Select(n => new Android.Service.Notification.StatusBarNotification(n.Id)).ToArray();
        }

        public void Cancel(int id) { lock (Host.Notifications) Host.Notifications.RemoveAll(n => n.Id == id); }
        public void CancelAll() { lock (Host.Notifications) Host.Notifications.Clear(); }
    }

    [Flags]
    public enum PendingIntentFlags { CancelCurrent = 268435456, UpdateCurrent = 134217728 }

    public class PendingIntent : Java.Lang.Object
    {
        public Intent Intent { get; }
        readonly bool service;
        PendingIntent(Intent intent, bool service) { Intent = intent; this.service = service; }
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(intent, false);
        public static PendingIntent GetService(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(intent, true);

        public void Send()
        {
            if (service) Host.StartService(Intent);
            else Host.Post(() => Host.StartActivity(Intent));
        }
    }
}

namespace Android.App.Job
{
    public class JobParameters : Java.Lang.Object
    {
        public int JobId { get; }
        public PersistableBundle Extras { get; }
        public JobParameters(int id, PersistableBundle extras) { JobId = id; Extras = extras; }
    }

    public abstract class JobService : Service
    {
        public override IBinder OnBind(Intent intent) => null;
        public abstract bool OnStartJob(JobParameters @params);
        public abstract bool OnStopJob(JobParameters @params);
    }

    public class JobInfo : Java.Lang.Object
    {
        public int Id { get; private set; }
        public ComponentName Service { get; private set; }
        public PersistableBundle Extras { get; private set; }
        public long MinLatencyMillis { get; private set; }

        public class Builder : Java.Lang.Object
        {
            readonly JobInfo info = new JobInfo();
            public Builder(int jobId, ComponentName jobService) { info.Id = jobId; info.Service = jobService; }
            public Builder SetExtras(PersistableBundle extras) { info.Extras = extras; return this; }
            public Builder SetMinimumLatency(long millis) { info.MinLatencyMillis = millis; return this; }
            /// <summary>
            /// The deadline is ignored in this stub, so a job runs only after its minimum latency,
            /// whereas Android also runs it once the deadline has passed.
            /// </summary>
            public Builder SetOverrideDeadline(long millis) => this;
            public JobInfo Build() => info;
        }
    }

    /// <summary>Runs each job's service on the main thread once its latency has passed.</summary>
    public class JobScheduler : Java.Lang.Object
    {
        internal static readonly JobScheduler Instance = new JobScheduler();

        public int Schedule(JobInfo job)
        {
            lock (Host.Jobs)
            {
                Cancel(job.Id);
                Host.Jobs[job.Id] = new System.Threading.Timer(_ =>
                {
                    lock (Host.Jobs) Host.Jobs.Remove(job.Id);
                    Host.Post(() =>
                    {
                        var service = (JobService)Activator.CreateInstance(Host.FindAppType(job.Service.ClassName));
                        service.OnCreate();
                        service.OnStartJob(new JobParameters(job.Id, job.Extras));
                    });
                }, null, job.MinLatencyMillis, System.Threading.Timeout.Infinite);
            }
            return 1;
        }

        public void Cancel(int jobId)
        {
            lock (Host.Jobs)
                if (Host.Jobs.Remove(jobId, out var t)) t.Dispose();
        }

        public void CancelAll()
        {
            lock (Host.Jobs)
            {
                foreach (var t in Host.Jobs.Values) t.Dispose();
                Host.Jobs.Clear();
            }
        }
    }
}

namespace Android.Service.Notification
{
    public class StatusBarNotification : Java.Lang.Object
    {
        public int Id { get; }
        public StatusBarNotification(int id) { Id = id; }
    }
}

namespace Android.Provider
{
    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";
    }
}
