using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface ISaveVaultRegistrationCommand
    {
        void Execute(VaultSettings vaultSettings, Guid agentId, VaultProfileDto vaultProfileDto = null);
    }
}
