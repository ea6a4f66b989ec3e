using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public interface ISetAdHocUpgradeStartedCommand
    {
        void Execute(Guid agentId, bool isAdHocUpgradeStarted);
    }
}
