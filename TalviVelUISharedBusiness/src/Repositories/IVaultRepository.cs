/*
 * Updates the vault address in a vault profile and its registrations, selected by profile id.
 */
using System;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.Business.Repositories
{
    public interface IVaultRepository
    {
        void UpdateVaultAddressInVaultProfileAndRegistrationsByProfileId(Guid vaultProfileId, string vaultAddress);
    }
}
