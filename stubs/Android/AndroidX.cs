// Stand-in for the AndroidX bindings: AppCompat (AppCompatActivity, AlertDialog), Fragment (the
// fragment lifecycle and back stack), Core (ActivityCompat, ContextCompat, NotificationCompat,
// FileProvider, ResourcesCompat, GravityCompat) and DrawerLayout.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace AndroidX.Fragment.App
{
    public class FragmentActivity : Activity
    {
        public FragmentManager SupportFragmentManager { get; }
        public FragmentActivity() { SupportFragmentManager = new FragmentManager(this); }

        protected override void OnResume() { base.OnResume(); SupportFragmentManager.Dispatch(f => f.PerformResume()); }
        protected override void OnPause() { SupportFragmentManager.Dispatch(f => f.PerformPause()); base.OnPause(); }
        protected override void OnDestroy() { SupportFragmentManager.DestroyAll(); base.OnDestroy(); }

        public override void OnBackPressed()
        {
            if (SupportFragmentManager.BackStackEntryCount > 0) SupportFragmentManager.PopBackStackImmediate();
            else Finish();
        }
    }

    public class Fragment : Java.Lang.Object
    {
        internal bool created, resumed;
        internal int containerId;

        public FragmentActivity Activity { get; internal set; }
        public Context Context => Activity;
        public View View { get; internal set; }
        public string Tag { get; internal set; }
        /// <summary>
        /// Always false in this stub, unlike AndroidX, where it is true after a transaction has
        /// hidden the fragment.
        /// </summary>
        public bool IsHidden => false;
        public LayoutInflater LayoutInflater => new LayoutInflater(Activity);

        public string GetString(int resId) => Activity.Resources.GetString(resId);
        public void StartActivity(Intent intent) => Activity.StartActivity(intent);
        public void StartActivityForResult(Intent intent, int requestCode) =>
            Host.StartActivity(intent, (result, data) => OnActivityResult(requestCode, result, data));

        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }

        /// <summary>
        /// This stub resumes only a fragment that has a view; AndroidX also calls OnResume on a
        /// fragment that returned no view.
        /// </summary>
        internal void PerformResume() { if (!resumed && View != null) { resumed = true; OnResume(); } }
        internal void PerformPause() { if (resumed) { resumed = false; OnPause(); } }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        internal readonly List<(bool replace, int container, Fragment fragment, string tag)> Ops = new List<(bool, int, Fragment, string)>();
        internal readonly List<Fragment> Removed = new List<Fragment>();
        internal string BackStackName;
        internal bool OnBackStack;
        readonly FragmentManager manager;
        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment) { Ops.Add((true, containerViewId, fragment, null)); return this; }
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) { Ops.Add((false, containerViewId, fragment, tag)); return this; }
        /// <summary>
        /// Commit below returns 0 even for a transaction put on the back stack, whereas AndroidX
        /// returns the back stack entry's id there and a negative number otherwise.
        /// </summary>
        public FragmentTransaction AddToBackStack(string name) { OnBackStack = true; BackStackName = name; return this; }

        /// <summary>As on a phone, the transaction runs later on the main thread.</summary>
        public int Commit() { Host.Post(() => manager.Execute(this)); return 0; }
    }

    public class FragmentManager : Java.Lang.Object
    {
        public interface IBackStackEntry { string Name { get; } }

        class Entry : IBackStackEntry
        {
            public FragmentTransaction Transaction;
            public string Name => Transaction.BackStackName;
        }

        readonly FragmentActivity activity;
        readonly List<Fragment> added = new List<Fragment>();
        readonly List<Entry> backStack = new List<Entry>();
        internal FragmentManager(FragmentActivity activity) { this.activity = activity; }

        public int BackStackEntryCount => backStack.Count;
        public IBackStackEntry GetBackStackEntryAt(int index) => backStack[index];
        public Fragment FindFragmentByTag(string tag) => added.LastOrDefault(f => f.Tag == tag);
        public IList<Fragment> Fragments => added.ToList();
        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        internal void Dispatch(Action<Fragment> action) { foreach (var f in added.ToList()) action(f); }

        internal void Execute(FragmentTransaction t)
        {
            if (activity.IsFinishing) return;
            foreach (var (replace, container, fragment, tag) in t.Ops)
            {
                if (replace)
                    foreach (var old in added.Where(f => f.containerId == container).ToList())
                    {
                        Remove(old, destroy: !t.OnBackStack);
                        t.Removed.Add(old);
                    }
                Attach(fragment, container, tag);
            }
            if (t.OnBackStack) backStack.Add(new Entry { Transaction = t });
        }

        public bool PopBackStackImmediate()
        {
            if (backStack.Count == 0) return false;
            var t = backStack[backStack.Count - 1].Transaction;
            backStack.RemoveAt(backStack.Count - 1);
            foreach (var op in t.Ops) if (added.Contains(op.fragment)) Remove(op.fragment, destroy: true);
            foreach (var f in t.Removed) Attach(f, f.containerId, f.Tag);
            return true;
        }

        void Attach(Fragment f, int containerId, string tag)
        {
            f.Activity = activity;
            f.Tag = tag;
            f.containerId = containerId;
            added.Add(f);
            if (!f.created) { f.created = true; f.OnCreate(null); }
            var container = activity.FindViewById<ViewGroup>(containerId) ?? throw new Java.Lang.IllegalArgumentException("No view found for id 0x" + containerId.ToString("x"));
            f.View = f.OnCreateView(new LayoutInflater(activity), container, null);
            if (f.View != null) container.AddView(f.View);
            // Called here even when OnCreateView returned null; AndroidX calls OnViewCreated only
            // for a fragment that has a view.
            f.OnViewCreated(f.View, null);
            f.OnActivityCreated(null);
            f.OnStart();
            if (activity.IsResumed) f.PerformResume();
        }

        void Remove(Fragment f, bool destroy)
        {
            f.PerformPause();
            f.OnStop();
            if (f.View != null) f.View.Parent?.RemoveView(f.View);
            f.OnDestroyView();
            f.View = null;
            added.Remove(f);
            if (destroy) { f.OnDestroy(); f.Activity = null; }
        }

        internal void DestroyAll()
        {
            foreach (var f in added.ToList()) Remove(f, destroy: true);
            backStack.Clear();
        }
    }
}

