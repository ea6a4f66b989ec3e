/*
 * Wraps one disk partition read through WMI as a read-only snapshot. The constructor copies each
 * recognized property of the given ManagementObject into private fields, then collects the
 * Win32_LogicalDisk objects related to it. Each property is converted on its own, so a value that
 * fails to convert keeps that field's initial value while the rest still load. Related logical
 * disks are wrapped as LogicalDisk objects, and their non-empty captions are gathered without
 * repeats into a drive-letter list. Nothing refreshes these values after construction.
 */
using System;
using System.Collections.Generic;
using System.Management;

namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
 /// <summary>
 /// Manages a partition on a disk.
 /// </summary>
 public class DiskPartition
 {
  /// <summary>
  /// String fields start empty, and Convert.ToString turns a null object into an empty string, so
  /// the string getters never return null.
  /// </summary>
  private string partitionCaption = string.Empty;
  private string partitionCreationClassName = string.Empty;
  private string partitionDescription = string.Empty;
  private string partitionDeviceID = string.Empty;
  private string partitionErrorDescription = string.Empty;
  private string partitionErrorMethodology = string.Empty;
  private string partitionName = string.Empty;
  private string partitionPNPDeviceID = string.Empty;
  private string partitionPurpose = string.Empty;
  private string partitionSystemCreationClassName = string.Empty;
  private string partitionSystemName = string.Empty;

  /// <summary>
  /// The initializer is needed because Unknown is 2 in this enum; the field's default would be 0,
  /// which names no member.
  /// </summary>
  private DiskPartitionAvailability partitionAvailability = DiskPartitionAvailability.Unknown;
  private DiskPartitionStatus partitionStatus = DiskPartitionStatus.Unknown;
  private DiskPartitionStatusInfo partitionStatusInfo = DiskPartitionStatusInfo.Unknown;
  private DiskPartitionType partitionType = DiskPartitionType.Unknown;

  /// <summary>
  /// Booleans, numbers and the date keep their language defaults (false, 0, DateTime.MinValue) when
  /// WMI omits the property or its conversion throws.
  /// </summary>
  private bool partitionBootable;
  private bool partitionBootPartition;
  private bool partitionConfigManagerUserConfig;
  private bool partitionErrorCleared;
  private bool partitionPowerManagementSupported;
  private bool partitionPrimaryPartition;
  private bool partitionRewritePartition;

  private DateTime partitionInstallDate;

  private UInt64 partitionBlockSize;
  private UInt32 partitionConfigManagerErrorCode;
  private UInt32 partitionDiskIndex;
  private UInt32 partitionHiddenSectors;
  private UInt32 partitionIndex;
  private UInt32 partitionLastErrorCode;
  private UInt64 partitionNumberOfBlocks;
  private UInt64 partitionSize;
  private UInt64 partitionStartingOffset;

  /// <summary>
  /// No initializer is needed: the default value 0 is DiskPartitionAccess.Unknown.
  /// </summary>
  private DiskPartitionAccess partitionAccess;

  /// <summary>
  /// Both lists are created by LoadLogicalDisks during construction, so they are non-null on every
  /// constructed instance.
  /// </summary>
  private List<LogicalDisk> logicalDisks;
  /// <summary>
  /// Holds the distinct non-empty captions of the related logical disks, in the order WMI returned
  /// them.
  /// </summary>
  private List<string> driveLetters;

  /// <summary>
  /// Creates a new instance of the DiskPartition class. This constructor takes a <see cref="ManagementObject"/> and will use data provided by that object
  /// to populate all the properties of this DiskPartition object.
  /// </summary>
  /// <param name="baseDiskPartition">The <see cref="ManagementObject"/> that represents this DiskPartition object.</param>
  public DiskPartition(ManagementObject baseDiskPartition)
  {
   this.LoadProperties(baseDiskPartition);
   // An exception from the WMI query here is not caught and escapes the constructor, unlike
   // property conversion errors, which are caught one by one.
   this.LoadLogicalDisks(baseDiskPartition);
  }

  private void LoadProperties(ManagementObject baseDiskPartition)
  {
   // Every property WMI returns is visited; names the switch does not list are ignored.
   foreach (PropertyData property in baseDiskPartition.Properties)
   {
    // The try wraps a single property, so one bad value leaves only that field at its initial
    // value.
    try
    {
     switch (property.Name)
     {
      // ParseEnum returns the fallback for a null value or one not defined in the enum. A number
      // whose type differs from the enum's underlying type makes Enum.IsDefined throw; the catch
      // then leaves the field at its initial value.
      case "Access": partitionAccess = MassStorageUtilities.ParseEnum<DiskPartitionAccess>(property.Value, DiskPartitionAccess.Unknown); break;
      case "Availability": partitionAvailability = MassStorageUtilities.ParseEnum<DiskPartitionAvailability>(property.Value, DiskPartitionAvailability.Unknown); break;
      // Convert.ToUInt64 maps null to 0; a negative or non-numeric value throws and is caught.
      case "BlockSize": partitionBlockSize = Convert.ToUInt64(property.Value); break;
      case "Bootable": partitionBootable = Convert.ToBoolean(property.Value); break;
      case "BootPartition": partitionBootPartition = Convert.ToBoolean(property.Value); break;
      case "Caption": partitionCaption = Convert.ToString(property.Value); break;
      case "ConfigManagerErrorCode": partitionConfigManagerErrorCode = Convert.ToUInt32(property.Value); break;
      case "ConfigManagerUserConfig": partitionConfigManagerUserConfig = Convert.ToBoolean(property.Value); break;
      case "CreationClassName": partitionCreationClassName = Convert.ToString(property.Value); break;
      case "Description": partitionDescription = Convert.ToString(property.Value);
       break;
      case "DeviceID": partitionDeviceID = Convert.ToString(property.Value); break;
      case "DiskIndex": partitionDiskIndex = Convert.ToUInt32(property.Value); break;
      case "ErrorCleared": partitionErrorCleared = Convert.ToBoolean(property.Value); break;
      case "ErrorDescription": partitionErrorDescription = Convert.ToString(property.Value); break;
      case "ErrorMethodology": partitionErrorMethodology = Convert.ToString(property.Value); break;
      case "HiddenSectors": partitionHiddenSectors = Convert.ToUInt32(property.Value); break;
      case "Index": partitionIndex = Convert.ToUInt32(property.Value); break;
      // A null value yields DateTime.MinValue. A string that is not a valid management datetime
      // throws, and the try leaves the field at its default.
      case "InstallDate": partitionInstallDate = property.Value == null ? DateTime.MinValue : ManagementDateTimeConverter.ToDateTime(Convert.ToString(property.Value)); break;
      case "LastErrorCode": partitionLastErrorCode = Convert.ToUInt32(property.Value); break;
      case "Name": partitionName = Convert.ToString(property.Value); break;
      case "NumberOfBlocks": partitionNumberOfBlocks = Convert.ToUInt64(property.Value); break;
      case "PNPDeviceID": partitionPNPDeviceID = Convert.ToString(property.Value); break;
      case "PowerManagementSupported": partitionPowerManagementSupported = Convert.ToBoolean(property.Value); break;
      case "PrimaryPartition": partitionPrimaryPartition = Convert.ToBoolean(property.Value); break;
      case "Purpose": partitionPurpose = Convert.ToString(property.Value); break;
      case "RewritePartition": partitionRewritePartition = Convert.ToBoolean(property.Value); break;
      case "Size": partitionSize = Convert.ToUInt64(property.Value); break;
      case "StartingOffset": partitionStartingOffset = Convert.ToUInt64(property.Value); break;
      // For a string value, "Degraded" matches the member name exactly and parses to Degraded. A
      // name that differs in case or spacing is not defined, so the result falls back to Unknown.
      case "Status": partitionStatus = MassStorageUtilities.ParseEnum<DiskPartitionStatus>(property.Value, DiskPartitionStatus.Unknown); break;
      case "StatusInfo": partitionStatusInfo = MassStorageUtilities.ParseEnum<DiskPartitionStatusInfo>(property.Value, DiskPartitionStatusInfo.Unknown); break;
      case "SystemCreationClassName": partitionSystemCreationClassName = Convert.ToString(property.Value); break;
      case "SystemName": partitionSystemName = Convert.ToString(property.Value); break;
      case "Type": partitionType = MassStorageUtilities.ParseEnum<DiskPartitionType>(property.Value, DiskPartitionType.Unknown); break;
     }
    }
    catch (Exception ex)
    {
     string.Format("{0} - Exception occurred while setting the {1} property. {2}", GetType(), property.Name, ex.Message);
    }
   }
  }

  /// <summary>
  /// Starts both lists empty, so a partition with no related logical disks gets empty lists rather
  /// than null.
  /// </summary>
  private void LoadLogicalDisks(ManagementObject baseDiskPartition)
  {
   logicalDisks = new List<LogicalDisk>();
   driveLetters = new List<string>();

   // GetRelated returns the Win32_LogicalDisk instances associated with this partition; the using
   // disposes the collection once enumeration ends.
   using (ManagementObjectCollection collection = baseDiskPartition.GetRelated("Win32_LogicalDisk"))
   {
    foreach (ManagementBaseObject logicalDiskBase in collection)
    {
     LogicalDisk logicalDisk;
     // Each base object is disposed right after LogicalDisk has copied its properties, since the
     // wrapper keeps no reference to it.
     using (logicalDiskBase)
     {
      logicalDisk = new LogicalDisk((ManagementObject)logicalDiskBase);
     }
     logicalDisks.Add(logicalDisk);
     // Two logical disks both captioned "C:" give two LogicalDisk entries but only one drive
     // letter, and a disk with an empty caption adds only its LogicalDisk.
     if (!string.IsNullOrEmpty(logicalDisk.Caption) && !driveLetters.Contains(logicalDisk.Caption))
     {
      driveLetters.Add(logicalDisk.Caption);
     }
    }
   }
  }

  /// <summary>
  /// Gets the Drive Letters
  /// </summary>
  public List<string> DriveLetters
  {
   // Returns the internal list itself, so a caller that changes it changes what every later caller
   // sees.
   get { return driveLetters; }
  }

  public DiskPartitionAccess Access
  {
   get { return partitionAccess; }
  }

  public DiskPartitionAvailability Availability
  {
   get { return partitionAvailability; }
  }

  public UInt64 BlockSize
  {
   get { return partitionBlockSize; }
  }

  public bool Bootable
  {
   get { return partitionBootable; }
  }

  public bool BootPartition
  {
   get { return partitionBootPartition; }
  }

  public string Caption
  {
   get { return partitionCaption; }
  }

  public UInt32 ConfigManagerErrorCode
  {
   get { return partitionConfigManagerErrorCode; }
  }

  public bool ConfigManagerUserConfig
  {
   get { return partitionConfigManagerUserConfig; }
  }

  public string CreationClassName
  {
   get { return partitionCreationClassName; }
  }

  public string Description
  {
   get { return partitionDescription; }
  }

  public string DeviceID
  {
   get { return partitionDeviceID; }
  }

  public UInt32 DiskIndex
  {
   get { return partitionDiskIndex; }
  }

  public bool ErrorCleared
  {
   get { return partitionErrorCleared; }
  }

  public string ErrorDescription
  {
   get { return partitionErrorDescription; }
  }

  public string ErrorMethodology
  {
   get { return partitionErrorMethodology; }
  }

  public UInt32 HiddenSectors
  {
   get { return partitionHiddenSectors; }
  }

  public UInt32 Index
  {
   get { return partitionIndex; }
  }

  /// <summary>
  /// This is also DateTime.MinValue when WMI sends no InstallDate property at all, because the
  /// field is then never assigned.
  /// </summary>
  public DateTime InstallDate
  {
   get { return partitionInstallDate; }
  }

  public UInt32 LastErrorCode
  {
   get { return partitionLastErrorCode; }
  }

  public string Name
  {
   get { return partitionName; }
  }

  public UInt64 NumberOfBlocks
  {
   get { return partitionNumberOfBlocks; }
  }

  public string PNPDeviceID
  {
   get { return partitionPNPDeviceID; }
  }

  public bool PowerManagementSupported
  {
   get { return partitionPowerManagementSupported; }
  }

  public bool PrimaryPartition
  {
   get { return partitionPrimaryPartition; }
  }

  public string Purpose
  {
   get { return partitionPurpose; }
  }

  public bool RewritePartition
  {
   get { return partitionRewritePartition; }
  }

  /// <summary>
  /// Reads 0 both when WMI gives null and when the property is missing, so the two cases cannot be
  /// told apart.
  /// </summary>
  public UInt64 Size
  {
   get { return partitionSize; }
  }

  public UInt64 StartingOffset
  {
   get { return partitionStartingOffset; }
  }

  public DiskPartitionStatus Status
  {
   get { return partitionStatus; }
  }

  public DiskPartitionStatusInfo StatusInfo
  {
   get { return partitionStatusInfo; }
  }

  public string SystemCreationClassName
  {
   get { return partitionSystemCreationClassName; }
  }

  public string SystemName
  {
   get { return partitionSystemName; }
  }

  /// <summary>
  /// Unknown both when WMI omits Type and when its value names no DiskPartitionType member.
  /// </summary>
  public DiskPartitionType Type
  {
   get { return partitionType; }
  }

  /// <summary>
  /// The same list instance held internally, with one entry per related logical disk, including
  /// disks that share a caption.
  /// </summary>
  public List<LogicalDisk> LogicalDisks
  {
   get { return logicalDisks; }
  }
 }
}
