/*
 * Read-only snapshot of a job, built from the agent SOAP JobInfo, from a bare id and name, or from
 * a JobInfoDto. Each constructor fills a different subset of the properties, and anything it
 * leaves out keeps its default. For example, the SOAP path never sets AgentId or JobStatus, and
 * the two-argument path leaves JobType null. The DTO constructor is the fullest: it also derives
 * values such as the agent offline flag, the time zone, parsed enums with fallbacks, and a status
 * chosen by whether the job is custom. Most setters are private; only a few properties can be
 * changed after construction.
 */
using System;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Companies;
using TalviVel.UI.Shared.Business.Utils;
using TalviVel.UI.Shared.Business.Vaults;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects.Appliance;
using TalviVel.UI.Shared.Utility;

namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// Read-only Job properties
    /// </summary>
    [Serializable]
    public class JobInfo : BusinessObject
    {
        /// <summary>
        /// On this path the time zone is always UTC and the ransomware status starts as Undefined.
        /// A vault reference is created only for a non-empty vaultComputerId.
        /// </summary>
        internal JobInfo(TalviVel.Shared.AgentAPI.SOAP.JobInfo jobInfo)
        {
            if (jobInfo == null)
            {
                throw new ArgumentNullException("jobInfo");
            }
            this.Name = jobInfo.name;
            this.Description = jobInfo.description;
            this.JobType = new JobType(jobInfo.type);
            this.JobReference = new JobReference(jobInfo.jobId);
            this.NativeJob = jobInfo.nativeJob;
            this.ComputerName = jobInfo.computerName;
            this.AgentTimeZoneInfo = System.TimeZoneInfo.Utc;
            this.VaultReference = string.IsNullOrEmpty(jobInfo.vaultComputerId) ? null
                : new VaultReference(new Guid(jobInfo.vaultComputerId));
            this.RansomwareStatusId = new RansomwareStatusType(RansomwareStatusType.Undefined.ToString());
        }

        /// <summary>
        /// JobReference rejects a null or empty jobId. Every property other than the reference and
        /// Name keeps its default, so JobType, JobStatus and AgentTimeZoneInfo are null.
        /// </summary>
        internal JobInfo(string jobId, string jobName)
        {
            this.JobReference = new JobReference(jobId);
            Name = jobName;
        }

        public JobInfo(JobInfoDto jobInfoDto)
        {
            if (jobInfoDto == null)
            {
                throw new ArgumentNullException("jobInfoDto");
            }

            this.JobReference = new JobReference(jobInfoDto.Id);
            // Sets a provisional JobType from the raw string, or null if the DTO has none. For
            // non-custom jobs it is replaced below by a parsed value.
            this.JobType = jobInfoDto.JobType != null ? new JobType(jobInfoDto.JobType) : null;
            // The raw id is kept both as a string here and wrapped in JobReference. Only this
            // constructor sets JobId.
            JobId = jobInfoDto.Id;
            Name = jobInfoDto.Name;
            AgentId = jobInfoDto.AgentId;
            AgentName = jobInfoDto.AgentName;
            ComputerName = jobInfoDto.ComputerName;
            NativeJob = jobInfoDto.IsNative;
            IsDeferred = jobInfoDto.IsDeferred;
            this.IsCustomJob = jobInfoDto.IsCustomJob;
            Description = jobInfoDto.Description;
            // A null or empty time zone falls back to UTC; any other text goes through
            // AgentTimeZone.FromString.
            AgentTimeZoneInfo = string.IsNullOrEmpty(jobInfoDto.AgentTimeZone) ? System.TimeZoneInfo.Utc : AgentTimeZone.FromString(jobInfoDto.AgentTimeZone);
            this.LastCompletedBackupDateTime = jobInfoDto.LastCompletedBackupDateTime;
            VaultComputerId = jobInfoDto.VaultComputerId;
            CompanyId = jobInfoDto.CompanyId;
            CreatedOn = jobInfoDto.CreatedDateTime;
            JobSurrogateId = jobInfoDto.JobSurrogateId;
            Applicationawareness = jobInfoDto.Applicationawareness;
            EnableVMApplicationAwareness = jobInfoDto.EnableVMApplicationAwareness;
            BypassSatellite = jobInfoDto.BypassSatellite;
            VaultRegistrationId = jobInfoDto.VaultRegistrationId;
            ParentJobSurrogateId = jobInfoDto.ParentJobSurrogateId;
            IsDeleted = jobInfoDto.IsDeleted;
            DeletionDate = jobInfoDto.DeletionDate;
            UpdatedDateTime = jobInfoDto.UpdatedDateTime;
            LastBackupStatus = jobInfoDto.LastBackupStatus;
            ParentJobId = jobInfoDto.ParentJobId;
            ParentJobName = jobInfoDto.ParentJobName;
            VaultId = jobInfoDto.VaultId;
            VaultProfileId = jobInfoDto.VaultProfileId;
            // VaultProfileVaultType.Unknown is passed as the fallback for the parse.
            VaultType = EnumParser.Parse<VaultProfileVaultType>(jobInfoDto.VaultType, VaultProfileVaultType.Unknown);
            ScheduledVaultDeletionTime = jobInfoDto.ScheduledVaultDeletionTime;
            // Derived rather than copied; see DetermineIsAgentOffline for how AgentStatus maps to
            // offline.
            IsAgentOffline = DetermineIsAgentOffline(jobInfoDto);
            CompanyName = jobInfoDto.CompanyName;

            // The last backup and last restore details stay null unless the DTO carries them.
            JobLastBackupInfo = jobInfoDto.JobLastBackupDto != null ? new JobLastBackupInfo(jobInfoDto.JobLastBackupDto) : null;
            JobLastRestoreInfo = jobInfoDto.JobLastRestoreDto != null ? new JobLastRestoreInfo(jobInfoDto.JobLastRestoreDto) : null;
            
            // An empty availability string leaves AgentAvailability null rather than empty.
            if (!string.IsNullOrEmpty(jobInfoDto.AgentAvailability))
            {
                this.AgentAvailability = jobInfoDto.AgentAvailability;
            }
            // Non-custom jobs get JobType re-parsed with JobTypeName.Undefined as the fallback and
            // a status built from the DTO. Custom jobs keep the JobType from above and get a
            // status created from the reference alone.
            if (!this.IsCustomJob)
            {
                JobType = new JobType(EnumParser.Parse(jobInfoDto.JobType, JobTypeName.Undefined));
                JobStatus = new JobStatus(JobReference, jobInfoDto);
            }
            else
            {
                JobStatus = JobStatus.CreateJobStatusForCustomJob(JobReference);
            }
            // Empty replication text leaves ReplicationStatus at its default; otherwise Undefined
            // is the parse fallback.
            if (!string.IsNullOrEmpty(jobInfoDto.ReplicationStatus))
            {
                this.ReplicationStatus = EnumParser.Parse<ReplicationStatus>(jobInfoDto.ReplicationStatus, ReplicationStatus.Undefined);
            }
            SkippedRate = jobInfoDto.SkippedRate;
            // The DTO's ransomware value is converted to text before being wrapped.
            this.RansomwareStatusId = new RansomwareStatusType(jobInfoDto.RansomwareStatusId.ToString());
            IsEntireServerIncluded = jobInfoDto.IsEntireServerIncluded;
        }

        public override string ToString()
        {
            // JobReference.ToString() is called directly. A null JobType, for example after the
            // two-argument constructor, is formatted as empty text.
            return string.Format("Name={0}, Description={1}, JobType={2}, JobReference={3}, " +
                                      "NativeJob={4}, ComputerName={5}, VaultReference={6}",
                        Name, Description, JobType, JobReference.ToString(),
                        NativeJob, ComputerName, VaultReference);
        }

        /// <summary>
        /// A missing AgentStatus counts as offline, and only the exact value 1 counts as online.
        /// For example, 1 gives false, while 0, 2 or no value gives true.
        /// </summary>
        private bool DetermineIsAgentOffline(JobInfoDto jobInfoDto)
        {
            if (!jobInfoDto.AgentStatus.HasValue)
            {
                return true;
            }
            return !(jobInfoDto.AgentStatus.Value == 1);
        }

        #region JobConfig mirrored properties

        /// <summary>
        /// Gets or sets the name of the job.
        /// </summary>
        /// <value>The name of the job.</value>
        public string Name { get; private set; }

        public string Description { get; private set; }

        /// <summary>
        /// Gets or sets the type of the job.
        /// </summary>
        /// <value>The type of the job.</value>
        public JobType JobType { get; private set; }

        public JobReference JobReference { get; private set; }

        /// <summary>
        /// Gets or sets whether this is a native or external job.
        /// </summary>
        /// <value><c>true</c> if is a native job; otherwise, <c>false</c>.</value>
        public bool NativeJob { get; private set; }

        public bool IsDeferred { get; private set; }

        /// <summary>
        /// Gets or sets the name of the computer.
        /// </summary>
        /// <value>The name of the computer.</value>
        public string ComputerName { get; private set; }

        /// <summary>
        /// Contains information about the Vault for this job
        /// </summary>
        public VaultReference VaultReference { get; private set; }

        public Guid AgentId { get; private set; }

        public string AgentName { get; private set; }

        /// <summary>
        /// UTC on the SOAP path, null after the two-argument constructor, and otherwise taken from
        /// the DTO.
        /// </summary>
        public TimeZoneInfo AgentTimeZoneInfo { get; private set; }

        /// <summary>
        /// Set only by the DTO constructor; null on the other two paths.
        /// </summary>
        public JobStatus JobStatus { get; private set; }

        public bool IsCustomJob { get; private set; }

        public DateTime LastCompletedBackupDateTime { get; private set; }
        public string AgentAvailability { get; private set; }
        /// <summary>
        /// The same text as JobReference.JobId, but filled only from a DTO.
        /// </summary>
        public string JobId { get; private set; }

        public Guid VaultComputerId { get; private set; }

        public Guid CompanyId { get; private set; }

        public JobLastBackupInfo JobLastBackupInfo { get; private set; }
        public JobLastRestoreInfo JobLastRestoreInfo { get; private set; }
        public DateTime CreatedOn { get; private set; }
        
        //surrogate JobId identifier - Unique for a given user account
        public int JobSurrogateId { get; private set; }

        public bool Applicationawareness { get; private set; }
        /// <summary>
        /// Unlike most properties here, this one has a public setter, so callers can change it
        /// after construction.
        /// </summary>
        public bool EnableVMApplicationAwareness { get; set; }
        public bool BypassSatellite { get; private set; }

        public int VaultRegistrationId {get; private set; }

        //ParentJobId is NULL of this job is a ParentJob. 
        //ParentJobId stores the surrogateJobId (for Transfer, JobID)
        //of the ParentJob
        public int? ParentJobSurrogateId { get; private set; }
        public string ParentJobId { get; private set; }
        public string ParentJobName { get; private set; }
        public bool IsDeleted { get; private set; }
        public DateTime? DeletionDate { get; private set; }
        public DateTime? LastBackupStatus { get; private set; }
        public DateTime UpdatedDateTime { get; private set; }
        public ReplicationStatus ReplicationStatus { get; private set; }

        public Guid VaultId { get; private set; }
        public Guid VaultProfileId { get; private set; }
        public VaultProfileVaultType VaultType { get; private set; }
        public DateTimeOffset? ScheduledVaultDeletionTime { get; private set; }
        /// <summary>
        /// True whenever the DTO's AgentStatus is anything other than 1, including when it is
        /// missing.
        /// </summary>
        public bool IsAgentOffline { get; private set; }
        public string CompanyName { get; private set; }
        /// <summary>
        /// SkippedRate, RansomwareStatusId and IsEntireServerIncluded have public setters and can
        /// be overwritten after construction.
        /// </summary>
        public double? SkippedRate { get; set; }
        public RansomwareStatusType RansomwareStatusId { get; set; }
        public bool IsEntireServerIncluded { get; set; }
        #endregion
    };
}
