using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentGroupCommands
{
    public interface ILoadAgentGroupByIdCommand
    {
        AgentGroupDto Execute(System.Guid agentGroupId);
    }
}
