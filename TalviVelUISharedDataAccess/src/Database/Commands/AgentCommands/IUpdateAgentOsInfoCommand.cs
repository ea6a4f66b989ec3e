namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    using System;

    public interface IUpdateAgentOsInfoCommand
    {
        void Execute(string osType, string osVersion, short osMajorVersion, short osMinorVersion, Guid agentId);
    }
}
