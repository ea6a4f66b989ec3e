using System;
using System.Collections.Generic;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public interface ILoadFeaturesCommand
    {
        KeyValuePair<string, string>[] Execute(Guid agentId);
    }
}
