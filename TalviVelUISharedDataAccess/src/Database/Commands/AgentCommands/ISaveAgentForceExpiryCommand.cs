using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public interface ISaveAgentForceExpiryCommand
    {
        void Execute(Guid agentId, bool forceExpiry);
    }
}
