/*
 * Formats a DateTime as yyyy-MM-ddTHH:mm:ss in invariant culture, dropping fractional seconds and
 * any time zone.
 */
using System;

namespace Brimelio.MobileApp.Shared.Helpers
{
    public static class Extensions
    {
        public static string ToDBDate(this DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-ddTHH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
