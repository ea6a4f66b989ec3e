using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface IValidateVaultRegistrationDeletabilityCommand
    {
        void Execute(Guid agentId, string vaultComputerId);
    }
}
