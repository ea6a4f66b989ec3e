/*
 * Turns a job's last-run status, received either as an agent SOAP record or as a database DTO,
 * into a result, date and message for the UI. The two data constructors copy size, counts and
 * date, then hand the raw result to SetResult, which may replace it with OVERDUE, UNKNOWN,
 * SCHEDULED_FOR_DELETION, an error or warning variant, or a deferred variant. The private
 * constructor and its two factories skip SetResult and store the given result as is. StatusMessage
 * fetches a resource string through GetDisplayString, keyed by type and result, then adds the date
 * or the error and warning counts for some results. Load fetches the SOAP record through an agent.
 */
namespace TalviVel.UI.Shared.Business.Jobs
{
    using System;
    using System.Linq;

    using TalviVel.Shared.AgentAPI.SOAP;
    using TalviVel.UI.Shared.Business.Common;
    using TalviVel.UI.Shared.Business.Resources;
    using TalviVel.UI.Shared.DataAccess;
    using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
    using TalviVel.UI.Shared.Utility;

    [Serializable]
    public class JobStatus : BusinessObject
    {
        #region Private consts
        /// <summary>
        /// Whole days since the last attempt at which a result turns OVERDUE. IsOverdue compares
        /// TimeSpan.Days, so 6 days 23 hours is not overdue and 7 days 0 hours is.
        /// </summary>
        private const int MAX_DAYS_BEFORE_BACKUP_OVERDUE = 7;
        #endregion

        #region Enums
        /// <summary>
        /// Member names matter: GetDisplayString builds resource keys from ToString of the type and
        /// the result, and both data constructors parse result strings by name.
        /// </summary>
        public enum JobStatusResult
        {
            COMPLETED,
            FAILED,
            CANCELLED,
            INCOMPLETE,
            NEVER_RUN,
            COMPLETED_WITH_ERRORS,
            COMPLETED_WITH_WARNINGS,
            OVERDUE,
            UNDEFINED,
            FAILED_LOAD,
            DEFERRED,
            DEFERRED_WITH_ERRORS,
            DEFERRED_WITH_WARNINGS,
            NO_FILES,
            LICENSE_LIMIT,
            UNKNOWN,
            IN_PROGRESS,
            MISSED,
            SCHEDULED_FOR_DELETION,
            SKIPPED
        }

        /// <summary>
        /// BACKUP is the only type whose deferred-with-errors or deferred-with-warnings results get
        /// counts appended in StatusMessage. RESTORE gets its own message grouping in
        /// GetDisplayString and a date in StatusMessage.
        /// </summary>
        public enum JobStatusType
        {
            UNDEFINED,
            BACKUP,
            RESTORE,
            MOUNT,
            RVMR_MOUNT
        }

        public enum RansomwareDetectedStatus
        {
            UNDEFINED,
            RANSOMWARE_DETECTED,
            RANSOMWARE_NOT_DETECTED,
            RANSOMWARE_DETECTION_DISABLED,
            RANSOMWARE_DETECTION_ERROR,
            RANSOMWARE_DETECTION_NOT_RUN
        }
        #endregion

