using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface ILoadJobEncryptionHintCommand
    {
        string Execute(string jobId, Guid agentId);
    }
}
