using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public interface ISetIsRebootRequiredCommand
    {
        void Execute(Guid agentId);
    }
}
