using System.Collections.Generic;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentUpgradeCommands
{
    public interface IGetAgentUpgradesCommand
    {
        IList<AgentUpgradeDto> Execute(bool includeDeactivated, string fileHostPublicUrl, bool includeTemprorary = false);
    }
}
