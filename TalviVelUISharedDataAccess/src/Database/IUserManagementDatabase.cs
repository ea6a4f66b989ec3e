using System;
using System.Collections.Generic;
using System.Data;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database
{
    /// <summary>
    /// The user management database: its connection and data context, and the operations of the
    /// commands under UserManagementCommands that take this database.
    /// </summary>
    public interface IUserManagementDatabase
    {
        IDataContextAccess GetDataContext();
        IDbConnection GetDbConnection();
        void DeleteCompany(Guid companyId);
        void DeleteUser(Guid userId);
        bool DoesCompanyExist(string companyName);
        Dictionary<Guid, CompanyAgentUpgradeDto> GetCompanyAgentUpgrades(Guid agentUpgradeId);
        List<Guid> GetCompanyIdsByCompanyName(string companyName);
        void ResetLockedUser(Guid userId);
        List<Guid> GetUserIdsByUserName(string userName);
        ICollection<VaultProfileDto> LoadUserVaultProfiles(Guid userId);
        ICollection<VaultProfileDto> LoadCompanyVaultProfiles(Guid companyId);
        VaultProfileDto LoadVaultProfileByProfileId(Guid vaultProfileId);
    }
}
