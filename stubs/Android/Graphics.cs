// Stand-in for Mono.Android's Android.Graphics (Bitmap and BitmapFactory hand on to SkiaSharp),
// Android.Media (a MediaPlayer that keeps its state and plays no sound; ExifInterface),
// Android.Text, Android.Net and Android.Util.
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Runtime;
using SkiaSharp;

namespace Android.Graphics
{
    public struct Color
    {
        public byte A, R, G, B;
        public Color(int r, int g, int b, int a) { R = (byte)r; G = (byte)g; B = (byte)b; A = (byte)a; }
        public Color(int argb) { A = (byte)(argb >> 24); R = (byte)(argb >> 16); G = (byte)(argb >> 8); B = (byte)argb; }
        public static Color Rgb(int r, int g, int b) => new Color(r, g, b, 255);
        public static Color White => new Color(255, 255, 255, 255);
        public int ToArgb() => (A << 24) | (R << 16) | (G << 8) | B;
        public override string ToString() => $"#{A:X2}{R:X2}{G:X2}{B:X2}";
    }

    public class Matrix : Java.Lang.Object
    {
        public float Degrees { get; private set; }
        /// <summary>
        /// Only adds to Degrees. Unlike Android's Matrix, it keeps no other transform, and
        /// CreateBitmap reads only this sum.
        /// </summary>
        public bool PostRotate(float degrees) { Degrees += degrees; return true; }
    }

    public class Typeface : Java.Lang.Object
    {
        public string Source { get; private set; }
        public static Typeface CreateFromAsset(Android.Content.Res.AssetManager mgr, string path)
        {
            var file = mgr.PathOf(path);
            if (!File.Exists(file)) throw new Java.Lang.RuntimeException("Font asset not found " + path);
            return new Typeface { Source = path };
        }
    }

    public class Bitmap : Java.Lang.Object
    {
        public sealed class CompressFormat
        {
            public static readonly CompressFormat Jpeg = new CompressFormat(SKEncodedImageFormat.Jpeg);
            public static readonly CompressFormat Png = new CompressFormat(SKEncodedImageFormat.Png);
            internal readonly SKEncodedImageFormat Format;
            CompressFormat(SKEncodedImageFormat format) { Format = format; }
        }

        internal readonly SKBitmap Skia;
        internal Bitmap(SKBitmap skia) { Skia = skia; }
        public int Width => Skia.Width;
        public int Height => Skia.Height;

        /// <summary>
        /// Always returns true, whereas Android's compress returns false when encoding fails.
        /// </summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            using var data = SKImage.FromBitmap(Skia).Encode(format.Format, quality);
            data.SaveTo(stream);
            return true;
        }

        /// <summary>
        /// Ignores the filter flag and every part of the matrix except its angle. The angle is cut
        /// to whole degrees and folded into 0 to 359, so -90 becomes 270 and swaps width and
        /// height.
        /// </summary>
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            var degrees = ((int)(m?.Degrees ?? 0) % 360 + 360) % 360;
            var sideways = degrees == 90 || degrees == 270;
            var result = new SKBitmap(sideways ? height : width, sideways ? width : height);
            using var canvas = new SKCanvas(result);
            canvas.Translate(result.Width / 2f, result.Height / 2f);
            canvas.RotateDegrees(degrees);
            canvas.Translate(-width / 2f, -height / 2f);
            canvas.DrawBitmap(source.Skia, new SKRect(x, y, x + width, y + height), new SKRect(0, 0, width, height));
            return new Bitmap(result);
        }

        /// <summary>
        /// Does nothing, so the pixels stay usable; Android no longer lets a recycled bitmap be
        /// drawn.
        /// </summary>
        public void Recycle() { }
    }

    public static class BitmapFactory
    {
        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }
            public int InSampleSize { get; set; } = 1;
            public int OutWidth { get; set; }
            public int OutHeight { get; set; }
        }

        public static Bitmap DecodeFile(string pathName) => DecodeFile(pathName, null);

        /// <summary>As on a phone: null when the file cannot be decoded; bounds only when asked.</summary>
        public static Bitmap DecodeFile(string pathName, Options opts)
        {
            using var codec = File.Exists(pathName) ? SKCodec.Create(pathName) : null;
            if (codec == null) return null;
            // Any sample size divides the size exactly here. Android rounds it down to a power of
            // two, so 3 gives a third here but a half on a phone.
            var sample = Math.Max(1, opts?.InSampleSize ?? 1);
            if (opts != null)
            {
                opts.OutWidth = codec.Info.Width / sample;
                opts.OutHeight = codec.Info.Height / sample;
                if (opts.InJustDecodeBounds) return null;
            }
            var full = SKBitmap.Decode(codec);
            if (sample == 1) return new Bitmap(full);
            var scaled = full.Resize(new SKImageInfo(Math.Max(1, full.Width / sample), Math.Max(1, full.Height / sample)), SKSamplingOptions.Default);
            full.Dispose();
            return new Bitmap(scaled);
        }

        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id)
        {
            var name = res.GetResourceEntryName("drawable", id);
            var file = Path.Combine(Host.ResourceDir, "drawable", name + ".png");
            if (!File.Exists(file)) throw new Android.Content.Res.Resources.NotFoundException("Drawable " + name);
            return DecodeFile(file);
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object { }

    public class ColorDrawable : Drawable
    {
        public Color Color { get; }
        public ColorDrawable(Color color) { Color = color; }
        public override string ToString() => Color.ToString();
    }

    class ResourceDrawable : Drawable
    {
        readonly int id;
        public ResourceDrawable(int id) { this.id = id; }
        public override string ToString() => Android.Content.Res.Resources.Instance.GetResourceEntryName("drawable", id);
    }

    public class GradientDrawable : Drawable
    {
        public float CornerRadius { get; private set; }
        public Color Color { get; private set; }
        public int StrokeWidth { get; private set; }
        public Color StrokeColor { get; private set; }
        public void SetCornerRadius(float radius) { CornerRadius = radius; }
        public void SetColor(Color color) { Color = color; }
        public void SetStroke(int width, Color color) { StrokeWidth = width; StrokeColor = color; }
        public override string ToString() => $"{Color} border {StrokeColor}";
    }
}

