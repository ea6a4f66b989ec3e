using System;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface ISaveJobConfigurationCommand
    {
        void Execute(Guid agentId, JobConfig jobConfig, string computerName);
    }
}
