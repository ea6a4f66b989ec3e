using System;
namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
/// <summary>
  /// Specifies a flag enumeration for drive types.
  /// </summary>
  [Flags]
  public enum DiskDriveMediaType
  {
    /// <summary>
    /// The hard type is a fixed hard drive.
    /// </summary>
    FixedHardDrive = 0x1,
    /// <summary>
    /// The hard drive is an external hard drive such as an eSATA drive or a USB hard drive.
    /// </summary>
    ExternalHardDrive = 0x2,
    /// <summary>
    /// The hard drive is removable media such as a USB thumbdrive.
    /// </summary>
    RemovableMedia = 0x4,
    /// <summary>
    /// The media type is unknown.
    /// </summary>
    Unknown = 0x8,
    /// <summary>
    /// The hard drive is any of the types (external, internal, removable, unknown).
    /// </summary>
    All = FixedHardDrive | ExternalHardDrive | RemovableMedia | Unknown
  }

}
