namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
  /// <summary>
  /// Specifies the status of the hardware device of a disk drive.
  /// </summary>
  public enum DiskDriveStatus
  {
    /// <summary>
    /// The drive is OK.
    /// </summary>
    OK = 0,
    /// <summary>
    /// The drive has an error.
    /// </summary>
    Error = 1,
    /// <summary>
    /// The drive is degraded from a previous state.
    /// </summary>
    Degraded = 2,
    /// <summary>
    /// The status of the drive is unknown.
    /// </summary>
    Unknown = 3,
    /// <summary>
    /// The device is in the process of verifying self-healing operations. When full redundancy 
    /// is re-established, Status returns to 0 (OK).
    /// </summary>
    PredFail = 4,
    /// <summary>
    /// The device is in the process of starting.
    /// </summary>
    Starting = 5,
    /// <summary>
    /// The device is in the process of stopping.
    /// </summary>
    Stopping = 6,
    /// <summary>
    /// The device is stopped for service.
    /// </summary>
    Service = 7,
    /// <summary>
    /// The device is under stress conditions requiring immediate attention.
    /// </summary>
    Stressed = 8,
    /// <summary>
    /// The hot spare pack has been used to automatically reconstruct the data of a failed pack.
    /// </summary>
    NonRecover = 9,
    /// <summary>
    /// The protected device is being compared with its pair in the protection group to determine 
    /// that the devices still contain the same data.
    /// </summary>
    NoContact = 10,
    /// <summary>
    /// One or more of the elements in the protection group is not available. Consult the device's 
    /// User Manual for more information about which elements within the protection group are not 
    /// available, the significance of the unavailability, and steps that the administrator can take to 
    /// make all elements available.
    /// </summary>
    LostComm = 11
  }
}
