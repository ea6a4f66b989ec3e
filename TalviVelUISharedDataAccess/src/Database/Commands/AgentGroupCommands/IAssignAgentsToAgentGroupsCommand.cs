using System.Collections.Generic;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentGroupCommands
{
    public interface IAssignAgentsToAgentGroupsCommand
    {
        void Execute(List<System.Guid> agentIds, List<System.Guid> agentGroupIds);
    }
}
