/*
 * Runs the LoadJobs stored procedure and turns each result row into a JobInfoDto. Each filter is
 * added as a parameter only when the caller supplies it, so an omitted filter is never sent to the
 * procedure. The four-argument overload forwards with no surrogate id. CreateJobInfoFromDataReader
 * maps one row and uses Guid.Empty, 0, false or null for nullable columns. It attaches last-backup
 * and last-restore sub-objects only when their status job id columns are not null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Database.Commands.CommandExtensionMethods;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Helpers;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public class LoadJobsCommand: ILoadJobsCommand
    {
        private IDatabaseFactory databaseFactory;

        public LoadJobsCommand(IDatabaseFactory databaseFactory)
        {
            // A null factory is rejected here, so Execute can call it without checking.
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public List<JobInfoDto> Execute(IEnumerable<Guid> companyIds, Guid? userId, Guid? agentId, string jobId, int? jobSurrogateId)
        {
            var jobs = new List<JobInfoDto>();

            // The connection is opened per call and disposed when the using block ends, after
            // every row has been read into the list.
            using (var dbConnection = databaseFactory.GetDbConnection())
            {
                dbConnection.Open();

                using (IDbCommand command = dbConnection.CreateCommand())
                {
                    command.CommandText = "LoadJobs";
                    command.CommandType = CommandType.StoredProcedure;

                    // A null or empty id collection adds no @CompanyIds parameter at all. A
                    // non-empty one is sent as a single parameter built by
                    // ConvertGuidsToDataTable.
                    if (companyIds != null && companyIds.Any())
                    {
                        var companyIdsParam = companyIds.ConvertGuidsToDataTable("@CompanyIds");
                        command.Parameters.Add(companyIdsParam);
                    }
                    if (userId.HasValue)
                    {
                        command.Parameters.Add(new SqlParameter("@UserId", SqlDbType.UniqueIdentifier) { Value = userId.Value });
                    }
                    if (agentId.HasValue)
                    {
                        command.Parameters.Add(new SqlParameter("@AgentId", SqlDbType.UniqueIdentifier) { Value = agentId.Value });
                    }
                    // An empty jobId is treated the same as null and is not sent; otherwise it
                    // goes as nvarchar(128).
                    if (!string.IsNullOrEmpty(jobId))
                    {
                        command.Parameters.Add(new SqlParameter("@JobId", SqlDbType.NVarChar, 128) { Value = jobId });
                    }
                    if (jobSurrogateId.HasValue)
                    {
                        command.Parameters.Add(new SqlParameter("@JobSurrogateId", SqlDbType.Int) { Value = jobSurrogateId.Value });
                    }

                    // Rows are added in the order the procedure returns them, so the list keeps
                    // that ordering.
                    var job = command.ExecuteReader();
                    while (job.Read())
                    {
                        JobInfoDto jobDto = CreateJobInfoFromDataReader(job);
                        jobs.Add(jobDto);
                    }
                }
            }

            return jobs;
        }

        /// <summary>
        /// Same query with no surrogate id filter.
        /// </summary>
        public List<JobInfoDto> Execute(IEnumerable<Guid> companyIds, Guid? userId, Guid? agentId, string jobId)
        {
          return this.Execute(companyIds, userId, agentId, jobId, null);
        }

        /// <summary>
        /// Reads the current row only; the caller has already advanced the reader. Some columns are
        /// read with no DBNull check: AgentId, NativeJob, CreatedOn, JobSurrogateID, IsDeleted,
        /// LastUpdatedOn, NumberOfRetries, DelayBeforeRetry and IsEntireServerIncluded. These must
        /// hold values, because a null makes the Guid parse, bool cast or Convert call throw. Text
        /// columns read with ToString, such as Name, come back as an empty string for null.
        /// </summary>
        private JobInfoDto CreateJobInfoFromDataReader(IDataReader job)
        {
            JobInfoDto jobModel = new JobInfoDto
            {
                Name = job["Name"].ToString(),
                Id = job["JobId"].ToString(),
                JobType = job["Type"].ToString(),
                Description = job["Description"].ToString(),
                ComputerName = job["ComputerName"].ToString(),
                AgentId = new Guid(job["AgentId"].ToString()),
                AgentName = job["agentName"].ToString(),
                IsNative = (bool)job["NativeJob"],
                VaultComputerId = job["VaultComputerId"] != DBNull.Value ? new Guid(job["VaultComputerId"].ToString()) : Guid.Empty,
                CreatedDateTime = Convert.ToDateTime(job["CreatedOn"]),
                CompanyId = job["companyID"] != DBNull.Value ? new Guid(job["companyID"].ToString()) : Guid.Empty,
                JobSurrogateId = Convert.ToInt32(job["JobSurrogateID"]),
                Applicationawareness = job["Applicationawareness"] != DBNull.Value ? (bool)job["Applicationawareness"] : false,
                EnableVMApplicationAwareness = job["EnableVMApplicationAwareness"] != DBNull.Value && (bool)job["EnableVMApplicationAwareness"],
                BypassSatellite = job["BypassSatellite"] != DBNull.Value ? (bool)job["BypassSatellite"] : false,
                VaultRegistrationId = job["VaultRegistrationId"] != DBNull.Value ? Convert.ToInt32(job["VaultRegistrationId"]) : 0,
                ParentJobSurrogateId = job["ParentJobSurrogateId"] != DBNull.Value ? Convert.ToInt32(job["ParentJobSurrogateId"]) : 0,
                IsDeleted = (bool)job["IsDeleted"],
                DeletionDate = job["DeletionDate"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(job["DeletionDate"]),
                UpdatedDateTime = Convert.ToDateTime(job["LastUpdatedOn"]),
                LastBackupStatus = job["LastBackupStatus"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(job["LastBackupStatus"]),
                ReplicationStatus = job["ReplicationStatus"] != DBNull.Value ? job["ReplicationStatus"].ToString() : null,
                VaultId = job["VaultId"] != DBNull.Value ? new Guid(job["VaultId"].ToString()) : Guid.Empty,
                VaultProfileId = job["VaultProfileId"] != DBNull.Value ? new Guid(job["VaultProfileId"].ToString()) : Guid.Empty,
                VaultType = job["VaultType"] != DBNull.Value ? job["VaultType"].ToString() : null,
                ScheduledVaultDeletionTime = SqlHelper.GetNullableDateTimeOffset(job, "ScheduledDeletionTime"),
                NumberOfRetries = Convert.ToInt32(job["NumberOfRetries"]),
                DelayBeforeRetry = Convert.ToInt32(job["DelayBeforeRetry"]),
                AgentStatus = job["AgentStatus"] != DBNull.Value ? Convert.ToInt32(job["AgentStatus"]) : 0,
                AgentLastPresent = job["AgentLastPresent"] ==DBNull.Value ? (DateTime?)null : Convert.ToDateTime(job["AgentLastPresent"]),
                CompanyName = job["CompanyName"].ToString(),
                RansomwareStatusId = (JobInfoDto.RansomwareStatus)(job["RansomwareStatusId"] != DBNull.Value ? Convert.ToInt32(job["RansomwareStatusId"]) : 0),
                IsEntireServerIncluded = (bool)job["IsEntireServerIncluded"]
            };

            // Both stay null unless the matching status columns are present, and the DTO receives
            // them as null in that case.
            JobLastBackupDto jobLastBackup = null;
            JobLastRestoreDto jobLastRestore = null;

            // A backup status row fills both originalSize and lastBackupSize from the same
            // BackupStatusOriginalSize column, as signed and unsigned. It also sets IsDeferred,
            // StatusType and LastStatus on the job, and these keep their defaults when the row is
            // absent.
            if (!DBNull.Value.Equals(job["BackupStatusJobId"]))
            {
              jobLastBackup = new JobLastBackupDto();
              jobLastBackup.originalSize = Convert.ToInt64(job["BackupStatusOriginalSize"]);
              jobLastBackup.lastBackupSize = Convert.ToUInt64(job["BackupStatusOriginalSize"]);
              jobLastBackup.latestBackupTime = Convert.ToDateTime(job["BackupStatusDateTime"]);
              jobLastBackup.lastWarningNumber = Convert.ToInt32(job["BackupStatusWarnings"]);
              jobLastBackup.lastErrorNumber = Convert.ToInt32(job["BackupStatusErrors"]);
              jobLastBackup.jobResult = job["BackupStatusResult"].ToString();
              jobModel.IsDeferred = (bool)job["BackupStatusIsDeferred"];
              jobModel.StatusType = job["BackupStatusType"].ToString();
              jobModel.LastStatus = job["BackupStatusResult"].ToString();
            }

            // A last successful backup can exist without a status row, so the DTO is created here
            // if needed. When both exist, one object carries both sets of fields. The job's
            // OriginalSize comes from this column, not from the status row.
            if (!DBNull.Value.Equals(job["LastBackupJobId"]))
            {
              if (jobLastBackup == null)
              {
                jobLastBackup = new JobLastBackupDto();
              }
              jobModel.OriginalSize = Convert.ToInt64(job["LastBackupOriginalSize"]);
              jobLastBackup.lastSuccessfulBackupSize = Convert.ToUInt64(job["LastBackupOriginalSize"]);
              jobLastBackup.lastSuccessfulBackupTime = Convert.ToDateTime(job["LatestBackupTime"]);
            }

            // The restore sub-object is independent of the backup ones and is built only when a
            // restore status job id is present.
            if (!DBNull.Value.Equals(job["RestoreStatusJobId"]))
            {
              jobLastRestore = new JobLastRestoreDto();
              jobLastRestore.originalSize = Convert.ToUInt64(job["RestoreStatusOriginalSize"]);
              jobLastRestore.latestRestoreTime = Convert.ToDateTime(job["RestoreStatusDateTime"]);
              jobLastRestore.lastWarningNumber = Convert.ToInt32(job["RestoreStatusWarnings"]);
              jobLastRestore.lastErrorNumber = Convert.ToInt32(job["RestoreStatusErrors"]);
              jobLastRestore.jobResult = job["RestoreStatusResult"].ToString();
            }

            jobModel.JobLastBackupDto = jobLastBackup;
            jobModel.JobLastRestoreDto = jobLastRestore;

            // The value passes through Convert.ToSingle before widening to double, so it carries
            // float precision. For example, 0.1 arrives as about 0.10000000149.
            jobModel.SkippedRate = job["SkippedRate"] == DBNull.Value ? (double?)null : Convert.ToSingle(job["SkippedRate"]);

            return jobModel;
        }
    }
}
