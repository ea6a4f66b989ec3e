using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface IMarkJobAsDeletedCommand
    {
        void Execute(Guid agentId, string jobId, Guid? deletedByUserId);
    }
}
