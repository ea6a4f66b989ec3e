namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
  /// <summary>
  /// The Availability value of a logical disk; the numbers match the raw values.
  /// </summary>
  public enum LogicalDiskAvailability : ushort
  {
    Other = 1,
    Unknown = 2,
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
