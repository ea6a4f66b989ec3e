using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public interface IUpdateHighestSkippedRateCommand
    {
        double? Execute(Guid agentId);
    }
}
