// Stand-in for the phone: starts the app as Android does (manifest, [Application], the
// MainLauncher activity), shows its screen as text and takes taps and typing. The tests drive
// this class; Program.cs reads its commands from standard input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.DrawerLayout.Widget;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace Device
{
    public class Phone
    {
        public string DataDir { get; }

        public Phone(string dataDir) { DataDir = dataDir; }

        /// <summary>Boots the phone and starts the app from the launcher.</summary>
        public string Start()
        {
            Host.Boot(typeof(PrilaTra.Droid.MainActivity).Assembly, DataDir);
            Host.Launch();
            Host.WaitIdle();
            return Screen();
        }

        public void Stop() => Host.Shutdown();

        public bool AppEnded => Host.Invoke(() => Host.TopActivity == null);

        /// <summary>Runs one command and returns the screen after it.</summary>
        public string Run(string line)
        {
            var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return Screen();
            string arg(int i) => i < parts.Length ? parts[i] : throw new ArgumentException("usage: " + parts[0] + " needs more");
            string error = null;
            switch (parts[0])
            {
                case "tap": error = Host.Invoke(() => Tap(line.Trim().Substring(4).Trim())); break;
                case "type": error = Host.Invoke(() => Type(arg(1), parts.Length > 2 ? parts[2] : "")); break;
                case "check": error = Host.Invoke(() => Find<CompoundButton>(arg(1), out var b) ? (b.PerformClick() ? null : arg(1) + " is disabled") : "not found: " + arg(1)); break;
                case "row": error = Host.Invoke(() => Row(arg(1), int.Parse(arg(2)))); break;
                case "back": Host.Invoke(Back); break;
                case "pick": error = Host.Invoke(() => Pick(line.Trim().Substring(5).Trim())); break;
                case "notification": error = Host.Invoke(() => Notification(int.Parse(arg(1)))); break;
                case "beacon":
                    var more = arg(2).Split(' ');
                    AltBeaconOrg.BoundBeacon.BeaconManager.Advertise(arg(1), int.Parse(more[0]), int.Parse(more[1]));
                    break;
                case "wait": Thread.Sleep((int)(1000 * (parts.Length > 1 ? double.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture) : 1))); break;
                case "screen": break;
                default: error = "unknown command: " + parts[0]; break;
            }
            Host.WaitIdle();
            return (error == null ? "" : "! " + error + "\n") + Screen();
        }

        /// <summary>Waits until the screen holds the text; false when it does not within the time.</summary>
        public bool WaitFor(string text, double seconds = 10)
        {
            var until = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < until)
            {
                if (Screen().Contains(text)) return true;
                Thread.Sleep(100);
            }
            return false;
        }

        // MARK: - Commands

        string Tap(string target)
        {
            var dialog = Host.Dialogs.OfType<AlertDialog>().LastOrDefault();
            if (dialog != null)
            {
                if (dialog.Buttons.All(b => b.text != target)) return "a dialog is open; its buttons: " + string.Join(", ", dialog.Buttons.Select(b => b.text));
                dialog.Tap(target);
                return null;
            }
            if (Host.Dialogs.OfType<ProgressDialog>().Any()) return "busy: the progress dialog is showing";
            // A tap goes straight to the first visible view whose id name or text matches, through
            // PerformClick. There is no touch position or hit test as on Android, so views that
            // would be covered on screen can still be reached.
            var view = Visible().FirstOrDefault(v => IdName(v) == target)
                ?? Visible().FirstOrDefault(v => v is TextView t && t.Text == target);
            if (view == null) return "not found: " + target;
            return view.PerformClick() ? null : target + " does not react";
        }

        string Type(string id, string text)
        {
            if (Host.Dialogs.Any()) return "a dialog is open";
            if (!Find<EditText>(id, out var field)) return "not found: " + id;
            field.RequestFocus();
            if (!field.IsFocused) return id + " took no focus";
            // The text is set in one step, with no key events such as typing on an Android
            // keyboard would raise.
            field.Text = text;
            return null;
        }

        string Row(string id, int position)
        {
            if (!Find<AdapterView>(id, out var list)) return "not found: " + id;
            return list.PerformItemClick(position) ? null : "row " + position + " of " + id + " does not react";
        }

        void Back()
        {
            var dialog = Host.Dialogs.LastOrDefault();
            if (dialog is AlertDialog a) { if (a.Cancelable) a.Dismiss(); return; }
            // Any other dialog, such as a progress dialog, swallows the back key here, whereas
            // Android would cancel a dialog that is left cancelable.
            if (dialog != null) return;
            if (Host.LastOutsideIntent != null)
            {
                var pending = Host.PendingResult;
                Host.LastOutsideIntent = null;
                Host.PendingResult = null;
                pending?.deliver(Result.Canceled, null);
                return;
            }
            Host.TopActivity?.OnBackPressed();
        }

        string Pick(string path)
        {
            if (Host.PendingResult == null) return "no app is waiting for a picture";
            if (!File.Exists(path)) return "no such file: " + path;
            var (intent, deliver) = Host.PendingResult.Value;
            Host.PendingResult = null;
            Host.LastOutsideIntent = null;
            var target = intent.Target;
            if (target.Action == Android.Provider.MediaStore.ActionImageCapture)
            {
                // The camera writes its photo to the file the app handed it.
                var output = target.Extras[Android.Provider.MediaStore.ExtraOutput].ToString();
                File.Copy(path, Host.FileProviderUris[output], true);
                deliver(Result.Ok, null);
            }
            else
            {
                var data = new Intent();
                data.SetData(Android.Net.Uri.FromFile(new Java.IO.File(Path.GetFullPath(path))));
                deliver(Result.Ok, data);
            }
            return null;
        }

        string Notification(int index)
        {
            Notification n;
            lock (Host.Notifications) n = index < Host.Notifications.Count ? Host.Notifications[index] : null;
            if (n == null) return "no notification " + index;
            n.ContentIntent?.Send();
            return null;
        }

        // MARK: - The screen

        static string IdName(View v) => v.Id == 0 ? null : v.Context.Resources.GetIdName(v.Id);

        public bool Find<T>(string id, out T view) where T : View
        {
            view = Visible().OfType<T>().FirstOrDefault(v => IdName(v) == id);
            return view != null;
        }

        IEnumerable<View> Visible()
        {
            var root = Host.TopActivity?.ContentView;
            return root == null ? Enumerable.Empty<View>() : Walk(root);
        }

        static IEnumerable<View> Walk(View v)
        {
            if (v.Visibility != ViewStates.Visible) yield break;
            yield return v;
            if (v is ViewGroup g)
                foreach (var child in g.Children.ToList())
                {
                    // In a FrameLayout the last child lies on top and covers the others.
                    if (v is FrameLayout && !(v is ScrollView) && child != g.Children.Last(c => c.Visibility == ViewStates.Visible)) continue;
                    // A closed drawer and the views inside it are left out of the screen, while on
                    // Android they stay in the view tree off-screen.
                    if (v is DrawerLayout d && d.IsDrawerView(child) && !d.IsDrawerOpen(0)) continue;
                    foreach (var x in Walk(child)) yield return x;
                }
        }

        static string Describe(View v)
        {
            var sb = new StringBuilder();
            var id = IdName(v);
            if (id != null) sb.Append(id).Append(' ');
            sb.Append(v.GetType().Name);
            switch (v)
            {
                case CompoundButton c: sb.Append(c.Checked ? " [x] " : " [ ] ").Append('"').Append(c.Text).Append('"'); break;
                case TextView t: sb.Append(" \"").Append(t.Text.Replace("\n", "\\n")).Append('"'); break;
                case ImageView i when i.Image != null: sb.Append(" <").Append(i.Image).Append('>'); break;
                case Android.Webkit.WebView w: sb.Append(" url=").Append(w.Url); break;
            }
            if (!v.Enabled) sb.Append(" (disabled)");
            return sb.ToString();
        }

        /// <summary>The screen as text: activity, visible views, list rows, dialogs, notifications.</summary>
        public string Screen() => Host.Invoke(() =>
        {
            var sb = new StringBuilder();
            var activity = Host.TopActivity;
            if (activity == null) return "(app ended)\n";
            sb.Append("== ").Append(activity.GetType().Name).Append(" ==\n");
            foreach (var v in Visible())
            {
                if (IdName(v) == null && !(v is TextView t && t.Text != "")) continue;
                sb.Append(Describe(v)).Append('\n');
                if (v is AdapterView list && list.Adapter != null)
                    for (int i = 0; i < list.Adapter.Count; i++)
                        sb.Append("  row ").Append(i).Append(": ").Append(string.Join(" | ",
                            Walk(list.RowAt(i)).Where(r => IdName(r) != null || r is TextView tv && tv.Text != "").Select(Describe))).Append('\n');
            }
            foreach (var d in Host.Dialogs)
                switch (d)
                {
                    case AlertDialog a:
                        sb.Append("[dialog] ").Append(a.Title).Append(": ").Append(a.Message?.Replace("\n", "\\n")).Append(' ')
                          .Append(string.Join(" ", a.Buttons.Select(b => "[" + b.text + "]"))).Append('\n');
                        break;
                    case ProgressDialog p: sb.Append("[progress] ").Append(p.Message).Append('\n'); break;
                }
            lock (Host.Notifications)
                for (int i = 0; i < Host.Notifications.Count; i++)
                    sb.Append("[notification ").Append(i).Append("] ").Append(Host.Notifications[i].Title).Append(": ").Append(Host.Notifications[i].Text).Append('\n');
            var intent = Host.LastOutsideIntent;
            if (intent != null)
            {
                var target = intent.Target;
                sb.Append("[intent] ").Append(target.Action);
                if (target.Data != null) sb.Append(' ').Append(target.Data);
                if (target.Type != null) sb.Append(' ').Append(target.Type);
                foreach (var e in target.Extras) sb.Append(' ').Append(e.Key).Append("=\"").Append(e.Value?.ToString().Replace("\n", "\\n")).Append('"');
                sb.Append('\n');
            }
            return sb.ToString();
        });
    }
}
