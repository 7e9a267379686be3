using System;
using System.Collections.Generic;
using AltBeaconOrg.BoundBeacon;

namespace PrilaTra.Droid.Listeners
{
    /// <summary>
    /// Hands each ranging cycle's beacons on to BeaconsRanged.
    /// </summary>
    public class BeaconRangeListener : Java.Lang.Object, IRangeNotifier
    {
        public event EventHandler<ICollection<Beacon>> BeaconsRanged;

        public void DidRangeBeaconsInRegion(ICollection<Beacon> beacons, Region region)
        {
            BeaconsRanged?.Invoke(this, beacons);
        }
    }
}