        /// <summary>
        /// Builds the status from an agent SOAP record. A null record or job id, an empty job id,
        /// or a negative size, error count or warning count is rejected before any property is set.
        /// No deletion time is passed to SetResult, so this path never forces
        /// SCHEDULED_FOR_DELETION from a deletion time.
        /// </summary>
        internal JobStatus(TalviVel.Shared.AgentAPI.SOAP.JobStatus jobStatus)
        {
            if (jobStatus == null)
            {
                throw new ArgumentNullException("jobStatus cannot be null");
            }

            if (jobStatus.jobId == null)
            {
                throw new ArgumentNullException("jobStatus.jobId cannot be null");
            }

            if (jobStatus.jobId == string.Empty)
            {
                throw new ArgumentException("jobStatus.jobId cannot be emtpy");
            }

            if (jobStatus.originalSize < 0)
            {
                throw new ArgumentOutOfRangeException("jobStatus.originalSize cannot be less than 0");
            }

            if (jobStatus.errors < 0)
            {
                throw new ArgumentOutOfRangeException("jobStatus.errors cannot be less than 0");
            }

            if (jobStatus.warnings < 0)
            {
                throw new ArgumentOutOfRangeException("jobStatus.warnings cannot be less than 0");
            }

            this.JobReference = new JobReference(jobStatus.jobId);
            this.OriginalSize = new FileSize(jobStatus.originalSize);
            this.OriginalSizeSpecified = jobStatus.originalSizeSpecified;
            this.Errors = jobStatus.errors;
            this.Warnings = jobStatus.warnings;
            this.LogFile = jobStatus.logFile; 
            this.Type = EnumParser.Parse<JobStatusType>(jobStatus.type);
            var agentDateTime = new AgentDateTime(jobStatus.dateTime);
            this.NullableDateTime = agentDateTime.NullableDateTime;
            var originalResult = EnumParser.Parse<JobStatusResult>(jobStatus.result, JobStatusResult.UNDEFINED);
            var ransomwareDetected = jobStatus.RansomwareDetected;
            
            // The agent's ransomware value is converted by name: its ToString output is parsed
            // into the DTO's RansomwareStatus enum, so the two enums must share member names.
            // UNDEFINED is supplied above as the default when the result string is parsed.
            SetResult(originalResult, this.NullableDateTime, this.Errors, this.Warnings, jobStatus.Deferred, EnumParser.Parse<JobInfoDto.RansomwareStatus>(ransomwareDetected.ToString()));
        }

        /// <summary>
        /// Builds the status from a database job record. Counts default to 0 when there is no
        /// last-backup record, and the size is always marked as specified. The date always has a
        /// value on this path, so SetResult never turns a result into UNKNOWN here.
        /// </summary>
        internal JobStatus(JobReference jobReference, JobInfoDto jobInfoDto)
        {
            this.JobReference = jobReference;
            this.Type = EnumParser.Parse(jobInfoDto.StatusType, JobStatusType.UNDEFINED);

            this.OriginalSize = new FileSize(jobInfoDto.OriginalSize);
            this.OriginalSizeSpecified = true;
            this.LogFile = jobInfoDto.LogFile;


            // Falls back to the job's creation time when there is no last-backup record or its
            // time is DateTime.MinValue. For a job created 10 days ago with no backup, IsOverdue
            // then sees 10 elapsed days, unless the result is NEVER_RUN.
            DateTime lastAttemptedBackupTime = jobInfoDto.JobLastBackupDto != null && jobInfoDto.JobLastBackupDto.latestBackupTime != DateTime.MinValue
                                                   ? jobInfoDto.JobLastBackupDto.latestBackupTime
                                                   : jobInfoDto.CreatedDateTime;

            this.Errors = jobInfoDto.JobLastBackupDto != null ? jobInfoDto.JobLastBackupDto.lastErrorNumber : 0;
            this.Warnings = jobInfoDto.JobLastBackupDto != null ? jobInfoDto.JobLastBackupDto.lastWarningNumber : 0;            
            this.NullableDateTime = lastAttemptedBackupTime;
            var originalResult = EnumParser.Parse<JobStatusResult>(jobInfoDto.LastStatus, JobStatusResult.UNDEFINED);
            // Only this constructor passes a vault deletion time, which lets SetResult return
            // SCHEDULED_FOR_DELETION ahead of every other rule.
            this.SetResult(originalResult, this.NullableDateTime, this.Errors, this.Warnings, jobInfoDto.IsDeferred, jobInfoDto.RansomwareStatusId, jobInfoDto.ScheduledVaultDeletionTime);
        }

        /// <summary>
        /// Stores the result directly without SetResult, so no overdue, count or deferred
        /// adjustment is made. Size and counts are zero and the log file stays null.
        /// </summary>
        private JobStatus(JobReference jobReference, JobStatusType type, JobStatusResult result, DateTime dateTime)
        {
            this.JobReference = jobReference;
            this.Type = type;
            this.Result = result;
            this.NullableDateTime = dateTime;
            this.OriginalSize = new FileSize(0);
        }

