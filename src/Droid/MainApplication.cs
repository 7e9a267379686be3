/*
 * CreateBeaconStuff sets up the process-wide AltBeacon manager with an iBeacon parser and one
 * shared range listener, then starts ranging the BEACON_UUID region. Each ranging cycle's beacons
 * go from BeaconRangeListener into HandleRangedBeacons. That method matches them against
 * GenericConstants.Beacons, skips those BeaconRepository already holds, and then shows a
 * notification and raises BeaconFound.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Runtime;
using AltBeaconOrg.BoundBeacon;
using PrilaTra.Droid.Listeners;
using PrilaTra.Repositories;

namespace PrilaTra.Droid
{
    /// <summary>
    /// The app's process: ranges the treasure-hunt beacons and raises BeaconFound for each one not
    /// found before.
    /// </summary>
    [Application]
    public class MainApplication : Application
    {
        public event EventHandler<Store.Models.Beacon> BeaconFound;

        private BeaconManager beaconManager;
        private BeaconRangeListener rangeListener;

        public MainApplication(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public void CreateBeaconStuff()
        {
            beaconManager = BeaconManager.GetInstanceForApplication(this);
            // The iBeacon advertisement layout.
            beaconManager.BeaconParsers.Add(new BeaconParser().SetBeaconLayout("m:2-3=0215,i:4-19,i:20-21,i:22-23,p:24-24"));

            // The listener is made and subscribed once, so a later call reuses it instead of
            // stacking event handlers.
            if (rangeListener == null)
            {
                rangeListener = new BeaconRangeListener();
                rangeListener.BeaconsRanged += (sender, beacons) => HandleRangedBeacons(beacons);
            }
            beaconManager.AddRangeNotifier(rangeListener);
            // The null major and minor act as wildcards, so every beacon carrying the UUID is
            // ranged.
            beaconManager.StartRangingBeaconsInRegion(new Region("PrilaTraRegion", Identifier.Parse(GenericConstants.BEACON_UUID), null, null));
        }

        private void HandleRangedBeacons(ICollection<Beacon> beacons)
        {
            foreach (var rangedBeacon in beacons)
            {
                // The match is an exact, case-sensitive string comparison. Ranging major 7, minor
                // 3 compares "7" with "7" and "3" with "3", which selects the beacon with ID 34.
                var beacon = GenericConstants.Beacons.Find(b => b.UUID == rangedBeacon.Id1.ToString()
                    && b.Major.ToString() == rangedBeacon.Id2.ToString() && b.Minor.ToString() == rangedBeacon.Id3.ToString());

                // Nothing here saves the beacon, so until BeaconRepository holds its ID, every
                // cycle that sees it notifies and raises BeaconFound again.
                if (beacon == null || BeaconRepository.Instance.IsAlreadyFound(beacon.ID))
                {
                    continue;
                }

                Services.NotificationService.Instance.DisplayNotification(this, beacon);
                BeaconFound?.Invoke(this, beacon);
            }
        }
    }
}
