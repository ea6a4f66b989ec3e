/*
 * Turns one job-status DTO into a display row in which each enum-like field holds localized text
 * rather than a key. Each converter falls back to an Undefined or Unknown text when the key is
 * null or empty. The trigger decides where the retention name and the backup-options text come
 * from: the schedule entry for a scheduled run, the ad-hoc backup options for an ad-hoc run, and
 * nowhere otherwise, leaving both null. For a run that started offline, the safeset id is taken to
 * be the next one after the last committed safeset.
 */
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Jobs.Processing;
using TalviVel.UI.Shared.Business.Resources;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using System;
using System.Linq;
using BackupType = TalviVel.UI.Shared.Business.Jobs.Processing.BackupType;

namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// Class provides information about the status of job on the one agent.
    /// </summary>
    public class JobStatusReportEntry
    {
        /// <summary>
        /// Put this private field upfront so others can reference it.
        /// </summary>
        private readonly JobTriggerType jobTriggerType;


        /// <summary>
        /// Gets the company id.
        /// </summary>
        public Guid CompanyId { get; internal set; }


        /// <summary>
        /// Gets the name of the company.
        /// </summary>
        public String CompanyName { get; internal set; }

        /// <summary>
        /// Like most properties here, this is set only inside the assembly, in practice by the
        /// constructor.
        /// </summary>
        public String AgentName { get; internal set; }

        /// <summary>
        /// Gets the name of the job.
        /// </summary>
        public String JobName { get; internal set; }

        /// <summary>
        /// Gets the id of the job event.
        /// </summary>
        /// <value>The id of the job event.</value>
        public Guid EventId { get; internal set; }

        /// <summary>
        /// Gets the agent id.
        /// </summary>
        /// <value>The agent id.</value>
        public Guid AgentId { get; internal set; }

        /// <summary>
        /// Gets the job id.
        /// </summary>
        /// <value>The job id.</value>
        public String JobId { get; internal set; }

        /// <summary>
        /// Gets the job event type (job status).
        /// </summary>
        /// <value>The job event type.</value>
        public String EventType { get; internal set; }

        /// <summary>
        /// Gets the type of the job trigger.
        /// </summary>
        /// <value>The type of the job trigger.</value>
        public String JobTrigger { get; internal set; }

        /// <summary>
        /// Copied unchanged from the DTO.
        /// </summary>
        public String LogFile { get; internal set; }

        /// <summary>
        /// Null when the DTO carries no missed-since time.
        /// </summary>
        public Nullable<DateTimeOffset> MissedSinceTime { get; internal set; }

        /// <summary>
        /// Holds the schedule's retention for scheduled runs and the processing retention id for
        /// ad-hoc runs; otherwise null.
        /// </summary>
        public String RetentionName { get; internal set; }

        /// <summary>
        /// Localized summary of the backup options, such as the backup type plus ", " and an extra
        /// flag text; null when the trigger or job type gives no options.
        /// </summary>
        public String Options { get; internal set; }

        public Int64 Errors { get; internal set; }

        public Int64 Warnings { get; internal set; }

        public String OperationType { get; internal set; }

        /// <summary>
        /// Gets the job event start time.
        /// </summary>
        /// <value>The job event start time.</value>
        public DateTimeOffset EventStartTime { get; internal set; }

        /// <summary>
        /// Gets the job event last update time.
        /// </summary>
        /// <value>The job event last update time.</value>
        public DateTimeOffset EventLastUpdateTime { get; internal set; }

        /// <summary>
        /// Not always the DTO value: see the offline case in the constructor.
        /// </summary>
        public Int32 SafesetId { get; internal set; }

        public Int32 ProcessId { get; internal set; }

        public Int64 OriginalSize { get; internal set; }

        public Int64 DeltizedBytesProcessed { get; internal set; }

        public Int64 CompressedBytesProcessed { get; internal set; }

        public Int64 ApproximateBytesDeferred { get; internal set; }

        public String MostRecentEventType { get; internal set; }

        public DateTimeOffset MostRecentEventTime { get; internal set; }

        public Nullable<DateTimeOffset> MostRecentCommittedSafesetTime { get; internal set; }

        public Int32 MostRecentCommittedSafesetId { get; internal set; }

        public bool IsReplicated { get; internal set; }

        /// <summary>
        /// Unlike the other properties, this one has a public setter.
        /// </summary>
        public string RansomwareStatus { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="JobStatusReportEntry"/> class.
        /// </summary>
        /// <param name="jobStatusReportDto">The job status report dto.</param>
        public JobStatusReportEntry(JobStatusReportEntryDto jobStatusReportDto)
        {
            // Ids and names are copied as they are; only the type-like fields below are converted
            // to localized text.
            this.CompanyId = jobStatusReportDto.CompanyId;
            this.CompanyName = jobStatusReportDto.CompanyName;
            this.AgentId = jobStatusReportDto.AgentId;
            this.AgentName = jobStatusReportDto.AgentName;
            this.JobId = jobStatusReportDto.JobId;
            this.JobName = jobStatusReportDto.JobName;
            this.EventId = jobStatusReportDto.EventId;
            this.EventType = GetEventTypeLocalizedText(jobStatusReportDto.EventType);

            // A missing trigger becomes Undefined rather than being parsed. The parsed value is
            // kept in the field because the retention and options logic below compares against it.
            if (!string.IsNullOrEmpty(jobStatusReportDto.JobTrigger))
            {
                this.jobTriggerType = new JobTriggerType(jobStatusReportDto.JobTrigger);
            }
            else
            {
                this.jobTriggerType = JobTriggerType.Undefined;
            }

            this.JobTrigger = this.jobTriggerType.LocalizedText;
            this.LogFile = jobStatusReportDto.LogFile;
            this.MissedSinceTime = jobStatusReportDto.MissedSinceTime;
            this.Errors = jobStatusReportDto.Errors;
            this.Warnings = jobStatusReportDto.Warnings;
            this.OperationType = GetOperationTypeLocalizedText(jobStatusReportDto.OperationType);
            this.EventStartTime = jobStatusReportDto.EventStartTime;
            this.EventLastUpdateTime = jobStatusReportDto.EventLastUpdateTime;

            // A run that started offline has no safeset id of its own yet, so the next expected id
            // is shown: a last committed id of 41 gives 42.
            if (jobStatusReportDto.EventType == JobStatusResults.StartedOffline.ToString())
            {
                this.SafesetId = jobStatusReportDto.MostRecentCommittedSafesetId + 1;
            }
            else
            {
                this.SafesetId = jobStatusReportDto.SafesetId;
            }

            this.ProcessId = jobStatusReportDto.ProcessId;
            this.OriginalSize = jobStatusReportDto.OriginalSize;
            this.DeltizedBytesProcessed = jobStatusReportDto.DeltizedBytesProcessed;
            this.CompressedBytesProcessed = jobStatusReportDto.CompressedBytesProcessed;
            this.ApproximateBytesDeferred = jobStatusReportDto.ApproximateBytesDeferred;
            this.MostRecentEventType = GetMostRecentEventTypeLocalizedText(jobStatusReportDto.MostRecentEventType);
            this.MostRecentEventTime = jobStatusReportDto.MostRecentEventTime;
            this.MostRecentCommittedSafesetTime = jobStatusReportDto.MostRecentCommittedSafesetTime;
            this.MostRecentCommittedSafesetId = jobStatusReportDto.MostRecentCommittedSafesetId;

            // Retention and options are read only when the schedule entry and its options exist,
            // so neither is dereferenced when null.
            if (this.jobTriggerType == JobTriggerType.Scheduled && jobStatusReportDto.ScheduleEntry != null && jobStatusReportDto.ScheduleEntry.options != null)
            {
                this.RetentionName = jobStatusReportDto.ScheduleEntry.options.retention;
                // 25194294 Backup Options column shows blank
                this.Options = GetBackupOptionsLocalizedTextFromScheduleEntry(jobStatusReportDto.JobType, jobStatusReportDto.ScheduleEntry);
            }
            else if (this.jobTriggerType == JobTriggerType.AdHoc && jobStatusReportDto.BackupOptions != null && jobStatusReportDto.BackupOptions.processing != null)
            {
                // The retention is set even when there are no sources, but the options text needs
                // at least one source, because the converter reads sources[0].
                this.RetentionName = jobStatusReportDto.BackupOptions.processing.retentionId;
                if (jobStatusReportDto.BackupOptions.sources != null && jobStatusReportDto.BackupOptions.sources.Any())
                {
                    // 25194294 Backup Options column shows blank
                    this.Options = GetBackupOptionsLocalizedText(jobStatusReportDto.JobType, jobStatusReportDto.BackupOptions);
                }
            }

            // The flag is copied without conversion.
            this.IsReplicated = jobStatusReportDto.IsReplicated;

            // The status is turned into a string and parsed back. RansomwareStatusType maps any
            // name it does not define to UNDEFINED and logs a warning.
            this.RansomwareStatus = GetRansomwareStatusLocalizedText(jobStatusReportDto.RansomwareStatus.ToString());
        }

        #region Enumerated types convertings
        /// <summary>
        /// Null or empty input skips parsing and gives the Undefined text directly.
        /// </summary>
        private static string GetRansomwareStatusLocalizedText(string ransomwareStatus)
        {
            return !String.IsNullOrEmpty(ransomwareStatus) ? new RansomwareStatusType(ransomwareStatus).LocalizedText : RansomwareStatusType.Undefined.LocalizedText;
        }

        /// <summary>
        /// A missing most-recent event gives the Unknown event text.
        /// </summary>
        private static string GetMostRecentEventTypeLocalizedText(string eventType)
        {
            return !String.IsNullOrEmpty(eventType) ? new Processing.EventType(eventType).LocalizedText : Processing.EventType.Unknown.LocalizedText;
        }

        /// <summary>
        /// Same pattern as the other converters: an empty key gives the Undefined operation text.
        /// </summary>
        private static string GetOperationTypeLocalizedText(string operationType)
        {
            return !String.IsNullOrEmpty(operationType) ? new Processing.OperationType(operationType).LocalizedText : Processing.OperationType.Undefined.LocalizedText;
        }


        /// <summary>
        /// Exchange shows the backup type, plus the transaction-logs text when logs are included.
        /// Hyper-V and VMware show the backup type, plus the validate-DB text when
        /// ValidateExchangeDB is set. PostgreSQL shows only the truncate text when truncation is
        /// on. Every other case returns null, so the column stays empty.
        /// </summary>
        private static string GetBackupOptionsLocalizedTextFromScheduleEntry(JobTypeName jobType, bans.ScheduleEntry scheduleEntry)
        {
            string localizedText = null;
            if (jobType == JobTypeName.Exchange)
            {
                localizedText = GetBackupTypeLocalizedText(scheduleEntry.options.backupType);
                if (scheduleEntry.options.IncludeTransactionLogs)
                {
                    localizedText += ", " + JobStatusMessages.TransactionLogs;
                }
            }
            else if (jobType == JobTypeName.BasicHyperV || jobType == JobTypeName.BasicVMWare)
            {
                localizedText = GetBackupTypeLocalizedText(scheduleEntry.options.backupType);
                if (scheduleEntry.options.ValidateExchangeDB)
                {
                    localizedText += ", " + JobStatusMessages.ValidateDB;
                }
            }
            else if (jobType == JobTypeName.PostgreSql && scheduleEntry.options.TruncateSqlLogs)
            {
                localizedText = JobStatusMessages.TruncateSqlLogs;
            }

            return localizedText;
        }

        /// <summary>
        /// Mirrors the schedule-entry version but reads only the first source, so flags set on
        /// later sources are ignored. PostgreSQL checks the volume-image truncate flag. The caller
        /// guarantees at least one source.
        /// </summary>
        private static string GetBackupOptionsLocalizedText(JobTypeName jobType, bans.BackupOptions backupOptions)
        {
            string localizedText = null;
            if (jobType == JobTypeName.Exchange)
            {
                localizedText = GetBackupTypeLocalizedText(backupOptions.sources[0].BackupType);
                if (backupOptions.sources[0].IncludeTransactionLogs)
                {
                    localizedText += ", " + JobStatusMessages.TransactionLogs;
                }
            }
            else if (jobType == JobTypeName.BasicHyperV || jobType == JobTypeName.BasicVMWare)
            {
                localizedText = GetBackupTypeLocalizedText(backupOptions.sources[0].BackupType);
                if (backupOptions.sources[0].ValidateExchangeDB)
                {
                    localizedText += ", " + JobStatusMessages.ValidateDB;
                }
            }
            else if (jobType == JobTypeName.PostgreSql && backupOptions.sources[0].VolumeImage_SQLTruncateLog)
            {
                localizedText = JobStatusMessages.TruncateSqlLogs;
            }

            return localizedText;
        }

        /// <summary>
        /// The two special keys are tested before the generic lookup and get fixed messages. Any
        /// other key is parsed, and an empty key gives Unknown.
        /// </summary>
        private static string GetEventTypeLocalizedText(string eventType)
        {
            if (eventType == Processing.EventType.ScheduleDisabledKey)
            {
                return JobStatusMessages.SCHEDULE_DISABLED;
            }
            else if (eventType == Processing.EventType.OfflineKey)
            {
                return JobStatusMessages.OFFLINE;
            }
            else
                return !String.IsNullOrEmpty(eventType) ? new Processing.EventType(eventType).LocalizedText : Processing.EventType.Unknown.LocalizedText;
        }

        /// <summary>
        /// An empty backup type gives the Undefined text, so the Exchange and VM option strings
        /// start with that text instead of being null.
        /// </summary>
        private static string GetBackupTypeLocalizedText(string backupType)
        {
            return !String.IsNullOrEmpty(backupType) ? new BackupType(backupType).LocalizedText : BackupType.Undefined.LocalizedText;
        }

        #endregion
    }
}
