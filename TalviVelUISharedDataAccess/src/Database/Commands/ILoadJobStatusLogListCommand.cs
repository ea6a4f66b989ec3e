using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    using TalviVel.Shared.Constants;

    public interface ILoadJobStatusLogListCommand
    {
        List<JobStatusLogDto> Execute(string jobId, Guid agentId, JobStatusType type);
    }
}
