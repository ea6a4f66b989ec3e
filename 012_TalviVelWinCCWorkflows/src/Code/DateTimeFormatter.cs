using System;
using System.Globalization;

namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// Shows times in the agent's time zone rather than the console's.
    /// </summary>
    public class DateTimeFormatter
    {
        /// <summary>
        /// A time that is not local is taken as UTC. Without a time zone the time is shown as
        /// given.
        /// </summary>
        public string ToSpecificTimeZonePresentationFormatIncludingTimeZone(DateTime dateTime, TimeZoneInfo timeZone)
        {
            if (timeZone == null)
            {
                return dateTime.ToString("G", CultureInfo.CurrentCulture);
            }
            DateTime zoneTime = dateTime.Kind == DateTimeKind.Local ?
                TimeZoneInfo.ConvertTime(dateTime, timeZone) :
                TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(dateTime, DateTimeKind.Utc), timeZone);
            return zoneTime.ToString("G", CultureInfo.CurrentCulture) + " " +
                (timeZone.IsDaylightSavingTime(zoneTime) ? timeZone.DaylightName : timeZone.StandardName);
        }
    }

    public static class SafesetNumberFormatter
    {
        public static string FormatSafesetNumber(uint safesetNumber)
        {
            return safesetNumber.ToString("N0", CultureInfo.CurrentCulture);
        }
    }
}
