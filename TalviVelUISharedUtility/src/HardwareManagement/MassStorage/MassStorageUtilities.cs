using System;

namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
 /// <summary>
 /// Utility class for the <see cref="TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage"/> namespace.
 /// </summary>
 public class MassStorageUtilities
 {
  /// <summary>
  /// Tries to parse the given value into the given enum. If it cannot parse it, the defaultValue parameter is returned.
  /// </summary>
  /// <typeparam name="T">The type of enum to Parse.</typeparam>
  /// <param name="value">The value to parse.</param>
  /// <param name="defaultValue">If the parse was not successful, this value is returned.</param>
  /// <returns>An instance of <typeparamref name="T"/></returns>
  public static T ParseEnum<T>(object value, object defaultValue)
  {
   // IsDefined accepts a member name string or a value of the enum's underlying type. Other
   // numeric types make it throw, and the loaders' try blocks absorb that.
   if (value != null && Enum.IsDefined(typeof(T), value))
   {
    if (value is string)
    {
     return (T)Enum.Parse(typeof(T), value.ToString());
    }
    return (T)Enum.ToObject(typeof(T), value);
   }
   // defaultValue must be a boxed T, or this cast throws InvalidCastException.
   return (T)defaultValue;
  }

  /// <summary>
  /// Maps a given media type description to an equivelant <see cref="DiskDriveMediaType"/>.
  /// </summary>
  /// <param name="mediaType">The media type to convert.</param>
  /// <returns>An equivelant <see cref="DiskDriveMediaType"/>.</returns>
  public static DiskDriveMediaType ParseDriveMediaType(object mediaType)
  {
   // Maps by leading text of the description. For example, "Fixed hard disk media" gives
   // FixedHardDrive. Null and unrecognised text give Unknown.
   if (mediaType != null)
   {
    if (mediaType.ToString().StartsWith("External"))
     return DiskDriveMediaType.ExternalHardDrive;
    if (mediaType.ToString().StartsWith("Removable"))
     return DiskDriveMediaType.RemovableMedia;
    if (mediaType.ToString().StartsWith("Fixed"))
     return DiskDriveMediaType.FixedHardDrive;
    if (mediaType.ToString().Contains("Unknown"))
     return DiskDriveMediaType.Unknown;
    
    return DiskDriveMediaType.Unknown;
   }
   return DiskDriveMediaType.Unknown;
  }
 }
}
