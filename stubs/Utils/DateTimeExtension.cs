// Stand-in for the maker's Utils library (not available): conversions between DateTime and Unix
// time (seconds since 1970-01-01 UTC).
namespace Utils
{
    using System;

    public static class DateTimeExtension
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>Returns the UTC time for the given Unix time in seconds.</summary>
        public static DateTime FromUnixTime(long unixTime)
        {
            return Epoch.AddSeconds(unixTime);
        }

        /// <summary>Seconds since the Unix epoch; a local time is converted to UTC first.</summary>
        public static long ToUnixTime(this DateTime dateTime)
        {
            var utc = dateTime.Kind == DateTimeKind.Local ? dateTime.ToUniversalTime() : dateTime;
            return (long)(utc - Epoch).TotalSeconds;
        }
    }
}
