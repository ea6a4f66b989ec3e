using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Security.Cryptography;

using TalviVel.UI.Shared.Business.Companies;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.Business.Users
{
    /// <summary>
    /// Account contract for the console, covering company, agent, vault profile and user access
    /// checks, password handling, lockout state and the permissions the role grants.
    /// </summary>
    public interface IUser
    {
        #region Properties

        /// <summary>
        /// Assigned and accessible company ids are separate lists and may differ, so access checks
        /// should not assume one from the other.
        /// </summary>
        List<Guid> AssignedCompanyIds { get; }
        List<Guid> AccessibleCompanyIds { get; }
        bool CanAccessVaultProfile(Guid vaultProfileId);
        bool CanAccessAgent(Guid agentId);
        bool CanAccessCompany(Guid companyId);
        bool CanAccessUser(Guid userId);

        Guid UserId { get; }
        Guid CompanyId { get; }
        UserRole Role { get; set; }
        bool Disabled { get; set; }
        string UserName { get; set; }
        string FirstName { get; set; }
        string LastName { get; set; }
        bool ForceToChangePassword { get; set; }
        bool ForceChangeMultiFactorAuthentication { get; }
        string PhoneNumber { get; }
        bool IsLocked { get; }
        Guid CreatorId { get; }
        DateTime PasswordSetDate { get; }
        int LoginFailures { get; }
        DateTime LastLoginAttempt { get; }

        /// <summary>
        /// Takes the company repository as an argument rather than through a constructor, since an
        /// interface cannot declare one.
        /// </summary>
        void SetCompanyRepository(ICompanyRepository companyRepository);

        #endregion

        #region Public Methods

        void ChangePassword(string oldPassword, string newPassword);
        void SetNewPassword(string newPassword);
        bool PasswordMatches(string password);
        bool IsActionAllowed(Permission permission);
        #endregion

        #region ReadOnly Properties
        /// <summary>
        /// ReadOnlyCollection stops callers from adding or removing permissions through this
        /// property.
        /// </summary>
        ReadOnlyCollection<Permission> Permissions { get; }
        /// <summary>
        /// Returns all the child company ids of the company that the user is logged into
        /// </summary>
        List<Guid> ChildCompanyIds { get; }
        /// <summary>
        /// The public key of the user
        /// </summary>
        RSACryptoServiceProvider PublicKey { get; }
        /// <summary>
        /// Returns the intersection of the creator's assigned company ids and this user's assigned company ids
        /// </summary>
        /// <param name="userId">The id of the user to retrieve the available company ids for</param>
        /// <returns></returns>
        List<Guid> GetOtherUsersAvailableCompanyIds(Guid userId);
        /// <summary>
        /// Returns the intersection of the creator's assigned company ids and this user's assigned company ids
        /// </summary>
        /// <param name="otherUser">The user to retrieve the available company ids for</param>
        /// <returns></returns>
        List<Guid> GetOtherUsersAvailableCompanyIds(IUser otherUser);
        #endregion

        #region ReadOnly IUser Methods
        void CreateUser(IUser user);
        VaultProfile CreateVaultProfile(VaultProfile vaultProfile);
        /// <summary>
        /// Failure count and last attempt time are exposed read-only above, so this method is the
        /// interface's only way to change them.
        /// </summary>
        void IncrementFailedLoginAttempts();
        #endregion
    }

    /// <summary>
    /// This interface is meant for special cases where the User returned by the business layer needs internal updates
    /// </summary>
    internal interface IUserInternal : IUser
    {
        UserDto ToDataTransferObject();
        /// <summary>
        /// Adds a setter for UserId that only internal code can reach through this interface.
        /// </summary>
        Guid UserId { set; }

        /// <summary>
        /// Validates the state of the UserBo to ensure that it is valid before saving.
        /// A logged error will have been written before the exception is thrown.
        /// </summary>
        /// <exception cref="TalviVel.UI.Shared.Logging.LoggedException"></exception>
        void Validate();
    }

    /// <summary>
    /// Members take implicit integers in declaration order, so inserting or reordering entries
    /// renumbers every later one wherever the numbers are stored or compared.
    /// </summary>
    public enum Permission
    {
        // Users
        CreateUser,
        DeleteUser,
        ModifyUser,
        ListAllUsers,
        ListUserJobs,
        ListUserAgents,
        ListUserVaultProfiles,
        ListUserCompanies,
        AssignUserCompanies,
        AssignUserAgents,

        // Companies
        ListCompanyAgents,
        ModifyCompany,
        LoadCompany,
        CreateCompany,
        DeleteCompany,
        ListCompanies,
        AssignChildCompaniesToCompany,
        ListChildCompaniesOfCompany,

        // Agents
        DeleteAgents,
        ModifyAgent,
        AccessRestoreWorkflow,
        ExecuteAgent,
        ModifyProcess,

        // SMTP
        TestSMTP,

        // Vault Profile
        LoadVaultProfile,

        // Preferences
        LoadInstancePreferenceList,
        SaveInstancePreferenceList,

        // Agents
        ManageAgentGroups,

        // Company Preferences
        SaveCompanyPreferenceList,
        LoadCompanyPreferenceList,

        // Agent Status
        LoadAgentStatusForCompanies,
        UpdateAgentStatusForCompanies,
    }

    public enum UserRole
    {
        /// <summary>
        /// Undefined is value zero, so an uninitialised UserRole field or a default(UserRole) reads
        /// as Undefined.
        /// </summary>
        Undefined,
        SuperUser,
        AccountAdmin,
        User,
        ExecuteOnly,
        ViewOnly,
        Support,
        VaultAdmin,
        ServiceUser
    }
}
