// Stand-in for Mono.Android's Android.Views, Android.Widget and Android.Webkit: views that keep
// their state and raise their events, and a LayoutInflater that builds them from the app's
// Resources/layout files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Widget;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    [Flags]
    public enum SoftInput { AdjustResize = 16 }

    public interface IMenuItem { int ItemId { get; } }

    public class View : Java.Lang.Object
    {
        public class FocusChangeEventArgs : EventArgs
        {
            public bool HasFocus { get; }
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
        }

        class Token : Java.Lang.Object, IBinder { }

        bool focused;

        public View(Context context) { Context = context; }

        public Context Context { get; }
        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Clickable { get; set; }
        public bool Focusable { get; set; } = true;
        public bool Selected { get; set; }
        public Drawable Background { get; set; }
        public Java.Lang.Object Tag { get; set; }
        public ViewGroup Parent { get; internal set; }
        public IBinder WindowToken { get; } = new Token();
        public bool IsFocused => focused;
        /// <summary>The android:layout_gravity the layout gave, as written.</summary>
        public string LayoutGravity { get; set; }

        public event EventHandler Click;
        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public virtual bool PerformClick()
        {
            // A disabled view refuses the click in this stub. Android's View.performClick calls
            // the click listener whatever the enabled state.
            if (!Enabled || Click == null) return false;
            Click(this, EventArgs.Empty);
            return true;
        }

        public bool RequestFocus()
        {
            if (!Focusable) return false;
            if (focused) return true;
            Root.ClearFocusTree();
            focused = true;
            FocusChange?.Invoke(this, new FocusChangeEventArgs(true));
            return true;
        }

        public void ClearFocus()
        {
            if (!focused) return;
            focused = false;
            FocusChange?.Invoke(this, new FocusChangeEventArgs(false));
        }

        void ClearFocusTree()
        {
            foreach (var v in Descendants()) if (v.focused) v.ClearFocus();
        }

        public View Root { get { var v = this; while (v.Parent != null) v = v.Parent; return v; } }

        public View FindFocus() => Descendants().FirstOrDefault(v => v.focused);

        public virtual IEnumerable<View> Descendants() { yield return this; }

        public T FindViewById<T>(int id) where T : View => (T)Descendants().FirstOrDefault(v => v.Id == id);

        public void SetBackgroundResource(int resId) { Background = resId == 0 ? null : new ResourceDrawable(resId); }
        public void SetBackgroundColor(Color color) { Background = new ColorDrawable(color); }
        /// <summary>
        /// Both do nothing in this stub, which neither measures nor draws. On Android they schedule
        /// a new layout pass and a redraw.
        /// </summary>
        public void RequestLayout() { }
        public void Invalidate() { }
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();
        public ViewGroup(Context context) : base(context) { }
        public IReadOnlyList<View> Children => children;
        /// <summary>
        /// A child that already has a parent is added again without any check, where Android throws
        /// IllegalStateException.
        /// </summary>
        public virtual void AddView(View child) { child.Parent = this; children.Add(child); }
        public void RemoveView(View child) { children.Remove(child); child.Parent = null; }
        public override IEnumerable<View> Descendants() => new[] { (View)this }.Concat(children.ToList().SelectMany(c => c.Descendants()));
    }

    public class LayoutInflater : Java.Lang.Object
    {
        static readonly XNamespace A = "http://schemas.android.com/apk/res/android";
        static readonly Dictionary<string, Func<Context, View>> kinds = new Dictionary<string, Func<Context, View>>
        {
            ["LinearLayout"] = c => new LinearLayout(c),
            ["RelativeLayout"] = c => new RelativeLayout(c),
            ["FrameLayout"] = c => new FrameLayout(c),
            ["ScrollView"] = c => new ScrollView(c),
            ["TextView"] = c => new TextView(c),
            ["EditText"] = c => new EditText(c),
            ["Button"] = c => new Button(c),
            ["ImageView"] = c => new ImageView(c),
            ["ImageButton"] = c => new ImageButton(c),
            ["ListView"] = c => new ListView(c),
            ["RadioGroup"] = c => new RadioGroup(c),
            ["RadioButton"] = c => new RadioButton(c),
            ["CheckBox"] = c => new CheckBox(c),
            ["WebView"] = c => new Android.Webkit.WebView(c),
            ["DrawerLayout"] = c => new AndroidX.DrawerLayout.Widget.DrawerLayout(c),
        };

        readonly Context context;
        public LayoutInflater(Context context) { this.context = context; }

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = Build(resource);
            if (root != null && attachToRoot) { root.AddView(view); return root; }
            return view;
        }

        View Build(int resource)
        {
            var res = context.Resources;
            var name = res.GetResourceEntryName("layout", resource);
            var file = System.IO.Path.Combine(Host.ResourceDir, "layout", name + ".xml");
            if (!File.Exists(file)) throw new Android.Content.Res.Resources.NotFoundException("Layout file res/layout/" + name + ".xml");
            return Build(XDocument.Load(file).Root);
        }

        View Build(XElement e)
        {
            var res = context.Resources;
            View view;
            if (e.Name.LocalName == "include")
            {
                var layout = ((string)e.Attribute("layout")).Substring("@layout/".Length);
                view = Build(res.GetIdentifier(layout, "layout"));
            }
            else
            {
                var kind = e.Name.LocalName.Split('.').Last();
                // An unknown tag throws InvalidOperationException in this stub. Android throws
                // InflateException, and it also inflates classes outside this table by their full
                // class name.
                if (!kinds.TryGetValue(kind, out var make)) throw new InvalidOperationException("Binary XML: Error inflating class " + kind);
                view = make(context);
            }
            var id = (string)e.Attribute(A + "id");
            if (id != null)
            {
                var idName = id.Substring(id.IndexOf('/') + 1);
                view.Id = res.GetIdentifier(idName, "id");
                if (view.Id == 0) throw new Android.Content.Res.Resources.NotFoundException("No resource id for " + id);
            }
            var text = (string)e.Attribute(A + "text");
            if (text != null && view is TextView tv) tv.Text = res.ResolveText(text);
            switch ((string)e.Attribute(A + "visibility"))
            {
                case "invisible": view.Visibility = ViewStates.Invisible; break;
                case "gone": view.Visibility = ViewStates.Gone; break;
            }
            if ((string)e.Attribute(A + "checked") == "true" && view is CompoundButton cb) cb.Checked = true;
            view.LayoutGravity = (string)e.Attribute(A + "layout_gravity");
            var src = (string)e.Attribute(A + "src");
            if (src != null && view is ImageView iv) iv.SetImageResource(res.GetIdentifier(src.Substring("@drawable/".Length), "drawable"));
            if (view is ViewGroup group && e.Name.LocalName != "include")
                foreach (var child in e.Elements()) group.AddView(Build(child));
            return view;
        }
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags { None = 0 }

    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) => windowToken != null;
    }
}

