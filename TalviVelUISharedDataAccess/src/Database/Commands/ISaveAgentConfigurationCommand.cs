using System;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface ISaveAgentConfigurationCommand
    {
        void Execute(AgentConfiguration agentConfig, Guid agentId);
    }
}
