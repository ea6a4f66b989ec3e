/*
 * Holds one row of a job status report. The row has company, agent and job identity; one event's
 * status, counters and times; and the most recent event type and time and the most recent
 * committed safeset. The internal constructor reads each value by column name from the reader's
 * current row, mostly through SqlHelper. It also deserializes the ScheduleEntry and BackupOptions
 * XML columns into SOAP objects. The public parameterless constructor leaves all properties at
 * their defaults, and they can then be filled only through the internal setters.
 */
using System;
using System.Data;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.DataAccess.Helpers;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.Utility.Xml;

namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    public class JobStatusReportEntryDto
    {
        public Guid CompanyId { get; internal set; }

        public string CompanyName { get; internal set; }

        public string AgentName { get; internal set; }

        public string JobName { get; internal set; }

        public Guid EventId { get; internal set; }

        public Guid AgentId { get; internal set; }

        public string JobId { get; internal set; }

        public string EventType { get; internal set; }

        public string JobTrigger { get; internal set; }

        public string LogFile { get; internal set; }

        public DateTimeOffset? MissedSinceTime { get; internal set; }

        public bans.ScheduleEntry ScheduleEntry { get; internal set; }

        public long Errors { get; internal set; }

        public long Warnings { get; internal set; }

        public string OperationType { get; internal set; }

        public DateTimeOffset EventStartTime { get; internal set; }

        public DateTimeOffset EventLastUpdateTime { get; internal set; }

        public int SafesetId { get; internal set; }

        public int ProcessId { get; internal set; }

        public long OriginalSize { get; internal set; }

        public long DeltizedBytesProcessed { get; internal set; }

        public long CompressedBytesProcessed { get; internal set; }

        public long ApproximateBytesDeferred { get; internal set; }

        public string MostRecentEventType { get; internal set; }

        public DateTimeOffset MostRecentEventTime { get; internal set; }

        public int MostRecentCommittedSafesetId { get; internal set; }

        public DateTimeOffset? MostRecentCommittedSafesetTime { get; internal set; }

        public bans.BackupOptions BackupOptions { get; internal set; }

        /// <summary>
        /// Gets the type of the job.
        /// </summary>
        /// <value>
        /// The type of the job.
        /// </value>
        public JobTypeName JobType { get; internal set; }

        /// <summary>
        ///  Gets the Replicated status of the job.
        /// </summary>
        /// <value>
        /// The attribute value for Job Status.
        /// </value>
        public bool IsReplicated { get; internal set; }

        /// <summary>
        ///  Gets the Ransomware status of the job.
        /// </summary>
        /// <value>
        /// The attribute value for Job Status.
        /// </value>
        public RansomwareStatus RansomwareStatus { get; internal set; }

        public JobStatusReportEntryDto()
        {
        }

        /// <summary>
        /// The reader must be positioned on a row that has every column named below. The direct
        /// indexer reads throw for a missing column.
        /// </summary>
        internal JobStatusReportEntryDto(IDataReader dataReader)
        {
            this.CompanyId = SqlHelper.GetGuid(dataReader, "CompanyId");
            this.CompanyName = SqlHelper.GetString(dataReader, "CompanyName");

            this.AgentId = SqlHelper.GetGuid(dataReader, "AgentId");
            this.AgentName = SqlHelper.GetString(dataReader, "AgentName");

            this.JobId = SqlHelper.GetString(dataReader, "JobId");
            this.JobName = SqlHelper.GetString(dataReader, "JobName");
            // The event id comes from the Id column.
            this.EventId = SqlHelper.GetGuid(dataReader, "Id");
            this.EventType = SqlHelper.GetString(dataReader, "EventType");
            this.JobTrigger = SqlHelper.GetString(dataReader, "JobTrigger");
            this.LogFile = SqlHelper.GetString(dataReader, "LogFile");

            // For DBNull, MissedSinceTime stays null. Otherwise the value must be a boxed
            // DateTimeOffset, or the cast throws InvalidCastException.
            if (dataReader["MissedSinceTime"] != DBNull.Value)
            {
                this.MissedSinceTime = (DateTimeOffset?)dataReader["MissedSinceTime"];
            }

            // The ScheduleEntry column is read twice: once for the empty check and once for
            // deserialization. Empty or null text leaves ScheduleEntry null.
            if (!string.IsNullOrEmpty(SqlHelper.GetString(dataReader, "ScheduleEntry")))
            {
                this.ScheduleEntry =
                    XmlHelper.Deserialize<bans.ScheduleEntry>("scheduelEntryTemp", SqlHelper.GetString(dataReader, "ScheduleEntry").ToString());
            }

            this.Errors = SqlHelper.GetLong(dataReader, "Errors");
            this.Warnings = SqlHelper.GetLong(dataReader, "Warnings");
            this.OperationType = SqlHelper.GetString(dataReader, "OperationType");
            // These DateTimeOffset columns, and MostRecentEventTime below, are unboxed directly. A
            // DBNull value throws InvalidCastException instead of giving a default.
            this.EventStartTime = (DateTimeOffset)dataReader["EventStartTime"];
            this.EventLastUpdateTime = (DateTimeOffset)dataReader["EventLastUpdateTime"];
            this.SafesetId = SqlHelper.GetInt(dataReader, "SafesetId");
            this.ProcessId = SqlHelper.GetInt(dataReader, "ProcessId");
            this.OriginalSize = SqlHelper.GetLong(dataReader, "OriginalSize");
            this.DeltizedBytesProcessed = SqlHelper.GetLong(dataReader, "DeltizedBytesProcessed");
            this.CompressedBytesProcessed = SqlHelper.GetLong(dataReader, "CompressedBytesProcessed");
            this.ApproximateBytesDeferred = SqlHelper.GetLong(dataReader, "ApproximateBytesDeferred");
            this.MostRecentEventType = SqlHelper.GetString(dataReader, "MostRecentEventType");
            this.MostRecentEventTime = (DateTimeOffset)dataReader["MostRecentEventTime"];
            // The integer id is cast straight to the enum, so database ids must equal the enum's
            // underlying values. An unknown number is kept as an undefined enum value, with no
            // error.
            this.RansomwareStatus = (RansomwareStatus)SqlHelper.GetInt(dataReader, "RansomwareStatusId");
            this.MostRecentCommittedSafesetId = SqlHelper.GetInt(dataReader, "MostRecentCommittedSafesetId");

            // MostRecentCommittedSafesetTime is nullable and stays null for DBNull, like
            // MissedSinceTime.
            if (dataReader["MostRecentCommittedSafesetTime"] != DBNull.Value)
            {
                this.MostRecentCommittedSafesetTime = (DateTimeOffset?)dataReader["MostRecentCommittedSafesetTime"];
            }

            // BackupOptions follows the same pattern as ScheduleEntry, using the backupOptionsTemp
            // name.
            if (!string.IsNullOrEmpty(SqlHelper.GetString(dataReader, "BackupOptions")))
            {
                this.BackupOptions =
                    XmlHelper.Deserialize<bans.BackupOptions>("backupOptionsTemp", SqlHelper.GetString(dataReader, "BackupOptions").ToString());
            }

            string jobTypeFromDb = SqlHelper.GetString(dataReader, "JobType").ToString();

            try
            {
                // This Enum.Parse overload is case-sensitive and also accepts numeric strings.
                // Empty text or a name not in JobTypeName throws, and the catch turns that into
                // JOB_TYPE_UNKNOWN plus a logged error, so the row still loads.
                this.JobType = (JobTypeName)Enum.Parse(typeof(JobTypeName), jobTypeFromDb);
            }
            catch (Exception ex)
            {
                this.JobType = JobTypeName.JOB_TYPE_UNKNOWN;
                LogManager.Logger.Error(ex, "Invalid JobType {0} in job event {1} for Job: {2} on Agent: {3} ", jobTypeFromDb, this.EventId, this.JobId, this.AgentId);
            }

            this.IsReplicated = SqlHelper.GetBoolean(dataReader, "IsReplicated");
        }
    }
}