namespace Android.Widget
{
    using Android.Views;

    public enum ChoiceMode { None = 0, Single = 1 }

    public class TextView : View
    {
        public TextView(Context context) : base(context) { }
        string text = "";
        public string Text { get => text; set => text = value ?? ""; }
        public Java.Lang.ICharSequence TextFormatted { get => new Java.Lang.String(Text); set => Text = value?.ToString() ?? ""; }
        public Color TextColor { get; private set; }
        public void SetTextColor(Color color) { TextColor = color; }
    }

    public class EditText : TextView { public EditText(Context context) : base(context) { } }

    public class Button : TextView { public Button(Context context) : base(context) { } }

    public class CompoundButton : Button
    {
        public CompoundButton(Context context) : base(context) { }
        public bool Checked { get; set; }
        public override bool PerformClick()
        {
            if (!Enabled) return false;
            Checked = !Checked;
            base.PerformClick();
            return true;
        }
    }

    public class CheckBox : CompoundButton { public CheckBox(Context context) : base(context) { } }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public override bool PerformClick()
        {
            if (!Enabled || Checked) return false;
            if (Parent is RadioGroup group) group.Check(Id);
            else Checked = true;
            return true;
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        /// <summary>What the view shows: a drawable's name, a URL or a file path.</summary>
        public string Image { get; set; }
        public void SetImageResource(int resId) { Image = resId == 0 ? null : Context.Resources.GetResourceEntryName("drawable", resId); }
        public void SetImageBitmap(Bitmap bitmap) { Image = bitmap == null ? null : "bitmap " + bitmap.Width + "x" + bitmap.Height; }
    }

