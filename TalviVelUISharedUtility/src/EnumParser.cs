using System;

namespace TalviVel.UI.Shared.Utility
{
 /// <summary>
 /// Turns text into an enum member by name or number, ignoring case.
 /// </summary>
 public static class EnumParser
 {
  /// <summary>
  /// Throws ArgumentException for text that names no member, ArgumentNullException for null.
  /// </summary>
  public static T Parse<T>(string value)
  {
   return (T)Enum.Parse(typeof(T), value, true);
  }

  /// <summary>
  /// Returns defaultValue for null, empty or unknown text.
  /// </summary>
  public static T Parse<T>(string value, T defaultValue)
  {
   try
   {
    return Parse<T>(value);
   }
   catch (ArgumentException)
   {
    return defaultValue;
   }
  }
 }
}
