namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    using System;
    using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

    public interface ILoadAgentBandwidthThrottlingSettingsCommand
    {
        AgentBandwidthThrottlingSettingsDto Execute(Guid agentID);
    }
}
