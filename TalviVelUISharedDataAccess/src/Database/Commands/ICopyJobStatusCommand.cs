using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface ICopyJobStatusCommand
    {
        void Execute(Guid sourceAgentId, Guid targetAgentId, string jobId);
    }
}
