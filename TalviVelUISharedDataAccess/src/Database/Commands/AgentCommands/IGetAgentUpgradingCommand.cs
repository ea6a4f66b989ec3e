using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public interface IGetAgentUpgradingCommand
    {
        bool Execute(Guid agentId);
    }
}
