/*
 * Adapts agent and job reference objects to the data access layer. Each method takes the AgentId
 * and JobId out of its references and forwards them, with any type string, to the injected
 * ILogRepositoryAccess, then returns that result unchanged. A job log storage object is turned
 * into a data transfer object before it is stored. The only state is the access object set once in
 * the constructor.
 */
using System;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Log;
using TalviVel.UI.Shared.Business.Log.LogGathererStorage;
using TalviVel.UI.Shared.DataAccess;

namespace TalviVel.UI.Shared.Business
{
    public class LogRepository: ILogRepository
    {
        #region Fields

        private ILogRepositoryAccess repositoryAccess;
        #endregion

        public LogRepository(ILogRepositoryAccess repositoryAccess)
        {
            // Rejecting null here means the forwarding methods below can use the access object
            // without a check of their own.
            if (repositoryAccess == null)
            {
                throw new ArgumentNullException("dataContextAccess");
            }
            this.repositoryAccess = repositoryAccess;
        }

        public void StoreLogLastUpdatedTime(AgentReference agentReference, DateTime lastUpdated)
        {
            // A null agent reference throws NullReferenceException here before the access layer is
            // reached. The same holds for each reference argument in the methods below.
            this.repositoryAccess.StoreLogsLastUpdatedTimeForAgent(agentReference.AgentId, lastUpdated);
        }

        public DateTime GetLastLogsUpdatedTimeForAgent(AgentReference agentReference)
        {
            return this.repositoryAccess.GetLastLogsUpdatedTimeForAgent(agentReference.AgentId);
        }

        public void StoreLastUpdatedJobLog(JobLogStorage jobLogStorage)
        {
            // The access layer receives the converted data transfer object, not the business-layer
            // storage object.
            this.repositoryAccess.StoreLastUpdatedJobLog(jobLogStorage.ToDataTransferObject());
        }

        public DateTime GetMostRecentActivityDate(JobReference jobReference, AgentReference agentReference, string type)
        {
            return this.repositoryAccess.GetMostRecentActivityDate(jobReference.JobId, agentReference.AgentId, type);
        }

        public bool CheckForJobActivity(JobReference jobReference, AgentReference agentReference, string type)
        {
            return this.repositoryAccess.CheckForJobActivity(jobReference.JobId, agentReference.AgentId, type);
        }
        public string GetJobCompletionResult(JobReference jobReference, AgentReference agentReference, string type)
        {
            return this.repositoryAccess.GetJobCompletionResult(jobReference.JobId, agentReference.AgentId, type);
        }

        public bool GetFailingJobFlag(JobReference jobReference, AgentReference agentReference, string type)
        {
            return this.repositoryAccess.GetFailingJobFlag(jobReference.JobId, agentReference.AgentId, type);
        }

        public DateTime GetBaseDate(JobReference jobReference, AgentReference agentReference, string type)
        {
            return repositoryAccess.GetBaseDate(jobReference.JobId, agentReference.AgentId, type);
        }
    }
}
