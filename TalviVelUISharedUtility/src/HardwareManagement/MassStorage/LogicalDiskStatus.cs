namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
  /// <summary>
  /// The Status text of a logical disk, matched by member name.
  /// </summary>
  public enum LogicalDiskStatus
  {
    OK = 0,
    Error = 1,
    Degraded = 2,
    Unknown = 3,
    PredFail = 4,
    Starting = 5,
    Stopping = 6,
    Service = 7,
    Stressed = 8,
    NonRecover = 9,
    NoContact = 10,
    LostComm = 11
  }
}
