using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface IMarkAgentAsDeletedCommand
    {
        void Execute(Guid agentId);
    }
}
