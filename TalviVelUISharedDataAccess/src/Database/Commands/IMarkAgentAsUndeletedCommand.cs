using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface IMarkAgentAsUndeletedCommand
    {
        void Execute(Guid agentId);
    }
}
