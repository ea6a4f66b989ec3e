using System;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface ILoadJobLastBackupCommand
    {
        JobLastBackupDto Execute(Guid agentId, string jobId);
    }
}
