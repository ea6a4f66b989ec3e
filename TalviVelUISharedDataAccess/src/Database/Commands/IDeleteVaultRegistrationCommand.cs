using System;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface IDeleteVaultRegistrationCommand
    {
        void Execute(VaultSettings vaultSettings, Guid agentId);
    }
}
