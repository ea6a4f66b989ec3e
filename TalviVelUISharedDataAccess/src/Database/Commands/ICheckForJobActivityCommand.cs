using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface ICheckForJobActivityCommand
    {
        bool Execute(string JobID, Guid agentID, string type);
    }
}
