using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface ILoadJobsCommand
    {
        List<JobInfoDto> Execute(IEnumerable<Guid> companyIds, Guid? userId, Guid? agentId, string jobId, int? jobSurrogateId);
        List<JobInfoDto> Execute(IEnumerable<Guid> companyIds, Guid? userId, Guid? agentId, string jobId);
    }
}
