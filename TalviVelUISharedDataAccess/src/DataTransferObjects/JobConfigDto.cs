/*
 * Holds a backup job's stored configuration, and ToSoapObject builds the agent SOAP JobConfig from
 * it. Scalar fields are copied, string enums are parsed through EnumParser with a fallback value,
 * and nullable flags get defaults. Custom info stored as XML is deserialized into an array. The
 * child DTOs for sources, processing options and encryption each convert themselves, so
 * JobSources, JobProcessingOption and JobEncryption must be non-null before the call.
 */
namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using TalviVel.Shared.AgentAPI.SOAP;
    using TalviVel.Shared.Constants;
    using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
    using TalviVel.UI.Shared.Utility;
    using TalviVel.UI.Shared.Utility.Xml;

    public class JobConfigDto
    {
        public string JobId { get; set; }

        public Guid AgentId { get; set; }

        public string ComputerName { get; set; }

        public string Description { get; set; }

        public string Name { get; set; }

        public bool IsNative { get; set; }

        public string JobType { get; set; }

        public Guid? VaultComputerId { get; set; }

        public int JobSurrogateId { get; set; }

        public string CustomInfo { get; set; }

        public bool? Applicationawareness { get; set; }

        public bool? BypassSatellite { get; set; }

        public int? VaultRegistrationId { get; set; }

        public string VaultName { get; set; }

        public bool? Log_CreateLog { get; set; }

        public string Log_Format { get; set; }

        public string Log_Level { get; set; }

        public short? Log_MaxCopies { get; set; }

        public bool? Log_PurgeExpiredOnly { get; set; }

        public int? ParentJobSurrogateId { get; set; }

        public bool IsDeleted { get; set; }

        public DateTime? DeletionDate { get; set; }

        public DateTime? LastUpdatedOn { get; set; }

        public bool ForceExpiry { get; set; }

        public string Signature { get; set; }

        public string SqlVolumes { get; set; }

        public bool IsCustomJob { get; set; }

        public bool EnableSqlApplicationAwareness { get; set; }

        public List<JobSourceDto> JobSources { get; set; }

        public JobProcessingOptionDto JobProcessingOption { get; set; }

        public JobEncryptionDto JobEncryption { get; set; }

        public bool DeleteOracleArchiveLogs { get; set; }

        public int NumberOfDaysToKeepArchivedOracleLogs { get; set; }

        public int NumberOfRetries { get; set; }

        public int DelayBeforeRetry { get; set; }

        public bool EnableVMApplicationAwareness { get; set; }

        public bool EnableRansomwareDetection { get; set; }

        public bool EnableBackupVerification { get; set; }

        /// <summary>
        /// Steps run in a fixed order, and a later assignment to the same SOAP property replaces an
        /// earlier one.
        /// </summary>
        public JobConfig ToSoapObject()
        {
            var jobConfig = new JobConfig();
            jobConfig.jobId = this.JobId;
            jobConfig.computerName = this.ComputerName;
            jobConfig.description = this.Description;
            jobConfig.name = this.Name;
            jobConfig.nativeJob = this.IsNative;
            // The typed Type is parsed first, with JOB_TYPE_UNKNOWN as the fallback, and the
            // string type is then taken from it. An unrecognized stored name is therefore sent as
            // the fallback's name and not as the raw text.
            jobConfig.Type = EnumParser.Parse(this.JobType, JobTypeName.JOB_TYPE_UNKNOWN);
            jobConfig.type = jobConfig.Type.ToString();
            // A null VaultComputerId becomes an empty string, because ToString on an empty
            // Nullable<Guid> returns an empty string.
            jobConfig.vaultComputerId = this.VaultComputerId.ToString();

            // Empty or null CustomInfo leaves customInfo unset. Otherwise the XML is deserialized
            // with the customInfoTemp name passed to XmlHelper, and a null result from the helper
            // also leaves a null array.
            if (!string.IsNullOrEmpty(this.CustomInfo))
            {
                var customInfos = XmlHelper.DeserializeArrayOf<CustomObject>("customInfoTemp", this.CustomInfo);
                jobConfig.customInfo = customInfos?.ToArray();
            }

            // When either flag is missing, it becomes false here.
            jobConfig.BypassSatellite = this.BypassSatellite.HasValue ? this.BypassSatellite.Value : false;
            jobConfig.ApplicationAwareness = this.Applicationawareness.HasValue ? this.Applicationawareness.Value : false;
            // An empty signature leaves the SOAP field at its default instead of sending an empty
            // string.
            if (!string.IsNullOrEmpty(this.Signature))
            {
                jobConfig.signature = this.Signature;
            }

            // When log options are unset, the defaults are: create a log, keep a maximum of 0
            // copies, and purge only expired copies. Format and level are sent as enum names, with
            // NONE and OFF as the fallbacks. For example, a null Log_Level and a null
            // Log_CreateLog give a level of "OFF" and a createLog of true.
            var logSettings = new JobLogSettings
            {
                createLog = this.Log_CreateLog.HasValue ? this.Log_CreateLog.Value : true,
                format = EnumParser.Parse(this.Log_Format, JobLogFormat.NONE).ToString(),
                level = EnumParser.Parse(this.Log_Level, JobLogLevel.OFF).ToString(),
                maxLogCopies = this.Log_MaxCopies.HasValue ? this.Log_MaxCopies.Value : 0,
                purgeExpiredOnly = this.Log_PurgeExpiredOnly.HasValue ? this.Log_PurgeExpiredOnly.Value : true
            };

            jobConfig.log = logSettings;

            // Each source is converted and appended through AddJobSource in list order. An empty
            // list adds nothing, and a null list throws NullReferenceException.
            this.JobSources.ForEach(jobSource => jobConfig.AddJobSource(jobSource.ToJobSourceSoapObject()));

            jobConfig.processing = this.JobProcessingOption.ToJobProcessingOptionSoapObject();
            jobConfig.encryption = this.JobEncryption.ToJobEncryptionSoapObject();
            jobConfig.SqlVolumes = this.SqlVolumes;
            jobConfig.EnableSqlApplicationAwareness = this.EnableSqlApplicationAwareness;
            // This overwrites the ApplicationAwareness value set earlier from
            // Applicationawareness, so the final value comes from EnableVMApplicationAwareness.
            jobConfig.ApplicationAwareness = this.EnableVMApplicationAwareness;
            jobConfig.DeleteOracleArchiveLogs = this.DeleteOracleArchiveLogs;
            jobConfig.NumberOfDaysToKeepArchivedOracleLogs = this.NumberOfDaysToKeepArchivedOracleLogs;
            jobConfig.NumberOfRetries = this.NumberOfRetries;
            jobConfig.DelayBeforeRetry = this.DelayBeforeRetry;
            // Only the enabled flag of the ransomware parameters is set.
            jobConfig.ransomwareDetectionParameters = new RansomwareDetectionParameters
                                                          {
                                                              ransomwaredetectionenabled =
                                                                  this.EnableRansomwareDetection
                                                          };
            jobConfig.verifyBackupEnabled = this.EnableBackupVerification;
            return jobConfig;
        }
    }
}
