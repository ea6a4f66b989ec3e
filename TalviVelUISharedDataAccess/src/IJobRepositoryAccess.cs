using System;
using System.Collections.Generic;
using bans;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess
{
    /// <summary>
    /// Provides access to the Job(s) in the Repository
    /// </summary>
    public interface IJobRepositoryAccess
    {
        /// <summary>
        /// Get the last backup information
        /// </summary>
        /// <param name="agentId">The id of the agent that is being running the last backup</param>
        /// <param name="jobId">Id of the job for which to get the last backup information</param>
        /// <returns></returns>
        JobLastBackupDto GetLastBackupInfo(Guid agentId, string jobId);

        /// <summary>
        /// Load all of the job info for the given agent id
        /// </summary>
        /// <param name="agentId">The agent id of the job's parent agent</param>
        /// <returns>A list of JobInfoDtos</returns>
        IList<JobInfoDto> LoadCustomJobInfosByAgentId(Guid agentId);

        /// <summary>
        /// Get all of the job info that match the criteria provided.
        /// </summary>
        /// <param name="whereClause">Optional where clause.</param>
        /// <param name="companyId">The current company id.</param>
        /// <param name="userId">The user id.</param>
        /// <param name="includeAllAgentsInCompany">if set to <c>true</c> [include all agents in company].</param>
        /// <returns></returns>
        IList<JobInfoDto> SearchJobs(String whereClause, Guid companyId, Guid userId, bool includeAllAgentsInCompany);

        /// <summary>
        /// Load all of the job info for the given agent id and type
        /// if omitted, all specified criteria will be ignored and all jobs returned
        /// </summary>
        /// <param name="companyIds">The company id of the currently logged in user</param>
        /// <param name="userId">The user id of the job being retieved</param>
        /// <param name="agentId">The agent Id of the job being retrieved</param>
        /// <param name="jobId">The id of the job we are interested in retreiving</param>
        /// <returns>A list of JobInfoDtos</returns>
        IList<JobInfoDto> LoadJobs(IEnumerable<Guid> companyIds, Guid? userId, Guid? agentId, string jobId);

        /// <summary>
        /// Load all of the job info for the given agent id and type
        /// if omitted, all specified criteria will be ignored and all jobs returned
        /// </summary>
        /// <param name="companyIds">The company id of the currently logged in user</param>
        /// <param name="userId">The user id of the job being retieved</param>
        /// <param name="agentId">The agent Id of the job being retrieved</param>
        /// <param name="jobId">The id of the job we are interested in retreiving</param>
        /// <param name="jobSurrogateId">The surrogateid of the job</param>
        /// <returns>A list of JobInfoDtos</returns>
        IList<JobInfoDto> LoadJobs(IEnumerable<Guid> companyIds, Guid? userId, Guid? agentId, string jobId, int? jobSurrogateId);

        /// <summary>
        /// Loads the job schedules.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        /// <param name="agentId">The agent id.</param>
        /// <returns></returns>
        IList<JobScheduleDto> LoadJobSchedules(string jobId, Guid agentId);

        /// <summary>
        /// Loads the job status logs.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        /// <param name="agentId">The agent id.</param>
        /// <param name="type">Type of the job status.</param>
        /// <returns></returns>
        List<JobStatusLogDto> LoadJobStatusLogs(string jobId, Guid agentId, JobStatusType type);

        /// <summary>
        /// Validates the job schedule.
        /// </summary>
        /// <param name="identifer">The identifer.</param>
        /// <returns></returns>
        bool ValidateJobSchedule(string identifer);

        /// <summary>
        /// Get all of the child job info for the child jobs id's provided
        /// </summary>
        /// <param name="agentId">Agent id</param>
        /// <param name="childJobIds">Id of the Parent or Core job</param>
        /// <param name="VMIds"> Virtual machine ids associated with the child jobs</param>
        /// <returns>A list of JobInfoDtos</returns>
        IList<JobInfoDto> LoadChildJobs(Guid? agentId, IEnumerable<String> childJobIds, IEnumerable<String> VMIds);

        /// <summary>
        /// Gets the missed job settings.
        /// </summary>
        /// <returns></returns>
        IEnumerable<KeyValuePair<string, string>> GetMissedJobSettings();

        /// <summary>
        /// Loads the total number of configured jobs.
        /// Virtual machines are included in this count, child jobs are not (they are also jobs in the database).
        /// </summary>
        /// <returns></returns>
        int LoadTotalNumberOfJobs();

        /// <summary>
        /// Used to update job status in UI database
        /// </summary>
        /// <param name="jobEventData">Job Status Event</param>
        void SaveJobEvent(JobEvent jobEventData);

        /// <summary>
        /// Load the job status report for the specified list of companies
        /// </summary>
        /// <param name="companyIds">Company IDs.</param>
        /// <param name="reportingPeriod">Reporting Period Id.</param>
        /// <param name="returnAllEvents">Indicates whether to return all events for the specified reporting period (true), or to return the most recent job status event within that period.</param>
        /// <returns></returns>
        List<JobStatusReportEntryDto> LoadJobStatusReportForCompanies(List<Guid> companyIds, long reportingPeriod, bool returnAllEvents);

        /// <summary>
        /// Get custom command report ( All the agents in the company with last execution time for each command)
        /// </summary>
        /// <param name="companyId"></param>
        /// <returns></returns>
        IEnumerable<CustomCommandReportEntryDto> LoadCustomCommandReport(Guid companyId);
    }
}
