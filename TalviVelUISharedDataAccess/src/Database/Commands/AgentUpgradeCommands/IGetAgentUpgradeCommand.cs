using System;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentUpgradeCommands
{
    public interface IGetAgentUpgradeCommand
    {
        AgentUpgradeDto Execute(Guid agentId, string fileHostPublicUrl);
    }
}
