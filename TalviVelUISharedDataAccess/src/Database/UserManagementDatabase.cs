using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Database.Commands.UserCommands;
using TalviVel.UI.Shared.DataAccess.Database.UserManagementCommands;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database
{
    /// <summary>
    /// The user management database reached through one connection string. Each operation builds
    /// its command over this database; the vault profile and user id look-ups query it directly.
    /// </summary>
    public class UserManagementDatabase : IUserManagementDatabase
    {
        private readonly string connectionString;

        public UserManagementDatabase(string connectionString)
        {
            this.connectionString = connectionString ?? throw new ArgumentNullException("connectionString");
        }

        public IDataContextAccess GetDataContext()
        {
            return new DataContextAccess<UserManagementDataContext>(this.connectionString);
        }

        public IDbConnection GetDbConnection()
        {
            return new SqlConnection(this.connectionString);
        }

        public void DeleteCompany(Guid companyId)
        {
            new DeleteCompanyCommand(this).Execute(companyId);
        }

        public void DeleteUser(Guid userId)
        {
            new DeleteUserCommand(this).Execute(userId);
        }

        public bool DoesCompanyExist(string companyName)
        {
            return new CheckCompanyExistenceByCompanyNameCommand(this).Execute(companyName);
        }

        public Dictionary<Guid, CompanyAgentUpgradeDto> GetCompanyAgentUpgrades(Guid agentUpgradeId)
        {
            return new GetCompanyAgentUpgradesCommand(this).Execute(agentUpgradeId);
        }

        public List<Guid> GetCompanyIdsByCompanyName(string companyName)
        {
            return new GetCompanyIdsByCompanyNameCommand(this).Execute(companyName);
        }

        public void ResetLockedUser(Guid userId)
        {
            new ResetLockedUserCommand(this).Execute(userId);
        }

        public List<Guid> GetUserIdsByUserName(string userName)
        {
            using (var context = this.GetDataContext())
            {
                return context.GetTable<User>().Where(u => u.UserName == userName).Select(u => u.UserID).ToList();
            }
        }

        public ICollection<VaultProfileDto> LoadUserVaultProfiles(Guid userId)
        {
            using (var context = this.GetDataContext())
            {
                return (from link in context.GetTable<User_VaultProfile>()
                        join profile in context.GetTable<VaultProfile>() on link.VaultProfileId equals profile.VaultProfileID
                        where link.UserId == userId
                        select profile).ToList().Select(p => new VaultProfileDto(p)).ToList();
            }
        }

        public ICollection<VaultProfileDto> LoadCompanyVaultProfiles(Guid companyId)
        {
            using (var context = this.GetDataContext())
            {
                return context.GetTable<VaultProfile>().Where(p => p.CompanyID == companyId).ToList().Select(p => new VaultProfileDto(p)).ToList();
            }
        }

        /// <summary>
        /// Null when no profile has the id.
        /// </summary>
        public VaultProfileDto LoadVaultProfileByProfileId(Guid vaultProfileId)
        {
            using (var context = this.GetDataContext())
            {
                var profile = context.GetTable<VaultProfile>().SingleOrDefault(p => p.VaultProfileID == vaultProfileId);
                return profile == null ? null : new VaultProfileDto(profile);
            }
        }
    }
}
