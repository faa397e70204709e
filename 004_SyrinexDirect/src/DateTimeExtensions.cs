/*
 * Day-end and whole-second helpers for DateTime; 86399 seconds after midnight is 23:59:59.
 */
using System;

namespace Syrinex.Direct
{
    public static class DateTimeExtensions
    {
        public static DateTime ToLastSecondOfDay(this DateTime t)
        {
            return t.Date.AddSeconds(86399);
        }

        public static DateTime WithoutMilliseconds(this DateTime t)
        {
            // Ticks below a millisecond are dropped as well, and the result's Kind is Unspecified.
            var r = new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second, 0);
            return r;
        }
    }
}
