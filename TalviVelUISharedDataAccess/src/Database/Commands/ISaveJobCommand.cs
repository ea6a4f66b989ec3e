using System;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface ISaveJobCommand
    {
        void ExecuteSaveNewJob(Guid agentId, JobConfig jobConfig, string computerName);
        void ExecuteSaveExistingJob(Guid agentId, JobConfig jobConfig, string computerName);
    }
}
