using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess
{
    /// <summary>
    /// Provides access to the users, their companies, vault profiles and tokens in the Repository
    /// </summary>
    public interface IUserRepositoryAccess
    {
        UserDto LoadUser(Guid userId);
        UserDto LoadUser(string userName);
        UserDto LoadUserByExternalId(string externalUserId);
        SaveUserResult SaveUser(UserDto userDto);
        ICollection<VaultProfileDto> LoadUserVaultProfiles(Guid userId);
        ICollection<VaultProfileDto> LoadCompanyVaultProfiles(Guid companyId);
        void SaveVaultProfileList(Guid userId, IEnumerable<VaultProfileDto> vaultProfileDtos);
        Guid? GetCustomerID(Guid agentID);
        ICollection<UserDto> LoadCompanyUsers(Guid companyId);
        Guid SaveVaultProfile(VaultProfileDto vaultProfileDto);
        void SaveUserVaultProfiles(Guid userId, IEnumerable<Guid> vaultProfileIds);
        void DeleteVaultProfile(Guid vaultProfileId);
        VaultProfileDto LoadVaultProfile(Guid vaultProfileId);
        void SaveUserCompanies(Guid userId, List<Guid> companyIds);
        ICollection<UserDto> LoadUsers();
        ICollection<CompanyDto> LoadCompanyList(Guid userId);
        List<AgentStatusForCompanyDto> LoadAgentStatusForCompanies(out DateTime lastUpdatedOn);
        void UpdateAgentStatusForCompanies();
        void IncrementLoginFailures(Guid userId);
        void MarkSuccessfulLogin(Guid userId);
        Dictionary<string, List<string>> LoadRolePermissions();
        int LoadTotalNumberOfUsers();
        Guid GetOrCreateUserReportToken(Guid userId, int scheduleId, string reportType);
        Guid GetUserReportTokenWithoutCreation(Guid userId, int scheduleId, string reportType);
        Guid DeleteUserReportToken(Guid userId, Guid token);
        Guid CreateTempAuthToken(string userName, int lifeTimeInSeconds);
        Guid PopTempAuthToken(string userName, Guid token);
        List<Guid> GetUserIdsByUserName(string userName);
        void DeleteUser(Guid userId);
        void ResetLockedUser(Guid userId);
    }
}
