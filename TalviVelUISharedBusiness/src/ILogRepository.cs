/*
 * Stores and queries log activity per agent and job. It tracks when an agent's logs were last
 * updated, the latest job log record, and per-job activity, failure, completion result, most
 * recent activity and base date. Each job query takes a job reference, an agent reference and a
 * type string together, so all three identify the entry.
 */
using System;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Log.LogGathererStorage;

namespace TalviVel.UI.Shared.Business
{
    public interface ILogRepository
    {
        void StoreLogLastUpdatedTime(AgentReference agentReference, DateTime lastUpdated);

        DateTime GetLastLogsUpdatedTimeForAgent(AgentReference agentReference);

        void StoreLastUpdatedJobLog(JobLogStorage jobLogStorage);

        DateTime GetMostRecentActivityDate(JobReference jobReference, AgentReference agentReference, string type);

        bool CheckForJobActivity(JobReference jobReference, AgentReference agentReference, string type);

        bool GetFailingJobFlag(JobReference jobReference, AgentReference agentReference, string type);

        string GetJobCompletionResult(JobReference jobReference, AgentReference agentReference, string type);

        DateTime GetBaseDate(JobReference jobReference, AgentReference agentReference, string type);
    }
}