namespace AndroidX.AppCompat.App
{
    public class ActionBar : Java.Lang.Object
    {
        public void SetDisplayShowTitleEnabled(bool showTitle) { }
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { }
    }

    public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
        /// <summary>The app's themes have no action bar, so there is none.</summary>
        public ActionBar SupportActionBar => null;
    }

    public class AlertDialog : Java.Lang.Object, IDialogInterface
    {
        public const int ButtonPositive = -1, ButtonNegative = -2;
        internal Activity Owner;
        public string Title { get; private set; }
        public string Message { get; private set; }
        public bool Cancelable { get; private set; } = true;
        public List<(string text, int which, Action<IDialogInterface, int> onClick)> Buttons { get; } = new List<(string, int, Action<IDialogInterface, int>)>();

        public void Show() { if (!Host.Dialogs.Contains(this)) Host.Dialogs.Add(this); }
        public void Dismiss() => Host.Dialogs.Remove(this);

        /// <summary>A tap on one of the dialog's buttons.</summary>
        public void Tap(string text)
        {
            var button = Buttons.First(b => b.text == text);
            Dismiss();
            button.onClick?.Invoke(this, button.which);
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            readonly AlertDialog dialog = new AlertDialog();
            public Builder(Context context) { this.context = context; dialog.Owner = context as Activity; }
            /// <summary>
            /// The theme id is ignored in this stub, while AndroidX builds the dialog with that
            /// theme.
            /// </summary>
            public Builder(Context context, int themeResId) : this(context) { }

            public Builder SetTitle(string title) { dialog.Title = title; return this; }
            public Builder SetMessage(string message) { dialog.Message = message; return this; }
            public Builder SetCancelable(bool cancelable) { dialog.Cancelable = cancelable; return this; }

            Builder Button(string text, int which, Action<IDialogInterface, int> onClick)
            {
                dialog.Buttons.RemoveAll(b => b.which == which);
                dialog.Buttons.Add((text, which, onClick));
                return this;
            }

            static Action<IDialogInterface, int> Of(EventHandler<DialogClickEventArgs> handler) =>
                handler == null ? null : (d, w) => handler(d, new DialogClickEventArgs(w));
            static Action<IDialogInterface, int> Of(IDialogInterfaceOnClickListener listener) =>
                listener == null ? null : (d, w) => listener.OnClick(d, w);

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, ButtonPositive, Of(handler));
            public Builder SetPositiveButton(string text, IDialogInterfaceOnClickListener listener) => Button(text, ButtonPositive, Of(listener));
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => Button(context.GetString(textId), ButtonPositive, Of(handler));
            public Builder SetPositiveButton(int textId, IDialogInterfaceOnClickListener listener) => Button(context.GetString(textId), ButtonPositive, Of(listener));
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, ButtonNegative, Of(handler));

            /// <summary>
            /// Create and Show hand back the same dialog every time, while the AndroidX Builder
            /// makes a new dialog on each Create.
            /// </summary>
            public AlertDialog Create() => dialog;
            public AlertDialog Show() { dialog.Show(); return dialog; }
        }
    }
}

