/*
 * Extends IAgent with page readers for job and agent log files, Active Directory and cluster
 * checks for a given safeset, and cache-aware saving of configuration and loading of jobs.
 */
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Log.Reader;

namespace TalviVel.UI.Shared.Business.Agents
{
    public interface IAgentAPI : IAgent
    {
        ILogFilePageReader GetJobLogFilePageReader(string logFileName, JobReference jobReference);

        ILogFilePageReader GetAgentLogFilePageReader(string logFileName);

        ActiveDirectoryState GetActiveDirectoryState(string jobId, uint safesetId);

        bool IsClusterBackedUp(JobReference jobId, uint safesetId);

        /// <summary>
        /// agentResponse is an out parameter, so every normal return assigns an AlertStatus.
        /// </summary>
        void SaveAgentConfigurationWithCache(AgentConfiguration agentConfiguration, int maxValidityHoursForCachedData, out AlertStatus agentResponse);

        IJob LoadJobWithCache(JobReference jobReference, bool fromCache, int maxValidityHoursForCachedData);
    }
}