    public class ImageButton : ImageView { public ImageButton(Context context) : base(context) { } }

    public class LinearLayout : ViewGroup { public LinearLayout(Context context) : base(context) { } }
    public class RelativeLayout : ViewGroup { public RelativeLayout(Context context) : base(context) { } }
    public class FrameLayout : ViewGroup { public FrameLayout(Context context) : base(context) { } }
    public class ScrollView : FrameLayout { public ScrollView(Context context) : base(context) { } }

    public class RadioGroup : LinearLayout
    {
        public class CheckedChangeEventArgs : EventArgs
        {
            public int CheckedId { get; }
            public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; }
        }

        public RadioGroup(Context context) : base(context) { }
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public int CheckedRadioButtonId => Descendants().OfType<RadioButton>().FirstOrDefault(b => b.Checked)?.Id ?? -1;

        public void Check(int id)
        {
            if (id == CheckedRadioButtonId) return;
            foreach (var b in Descendants().OfType<RadioButton>()) b.Checked = b.Id == id;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
        }
    }

    public interface IListAdapter
    {
        int Count { get; }
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        /// <summary>
        /// This does nothing in the stub, while Android has attached list views reload their rows.
        /// Here rows are built anew by RowAt each time they are read.
        /// </summary>
        public void NotifyDataSetChanged() { }
    }

    public class AdapterView : ViewGroup
    {
        public class ItemClickEventArgs : EventArgs
        {
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
        }

        public AdapterView(Context context) : base(context) { }
        public IListAdapter Adapter { get; set; }
        public event EventHandler<ItemClickEventArgs> ItemClick;
        public int SelectedItemPosition { get; private set; } = -1;
        public void SetSelection(int position) { SelectedItemPosition = position; }

        public View RowAt(int position) => Adapter.GetView(position, null, this);

        /// <summary>
        /// Android's PerformItemClick takes the row view and its id. In this stub the row is built
        /// anew through RowAt, the id equals the position, and a disabled list refuses the click,
        /// which Android does not check.
        /// </summary>
        public bool PerformItemClick(int position)
        {
            if (!Enabled || Adapter == null || position < 0 || position >= Adapter.Count || ItemClick == null) return false;
            ItemClick(this, new ItemClickEventArgs(this, RowAt(position), position, position));
            return true;
        }
    }

    public class ListView : AdapterView
    {
        public ListView(Context context) : base(context) { }
        public ChoiceMode ChoiceMode { get; set; }
    }
}

namespace Android.Webkit
{
    using Android.Views;

    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
    }

    /// <summary>Records the page it shows and the scripts run on it; calls its client as a page loads.</summary>
    public class WebView : View
    {
        WebViewClient client;
        public WebView(Context context) : base(context) { }
        public WebSettings Settings { get; } = new WebSettings();
        public string Url { get; private set; }
        public List<string> Scripts { get; } = new List<string>();
        public void SetWebViewClient(WebViewClient webViewClient) { client = webViewClient; }

        public void LoadUrl(string url)
        {
            if (url.StartsWith("javascript:"))
            {
                // Scripts are only recorded, never run, because this stub has no page engine.
                if (Settings.JavaScriptEnabled) Scripts.Add(url.Substring(11));
                return;
            }
            Url = url;
            // No page is fetched. The client's start and finish callbacks run back to back on a
            // later main-thread post, with a null favicon.
            Host.Post(() =>
            {
                client?.OnPageStarted(this, url, null);
                client?.OnPageFinished(this, url);
            });
        }
    }
}
