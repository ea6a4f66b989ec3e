/*
 * Persists and queries users and what they can reach. This covers authentication by password or
 * certificate signature, account status checks, company and vault profile links, role permissions,
 * report tokens and temporary auth tokens. Authentication, status checks and password changes take
 * an ICompanyRepository from the caller.
 */
using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Companies;
using TalviVel.UI.Shared.Business.Report;
using TalviVel.UI.Shared.Business.Users;

namespace TalviVel.UI.Shared.Business
{
    public interface IUserRepository
    {
        void ResetLockedUser(Guid userId);

        IUser LoadUser(Guid userId);

        /// <summary>
        /// agentRepository defaults to null, so callers may leave it out.
        /// </summary>
        IUser LoadUser(string userName, IAgentRepository agentRepository = null);

        IUser AuthenticateUser(string userName, string password, ICompanyRepository companyRepository);

        /// <summary>
        /// Authenticates with a token Guid and a signature byte array in place of a password.
        /// </summary>
        IUser AuthenticateUserByCert(string userName, Guid token, byte[] signature, ICompanyRepository companyRepository);

        void ValidateUserAccountStatus(string userName, ICompanyRepository companyRepository);

        ICollection<IUser> LoadUsers();

        ICollection<IUser> LoadCompanyUsers(Guid companyId);

        ICollection<Company> LoadCompanyList(Guid userId);

        ICollection<Company> LoadCompanyChildList(Guid userId);

        void SaveUser(IUser user);

        void SaveUserCompanies(Guid userId, List<Guid> companyIds);

        ICollection<VaultProfile> LoadVaultProfileList(Guid userId);

        ICollection<VaultProfile> LoadCompanyVaultProfiles(Guid companyId);

        void SaveVaultProfileList(Guid userId, IEnumerable<VaultProfile> vaultProfiles);

        Guid? GetCustomerID(AgentReference agentReference);

        Guid SaveVaultProfile(VaultProfile vaultProfile);

        void DeleteVaultProfile(Guid vaultProfileId);

        void SaveUserVaultProfiles(Guid userId, IEnumerable<Guid> vaultProfileIds);

        VaultProfile LoadVaultProfile(Guid vaultProfileId);

        /// <summary>
        /// lastUpdatedOn is out, so it is assigned on every normal return along with the list.
        /// </summary>
        List<AgentStatusForCompany> LoadAgentStatusForCompanies(out DateTime lastUpdatedOn);

        void UpdateAgentStatusForCompanies();

        /// <summary>
        /// Two shapes of the role permission map: HashSet values suit membership lookups, while
        /// List values keep a sequence.
        /// </summary>
        Dictionary<UserRole, HashSet<Permission>> LoadRolePermissionsWithPermissionsInHashSet();

        Dictionary<UserRole, List<Permission>> LoadRolePermissionsWithPermissionsInList();

        int LoadTotalNumberOfUsers();

        IUser LoadExternalUser(Guid userId);

        IExternalUser LoadExternalUserByExternalId(string externalUserId);

        /// <summary>
        /// Both token calls key on user id, schedule id and report type; only the first name allows
        /// creation.
        /// </summary>
        Guid GetOrCreateUserReportToken(Guid userId, int scheduleId, ReportType reportType);

        Guid GetUserReportTokenWithoutCreation(Guid userId, int scheduleId, ReportType reportType);

        Guid DeleteUserReportToken(Guid userId, Guid token);

        /// <summary>
        /// The token lifetime is given in whole seconds.
        /// </summary>
        Guid CreateTempAuthToken(string userName, int lifeTimeInSeconds);

        /// <summary>
        /// Returns a list, so one user name can map to several user ids.
        /// </summary>
        List<Guid> GetUserIdsByUserName(string userName);

        void ChangePassword(Guid userId, string oldPassword, string newPassword, ICompanyRepository companyRepository);

        IUser DeleteUser(Guid userId);
    }
}
