/*
 * Turns a job event reported by the agent, a bans.JobEvent, into a record whose properties have
 * private setters, with parsed Guids, times and XML fragments. The internal constructor first
 * checks the required parts, then copies and converts each field. It throws ArgumentNullException
 * or ArgumentException when the event or its time fields are missing or cannot be parsed.
 * SetJobEventStatus may replace a completed status with a failure or error status, based on the
 * error and warning counts and the ransomware result. ValidateJobEvent is called separately after
 * construction and only logs warnings about inconsistent values.
 */
namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    using System;
    using System.Xml.Linq;
    using TalviVel.Shared.AgentAPI.SOAP;
    using TalviVel.Shared.Constants;
    using TalviVel.UI.Shared.Logging;
    using TalviVel.UI.Shared.Utility.Xml;

    /// <summary>
    ///     Job Event as informed by the agent.
    /// </summary>
    /// <remarks>DTO are not expected to have behaviour however to ensure integrity of construction, accessors for properties with backing fields are decorated with internal constructor</remarks>
    public class JobEventDto
    {
        /// <summary>
        /// The source event is kept so that ValidateJobEvent and the constructor's error messages
        /// can quote its raw DateTime string.
        /// </summary>
        private bans.JobEvent jobEvent;

        #region Public Properties

        public Guid Id { get; private set; }

        public Guid AgentId { get; private set; }

        public string JobId { get; private set; }

        public string EventType { get; private set; }

        public string JobTrigger { get; private set; }

        public string LogFile { get; private set; }

        public DateTimeOffset? MissedSinceTime { get; private set; }

        public XElement ScheduleEntry { get; private set; }

        public long Errors { get; private set; }

        public long Warnings { get; private set; }

        public string OperationType { get; private set; }

        public DateTimeOffset EventStartTime { get; private set; }

        public DateTimeOffset EventLastUpdateTime { get; private set; }

        public int SafesetId { get; private set; }

        public int ProcessId { get; private set; }

        public long OriginalSize { get; private set; }

        public long DeltizedBytesProcessed { get; private set; }

        public long CompressedBytesProcessed { get; private set; }

        public long ApproximateBytesDeferred { get; private set; }

        public XElement BackupOptions { get; private set; }

        /// <summary>
        /// Gets the type of the job.
        /// </summary>
        /// <value>
        /// The type of the job.
        /// </value>
        public string JobType { get; private set; }

        /// <summary>
        ///  Gets the Ransomware Status of the job.
        /// </summary>
        /// <value>
        /// The attribute value for Job Status.
        /// </value>
        public RansomwareStatus RansomwareStatusAttribute { get; private set; }

        #endregion

        internal JobEventDto(
            bans.JobEvent jobEvent)
        {
            if (jobEvent == null)
            {
                throw new ArgumentNullException(nameof(jobEvent));
            }

            if (jobEvent.DateTime == null)
            {
                throw new ArgumentNullException("jobEvent.DateTime");
            }

            // Only a missed event must carry MissedSinceTime. Any other status may omit it.
            if ((jobEvent.eventJobStatus == JobStatusResults.JOB_STATUS_EVENT_MISSED.ToString())
                && (jobEvent.MissedSinceTime == null))
            {
                throw new ArgumentNullException("jobEvent.MissedSince");
            }

            this.jobEvent = jobEvent;
            // eventGuid and agentId must be Guid strings. new Guid throws FormatException for bad
            // text and ArgumentNullException for null. Id, AgentId and JobId are set before the
            // time parsing, so the error messages below can include them.
            this.Id = new Guid(jobEvent.eventGuid);
            this.AgentId = new Guid(jobEvent.agentId);
            this.JobId = jobEvent.jobId;
            this.RansomwareStatusAttribute = EnumConverter(jobEvent.RansomwareStatusAttribute);
            // After this call, EventType can differ from eventJobStatus. Only completed events are
            // remapped.
            this.SetJobEventStatus(jobEvent);
            this.JobTrigger = jobEvent.jobTrigger;
            this.LogFile = jobEvent.logFile;

            DateTimeOffset startAndLastUpdateTime;

            // This tests the raw eventJobStatus, not EventType. The two are equal for missed
            // events, because only the completed status is ever changed.
            if (jobEvent.eventJobStatus == JobStatusResults.JOB_STATUS_EVENT_MISSED.ToString())
            {
                DateTimeOffset missedSinceTime;
                // The text is parsed with the current culture. If parsing fails, the constructor
                // throws ArgumentException with MissedSinceTime as the parameter name.
                if (DateTimeOffset.TryParse(jobEvent.MissedSinceTime.dateTime, out missedSinceTime))
                {
                    this.MissedSinceTime = missedSinceTime;
                }
                else
                {
                    var errorMessage =
                        $"Invalid MissedSinceTime in JobEvent is for event with Id: {this.Id} for job: {this.JobId} on agent: {this.AgentId} at time: {this.jobEvent.DateTime.dateTime}";
                    throw new ArgumentException(errorMessage, nameof(this.MissedSinceTime));
                }
            }

            // The SOAP schedule entry is serialized to XML under the scheduelEntryTemp name and
            // parsed back into an XElement. A null entry gives null.
            this.ScheduleEntry = jobEvent.ScheduleEntry != null ? XElement.Parse(XmlHelper.Serialize("scheduelEntryTemp", jobEvent.ScheduleEntry)) : null;

            this.Errors = jobEvent.errors;
            this.Warnings = jobEvent.warnings;
            this.OperationType = jobEvent.operationType;

            // Start time and last update time both take the single event DateTime, so the two are
            // equal on a freshly built record.
            if (DateTimeOffset.TryParse(jobEvent.DateTime.dateTime, out startAndLastUpdateTime))
            {
                this.EventStartTime = startAndLastUpdateTime;
                this.EventLastUpdateTime = startAndLastUpdateTime;
            }
            else
            {
                var errorMessage =
                        $"Invalid DateTime in JobEvent is for event with Id: {this.Id} for job: {this.JobId} on agent: {this.AgentId} at time: {this.jobEvent.DateTime.dateTime}";
                throw new ArgumentException(errorMessage, nameof(jobEvent.DateTime));
            }

            // safesetId is narrowed to int by an explicit cast, with no range check here.
            this.SafesetId = (int)jobEvent.safesetId;
            this.ProcessId = jobEvent.processId;
            this.OriginalSize = jobEvent.originalSize;
            this.DeltizedBytesProcessed = jobEvent.deltizedBytesProcessed;
            this.CompressedBytesProcessed = jobEvent.compressedBytesProcessed;
            this.ApproximateBytesDeferred = jobEvent.approximateBytesDeferred;

                // Only the first backup options element is kept. This happens only when the array
                // is present and non-empty and its first element is not null. Otherwise
                // BackupOptions stays null.
                if (jobEvent.backup != null && jobEvent.backup.Length > 0 && jobEvent.backup[0] != null)
                {
                    this.BackupOptions = XElement.Parse(XmlHelper.Serialize("backupOptionsTemp", jobEvent.backup[0]));
                }

            this.JobType = jobEvent.jobType;
        }

        /// <summary>
        /// Sets the job event status.
        /// </summary>
        /// <param name="jobEvent">The job event.</param>
        /// Note: This is done so as to give priority for RansomwareStatus.
        private void SetJobEventStatus(bans.JobEvent jobEvent)
        {
            // EventType starts as the raw status and keeps it for any status other than completed.
            this.EventType = jobEvent.eventJobStatus;
            // For a completed event, errors above 0 or a RANSOMWARE_DETECTED result select the
            // FAILURE constant. Otherwise, warnings above 0 or RANSOMWARE_DETECTION_ERROR select
            // the ERROR constant. Failure takes priority: errors 1, warnings 3 and
            // RANSOMWARE_NOT_DETECTED give FAILURE, while errors 0, warnings 0 and
            // RANSOMWARE_DETECTION_ERROR give ERROR.
            if (jobEvent.eventJobStatus == JobStatusResults.JOB_STATUS_EVENT_COMPLETED.ToString())
            {
                if (jobEvent.errors > 0 || jobEvent.RansomwareStatusAttribute == TalviVel.Shared.AgentAPI.SOAP.RansomwareStatus.RANSOMWARE_DETECTED)
                {
                    this.EventType = JobStatusResults.JOB_STATUS_EVENT_MCAFEE_FAILURE.ToString();
                }
                else if (jobEvent.warnings > 0 || jobEvent.RansomwareStatusAttribute == TalviVel.Shared.AgentAPI.SOAP.RansomwareStatus.RANSOMWARE_DETECTION_ERROR)
                {
                    this.EventType = JobStatusResults.JOB_STATUS_EVENT_MCAFEE_ERROR.ToString();
                }
            }
        }

        /// <summary>
        /// Changes no state. Each failed check logs one warning, so a single event can log several.
        /// </summary>
        internal void ValidateJobEvent()
        {
            if (this.JobTrigger == JobTriggerType.JOB_TRIGGER_EVENT_SCHEDULE.ToString() && this.ScheduleEntry == null)
            {
                LogManager.Logger.Warning("ScheduleEntry is null while the event with Id: {0} is triggered by a schedule for job: {1} on agent: {2} at time: {3}", this.Id, this.JobId, this.AgentId, this.jobEvent.DateTime.dateTime);
            }

            if (this.EventType == JobStatusResults.JOB_STATUS_EVENT_MISSED.ToString())
            {
                if (!this.MissedSinceTime.HasValue)
                {
                    LogManager.Logger.Warning("A missed event {0} should report the time since when it is missed for job {1} on agent {2} at time: {3}", this.Id, this.JobId, this.AgentId, this.jobEvent.DateTime.dateTime);
                }
            }

            // A negative id is warned here. For a completed, FAILURE or ERROR status it is also
            // warned below, so SafesetId -1 on a completed event logs two warnings, and SafesetId
            // 0 logs only the second.
            if (this.SafesetId < 0)
            {
                LogManager.Logger.Warning("The safesetId in Event {0} is less than 0 for job {1} on agent {2} at time: {3}", this.Id, this.JobId, this.AgentId, this.jobEvent.DateTime.dateTime);
            }

            // The three statuses checked are the completed status and the two statuses that
            // SetJobEventStatus can give a completed event.
            if (this.EventType == JobStatusResults.JOB_STATUS_EVENT_COMPLETED.ToString() || this.EventType == JobStatusResults.JOB_STATUS_EVENT_MCAFEE_FAILURE.ToString() || this.EventType == JobStatusResults.JOB_STATUS_EVENT_MCAFEE_ERROR.ToString())
            {
                if (this.SafesetId <= 0)
                {
                    LogManager.Logger.Warning("Event {0} status is completed with an invalid safeset Id {1} for job {2} on agent {3} at time: {4}", this.Id, this.SafesetId, this.JobId, this.AgentId, this.jobEvent.DateTime.dateTime);
                }
            }
        }


        /// <summary>
        /// Return Ransomware status on job completion
        /// </summary>
        /// <param name="jobStatusAttribute">The job status attribute.</param>
        /// <returns>Returns Ransomware Attribute.</returns>
        private static RansomwareStatus EnumConverter(TalviVel.Shared.AgentAPI.SOAP.RansomwareStatus jobStatusAttribute)
        {
            // Maps each listed SOAP ransomware status to the RansomwareStatus member of the same
            // name. Any value not listed becomes UNDEFINED.
            RansomwareStatus status;

            switch (jobStatusAttribute)
            {
                case TalviVel.Shared.AgentAPI.SOAP.RansomwareStatus.RANSOMWARE_DETECTED:
                    status = RansomwareStatus.RANSOMWARE_DETECTED;
                    break;
                case TalviVel.Shared.AgentAPI.SOAP.RansomwareStatus.RANSOMWARE_NOT_DETECTED:
                    status = RansomwareStatus.RANSOMWARE_NOT_DETECTED;
                    break;
                case TalviVel.Shared.AgentAPI.SOAP.RansomwareStatus.RANSOMWARE_DETECTION_NOT_RUN:
                    status = RansomwareStatus.RANSOMWARE_DETECTION_NOT_RUN;
                    break;
                case TalviVel.Shared.AgentAPI.SOAP.RansomwareStatus.RANSOMWARE_DETECTION_DISABLED:
                    status = RansomwareStatus.RANSOMWARE_DETECTION_DISABLED;
                    break;
                case TalviVel.Shared.AgentAPI.SOAP.RansomwareStatus.RANSOMWARE_DETECTION_ERROR:
                    status = RansomwareStatus.RANSOMWARE_DETECTION_ERROR;
                    break;
                default:
                    status = RansomwareStatus.UNDEFINED;
                    break;
            }

            return status;
        }
    }
}
