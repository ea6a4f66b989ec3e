using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public interface ILoadAgentBehaviorSettingsCommand
    {
        AgentBehaviorSettingsDto Execute(Guid agentID);
    }
}