namespace AndroidX.Core.App
{
    public static class ActivityCompat
    {
        /// <summary>The phone grants what the manifest declares and refuses the rest.</summary>
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            var results = permissions.Select(p => Host.Granted.Contains(p) ? Permission.Granted : Permission.Denied).ToArray();
            Host.Post(() => activity.OnRequestPermissionsResult(requestCode, permissions, results));
        }

        /// <summary>
        /// Always false in this stub; AndroidX returns true after the user has denied the
        /// permission without choosing not to be asked again.
        /// </summary>
        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission) => false;
    }

    public class NotificationCompat
    {
        public const int PriorityDefault = 0;
        public const int DefaultVibrate = 2;
        public const int VisibilityPublic = 1;

        public class Style : Java.Lang.Object { }

        public class BigTextStyle : Style
        {
            public string BigContentTitle { get; private set; }
            public BigTextStyle SetBigContentTitle(string title) { BigContentTitle = title; return this; }
        }

        public class Builder : Java.Lang.Object
        {
            readonly string channelId;
            string title, text;
            PendingIntent contentIntent;
            public Builder(Context context, string channelId) { this.channelId = channelId; }

            /// <summary>
            /// These setters keep nothing, and Build holds only the channel, title, text and
            /// content intent. In AndroidX each one sets part of the notification, and posting one
            /// without a small icon fails.
            /// </summary>
            public Builder SetStyle(Style style) => this;
            public Builder SetPriority(int priority) => this;
            public Builder SetLargeIcon(Bitmap icon) => this;
            public Builder SetContentTitle(string title) { this.title = title; return this; }
            public Builder SetContentText(string text) { this.text = text; return this; }
            public Builder SetAutoCancel(bool autoCancel) => this;
            public Builder SetDefaults(int defaults) => this;
            public Builder SetVisibility(int visibility) => this;
            public Builder SetColor(int argb) => this;
            public Builder SetSmallIcon(int icon) => this;
            public Builder SetContentIntent(PendingIntent intent) { contentIntent = intent; return this; }

            public Notification Build() => new Notification { ChannelId = channelId, Title = title, Text = text, ContentIntent = contentIntent };
        }
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static Permission CheckSelfPermission(Context context, string permission) =>
            Host.Granted.Contains(permission) ? Permission.Granted : Permission.Denied;

        public static int GetColor(Context context, int id) => context.Resources.GetColor(id);
    }

    public class FileProvider : Java.Lang.Object
    {
        static readonly XNamespace A = "http://schemas.android.com/apk/res/android";

        /// <summary>A content URI for a file, for the provider the manifest declares with that authority.</summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            var declared = Host.Manifest.Descendants("provider").Any(p => (string)p.Attribute(A + "authorities") == authority);
            if (!declared) throw new Java.Lang.IllegalArgumentException("Couldn't find meta-data for provider with authority " + authority);
            // The path is always files/ plus the file name. AndroidX builds it from the roots in
            // the provider's paths resource and throws for a file outside them.
            var uri = "content://" + authority + "/files/" + System.IO.Path.GetFileName(file.Path);
            Host.FileProviderUris[uri] = file.AbsolutePath;
            return Android.Net.Uri.Parse(uri);
        }
    }
}

namespace AndroidX.Core.Content.Resources
{
    public static class ResourcesCompat
    {
        public static Typeface GetFont(Context context, int id)
        {
            var name = context.Resources.GetResourceEntryName("font", id);
            var file = System.IO.Path.Combine(Host.ResourceDir, "font", name + ".ttf");
            if (!System.IO.File.Exists(file)) throw new Android.Content.Res.Resources.NotFoundException("Font resource " + name);
            // The font file is only checked to exist; the Typeface returned is blank rather than
            // loaded from that file as in AndroidX.
            return new Typeface();
        }
    }
}

namespace AndroidX.Core.View
{
    public static class GravityCompat { public const int Start = 8388611; }
}

namespace AndroidX.DrawerLayout.Widget
{
    using Android.Widget;

    /// <summary>Shows its drawer child (layout_gravity start) only while open.</summary>
    public class DrawerLayout : ViewGroup
    {
        bool open;
        public DrawerLayout(Context context) : base(context) { }
        public bool IsDrawerView(View child) => child.LayoutGravity == "start" || child.LayoutGravity == "left";
        /// <summary>
        /// The gravity is ignored and one flag serves every drawer. AndroidX looks up the drawer at
        /// that gravity, and OpenDrawer and CloseDrawer throw when there is none.
        /// </summary>
        public bool IsDrawerOpen(int gravity) => open;
        public void OpenDrawer(int gravity) { open = true; }
        public void CloseDrawer(int gravity) { open = false; }
        public void CloseDrawers() { open = false; }
    }
}
