using TalviVel.Shared;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.CustomCommands;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Jobs.Schedule;
using TalviVel.UI.Shared.Business.Report;
using TalviVel.UI.Shared.DataAccess;
using TalviVel.UI.Shared.DataAccess.Database;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Constants = TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business
{
    /// <summary>
    /// Turns data-access DTOs into business objects and maps data-access errors to business
    /// exceptions.
    /// </summary>
    public class JobRepository : IJobRepository
    {
        /// <summary>
        /// Gets the list of job type which are supported through the console
        /// </summary>
        public static ReadOnlyCollection<JobType> SupportedJobTypes = new ReadOnlyCollection<JobType>(
                                new List<JobType>() {
                                                        JobType.LocalFile, //Lightning / Thunder
                                                        JobType.Unc, //Lightning / Thunder
                                                        JobType.Nfs, //Lightning / Thunder
                                                        JobType.Exchange, //Lightning / Thunder
                                                        JobType.SqlServer, //Lightning / Thunder
                                                        JobType.Oracle, // Lightning / Thunder
                                                        JobType.ExchangeVss, // Lightning / Thunder
                                                        JobType.Exchange2010, // Lightning / Thunder
                                                        JobType.VSphere, // VShield
                                                        JobType.SqlServer2012, // Lightning / Thunder
                                                        JobType.VolumeImage, // Lightning / Thunder
                                                        JobType.HyperV, //Coordinator
                                                        JobType.ExchangeMapi, //Lightning / Thunder
                                                        JobType.SharePoint, //Lightning / Thunder
                                                        JobType.VDA                     //Thunder
                                                });
        /// <summary>
        /// The repository access object.
        /// </summary>
        private IJobRepositoryAccess repositoryAccess;
        /// <summary>
        /// Supplies the skipped-rate lifetime used to clear stale skipped rates on loaded jobs.
        /// </summary>
        private readonly ISiteManagementDatabase siteManagementDatabase;

        /// <summary>
        /// Initializes a new instance of the <see cref="JobRepository"/> class.
        /// </summary>
        /// <param name="repositoryAccess">the repository access object.</param>
        public JobRepository(IJobRepositoryAccess repositoryAccess, ISiteManagementDatabase siteManagementDatabase)
        {
            // Both dependencies are required; construction fails instead of deferring a null error
            // to the first query.
            this.repositoryAccess = repositoryAccess ?? throw new ArgumentNullException("repositoryAccess");
            this.siteManagementDatabase = siteManagementDatabase ?? throw new ArgumentNullException("siteManagementDatabase");
        }

        /// <summary>
        /// Gets last backup info for a specified job.
        /// </summary>
        /// <param name="agentReference">the reference to the agent the job is on.</param>
        /// <param name="jobReference">the reference to the job.</param>
        /// <returns>the last backup info.</returns>
        public JobLastBackupInfo GetJobLastBackupInfo(AgentReference agentReference, JobReference jobReference)
        {
            DataAccess.DataTransferObjects.JobLastBackupDto lastBackupDto;
            // agentReference and jobReference are dereferenced without checks, so a null reference
            // throws NullReferenceException.
            lastBackupDto = repositoryAccess.GetLastBackupInfo(agentReference.AgentId, jobReference.JobId);
            if (lastBackupDto != null)
            {
                return new JobLastBackupInfo(lastBackupDto);
            }
            // Returning null means no last-backup record; callers must handle it.
            return null;
        }

        /// <summary>
        /// Loads the custom job info given the agent Id.
        /// </summary>
        /// <param name="agentId">the id of the agent.</param>
        /// <returns>a collection of job infos.</returns>
        public ReadOnlyCollection<JobInfo> LoadCustomJobInfosByAgentId(Guid agentId)
        {
            IList<DataAccess.DataTransferObjects.JobInfoDto> jiDtos;
            jiDtos = repositoryAccess.LoadCustomJobInfosByAgentId(agentId);
            //copy the result to Job Info and add it to collection
            List<JobInfo> jiCollection = new List<JobInfo>();
            // An empty result gives an empty read-only collection, not null.
            foreach (DataAccess.DataTransferObjects.JobInfoDto jiDto in jiDtos)
            {
                jiCollection.Add(new JobInfo(jiDto));
            }
            return new ReadOnlyCollection<JobInfo>(jiCollection);
        }

        /// <summary>
        /// Gets the list of job info available given the search parameters.
        /// </summary>
        /// <param name="jobSearchCriteria">search settings to search with.</param>
        /// <param name="companyId">The Id of the Company the user is logged into.</param>
        /// <param name="userId">the user's Id to load jobs for.</param>
        /// <param name="includeAllAgentsInCompany">if true, include all agents in the company.</param>
        /// <returns>a collection of job info.</returns>
        public ReadOnlyCollection<JobInfo> SearchJobs(JobSearchCriteria jobSearchCriteria, Guid companyId, Guid userId, bool includeAllAgentsInCompany)
        {
            // The criteria object is reduced to its SQL string; the string overload does the work.
            return SearchJobs(jobSearchCriteria.JobSearchSQLString, companyId, userId, includeAllAgentsInCompany);
        }

        /// <summary>
        /// Gets the list of job info available given the search string.
        /// </summary>
        /// <param name="jobSearchSQLString">search sql query to query from.</param>
        /// <param name="companyId">The Id of the Company the user is logged into.</param>
        /// <param name="userId">the user's Id to load jobs for.</param>
        /// <param name="includeAllAgentsInCompany">if true, include all agents in the company.</param>
        /// <returns>a collection of job info.</returns>
        public ReadOnlyCollection<JobInfo> SearchJobs(string jobSearchSQLString, Guid companyId, Guid userId, bool includeAllAgentsInCompany)
        {
            IList<DataAccess.DataTransferObjects.JobInfoDto> jiDtos;
            // The search string goes to the data layer as is; this method does not inspect it.
            jiDtos = repositoryAccess.SearchJobs(jobSearchSQLString, companyId, userId, includeAllAgentsInCompany);

            //copy the result to Job Info and add it to collection
            List<JobInfo> jiCollection = new List<JobInfo>();
            foreach (DataAccess.DataTransferObjects.JobInfoDto jiDto in jiDtos)
            {
                jiCollection.Add(new JobInfo(jiDto));
            }
            return new ReadOnlyCollection<JobInfo>(jiCollection);
        }

        /// <summary>
        /// Loads the list of jobs for the agents available based on specifed filtering options.
        /// </summary>
        /// <param name="companyIds">The Id(s) of the Company the user is logged into</param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="agentId">Id of the agent.</param>
        /// <param name="jobId">Id of the job.</param>
        /// <returns>a collection of job infos.</returns>
        public ReadOnlyCollection<JobInfo> LoadJobs(
            IEnumerable<Guid> companyIds,
            Guid? userId,
            Guid? agentId,
            string jobId)
        {
            // Deleted jobs are filtered out here, in memory, after the full result set is loaded.
            ReadOnlyCollection<JobInfo> jiCollection = new ReadOnlyCollection<JobInfo>(repositoryAccess.LoadJobs(companyIds, userId, agentId, jobId).ToList().
                Where(jit => !jit.IsDeleted).ToList().
                Select(ji => new JobInfo(ji)).ToList());
            // Skipped rates are cleared before returning, so callers never see a stale rate.
            return UpdateJobsSkippedRateAccordingLastBackupDate(jiCollection);
        }

        /// <summary>
        /// Loads the list of jobs for the agents available based on specifed filtering options.
        /// </summary>
        /// <param name="companyIds">The Ids of the Companies the user is logged into</param>
        /// <param name="userId">Id of the user.</param>
        /// <param name="agentId">Id of the agent.</param>
        /// <param name="jobId">Id of the job.</param>
        /// <returns>a collection of job infos.</returns>
        public ReadOnlyCollection<JobInfo> LoadJobsIncludeDeletedJobs(
            IEnumerable<Guid> companyIds,
            Guid? userId,
            Guid? agentId,
            string jobId)
        {
            // Same load as LoadJobs without the deleted filter; the skipped-rate cleanup still
            // applies.
            ReadOnlyCollection<JobInfo> jiCollection = new ReadOnlyCollection<JobInfo>(repositoryAccess.LoadJobs(companyIds, userId, agentId, jobId).ToList().
                Select(ji => new JobInfo(ji)).ToList());
            return UpdateJobsSkippedRateAccordingLastBackupDate(jiCollection);
        }

        public List<ScheduleCache> LoadJobSchedules(string jobId, Guid agentId)
        {
            return repositoryAccess.LoadJobSchedules(jobId, agentId).
                Select(jobSchedulesDto => new ScheduleCache(jobSchedulesDto)).ToList();
        }

        /// <summary>
        /// Load the job status logs given the job and the type of the log
        /// </summary>
        /// <param name="jobId">the id of the job.</param>
        /// <param name="agentId">the id of the agent.</param>
        /// <param name="type">the job status log type.</param>
        /// <returns>a collection of job status logs.</returns>
        public List<JobStatusLogInfo> LoadJobStatusLogs(string jobId, Guid agentId, Constants.JobStatusType type)
        {
            return repositoryAccess.LoadJobStatusLogs(jobId, agentId, type)
                .Select(jobStatusLogDto => new JobStatusLogInfo(jobStatusLogDto)).ToList();
        }

        /// <summary>
        /// Validates the job schedule.
        /// </summary>
        /// <param name="identifer">the job schedule identifer.</param>
        public bool ValidateJobSchedule(string identifer)
        {
            try
            {
                // Only DataAccessException is translated. Other exceptions propagate unchanged.
                return repositoryAccess.ValidateJobSchedule(identifer);
            }
            catch (DataAccessException daex)
            {
                // A missing schedule gets its own reason; every other data-access failure becomes
                // a generic validation failure.
                if (daex.ErrorCode == DataAccessException.ReasonType.JobScheduleDoesNotExist)
                {
                    throw new JobBusinessException(JobBusinessException.ReasonType.JobScheduleDoesNotExist);
                }
                throw new JobBusinessException(JobBusinessException.ReasonType.JobScheduleValidationFailed);
            }
        }

        public ReadOnlyCollection<JobInfo> LoadChildJobs(Guid? agentId, IEnumerable<string> childJobIds, IEnumerable<string> VMIds)
        {
            return new ReadOnlyCollection<JobInfo>(repositoryAccess.LoadChildJobs(agentId, childJobIds, VMIds).Select(j => new JobInfo(j)).ToList());
        }

        /// <summary>
        /// Gets the missed job settings specified in the siteJobSettings.xml
        /// </summary>
        /// <returns>the missed job settings</returns>
        public IEnumerable<KeyValuePair<string, string>> GetMissedJobSettings()
        {
            IEnumerable<KeyValuePair<string, string>> keyValuePair = repositoryAccess.GetMissedJobSettings();
            // Materialises once so Any and the returned value do not enumerate the source twice.
            IList<KeyValuePair<string, string>> keyValuePairs = keyValuePair as IList<KeyValuePair<string, string>> ?? keyValuePair.ToList();
            // An empty settings set is treated as missing settings, never returned as an empty
            // list.
            if (!keyValuePairs.Any())
                throw new JobBusinessException(JobBusinessException.ReasonType.MissedJobSettingDoesNotExist);

            return keyValuePairs;
        }

        /// <summary>
        /// Loads the total number of jobs on a reseller portal system.
        /// </summary>
        /// <returns>total number of jobs.</returns>
        public int LoadTotalNumberOfJobs()
        {
            return repositoryAccess.LoadTotalNumberOfJobs();
        }

        /// <summary>
        /// Loads the Job Status Report for the given companies.
        /// </summary>
        /// <param name="excludeSuccessfulEntries">Specifies whether to include successful jobs in the report - warnings and errors are always included</param>
        public List<JobStatusReportEntry> LoadJobStatusReportForCompanies(List<Guid> companyIds, uint reportingPeriodInMinutes, bool excludeSuccessfulEntries)
        {
            var jobStatusReportEntryDtos = repositoryAccess.LoadJobStatusReportForCompanies(companyIds, reportingPeriodInMinutes, excludeSuccessfulEntries);
            // Sorts the list returned by the data layer in place, before mapping, so entry order
            // follows the comparer.
            jobStatusReportEntryDtos.Sort(new JobStatusReportEntryDtoComparer());

            return jobStatusReportEntryDtos.Select(jobStatusReportDto => new JobStatusReportEntry(jobStatusReportDto)).ToList();
        }

        /// <summary>
        /// Loads the Custom Command Report for the given company.
        /// </summary>
        public IEnumerable<CustomCommandReportEntry> LoadCustomCommandReport(Guid companyId)
        {
            // Returned lazily; each enumeration builds new entries from the data-access result.
            return repositoryAccess.LoadCustomCommandReport(companyId).Select(e => new CustomCommandReportEntry(e));
        }

        /// <summary>
        /// Changes the JobInfo objects in place. The read-only wrapper stops only adding and
        /// removing items.
        /// </summary>
        private ReadOnlyCollection<JobInfo> UpdateJobsSkippedRateAccordingLastBackupDate(ReadOnlyCollection<JobInfo> jobInfos)
        {
            // No configured lifetime means skipped rates are kept as loaded.
            var skippedRateLifeDurationInDays = siteManagementDatabase.GetSkippedRateLifeDurationInDays();

            if (!skippedRateLifeDurationInDays.HasValue)
                return jobInfos;

            foreach (var jobInfo in jobInfos)
            {
                // A null last-backup value, or one older than the lifetime, clears the rate.
                // Example: with 7 days and now at the 10th, anything before the 3rd is cleared.
                // This compares the value with UTC time, so it assumes LastBackupStatus holds a
                // UTC date.
                if (jobInfo.LastBackupStatus == null || jobInfo.LastBackupStatus < DateTime.UtcNow.AddDays(-skippedRateLifeDurationInDays.Value))
                    jobInfo.SkippedRate = null;
            }

            return jobInfos;
        }
    }
}
