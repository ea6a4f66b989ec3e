/*
 * Whether a drive's data is compressed; 0, the default, means unknown.
 */
namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
  public enum DiskDriveCompressionMethod
  {
    Unknown = 0,
    Compressed = 1,
    NotCompressed = 2
  }
}
