/*
 * Updates the vault address stored for a vault profile and its registrations, after checking that
 * an address was given. Both databases are required at construction, but the update itself goes to
 * the web database alone.
 */
namespace TalviVel.UI.Shared.DataAccess.RepositoryAccess
{
    using System;
    using Database;

    /// <summary>
    /// Provides access to database repository for vault
    /// </summary>
    public class VaultRepositoryAccess : IVaultRepositoryAccess
    {
        private readonly IWebCcDatabase webCCDatabase;
        private readonly IUserManagementDatabase userManagementDatabase;

        /// <summary>
        /// Initializes a new instance of the <see cref="VaultRepositoryAccess" /> class.
        /// </summary>
        /// <param name="webCCDatabase">
        /// The web CC database.
        /// </param>
        /// <param name="userManagementDatabase">
        /// The user Management Database.
        /// </param>
        public VaultRepositoryAccess(IWebCcDatabase webCCDatabase, IUserManagementDatabase userManagementDatabase)
        {
            // Each missing dependency throws ArgumentNullException with its own parameter name.
            if (webCCDatabase == null)
            {
                throw new ArgumentNullException("webCCDatabase");
            }

            if (userManagementDatabase == null)
            {
                throw new ArgumentNullException("userManagementDatabase");
            }

            this.webCCDatabase = webCCDatabase;
            this.userManagementDatabase = userManagementDatabase;
        }

        /// <summary>
        /// Updates the vault address in vault profile and registrations, for the given profile.
        /// </summary>
        /// <param name="vaultProfileId">The vault profile id.</param>
        /// <param name="vaultAddress">The vault address.</param>
        /// <exception cref="System.ArgumentNullException">vaultAddress</exception>
        public void UpdateVaultAddressInVaultProfileAndRegistrationsByProfileId(Guid vaultProfileId, string vaultAddress)
        {
            // Null and empty addresses are both rejected with ArgumentNullException, so no call
            // reaches the database without an address. The profile id is not checked.
            if (string.IsNullOrEmpty(vaultAddress))
            {
                throw new ArgumentNullException("vaultAddress");
            }

            // The profile and registration changes are made by this single web database call, and
            // whether they happen together is decided there.
            this.webCCDatabase.UpdateVaultAddressInVaultProfileAndRegistrationsByProfileId(
                vaultProfileId, 
                vaultAddress);
        }
    }
}
