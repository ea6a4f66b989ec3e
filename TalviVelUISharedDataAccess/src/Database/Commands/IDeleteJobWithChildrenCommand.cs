using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface IDeleteJobWithChildrenCommand
    {
        void Execute(Guid agentId, string jobId);
    }
}
