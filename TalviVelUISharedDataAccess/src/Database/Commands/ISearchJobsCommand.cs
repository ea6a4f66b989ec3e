using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface ISearchJobsCommand
    {
        List<JobInfoDto> Execute(string whereClause, Guid companyId, Guid userId, bool includeAllAgentsInCompany);
    }
}
