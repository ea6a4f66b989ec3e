/*
 * Holds a flat snapshot of one agent, built from a BasicAgentInfoDto and able to copy itself back
 * into one. The constructor copies most fields directly but derives a few of them. OsSuperType
 * comes from the parsed OsType, AgentType from the raw Type string, and UpgradeStatus from a
 * parsed string with an Idle fallback. AgentStatus is judged from the backup counters by
 * DetermineAgentStatus. ToDtoObject is protected and fills a dto that the caller supplies, so a
 * subclass decides which dto instance to create before calling it.
 */
using System;
using System.Collections.Generic;

using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.Utility;

namespace TalviVel.UI.Shared.Business.Agents
{
    public class BasicAgentInfo
    {
        /// <summary>
        /// dto must not be null, since its first member access would throw. Values are read once
        /// here, and later changes to the dto are not seen, except through the two group lists,
        /// which are shared.
        /// </summary>
        public BasicAgentInfo(BasicAgentInfoDto dto)
        {
            Id = dto.Id;
            Name = dto.Name;
            CompanyId = dto.CompanyId;
            CompanyName = dto.CompanyName;
            Description = dto.Description;
            Type = dto.Type;
            // OsType wraps the raw OS string and OsSuperType is then derived from it, so the dto's
            // own OsSuperType is never read here, even though ToDtoObject writes one.
            OsType = new OperatingSystemType(dto.OsType);
            OsSuperType = OperatingSystemType.GetOsSuperType(OsType);
            OsVersion = dto.OsVersion;
            AgentVersion = dto.AgentVersion;
            Online = dto.Online;
            NumberOfJobs = dto.NumberOfJobs;
            AgentMode = dto.AgentMode;
            SuccessfulBackups = dto.SuccessfulBackups;
            CancelledBackups = dto.CancelledBackups;
            MissedBackups = dto.MissedBackups;
            FailedBackups = dto.FailedBackups;
            SuccessfullyDeferredBackups = dto.SuccessfullyDeferredBackups;
            BackupsWithWarnings = dto.BackupsWithWarnings;
            BackupsWithErrors = dto.BackupsWithErrors;
            DeferredWithWarnings = dto.DeferredWithWarnings;
            DeferredWithErrors = dto.DeferredWithErrors;
            Availability = dto.Availability;
            LastPresent = dto.LastPresent;
            MajorVersion = dto.MajorVersion;
            MinorVersion = dto.MinorVersion;
            PatchVersion = dto.PatchVersion;
            BuildVersion = dto.BuildVersion;
            SingleJobOnly = dto.SingleJobOnly;
            InstallKitURL = dto.InstallKitURL;
            AgentTimeZone = dto.AgentTimeZone;
            CanCrossUncSearch = dto.CanCrossUncSearch;
            CanAutoUpgrade = dto.CanAutoUpgrade;
            SupportReportsJobStatus = dto.SupportReportsJobStatus;
            SupportVmwareIntegratedVcenterManagement = dto.SupportVmwareIntegratedVcenterManagement;
            SupportVmwareSupportVmGranularRestore = dto.SupportVmwareSupportVmGranularRestore;
            SupportVmwareSupportVmdkRestore = dto.SupportVmwareSupportVmdkRestore;
            SupportOracleArchiveLogs = dto.SupportOracleArchiveLogs;
            SupportJobRetry = dto.SupportJobRetry;
            SupportExposeLogOptions = dto.SupportExposeLogOptions;
            SupportsVmwareAppAwareBackup = dto.SupportsVmwareAppAwareBackup;
            SupportDefaultEncryptionPassword = dto.SupportsDefaultEncryptionPassword;
            SupportBackupEntireMachine = dto.SupportBackupEntireMachine;

            SupportsHyperVGranularRestore = dto.SupportsHyperVGranularRestore;
            SupportsHyperVRapidVmRecovery = dto.SupportsHyperVRapidVmRecovery;
            SupportsHyperVAppAwareness = dto.SupportsHyperVAppAwareness;
            SupportsSimplifiedScheduler = dto.SupportsSimplifiedScheduler;
            SystemName = dto.SystemName;
            OSMajorVersion = dto.OsMajorVersion;
            OSMinorVersion = dto.OsMinorVersion;
            BuildDate = dto.BuildDate;
            ProcessID = dto.ProcessID;
            RunningAsSystem = dto.RunningAsSystem;
            FullyQualifiedDomainName = dto.FullyQualifiedDomainName;
            IPAddress = dto.IPAddress;
            User = dto.User;
            SystemArchitecture = dto.SystemArchitecture;
            TimeZoneOffset = dto.TimeZoneOffset;
            // A null or empty type string maps to AgentType.Undefined instead of building an
            // AgentType from it, while the raw string is still kept in Type.
            AgentType = string.IsNullOrEmpty(dto.Type) ? Agents.AgentType.Undefined : new AgentType(dto.Type);
            AgentPrivateData = dto.AgentPrivateData;
            // The group id and name lists are assigned, not copied, so this object and the dto
            // hold the same List instances, and an edit through either is seen by both.
            AssignedAgentGroupIds = dto.AssignedAgentGroupIds;
            AssignedAgentGroupNames = dto.AssignedAgentGroupNames;
            LastUpdated = dto.LastUpdated;
            // Computed from the dto's counters at this point, behind a private setter, so changing
            // the count properties afterwards does not update AgentStatus.
            AgentStatus = DetermineAgentStatus(dto);
            IsDeleted = dto.IsDeleted;
            IsRebootRequired = dto.IsRebootRequired;
            IsVaultCertResetNeeded = dto.IsVaultCertResetNeeded;
            IsVSphereCertResetNeeded = dto.IsVSphereCertResetNeeded;
            ScheduledVaultDeletionTime = dto.ScheduledVaultDeletionTime;
            // An upgrade status string that does not parse falls back to Idle.
            UpgradeStatus = EnumParser.Parse(dto.UpgradeStatus, AgentUpgradeStatus.Idle);
            AdHocUpgradeStarted = dto.AdHocUpgradeStarted;
            SupportsVmwareRapidVmRecovery = dto.SupportsVmwareRapidVmRecovery;
            SupportsVmBackupVerification = dto.SupportsVmBackupVerification;
            SupportsAccessControls = dto.SupportsAccessControls;
            HighestSkippedRate = dto.HighestSkippedRate;
            SupportsLinuxBareMetalRestore = dto.SupportsLinuxBareMetalRestore;
            LastBackupStatusOfHighestSkippedRate = dto.LastBackupStatusOfHighestSkippedRate;
            SupportsRansomwareDetection = dto.SupportsRansomwareDetection;
        }

