using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public interface IUpdateAgentNameCommand
    {
        void Execute(Guid agentId, string agentName);
    }
}
