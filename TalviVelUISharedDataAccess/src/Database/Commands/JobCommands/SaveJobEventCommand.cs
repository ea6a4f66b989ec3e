/*
 * Records a job event reported for an agent's job and keeps the derived completion-status and
 * notification rows in step with it. Execute looks up the agent, joined to its company, and the
 * job, and returns without writing if either is absent. Otherwise it inserts a new JobEvent row or
 * applies a restricted update to the existing one. When a row is inserted or an update is
 * accepted, it also inserts, refreshes or replaces the JobCompletionStatus row for the job and
 * operation type, merging the ransomware status through ProcessRansomwareStatus. If the
 * user-notification toggle's first flag is set, it also queues a Notification row for finished
 * event types. All changes are queued on one data context and submitted once, inside a
 * TransactionScope that is completed after that submit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Transactions;
using System.Web.Script.Serialization;

using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Helpers;
using TalviVel.UI.Shared.DataAccess.Linq;
using TalviVel.UI.Shared.DataAccess.Toggle;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.JobCommands
{
    /// <summary>
    /// Database command to save job event information
    /// </summary>
    public class SaveJobEventCommand : ISaveJobEventCommand
    {
        /// <summary>
        /// Supplies a new data context for each Execute call; it is set once in the constructor.
        /// </summary>
        private IDatabaseFactory databaseFactory;

        /// <summary>
        /// Builds the notification type from the upper-cased event type; for example, an event type
        /// of Failed gives BACKUP_FAILED.
        /// </summary>
        private const string notificationTypeFormat = "BACKUP_{0}";
        private const string e2VaultType = "DownMarketAppliance";
        /// <summary>
        /// Used instead of the BACKUP_ form when the event reports a detected threat and both flags
        /// of the ransomware detection toggle are set.
        /// </summary>
        private const string threatDetectedNotificationType = "THREAT_DETECTED";
        /// <summary>
        /// Holds the upper-cased names of the event types that end a job run.
        /// InsertUserNotificationRow upper-cases the incoming event type before looking it up here,
        /// so the match ignores case. Running is not listed, so start events create no
        /// notification.
        /// </summary>
        private static List<string> finishedJobEventTypes = new List<string>()
            {
                JobStatusResults.Completed.ToString().ToUpperInvariant(),
                JobStatusResults.CompletedWithErrors.ToString().ToUpperInvariant(),
                JobStatusResults.CompletedWithWarnings.ToString().ToUpperInvariant(),
                JobStatusResults.Failed.ToString().ToUpperInvariant(),
                JobStatusResults.Missed.ToString().ToUpperInvariant(),
                JobStatusResults.Cancelled.ToString().ToUpperInvariant(),
                JobStatusResults.AgentMergeCompleted.ToString().ToUpperInvariant(),
                JobStatusResults.Stopped.ToString().ToUpperInvariant()
            };

        public SaveJobEventCommand(IDatabaseFactory databaseFactory)
        {
            // Rejects a null factory at construction, so Execute can use it without checking.
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        /// <summary>
        /// Execute DB command to save job event DTO
        /// </summary>
        /// <param name="jobEventDto">Containing job event data</param>
        public void Execute(JobEventDto jobEventDto)
        {
            // Each call gets its own data context, and it is disposed only after the transaction
            // scope has ended.
            using (var dataContextAccess = this.databaseFactory.GetDataContext())
            {
                // Joins the agent to its company so the company name becomes SiteName.
                // SingleOrDefault yields null when no agent matches and throws if more than one
                // does.
                var agentRecord = dataContextAccess.GetTable<Linq.Agent>()
                    .Where(a => a.agentID == jobEventDto.AgentId)
                    .AsQueryable()
                    .Join(dataContextAccess.GetTable<CompanyPartial>(), a => a.companyID, c => c.CompanyID, (a, c) => new AgentRecord
                    {
                        AgentId = a.agentID,
                        AgentName = a.agentName,
                        CompanyId = a.companyID,
                        SiteName = c.CompanyName
                    })
                    .Select(a => a)
                    .SingleOrDefault();

                // An event for an unknown agent is dropped with only a trace entry, and nothing is
                // written.
                if (agentRecord == null)
                {
                    LogManager.Logger.Trace("Cannot find the agent in database: event {0} with Id {1} for job {2} on agent {3}", 
                        jobEventDto.EventType, jobEventDto.Id, jobEventDto.JobId, jobEventDto.AgentId);
                    return;
                }

                // The job must belong to the same agent. Its Name and ParentJobSurrogateId drive
                // the completion-status lookup further down.
                var jobRecord = dataContextAccess.GetTable<Job>()
                    .Where(j => j.JobId == jobEventDto.JobId && j.AgentId == jobEventDto.AgentId)
                    .SingleOrDefault();

                if (jobRecord == null)
                {
                    LogManager.Logger.Trace("Cannot find the Job in database: event {0} with Id {1} for job {2} on agent {3}", 
                        jobEventDto.EventType, jobEventDto.Id, jobEventDto.JobId, jobEventDto.AgentId);
                    return;
                }

                var linqDataContext = dataContextAccess.DataContext;

                // The event is keyed by agent, job and event Id together, and whether a row
                // matches decides between insert and update.
                var jobEventRecord = dataContextAccess.GetTable<JobEvent>()
                    .Where(je => je.AgentId == jobEventDto.AgentId && je.JobId == jobEventDto.JobId && je.Id == jobEventDto.Id)
                    .SingleOrDefault();

                // Wraps the single SubmitChanges call. If anything throws before Complete,
                // disposing the scope rolls the work back.
                using (var transactionScope = new TransactionScope())
                {
                    // Only Item1 of the user-notification toggle is checked here; when it is
                    // false, no Notification row is queued on either path.
                    ValueTuple<bool, bool> toggles = ToggleHelper.GetToggle(dataContextAccess, ToggleType.UserNotification);

                    if (jobEventRecord == null)
                    {
                        LogManager.Logger.Trace("Insert new record in JobEvent table: event {0} with Id {1} for job {2} on agent {3}", 
                            jobEventDto.EventType, jobEventDto.Id, jobEventDto.JobId, jobEventDto.AgentId);

                        var jobEventsTable = dataContextAccess.GetTableForModification<JobEvent>();
                        jobEventRecord = new JobEvent();
                        // Copies every event field, storing the ransomware status as its integer
                        // value.
                        InsertNewEventRow(jobEventRecord, jobEventDto);
                        jobEventsTable.InsertOnSubmit(jobEventRecord);

                        // A newly inserted event always refreshes the completion status, whatever
                        // its type.
                        InsertOrUpdateJobCompletionStatus(
                            dataContextAccess, jobEventDto, agentRecord.CompanyId, agentRecord.AgentName, jobRecord.Name, jobRecord.ParentJobSurrogateId);

                        if (toggles.Item1)
                        {
                            InsertUserNotificationRow(dataContextAccess, jobEventDto, agentRecord, jobRecord.Name);
                        }

                        // Submits the event, the completion-status change and any notification
                        // together.
                        linqDataContext.SubmitChanges();
                    }
                    else
                    {
                        LogManager.Logger.Trace("Update existing record in JobEvent table: event {0} with Id {1} for job {2} on agent {3} with new event type {4} and event time {5:o}", 
                            jobEventRecord.EventType, jobEventRecord.Id, jobEventRecord.JobId, jobEventRecord.AgentId, 
                            jobEventDto.EventType, jobEventDto.EventStartTime);

                        // When the update is rejected nothing is submitted, but the scope is still
                        // completed below.
                        if (UpdateExistingEventRow(jobEventRecord, jobEventDto))
                        {
                            // After an accepted update, the types match only when a Running row
                            // was moved to the incoming type. A late Running event on a finished
                            // row keeps the stored type. Example: row Running, incoming Completed;
                            // the row becomes Completed, the types match and the completion status
                            // is updated. Row Completed, incoming Running; Completed differs from
                            // Running, so this step is skipped.
                            if (jobEventRecord.EventType == jobEventDto.EventType)
                            {
                                InsertOrUpdateJobCompletionStatus(
                                    dataContextAccess, jobEventDto, agentRecord.CompanyId, agentRecord.AgentName, jobRecord.Name, jobRecord.ParentJobSurrogateId);
                            }

                            // InsertUserNotificationRow filters to finished types, so an accepted
                            // late Running event queues nothing here.
                            if (toggles.Item1)
                            {
                                InsertUserNotificationRow(dataContextAccess, jobEventDto, agentRecord, jobRecord.Name);
                            }

                            linqDataContext.SubmitChanges();
                        }
                    }

                    // Also reached when the update was ignored; with no changes submitted, the
                    // scope commits nothing.
                    transactionScope.Complete();
                }
            }
        }

        private void InsertNewEventRow(JobEvent jobEventRow, JobEventDto jobEventData)
        {
            jobEventRow.Id = jobEventData.Id;
            jobEventRow.AgentId = jobEventData.AgentId;
            jobEventRow.JobId = jobEventData.JobId;
            jobEventRow.JobTrigger = jobEventData.JobTrigger;
            jobEventRow.ScheduleEntry = jobEventData.ScheduleEntry;
            jobEventRow.OperationType = jobEventData.OperationType;
            jobEventRow.EventStartTime = jobEventData.EventStartTime;
            jobEventRow.ProcessId = jobEventData.ProcessId;
            jobEventRow.MissedSinceTime = jobEventData.MissedSinceTime;
            jobEventRow.EventLastUpdateTime = jobEventData.EventLastUpdateTime;
            jobEventRow.EventType = jobEventData.EventType;
            jobEventRow.SafesetId = jobEventData.SafesetId;
            jobEventRow.LogFile = jobEventData.LogFile;
            jobEventRow.Errors = jobEventData.Errors;
            jobEventRow.Warnings = jobEventData.Warnings;
            jobEventRow.ApproximateBytesDeferred = jobEventData.ApproximateBytesDeferred;
            jobEventRow.CompressedBytesProcessed = jobEventData.CompressedBytesProcessed;
            jobEventRow.DeltizedBytesProcessed = jobEventData.DeltizedBytesProcessed;
            jobEventRow.OriginalSize = jobEventData.OriginalSize;
            jobEventRow.BackupOptions = jobEventData.BackupOptions;
            jobEventRow.JobType = jobEventData.JobType;
            // The enum is stored as its integer value, the same form ProcessRansomwareStatus
            // compares against.
            jobEventRow.RansomwareStatusId = (int)jobEventData.RansomwareStatusAttribute;
        }

        /// <summary>
        /// Update existing job event
        /// </summary>
        /// <returns>True if update succeeded, false if update ignored</returns>
        private bool UpdateExistingEventRow(JobEvent jobEventRow, JobEventDto jobEventData)
        {
            bool updated = false;
            // Accepts only transitions to or from Running, comparing event types as exact,
            // case-sensitive strings. An event of the same type as the row counts as a repeat and
            // is ignored.
            if (jobEventData.EventType == jobEventRow.EventType)
            {
                LogManager.Logger.Trace("Existing event type is the same as the updating event type, event update is ignored");
                updated = false;
            }
            else if (jobEventRow.EventType == JobStatusResults.Running.ToString())
            {
                jobEventRow.EventLastUpdateTime = jobEventData.EventLastUpdateTime;
                jobEventRow.EventType = jobEventData.EventType;
                jobEventRow.SafesetId = jobEventData.SafesetId;
                jobEventRow.LogFile = jobEventData.LogFile;
                jobEventRow.Errors = jobEventData.Errors;
                jobEventRow.Warnings = jobEventData.Warnings;
                jobEventRow.ApproximateBytesDeferred = jobEventData.ApproximateBytesDeferred;
                jobEventRow.CompressedBytesProcessed = jobEventData.CompressedBytesProcessed;
                jobEventRow.DeltizedBytesProcessed = jobEventData.DeltizedBytesProcessed;
                jobEventRow.OriginalSize = jobEventData.OriginalSize;
                jobEventRow.RansomwareStatusId = (int)jobEventData.RansomwareStatusAttribute;
                updated = true;
            }
            else if (jobEventData.EventType == JobStatusResults.Running.ToString())
            {
                jobEventRow.EventStartTime = jobEventData.EventStartTime;
                jobEventRow.JobTrigger = jobEventData.JobTrigger;
                jobEventRow.ScheduleEntry = jobEventData.ScheduleEntry;
                jobEventRow.JobType = jobEventData.JobType;
                jobEventRow.BackupOptions = jobEventData.BackupOptions;
                jobEventRow.RansomwareStatusId = (int)jobEventData.RansomwareStatusAttribute;
                updated = true;
            }
            else
            {
                // Any other pair, for example Completed followed by Failed, is logged as an error
                // and leaves the row unchanged.
                LogManager.Logger.Error("Invalid event type {0} updating for an exisiting event {1} with event Id for job {2} on agent {3},  event update is ignored.", 
                    jobEventData.EventType, jobEventRow.Id, jobEventRow.JobId, jobEventRow.AgentId);
                updated = false;
            }
            return updated;
        }

        private void InsertOrUpdateJobCompletionStatus(IDataContextAccess dataContextAccess, 
            JobEventDto jobEventDto, Guid companyId, string agentName, string jobName, int? parentSurrogateId)
        {
            JobCompletionStatus jobCompletionStatusRow = null;
            // A job with a parent surrogate id is matched by job name rather than JobId, so a row
            // written under an earlier JobId with the same name is found. In both lookups
            // SingleOrDefault throws if more than one row matches.
            if (parentSurrogateId.HasValue)
            {
                jobCompletionStatusRow = dataContextAccess.GetTable<JobCompletionStatus>().Where(
                    jcs => jcs.AgentId == jobEventDto.AgentId
                    && jcs.JobName == jobName
                    && jcs.OperationType == jobEventDto.OperationType).SingleOrDefault();
            }
            else
            {
                jobCompletionStatusRow = dataContextAccess.GetTable<JobCompletionStatus>().Where(
                    jcs => jcs.AgentId == jobEventDto.AgentId
                    && jcs.JobId == jobEventDto.JobId
                    && jcs.OperationType == jobEventDto.OperationType).SingleOrDefault();
            }

            var jobCompletionStatusTable = dataContextAccess.GetTableForModification<JobCompletionStatus>();
            if (jobCompletionStatusRow != null)
            {
                // check new row of new jobId
                if (jobCompletionStatusRow.JobId != jobEventDto.JobId)
                {
                    // The row is replaced rather than edited. The old row is deleted, and a copy
                    // carrying the new JobId is refreshed from the event and inserted, all in the
                    // same submit.
                    JobCompletionStatus secondJobCompletionStatusRow = CreateNewJobCompletionStatusBasedOnExistingWithNewJobId(jobCompletionStatusRow, jobEventDto.JobId);

                    jobCompletionStatusTable.DeleteOnSubmit(jobCompletionStatusRow);

                    SetJobCompletionStatusRow(
                        secondJobCompletionStatusRow, jobEventDto, companyId, agentName, jobName, parentSurrogateId);

                    jobCompletionStatusTable.InsertOnSubmit(secondJobCompletionStatusRow);
                }
                else
                {
                    SetJobCompletionStatusRow(
                        jobCompletionStatusRow, jobEventDto, companyId, agentName, jobName, parentSurrogateId);
                }
            }
            else
            {
                // No row exists yet for this agent, job and operation type. A fresh row takes the
                // event's JobId and AgentId, and SetJobCompletionStatusRow fills the other fields.
                jobCompletionStatusRow = new JobCompletionStatus();
                jobCompletionStatusRow.JobId = jobEventDto.JobId;
                jobCompletionStatusRow.AgentId = jobEventDto.AgentId;

                SetJobCompletionStatusRow(
                    jobCompletionStatusRow, jobEventDto, companyId, agentName, jobName, parentSurrogateId);

                jobCompletionStatusTable.InsertOnSubmit(jobCompletionStatusRow);
            }
        }

        private JobCompletionStatus CreateNewJobCompletionStatusBasedOnExistingWithNewJobId(JobCompletionStatus oldJobCompletionStatusRow, string jobId)
        {
            JobCompletionStatus secondJobCompletionStatusRow = new JobCompletionStatus();
            // Set first, because the copy loop below skips JobId and this value is kept.
            secondJobCompletionStatusRow.JobId = jobId;

            // copy all properties from old to new except for JobId and Job
            foreach (PropertyInfo propertyInfo in oldJobCompletionStatusRow.GetType().GetProperties())
            {
                // Public properties that lack either a getter or a setter are not copied.
                if (propertyInfo.CanWrite && propertyInfo.CanRead)
                {
                    string propertyName = propertyInfo.Name;
                    if (propertyName != "JobId" && propertyName != "Job")
                    {
                        propertyInfo.SetValue(secondJobCompletionStatusRow, propertyInfo.GetValue(oldJobCompletionStatusRow, null), null);
                    }
                }
            }
            return secondJobCompletionStatusRow;
        }

        /// <summary>
        /// Shared by the update, replace and create paths of InsertOrUpdateJobCompletionStatus, so
        /// all three apply the same field and ransomware rules.
        /// </summary>
        private void SetJobCompletionStatusRow(JobCompletionStatus jobCompletionStatusRow,
            JobEventDto jobEventDto, Guid companyId, string agentName, string jobName, int? parentSurrogateId)
        {
            jobCompletionStatusRow.OperationType = jobEventDto.OperationType;
            jobCompletionStatusRow.AgentName = agentName;
            jobCompletionStatusRow.JobName = jobName;
            jobCompletionStatusRow.CompanyId = companyId;
            jobCompletionStatusRow.MostRecentEventTime = jobEventDto.EventLastUpdateTime;
            jobCompletionStatusRow.MostRecentEventType = jobEventDto.EventType;

            // The committed-safeset fields change only when the event carries a positive
            // SafesetId, so a run without a safeset keeps the last committed values.
            if (jobEventDto.SafesetId > 0)
            {
                jobCompletionStatusRow.MostRecentCommittedSafesetId = jobEventDto.SafesetId;
                jobCompletionStatusRow.MostRecentCommittedSafesetOriginalSize = jobEventDto.OriginalSize;
                jobCompletionStatusRow.MostRecentCommittedSafesetTime = jobEventDto.EventLastUpdateTime;
            }
            LogManager.Logger.Trace("Setting Ransomware flag {0} for Job Event {1} with Id {2} for job {3} on agent {4}", jobEventDto.RansomwareStatusAttribute, jobEventDto.EventType, jobEventDto.Id, jobEventDto.JobId, jobEventDto.AgentId);
            //Based on the new and existing Ransomware status, determine the Status to be saved
            int statusId = this.ProcessRansomwareStatus(jobEventDto.RansomwareStatusAttribute, jobCompletionStatusRow.RansomwareStatusId);
            jobCompletionStatusRow.RansomwareStatusId = statusId;

            // A detected threat turns a CompletedWithWarnings result into CompletedWithErrors,
            // even when the detection was stored by an earlier event. Example: stored
            // RANSOMWARE_DETECTED with a new RANSOMWARE_DETECTION_ERROR stays DETECTED, so a
            // CompletedWithWarnings event is saved as CompletedWithErrors.
            if (statusId == (int)RansomwareStatus.RANSOMWARE_DETECTED)
            {
                if (jobCompletionStatusRow.MostRecentEventType == JobStatusResults.CompletedWithWarnings.ToString())
                {
                    jobCompletionStatusRow.MostRecentEventType = JobStatusResults.CompletedWithErrors.ToString();
                }
            }
        }

        /// <summary>
        /// Merges a new ransomware status with the stored integer id. With nothing stored
        /// (UNDEFINED), the new value wins. Otherwise definite results (detected, not detected,
        /// disabled) replace the stored value. NOT_RUN replaces only DISABLED or ERROR, ERROR
        /// replaces anything but DETECTED, and UNDEFINED keeps the stored value. An enum value not
        /// listed in the switch yields UNDEFINED.
        /// </summary>
        internal int ProcessRansomwareStatus(TalviVel.UI.Shared.DataAccess.DataTransferObjects.RansomwareStatus newRansomwareStatus, int existingRansomwareStatusId)
        {
            //If there is no existing entry for a particular EventType on the server side, update the status.
            if (existingRansomwareStatusId == (int)RansomwareStatus.UNDEFINED)
            {
                return (int)newRansomwareStatus;
            }

            int status = (int)RansomwareStatus.UNDEFINED;
            switch (newRansomwareStatus)
            {
                case RansomwareStatus.RANSOMWARE_DETECTED:
                case RansomwareStatus.RANSOMWARE_NOT_DETECTED:
                case RansomwareStatus.RANSOMWARE_DETECTION_DISABLED:
                    status = (int)newRansomwareStatus;
                    break;
                // Example: stored NOT_DETECTED with a new NOT_RUN keeps NOT_DETECTED, so a run
                // that skipped detection does not erase an earlier result. Stored DISABLED with a
                // new NOT_RUN becomes NOT_RUN.
                case RansomwareStatus.RANSOMWARE_DETECTION_NOT_RUN:
                    if (existingRansomwareStatusId == (int)RansomwareStatus.RANSOMWARE_DETECTION_DISABLED || existingRansomwareStatusId == (int)RansomwareStatus.RANSOMWARE_DETECTION_ERROR)
                        status = (int)newRansomwareStatus;
                    else
                        status = existingRansomwareStatusId;
                    break;
                case RansomwareStatus.RANSOMWARE_DETECTION_ERROR:
                    if (existingRansomwareStatusId == (int)RansomwareStatus.RANSOMWARE_DETECTED)
                        status = existingRansomwareStatusId;
                    else
                        status = (int)newRansomwareStatus;
                    break;
                case RansomwareStatus.UNDEFINED:
                    status = existingRansomwareStatusId;
                    break;
            }
            return status;
        }

        /// <summary>
        /// Queues, but does not submit, one Notification row for a finished event type; other types
        /// add nothing. The caller's SubmitChanges writes it.
        /// </summary>
        private static void InsertUserNotificationRow(IDataContextAccess dataContextAccess, JobEventDto jobEventDto,
             AgentRecord agent, string jobName)
        {
            if (finishedJobEventTypes.Contains(jobEventDto.EventType.ToUpperInvariant()))
            {
                var serializer = new JavaScriptSerializer();

                ValueTuple<bool, bool> ransomwareToggle = ToggleHelper.GetToggle(dataContextAccess, ToggleType.RansomwareDetection);
                // Threat notifications require both flags of the ransomware detection toggle.
                bool isRansomwareEnabled = ransomwareToggle.Item1 && ransomwareToggle.Item2 ? true : false;

                Notification notification = new Notification
                {
                    CompanyId = agent.CompanyId,
                    NotificationType = (jobEventDto.RansomwareStatusAttribute == TalviVel.UI.Shared.DataAccess.DataTransferObjects.RansomwareStatus.RANSOMWARE_DETECTED && isRansomwareEnabled) ?
                        threatDetectedNotificationType : string.Format(notificationTypeFormat, jobEventDto.EventType.ToUpperInvariant()),
                };

                NotificationData data;
                // A Missed event must carry MissedSinceTime, since .Value throws
                // InvalidOperationException when it is null. Both times are written in the
                // round-trip "o" format.
                if (jobEventDto.EventType.ToUpperInvariant() == JobStatusResults.Missed.ToString().ToUpperInvariant())
                {
                    data = new NotificationData(
                            agent.SiteName, agent.AgentName, jobName, jobEventDto.OriginalSize,
                            jobEventDto.EventLastUpdateTime.ToString("o"),
                            jobEventDto.MissedSinceTime.Value.ToString("o")
                            );
                }
                else
                {
                    data = new NotificationData(
                        agent.SiteName, agent.AgentName, jobName, jobEventDto.OriginalSize,
                        jobEventDto.EventLastUpdateTime.ToString("o")
                        );
                }

                // Stored as JSON of the public properties of NotificationData; MissedSinceTime is
                // null for events other than Missed.
                notification.NotificationData = serializer.Serialize(data);

                dataContextAccess.GetTableForModification<Notification>().InsertOnSubmit(notification);
            }
        }
    }

    /// Models called agent record of database row
    internal class AgentRecord
    {
        public Guid AgentId { get; set; }

        public string AgentName { get; set; }

        public Guid CompanyId { get; set; }

        /// <summary>
        /// Filled from the company's CompanyName in the join in Execute, and passed on as the site
        /// name in notification data.
        /// </summary>
        public string SiteName { get; set; }
    }

    /// Models notification data of database row
    internal class NotificationData
    {
        /// <summary>
        /// backupFinishedTime is stored as EventTime; the caller passes the event's last update
        /// time in round-trip format. missedSinceTime defaults to null, which is what events other
        /// than Missed get.
        /// </summary>
        internal NotificationData(string siteName, string agentName, string jobName, long originalSize,
            string backupFinishedTime, string missedSinceTime = null)
        {
            this.SiteName = siteName;
            this.AgentName = agentName;
            this.JobName = jobName;
            this.OriginalSize = originalSize;
            this.EventTime = backupFinishedTime;
            this.MissedSinceTime = missedSinceTime;
        }

        public string SiteName { get; private set; }

        public string AgentName { get; private set; }

        public string JobName { get; private set; }

        public long OriginalSize { get; private set; }

        public string EventTime { get; private set; }

        public string MissedSinceTime { get; private set; }
    }
}
