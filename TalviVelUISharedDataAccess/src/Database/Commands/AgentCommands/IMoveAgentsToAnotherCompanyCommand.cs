using System;
using System.Collections.Generic;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public interface IMoveAgentsToAnotherCompanyCommand
    {
        void Execute(IEnumerable<Guid> agentIds, Guid companyId);
    }
}
