// Stand-in for the Android-only libraries no registry serves: FFImageLoading and Glide (they set
// the URL or path an ImageView shows), AltBeacon (ranges the beacons the device reports) and
// Xamarin.Auth (an AccountStore kept in the device's data folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Android.Content;
using Android.Runtime;
using Android.Widget;

namespace FFImageLoading.Cache
{
    public enum CacheType { Memory, Disk, All, None }
}

namespace FFImageLoading.Work
{
    public interface ITransformation { string Key { get; } }

    public class TaskParameter
    {
        readonly string url;
        readonly List<ITransformation> transformations = new List<ITransformation>();
        internal TaskParameter(string url) { this.url = url; }
        /// <summary>
        /// The cache type is ignored in this stub and nothing is cached, whereas FFImageLoading
        /// keeps loaded images in the chosen memory or disk cache.
        /// </summary>
        public TaskParameter WithCache(FFImageLoading.Cache.CacheType cacheType) => this;
        public TaskParameter Transform(ITransformation transformation) { transformations.Add(transformation); return this; }

        /// <summary>The view shows the URL once loaded; a missing URL loads nothing.</summary>
        public void Into(ImageView imageView)
        {
            if (string.IsNullOrEmpty(url) || imageView == null) return;
            // Nothing is downloaded or decoded in this stub. The view's Image becomes the URL text
            // followed by each transformation key in brackets, such as "a.png [circle]", where
            // FFImageLoading would fetch the image and draw it transformed.
            var shown = url + string.Concat(transformations.Select(t => " [" + t.Key + "]"));
            if (Host.IsMainThread) imageView.Image = shown;
            else Host.Post(() => imageView.Image = shown);
        }
    }
}

namespace FFImageLoading
{
    using FFImageLoading.Work;

    public class ImageService
    {
        public static ImageService Instance { get; } = new ImageService();
        public TaskParameter LoadUrl(string url) => new TaskParameter(url);
    }
}

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : FFImageLoading.Work.ITransformation { public string Key => "circle"; }
}

namespace Com.Bumptech.Glide.Request
{
    public class RequestOptions : Java.Lang.Object
    {
        public bool CircleCrop { get; private set; }
        public static RequestOptions CircleCropTransform() => new RequestOptions { CircleCrop = true };
    }
}

namespace Com.Bumptech.Glide
{
    using Com.Bumptech.Glide.Request;

    public class RequestBuilder : Java.Lang.Object
    {
        readonly string model;
        RequestOptions options;
        internal RequestBuilder(string model) { this.model = model; }
        public RequestBuilder Apply(RequestOptions requestOptions) { options = requestOptions; return this; }
        public void Into(ImageView view)
        {
            var shown = model + (options?.CircleCrop == true ? " [circle]" : "");
            Host.Post(() => view.Image = shown);
        }
    }

    public class RequestManager : Java.Lang.Object
    {
        public RequestBuilder Load(string model) => new RequestBuilder(model);
    }

    public class Glide : Java.Lang.Object
    {
        /// <summary>
        /// The fragment is ignored in this stub, while Glide ties the request to that fragment's
        /// lifecycle.
        /// </summary>
        public static RequestManager With(AndroidX.Fragment.App.Fragment fragment) => new RequestManager();
    }
}

namespace AltBeaconOrg.BoundBeacon
{
    public class BleNotAvailableException : Java.Lang.RuntimeException { public BleNotAvailableException(string m) : base(m) { } }

    public class Identifier : Java.Lang.Object
    {
        readonly string value;
        Identifier(string value) { this.value = value.ToLowerInvariant(); }
        public static Identifier Parse(string value) => new Identifier(value);
        public override string ToString() => value;
        public override bool Equals(object obj) => obj is Identifier i && i.value == value;
        public override int GetHashCode() => value.GetHashCode();
    }

    public class Beacon : Java.Lang.Object
    {
        public Identifier Id1 { get; }
        public Identifier Id2 { get; }
        public Identifier Id3 { get; }
        public Beacon(string uuid, int major, int minor)
        {
            Id1 = Identifier.Parse(uuid); Id2 = Identifier.Parse(major.ToString()); Id3 = Identifier.Parse(minor.ToString());
        }
    }

    public class Region : Java.Lang.Object
    {
        public string UniqueId { get; }
        public Identifier Id1 { get; }
        public Identifier Id2 { get; }
        public Identifier Id3 { get; }
        public Region(string uniqueId, Identifier id1, Identifier id2, Identifier id3) { UniqueId = uniqueId; Id1 = id1; Id2 = id2; Id3 = id3; }

        public bool MatchesBeacon(Beacon b) =>
            (Id1 == null || Id1.Equals(b.Id1)) && (Id2 == null || Id2.Equals(b.Id2)) && (Id3 == null || Id3.Equals(b.Id3));
    }

