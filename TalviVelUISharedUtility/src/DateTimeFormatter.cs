using System;
using System.Globalization;

namespace TalviVel.UI.Shared.Utility
{
 /// <summary>
 /// Date and time arithmetic and display.
 /// </summary>
 public class DateTimeFormatter
 {
  /// <summary>
  /// The hours from <paramref name="earlier"/> to <paramref name="later"/>, with fractions.
  /// </summary>
  public static double GetTotalHourDifference(DateTime later, DateTime earlier)
  {
   return (later - earlier).TotalHours;
  }

  /// <summary>
  /// The time in the given zone (the agent's rather than the console's), in the general pattern of
  /// the current culture, followed by the zone's name. A time that is not local is taken as UTC.
  /// Without a time zone the time is shown as given.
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
}
