using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.JobCommands
{
    public interface ICopyRemovedSubJobsCommand
    {
        void Execute(Guid sourceAgentId, Guid targetAgentId);
    }
}
