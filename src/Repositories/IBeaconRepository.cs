/*
 * Contract for keeping found beacons: listing them, checking one by id, saving one, and clearing
 * all.
 */
using PrilaTra.Store.Models;
using System.Collections.Generic;

namespace PrilaTra.Repositories
{
    public interface IBeaconRepository
    {
        List<Beacon> GetFoundBeacons();
        bool IsAlreadyFound(int beaconId);
        void SaveFoundBeacon(Beacon beacon);
        void Clear();
    }
}
