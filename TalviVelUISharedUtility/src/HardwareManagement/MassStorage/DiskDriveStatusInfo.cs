/*
 * Enabled-state codes for a drive, numbered from 1, so no member has the value 0.
 */
namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
  public enum DiskDriveStatusInfo
  {
    Other = 1,
    Unknown = 2,
    Enabled = 3,
    Disabled = 4,
    NotApplicable = 5
  }
}
