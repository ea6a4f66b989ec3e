using System;
using System.Collections.Generic;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public interface ILoadUserIDListByAgentIDCommand
    {
        IEnumerable<Guid> Execute(Guid agentId);
    }
}
