using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public interface IGetAgentAvailabilityCommand
    {
        bool Execute(Guid agentId);
    }
}
