using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using TalviVel.UI.Shared.DataAccess.Database;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess
{

   /// <summary>
   /// Implements <see cref="IUserRepositoryAccess"/> by performing access through a <see cref="IDatabaseFactory"/> instance.
   /// </summary>
   public class DatabaseUserRepositoryAccess : IUserRepositoryAccess
   {
      /// <summary>
      /// Both dependencies are required and checked in the constructor, so no method here guards
      /// against a null field.
      /// </summary>
      private readonly IDatabaseFactory databaseFactory;
      private readonly IUserManagementDatabase userManagementDatabase;

      /// <summary>
      /// Initializes a new instance of the <see cref="DatabaseUserRepositoryAccess"/> class.
      /// </summary>
      /// <param name="databaseFactory">A <see cref="IDatabaseFactory"/> to use for performing database access.</param>
      /// <param name="userManagementDatabase">A <see cref="IUserManagementDatabase"/> to use for accessing the user login session management database.</param>
      /// <exception cref="ArgumentNullException">The <paramref name="databaseFactory"/> or <paramref name="userManagementDatabase"/> is null.</exception>
      public DatabaseUserRepositoryAccess(IDatabaseFactory databaseFactory, IUserManagementDatabase userManagementDatabase)
      {
         if (databaseFactory == null)
         {
            throw new ArgumentNullException("databaseFactory");
         }
         if (userManagementDatabase == null)
         {
            throw new ArgumentNullException("userManagementDatabase");
         }

         this.databaseFactory = databaseFactory;
         this.userManagementDatabase = userManagementDatabase;
      }
      
      /// <summary>
      /// Loads a user from the database by user ID
      /// </summary>
      /// <param name="userId">The ID of the user to load</param>
      /// <returns>A user data object</returns>
      public UserDto LoadUser(Guid userId)
      {
         // Every call asks the factory for a fresh command object; no command is cached on this
         // instance.
         return databaseFactory.GetLoadUserCommand().Execute(userId);
      }

      /// <summary>
      /// Loads a user from the database by user name (login name)
      /// </summary>
      /// <param name="userName">The user name (login name) of the user to load</param>
      /// <returns>A user data object</returns>
      public UserDto LoadUser(string userName)
      {
         return databaseFactory.GetLoadUserCommand().Execute(userName);
      }

      /// <summary>
      /// Loads the user by external unique user id
      /// </summary>
      /// <param name="externalUserId">The external user identifier.</param>
      public UserDto LoadUserByExternalId(string externalUserId)
      {
         return databaseFactory.GetLoadUserByExternalIdCommand().Execute(externalUserId);
      }

      /// <summary>
      /// The outcome of the save is reported through the returned result rather than by an
      /// exception thrown here.
      /// </summary>
      public SaveUserResult SaveUser(UserDto userDto)
      {
         return databaseFactory.GetSaveUserCommand().Execute(userDto);
      }

      /// <summary>
      /// Loads the vault profiles associated with the user.
      /// </summary>
      public ICollection<VaultProfileDto> LoadUserVaultProfiles(Guid userId)
      {
         return userManagementDatabase.LoadUserVaultProfiles(userId);
      }

      /// <summary>
      /// Loads the vault profiles associated with the company.
      /// </summary>
      public ICollection<VaultProfileDto> LoadCompanyVaultProfiles(Guid companyId)
      {
         // The company lookup runs first so that an unknown company raises ObjectNotFoundException
         // instead of returning an empty profile list.
         if (databaseFactory.GetLoadCompanyCommand().Execute(companyId) == null)
         {
            throw new ObjectNotFoundException("Company Not found");
         }
         return userManagementDatabase.LoadCompanyVaultProfiles(companyId);
      }

      /// <summary>
      /// A null list is rejected here; an empty list is passed through to the save command
      /// unchanged.
      /// </summary>
      public void SaveVaultProfileList(Guid userId, IEnumerable<VaultProfileDto> vaultProfileDtos)
      {
         if (vaultProfileDtos == null)
         {
            throw new ArgumentNullException("vaultProfileDtos");
         }

         databaseFactory.GetSaveVaultProfileListCommand().Execute(userId, vaultProfileDtos);
      }

      /// <summary>
      /// Get corresponding customer's ID from a given agent ID
      /// </summary>
      public Guid? GetCustomerID(Guid agentID)
      {
         // The command returns a non-nullable Guid, so callers of this method never receive null
         // even though the return type allows it.
         Guid customerID = databaseFactory.GetCustomerIDCommand().Execute(agentID);
         return customerID;
      }

      /// <summary>
      /// Load user list from a given company ID
      /// </summary>
      public ICollection<UserDto> LoadCompanyUsers(Guid companyId)
      {
         return databaseFactory.GetLoadUserListCommand().Execute(companyId);
      }

      public Guid SaveVaultProfile(VaultProfileDto vaultProfileDto)
      {
         if (vaultProfileDto == null)
         {
            throw new ArgumentNullException("vaultProfileDto");
         }
         return databaseFactory.GetSaveVaultProfileCommand().Execute(vaultProfileDto);
      }

      /// <summary>
      /// Associates a list of vault profiles with the user.
      /// </summary>
      public void SaveUserVaultProfiles(Guid userId, IEnumerable<Guid> vaultProfileIds)
      {
         if (vaultProfileIds == null)
         {
            throw new ArgumentNullException("vaultProfileIds");
         }

         databaseFactory.GetSaveUserVaultProfilesCommand().Execute(userId, vaultProfileIds);
      }

      public void DeleteVaultProfile(Guid vaultProfileId)
      {
         databaseFactory.GetDeleteVaultProfileCommand().Execute(vaultProfileId);
      }

      public VaultProfileDto LoadVaultProfile(Guid vaultProfileId)
      {
         return userManagementDatabase.LoadVaultProfileByProfileId(vaultProfileId);
      }

      /// <summary>
      /// The company list is passed through without a null check, unlike the vault profile lists.
      /// </summary>
      public void SaveUserCompanies(Guid userId, List<Guid> companyIds)
      {
         databaseFactory.GetSaveUserCompaniesCommand().Execute(userId, companyIds);
      }

      /// <summary>
      /// Load a list of users in the system
      /// </summary>
      public ICollection<UserDto> LoadUsers()
      {
         return databaseFactory.GetLoadUserListCommand().Execute();
      }

      public ICollection<CompanyDto> LoadCompanyList(Guid userId)
      {
         return databaseFactory.GetLoadCompanyListCommand().Execute(userId);
      }

      /// <summary>
      /// Loads the instance preferences.
      /// </summary>
      public IEnumerable<PreferenceDto> LoadInstancePreferenceList()
      {
         return databaseFactory.GetLoadPreferenceListCommand().Execute();
      }

      /// <summary>
      /// Loads the agent status for all companies the user has access to.
      /// </summary>
      public List<AgentStatusForCompanyDto> LoadAgentStatusForCompanies(out DateTime lastUpdatedOn)
      {
         // The lastUpdatedOn value comes back from the command together with the status rows.
         return databaseFactory.GetLoadAgentStatusForCompaniesCommand().Execute(out lastUpdatedOn);
      }

      /// <summary>
      /// Updates the agent status for all companies for which the user's account id has adjunct products enabled.
      /// </summary>
      public void UpdateAgentStatusForCompanies()
      {
         databaseFactory.GetUpdateAgentStatusForCompaniesCommand().Execute();
      }

      /// <summary>
      /// Increments the failed login count for the specified user.
      /// </summary>
      /// <param name="userId">The user identifier.</param>
      public void IncrementLoginFailures(Guid userId)
      {
         // Guid.Empty is treated as a missing identifier and rejected before any database call.
         if (userId == Guid.Empty)
         {
            throw new ArgumentNullException("userId");
         }

         // The command takes the user identifier as a string, so the Guid is converted here.
         databaseFactory.GetIncrementLoginFailuresCommand().Execute(userId.ToString());
      }

      /// <summary>
      /// Updates the successful login date/time and resets the failed logins count for the specified user.
      /// </summary>
      /// <param name="userId">The user identifier.</param>
      public void MarkSuccessfulLogin(Guid userId)
      {
         if (userId == Guid.Empty)
         {
            throw new ArgumentNullException("userId");
         }

         databaseFactory.GetMarkSuccessfulLoginCommand().Execute(userId.ToString());
      }

      /// <summary>
      /// Sets the password date.
      /// </summary>
      /// <param name="userId">The user identifier.</param>
      /// <param name="passwordSetDate">The password set date.</param>
      public void SetPasswordDate(Guid userId, DateTime passwordSetDate)
      {
         // Guid.Empty is rejected here in the same way as in the login tracking methods.
         if (userId == Guid.Empty)
         {
            throw new ArgumentNullException("userId");
         }

         databaseFactory.GetUpdateUserPasswordDateCommand().Execute(userId, passwordSetDate);
      }

      public Dictionary<string, List<string>> LoadRolePermissions()
      {
         return databaseFactory.GetLoadRolePermissionsCommand().Execute();
      }

      /// <summary>
      /// Load total number of users
      /// </summary>
      public int LoadTotalNumberOfUsers()
      {
         return databaseFactory.GetLoadTotalNumberOfUsersCommand().Execute();
      }

      /// <summary>
      /// Gets token for get reports url
      /// </summary>
      public Guid GetOrCreateUserReportToken(Guid userId, int scheduleId, string reportType)
      {
         // The final true flag tells the command to create a token when none exists for this user,
         // schedule and report type.
         return databaseFactory.GetGetUserReportTokenCommand().Execute(userId, scheduleId, reportType, true);
      }

      /// <summary>
      /// Gets token for get reports url
      /// </summary>
      public Guid GetUserReportTokenWithoutCreation(Guid userId, int scheduleId, string reportType)
      {
         // With the final flag set to false, the command only looks up an existing token and does
         // not create one.
         return databaseFactory.GetGetUserReportTokenCommand().Execute(userId, scheduleId, reportType, false);
      }

      /// <summary>
      /// Deletes get report tocken from db
      /// </summary>
      /// <returns>Removed token if it exists</returns>
      public Guid DeleteUserReportToken(Guid userId, Guid token)
      {
         return databaseFactory.GetDeleteUserReportTokenCommand().Execute(userId, token);
      }

      /// <summary>
      /// Creates a temporary authentication token for a given login name.
      /// </summary>
      public Guid CreateTempAuthToken(string userName, int lifeTimeInSeconds)
      {
         // The token lifetime is given in seconds, for example 300 for five minutes.
         return databaseFactory.GetCreateTempAuthTokenCommand().Execute(userName, lifeTimeInSeconds);
      }

      /// <summary>
      /// Checks for the existence of and removes a temporary authentication token for a given login name.
      /// </summary>
      public Guid PopTempAuthToken(string userName, Guid token)
      {
         // The token is removed as it is checked, so a second call with the same token does not
         // find it again.
         return databaseFactory.GetPopTempAuthTokenCommand().Execute(userName, token);
      }

      /// <summary>
      /// Gets the ids of the users with the given user name
      /// </summary>
      public List<Guid> GetUserIdsByUserName(string userName)
      {
         // A null or empty user name is rejected before the user management database is queried.
         if (string.IsNullOrEmpty(userName))
         {
            throw new ArgumentException("userName");
         }

         return userManagementDatabase.GetUserIdsByUserName(userName);
      }

      /// <summary>
      ///Delete the user
      /// </summary>
      /// <param name="userId">The GUID of the user to delete</param>
      public void DeleteUser(Guid userId)
      {
         // Deletion and unlocking go through the user management database rather than the factory
         // commands.
         userManagementDatabase.DeleteUser(userId);
      }

      /// <summary>
      /// Unlocks a locked out user to allow logins again.
      /// </summary>
      /// <param name="userId">The account ID of the user account to unlock.</param>
      public void ResetLockedUser(Guid userId)
      {
         userManagementDatabase.ResetLockedUser(userId);
      }
   }
}
