using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface IGetBaseDateCommand
    {
        DateTime Execute(string jobID, Guid agentID, string type);
    }
}
