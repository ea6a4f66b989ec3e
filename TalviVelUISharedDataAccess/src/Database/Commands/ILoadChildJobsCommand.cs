using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface ILoadChildJobsCommand
    {
        IList<JobInfoDto> Execute(Guid? agentId, IEnumerable<string> childJobIds, IEnumerable<string> VMIds);
    }
}
