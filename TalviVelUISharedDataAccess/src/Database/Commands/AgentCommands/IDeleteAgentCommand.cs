namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    using System;

    public interface IDeleteAgentCommand
    {
        void Execute(Guid agentId);
    }
}