        public bool SupportOracleArchiveLogs { get; set; }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Type { get; set; }

        public OperatingSystemType OsType { get; set; }

        public SystemInfo.SuperType OsSuperType { get; set; }

        public string OsVersion { get; set; }

        public string AgentVersion { get; set; }

        public bool Online { get; set; }

        public int NumberOfJobs { get; set; }

        public string AgentMode { get; set; }

        public int SuccessfulBackups { get; set; }

        public int CancelledBackups { get; set; }

        public int MissedBackups { get; set; }

        public int FailedBackups { get; set; }

        public int SuccessfullyDeferredBackups { get; set; }

        public int BackupsWithWarnings { get; set; }

        public int BackupsWithErrors { get; set; }

        public string Availability { get; set; }

        public int DeferredWithWarnings { get; set; }

        public int DeferredWithErrors { get; set; }

        public DateTime LastPresent { get; set; }

        public int MajorVersion { get; set; }

        public int MinorVersion { get; set; }

        public int PatchVersion { get; set; }

        public int BuildVersion { get; set; }

        public bool SingleJobOnly { get; set; }

        public string InstallKitURL { get; set; }

        public string SystemName { get; set; }

        public short OSMajorVersion { get; set; }

        public short OSMinorVersion { get; set; }

        public string BuildDate { get; set; }

        public int ProcessID { get; set; }

        public bool RunningAsSystem { get; set; }

        public string FullyQualifiedDomainName { get; set; }

        public string IPAddress { get; set; }

        public string User { get; set; }

        public string SystemArchitecture { get; set; }

        public Guid CompanyId { get; set; }

        public string CompanyName { get; set; }

        /// <summary>
        /// AuthKey, Certificate, PublicKeyHash and AllowSystemState are neither filled by the
        /// constructor nor written by ToDtoObject, so they keep their defaults unless set directly.
        /// </summary>
        public byte[] AuthKey { get; set; }

        public byte[] Certificate { get; set; }

        public byte[] PublicKeyHash { get; set; }

        public string AgentTimeZone { get; set; }

        public bool AllowSystemState { get; set; }

        public string TimeZoneOffset { get; set; }

        public bool CanCrossUncSearch { get; set; }

        public bool CanAutoUpgrade { get; set; }

        public bool SupportReportsJobStatus { get; set; }

        public bool SupportVmwareSupportVmGranularRestore { get; set; }

        public bool SupportVmwareIntegratedVcenterManagement { get; set; }

        public bool SupportVmwareSupportVmdkRestore { get; set; }

        public bool SupportJobRetry { get; set; }

