using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentGroupCommands
{
    public interface ILoadAgentGroupByNameCommand
    {
        AgentGroupDto Execute(string name, System.Guid parentGroupId, System.Guid? userId, System.Guid? companyId);
    }
}
