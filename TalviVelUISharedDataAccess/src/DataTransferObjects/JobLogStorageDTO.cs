/*
 * Public fields tying a job id and agent to a log type, update and base dates, and a failing-job
 * flag.
 */
using System;

namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    public class JobLogStorageDto
    {
        public string jobID;
        public Guid agentID;
        public string type;
        public DateTime lastUpdated;
        public bool isFailingJob;
        public DateTime baseDate;
    }
}