        /// <summary>
        /// Parsed form of Type. ToDtoObject writes the dto's Type from this property's
        /// OriginalValue, not from the Type string, so the two can differ if only one is changed.
        /// </summary>
        public AgentType AgentType { get; set; }

        public string AgentPrivateData { get; set; }

        public List<Guid> AssignedAgentGroupIds { get; set; }

        public List<string> AssignedAgentGroupNames { get; set; }

        public DateTime LastUpdated { get; set; }

        public AgentStatus AgentStatus { get; private set; }

        public bool IsDeleted { get; set; }

        public bool IsRebootRequired { get; set; }

        public bool IsVaultCertResetNeeded { get; set; }

        public bool IsVSphereCertResetNeeded { get; set; }

        public DateTimeOffset? ScheduledVaultDeletionTime { get; set; }

        public AgentUpgradeStatus UpgradeStatus { get; set; }

        public bool SupportExposeLogOptions { get; set; }

        public bool AdHocUpgradeStarted { get; set; }

        public bool SupportsVmwareAppAwareBackup { get; set; }

        public bool SupportsVmwareRapidVmRecovery { get; set; }

        public bool SupportsVmBackupVerification { get; set; }

        public bool SupportsAccessControls { get; set; }

        public bool SupportsLinuxBareMetalRestore { get; set; }

        public bool SupportDefaultEncryptionPassword { get; set; }

        public bool SupportBackupEntireMachine { get; set; }

        public bool SupportsHyperVGranularRestore { get; set; }

        public bool SupportsHyperVRapidVmRecovery { get; set; }

        public bool SupportsHyperVAppAwareness { get; set; }

        public bool SupportsSimplifiedScheduler { get; set; }

        public bool SupportsRansomwareDetection { get; set; }

        /// <summary>
        /// True when AgentMode equals the name of AgentModeHybridCW1 or of AgentModeAllCW1. String
        /// == is ordinal and case-sensitive, so a differently cased mode string gives false, and so
        /// does a null AgentMode.
        /// </summary>
        public bool HaveHiddenAgentMode
        {
            get { return this.AgentMode == AgentManagementModes.AgentModeHybridCW1.ToString() || this.AgentMode == AgentManagementModes.AgentModeAllCW1.ToString(); }
        }

        /// <summary>
        /// Null when the dto carries no rate, and ToDtoObject writes it back as it is, null
        /// included.
        /// </summary>
        public double? HighestSkippedRate { get; set; }

        public DateTime? LastBackupStatusOfHighestSkippedRate { get; set; }

