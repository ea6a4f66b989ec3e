using System.Collections.Generic;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentGroupCommands
{
    public interface ILoadAgentGroupListByCompanyIdsCommand
    {
        List<AgentGroupDto> Execute(List<System.Guid> companyIds);
    }
}
