/*
 * Declares one operation that takes a vault profile Guid and an address string, and returns
 * nothing.
 */
using System;

namespace TalviVel.UI.Shared.DataAccess.RepositoryAccess
{
   public interface IVaultRepositoryAccess
    {
        void UpdateVaultAddressInVaultProfileAndRegistrationsByProfileId(Guid vaultProfileId, string vaultAddress);
    }
}
