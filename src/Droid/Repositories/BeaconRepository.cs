/*
 * Stores every found beacon as one JSON array under a single preference key. Each read
 * deserializes the whole list and each save rewrites all of it, so nothing is cached between
 * calls. Instance is created lazily on first use.
 */
using System.Collections.Generic;
using Android.App;
using Android.Preferences;
using Newtonsoft.Json;
using PrilaTra.Store.Models;

namespace PrilaTra.Repositories
{
    /// <summary>
    /// Keeps the found beacons in the app's preferences, so the treasure hunt survives a restart.
    /// </summary>
    public class BeaconRepository : IBeaconRepository
    {
        private static readonly string FoundBeaconsKey = "found_beacons";
        private static BeaconRepository instance;

        public static BeaconRepository Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new BeaconRepository();
                }
                return instance;
            }
        }

        public List<Beacon> GetFoundBeacons()
        {
            var json = PreferenceManager.GetDefaultSharedPreferences(Application.Context).GetString(FoundBeaconsKey, null);
            // With no key stored yet, the result is an empty list rather than null.
            return json == null ? new List<Beacon>() : JsonConvert.DeserializeObject<List<Beacon>>(json);
        }

        public bool IsAlreadyFound(int beaconId)
        {
            return GetFoundBeacons().Exists(b => b.ID == beaconId);
        }

        public void SaveFoundBeacon(Beacon beacon)
        {
            var beacons = GetFoundBeacons();
            // Removing before adding keeps one entry per ID: saving ID 34 again replaces the
            // stored copy, for instance with Seen set, and moves it to the end.
            beacons.RemoveAll(b => b.ID == beacon.ID);
            beacons.Add(beacon);
            Write(beacons);
        }

        public void Clear()
        {
            // Clear writes an empty array instead of removing the key; GetFoundBeacons gives an
            // empty list in both cases.
            Write(new List<Beacon>());
        }

        private void Write(List<Beacon> beacons)
        {
            // Commit writes synchronously, so a read straight after this sees the new list.
            PreferenceManager.GetDefaultSharedPreferences(Application.Context).Edit()
                .PutString(FoundBeaconsKey, JsonConvert.SerializeObject(beacons)).Commit();
        }
    }
}
