/*
 * Wraps one WMI logical disk as a read-only snapshot: the constructor copies each recognized
 * property of the given ManagementObject into typed private fields and keeps no reference to the
 * object. DiskPartition creates these for the Win32_LogicalDisk instances related to a partition
 * and builds its drive-letter list from Caption. Each property is converted inside its own try, so
 * a value that fails to convert leaves only that field at its initial value. Enumerated values go
 * through MassStorageUtilities.ParseEnum and fall back to the matching Unknown member when a
 * present value is null or undefined.
 */
using System;
using System.Management;

namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
 /// <summary>
 /// Represents a logical disk on the local computer.
 /// </summary>
 public class LogicalDisk
 {

  /// <summary>
  /// Strings start empty, and Convert.ToString yields an empty string for a null object, so the
  /// string getters do not return null.
  /// </summary>
  private string diskCaption = string.Empty;
  private string diskCreationClassName = string.Empty;
  private string diskDescription = string.Empty;
  private string diskDeviceID = string.Empty;
  private string diskErrorDescription = string.Empty;
  private string diskErrorMethodology = string.Empty;
  private string diskFileSystem = string.Empty;
  private string diskName = string.Empty;
  private string diskPNPDeviceID = string.Empty;
  private string diskProviderName = string.Empty;
  private string diskPurpose = string.Empty;
  private string diskSystemCreationClassName = string.Empty;
  private string diskSystemName = string.Empty;
  private string diskVolumeName = string.Empty;
  private string diskVolumeSerialNumber = string.Empty;

  /// <summary>
  /// Unlike the three enum fields with initializers, diskAccess and diskDriveType start at their
  /// enum's value 0 until a property sets them.
  /// </summary>
  private LogicalDiskAccess diskAccess;
  private LogicalDiskAvailability diskAvailability = LogicalDiskAvailability.Unknown;
  private LogicalDiskDriveType diskDriveType;
  private LogicalDiskStatus diskStatus = LogicalDiskStatus.Unknown;
  private LogicalDiskStatusInfo diskStatusInfo = LogicalDiskStatusInfo.Unknown;

  private bool diskCompressed;
  private bool diskConfigManagerUserConfig;
  private bool diskErrorCleared;
  private bool diskPowerManagementSupported;
  private bool diskQuotasDisabled;
  private bool diskQuotasIncomplete;
  private bool diskQuotasRebuilding;
  private bool diskSupportsDiskQuotas;
  private bool diskSupportsFileBasedCompression;
  private bool diskVolumeDirty;

  /// <summary>
  /// Stays at its default, DateTime.MinValue, when InstallDate is absent.
  /// </summary>
  private DateTime diskInstallDate;

  private UInt64 diskBlockSize;
  private UInt32 diskConfigManagerErrorCode;
  private UInt64 diskFreeSpace;
  private UInt32 diskLastErrorCode;
  private UInt32 diskMaximumComponentLength;
  /// <summary>
  /// Kept as a raw number; nothing here maps it to an enum.
  /// </summary>
  private UInt32 diskMediaType;
  private UInt64 diskNumberOfBlocks;
  private UInt64 diskSize;

  /// <summary>
  /// Creates a new instance of the LogicalDisk class. This constructor takes a <see cref="ManagementObject"/> and will use data provided by that object
  /// to populate all the properties of this LogicalDisk object.
  /// </summary>
  /// <param name="baseLogicalDisk">The <see cref="ManagementObject"/> that represents this LogicalDisk object.</param>
  public LogicalDisk(ManagementObject baseLogicalDisk)
  {
   // Only properties are read; no related objects are queried, so construction is a single pass
   // over the object's properties.
   this.LoadProperties(baseLogicalDisk);
  }

  private void LoadProperties(ManagementObject baseLogicalDisk)
  {
   // Every property is visited; names the switch does not list are skipped.
   foreach (PropertyData property in baseLogicalDisk.Properties)
   {
    // One try per property keeps a failed conversion from stopping the rest.
    try
    {
     switch (property.Name)
     {
      // For a null or undefined value, ParseEnum returns Unknown. A number whose type is not the
      // enum's underlying type makes Enum.IsDefined throw, and the catch leaves the field
      // unchanged.
      case "Access": diskAccess = MassStorageUtilities.ParseEnum<LogicalDiskAccess>(property.Value, LogicalDiskAccess.Unknown); break;
      case "Availability": diskAvailability = MassStorageUtilities.ParseEnum<LogicalDiskAvailability>(property.Value, LogicalDiskAvailability.Unknown); break;
      case "BlockSize": diskBlockSize = Convert.ToUInt64(property.Value); break;
      // DiskPartition collects this value as a drive letter; null becomes an empty string, which
      // DiskPartition then skips.
      case "Caption": diskCaption = Convert.ToString(property.Value); break;
      case "Compressed": diskCompressed = Convert.ToBoolean(property.Value); break;
      case "ConfigManagerErrorCode": diskConfigManagerErrorCode = Convert.ToUInt32(property.Value); break;
      case "ConfigManagerUserConfig": diskConfigManagerUserConfig = Convert.ToBoolean(property.Value); break;
      case "CreationClassName": diskCreationClassName = Convert.ToString(property.Value); break;
      case "Description": diskDescription = Convert.ToString(property.Value); break;
      case "DeviceID": diskDeviceID = Convert.ToString(property.Value); break;
      // The fallback to Unknown applies only when the property is present; if WMI omits it, the
      // field keeps its enum value 0.
      case "DriveType": diskDriveType = MassStorageUtilities.ParseEnum<LogicalDiskDriveType>(property.Value, LogicalDiskDriveType.Unknown); break;
      case "ErrorCleared": diskErrorCleared = Convert.ToBoolean(property.Value); break;
      case "ErrorDescription": diskErrorDescription = Convert.ToString(property.Value); break;
      case "ErrorMethodology": diskErrorMethodology = Convert.ToString(property.Value); break;
      case "FileSystem": diskFileSystem = Convert.ToString(property.Value); break;
      // A null value becomes 0, so zero free space cannot be told apart from a missing value.
      case "FreeSpace": diskFreeSpace = Convert.ToUInt64(property.Value); break;
      // Null gives DateTime.MinValue. Otherwise the text must be in management datetime form; if
      // it is not, ToDateTime throws and the field keeps DateTime.MinValue.
      case "InstallDate": diskInstallDate = property.Value == null ? DateTime.MinValue : ManagementDateTimeConverter.ToDateTime(property.Value.ToString()); break;
      case "LastErrorCode": diskLastErrorCode = Convert.ToUInt32(property.Value); break;
      case "MaximumComponentLength": diskMaximumComponentLength = Convert.ToUInt32(property.Value); break;
      case "MediaType": diskMediaType = Convert.ToUInt32(property.Value); break;
      case "Name": diskName = Convert.ToString(property.Value); break;
      case "NumberOfBlocks": diskNumberOfBlocks = Convert.ToUInt64(property.Value); break;
      case "PNPDeviceID": diskPNPDeviceID = Convert.ToString(property.Value); break;
      case "PowerManagementSupported": diskPowerManagementSupported = Convert.ToBoolean(property.Value); break;
      case "ProviderName": diskProviderName = Convert.ToString(property.Value); break;
      case "Purpose": diskPurpose = Convert.ToString(property.Value); break;
      case "QuotasDisabled": diskQuotasDisabled = Convert.ToBoolean(property.Value); break;
      case "QuotasIncomplete": diskQuotasIncomplete = Convert.ToBoolean(property.Value); break;
      case "QuotasRebuilding": diskQuotasRebuilding = Convert.ToBoolean(property.Value); break;
      case "Size": diskSize = Convert.ToUInt64(property.Value); break;
      // For a string value, "Degraded" parses to Degraded, while "degraded" is not defined because
      // the match is case-sensitive, so it gives Unknown.
      case "Status": diskStatus = MassStorageUtilities.ParseEnum<LogicalDiskStatus>(property.Value, LogicalDiskStatus.Unknown); break;
      case "StatusInfo": diskStatusInfo = MassStorageUtilities.ParseEnum<LogicalDiskStatusInfo>(property.Value, LogicalDiskStatusInfo.Unknown); break;
      case "SupportsDiskQuotas": diskSupportsDiskQuotas = Convert.ToBoolean(property.Value); break;
      case "SupportsFileBasedCompression": diskSupportsFileBasedCompression = Convert.ToBoolean(property.Value); break;
      case "SystemCreationClassName": diskSystemCreationClassName = Convert.ToString(property.Value); break;
      case "SystemName": diskSystemName = Convert.ToString(property.Value); break;
      case "VolumeDirty": diskVolumeDirty = Convert.ToBoolean(property.Value); break;
      case "VolumeName": diskVolumeName = Convert.ToString(property.Value); break;
      // Stored as the string given, with no numeric parsing.
      case "VolumeSerialNumber": diskVolumeSerialNumber = Convert.ToString(property.Value); break;
     }
    }
    catch (Exception ex)
    {
     string.Format("{0} - Exception occurred while setting the {1} property. {2}", GetType(), property.Name, ex.Message);
    }
   }
  }

  public LogicalDiskAccess Access
  {
   get { return diskAccess; }
  }

  public LogicalDiskAvailability Availability
  {
   get { return diskAvailability; }
  }

  public UInt64 BlockSize
  {
   get { return diskBlockSize; }
  }

  public string Caption
  {
   // Empty rather than null when WMI gives no caption; DiskPartition skips empty captions when it
   // builds drive letters.
   get { return diskCaption; }
  }

  public bool Compressed
  {
   get { return diskCompressed; }
  }

  public UInt32 ConfigManagerErrorCode
  {
   get { return diskConfigManagerErrorCode; }
  }

  public bool ConfigManagerUserConfig
  {
   get { return diskConfigManagerUserConfig; }
  }

  public string CreationClassName
  {
   get { return diskCreationClassName; }
  }

  public string Description
  {
   get { return diskDescription; }
  }

  public string DeviceID
  {
   get { return diskDeviceID; }
  }

  /// <summary>
  /// Can hold the enum's 0 value instead of Unknown when the DriveType property was never present.
  /// </summary>
  public LogicalDiskDriveType DriveType
  {
   get { return diskDriveType; }
  }

  public bool ErrorCleared
  {
   get { return diskErrorCleared; }
  }

  public string ErrorDescription
  {
   get { return diskErrorDescription; }
  }

  public string ErrorMethodology
  {
   get { return diskErrorMethodology; }
  }

  public string FileSystem
  {
   get { return diskFileSystem; }
  }

  /// <summary>
  /// Reads 0 when the value was null or missing, as well as when it was truly zero.
  /// </summary>
  public UInt64 FreeSpace
  {
   get { return diskFreeSpace; }
  }

  /// <summary>
  /// DateTime.MinValue means the install date was missing, null, or could not be converted.
  /// </summary>
  public DateTime InstallDate
  {
   get { return diskInstallDate; }
  }

  public UInt32 LastErrorCode
  {
   get { return diskLastErrorCode; }
  }

  public UInt32 MaximumComponentLength
  {
   get { return diskMaximumComponentLength; }
  }

  /// <summary>
  /// The raw number from WMI, not checked against any set of known values.
  /// </summary>
  public UInt32 MediaType
  {
   get { return diskMediaType; }
  }

  public string Name
  {
   get { return diskName; }
  }

  public UInt64 NumberOfBlocks
  {
   get { return diskNumberOfBlocks; }
  }

  public string PNPDeviceID
  {
   get { return diskPNPDeviceID; }
  }

  public bool PowerManagementSupported
  {
   get { return diskPowerManagementSupported; }
  }

  public string ProviderName
  {
   get { return diskProviderName; }
  }

  public string Purpose
  {
   get { return diskPurpose; }
  }

  public bool QuotasDisabled
  {
   get { return diskQuotasDisabled; }
  }

  public bool QuotasIncomplete
  {
   get { return diskQuotasIncomplete; }
  }

  public bool QuotasRebuilding
  {
   get { return diskQuotasRebuilding; }
  }

  /// <summary>
  /// Reads 0 when the value was null or missing.
  /// </summary>
  public UInt64 Size
  {
   get { return diskSize; }
  }

  /// <summary>
  /// Unknown when the value was null or named no LogicalDiskStatus member.
  /// </summary>
  public LogicalDiskStatus Status
  {
   get { return diskStatus; }
  }

  public LogicalDiskStatusInfo StatusInfo
  {
   get { return diskStatusInfo; }
  }

  public bool SupportsDiskQuotas
  {
   get { return diskSupportsDiskQuotas; }
  }

  public bool SupportsFileBasedCompression
  {
   get { return diskSupportsFileBasedCompression; }
  }

  public string SystemCreationClassName
  {
   get { return diskSystemCreationClassName; }
  }

  public string SystemName
  {
   get { return diskSystemName; }
  }

  /// <summary>
  /// Reads false when the property is missing or null, the same as a clean volume.
  /// </summary>
  public bool VolumeDirty
  {
   get { return diskVolumeDirty; }
  }

  public string VolumeName
  {
   get { return diskVolumeName; }
  }

  /// <summary>
  /// Empty when WMI gives none; the text is returned as it was read.
  /// </summary>
  public string VolumeSerialNumber
  {
   get { return diskVolumeSerialNumber; }
  }

 }
}
