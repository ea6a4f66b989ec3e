/*
 * Flat property bag describing one agent: identity and company, operating system and agent version
 * details, backup result counts, host details and capability flags. It holds no logic of its own.
 * Every member is a public get/set auto-property, so callers populate it one property at a time
 * after the parameterless constructor.
 */
namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    using System;
    using System.Collections.Generic;

    public class BasicAgentInfoDto
    {
        /// <summary>
        /// Leaves every property at its default. Strings and the two group lists are null, counts
        /// are zero, flags are false, nullable values are null, and DateTime values are
        /// DateTime.MinValue.
        /// </summary>
        public BasicAgentInfoDto()
        {
        }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public Guid CompanyId { get; set; }

        public string CompanyName { get; set; }

        public string Description { get; set; }

        public string Type { get; set; }

        public string OsType { get; set; }

        public string OsSuperType { get; set; }

        public string OsVersion { get; set; }

        public string AgentVersion { get; set; }

        public bool Online { get; set; }

        public int NumberOfJobs { get; set; }

        public string AgentMode { get; set; }

        /// <summary>
        /// The backup result counters below are independent integers. Nothing here keeps them
        /// non-negative or makes them add up to a total.
        /// </summary>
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

        /// <summary>
        /// The four version parts are stored apart from the AgentVersion string. They are neither
        /// derived from it nor checked against it.
        /// </summary>
        public int MajorVersion { get; set; }

        public int MinorVersion { get; set; }

        public int PatchVersion { get; set; }

        public int BuildVersion { get; set; }

        public bool SingleJobOnly { get; set; }

        public string InstallKitURL { get; set; }

        public string AgentTimeZone { get; set; }

        public string SystemName { get; set; }

        /// <summary>
        /// The OS version parts are short, unlike the int agent version parts above.
        /// </summary>
        public short OsMajorVersion { get; set; }

        public short OsMinorVersion { get; set; }

        /// <summary>
        /// BuildDate is a string, not a DateTime, so no date parsing or validation happens here.
        /// </summary>
        public string BuildDate { get; set; }

        public int ProcessID { get; set; }

        public bool RunningAsSystem { get; set; }

        public string FullyQualifiedDomainName { get; set; }

        public string IPAddress { get; set; }

        public string User { get; set; }

        public string SystemArchitecture { get; set; }

        public string TimeZoneOffset { get; set; }

        public bool CanCrossUncSearch { get; set; }

        public bool CanAutoUpgrade { get; set; }

        public string AgentPrivateData { get; set; }

        /// <summary>
        /// The id list and the name list are separate. Nothing here keeps them the same length or
        /// in the same order.
        /// </summary>
        public List<Guid> AssignedAgentGroupIds { get; set; }

        public List<string> AssignedAgentGroupNames { get; set; }

        public string Signature { get; set; }

        public DateTime LastUpdated { get; set; }

        public bool IsDeleted { get; set; }

        public bool IsRebootRequired { get; set; }

        public bool IsVaultCertResetNeeded { get; set; }

        public bool IsVSphereCertResetNeeded { get; set; }

        /// <summary>
        /// Each Support or Supports flag in this block starts false until a caller sets it.
        /// </summary>
        public bool SupportReportsJobStatus { get; set; }

        public bool SupportVmwareSupportVmGranularRestore { get; set; }

        public bool SupportVmwareIntegratedVcenterManagement { get; set; }

        public bool SupportVmwareSupportVmdkRestore { get; set; }

        public bool SupportOracleArchiveLogs { get; set; }

        public bool SupportJobRetry { get; set; }

        /// <summary>
        /// Nullable, so the absence of a scheduled time is distinct from any real time.
        /// DateTimeOffset keeps the UTC offset together with the time.
        /// </summary>
        public DateTimeOffset? ScheduledVaultDeletionTime { get; set; }

        public string UpgradeStatus { get; set; }

        public bool AdHocUpgradeStarted { get; set; }

        public bool SupportExposeLogOptions { get; set; }

        public bool SupportsVmwareAppAwareBackup { get; set; }

        public bool SupportsVmwareRapidVmRecovery { get; set; }

        public bool SupportsVmBackupVerification { get; set; }

        public bool SupportsAccessControls { get; set; }

        /// <summary>
        /// This value and LastBackupStatusOfHighestSkippedRate are nullable, so they can be absent
        /// rather than zero or DateTime.MinValue.
        /// </summary>
        public double? HighestSkippedRate { get; set; }

        public bool SupportsLinuxBareMetalRestore { get; set; }

        public DateTime? LastBackupStatusOfHighestSkippedRate { get; set; }

        public bool SupportsDefaultEncryptionPassword { get; set; }

        public bool SupportBackupEntireMachine { get; set; }

        public bool SupportsHyperVGranularRestore { get; set; }

        public bool SupportsHyperVAppAwareness { get; set; }

        public bool SupportsHyperVRapidVmRecovery { get; set; }

        public bool SupportsSimplifiedScheduler { get; set; }

        public bool SupportsRansomwareDetection { get; set; }
    }
}
