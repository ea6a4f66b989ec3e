namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
  /// <summary>
  /// The DriveType value of a logical disk; the numbers match the raw values.
  /// </summary>
  public enum LogicalDiskDriveType : uint
  {
    Unknown = 0,
    NoRootDirectory = 1,
    RemovableDisk = 2,
    LocalDisk = 3,
    NetworkDrive = 4,
    CompactDisc = 5,
    RAMDisk = 6
  }
}
