using System;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface ILoadJobStatusCommand
    {
        JobStatus Execute(string jobId, Guid agentId, string statusType);
    }
}
