/*
 * Joins IAgentAPI with IAgentInternal and adds cache-aware saves for existing and new jobs.
 */
using TalviVel.UI.Shared.Business.Jobs;

namespace TalviVel.UI.Shared.Business.Agents
{
    public interface IAgentAPIInternal : IAgentAPI, IAgent, IAgentInternal
    {
        void SaveExistingJobWithCache(AbstractJob job, bool includeCacheSave, out AlertStatus agentResponse);

        /// <summary>
        /// jobId is passed by ref, so the implementation can read the caller's value and reassign
        /// it.
        /// </summary>
        void SaveNewJobWithCache(AbstractJob job, ref string jobId, bool includeCacheSave, out AlertStatus agentResponse);
    }
}
