using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface IGetFailingJobFlagCommand
    {
        bool Execute(string JobID, Guid agentId, string type);
    }
}
