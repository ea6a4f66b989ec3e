namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
  /// <summary>
  /// The Type of a partition. The raw values are descriptions such as "Installable File System",
  /// which no member name matches, so they read as Unknown.
  /// </summary>
  public enum DiskPartitionType
  {
    Unknown = 0
  }
}
