/*
 * Models an administrative user, built either as a new account from company and creator ids or
 * from a stored UserDto, and turned back into a UserDto for saving. Password changes run through
 * SetNewPassword, which needs SetCompanyRepository called first and checks lockout, company
 * strength policy and reuse history before rehashing. Access checks OR together small rule lists
 * built from the role, the company ids the role reaches and repository lookups. Role permissions
 * come from RolePermission, a static cache loaded once from the user repository, and user and
 * vault-profile creation pass role-based gates before saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using TalviVel.UI.Shared.Business.Companies;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.Utility;
using TalviVel.UI.Shared.Business.Agents;
using System.Text.RegularExpressions;
using System.Security.Cryptography;

namespace TalviVel.UI.Shared.Business.Users
{
  /// <summary>
  /// Caches role-to-permission maps in static fields. The first call loads a map from the
  /// repository it is given, and every later call reuses that map and ignores the repository
  /// argument.
  /// </summary>
  internal static class RolePermission
  {
    private static Dictionary<UserRole, HashSet<Permission>> rolePermissionsDictionaryWithHashSet = null;
    private static Dictionary<UserRole, List<Permission>> rolePermissionsDictionaryWithList = null;
    public static HashSet<Permission> GetAllowedPermissionsHashSetByRole(UserRole userRole, IUserRepository userRepository)
    {
      // VaultAdmin and Undefined are rejected before the lookup; any other role missing from the
      // loaded map makes the dictionary indexer throw KeyNotFoundException.
      switch (userRole)
      {
        case UserRole.VaultAdmin:
        case UserRole.Undefined:
          throw new UserBusinessException(UserBusinessException.ReasonType.InvalidUserRole);
      }
      // Returns the cached set itself, not a copy.
      return GetRolePermissionsDictionaryWithHashSet(userRepository)[userRole];
    }

    private static Dictionary<UserRole, HashSet<Permission>> GetRolePermissionsDictionaryWithHashSet(IUserRepository userRepository)
    {
      if (rolePermissionsDictionaryWithHashSet == null)
      {
        rolePermissionsDictionaryWithHashSet = userRepository.LoadRolePermissionsWithPermissionsInHashSet();
      }
      return rolePermissionsDictionaryWithHashSet;
    }

    public static List<Permission> GetAllowedPermissionsListByRole(UserRole userRole, IUserRepository userRepository)
    {
      switch (userRole)
      {
        case UserRole.VaultAdmin:
        case UserRole.Undefined:
          throw new UserBusinessException(UserBusinessException.ReasonType.InvalidUserRole);
      }
      // ToList hands back a copy, so callers cannot change the cached list.
      return GetRolePermissionsDictionaryWithList(userRepository)[userRole].ToList();
    }

    private static Dictionary<UserRole, List<Permission>> GetRolePermissionsDictionaryWithList(IUserRepository userRepository)
    {
      if (rolePermissionsDictionaryWithList == null)
      {
        rolePermissionsDictionaryWithList = userRepository.LoadRolePermissionsWithPermissionsInList();
      }
      return rolePermissionsDictionaryWithList;
    }
  }


  /// <summary>
  /// Represents an admin user.
  /// </summary>
  [Serializable()]
  public class User : BusinessObject, IUserInternal
  {
    #region Constructor
    /// <summary>
    /// Hashes of earlier passwords, filled only from the UserDto; SetNewPassword compares a new
    /// password against its first entries.
    /// </summary>
    private readonly List<String> previousPasswordHashes = new List<String>();

    /// <summary>
    /// Same as the four-argument constructor with the welcome feature off, so a new user must have
    /// a password before Validate passes.
    /// </summary>
    public User(Guid companyId, Guid creatorId, IUserRepository userRepository) : this(companyId, creatorId, userRepository, false) { }

    public User(Guid companyId, Guid creatorId, IUserRepository userRepository, bool isWelcomeFeatureEnabled)
      : this(userRepository)
    {
      // An empty creator id is rejected. The company id is not checked here, and an empty one
      // marks a user for the admin channel in CheckCreatorPermissionsForCreatingAnotherUser.
      if(creatorId == Guid.Empty)
      {
        throw new ArgumentException("creatorId");
      }
      CompanyId = companyId;
      CreatorId = creatorId;
      this.isWelcomeFeatureEnabled = isWelcomeFeatureEnabled;
      // New users start with the multi-factor change forced; ExternalUser's constructor resets it
      // to false afterwards.
      ForceChangeMultiFactorAuthentication = true;
      PhoneNumber = string.Empty;
    }

    /// <summary>
    /// Restores a stored user. Fields go straight to the backing members and bypass the UserName
    /// setter, so a loaded user starts with usernameChanged false and skips the user-name pattern
    /// test until its name is set again.
    /// </summary>
    public User(UserDto userDto, IUserRepository userRepository, IAgentRepository agentRepository = null) : this(userRepository, agentRepository)
    {
      if(userDto == null)
      {
        throw new System.ArgumentNullException("userDto");
      }

      UserId = userDto.userId;
      this.userName = userDto.userName;
      this.hashedPassword = userDto.hashedPassword;
      // List.AddRange throws ArgumentNullException on a null list, so PreviousPasswordHashes,
      // childCompanyIds and assignedCompanyIds must be non-null in the DTO.
      this.previousPasswordHashes.AddRange(userDto.PreviousPasswordHashes);
      CompanyId = userDto.companyId;
      Role = (UserRole)userDto.roleId;
      Disabled = userDto.disabled;
      FirstName = userDto.firstName;
      LastName = userDto.lastName;
      ForceToChangePassword = userDto.forceToChangePassword;
      CreatorId = userDto.creatorId;
      PasswordSetDate = userDto.passwordSetDate;
      LoginFailures = userDto.loginFails;
      LastLoginAttempt = userDto.lastLoginAttempt;
      // The lockout length and failure limit are readonly and set only here. Users built by the
      // other constructors keep zero for both, which IsLocked treats as unlocked once any time has
      // passed since the last attempt.
      lockoutTime = userDto.lockoutTime;
      maximumLoginFails = userDto.maximumLoginFails;
      this.encryptedSha1HashedPassword = userDto.EncryptedSha1HashedPassword;
      PhoneNumber = userDto.PhoneNumber;
      ForceChangeMultiFactorAuthentication = userDto.forceChangeMultiFactorAuthentication;
      ChildCompanyIds.AddRange(userDto.childCompanyIds);
      AssignedCompanyIds.AddRange(userDto.assignedCompanyIds);
      // A public key is parsed from its XML form only when present; otherwise PublicKey stays
      // null.
      if (!string.IsNullOrEmpty(userDto.publicKey))
      {
        PublicKey = new RSACryptoServiceProvider();
        PublicKey.FromXmlString(userDto.publicKey);
      }
    }

    /// <summary>
    /// Base constructor that every other one chains to. It requires a user repository, accepts a
    /// null agent repository and starts both company-id lists empty. The company repository stays
    /// unset until SetCompanyRepository.
    /// </summary>
    public User(IUserRepository userRepository, IAgentRepository agentRepository = null)
    {
      if(userRepository == null)
      {
        throw new ArgumentNullException("userRepository");
      }
      this.userRepository = userRepository;
      this.agentRepository = agentRepository;
      ChildCompanyIds = new List<Guid>();
      AssignedCompanyIds = new List<Guid>();
    }
    #endregion // Constructor

    #region public functions
    /// <summary>
    /// A user counts as new until it has a UserId; the constructors taking ids leave it empty.
    /// </summary>
    private bool isNewUser
    {
      get { return UserId == Guid.Empty; }
    }

    /// <summary>
    /// Only a new user with the welcome feature on may pass Validate without a password.
    /// </summary>
    private bool shouldAllowEmptyPasswordForNewUser
    {
      get { return isNewUser && isWelcomeFeatureEnabled; }
    }

    public Guid UserId {get;set;}
    public Guid CompanyId { get; set; }
    /// <summary>
    /// Built fresh on each read. AccountAdmin reaches its own company plus ChildCompanyIds, and
    /// ExecuteOnly, User and ViewOnly reach AssignedCompanyIds only. Every other role gets an empty
    /// list here and relies on role rules in the access checks.
    /// </summary>
    public List<Guid> AccessibleCompanyIds
    {
      get {
        //The admin user is not a member of the Company but User is. Considering the Current user's 
        //role in the Accessible Companies.
        var idList = new List<Guid>();

        if (Role == UserRole.AccountAdmin)
        {
          idList.Add(CompanyId);
          idList.AddRange(ChildCompanyIds);
        }
        else if(AssignedChildCompanyRoles.Contains(Role))
        {
          idList.AddRange(AssignedCompanyIds);
        }

        return idList;
      }
    }

    public virtual UserRole Role { get; set; }

    public string UserName
    {
      get { return userName; }
      set 
      {
        if (value == null)
        {
          throw new ArgumentNullException("UserName");
        }
        // Trimming happens before the length check and the comparison. A 255-character name with
        // padding is accepted, and setting the same name with spaces around it records no change.
        value = value.Trim();
        if (value.Length > 255)
        {
          throw new UserBusinessException(UserBusinessException.ReasonType.UserNameTooLong);
        }
        // Only a real change sets usernameChanged, which turns on the user-name pattern test in
        // ValidateClass.
        if(value != userName)
        {
          userName = value;
          usernameChanged = true;
          NotifyPropertyChanged("UserName");
        }
      }
    }

    public bool Disabled { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    /// <summary>
    /// Set only by the constructors: empty for new users, copied from the DTO otherwise.
    /// </summary>
    public String PhoneNumber { get; private set; }
    public Guid CreatorId { get; set; }
    public bool ForceToChangePassword { get; set; }

    public virtual void ChangePassword(string oldPassword, string newPassword)
    {
      // A locked account is reported as PasswordDoesNotMatch rather than UserIsLocked. The lock is
      // tested first, so only for an unlocked user does a null old password make PasswordMatches
      // throw ArgumentNullException.
      if (IsLocked || !PasswordMatches(oldPassword))
      {
        throw new UserBusinessException(UserBusinessException.ReasonType.PasswordDoesNotMatch);
      }
      SetNewPassword(newPassword);
    }

    public virtual void SetNewPassword(string newPassword)
    {
      // Whitespace-only passwords are rejected before trimming; the trimmed value is what gets
      // hashed.
      if (String.IsNullOrWhiteSpace(newPassword))
      {
        throw new UserBusinessException(UserBusinessException.ReasonType.PasswordCannotBeEmpty);
      }
      newPassword = newPassword.Trim();
      // SetCompanyRepository must have been called first, since the strength policy is loaded per
      // company through it.
      if (companyRepository == null)
      {
        throw new ArgumentException("company repository cannot be null");
      }

      if (IsLocked)
      {
        throw new UserBusinessException(UserBusinessException.ReasonType.UserIsLocked);
      }

      var passwordPolicy = new CompanyPasswordStrengthPolicy(companyRepository, this.CompanyId);
      if (passwordPolicy.ValidatePasswordStrength(newPassword))
      {
        // The reuse check applies only to stored users and only when the company keeps a history;
        // a new user's first password is checked for strength alone.
        if (this.UserId != Guid.Empty && passwordPolicy.PasswordReuseHistory > 0)
        {
          //prevent reset to the current password
          if (StringHash.VerifyPasswordAgainstHash(newPassword, hashedPassword))
          {
            throw new UserBusinessException(UserBusinessException.ReasonType.PasswordIsNotHistoricallyUnique);
          }
          // The current hash counts as one remembered password, so only History-1 earlier hashes
          // are compared. For example, with PasswordReuseHistory 3 the new password is checked
          // against the current hash and entries 0 and 1. The Count guard skips indexes past a
          // shorter list.
          for (int i = 0; i < (passwordPolicy.PasswordReuseHistory - 1); i++)
          {
            if (previousPasswordHashes.Count > i &&
                StringHash.VerifyPasswordAgainstHash(newPassword, previousPasswordHashes[i]))
            {
              throw new UserBusinessException(UserBusinessException.ReasonType.PasswordIsNotHistoricallyUnique);
            }
          }
        }
      }
      else
      {
        throw new UserBusinessException(UserBusinessException.ReasonType.PasswordDoesNotMeetSecurityPolicy);
      }
      // Stores a verification hash and a protected SHA-1 of the new password; this method leaves
      // previousPasswordHashes unchanged.
      hashedPassword = StringHash.CalculatePasswordHash(newPassword);
      encryptedSha1HashedPassword = EncryptionHelper.ProtectDataForRegistrationPassword(StringHash.CalculateSha1(newPassword));
      NotifyPropertyChanged("Password");
      // A successful change clears the force-change flag after the change notification is raised.
      ForceToChangePassword = false;
    }

    /// <summary>
    /// Locked only while failures have reached maximumLoginFails and no more than lockoutTime has
    /// passed since the last attempt. Failures are not reset here, so the lock lifts by time alone.
    /// For example, with a limit of 3 and 15 minutes, 3 failures with the last 10 minutes ago is
    /// locked, and 20 minutes ago is not.
    /// </summary>
    public virtual bool IsLocked
    {
      get
      {
        var timeSinceLastFailure = DateTime.UtcNow - LastLoginAttempt;
        if (LoginFailures < this.maximumLoginFails ||
          (LoginFailures >= this.maximumLoginFails && timeSinceLastFailure > lockoutTime))
        {
          return false;
        }
        return true;
      }
    }

    public DateTime PasswordSetDate { get; private set; }
    public int LoginFailures { get; private set; }
    public DateTime LastLoginAttempt { get; private set; }

    /// <summary>
    /// For non single sign on users i.e regular vault users, agent multi-factor authentication will be disabled, hence they can not 
    /// login for the first time after being invited to be administrators. Therefor to overcome this problem we use a 
    /// ForceChangeMultiFactorAuthentication flag which would force the user to change their password at next login so they can 
    /// complete their agent registration.
    /// </summary>
    public bool ForceChangeMultiFactorAuthentication { get; protected set;} //This is also used to check whether the user needs to reset their security questions during first login

    /// <summary>
    /// Needs the agent repository passed at construction. Every rule is evaluated, because |= on
    /// bool evaluates its right side each time, so the repository access check runs even once an
    /// earlier rule has granted access.
    /// </summary>
    public bool CanAccessAgent(Guid agentId)
    {
      bool canAccess = false;
      try
      {
        // Loading the agent first means an unknown agent id surfaces as AgentBusinessException
        // before any rule runs.
        var agentInfo = agentRepository.LoadAgent(agentId);
        var rule1 = new Func<bool>(() => agentRepository.CanAccessAgent(UserId, agentId));
        var rule2 = new Func<bool>(() => AccessibleCompanyIds.Contains(agentInfo.CompanyId));
        var rule3 = new Func<bool>(() => Role == UserRole.Support);
        var rule4 = new Func<bool>(() => Role == UserRole.ServiceUser);

        ReadOnlyCollection<Func<bool>> rules = new ReadOnlyCollection<Func<bool>>(new List<Func<bool>> { rule1, rule2, rule3, rule4});

        foreach (Func<bool> rule in rules)
          {
            canAccess |= rule();
          }
      }
      catch (AgentBusinessException agentBizEx)
      {
        // Only AgentIdNotFound turns into access granted; any other agent reason is rethrown
        // unchanged.
        if (agentBizEx.Reason == AgentBusinessException.ReasonType.AgentIdNotFound)
        {
          //Let Agent not found exception got thrown, since Agent may not found in the DB instead of it's in different company
          canAccess = true;
        }
        else throw;
      }
      return canAccess;
    }

    /// <summary>
    /// Grants access when the company is among AccessibleCompanyIds or the role is Support,
    /// SuperUser or ServiceUser. Those three roles pass for any id, including Guid.Empty.
    /// </summary>
    public virtual bool CanAccessCompany(Guid companyId)
    {
      var rule1 = new Func<bool>(() => AccessibleCompanyIds.Contains(companyId));
      var rule2 = new Func<bool>(() => Role == UserRole.Support);
      var rule3 = new Func<bool>(() => Role == UserRole.SuperUser);
      var rule4 = new Func<bool>(() => Role == UserRole.ServiceUser);

      ReadOnlyCollection<Func<bool>> rules = new ReadOnlyCollection<Func<bool>>(new List<Func<bool>> { rule1, rule2, rule3, rule4 });

      bool canAccess = false;
      foreach (Func<bool> rule in rules)
        {
          canAccess |= rule();
        }

      return canAccess;
    }

    /// <summary>
    /// When LoadVaultProfile returns null, access is granted. Otherwise access comes from the
    /// profile's company being accessible, the profile appearing in this user's own profile list,
    /// or the SuperUser or ServiceUser role. Unlike CanAccessCompany, Support is not among these
    /// rules.
    /// </summary>
    public bool CanAccessVaultProfile(Guid vaultProfileId)
    {
      bool canAccess=false;
      var vaultProfile=userRepository.LoadVaultProfile(vaultProfileId);
      if (vaultProfile != null)
        {
          var rule1 = new Func<bool>(() =>
                                       {//Verify if the CurrentUser's Account and VaultProfile's Account is same.[OR]  
                                         //Verify if the CurrentUser is a SuperUser and the VaultProfile's Account is a AccountAdmin For this SuperUser [OR] 
                                         //Verify if the VaultProfile's account is the Child Account of the CurrentUser's [OR] 
                                         //Verify if this CurrentUser is assigned to the VaultProfile's Child Account  
                                         return AccessibleCompanyIds.Contains(vaultProfile.CompanyId);
                                       });

          var rule2 = new Func<bool>(() =>
                                       {
                                         // Loads this user's whole profile list on every call,
                                         // since all rules run.
                                         return (userRepository.LoadVaultProfileList(UserId).Any(v=>v.ProfileId==vaultProfileId));
                                       });

          var rule3 = new Func<bool>(() => Role == UserRole.SuperUser);

          var rule4 = new Func<bool>(() => Role == UserRole.ServiceUser);

          List<Func<bool>> ruleSetList = new List<Func<bool>>();

          ruleSetList.Add(rule1);
          ruleSetList.Add(rule2);
          ruleSetList.Add(rule3);
          ruleSetList.Add(rule4);

          ReadOnlyCollection<Func<bool>> ruleSet = new ReadOnlyCollection<Func<bool>>(ruleSetList);

          foreach (Func<bool> rule in ruleSet)
          {
            canAccess |= rule();
          }
        }
      else
        {
          canAccess = true;
        }
      return canAccess;
    }


    /// <summary>
    /// A null result from LoadUser grants access. Otherwise a user may reach itself, SuperUser and
    /// Support reach anyone, and AccountAdmin reaches users whose home company is in its
    /// AccessibleCompanyIds. ServiceUser and the assigned roles have no rule here beyond self.
    /// </summary>
    public bool CanAccessUser(Guid userId)
    {
      bool canAccess=false;
      IUser targetUser = userRepository.LoadUser(userId);
      if (targetUser != null)
        {
          //could skip part of this logic, if Calling method uses GetOtherUsersAvailableCompanyIds, 
          //but will leave it as is for now, because it could break someone who didn't call that method..
          var rule1 = new Func<bool>(() =>
          {                       
            return UserId == targetUser.UserId;
          });

          var rule2 = new Func<bool>(() =>
          {
            return Role == UserRole.SuperUser || Role == UserRole.Support;
          });

          var rule3 = new Func<bool>(() =>
                                       {
                                         return (Role == UserRole.AccountAdmin) && (AccessibleCompanyIds.Contains(targetUser.CompanyId));
                                       });

          List<Func<bool>> ruleSetList = new List<Func<bool>>();

          ruleSetList.Add(rule1);
          ruleSetList.Add(rule2);
          ruleSetList.Add(rule3);

          ReadOnlyCollection<Func<bool>> ruleSet = new ReadOnlyCollection<Func<bool>>(ruleSetList);

          foreach (Func<bool> rule in ruleSet)
          {
            canAccess |= rule();
          }
        }
      else
        {
          canAccess=true;
        }
      return canAccess;
    }

    /// <summary>
    /// Compares against the stored hash only; it neither checks IsLocked nor records failures,
    /// which IncrementFailedLoginAttempts does separately.
    /// </summary>
    public virtual bool PasswordMatches(string password)
    {
      if(password == null)
      {
        throw new ArgumentNullException("password");
      }
      return StringHash.VerifyPasswordAgainstHash(password, this.hashedPassword);
    }

    /// <summary>
    /// Company-id lists are copied so the DTO does not share them with this user. PasswordSetDate,
    /// previous hashes, lockout settings and the public key are not written here.
    /// </summary>
    public virtual UserDto ToDataTransferObject()
    {
      var dto = new UserDto()
            {
              userId = UserId,
              companyId = CompanyId,
              userName = UserName,
              hashedPassword = this.hashedPassword,
              EncryptedSha1HashedPassword = this.encryptedSha1HashedPassword,
              roleId = (int)Role,
              disabled = Disabled,
              firstName = FirstName,
              lastName = LastName,
              creatorId = CreatorId,
              forceToChangePassword = ForceToChangePassword,
              PhoneNumber = PhoneNumber,
              childCompanyIds = new List<Guid>(ChildCompanyIds),
              assignedCompanyIds = new List<Guid>(AssignedCompanyIds),
              forceChangeMultiFactorAuthentication = ForceChangeMultiFactorAuthentication,
              loginFails = LoginFailures,
              lastLoginAttempt = LastLoginAttempt,
            };

      return dto;
    }

    // Regex to verify that email addresses are RFC2821 compliant
    const string emailRegex = @"^([+0-9a-zA-Z]([-.\w\+]*[0-9a-zA-Z+])*@([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,9})$";
    
    /// <summary>
    /// Returns true when the whole value fails the email pattern, so a user name must be a complete
    /// address. Regex.IsMatch throws on null, which Validate avoids by checking the name for empty
    /// first.
    /// </summary>
    internal static bool StringContainsUnsupportedCharacters(string value)
    {
      return !Regex.IsMatch(value, emailRegex);
    }

    /// <summary>
    /// Checks run in this order and stop at the first failure: password present for new users
    /// unless the welcome feature allows otherwise, non-empty user name, the class-specific check,
    /// then a defined role.
    /// </summary>
    public void Validate()
    {
      if(!shouldAllowEmptyPasswordForNewUser)
      {
        ValidateNewUserPasswordPresent();
      }
      ValidateUserName();
      ValidateClass();
      ValidateRole();
    }

    /// <summary>
    /// Subclasses replace this; the pattern test runs only after UserName was changed through its
    /// setter.
    /// </summary>
    protected virtual void ValidateClass()
    {
      if(usernameChanged && StringContainsUnsupportedCharacters(UserName))
      {
        throw new UserBusinessException(UserBusinessException.ReasonType.InvalidUserName);
      }
    }

    protected void ValidateNewUserPasswordPresent()
    {
      // Only new users without a hash fail; a stored user with an empty hash passes.
      if (string.IsNullOrEmpty(this.hashedPassword) && isNewUser)
      {
        throw new UserBusinessException(UserBusinessException.ReasonType.PasswordIsRequiredForNewUser);
      }
    }

    protected void ValidateUserName()
    {
      if(String.IsNullOrEmpty(UserName))
      {
        throw new UserBusinessException(UserBusinessException.ReasonType.UserNameCannotBeEmpty);
      }
    }

    protected void ValidateRole()
    {
      if(Role == UserRole.Undefined)
      {
        throw new UserBusinessException(UserBusinessException.ReasonType.InvalidUserRole);
      }
    }

    /// <summary>
    /// Must precede SetNewPassword, which throws ArgumentException while this is unset.
    /// </summary>
    public void SetCompanyRepository(ICompanyRepository companyRepository)
    {
      this.companyRepository = companyRepository;
    }

    /// <summary>
    /// Looks the role up in the cached permission set; VaultAdmin and Undefined throw
    /// InvalidUserRole instead of returning false.
    /// </summary>
    public bool IsActionAllowed(Permission permission)
    {
      var setOfPermissions= RolePermission.GetAllowedPermissionsHashSetByRole(Role, userRepository);
      return setOfPermissions.Contains(permission);
    }

    /// <summary>
    /// Builds a new read-only list on each read from a copy of the cached list.
    /// </summary>
    public ReadOnlyCollection<Permission> Permissions
    {
      get
      {
        return new List<Permission>(RolePermission.GetAllowedPermissionsListByRole(Role, userRepository)).AsReadOnly();
      }
    }

    #endregion

    #region Private And Protected Members

    /// <summary>
    /// Roles whose reach in AccessibleCompanyIds is their AssignedCompanyIds.
    /// </summary>
    protected static readonly UserRole[] AssignedChildCompanyRoles = new[]
                                                                       {
                                                                         UserRole.ExecuteOnly,
                                                                         UserRole.User,
                                                                         UserRole.ViewOnly
                                                                       };

    /// <summary>
    /// Roles whose company lists GetOtherUsersAvailableCompanyIds may expose; unlike the list
    /// above, it includes AccountAdmin.
    /// </summary>
    protected static readonly UserRole[] AccessibleCompanyRoles = new[]
                                                                       {
                                                                         UserRole.ExecuteOnly,
                                                                         UserRole.User,
                                                                         UserRole.ViewOnly,
                                                                         UserRole.AccountAdmin
                                                                       };

    private string userName;
    private string hashedPassword;
    private string encryptedSha1HashedPassword;
    private readonly IUserRepository userRepository;

    private readonly int maximumLoginFails;
    private readonly TimeSpan lockoutTime;

    /// <summary>
    /// Assigned only through SetCompanyRepository; no constructor sets it.
    /// </summary>
    protected ICompanyRepository companyRepository;
    private readonly IAgentRepository agentRepository;

    private bool usernameChanged;
    private readonly bool isWelcomeFeatureEnabled;

    #endregion

    public RSACryptoServiceProvider PublicKey { get; private set; }

    public List<Guid> ChildCompanyIds { get; private set; }
    
    public List<Guid> AssignedCompanyIds { get; private set; }

    /// <summary>
    /// Loads the other user and defers to the IUser overload.
    /// </summary>
    public List<Guid> GetOtherUsersAvailableCompanyIds(Guid userId)
    {
      return GetOtherUsersAvailableCompanyIds(userRepository.LoadUser(userId));
    }

    /// <summary>
    /// Tries three cases in order. If the other user has one of AccessibleCompanyRoles and this
    /// user is a SuperUser, an AccountAdmin of the same company or the same user, it returns all
    /// the other user's reachable ids plus its home company. Otherwise the result is narrowed to
    /// what this AccountAdmin itself controls, and any other pairing gets an empty list.
    /// </summary>
    public List<Guid> GetOtherUsersAvailableCompanyIds(IUser otherUser)
    {
      IEnumerable<Guid> result = new List<Guid>();
      
      if (AccessibleCompanyRoles.Any(role => role == otherUser.Role))
      {//otheruser is executive, user, viewonly, or adminrole...
        if(Role == UserRole.SuperUser || (Role == UserRole.AccountAdmin && otherUser.CompanyId == CompanyId)
          || otherUser.UserId == UserId)
        {
          var idList =  otherUser.AccessibleCompanyIds;
          idList.Add(otherUser.CompanyId);
          result = idList;
          // Distinct drops the home company when it was already in the list, as it is for an
          // AccountAdmin.
          return result.Distinct().ToList();
        }
      }
      //otherUser is from parent account, and current user is from child account. give accessible id's
      if(otherUser.Role != UserRole.AccountAdmin && Role == UserRole.AccountAdmin && otherUser.CompanyId!= CompanyId)
      {
        // Keeps only the other user's ids that are this admin's company or one of its children.
        // For example, an admin of P with children C1 and C2 sees a User from C1 assigned to C1
        // and C3 as having [C1].
        result = otherUser.AccessibleCompanyIds.Where(cid => cid == CompanyId|| ChildCompanyIds.Any(childId=>childId ==cid));
      }
      //otherUser is child account, and curentuser is child account, give this accounts for other user
      else if ((otherUser.Role == UserRole.AccountAdmin) && (Role == UserRole.AccountAdmin) && otherUser.CompanyId != CompanyId)
      {
        // Between two AccountAdmins of different companies, this yields the other admin's company
        // only when it is one of this admin's children, so the result holds at most one id.
        result = ChildCompanyIds.Where(cid => cid == otherUser.CompanyId);
      }

      return result.Distinct().ToList();
    }

    /// <summary>
    /// Rejects a ServiceUser target outright, then applies the creator's role gate and saves
    /// through the user repository. Validate is not called here.
    /// </summary>
    public void CreateUser(IUser newUser)
    {
      //A Service User cannot be created by another user.
      if (newUser.Role == UserRole.ServiceUser)
      {
        throw new UserBusinessException(UserBusinessException.ReasonType.ServiceUserCannotBeCreated);
      }
      else
      {
        //For a SuperUser, the AccoundAdmin can be created for any Account.
        //Superuser cannot create any user other than the above.
        //For an Admin user all roles can be created to the Account the admin user is assigned 
        //but the Superuser, supportUser cannot be created and any other user to other channel.
        //For a Service User creating another service user is not possible.
        //cannot create any other.

        CheckCreatorPermissionsForCreatingAnotherUser(newUser);
      }
      userRepository.SaveUser(newUser);
    }

    private void CheckCreatorPermissionsForCreatingAnotherUser(IUser newUser)
    {
      // Higher level means SuperUser, Support or VaultAdmin; an empty company id marks the admin
      // channel.
      bool isHigherLevelUser = (newUser.Role == UserRole.SuperUser || newUser.Role == UserRole.Support || newUser.Role == UserRole.VaultAdmin);
      bool isNewUserForAdminChannel = newUser.CompanyId == Guid.Empty;
      bool userHasAccessToThisCompany = CanAccessCompany(newUser.CompanyId);
      switch (Role)
      {
        case UserRole.SuperUser:
          // A SuperUser may create higher-level users only for the admin channel and other roles
          // only inside a company. For example, a SuperUser with an empty CompanyId passes, while
          // an AccountAdmin with an empty one throws.
          if ((isHigherLevelUser && !isNewUserForAdminChannel) || (!isHigherLevelUser && isNewUserForAdminChannel))
            throw new UserBusinessException(UserBusinessException.ReasonType.InvalidUserCreationRequestBySuperUser);
          break;
        case UserRole.AccountAdmin:
          // An AccountAdmin may create only lower roles, and only in companies it can reach
          // according to CanAccessCompany.
          if (isHigherLevelUser || (!isHigherLevelUser && !userHasAccessToThisCompany))
            throw new UserBusinessException(UserBusinessException.ReasonType.InvalidUserCreationRequestByAdminUser);
          break;
        case UserRole.ServiceUser:
          // A ServiceUser may create lower roles in any non-empty company; company access is not
          // consulted for it.
          if (isHigherLevelUser || (!isHigherLevelUser && isNewUserForAdminChannel))
            throw new UserBusinessException(UserBusinessException.ReasonType.InvalidUserCreationRequestByServiceUser);
          break;
        default:
          // Every other role, Support included, may not create users.
          throw new UserBusinessException(UserBusinessException.ReasonType.UserHasNoPermissionToCreateUser);
      }
    }

    /// <summary>
    /// Gates on role, company access and type, then stamps the creator and UTC creation time. It
    /// saves, then reloads by the returned id so the caller gets the stored profile.
    /// </summary>
    public VaultProfile CreateVaultProfile(VaultProfile vaultProfile)
    {
      if (Role != UserRole.ServiceUser && Role != UserRole.SuperUser && Role != UserRole.AccountAdmin)
         throw new UserBusinessException(UserBusinessException.ReasonType.UserHasNoPermissionToCreateVaultProfile);

      if (!CanAccessCompany(vaultProfile.CompanyId))
         throw new UserBusinessException(UserBusinessException.ReasonType.UserHasNoAccessToThisCompany);

      // Reached after the access check, which SuperUser and ServiceUser pass for any id, so this
      // is what stops an empty company id for them.
      if (vaultProfile.CompanyId == Guid.Empty)
         throw new UserBusinessException(UserBusinessException.ReasonType.TheSpecifiedSiteCannotHaveVaultProfile);

      if (vaultProfile.VaultType == VaultProfileVaultType.DownMarketAppliance)
         throw new UserBusinessException(UserBusinessException.ReasonType.InvalidVaultProfileType);

      vaultProfile.CreatedBy = UserId;
      vaultProfile.CreatedOn = DateTime.Now.ToUniversalTime();

      var createdProfileId = userRepository.SaveVaultProfile(vaultProfile);
      var createdProfile = userRepository.LoadVaultProfile(createdProfileId);
      return createdProfile;
    }

    /// <summary>
    /// Counts a failure and stamps the time IsLocked measures the lockout from. Within this class
    /// LoginFailures is only raised here or loaded from the DTO.
    /// </summary>
    public virtual void IncrementFailedLoginAttempts()
    {
      LoginFailures++;
      LastLoginAttempt = DateTime.UtcNow;
    }
  }
}
