using System;
using System.Collections.ObjectModel;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface ILoadJobInfoListCommand
    {
        ReadOnlyCollection<JobInfo> Execute(Guid agentId);
        ReadOnlyCollection<JobInfo> Execute(Guid agentId, string vaultComputerId);
    }
}
