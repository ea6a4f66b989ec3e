using System;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public interface ICreateNewVirtualServerCommand
    {
        void Execute(AgentInfoDto clusterAgent, Guid virtualAgentId, string systemName, byte[] authKey, byte[] certificate, byte[] publicKeyHash);
    }
}
