/*
 * Converts between DateTime and Unix time measured from midnight UTC on 1 January 1970.
 */
using System;

namespace PrilaTra.Droid.Helpers
{
    public class DateHelper
    {
        public static DateTime UnixTimeStampToDateTime(long timestamp)
        {
            // This epoch has Unspecified kind, and ToLocalTime treats that as UTC; for example,
            // 86400 becomes 00:00 UTC on 2 January 1970, shown in local time.
            DateTime dtDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            dtDateTime = dtDateTime.AddSeconds(timestamp);
            dtDateTime = dtDateTime.ToLocalTime();
            return dtDateTime;
        }

        public static DateTime UnixTimeStampToDateTime(string _timestamp)
        {
            // Negative or non-numeric strings make Convert.ToUInt64 throw.
            long timestamp = (long)Convert.ToUInt64(_timestamp);
            return DateHelper.UnixTimeStampToDateTime(timestamp);
        }

        public static string DateTimeToUnixTimeStamp(DateTime dateTime)
        {
            // Subtracts the epoch from the time in UTC; the int cast overflows for dates after 2038.
            int unixTimestamp = (int)(dateTime.ToUniversalTime().Subtract(new DateTime(1970, 1, 1))).TotalSeconds;
            return unixTimestamp.ToString();
        }

        /// <summary>
        /// Precision is whole seconds: 1.5 s after the epoch gives 1 s, and so 1000, not 1500.
        /// </summary>
        public static long DateTimeToMiliSeconds(DateTime dateTime)
        {
            DateTime universalDateTime = dateTime.ToUniversalTime();
            int unixTimestamp = (int)(universalDateTime.Subtract(new DateTime(1970, 1, 1))).TotalSeconds;
            return unixTimestamp * 1000L;
        }
    }
}
