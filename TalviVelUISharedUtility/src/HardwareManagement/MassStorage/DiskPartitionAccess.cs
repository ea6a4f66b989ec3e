/*
 * Access modes for a partition; 0, the default, is Unknown, which DiskPartition relies on.
 */
namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
  public enum DiskPartitionAccess
  {
    Unknown = 0,
    Readable = 1,
    Writable = 2,
    ReadWriteSupported = 3,
    WriteOnce = 4
  }
}
