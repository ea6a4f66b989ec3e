using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentUpgradeCommands
{
    public interface ISaveAgentUpgradeEventCommand
    {
        Guid Execute(bans.AutoUpgradeEvent bansAutoUpgradeEvent);
    }
}
