using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface IDeleteJobCommand
    {
        void Execute(Guid agentId, string jobId);
    }
}
