namespace TalviVel.UI.Shared.DataAccess.Database.Commands.UserCommands
{
    using System;
    using System.Collections.Generic;
    using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

    public interface ILoadAgentStatusForCompaniesCommand
    {
        List<AgentStatusForCompanyDto> Execute(out DateTime lastUpdatedOn);
    }
}
