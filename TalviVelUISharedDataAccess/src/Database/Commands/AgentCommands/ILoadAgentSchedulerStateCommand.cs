using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public interface ILoadAgentSchedulerStateCommand
    {
        bool? Execute(Guid coordinatorId);
    }
}
