// Stand-in for Mono.Android's Android.Content.Res: the app's resources, read from the
// Resources/values files and the app's Resource constants (what aapt would have compiled).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Runtime;
using Android.Util;

namespace Android.Content.Res
{
    public class Configuration : Java.Lang.Object
    {
        /// <summary>
        /// The locale is fixed at Dutch (Netherlands) in this stub, while Android fills it from the
        /// device's language settings.
        /// </summary>
        public Java.Util.Locale Locale { get; set; } = new Java.Util.Locale("nl", "NL");
    }

    public class AssetManager : Java.Lang.Object
    {
        public string PathOf(string name) => System.IO.Path.Combine(Host.ResourceDir, "..", "Assets", name);
    }

    public class TypedArray : Java.Lang.Object
    {
        readonly float[] values;
        internal TypedArray(float[] values) { this.values = values; }
        public float GetDimension(int index, float defValue) => index < values.Length ? values[index] : defValue;
        /// <summary>
        /// This does nothing in the stub. Android returns the array to its pool, and any read after
        /// that throws.
        /// </summary>
        public void Recycle() { }
    }

    public class Resources : Java.Lang.Object
    {
        public class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException(string message) : base(message) { }
        }

        public class Theme : Java.Lang.Object
        {
            /// <summary>The action bar height of 56dp at the device's density.</summary>
            public TypedArray ObtainStyledAttributes(int[] attrs) =>
                new TypedArray(attrs.Select(a => a == Android.Resource.Attribute.ActionBarSize ? 56 * Instance.DisplayMetrics.Density : 0f).ToArray());
        }

        internal static readonly Resources Instance = new Resources();
        readonly Dictionary<(string kind, int id), string> names = new Dictionary<(string, int), string>();
        readonly Dictionary<(string kind, string name), int> ids = new Dictionary<(string, string), int>();
        readonly Dictionary<string, string> strings = new Dictionary<string, string>();
        readonly Dictionary<string, int> colors = new Dictionary<string, int>();

        /// <summary>
        /// Density is fixed at 2.0 in this stub, where Android reports the device's real screen
        /// density.
        /// </summary>
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics { Density = 2.0f };
        public Configuration Configuration { get; } = new Configuration();

        internal void Load()
        {
            names.Clear(); ids.Clear(); strings.Clear(); colors.Clear();
            var resource = Host.App.GetTypes().First(t => t.Name == "Resource" && t.GetNestedType("Layout") != null);
            foreach (var nested in resource.GetNestedTypes())
                foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral))
                {
                    var kind = nested.Name.ToLowerInvariant();
                    var id = (int)f.GetRawConstantValue();
                    names[(kind, id)] = f.Name;
                    ids[(kind, f.Name)] = id;
                }
            var values = System.IO.Path.Combine(Host.ResourceDir, "values");
            foreach (var e in XDocument.Load(System.IO.Path.Combine(values, "strings.xml")).Root.Elements("string"))
                strings[(string)e.Attribute("name")] = Unescape(e.Value);
            foreach (var e in XDocument.Load(System.IO.Path.Combine(values, "colors.xml")).Root.Elements("color"))
                colors[(string)e.Attribute("name")] = ParseColor(e.Value.Trim());
        }

        static string Unescape(string s) => s.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"");

        internal static int ParseColor(string hex)
        {
            var v = Convert.ToUInt32(hex.TrimStart('#'), 16);
            if (hex.Length == 7) v |= 0xFF000000;
            return unchecked((int)v);
        }

        /// <summary>The name of a resource id of a kind (layout, id, string, drawable, color, style).</summary>
        public string GetResourceEntryName(string kind, int id) =>
            names.TryGetValue((kind, id), out var n) ? n : throw new NotFoundException($"Resource ID #0x{id:x} ({kind})");

        public int GetIdentifier(string name, string kind) => ids.TryGetValue((kind, name), out var id) ? id : 0;

        public string GetIdName(int id) => names.TryGetValue(("id", id), out var n) ? n : null;

        public string GetString(int id)
        {
            // This stub returns a fixed "OK" without any resource lookup, where Android gives the
            // text in the device's language.
            if (id == Android.Resource.String.Ok) return "OK";
            var name = GetResourceEntryName("string", id);
            return strings.TryGetValue(name, out var s) ? s : throw new NotFoundException("String resource " + name);
        }

        /// <summary>A @string/name reference or a literal.</summary>
        internal string ResolveText(string text) =>
            text != null && text.StartsWith("@string/") ? (strings.TryGetValue(text.Substring(8), out var s) ? s : throw new NotFoundException(text)) : text;

        public int GetColor(int id)
        {
            var name = GetResourceEntryName("color", id);
            return colors.TryGetValue(name, out var c) ? c : throw new NotFoundException("Color resource " + name);
        }

        public Theme NewTheme() => new Theme();
    }
}
