using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface ISaveJobForceExpiry
    {
        void Execute(string jobId, Guid agentId, bool forceExpiry);
    }
}
