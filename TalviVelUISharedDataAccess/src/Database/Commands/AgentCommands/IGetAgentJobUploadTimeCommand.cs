using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public interface IGetAgentJobUploadTimeCommand
    {
        DateTime? Execute(Guid agentId);
    }
}
