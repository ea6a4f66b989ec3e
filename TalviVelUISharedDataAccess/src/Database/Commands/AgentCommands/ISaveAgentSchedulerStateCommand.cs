namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    using System;

    public interface ISaveAgentSchedulerStateCommand
    {
        void Execute(Guid agentId, bool isSchedulerEnabled);
    }
}
