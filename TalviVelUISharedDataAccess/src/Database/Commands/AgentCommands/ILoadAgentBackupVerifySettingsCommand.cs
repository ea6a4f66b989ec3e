using System;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public interface ILoadAgentBackupVerifySettingsCommand
    {
        AgentBackupVerifySettingsDto Execute(Guid agentId);
    }
}
