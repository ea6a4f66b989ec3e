using System;
using System.Collections.Generic;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public interface ISaveUserAgentsCommand
    {
        void Execute(Guid userId, IEnumerable<Guid> agentIds);
    }
}
