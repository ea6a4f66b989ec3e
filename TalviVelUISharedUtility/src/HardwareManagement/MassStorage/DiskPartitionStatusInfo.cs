namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
  /// <summary>
  /// The StatusInfo value of a partition; the numbers match the raw values.
  /// </summary>
  public enum DiskPartitionStatusInfo : ushort
  {
    Other = 1,
    Unknown = 2,
    Enabled = 3,
    Disabled = 4,
    NotApplicable = 5
  }
}
