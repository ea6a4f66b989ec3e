/*
 * Interface types for a disk drive; 0, the default, means unknown.
 */
namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
  public enum DiskDriveInterfaceType
  {
    Unknown = 0,
    SCSI = 1,
    HDC = 2,
    IDE = 3,
    USB = 4,
    ThirteenNinetyFour = 5
  }
}
