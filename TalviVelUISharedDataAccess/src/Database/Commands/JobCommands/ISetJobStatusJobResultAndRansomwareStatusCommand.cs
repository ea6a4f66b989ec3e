using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.JobCommands
{
    public interface ISetJobStatusJobResultAndRansomwareStatusCommand
    {
        void Execute(TalviVel.Shared.AgentAPI.SOAP.JobStatus newJobStatus, Guid agentId);
    }
}
