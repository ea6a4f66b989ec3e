using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public interface IGetAgentExistsCommand
    {
        bool Execute(Guid agentId);
    }
}
