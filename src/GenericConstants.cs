using System;
using System.Collections.Generic;
using PrilaTra.Models;
using PrilaTra.Store.Models;

namespace PrilaTra
{
    /// <summary>
    /// The station's addresses, the treasure-hunt beacons and the profile fields. API_URL and the
    /// three stream sources are taken from the environment variables of the same name when set.
    /// </summary>
    public static class GenericConstants
    {
        public static string API_URL => Setting("API_URL", "https://www.radio-station.example/wp-json/");
        public static string SOURCE_1 => Setting("SOURCE_1", "https://stream.radio-station.example/stream/1");
        public static string SOURCE_2 => Setting("SOURCE_2", "https://stream.radio-station.example/stream/2");
        public static string SOURCE_3 => Setting("SOURCE_3", "https://stream.radio-station.example/stream/3");

        public const string BEACON_UUID = "8a1f3c52-7d4e-4b19-9c61-5e2d0f7a3b84";

        // The seven diamonds of the treasure hunt; BeaconFragment fills slot N for ID N(N+1).
        public static readonly List<Beacon> Beacons = new List<Beacon>
        {
            new Beacon { ID = 12, NotificationMsg = "Diamant 1", UUID = BEACON_UUID, Major = 7, Minor = 1 },
            new Beacon { ID = 23, NotificationMsg = "Diamant 2", UUID = BEACON_UUID, Major = 7, Minor = 2 },
            new Beacon { ID = 34, NotificationMsg = "Diamant 3", UUID = BEACON_UUID, Major = 7, Minor = 3 },
            new Beacon { ID = 45, NotificationMsg = "Diamant 4", UUID = BEACON_UUID, Major = 7, Minor = 4 },
            new Beacon { ID = 56, NotificationMsg = "Diamant 5", UUID = BEACON_UUID, Major = 7, Minor = 5 },
            new Beacon { ID = 67, NotificationMsg = "Diamant 6", UUID = BEACON_UUID, Major = 7, Minor = 6 },
            new Beacon { ID = 78, NotificationMsg = "Diamant 7", UUID = BEACON_UUID, Major = 7, Minor = 7 }
        };

        // The fields the profile edits, sent by UpdateProfile.
        public static readonly List<UserField> ListOfUserFields = new List<UserField>
        {
            new UserField(UserFieldName.first_name, UserFieldType.TextBox),
            new UserField(UserFieldName.last_name, UserFieldType.TextBox),
            new UserField(UserFieldName.user_email, UserFieldType.TextBox)
        };

        static string Setting(string name, string station)
        {
            var value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? station : value;
        }
    }
}
