using System;
using System.Collections.Generic;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface IUnassignAgentsFromAgentGroupsCommand
    {
        void Execute(List<Guid> agentIds, List<Guid> agentGroupIds);
    }
}
