using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface IUpdateAgentCountsCommand
    {
        void Execute(Guid agentId);
    }
}
