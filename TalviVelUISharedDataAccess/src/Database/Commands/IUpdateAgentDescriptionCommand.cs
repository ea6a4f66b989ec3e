using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface IUpdateAgentDescriptionCommand
    {
        void Execute(Guid agentId, string description);
    }
}
