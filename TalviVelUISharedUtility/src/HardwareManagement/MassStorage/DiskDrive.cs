/*
 * Builds a read-only snapshot of one disk drive from a WMI management object, then attaches that
 * drive's partitions and drive letters. The constructor first copies each recognised WMI property
 * into a typed field through LoadProperties. It then calls LoadPartitions, which follows the
 * drive's association to Win32_DiskPartition instances, wraps each one in a DiskPartition, and
 * collects their drive letters. Each property is converted in its own try block, so a missing,
 * null or unconvertible value leaves that field at its initial value and the other properties
 * still load. The public properties only return these fields, and nothing is refreshed after
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage;

namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
    public class DiskDrive
    {
        #region Private Fields
        /// <summary>
        /// These defaults are what callers see when the management object does not report a
        /// property. Convert.ToBoolean on a null value also gives false, so a reported null reads
        /// the same as an absent property.
        /// </summary>
        private bool driveConfigManagerUserConfig = false;
        private bool driveErrorCleared = false;
        private bool driveMediaLoaded = false;
        private bool driveNeedsCleaning = false;

        private bool drivePowerManagementSupported = false;

        private DateTime driveInstallDate;

        private DiskDriveAvailability driveAvailability = DiskDriveAvailability.Unknown;
        /// <summary>
        /// These two enum fields have no initializer, so they hold the enum's zero value until a
        /// matching property converts successfully. For the other enum fields, the initializer and
        /// the parse fallback both give Unknown.
        /// </summary>
        private DiskDriveCompressionMethod driveCompressionMethod;
        private DiskDriveInterfaceType driveInterfaceType;
        private DiskDriveMediaType driveMediaType = DiskDriveMediaType.Unknown;
        private DiskDriveStatus driveStatus = DiskDriveStatus.Unknown;
        private DiskDriveStatusInfo driveStatusInfo = DiskDriveStatusInfo.Unknown;

        /// <summary>
        /// Both lists are created by LoadPartitions, which the constructor always calls. After a
        /// constructor that does not throw, they are non-null, although they may be empty.
        /// </summary>
        private List<DiskPartition> diskPartitions;
        private List<string> driveLetters;

        /// <summary>
        /// String fields start empty. Convert.ToString returns an empty string for a null object,
        /// so a reported null also leaves them empty rather than null.
        /// </summary>
        private string driveCaption = string.Empty;
        private string driveCreationClassName = string.Empty;
        private string driveDescription = string.Empty;
        private string driveDeviceID = string.Empty;
        private string driveErrorDescription = string.Empty;
        private string driveErrorMethodology = string.Empty;
        private string driveFirmwareRevision = string.Empty;
        private string driveManufacturer = string.Empty;
        private string driveModel = string.Empty;
        private string driveName = string.Empty;
        private string drivePNPDeviceID = string.Empty;
        private string driveSerialNumber = string.Empty;
        private string driveSystemCreationClassName = string.Empty;
        private string driveSystemName = string.Empty;

        private uint driveBytesPerSector = 0;
        /// <summary>
        /// 255 is the value Index keeps when the property is absent or cannot be converted. Unlike
        /// the other numeric fields, it does not fall back to 0.
        /// </summary>
        private uint driveIndex = 255;
        private uint driveLastErrorCode = 0;
        private uint driveNumberOfMediaSupported = 0;
        private uint driveSCSIBus = 0;
        private uint driveSectorsPerTrack = 0;
        private uint driveSignature = 0;
        private uint driveTotalHeads = 0;
        private uint driveTracksPerCylinder = 0;

        private ushort driveSCSILogicalUnit = 0;
        private ushort driveSCSIPort = 0;
        private ushort driveSCSITargetId = 0;

        /// <summary>
        /// The ulong fields take the 64-bit WMI counts and sizes. Large disks exceed the uint
        /// range, for example a Size above 4,294,967,295.
        /// </summary>
        private ulong driveDefaultBlockSize = 0;
        private ulong driveMaxBlockSize = 0;
        private ulong driveMaxMediaSize = 0;
        private ulong driveMinBlockSize = 0;
        private ulong driveSize = 0;
        private ulong driveTotalCylinders = 0;
        private ulong driveTotalSectors = 0;
        private ulong driveTotalTracks = 0;
        private ulong driveTransferRate = 0;

        #endregion

        /// <summary>
        /// Properties load before partitions, but the two steps are independent of each other.
        /// LoadProperties swallows every conversion error, while any exception from the partition
        /// query in LoadPartitions leaves the constructor and no object is created. The caller
        /// keeps ownership of baseDiskDrive, which is not disposed here.
        /// </summary>
        public DiskDrive(ManagementObject baseDiskDrive)
        {
            LoadProperties(baseDiskDrive);
            LoadPartitions(baseDiskDrive);
        }

        #region Private Methods
        ///<summary>
        ///Loads the properties.
        ///</summary>
        private void LoadProperties(ManagementObject baseDiskDrive)
        {
            // Walks every property the management object carries. Names not listed in the switch
            // fall through and are ignored, so the set of fields filled depends only on the cases
            // below.
            foreach (PropertyData baseProperty in baseDiskDrive.Properties)
            {
                try
                {
                    // Each case converts one value and stores it. If a conversion throws, control
                    // goes to the catch for this property only, and the loop continues with the
                    // next one.
                    switch (baseProperty.Name)
                    {
                        case "Availability":
                            driveAvailability = MassStorageUtilities.ParseEnum<DiskDriveAvailability>(baseProperty.Value, DiskDriveAvailability.Unknown);
                            break;
                        case "BytesPerSector":
                            // Convert.ToUInt32 throws OverflowException when a value does not fit.
                            // For example, 5,000,000,000 is caught below, and BytesPerSector stays
                            // 0.
                            driveBytesPerSector = Convert.ToUInt32(baseProperty.Value);
                            break;
                        case "Caption":
                            driveCaption = Convert.ToString(baseProperty.Value);
                            break;
                        case "CompressionMethod":
                            driveCompressionMethod = MassStorageUtilities.ParseEnum<DiskDriveCompressionMethod>(baseProperty.Value, DiskDriveCompressionMethod.Unknown);
                            break;
                        case "ConfigManagerUserConfig":
                            driveConfigManagerUserConfig = Convert.ToBoolean(baseProperty.Value);
                            break;
                        case "CreationClassName":
                            driveCreationClassName = Convert.ToString(baseProperty.Value);
                            break;
                        case "DefaultBlockSize":
                            driveDefaultBlockSize = Convert.ToUInt64(baseProperty.Value);
                            break;
                        case "Description":
                            driveDescription = Convert.ToString(baseProperty.Value);
                            break;
                        case "DeviceID":
                            driveDeviceID = Convert.ToString(baseProperty.Value);
                            break;
                        case "ErrorCleared":
                            driveErrorCleared = Convert.ToBoolean(baseProperty.Value);
                            break;
                        case "ErrorDescription":
                            driveErrorDescription = Convert.ToString(baseProperty.Value);
                            break;
                        case "ErrorMethodology":
                            driveErrorMethodology = Convert.ToString(baseProperty.Value);
                            break;
                        case "FirmwareRevision":
                            driveFirmwareRevision = Convert.ToString(baseProperty.Value);
                            break;
                        case "Index":
                            driveIndex = Convert.ToUInt32(baseProperty.Value);
                            break;
                        case "InstallDate":
                            // The value uses the management date format and is parsed with
                            // ManagementDateTimeConverter. A value it cannot parse throws, is
                            // caught below, and InstallDate stays at default(DateTime).
                            driveInstallDate = ManagementDateTimeConverter.ToDateTime(Convert.ToString(baseProperty.Value));
                            break;
                        case "InterfaceType":
                            // An enum member name cannot start with a digit, so the string "1394"
                            // is matched here and mapped explicitly. Any other value goes to
                            // ParseEnum with Unknown as the fallback. A null value makes Equals
                            // throw, which is caught, and the field then keeps its zero value.
                            driveInterfaceType = baseProperty.Value.Equals("1394") ? DiskDriveInterfaceType.ThirteenNinetyFour : MassStorageUtilities.ParseEnum<DiskDriveInterfaceType>(baseProperty.Value, DiskDriveInterfaceType.Unknown);
                            break;
                        case "LastErrorCode":
                            driveLastErrorCode = Convert.ToUInt32(baseProperty.Value);
                            break;
                        case "Manufacturer":
                            driveManufacturer = Convert.ToString(baseProperty.Value);
                            break;
                        case "MaxBlockSize":
                            driveMaxBlockSize = Convert.ToUInt64(baseProperty.Value);
                            break;
                        case "MaxMediaSize":
                            driveMaxMediaSize = Convert.ToUInt64(baseProperty.Value);
                            break;
                        case "MediaLoaded":
                            driveMediaLoaded = Convert.ToBoolean(baseProperty.Value);
                            break;
                        case "MediaType":
                            // Media type uses its own parsing helper rather than ParseEnum with a
                            // fallback. The default is therefore Unknown only through the field
                            // initializer.
                            driveMediaType = MassStorageUtilities.ParseDriveMediaType(baseProperty.Value);
                            break;
                        case "MinBlockSize":
                            driveMinBlockSize = Convert.ToUInt64(baseProperty.Value);
                            break;
                        case "Model":
                            driveModel = Convert.ToString(baseProperty.Value);
                            break;
                        case "Name":
                            driveName = Convert.ToString(baseProperty.Value);
                            break;
                        case "NeedsCleaning":
                            driveNeedsCleaning = Convert.ToBoolean(baseProperty.Value);
                            break;
                        case "NumberOfMediaSupported":
                            driveNumberOfMediaSupported = Convert.ToUInt32(baseProperty.Value);
                            break;
                        case "PNPDeviceID":
                            drivePNPDeviceID = Convert.ToString(baseProperty.Value);
                            break;
                        case "PowerManagementSupported":
                            drivePowerManagementSupported = Convert.ToBoolean(baseProperty.Value);
                            break;
                        case "SCSIBus":
                            driveSCSIBus = Convert.ToUInt32(baseProperty.Value);
                            break;
                        case "SCSILogicalUnit":
                            // The three SCSI address parts narrow to ushort. A value above 65,535
                            // throws OverflowException, which is caught, and the field stays 0.
                            driveSCSILogicalUnit = Convert.ToUInt16(baseProperty.Value);
                            break;
                        case "SCSIPort":
                            driveSCSIPort = Convert.ToUInt16(baseProperty.Value);
                            break;
                        case "SCSITargetId":
                            driveSCSITargetId = Convert.ToUInt16(baseProperty.Value);
                            break;
                        case "SectorsPerTrack":
                            driveSectorsPerTrack = Convert.ToUInt32(baseProperty.Value);
                            break;
                        case "SerialNumber":
                            driveSerialNumber = Convert.ToString(baseProperty.Value);
                            break;
                        case "Signature":
                            driveSignature = Convert.ToUInt32(baseProperty.Value);
                            break;
                        case "Size":
                            // Size, TotalSectors and the other 64-bit values go through
                            // Convert.ToUInt64. A negative value throws, which is caught, and the
                            // field stays 0.
                            driveSize = Convert.ToUInt64(baseProperty.Value);
                            break;
                        case "Status":
                            driveStatus = MassStorageUtilities.ParseEnum<DiskDriveStatus>(baseProperty.Value, DiskDriveStatus.Unknown);
                            break;
                        case "StatusInfo":
                            driveStatusInfo = MassStorageUtilities.ParseEnum<DiskDriveStatusInfo>(baseProperty.Value, DiskDriveStatusInfo.Unknown);
                            break;
                        case "SystemCreationClassName":
                            driveSystemCreationClassName = Convert.ToString(baseProperty.Value);
                            break;
                        case "SystemName":
                            driveSystemName = Convert.ToString(baseProperty.Value);
                            break;
                        case "TotalCylinders":
                            driveTotalCylinders = Convert.ToUInt64(baseProperty.Value);
                            break;
                        case "TotalHeads":
                            driveTotalHeads = Convert.ToUInt32(baseProperty.Value);
                            break;
                        case "TotalSectors":
                            driveTotalSectors = Convert.ToUInt64(baseProperty.Value);
                            break;
                        case "TotalTracks":
                            driveTotalTracks = Convert.ToUInt64(baseProperty.Value);
                            break;
                        case "TracksPerCylinder":
                            driveTracksPerCylinder = Convert.ToUInt32(baseProperty.Value);
                            break;
                    }
                }
                catch (Exception e)
                {
                    string error = string.Format("{0} - Exception occurred while setting the {1} property. {2}", GetType(), baseProperty.Name, e.Message);
                }
            }
        }

        /// <summary>
        /// Loads the partitions.
        /// </summary>
        /// <param name="baseDiskDrive">The base disk drive.</param>
        private void LoadPartitions(ManagementObject baseDiskDrive)
        {
            // Fresh lists are created on each call, so partitions are never added twice to the
            // same list. This method runs only once, from the constructor.
            diskPartitions = new List<DiskPartition>();
            driveLetters = new List<string>();

            // GetRelated returns the Win32_DiskPartition instances associated with this drive. The
            // using block disposes the collection after enumeration.
            using (ManagementObjectCollection relatedPartitions = baseDiskDrive.GetRelated("Win32_DiskPartition"))
            {
                foreach (var item in relatedPartitions)
                {
                    DiskPartition tempDriveLetter;
                    // Each partition's management object is disposed as soon as the DiskPartition
                    // constructor returns. Any data DiskPartition needs must therefore be read
                    // during its construction.
                    using (item)
                    {
                        tempDriveLetter = new DiskPartition((ManagementObject)item);
                    }
                    // Partitions are added in the order the query returns them. The order of the
                    // letters follows the same sequence.
                    diskPartitions.Add(tempDriveLetter);

                    // Letters from every partition are concatenated in order without removing
                    // duplicates. If two partitions report "C:" and "D:", the list becomes ["C:",
                    // "D:"].
                    if (tempDriveLetter.DriveLetters.Count > 0)
                    {
                        driveLetters.AddRange(tempDriveLetter.DriveLetters);
                    }
                }
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The letter list is joined into one display string. For example, ["C:", "D:"] gives "C:,
        /// D:", and a drive with no lettered partitions gives an empty string, never null.
        /// </summary>
        public string DriveLetters
        {
            get
            {
                // This check keeps the empty case explicit. string.Join over an empty array would
                // also give an empty string.
                if (driveLetters.Count > 0)
                {
                    return string.Join(", ", driveLetters.ToArray());
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Returns Unknown when the property is absent or could not be parsed.
        /// </summary>
        public DiskDriveAvailability Availability
        {
            get { return driveAvailability; }
        }

        public uint BytesPerSector
        {
            get { return driveBytesPerSector; }
        }

        public ushort[] Capabilities
        {
            get { return null; }
        }

        public string[] CapabilityDescriptions
        {
            get { return null; }
        }

        public string Caption
        {
            get { return driveCaption; }
        }
        /// <summary>
        /// Has no Unknown initializer, so an absent CompressionMethod reads as the enum's zero
        /// value.
        /// </summary>
        public DiskDriveCompressionMethod CompressionMethod
        {
            get { return driveCompressionMethod; }
        }

        public uint ConfigManagerErrorCode
        {
            get { return 0; }
        }

        public bool ConfigManagerUserConfig
        {
            get { return driveConfigManagerUserConfig; }
        }

        public string CreationClassName
        {
            get { return driveCreationClassName; }
        }

        public ulong DefaultBlockSize
        {
            get { return driveDefaultBlockSize; }
        }

        public string Description
        {
            get { return driveDescription; }
        }

        public string DeviceID
        {
            get { return driveDeviceID; }
        }

        public bool ErrorCleared
        {
            get { return driveErrorCleared; }
        }

        public string ErrorDescription
        {
            get { return driveErrorDescription; }
        }

        public string ErrorMethodology
        {
            get { return driveErrorMethodology; }
        }

        public string FirmwareRevision
        {
            get { return driveFirmwareRevision; }
        }

        /// <summary>
        /// 255 here means the Index property was not read successfully; 0 is a real index.
        /// </summary>
        public uint Index
        {
            get { return driveIndex; }
        }

        public DateTime InstallDate
        {
            get { return driveInstallDate; }
        }

        /// <summary>
        /// If the property is missing or null, this returns the enum's zero value rather than
        /// Unknown.
        /// </summary>
        public DiskDriveInterfaceType InterfaceType
        {
            get { return driveInterfaceType; }
        }

        public uint LastErrorCode
        {
            get { return driveLastErrorCode; }
        }

        public string Manufacturer
        {
            get { return driveManufacturer; }
        }

        public ulong MaxBlockSize
        {
            get { return driveMaxBlockSize; }
        }

        public ulong MaxMediaSize
        {
            get { return driveMaxMediaSize; }
        }

        public bool MediaLoaded
        {
            get { return driveMediaLoaded; }
        }

        /// <summary>
        /// Returns Unknown unless ParseDriveMediaType produced another value.
        /// </summary>
        public DiskDriveMediaType MediaType
        {
            get { return driveMediaType; }
        }

        public ulong MinBlockSize
        {
            get { return driveMinBlockSize; }
        }

        public string Model
        {
            get { return driveModel; }
        }

        public string Name
        {
            get { return driveName; }
        }

        public bool NeedsCleaning
        {
            get { return driveNeedsCleaning; }
        }

        public uint NumberOfMediaSupported
        {
            get { return driveNumberOfMediaSupported; }
        }

        /// <summary>
        /// Returns the internal list itself, not a copy. Adding or removing items through this
        /// property changes this drive's partition list, but not the DriveLetters string, which
        /// comes from a separate list.
        /// </summary>
        public List<DiskPartition> Partitions
        {
            get { return diskPartitions; }
        }

        public string PNPDeviceID
        {
            get { return drivePNPDeviceID; }
        }

        public ushort[] PowerManagementCapabilities
        {
            get { return null; }
        }

        public bool PowerManagementSupported
        {
            get { return drivePowerManagementSupported; }
        }

        public uint SCSIBus
        {
            get { return driveSCSIBus; }
        }

        public ushort SCSILogicalUnit
        {
            get { return driveSCSILogicalUnit; }
        }

        public ushort SCSIPort
        {
            get { return driveSCSIPort; }
        }

        public ushort SCSITargetId
        {
            get { return driveSCSITargetId; }
        }

        public uint SectorsPerTrack
        {
            get { return driveSectorsPerTrack; }
        }

        public string SerialNumber
        {
            get { return driveSerialNumber; }
        }

        public uint Signature
        {
            get { return driveSignature; }
        }

        /// <summary>
        /// Stays 0 when Size is absent or its conversion fails. A 0 here does not tell an
        /// unreported size apart from an empty one.
        /// </summary>
        public ulong Size
        {
            get { return driveSize; }
        }

        /// <summary>
        /// Both status properties fall back to Unknown, through the field initializer and through
        /// the ParseEnum default.
        /// </summary>
        public DiskDriveStatus Status
        {
            get { return driveStatus; }
        }

        public DiskDriveStatusInfo StatusInfo
        {
            get { return driveStatusInfo; }
        }

        public string SystemCreationClassName
        {
            get { return driveSystemCreationClassName; }
        }

        /// <summary>
        /// SystemName and the other string properties return an empty string, never null, when WMI
        /// supplied nothing.
        /// </summary>
        public string SystemName
        {
            get { return driveSystemName; }
        }

        public ulong TotalCylinders
        {
            get { return driveTotalCylinders; }
        }

        public uint TotalHeads
        {
            get { return driveTotalHeads; }
        }

        /// <summary>
        /// TotalSectors, TotalCylinders and TotalTracks are stored exactly as reported. Nothing
        /// here cross-checks them against the geometry fields or Size.
        /// </summary>
        public ulong TotalSectors
        {
            get { return driveTotalSectors; }
        }

        public ulong TotalTracks
        {
            get { return driveTotalTracks; }
        }

        public uint TracksPerCylinder
        {
            get { return driveTracksPerCylinder; }
        }
        #endregion
    }
}
