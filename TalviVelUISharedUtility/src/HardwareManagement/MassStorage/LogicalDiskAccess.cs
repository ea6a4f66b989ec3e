namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
  /// <summary>
  /// The Access value of a logical disk. The underlying type is that of the raw value, so
  /// ParseEnum can match it.
  /// </summary>
  public enum LogicalDiskAccess : ushort
  {
    Unknown = 0,
    Readable = 1,
    Writable = 2,
    ReadWriteSupported = 3,
    WriteOnce = 4
  }
}
