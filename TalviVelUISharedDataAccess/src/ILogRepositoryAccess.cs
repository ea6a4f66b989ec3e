using System;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess
{
    /// <summary>
    /// Provides access to the Log(s) in the Repository
    /// </summary>
    public interface ILogRepositoryAccess
    {
        /// <summary>
        /// Stores the last updated agent log time.
        /// </summary>
        /// <param name="agentID">The agent ID.</param>
        /// <param name="lastUpdated">The last updated time.</param>
        void StoreLogsLastUpdatedTimeForAgent(Guid agentID, DateTime lastUpdated);

        /// <summary>
        /// Gets the last agent log updated time for agent.
        /// </summary>
        /// <param name="agentID">The agent ID.</param>
        /// <returns></returns>
        DateTime GetLastLogsUpdatedTimeForAgent(Guid agentID);
        
        /// <summary>
        /// Stores the last updated job log time.
        /// </summary>
        /// <param name="jobLogStorageDto">The job log storage dto.</param>
        void StoreLastUpdatedJobLog(JobLogStorageDto jobLogStorageDto);

        /// <summary>
        /// Gets the most recent job activity log timestamp from the JobStatusLog table.
        /// </summary>
        /// <param name="JobID">The job ID.</param>
        /// <param name="agentID">The agent ID.</param>
        /// <param name="type">Job status log type.</param>
        /// <returns></returns>
        DateTime GetMostRecentActivityDate(String JobID, Guid agentID, string type);

        /// <summary>
        /// Verifies the existence of job activity log entries within the JobStatusLog table.
        /// </summary>
        /// <param name="JobID">The job ID.</param>
        /// <param name="agentID">The agent ID.</param>
        /// <param name="type">Job status log type.</param>
        /// <returns></returns>
        bool CheckForJobActivity(String JobID, Guid agentID, string type);


        /// <summary>
        /// Gets the result of job completion from the JobStatus table.
        /// </summary>
        /// <param name="jobID">The job ID.</param>
        /// <param name="agentID">The agent ID.</param>
        /// <param name="type">Job status log type.</param>
        /// <returns></returns>
        string GetJobCompletionResult(String jobID, Guid agentID, string type);

        /// <summary>
        /// Gets job activity log FailingJobFlag from the JobStatusLog table.
        /// </summary>
        /// <param name="jobID">The job ID.</param>
        /// <param name="agentID">The agent ID.</param>
        /// <param name="type">Job status log type.</param>
        /// <returns></returns>
        bool GetFailingJobFlag(String jobID, Guid agentID, string type);

        /// <summary>
        /// Gets the latest base date of the job activity log when there are more than one FailingJobFlags in CV DB.
        /// </summary>
        /// <param name="jobID">The job ID.</param>
        /// <param name="agentID">The agent ID.</param>
        /// <param name="type">Job status log type.</param>
        /// <returns></returns>
        DateTime GetBaseDate(String jobID, Guid agentID, string type);
    }
}