        /// <summary>
        /// Copies this object's values into the given dto one field at a time and returns nothing.
        /// AgentStatus is not written, because the constructor recomputes it from the counters.
        /// IsDeleted, UpgradeStatus and SupportsSimplifiedScheduler are not written either, so the
        /// dto keeps whatever values it already had for them.
        /// </summary>
        protected void ToDtoObject(BasicAgentInfoDto dto)
        {
            dto.AgentMode = AgentMode;
            dto.AgentPrivateData = AgentPrivateData;
            dto.AgentTimeZone = AgentTimeZone;
            dto.AgentVersion = AgentVersion;
            // Hands the same list instances back to the dto rather than copies.
            dto.AssignedAgentGroupIds = AssignedAgentGroupIds;
            dto.AssignedAgentGroupNames = AssignedAgentGroupNames;
            dto.Availability = Availability;
            dto.BackupsWithErrors = BackupsWithErrors;
            dto.BackupsWithWarnings = BackupsWithWarnings;
            dto.BuildDate = BuildDate;
            dto.CanCrossUncSearch = CanCrossUncSearch;
            dto.CanAutoUpgrade = CanAutoUpgrade;
            dto.CancelledBackups = CancelledBackups;
            dto.CompanyId = CompanyId;
            dto.CompanyName = CompanyName;
            dto.DeferredWithErrors = DeferredWithErrors;
            dto.DeferredWithWarnings = DeferredWithWarnings;
            dto.Description = Description;
            dto.FailedBackups = FailedBackups;
            dto.FullyQualifiedDomainName = FullyQualifiedDomainName;
            dto.Id = Id;
            dto.InstallKitURL = InstallKitURL;
            dto.IPAddress = IPAddress;
            dto.LastPresent = LastPresent;
            dto.LastUpdated = LastUpdated;
            dto.MajorVersion = MajorVersion;
            dto.MinorVersion = MinorVersion;
            dto.MissedBackups = MissedBackups;
            dto.Name = Name;
            dto.NumberOfJobs = NumberOfJobs;
            dto.Online = Online;
            dto.OsMajorVersion = OSMajorVersion;
            dto.OsMinorVersion = OSMinorVersion;
            // OsType is written as the name of its EnumerationValue and OsSuperType as its enum
            // name, not as the raw strings the constructor received.
            dto.OsType = OsType.EnumerationValue.ToString();
            dto.OsSuperType = OsSuperType.ToString();
            dto.OsVersion = OsVersion;
            dto.PatchVersion = PatchVersion;
            dto.BuildVersion = BuildVersion;
            dto.ProcessID = ProcessID;
            dto.RunningAsSystem = RunningAsSystem;
            dto.SingleJobOnly = SingleJobOnly;
            dto.SuccessfulBackups = SuccessfulBackups;
            dto.SuccessfullyDeferredBackups = SuccessfullyDeferredBackups;
            dto.SystemArchitecture = SystemArchitecture;
            dto.SystemName = SystemName;
            dto.TimeZoneOffset = TimeZoneOffset;
            // The constructor never leaves AgentType null but the public setter can, and in that
            // case the dto gets a null type string.
            dto.Type = AgentType != null ? AgentType.OriginalValue : null;
            dto.User = User;
            dto.IsRebootRequired = IsRebootRequired;
            dto.IsVaultCertResetNeeded = IsVaultCertResetNeeded;
            dto.IsVSphereCertResetNeeded = IsVSphereCertResetNeeded;
            dto.SupportReportsJobStatus = SupportReportsJobStatus;
            dto.SupportVmwareIntegratedVcenterManagement = SupportVmwareIntegratedVcenterManagement;
            dto.SupportVmwareSupportVmGranularRestore = SupportVmwareSupportVmGranularRestore;
            dto.SupportVmwareSupportVmdkRestore = SupportVmwareSupportVmdkRestore;
            dto.SupportOracleArchiveLogs = SupportOracleArchiveLogs;
            dto.SupportExposeLogOptions = SupportExposeLogOptions;
            dto.SupportJobRetry = SupportJobRetry;
            dto.ScheduledVaultDeletionTime = ScheduledVaultDeletionTime;
            dto.AdHocUpgradeStarted = AdHocUpgradeStarted;
            dto.SupportsVmwareAppAwareBackup = SupportsVmwareAppAwareBackup;
            dto.SupportsVmwareRapidVmRecovery = SupportsVmwareRapidVmRecovery;
            dto.SupportsVmBackupVerification = SupportsVmBackupVerification;
            dto.SupportsAccessControls = SupportsAccessControls;
            dto.HighestSkippedRate = HighestSkippedRate;
            dto.SupportsLinuxBareMetalRestore = SupportsLinuxBareMetalRestore;
            dto.LastBackupStatusOfHighestSkippedRate = LastBackupStatusOfHighestSkippedRate;
            // Maps back to the dto's SupportsDefaultEncryptionPassword, the reverse of the
            // constructor's mapping despite the different names.
            dto.SupportsDefaultEncryptionPassword = SupportDefaultEncryptionPassword;
            dto.SupportBackupEntireMachine = SupportBackupEntireMachine;

            dto.SupportsHyperVRapidVmRecovery = SupportsHyperVRapidVmRecovery;
            dto.SupportsHyperVGranularRestore = SupportsHyperVGranularRestore;
            dto.SupportsHyperVAppAwareness = SupportsHyperVAppAwareness;
            dto.SupportsRansomwareDetection = SupportsRansomwareDetection;
        }

        /// <summary>
        /// Picks one status from the counters in a fixed order. No jobs gives Unconfigured, even if
        /// other counts are set. Any failed, error, missed or cancelled backup gives Errors. Any
        /// warning, any deferred result, or fewer successful backups than jobs gives Warnings, and
        /// anything else gives OK. For example, 3 jobs with 3 successful gives OK and with 2
        /// successful gives Warnings. With 3 successful plus 1 missed it gives Errors, because the
        /// error test runs before the warning test.
        /// </summary>
        private static AgentStatus DetermineAgentStatus(BasicAgentInfoDto dto)
        {
            AgentStatus status;

            if (dto.NumberOfJobs == 0)
            {
                status = AgentStatus.Unconfigured;
            }
            else if ((dto.FailedBackups > 0) || (dto.BackupsWithErrors > 0) || (dto.MissedBackups > 0) || (dto.CancelledBackups > 0))
            {
                status = AgentStatus.Errors;
            }
            else if ((dto.BackupsWithWarnings > 0) || (dto.SuccessfullyDeferredBackups > 0) || (dto.DeferredWithErrors > 0)
                || (dto.DeferredWithWarnings > 0) || (dto.NumberOfJobs > dto.SuccessfulBackups))
            {
                status = AgentStatus.Warnings;
            }
            else
            {
                status = AgentStatus.OK;
            }

            return status;
        }
    }
}