        #region Static members
        /// <summary>
        /// UNDEFINED type and result with DateTime.MinValue, so StatusMessage looks up the key
        /// UNDEFINED_UNDEFINED.
        /// </summary>
        internal static JobStatus CreateJobStatusForCustomJob(JobReference jobReference)
        {
            return new JobStatus(jobReference, JobStatusType.UNDEFINED, JobStatusResult.UNDEFINED, DateTime.MinValue);
        }

        /// <summary>
        /// NEVER_RUN with DateTime.MinValue as the date, matching what SetResult stores for a
        /// NEVER_RUN result.
        /// </summary>
        internal static JobStatus CreateNeverRunJobStatus(JobReference jobReference, JobStatusType jobStatusType)
        {
            return new JobStatus(jobReference, jobStatusType, JobStatusResult.NEVER_RUN, DateTime.MinValue);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Job type
        /// </summary>
        public JobStatusType Type { get; private set; }

        /// <summary>
        /// Job reference
        /// </summary>
        public JobReference JobReference { get; private set; }

        /// <summary>
        /// Job result from DB
        /// </summary>
        public JobStatusResult Result { get; private set; }

        /// <summary>
        /// Last time a job was attempted
        /// </summary>
        public DateTime? NullableDateTime { get; private set; }

        /// <summary>
        /// Last time a job was attempted
        /// </summary>
        public DateTime DateTime
        {
            // Returns DateTime.MinValue when no date is set, so StatusMessage can format the date
            // without a null check.
            get
            {
                if (this.NullableDateTime != null)
                {
                    return (DateTime)this.NullableDateTime;
                }
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Original size
        /// </summary>
        public FileSize OriginalSize { get; private set; }

        /// <summary>
        /// Original size specified?
        /// </summary>
        public bool OriginalSizeSpecified { get; private set; }

        /// <summary>
        /// Number of errors
        /// </summary>
        public int Errors { get; private set; }

        /// <summary>
        /// Number of warnings
        /// </summary>
        public int Warnings { get; private set; }

        /// <summary>
        /// Log file location
        /// </summary>
        public string LogFile { get; private set; }

        /// <summary>
        /// Status Message that need to be show in UI for display.
        /// </summary>
        public string StatusMessage
        {
            // Starts from the resource text for this type and result. For restores that completed
            // or were cancelled, that text is used as a format string that receives the local-time
            // date. Results with errors or warnings, and backup results deferred with errors or
            // warnings, are then wrapped in Messages.JobStatusWithCounts. Example: a BACKUP with
            // COMPLETED_WITH_WARNINGS, 0 errors and 3 warnings formats that pattern with its
            // message, 0 and 3.
            get
            {
                var message = GetDisplayString();

                if (this.Type == JobStatusType.RESTORE)
                {
                    if (this.Result == JobStatusResult.CANCELLED || this.Result == JobStatusResult.COMPLETED ||
                        this.Result == JobStatusResult.COMPLETED_WITH_ERRORS || this.Result == JobStatusResult.COMPLETED_WITH_WARNINGS)
                    {
                        // ToLocalTime converts from UTC when the stored Kind is Utc or
                        // Unspecified. The resource text needs a {0} placeholder for the date to
                        // appear.
                        message = string.Format(message, this.DateTime.ToLocalTime());
                    }
                }

                if (this.Result == JobStatusResult.COMPLETED_WITH_ERRORS || this.Result == JobStatusResult.COMPLETED_WITH_WARNINGS ||
                    (this.Type == JobStatusType.BACKUP && (this.Result == JobStatusResult.DEFERRED_WITH_ERRORS || this.Result == JobStatusResult.DEFERRED_WITH_WARNINGS)))
                {
                    // add errors count and warning count at the end
                    message = string.Format(Messages.JobStatusWithCounts, message, this.Errors, this.Warnings);
                }

                return message;
            }
        }


        #endregion

        #region Methods
        /// <summary>
        /// Display status 
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Diagnostic text. The date part is empty when no date is set, and the size part is
            // empty when OriginalSize is null.
            return "JobReference=" + this.JobReference +
                   ", Type=" + this.Type +
                   ", Result=" + this.Result +
                   ", DateTime=" + (!this.NullableDateTime.HasValue ? string.Empty : this.DateTime.ToLongDateString() + " " + this.DateTime.ToLongTimeString()) +
                   ", OriginalSize=" + (this.OriginalSize == null ? string.Empty : this.OriginalSize.OriginalSize.ToString()) +
                   ", OriginalSizeSpecified=" + this.OriginalSizeSpecified +
                   ", Errors=" + this.Errors +
                   ", Warnings=" + this.Warnings +
                   ", LogFile=" + this.LogFile;
        }

        /// <summary>
        /// Get the display status string from resource file based on job type and result
        /// </summary>
        /// <returns></returns>
        private string GetDisplayString()
        {
            // Restore results with no restore-specific meaning, DEFERRED through UNKNOWN in this
            // list, all share one generic restore message.
            if (this.Type == JobStatusType.RESTORE)
            {
                if (this.Result == JobStatusResult.DEFERRED ||
                    this.Result == JobStatusResult.DEFERRED_WITH_ERRORS ||
                    this.Result == JobStatusResult.DEFERRED_WITH_WARNINGS ||
                    this.Result == JobStatusResult.INCOMPLETE ||
                    this.Result == JobStatusResult.LICENSE_LIMIT ||
                    this.Result == JobStatusResult.NEVER_RUN ||
                    this.Result == JobStatusResult.OVERDUE ||
                    this.Result == JobStatusResult.UNKNOWN)
                {
                    return JobStatusMessages.RESTORE_Unknown_Status;
                }
            }

            // Return SCHEDULED_FOR_DELETION for a job scheduled for deletion
            if (this.Result == JobStatusResult.SCHEDULED_FOR_DELETION)
            {
                return JobStatusMessages.SCHEDULED_FOR_DELETION;
            }

            // Note: This format needs to be "Type_Result" to work correctly with the resource file
            string format = string.Format("{0}_{1}", this.Type, this.Result);

            // Key example: BACKUP with OVERDUE gives BACKUP_OVERDUE. ResourceManager.GetString
            // returns null when the resource file has no such key, and that null is passed on to
            // the caller.
            var message = JobStatusMessages.ResourceManager.GetString(format);

            return message;
        }

        /// <summary>
        /// Fetches the status over SOAP and sends the type as its enum name. It throws
        /// NotSupportedException when the agent reports it cannot load job status, and returns null
        /// when the agent returns no record. Otherwise the SOAP constructor's validation applies.
        /// </summary>
        internal static JobStatus Load(IAgentAccess agentAccess, JobReference jobReference, JobStatusType type)
        {
            if (!agentAccess.CanLoadJobStatus)
            {
                throw new NotSupportedException("Loading job status from this agent is not yet supported.");
            }

            var soapObject = agentAccess.LoadJobStatus(jobReference.JobId, type.ToString());

            return soapObject == null ? null : new JobStatus(soapObject);
        }

        /// <summary>
        /// Rules in order: the raw result is the starting value. NEVER_RUN forces the date to
        /// DateTime.MinValue and skips every later rule except deletion. A deletion time overrides
        /// everything. A missing date gives UNKNOWN, and an overdue date gives OVERDUE. A completed
        /// result is upgraded to its error or warning variant from the counts, then to its deferred
        /// variant. Any other result, such as FAILED, is left as given. Example: COMPLETED with 0
        /// errors, 2 warnings, deferred and a last run 1 day ago becomes COMPLETED_WITH_WARNINGS,
        /// then DEFERRED_WITH_WARNINGS.
        /// </summary>
        private void SetResult(
            JobStatusResult originalResult,
            DateTime? lastAttemptedBackupTime,
            int numberOfErrors,
            int numberOfWarnings,
            bool deferred,
            JobInfoDto.RansomwareStatus ransomwareStatusId,
            DateTimeOffset? scheduledVaultDeletionTime = null)
        {
            // Detected ransomware counts as an error even with zero reported errors. That both
            // blocks OVERDUE and gives COMPLETED_WITH_ERRORS.
            var errorOccurred = numberOfErrors > 0 || ransomwareStatusId == JobInfoDto.RansomwareStatus.RANSOMWARE_DETECTED;
            var warningOccurred = numberOfWarnings > 0;

            this.Result = originalResult;

            if (originalResult == JobStatusResult.NEVER_RUN)
            {
                // NEVER_RUN stores DateTime.MinValue as the date, whatever date the caller passed.
                this.NullableDateTime = DateTime.MinValue;
            }

            // Checked before the overdue and completion rules, so a job scheduled for deletion
            // shows that result even when it is also overdue or failed.
            if (IsJobScheduledForDeletion(scheduledVaultDeletionTime))
            {
                this.Result = JobStatusResult.SCHEDULED_FOR_DELETION;
                return;
            }
            


            if (originalResult != JobStatusResult.NEVER_RUN)
            {
                if (lastAttemptedBackupTime.HasValue)
                {
                    if (IsOverdue(originalResult, lastAttemptedBackupTime.Value, errorOccurred))
                    {
                        this.Result = JobStatusResult.OVERDUE;
                    }
                    else if (IsCompleted(originalResult))
                    {
                        // Errors win over warnings: COMPLETED_WITH_WARNINGS with 1 error becomes
                        // COMPLETED_WITH_ERRORS. A plain COMPLETED with 0 errors and 0 warnings
                        // stays COMPLETED.
                        if (errorOccurred || originalResult == JobStatusResult.COMPLETED_WITH_ERRORS)
                        {
                            this.Result = JobStatusResult.COMPLETED_WITH_ERRORS;
                        }
                        else if (warningOccurred || originalResult == JobStatusResult.COMPLETED_WITH_WARNINGS)
                        {
                            this.Result = JobStatusResult.COMPLETED_WITH_WARNINGS;
                        }

                        // Runs after the error and warning upgrade so that the deferred variant
                        // keeps that distinction.
                        this.Result = this.UpdateResultIfDeferred(this.Result, deferred);
                    }
                }
                else
                {
                    // Reached only when the result is not NEVER_RUN and no date is known.
                    this.Result = JobStatusResult.UNKNOWN;
                }
            }
        }

        private static bool IsJobScheduledForDeletion(DateTimeOffset? scheduledVaultDeletionTime)
        {
            return scheduledVaultDeletionTime != null;
        }

        // Job is overdue when it last ran 7 or more days ago
        private static bool IsOverdue(JobStatusResult originalResult, DateTime lastAttemptedBackupTime, bool errorOccurred)
        {
            // Elapsed time is measured against UtcNow, so the stored time is expected in UTC.
            var elapsedTime = DateTime.UtcNow.Subtract(lastAttemptedBackupTime);

            // IN_PROGRESS is never overdue. An error or detected ransomware keeps every result
            // except CANCELLED from becoming overdue. So a FAILED run with errors 9 days ago stays
            // FAILED, while a cancelled run with errors turns OVERDUE.
            return originalResult != JobStatusResult.IN_PROGRESS && elapsedTime.Days >= MAX_DAYS_BEFORE_BACKUP_OVERDUE &&
                   (originalResult == JobStatusResult.CANCELLED || !errorOccurred);
        }

        /// <summary>
        /// Maps each completed variant to its deferred counterpart when the job was deferred. Any
        /// other result, and every result when not deferred, comes back unchanged.
        /// </summary>
        private JobStatusResult UpdateResultIfDeferred(JobStatusResult originalStatusResult, bool isDeferred)
        {
            var result = originalStatusResult;

            if (isDeferred)
            {
                switch (result)
                {
                    case JobStatusResult.COMPLETED:
                        result = JobStatusResult.DEFERRED;
                        break;
                    case JobStatusResult.COMPLETED_WITH_ERRORS:
                        result = JobStatusResult.DEFERRED_WITH_ERRORS;
                        break;
                    case JobStatusResult.COMPLETED_WITH_WARNINGS:
                        result = JobStatusResult.DEFERRED_WITH_WARNINGS;
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// These three completed variants are the only results SetResult upgrades from the counts
        /// and the deferred flag.
        /// </summary>
        private static bool IsCompleted(JobStatusResult originalResult)
        {
            return originalResult == JobStatusResult.COMPLETED || originalResult == JobStatusResult.COMPLETED_WITH_ERRORS || originalResult == JobStatusResult.COMPLETED_WITH_WARNINGS;
        }
        #endregion
    }
}
