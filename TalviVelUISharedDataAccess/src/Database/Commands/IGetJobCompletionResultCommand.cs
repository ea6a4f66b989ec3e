using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface IGetJobCompletionResultCommand
    {
        string Execute(string jobID, Guid agentID, string type);
    }
}
