using System;
using System.Collections.Generic;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public interface ILoadAgentReferencesCommand
    {
        List<Guid> Execute(AgentReferenceFilter filter);
    }
}