    public interface IRangeNotifier
    {
        void DidRangeBeaconsInRegion(ICollection<Beacon> beacons, Region region);
    }

    public class BeaconParser : Java.Lang.Object
    {
        public string Layout { get; private set; }
        public BeaconParser SetBeaconLayout(string beaconLayout) { Layout = beaconLayout; return this; }
        /// <summary>The iBeacon advertisement: manufacturer data starting 0x0215.</summary>
        internal bool ParsesIBeacon => Layout != null && Layout.Replace(" ", "").StartsWith("m:2-3=0215");
    }

    /// <summary>Ranges every 1.1 s, as the library's scan cycle does, over the beacons the device has in range.</summary>
    public class BeaconManager : Java.Lang.Object
    {
        static BeaconManager instance;
        static readonly List<Beacon> inRange = new List<Beacon>();
        readonly List<IRangeNotifier> notifiers = new List<IRangeNotifier>();
        readonly List<Region> regions = new List<Region>();
        System.Threading.Timer scan;

        public IList<BeaconParser> BeaconParsers { get; } = new List<BeaconParser>();

        public static BeaconManager GetInstanceForApplication(Context context) => instance ??= new BeaconManager();

        /// <summary>
        /// This stub always returns true, while AltBeacon throws BleNotAvailableException on a
        /// device without Bluetooth LE.
        /// </summary>
        public bool CheckAvailability() => true;

        public void AddRangeNotifier(IRangeNotifier notifier) { if (!notifiers.Contains(notifier)) notifiers.Add(notifier); }

        public void StartRangingBeaconsInRegion(Region region)
        {
            regions.RemoveAll(r => r.UniqueId == region.UniqueId);
            regions.Add(region);
            scan ??= new System.Threading.Timer(_ => Host.Post(Cycle), null, 0, 1100);
        }

        void Cycle()
        {
            List<Beacon> seen;
            lock (inRange) seen = BeaconParsers.Any(p => p.ParsesIBeacon) ? inRange.ToList() : new List<Beacon>();
            foreach (var region in regions.ToList())
            {
                var beacons = seen.Where(region.MatchesBeacon).ToList();
                foreach (var n in notifiers.ToList()) n.DidRangeBeaconsInRegion(beacons, region);
            }
        }

        /// <summary>The device brings an iBeacon in range.</summary>
        public static void Advertise(string uuid, int major, int minor)
        {
            lock (inRange) inRange.Add(new Beacon(uuid, major, minor));
            if (instance != null) Host.Post(instance.Cycle);
        }

        internal static void Reset()
        {
            instance?.scan?.Dispose();
            instance = null;
            lock (inRange) inRange.Clear();
        }
    }
}

namespace Xamarin.Auth
{
    public class Account
    {
        public string Username { get; set; }
        public Dictionary<string, string> Properties { get; }
        public Account() : this(null) { }
        public Account(string username) : this(username, new Dictionary<string, string>()) { }
        public Account(string username, IDictionary<string, string> properties)
        {
            Username = username;
            Properties = new Dictionary<string, string>(properties);
        }
    }

    /// <summary>Accounts per service in the app's private data folder.</summary>
    public class AccountStore
    {
        readonly string folder;
        AccountStore(string folder) { this.folder = folder; }

        /// <summary>
        /// This stub keeps accounts as plain JSON, one file per service id, whereas Xamarin.Auth on
        /// Android keeps them encrypted in a keystore file.
        /// </summary>
        public static AccountStore Create(Context context) =>
            new AccountStore(Path.Combine(Host.DataDir, "accountstore"));

        string FileFor(string serviceId) => Path.Combine(folder, serviceId + ".json");

        List<Account> Read(string serviceId)
        {
            var file = FileFor(serviceId);
            if (!File.Exists(file)) return new List<Account>();
            return JsonSerializer.Deserialize<List<Dictionary<string, string>>>(File.ReadAllText(file))
                .Select(p => { var a = new Account(p["__username"], p); a.Properties.Remove("__username"); return a; }).ToList();
        }

        void Write(string serviceId, List<Account> accounts)
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(FileFor(serviceId), JsonSerializer.Serialize(accounts.Select(a =>
                new Dictionary<string, string>(a.Properties) { ["__username"] = a.Username })));
        }

        public IEnumerable<Account> FindAccountsForService(string serviceId) { lock (typeof(AccountStore)) return Read(serviceId); }

        public void Save(Account account, string serviceId)
        {
            lock (typeof(AccountStore))
            {
                var accounts = Read(serviceId);
                accounts.RemoveAll(a => a.Username == account.Username);
                accounts.Add(account);
                Write(serviceId, accounts);
            }
        }

        public void Delete(Account account, string serviceId)
        {
            lock (typeof(AccountStore))
            {
                var accounts = Read(serviceId);
                accounts.RemoveAll(a => a.Username == account.Username);
                Write(serviceId, accounts);
            }
        }
    }
}
