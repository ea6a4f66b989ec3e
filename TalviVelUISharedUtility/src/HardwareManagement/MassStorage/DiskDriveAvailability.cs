/*
 * Numeric availability states for a disk drive; Unknown is 2 rather than 0, so this type's default
 * value of 0 names no member.
 */
namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
  public enum DiskDriveAvailability
  {
    Unknown = 2,
    Other = 1,
    RunningOrFullPower = 3,
    Warning = 4,
    InTest = 5,
    NotApplicable = 6,
    PowerOff = 7,
    OffLine = 8,
    OffDuty = 9,
    Degraded = 10,
    NotInstalled = 11,
    InstallError = 12,
    PowerSaveUnknown = 13,
    PowerSaveLowPowerMode = 14,
    PowerSaveStandby = 15,
    PowerCycle = 16,
    PowerSaveWarning = 17
  }
}
