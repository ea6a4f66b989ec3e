using System;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public interface ILoadAgentRefreshDataCommand
    {
        AgentRefreshDataDto Execute(Guid agentId);
    }
}
