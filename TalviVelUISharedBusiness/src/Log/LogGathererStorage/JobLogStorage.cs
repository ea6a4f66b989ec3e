/*
 * Plain holder of job log-gathering state that converts to JobLogStorageDto field by field.
 */
using System;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.Business.Log.LogGathererStorage
{
    public class JobLogStorage
    {
        public AgentReference agentReference;
        public JobReference jobReference;
        public DateTime jobLastUpdated;
        public bool isFailingJob;
        public string type;
        public DateTime baseDate;

        /// <summary>
        /// Only the ids are read from the two references, so both must be non-null. jobLastUpdated
        /// maps to lastUpdated.
        /// </summary>
        public JobLogStorageDto ToDataTransferObject()
        {
            return new JobLogStorageDto
            {
                agentID = agentReference.AgentId,
                jobID = jobReference.JobId,
                type = type,
                lastUpdated = jobLastUpdated,
                isFailingJob = isFailingJob,
                baseDate = baseDate
            };
        }

    }
}
