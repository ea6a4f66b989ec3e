using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface ILoadJobScheduleListCommand
    {
        IList<JobScheduleDto> Execute(string jobId, Guid agentId);
    }
}
