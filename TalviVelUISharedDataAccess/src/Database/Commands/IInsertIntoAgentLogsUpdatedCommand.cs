using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface IInsertIntoAgentLogsUpdatedCommand
    {
        void Execute(Guid agentID, DateTime lastUpdated);
    }
}
