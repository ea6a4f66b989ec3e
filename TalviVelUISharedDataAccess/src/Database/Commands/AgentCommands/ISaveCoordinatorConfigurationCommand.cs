using System;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public interface ISaveCoordinatorConfigurationCommand
    {
        void Execute(CoordinatorConfiguration configuration, Guid agentId);
    }
}
