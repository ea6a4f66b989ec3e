/*
 * Describes one backup job for the UI: identity, agent and vault links, status, retry settings,
 * deletion state and ransomware status. The parameterless constructor lets callers fill the
 * properties themselves. The reader constructor maps a single data row. It reads a core set of
 * columns unconditionally and probes each later column with SqlHelper.DoesColumnExists, so result
 * sets with or without those columns can feed it. That constructor is marked obsolete with error
 * set to true, so compiled code cannot call it directly.
 */
using System;
using System.Data;
using TalviVel.UI.Shared.DataAccess.Helpers;

namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    public class JobInfoDto
    {
        /// <summary>
        /// Numeric values fix each state. UNDEFINED is 0, so it is what RansomwareStatusId holds
        /// when nothing assigns it.
        /// </summary>
        public enum RansomwareStatus
        {
            UNDEFINED = 0,

            RANSOMWARE_DETECTED = 1,
            RANSOMWARE_NOT_DETECTED = 2,
            RANSOMWARE_DETECTION_DISABLED = 3,
            RANSOMWARE_DETECTION_ERROR = 4,
            RANSOMWARE_DETECTION_NOT_RUN = 5
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string JobType { get; set; }
        public Guid AgentId { get; set; }
        public string AgentName { get; set; }
        public string AgentTimeZone { get; set; }
        public string ComputerName { get; set; }
        public string StatusType { get; set; }
        public string LastStatus { get; set; }
        public bool IsNative { get; set; }
        public long OriginalSize { get; set; }
        public string LogFile { get; set; }
        public DateTime CreatedDateTime { get; set; }
        public DateTime LastCompletedBackupDateTime { get; set; }
        public bool IsCustomJob { get; set; }
        public bool IsDeferred { get; set; }
        public int JobStatusWarnings { get; set; }
        public int JobStatusErrors { get; set; }
        public string AgentAvailability { get; set; }
        public Guid VaultComputerId { get; set; }
        public Guid CompanyId { get; set; }
        /// <summary>
        /// Nested last-backup and last-restore summaries. Neither constructor creates them, so they
        /// stay null until a caller assigns them.
        /// </summary>
        public JobLastBackupDto JobLastBackupDto { get; set; }
        public JobLastRestoreDto JobLastRestoreDto { get; set; }
        public int JobSurrogateId { get; set; }
        public bool Applicationawareness { get; set; }
        public bool BypassSatellite { get; set; }
        public int VaultRegistrationId { get; set; }
        /// <summary>
        /// Nullable, so "no parent" can be stored. The reader constructor sets null when the
        /// ParentJobSurrogateId column is absent.
        /// </summary>
        public int? ParentJobSurrogateId { get; set; }
        public bool IsDeleted { get; set; }
        public DateTime? DeletionDate { get; set; }
        public DateTime? LastBackupStatus { get; set; }
        public DateTime UpdatedDateTime { get; set; }
        public string ParentJobId { get; set; }
        public string ParentJobName { get; set; }
        public string ReplicationStatus { get; set; }
        public Guid VaultId { get; set; }
        public Guid VaultProfileId { get; set; }
        public string VaultType { get; set; }
        public DateTimeOffset? ScheduledVaultDeletionTime { get; set; }
        public int NumberOfRetries { get; set; }
        public int DelayBeforeRetry { get; set; }
        public int? AgentStatus { get; set; }
        public DateTime? AgentLastPresent { get; set; }
        public string CompanyName { get; set; }
        public bool EnableVMApplicationAwareness { get; set; }
        public double? SkippedRate { get; set; }
        public RansomwareStatus RansomwareStatusId { get; set; }
        public bool IsEntireServerIncluded { get; set; }

        /// <summary>
        /// Leaves every property at its default: null strings, Guid.Empty, DateTime.MinValue, 0
        /// counts and UNDEFINED ransomware status.
        /// </summary>
        public JobInfoDto()
        {
        }

        /// <summary>
        /// Because the error flag is true, any compiled reference to this constructor is a build
        /// error. Many properties are never set here and keep their defaults, among them AgentName,
        /// AgentTimeZone, CompanyId, VaultId and RansomwareStatusId.
        /// </summary>
        [Obsolete("This constructor is only used by an obsolete command LoadJobInfoByAgentIdCommand", true)]
        public JobInfoDto(IDataReader dataReader)
        {
            // These core columns are read without an existence or DBNull check. A DBNull value in
            // a string column makes the (string) cast throw InvalidCastException.
            Id = (string)dataReader["TaskId"];
            Name = (string)dataReader["Name"];
            Description = (string)dataReader["Description"];
            JobType = (string)dataReader["JobType"];
            AgentId = (Guid)dataReader["AgentId"];
            ComputerName = (string)dataReader["ComputerName"];
            // StatusType comes from the column named "Type".
            StatusType = (string)dataReader["Type"];
            LastStatus = (string)dataReader["LastStatus"];
            // Convert.ToBoolean accepts numeric or "True"/"False" values, but throws
            // InvalidCastException on DBNull. The same applies to the Int64, Int32 and DateTime
            // conversions below.
            IsNative = Convert.ToBoolean(dataReader["IsNative"]);
            OriginalSize = Convert.ToInt64(dataReader["OriginalSize"]);
            LogFile = (string)dataReader["LogFile"];
            // CreatedDateTime is read from the column named "DateTime".
            CreatedDateTime = Convert.ToDateTime(dataReader["DateTime"]);
            // Always false for rows built here, whatever the row holds.
            IsCustomJob = false;
            IsDeferred = Convert.ToBoolean(dataReader["IsDeferred"]);
            NumberOfRetries = Convert.ToInt32(dataReader["NumberOfRetries"]);
            DelayBeforeRetry = Convert.ToInt32(dataReader["DelayBeforeRetry"]);

            // Each optional column is read only if present. When a column is missing, the property
            // keeps its default, for example JobSurrogateId stays 0 and BypassSatellite stays
            // false.
            if (SqlHelper.DoesColumnExists(dataReader, "JobSurrogateID"))
            {
                JobSurrogateId = SqlHelper.GetInt(dataReader, "JobSurrogateID");
            }
            if (SqlHelper.DoesColumnExists(dataReader, "Applicationawareness"))
            {
                Applicationawareness = SqlHelper.GetBoolean(dataReader, "Applicationawareness");
            }

            if (SqlHelper.DoesColumnExists(dataReader, "EnableVMApplicationAwareness"))
            {
                EnableVMApplicationAwareness = SqlHelper.GetBoolean(dataReader, "EnableVMApplicationAwareness");
            }

            if (SqlHelper.DoesColumnExists(dataReader, "BypassSatellite"))
            {
                BypassSatellite = SqlHelper.GetBoolean(dataReader, "BypassSatellite");
            }

            if (SqlHelper.DoesColumnExists(dataReader, "VaultRegistrationId"))
            {
                VaultRegistrationId = SqlHelper.GetInt(dataReader, "VaultRegistrationId");
            }

            // The else branch makes the absent-column result explicit: ParentJobSurrogateId ends
            // up null.
            if (SqlHelper.DoesColumnExists(dataReader, "ParentJobSurrogateId"))
            {
                ParentJobSurrogateId = SqlHelper.GetInt(dataReader, "ParentJobSurrogateId");
            }
            else
            {
                ParentJobSurrogateId = null;
            }

            if (SqlHelper.DoesColumnExists(dataReader, "IsDeleted"))
            {
                IsDeleted = SqlHelper.GetBoolean(dataReader, "IsDeleted");
            }

            // This check, unlike the others, also tests for DBNull. A present but NULL deletion
            // date therefore gives null instead of a failed Convert.ToDateTime. The != comparison
            // works because DBNull.Value is a single shared instance.
            if (SqlHelper.DoesColumnExists(dataReader, "DeletionDate") && dataReader["DeletionDate"] != DBNull.Value)
            {
                DeletionDate = Convert.ToDateTime(dataReader["DeletionDate"]);
            }
            else
            {
                DeletionDate = null;
            }

            // Comes from LastUpdatedOn. If that column is missing, UpdatedDateTime stays
            // DateTime.MinValue.
            if (SqlHelper.DoesColumnExists(dataReader, "LastUpdatedOn"))
            {
                UpdatedDateTime = Convert.ToDateTime(dataReader["LastUpdatedOn"]);
            }

            if (SqlHelper.DoesColumnExists(dataReader, "ReplicationStatus"))
            {
                ReplicationStatus = SqlHelper.GetString(dataReader, "ReplicationStatus");
            }
        }
    }
}
