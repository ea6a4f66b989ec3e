namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    using System;
    using System.Collections.Generic;
    using DataTransferObjects;

    public interface ILoadAgentRetentionSettingsListCommand
    {
        IList<AgentRetentionSettingsDto> Execute(Guid agentId);
    }
}
