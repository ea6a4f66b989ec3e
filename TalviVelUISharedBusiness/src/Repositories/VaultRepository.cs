using TalviVel.UI.Shared.Business.Companies;
using TalviVel.UI.Shared.DataAccess;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.RepositoryAccess;
using System;

namespace TalviVel.UI.Shared.Business.Repositories
{
    /// <summary>
    /// Provides methods for performing actions related to the business layer's management of BAMS vaults.
    /// </summary>
    public class VaultRepository : IVaultRepository
    {
        /// <summary>
        /// Provides methods for persisting and retrieving data related to vaults.
        /// </summary>
        private readonly IVaultRepositoryAccess vaultRepoAccess;
        /// <summary>
        /// Used only to load the vault profile for validation; the update itself goes through the
        /// vault access object.
        /// </summary>
        private readonly IUserRepositoryAccess userRepoAccess;

        /// <summary>
        /// Creates a new instance of the <see cref="VaultRepository"/> class.
        /// </summary>
        /// <param name="vaultRepoAccess">object which provides methods for persisting and retrieving data related to vaults.</param>
        public VaultRepository(IVaultRepositoryAccess vaultRepoAccess, IUserRepositoryAccess userRepoAccess)
        {
            if (vaultRepoAccess == null)
            {
                throw new ArgumentNullException("vaultRepoAccess");
            }

            if (userRepoAccess == null)
            {
                throw new ArgumentNullException("userRepoAccess");
            }

            this.vaultRepoAccess = vaultRepoAccess;
            this.userRepoAccess = userRepoAccess;
        }

        /// <summary>
        /// Updates the vault address of vault profile and registrations by profile id.
        /// </summary>
        /// <param name="vaultProfileId">The vault profile id.</param>
        /// <param name="vaultAddress">The vault address.</param>
        /// <exception cref="ArgumentNullException">thrown if the passed in <paramref name="vaultAddress"/> is null or empty.</exception>
        /// <exception cref="VaultProfileBusinessException">thrown when processing returned with the corresponding error.</exception>
        public void UpdateVaultAddressInVaultProfileAndRegistrationsByProfileId(Guid vaultProfileId, string vaultAddress)
        {
            // An empty address is rejected with the same exception as null, before any data access
            // happens.
            if (String.IsNullOrEmpty(vaultAddress))
            {
                throw new ArgumentNullException("vaultAddress");
            }

            // Null until the load succeeds; a load failure is wrapped separately from a missing
            // profile so callers can tell the two apart.
            VaultProfileDto vaultProfile = null;
            try
            {
                vaultProfile = userRepoAccess.LoadVaultProfile(vaultProfileId);
            }
            catch (Exception ex)
            {
                throw new VaultProfileBusinessException(VaultProfileBusinessException.ReasonType.LoadVaultProfileFailed, ex);
            }

            if (vaultProfile == null)
            {
                throw new VaultProfileBusinessException(VaultProfileBusinessException.ReasonType.VaultProfileDoesNotExist);
            }

            // Only profiles whose stored type text equals the DownMarketAppliance name may have
            // their address changed; any other type is rejected before anything is written.
            if (vaultProfile.VaultType != VaultProfileVaultType.DownMarketAppliance.ToString())
            {
                throw new VaultProfileBusinessException(VaultProfileBusinessException.ReasonType.InvalidVaultProfileVaultType);
            }

            // Runs only after the profile was found and its type checked, so the update never
            // touches a profile of another type.
            try
            {
                vaultRepoAccess.UpdateVaultAddressInVaultProfileAndRegistrationsByProfileId(vaultProfileId, vaultAddress);
            }
            catch (Exception ex)
            {
                throw new VaultProfileBusinessException(VaultProfileBusinessException.ReasonType.UpdateVaultAddressInVaultProfileAndRegistrationsFailed, ex);
            }
        }
    }
}