namespace Android.Media
{
    /// <summary>Keeps the player's state; plays no sound.</summary>
    public class MediaPlayer : Java.Lang.Object
    {
        public class TimedMetaDataAvailableEventArgs : EventArgs { }

        public string DataSource { get; private set; }
        public bool IsPlaying { get; private set; }
        public event EventHandler Prepared;

        public void SetDataSource(string path)
        {
            if (DataSource != null) throw new Java.Lang.IllegalStateException("setDataSource called in state Initialized");
            DataSource = path;
        }

        public void PrepareAsync()
        {
            if (DataSource == null) throw new Java.Lang.IllegalStateException("prepareAsync called in state Idle");
            Host.Post(() => Prepared?.Invoke(this, EventArgs.Empty));
        }

        /// <summary>
        /// Sets the flag in any state, even before a data source is set or the player is prepared;
        /// Android's player treats that as an error.
        /// </summary>
        public void Start() { IsPlaying = true; }
        public void Pause() { IsPlaying = false; }
        public void Stop() { IsPlaying = false; }
        public void Reset() { IsPlaying = false; DataSource = null; }
        /// <summary>
        /// Leaves the player reusable, unlike Android, where a released player cannot be used
        /// again.
        /// </summary>
        public void Release() { Reset(); }
    }

    /// <summary>Reads the orientation a JPEG file records, through SkiaSharp's codec.</summary>
    public class ExifInterface : Java.Lang.Object
    {
        public const string TagOrientation = "Orientation";
        public const int OrientationNormal = 1, OrientationRotate180 = 3, OrientationRotate90 = 6, OrientationRotate270 = 8;
        readonly int orientation = OrientationNormal;

        public ExifInterface(string filename)
        {
            using var codec = SKCodec.Create(filename);
            if (codec == null) throw new Java.IO.IOException("Cannot read " + filename);
            orientation = (int)codec.EncodedOrigin;
        }

        /// <summary>
        /// Reads only the orientation tag and never falls back: a file that records none gives 1,
        /// SkiaSharp's top-left origin, where Android returns defaultValue.
        /// </summary>
        public int GetAttributeInt(string tag, int defaultValue) => tag == TagOrientation ? orientation : defaultValue;
    }
}

namespace Android.Text
{
    public enum FromHtmlOptions { ModeLegacy = 0 }

    public interface ISpanned : Java.Lang.ICharSequence { }

    public static class Html
    {
        class Spanned : Java.Lang.String, ISpanned { public Spanned(string s) : base(s) { } }

        public static ISpanned FromHtml(string source, FromHtmlOptions flags) => FromHtml(source);

        /// <summary>The text the HTML shows: line breaks kept, tags dropped, entities decoded.</summary>
        public static ISpanned FromHtml(string source)
        {
            var s = Regex.Replace(source ?? "", @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"</p\s*>", "\n\n", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, "<[^>]+>", "");
            return new Spanned(WebUtility.HtmlDecode(s).TrimEnd('\n'));
        }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object, IParcelable
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);
        public string Scheme => text.Contains(':') ? text.Substring(0, text.IndexOf(':')) : null;
        public string Path => new System.Uri(text).AbsolutePath is var p ? System.Uri.UnescapeDataString(p) : null;
        public override string ToString() => text;
    }
}

namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; }
    }

    public enum ComplexUnitType { Px = 0, Dip = 1 }

    public static class TypedValue
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) =>
            unit == ComplexUnitType.Dip ? value * metrics.Density : value;
    }

    /// <summary>Logcat: lines go to logcat.txt in the device's data folder.</summary>
    public static class Log
    {
        static void Write(string level, string tag, string msg)
        {
            if (Host.DataDir == null) return;
            lock (typeof(Log)) File.AppendAllText(Path.Combine(Host.DataDir, "logcat.txt"), $"{DateTime.Now:HH:mm:ss.fff} {level}/{tag}: {msg}\n");
        }
        public static int Info(string tag, string msg) { Write("I", tag, msg); return 0; }
        public static int Debug(string tag, string msg) { Write("D", tag, msg); return 0; }
    }
}
