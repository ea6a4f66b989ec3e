using System;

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
  /// The time converted to the given zone, in the short date and time pattern of the current
  /// culture, followed by the zone's name, e.g. "5/1/2020 2:30 PM (Pacific Daylight Time)". A time
  /// whose kind is unspecified is taken as UTC.
  /// </summary>
  public string ToSpecificTimeZonePresentationFormatIncludingTimeZone(DateTime dateTime, TimeZoneInfo timeZone)
  {
   if (dateTime.Kind == DateTimeKind.Unspecified)
   {
    dateTime = DateTime.SpecifyKind(dateTime, DateTimeKind.Utc);
   }

   DateTime zoneTime = TimeZoneInfo.ConvertTime(dateTime, timeZone);
   string zoneName = timeZone.IsDaylightSavingTime(zoneTime) ? timeZone.DaylightName : timeZone.StandardName;
   return string.Format("{0:g} ({1})", zoneTime, zoneName);
  }
 }
}
