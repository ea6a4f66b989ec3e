using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface IGetMostRecentActivityDateCommand
    {
        DateTime Execute(string JobID, Guid agentID, string type);
    }
}
