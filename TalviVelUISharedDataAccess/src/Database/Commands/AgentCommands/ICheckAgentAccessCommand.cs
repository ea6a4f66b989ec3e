using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public interface ICheckAgentAccessCommand
    {
        AgentAccess Execute(Guid agentId, Guid userId);
    }
}
