// Stand-in for the Android system itself (not a Mono.Android type): the main thread with its
// Looper, the app's resources and manifest, the activity stack, services, receivers, dialogs,
// notifications, jobs and the outside apps a phone would start. The device drives it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>
        /// Empty, so no resource id fields are updated, unlike Xamarin.Android, where this call
        /// refreshes them.
        /// </summary>
        public static void UpdateIdValues() { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class GeneratedEnumAttribute : Attribute { }

    public enum JniHandleOwnership { DoNotTransfer, TransferLocalRef, TransferGlobalRef }

    /// <summary>The phone's system: one per device start.</summary>
    public static class Host
    {
        static readonly XNamespace A = "http://schemas.android.com/apk/res/android";
        static BlockingCollection<Action> queue;
        static Thread mainThread;
        static int busy;

        public static Assembly App { get; private set; }
        public static string ResourceDir { get; private set; }
        public static string DataDir { get; private set; }
        public static XDocument Manifest { get; private set; }
        public static string PackageName { get; private set; }
        public static HashSet<string> Granted { get; } = new HashSet<string>();
        public static Application Application { get; private set; }
        public static List<Activity> Activities { get; } = new List<Activity>();
        public static Dictionary<Type, Android.App.Service> Services { get; } = new Dictionary<Type, Android.App.Service>();
        public static List<(BroadcastReceiver receiver, IntentFilter filter)> Receivers { get; } = new List<(BroadcastReceiver, IntentFilter)>();
        public static List<object> Dialogs { get; } = new List<object>();
        public static List<Notification> Notifications { get; } = new List<Notification>();
        public static Dictionary<int, Timer> Jobs { get; } = new Dictionary<int, Timer>();
        public static Intent LastOutsideIntent { get; set; }
        /// <summary>An outside app started for a result: its intent and what hands the result back.</summary>
        public static (Intent intent, Action<Result, Intent> deliver)? PendingResult { get; set; }
        public static List<string> Crashes { get; } = new List<string>();
        public static Dictionary<string, string> FileProviderUris { get; } = new Dictionary<string, string>();

        public static bool IsMainThread => Thread.CurrentThread == mainThread;

        /// <summary>Boots the phone with the app in the given assembly, its files in dataDir.</summary>
        public static void Boot(Assembly app, string dataDir)
        {
            Shutdown();
            App = app;
            DataDir = Path.GetFullPath(dataDir);
            Directory.CreateDirectory(DataDir);
            var baseDir = Path.GetDirectoryName(app.Location);
            ResourceDir = Path.Combine(baseDir, "Resources");
            Manifest = XDocument.Load(Path.Combine(baseDir, "AndroidManifest.xml"));
            PackageName = (string)Manifest.Root.Attribute("package");
            Granted.Clear();
            // Every permission the manifest lists counts as granted at boot, without the runtime
            // prompt Android shows for dangerous permissions.
            foreach (var p in Manifest.Root.Elements("uses-permission"))
                Granted.Add((string)p.Attribute(A + "name"));
            Android.Content.Res.Resources.Instance.Load();
            queue = new BlockingCollection<Action>();
            var q = queue;
            mainThread = new Thread(() => Loop(q)) { IsBackground = true, Name = "main" };
            mainThread.Start();
            Invoke(() =>
            {
                var appType = app.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ApplicationAttribute>() != null) ?? typeof(Application);
                Application = (Application)(appType.GetConstructor(new[] { typeof(IntPtr), typeof(JniHandleOwnership) }) != null
                    ? Activator.CreateInstance(appType, IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
                    : Activator.CreateInstance(appType));
                Application.OnCreate();
            });
        }

        /// <summary>Starts the launcher activity as the home screen does.</summary>
        public static void Launch()
        {
            var launcher = App.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            var intent = new Intent(Application, launcher);
            intent.SetAction(Intent.ActionMain);
            Post(() => StartActivity(intent));
        }

        /// <summary>Ends the app's process: activities and services are destroyed, timers stopped.</summary>
        public static void Shutdown()
        {
            if (queue == null) return;
            try
            {
                Invoke(() =>
                {
                    foreach (var a in Activities.ToList()) a.Destroy();
                    foreach (var s in Services.Values.ToList()) s.OnDestroy();
                });
            }
            catch (Exception) { }
            foreach (var t in Jobs.Values) t.Dispose();
            Jobs.Clear();
            AltBeaconOrg.BoundBeacon.BeaconManager.Reset();
            queue.CompleteAdding();
            queue = null;
            Activities.Clear(); Services.Clear(); Receivers.Clear(); Dialogs.Clear(); Notifications.Clear();
            Crashes.Clear(); FileProviderUris.Clear();
            LastOutsideIntent = null; PendingResult = null;
        }

        static void Loop(BlockingCollection<Action> q)
        {
            SynchronizationContext.SetSynchronizationContext(new LooperContext());
            foreach (var action in q.GetConsumingEnumerable())
            {
                Interlocked.Increment(ref busy);
                try { action(); }
                catch (Exception e)
                {
                    // A crash is recorded and the loop goes on with the next action, whereas
                    // Android ends the app's process.
                    Crashes.Add(e.ToString());
                    Console.Error.WriteLine("FATAL EXCEPTION: main\n" + e);
                }
                finally { Interlocked.Decrement(ref busy); }
            }
        }

        class LooperContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => Host.Post(() => d(state));
            public override void Send(SendOrPostCallback d, object state) => Host.Invoke(() => d(state));
        }

        public static void Post(Action action)
        {
            try { queue?.Add(action); } catch (InvalidOperationException) { }
        }

        /// <summary>Runs on the main thread and waits for it.</summary>
        public static void Invoke(Action action)
        {
            if (IsMainThread) { action(); return; }
            Exception error = null;
            using var done = new ManualResetEventSlim();
            Post(() => { try { action(); } catch (Exception e) { error = e; } finally { done.Set(); } });
            if (!done.Wait(TimeSpan.FromSeconds(30))) throw new TimeoutException("main thread did not answer");
            if (error != null) throw error;
        }

        public static T Invoke<T>(Func<T> func)
        {
            T result = default;
            Invoke(() => { result = func(); });
            return result;
        }

        /// <summary>Waits until the main thread has had nothing to do for quietMillis.</summary>
        public static void WaitIdle(int quietMillis = 300, int maxMillis = 10000)
        {
            var start = DateTime.Now;
            var quietSince = DateTime.Now;
            while ((DateTime.Now - start).TotalMilliseconds < maxMillis)
            {
                if (queue == null) return;
                if (queue.Count > 0 || busy > 0) quietSince = DateTime.Now;
                else if ((DateTime.Now - quietSince).TotalMilliseconds >= quietMillis) return;
                Thread.Sleep(20);
            }
        }

        public static Activity TopActivity => Activities.LastOrDefault(a => !a.IsFinishing);

        public static Type FindAppType(string name) =>
            App.GetType(name) ?? App.GetTypes().FirstOrDefault(t => t.Name == name);

        // MARK: - Intents

        public static void StartActivity(Intent intent, Action<Result, Intent> deliver = null)
        {
            var type = intent.ComponentType;
            if (type != null && typeof(Activity).IsAssignableFrom(type))
            {
                // The activity is built and created at once on the calling thread, not later from
                // the main thread's queue as on Android.
                var activity = (Activity)Activator.CreateInstance(type);
                activity.Intent = intent;
                Activities.Add(activity);
                activity.Create();
                return;
            }
            LastOutsideIntent = intent;
            if (deliver != null) PendingResult = (intent, deliver);
        }

        public static ComponentName StartService(Intent intent)
        {
            var type = intent.ComponentType ?? App.GetTypes().FirstOrDefault(t => typeof(Android.App.Service).IsAssignableFrom(t)
                && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action)));
            if (type == null) return null;
            Post(() =>
            {
                if (!Services.TryGetValue(type, out var service))
                {
                    service = (Android.App.Service)Activator.CreateInstance(type);
                    Services[type] = service;
                    service.OnCreate();
                }
                // The start id is always 1 here, while Android gives each start its own id.
                service.OnStartCommand(intent, StartCommandFlags.None, 1);
            });
            return new ComponentName(PackageName, type.FullName);
        }

        public static void SendBroadcast(Intent intent)
        {
            foreach (var (receiver, filter) in Receivers.ToList())
                if (filter.Actions.Contains(intent.Action))
                    Post(() => receiver.OnReceive(Application, intent));
        }
    }
}
