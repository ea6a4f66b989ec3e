/*
 * Builds a job configuration DTO from cached job rows, but only while that cache may still be
 * used. Execute stores the caller's hour limit in a field, then calls validJobCacheInDatabase,
 * which finds the job by surrogate id or by job id and agent id. That check passes outright for
 * Server and AD jobs; for other jobs it uses cacheIsNotExpired, which reads the stored limit.
 * After the check passes, the job is loaded in full and combined with its processing options,
 * encryption settings, sources with optional credentials, vault name and retention settings.
 */
namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    #region USING DIRECTIVES

    using System;
    using System.Linq;
    using TalviVel.Shared.Constants;
    using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
    using TalviVel.UI.Shared.DataAccess.Linq;
    using TalviVel.UI.Shared.Logging;
    using TalviVel.UI.Shared.Utility;
    using Linq;

    #endregion

    public class LoadJobConfigurationCommand : ILoadJobConfigurationCommand
    {
        private IDatabaseFactory databaseFactory;

        /** THIS IS INTERNAL ONLY TO MAKE UNIT TESTING EASIERF */
        internal int maxValidityHoursForCache;

        public LoadJobConfigurationCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        /// <summary>
        /// Loads the cached configuration of a job with its sources, processing options and
        /// encryption. Null when validJobCacheInDatabase finds no job or an expired cache for the
        /// given hour limit.
        /// </summary>
        public JobConfigDto Execute(int? jobSurrogateId, string jobId, Guid agentId, int maxValidityHoursForCache)
        {
            // This assignment must come before the validity check, because cacheIsNotExpired
            // compares against this field, not against the parameter.
            this.maxValidityHoursForCache = maxValidityHoursForCache;
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                if (!validJobCacheInDatabase(dataContext, jobSurrogateId, jobId, agentId))
                {
                    return null;
                }

                // Uses the same key choice as the check: the surrogate id when present, otherwise
                // the job id together with the agent id.
                var job = jobSurrogateId != null
                    ? dataContext.GetTable<Job>().First(j => j.JobSurrogateID == jobSurrogateId)
                    : dataContext.GetTable<Job>().First(j => j.JobId == jobId && j.AgentId == agentId);
                // SingleOrDefault gives null when the job has no processing row, and the DTO then
                // gets a null JobProcessingOption. More than one matching row makes it throw.
                var processing = dataContext.GetTable<JobProcessingOption>().SingleOrDefault(p => p.JobSurrogateId == job.JobSurrogateID);
                // A missing encryption row works the same way and leads to a null JobEncryption.
                var encryption = dataContext.GetTable<JobEncryption>().SingleOrDefault(e => e.JobSurrogateId == job.JobSurrogateID);
                // The group join with DefaultIfEmpty makes this a left outer join, so sources
                // without credentials are kept, paired with a null credential. The int? cast lets
                // the nullable CredentialsId be compared with the key. ToList reads the rows so
                // the later projection runs in memory.
                var sources = (from source in dataContext.GetTable<JobSource>()
                               join credential in dataContext.GetTable<Credential>() on source.CredentialsId equals (int?)credential.CredentialsId into credentials
                               from credential in credentials.DefaultIfEmpty()
                               where source.JobSurrogateId == job.JobSurrogateID
                               select new { source, credential }).ToList();

                // The DTO is built inside the using block because VaultName and RetentionSettings
                // run further queries on the same context while the initializer is evaluated. The
                // nullable SQL and VM application-awareness flags fall back to false.
                return new JobConfigDto
                {
                    JobId = job.JobId,
                    AgentId = job.AgentId,
                    ComputerName = job.ComputerName,
                    Description = job.Description,
                    Name = job.Name,
                    IsNative = job.NativeJob,
                    JobType = job.Type,
                    VaultComputerId = job.VaultComputerId,
                    JobSurrogateId = job.JobSurrogateID,
                    CustomInfo = job.CustomInfo?.ToString(),
                    Applicationawareness = job.Applicationawareness,
                    BypassSatellite = job.BypassSatellite,
                    VaultRegistrationId = job.VaultRegistrationId,
                    VaultName = dataContext.GetTable<VaultRegistration>().Where(v => v.VaultRegistrationId == job.VaultRegistrationId).Select(v => v.VaultName).SingleOrDefault(),
                    Log_CreateLog = job.LogCreateLog,
                    Log_Format = job.LogFormat,
                    Log_Level = job.LogLevel,
                    Log_MaxCopies = job.LogMaxCopies,
                    Log_PurgeExpiredOnly = job.LogPurgeExpiredOnly,
                    ParentJobSurrogateId = job.ParentJobSurrogateId,
                    IsDeleted = job.IsDeleted,
                    DeletionDate = job.DeletionDate,
                    LastUpdatedOn = job.LastUpdatedOn,
                    ForceExpiry = job.ForceExpiry,
                    Signature = job.Signature,
                    SqlVolumes = job.SqlVolumes,
                    EnableSqlApplicationAwareness = job.EnableSqlApplicationAwareness ?? false,
                    JobSources = sources.Select(s => new JobSourceDto
                    {
                        JobId = job.JobId,
                        AgentId = job.AgentId,
                        JobSurrogateId = s.source.JobSurrogateId,
                        JobSourceId = s.source.JobSourceId,
                        Credentials = s.credential == null ? null : new CredentialDto
                        {
                            CredentialsId = s.credential.CredentialsId,
                            CredentialConsumer = s.credential.CredentialConsumer,
                            CredentialMethod = s.credential.CredentialMethod,
                            Profile = s.credential.Profile,
                            UserName = s.credential.UserName,
                            Domain = s.credential.Domain,
                            LastUpdatedOn = s.credential.LastCacheUpdate
                        },
                        DataSource = s.source.DataSource,
                        ReplaceLockedFiles = s.source.ReplaceLockedFiles,
                        IncludeSelectionItems = s.source.IncludeSelectionItems?.ToString(),
                        ExcludeSelectionItems = s.source.ExcludeSelectionItems?.ToString(),
                        Parameters = s.source.Parameters?.ToString(),
                        TopLevelContainer = s.source.TopLevelContainer?.ToString(),
                        UseOriginalDirectories = s.source.UseOriginalDirectories,
                        CreateSubDirectories = s.source.CreateSubDirectories,
                        LastUpdatedOn = s.source.LastCacheUpdate,
                        AppAwareSettings = s.source.AppAwareSettings?.ToString()
                    }).ToList(),
                    JobProcessingOption = processing == null ? null : new JobProcessingOptionDto
                    {
                        BackupOpenFiles = processing.BackupOpenFiles,
                        CompressionLevel = processing.CompressionLevel,
                        CreateLocalCatalog = processing.CreateLocalCatalog,
                        DeferAfter = processing.DeferAfter,
                        DeltaBlockSize = processing.DeltaBlockSize,
                        DeltaProcessing = processing.DeltaProcessing,
                        Destination = processing.Destination,
                        DisablePreScan = processing.DisablePreScan,
                        NameEncoding = processing.NameEncoding,
                        QuickFileScan = processing.QuickFileScan,
                        RetentionSettings = LoadJobScheduleListCommand.ToDto(dataContext.GetTable<AgentRetentionSetting>().SingleOrDefault(r => r.AgentRetentionSettingsId == processing.AgentRetentionSettingsId)),
                        LastUpdatedOn = processing.LastCacheUpdate
                    },
                    JobEncryption = encryption == null ? null : new JobEncryptionDto
                    {
                        PasswordHint = encryption.PasswordHint,
                        EncryptionMethod = encryption.EncryptionMethod,
                        LastUpdatedOn = encryption.LastUpdatedOn
                    },
                    DeleteOracleArchiveLogs = job.DeleteOracleArchiveLogs,
                    NumberOfDaysToKeepArchivedOracleLogs = job.NumberOfDaysToKeepArchivedOracleLogs,
                    NumberOfRetries = job.NumberOfRetries,
                    DelayBeforeRetry = job.DelayBeforeRetry,
                    EnableVMApplicationAwareness = job.EnableVMApplicationAwareness ?? false,
                    EnableRansomwareDetection = job.EnableRansomwareDetection,
                    EnableBackupVerification = job.EnableBackupVerification
                };
            }
        }

        /// <summary>
        /// Decides whether the cached job rows may be served. It projects only the columns that
        /// decision needs rather than whole job rows.
        /// </summary>
        private bool validJobCacheInDatabase(TalviVel.UI.Shared.DataAccess.Linq.IDataContextAccess dataContext, int? jobSurrogateId, string jobId, Guid? agentId)
        {
            var hasCacheFile = false;

            var jobQuery = dataContext.GetTable<Job>()
                .Select(job => new
                {
                    job.JobId,
                    job.AgentId,
                    job.JobSurrogateID,
                    job.Signature,
                    job.ForceExpiry,
                    job.LastCacheUpdate,
                    job.Type
                });

            // The surrogate id takes priority. Job id and agent id are used only when the
            // surrogate id is null and the job id is not empty.
            if (jobSurrogateId != null)
            {
                jobQuery = jobQuery.Where(j => j.JobSurrogateID == jobSurrogateId);
            }
            else if (!String.IsNullOrEmpty(jobId) && agentId != null)
            {
                jobQuery = jobQuery.Where(j => j.JobId == jobId && j.AgentId == agentId);
            }

            // Any and ToList are two separate queries. Only the first returned row is used, and no
            // ordering is applied, so the key should identify a single job.
            if (jobQuery.Any())
            {
                var job = jobQuery.ToList()[0];

                var jobTypeNameValue = EnumParser.Parse(job.Type, JobTypeName.Undefined);

                // Server and AD jobs count as cached whatever their signature, expiry flag or age.
                // For example, an AD job with ForceExpiry set still passes, while any other type
                // must also pass cacheIsNotExpired.
                hasCacheFile = jobTypeNameValue == JobTypeName.Server || jobTypeNameValue == JobTypeName.AD ||
                               cacheIsNotExpired(job.Signature, job.ForceExpiry, job.LastCacheUpdate);
            }

            return hasCacheFile;
        }

        /// <summary>
        /// All four conditions must hold: a non-empty signature, no forced expiry, a recorded last
        /// update, and an age within maxValidityHoursForCache measured from DateTime.UtcNow. With a
        /// limit of 24, a reported difference of 30 hours fails and one of exactly 24 passes, since
        /// the comparison is inclusive.
        /// </summary>
        private bool cacheIsNotExpired(string signature, bool forceExpiry, DateTime? lastCacheUpdate)
        {
            return !String.IsNullOrEmpty(signature) &&
                   !forceExpiry &&
                   lastCacheUpdate != null &&
                   (DateTimeFormatter.GetTotalHourDifference(DateTime.UtcNow,
                        Convert.ToDateTime(lastCacheUpdate)) <= maxValidityHoursForCache);
        }
    }
}
