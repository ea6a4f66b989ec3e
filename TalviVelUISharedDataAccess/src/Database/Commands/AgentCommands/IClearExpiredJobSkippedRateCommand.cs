using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public interface IClearExpiredJobSkippedRateCommand
    {
        void Execute(Guid agentId, int skippedRateLifeDurationInDays);
    }
}
