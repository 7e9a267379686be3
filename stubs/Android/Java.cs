// Stand-in for Mono.Android's Java.* bindings: Java.Lang, Java.IO, Java.Net (URL connections
// make real HTTP requests), Java.Util, Java.Util.Regex and Java.Text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public Class Class => Class.FromType(GetType());
        public static implicit operator Object(string value) => value == null ? null : new String(value);
        public void Dispose() { }
    }

    public class Class : Object
    {
        readonly Type type;
        Class(Type type) { this.type = type; }
        public static Class FromType(Type type) => new Class(type);
        public string Name => type.FullName;
        public override string ToString() => "class " + Name;
    }

    public interface ICharSequence
    {
        int Length();
        ICharSequence SubSequenceFormatted(int start, int end);
    }

    public class String : Object, ICharSequence
    {
        readonly string value;
        public String(string value) { this.value = value; }
        public int Length() => value.Length;
        public ICharSequence SubSequenceFormatted(int start, int end) => new String(value.Substring(start, end - start));
        public override string ToString() => value;
        public override bool Equals(object obj) => obj is String s && s.value == value;
        public override int GetHashCode() => value.GetHashCode();
    }

    public class StringBuilder : Object
    {
        readonly System.Text.StringBuilder sb = new System.Text.StringBuilder();
        public StringBuilder Append(string s) { sb.Append(s); return this; }
        public int Length() => sb.Length;
        public override string ToString() => sb.ToString();
    }

    public static class Integer
    {
        /// <summary>
        /// Trims the input first, so " 42" gives 42, where Java's parseInt throws
        /// NumberFormatException.
        /// </summary>
        public static int ParseInt(string s) => int.TryParse(s?.Trim(), out var i) ? i : throw new NumberFormatException("For input string: \"" + s + "\"");
    }

    public class Exception : System.Exception { public Exception(string message) : base(message) { } }
    public class RuntimeException : Exception { public RuntimeException(string message) : base(message) { } }
    public class IllegalArgumentException : RuntimeException { public IllegalArgumentException(string message) : base(message) { } }
    public class IllegalStateException : RuntimeException { public IllegalStateException(string message) : base(message) { } }
    public class NullPointerException : RuntimeException { public NullPointerException(string message) : base(message) { } }
    public class NumberFormatException : IllegalArgumentException { public NumberFormatException(string message) : base(message) { } }
}

namespace Java.IO
{
    public class IOException : Java.Lang.Exception { public IOException(string message) : base(message) { } }

    public class File : Java.Lang.Object
    {
        public File(string pathname)
        {
            Path = pathname ?? throw new Java.Lang.NullPointerException("pathname");
        }

        public File(File parent, string child) : this(System.IO.Path.Combine(parent.Path, child)) { }

        public string Path { get; }
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        public bool Exists() => System.IO.File.Exists(Path) || Directory.Exists(Path);
        public bool Mkdirs() { if (Exists()) return false; Directory.CreateDirectory(Path); return true; }

        /// <summary>
        /// Unlike Java, a prefix under three characters is accepted and a null suffix adds nothing
        /// instead of .tmp.
        /// </summary>
        public static File CreateTempFile(string prefix, string suffix, File directory)
        {
            for (var n = new Random().Next(); ; n++)
            {
                var file = new File(directory, prefix + n + suffix);
                if (file.Exists()) continue;
                System.IO.File.WriteAllBytes(file.Path, new byte[0]);
                return file;
            }
        }
    }
}

namespace Java.Net
{
    public class MalformedURLException : Java.IO.IOException { public MalformedURLException(string message) : base(message) { } }

    public class URL : Java.Lang.Object
    {
        internal readonly System.Uri Uri;
        public URL(string spec)
        {
            if (!System.Uri.TryCreate(spec, UriKind.Absolute, out Uri)) throw new MalformedURLException("no protocol: " + spec);
        }
        public URLConnection OpenConnection() => new URLConnection(this);
        public override string ToString() => Uri.ToString();
    }

