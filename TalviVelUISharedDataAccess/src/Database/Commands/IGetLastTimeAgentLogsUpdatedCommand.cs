using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface IGetLastTimeAgentLogsUpdatedCommand
    {
        DateTime Execute(Guid agentID);
    }
}
