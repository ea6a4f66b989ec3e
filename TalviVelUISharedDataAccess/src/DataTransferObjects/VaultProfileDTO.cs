/*
 * Copies a VaultProfile entity into public fields field by field. The one conversion is CreatedBy,
 * which is nullable in the entity and becomes Guid.Empty when it has no value.
 */
using System;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    public class VaultProfileDto
    {
        public Guid VaultProfileID;
        public string VaultProfileName;
        public string VaultName;
        public string IPAddress;
        public string Account;
        public string UserName;
        public string Password;
        public Guid CreatedBy;
        public DateTime CreatedOn;
        public Guid CompanyID;
        public string VaultType;
        public int CreatedByRoleId;

        public VaultProfileDto() { }

        /// <summary>
        /// vaultProfile must not be null, because its members are read without a check.
        /// </summary>
        public VaultProfileDto(VaultProfile vaultProfile)
        {
            VaultProfileID = vaultProfile.VaultProfileID;
            VaultProfileName = vaultProfile.VaultProfileName;
            VaultName = vaultProfile.VaultName;
            IPAddress = vaultProfile.IPAddress;
            Account = vaultProfile.Account;
            // The entity's Username property fills the UserName field.
            UserName = vaultProfile.Username;
            Password = vaultProfile.Password;
            // A null CreatedBy becomes Guid.Empty; a set value is copied as is.
            CreatedBy = vaultProfile.CreatedBy.GetValueOrDefault(Guid.Empty);
            CreatedOn = vaultProfile.CreatedOn;
            CompanyID = vaultProfile.CompanyID;
            VaultType = vaultProfile.VaultType;
            CreatedByRoleId = vaultProfile.CreatedByRoleId;
        }

    }
}