    /// <summary>A real HTTP GET, headers first and then the body as a stream.</summary>
    public class URLConnection : Java.Lang.Object
    {
        static readonly HttpClient client = new HttpClient();
        readonly URL url;
        readonly HttpRequestMessage request;
        HttpResponseMessage response;

        internal URLConnection(URL url)
        {
            this.url = url;
            request = new HttpRequestMessage(HttpMethod.Get, url.Uri);
        }

        public void SetRequestProperty(string key, string value) => request.Headers.TryAddWithoutValidation(key, value);

        public void Connect()
        {
            if (response != null) return;
            try { response = client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead).GetAwaiter().GetResult(); }
            catch (HttpRequestException e) { throw new Java.IO.IOException(e.Message); }
        }

        public IDictionary<string, IList<string>> HeaderFields
        {
            get
            {
                Connect();
                var headers = new Dictionary<string, IList<string>>(StringComparer.OrdinalIgnoreCase);
                foreach (var h in response.Headers.Concat(response.Content.Headers)) headers[h.Key] = h.Value.ToList();
                return headers;
            }
        }

        /// <summary>
        /// The body is returned for any status, while Java's HttpURLConnection throws an
        /// IOException from getInputStream for status 400 and above.
        /// </summary>
        public Stream InputStream { get { Connect(); return response.Content.ReadAsStream(); } }
    }
}

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        public string Language { get; }
        public string Country { get; }
        public Locale(string language, string country) { Language = language; Country = country; }
        /// <summary>
        /// A fixed nl-NL default, where Java takes it from the system.
        /// </summary>
        public static Locale Default { get; set; } = new Locale("nl", "NL");
    }

    public class Date : Java.Lang.Object
    {
        public DateTime Value { get; } = DateTime.Now;
    }

    public class HashMap : Java.Lang.Object
    {
        readonly Dictionary<Java.Lang.Object, Java.Lang.Object> map = new Dictionary<Java.Lang.Object, Java.Lang.Object>();
        public Java.Lang.Object Get(Java.Lang.Object key) => map.TryGetValue(key, out var v) ? v : null;
        public Java.Lang.Object Put(Java.Lang.Object key, Java.Lang.Object value) { map.TryGetValue(key, out var old); map[key] = value; return old; }
    }
}

namespace Java.Util.Regex
{
    public class Pattern : Java.Lang.Object
    {
        readonly System.Text.RegularExpressions.Regex regex;
        Pattern(string pattern) { regex = new System.Text.RegularExpressions.Regex(pattern); }
        public static Pattern Compile(string regex) => new Pattern(regex);
        public Matcher Matcher(string input) => new Matcher(regex, input);
    }

    public class Matcher : Java.Lang.Object
    {
        readonly System.Text.RegularExpressions.Regex regex;
        readonly string input;
        Match match;
        internal Matcher(System.Text.RegularExpressions.Regex regex, string input) { this.regex = regex; this.input = input; }

        public bool Find()
        {
            match = match == null ? regex.Match(input) : match.NextMatch();
            return match.Success;
        }

        /// <summary>
        /// A group that took no part in the match gives an empty string here, where Java gives
        /// null.
        /// </summary>
        public string Group(int group) => match != null && match.Success ? match.Groups[group].Value : throw new Java.Lang.IllegalStateException("No match found");
    }
}

namespace Java.Text
{
    public class SimpleDateFormat : Java.Lang.Object
    {
        readonly string pattern;
        public SimpleDateFormat(string pattern, Java.Util.Locale locale) { this.pattern = pattern; }
        /// <summary>
        /// The locale is ignored and the pattern is read as a .NET format string, so Java letters
        /// like E for day names are not formatted as Java would.
        /// </summary>
        public string Format(Java.Util.Date date) => date.Value.ToString(pattern, System.Globalization.CultureInfo.InvariantCulture);
    }
}
