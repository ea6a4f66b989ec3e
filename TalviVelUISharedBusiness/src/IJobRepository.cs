using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.CustomCommands;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Jobs.Schedule;
using TalviVel.UI.Shared.Business.Users;

namespace TalviVel.UI.Shared.Business
{
    /// <summary>Interface for accessing job data.</summary>
    public interface IJobRepository
    {

        /// <summary>
        /// Get Job yesterday's last full backup info
        /// Job last backup information includes started date time and total online size.
        /// </summary>
        /// <param name="agentReference">Reference identifier of the agent that the job resided.</param>
        /// <param name="jobReference">Reference identifier of the job being retrieved</param>
        /// <returns>JobLastBackupInfo object containing the job's last backup information</returns>
        JobLastBackupInfo GetJobLastBackupInfo(AgentReference agentReference, JobReference jobReference);

        /// <summary>
        /// Retrieves a list of custom job information associated with the agent, customjobs include both enabled and disabled jobs.
        /// </summary>
        /// <returns>Read only collection of job summaries.</returns>
        ReadOnlyCollection<JobInfo> LoadCustomJobInfosByAgentId(Guid agentId);
        
        /// <summary>
        /// Searches jobs in a company for a user. When the flag is set, the search covers all
        /// agents in the company rather than only the user's agents.
        /// </summary>
        ReadOnlyCollection<JobInfo> SearchJobs(JobSearchCriteria jobSearchCriteria, Guid companyId, Guid userId, bool includeAllAgentsInCompany);

        /// <summary>
        /// Same scope as the criteria overload, but the search is given as a SQL string.
        /// </summary>
        ReadOnlyCollection<JobInfo> SearchJobs(string jobSearchSQLString, Guid companyId, Guid userId, bool includeAllAgentsInCompany);

        /// <summary>
        /// Loads jobs using the companies, user, agent and job id.
        /// </summary>
        /// <param name="companyIds">Companies to limit the scope of the jobs.</param>
        /// <param name="userId">User to limit the scope of the jobs.</param>
        /// <param name="agentId">Agent to limit the scope of the jobs.</param>
        /// <param name="jobId">Job Id of the job to search.</param>
        /// <returns>A collection of JobInfo objects.</returns>
        ReadOnlyCollection<JobInfo> LoadJobs(IEnumerable<Guid> companyIds, Guid? userId, Guid? agentId, string jobId);

        /// <summary>
        /// Loads jobs using the companies, user, agent and job id. Include deleted Jobs.
        /// </summary>
        /// <param name="companyIds">Companies to limit the scope of the jobs.</param>
        /// <param name="userId">User to limit the scope of the jobs.</param>
        /// <param name="agentId">Agent to limit the scope of the jobs.</param>
        /// <param name="jobId">Job Id of the job to search.</param>
        /// <returns>A collection of JobInfo objects.</returns>
        ReadOnlyCollection<JobInfo> LoadJobsIncludeDeletedJobs(IEnumerable<Guid> companyIds, Guid? userId, Guid? agentId, string jobId);

        /// <summary>Loads a list of Schedules for a specified job.</summary>
        /// <param name="jobId">Job Id of the job to search.</param>
        /// <param name="agentId">Agent to limit the scope of the job.</param>
        /// <returns>A list of Job schedules.</returns>
        List<ScheduleCache> LoadJobSchedules(string jobId, Guid agentId);

        /// <summary>Loads a list of Job Status information for a specified job.</summary>
        /// <param name="jobId">Job Id of the job to search.</param>
        /// <param name="agentId">Agent to limit the scope of the job.</param>
        /// <param name="type">Set the type of job status you want to load.</param>
        /// <returns>A list of Job Status information.</returns>
        List<JobStatusLogInfo> LoadJobStatusLogs(string jobId, Guid agentId, TalviVel.Shared.Constants.JobStatusType type);
        /// <summary>Check if the schedule identifier is valid.</summary>
        /// <param name="identifer">Schedule identifier to validate.</param>
        /// <returns>Boolean value with the results.</returns>
        bool ValidateJobSchedule(string identifer);
        /// <summary>Loads the child jobs of an agent.</summary>
        /// <param name="agentId">Agent to limit the scope of the job.</param>
        /// <param name="childJobIds">Child job Ids.</param>
        /// <param name="VMIds">Virtual Machine Ids.</param>
        /// <returns>A collection of JobInfo objects.</returns>
        ReadOnlyCollection<JobInfo> LoadChildJobs(Guid? agentId, IEnumerable<string> childJobIds, IEnumerable<string> VMIds);

        /// <summary>
        /// Returns settings for missed jobs as key and value pairs.
        /// </summary>
        IEnumerable<System.Collections.Generic.KeyValuePair<string,string>> GetMissedJobSettings();


        /// <summary> Number of jobs in the system </summary>
        /// <returns> number of jobs </returns>
        int LoadTotalNumberOfJobs();

        /// <summary>Loads job status report entities for specified companies and period.</summary>
        /// <param name="companyIds">Company IDs.</param>
        /// <param name="reportingPeriodInMinutes">Reporting period in minutes.</param>
        /// <param name="excludeSuccessfulEntries">Flag to exclude successful entries.</param>
        /// <returns>Job status report entities.</returns>
        List<JobStatusReportEntry> LoadJobStatusReportForCompanies(List<Guid> companyIds, uint reportingPeriodInMinutes, bool excludeSuccessfulEntries);

        /// <summary>Loads the custom command report for companies.</summary>
        /// <param name="companyId">The company identifier.</param>
        /// <returns>The custom command reports.</returns>
        IEnumerable<CustomCommandReportEntry> LoadCustomCommandReport(Guid companyId);
    }
}
