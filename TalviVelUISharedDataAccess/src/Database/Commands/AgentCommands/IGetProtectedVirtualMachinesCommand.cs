using System;
using System.Collections.Generic;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public interface IGetProtectedVirtualMachinesCommand
    {
        Dictionary<Guid, Tuple<string, string, DateTimeOffset?>> Execute(Guid agentId);
    }
}
