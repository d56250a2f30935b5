/*
 * Gives the current UTC time since the Unix epoch in units set by the divisor: MS2T (10,000 ticks)
 * yields milliseconds and S2T (10,000,000 ticks) yields seconds.
 */
using System;

namespace PrireLor.Net
{
    public static class TimeHelper
    {
        private static readonly long epoch;

        public const long MS2T = 10000;
        public const long S2T = 10000000;

        public static long ClientNow(long divisor = MS2T)
        {
            return (DateTime.UtcNow.Ticks - epoch) / divisor;
        }

        public static long Now(long divisor = MS2T)
        {
            return ClientNow(divisor);
        }

        static TimeHelper()
        {
            DateTime d = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            epoch = d.Ticks;
        }
    }
}
