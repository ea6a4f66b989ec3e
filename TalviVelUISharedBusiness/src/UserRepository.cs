/*
 * Business layer over the user data-access interface. It turns user, vault-profile, company and
 * report-token DTOs into domain objects and back, and maps data-layer failures onto business
 * exceptions that carry reason codes. Users are built by UserFactory, or as ExternalUser directly,
 * with this repository passed in. The password and certificate login paths both load the user by
 * name, reject the wrong kind of user, count failures through IncrementLoginFailures, check
 * account status, and can record a success with MarkSuccessfulLogin. Role permissions are read as
 * strings and parsed into enums, and entries that fail to parse are logged and skipped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Companies;
using TalviVel.UI.Shared.Business.Report;
using TalviVel.UI.Shared.Business.Users;
using TalviVel.UI.Shared.DataAccess;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.Logging;
using IUser = TalviVel.UI.Shared.Business.Users.IUser;

namespace TalviVel.UI.Shared.Business
{
    /// <summary>
    /// Most operations are thin pass-throughs to repositoryAccess. The logic sits in
    /// authentication, in the external-flag guard of SaveUser, in permission parsing and in the
    /// exception mapping around report and temp tokens.
    /// </summary>
    public class UserRepository : IUserRepository
    {
        private readonly IUserRepositoryAccess repositoryAccess;
        private readonly ICompanyRepositoryAccess companyRepositoryAccess;

        /// <summary>
        /// Both dependencies are required, and a null throws before any field is set, so an
        /// instance never holds a null access object.
        /// </summary>
        public UserRepository(IUserRepositoryAccess repositoryAccess, ICompanyRepositoryAccess companyRepositoryAccess)
        {
            if (repositoryAccess == null)
            {
                throw new ArgumentNullException("repositoryAccess");
            }
            if (companyRepositoryAccess == null)
            {
                throw new ArgumentNullException("companyRepositoryAccess");
            }
            this.repositoryAccess = repositoryAccess;
            this.companyRepositoryAccess = companyRepositoryAccess;
        }

        #region IUserRepository Members

        /// <summary>
        /// Throws UserDoesNotExistException rather than returning null. Virtual so subclasses can
        /// change how users are loaded; the Guid overload never attaches an agent repository.
        /// </summary>
        public virtual IUser LoadUser(Guid userId)
        {
            UserDto userDto = repositoryAccess.LoadUser(userId);
            if (userDto == null)
            {
                throw new UserDoesNotExistException();
            }
            return UserFactory.Create(userDto, this, null);
        }

        /// <summary>
        /// Same not-found rule as the Guid overload, but the optional agentRepository is handed to
        /// UserFactory. The login methods call this without one, so the users they return carry a
        /// null agent repository.
        /// </summary>
        public IUser LoadUser(string userName, IAgentRepository agentRepository = null)
        {
            UserDto userDto = repositoryAccess.LoadUser(userName);
            if (userDto == null)
            {
                throw new UserDoesNotExistException();
            }
            return UserFactory.Create(userDto, this, agentRepository);
        }

        /// <summary>
        /// Empty strings count as missing, like null. A user that does not exist surfaces as
        /// UserDoesNotExistException from LoadUser, before any failure counter is touched.
        /// </summary>
        public IUser AuthenticateUser(string userName, string password, ICompanyRepository companyRepository)
        {
            if (string.IsNullOrEmpty(userName)) throw new ArgumentNullException("userName");
            if (string.IsNullOrEmpty(password)) throw new ArgumentNullException("password");
            if (companyRepository == null) throw new ArgumentNullException("companyRepository");

            IUser user = LoadUser(userName);

            // External users and service users are refused before the password is looked at, so
            // neither case raises the failure counter. Service users must sign in through
            // AuthenticateUserByCert instead.
            if (user is IExternalUser)
            {
                throw new UserBusinessException(UserBusinessException.ReasonType.CannotAuthenticateExternalUser);
            }
            if (user.Role == UserRole.ServiceUser)
            {
                throw new UserBusinessException(UserBusinessException.ReasonType.CannotAuthenticateServiceUser);
            }
            // A locked account is refused as a mismatch without checking the password, so further
            // guesses can neither succeed nor be confirmed. Otherwise the password is checked
            // before account status, so a disabled account with a wrong password still gets its
            // failure counter raised and reports PasswordDoesNotMatch rather than the status.
            if (user.IsLocked || !user.PasswordMatches(password))
            {
                repositoryAccess.IncrementLoginFailures(user.UserId);
                throw new UserBusinessException(UserBusinessException.ReasonType.PasswordDoesNotMatch);
            }

            // Reached only with a correct password on an unlocked account. Disabled user, locked
            // user and disabled company are then checked in that order.
            ValidateUserAccountStatus(user, companyRepository);

            // PasswordAge is converted to minutes and 0 or less turns the age check off. Example:
            // PasswordAge 90 gives 90*24*60 = 129600 minutes, so a password set 100 days ago
            // (144000 minutes) is past the limit.
            CompanyPasswordStrengthPolicy companyPasswordStrengthPolicy = new CompanyPasswordStrengthPolicy(companyRepository, user.CompanyId);
            double ageInMinutes = DateTime.UtcNow.Subtract(user.PasswordSetDate).TotalMinutes;
            double passwordAgeLimitInMinutes = companyPasswordStrengthPolicy.PasswordAge * 24 * 60; // PasswordAge is days
            // An expired password, or one that fails the company's current strength rules, still
            // logs the user in, but with ForceToChangePassword set. In that case
            // MarkSuccessfulLogin is skipped; the flag is only set on the returned object here,
            // not saved.
            if ((companyPasswordStrengthPolicy.PasswordAge > 0 && ageInMinutes > passwordAgeLimitInMinutes)
                || companyPasswordStrengthPolicy.ValidatePasswordStrength(password) == false)
            {
                user.ForceToChangePassword = true;
            }
            else
            {
                repositoryAccess.MarkSuccessfulLogin(user.UserId);
            }

            return user;
        }

        /// <summary>
        /// Certificate login for service users: the caller signs the token, and the signature is
        /// verified against the user's stored public key. The token Guid must not be null-checked
        /// because it is a value type; an empty Guid simply fails verification or lookup.
        /// </summary>
        public IUser AuthenticateUserByCert(string userName, Guid token, byte[] signature, ICompanyRepository companyRepository)
        {
            if (string.IsNullOrEmpty(userName))
            {
                throw new ArgumentNullException("userName");
            }
            if (signature == null)
            {
                throw new ArgumentNullException("signature");
            }
            if (companyRepository == null)
            {
                throw new ArgumentNullException("companyRepository");
            }
            
            IUser user = LoadUser(userName);

            if (user is IExternalUser)
            {
                throw new UserBusinessException(UserBusinessException.ReasonType.CannotAuthenticateExternalUser);
            }
            // The inverse of the password path: only ServiceUser may use this route, and only with
            // a PublicKey configured.
            if (user.Role != UserRole.ServiceUser)
            {
                throw new UserBusinessException(UserBusinessException.ReasonType.OnlyServiceUserCanBeAuthenticatedWithCert);
            }
            if (user.PublicKey == null)
            {
                throw new UserBusinessException(UserBusinessException.ReasonType.UserIsNotConfiguredForAuthenticationWithCert);
            }

            // The signed data is the UTF-8 bytes of token.ToString(), the default hyphenated Guid
            // format, hashed with SHA-256. A signer that formats the Guid differently will not
            // match.
            using (SHA256 sha = new SHA256Cng())
            {
                // Because of short-circuiting, the temp token is only checked with the repository
                // when the signature is valid. A bad signature and an unknown token both produce
                // the same InvalidCertCredentials and raise the failure counter.
                if (!user.PublicKey.VerifyData(Encoding.UTF8.GetBytes(token.ToString()), sha, signature) ||
                    !UserCanBeAuthenticatedWithToken(userName, token))
                {
                    repositoryAccess.IncrementLoginFailures(user.UserId);
                    throw new UserBusinessException(UserBusinessException.ReasonType.InvalidCertCredentials);
                }
            }

            // Unlike the password path, the account-status check comes after the credential check,
            // and success is always marked because there is no password-age rule here.
            ValidateUserAccountStatus(user, companyRepository);

            repositoryAccess.MarkSuccessfulLogin(user.UserId);

            return user;
        }

        /// <summary>
        /// Public entry point for callers holding only a name. It loads the user, so a missing user
        /// throws UserDoesNotExistException, then applies the same checks as the login paths.
        /// </summary>
        public void ValidateUserAccountStatus(string userName, ICompanyRepository companyRepository)
        {
            if (string.IsNullOrEmpty(userName))
            {
                throw new ArgumentNullException("userName");
            }
            if (companyRepository == null)
            {
                throw new ArgumentNullException("companyRepository");
            }

            IUser user = LoadUser(userName);
            ValidateUserAccountStatus(user, companyRepository);
        }

        /// <summary>
        /// Each failure has its own reason code, and the first match wins. The company lookup is a
        /// round trip made only when the user is neither disabled nor locked.
        /// </summary>
        protected void ValidateUserAccountStatus(IUser user, ICompanyRepository companyRepository)
        {
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }
            if (companyRepository == null)
            {
                throw new ArgumentNullException("companyRepository");
            }

            if (user.Disabled)
            {
                throw new UserBusinessException(UserBusinessException.ReasonType.UserIsDisabled);
            }
            if (user.IsLocked)
            {
                throw new UserBusinessException(UserBusinessException.ReasonType.UserIsLocked);
            }
            if (companyRepository.LoadCompany(user.CompanyId).Disabled)
            {
                throw new UserBusinessException(UserBusinessException.ReasonType.UserCompanyIsDisabled);
            }
        }

        /// <summary>
        /// The only write path for users; ChangePassword also goes through it. Only IUserInternal
        /// instances can be saved, and Validate runs before the DTO is built, so invalid state
        /// never reaches the data layer.
        /// </summary>
        public virtual void SaveUser(IUser user)
        {
            if (!(user is IUserInternal))
            {
                throw new NotSupportedException("This user does not support persistence.");
            }
            IUserInternal userInternal = (IUserInternal) user;
            userInternal.Validate();

            UserDto dto = userInternal.ToDataTransferObject();

            // An empty UserId means a new user, so there is no stored row to compare against. For
            // an existing user, external status is judged by whether externalUserId is empty, on
            // both the new and the stored DTO.
            if (user.UserId != Guid.Empty)
            {
                // If the user is external and it was already created, then the IsExternalUser property
                // cannot change. If someone tries to save a user as non-external when he was already
                // created as external or the other way around, throw an exception. 
                // Trying to change this through API is InvalidOperation.
                UserDto loadedUserDto = this.repositoryAccess.LoadUser(user.UserId);
                if (string.IsNullOrEmpty(dto.externalUserId) && !string.IsNullOrEmpty(loadedUserDto.externalUserId))
                {
                    throw new CannotChangeExternalUserToNonExternalUserException();
                }
                if (string.IsNullOrEmpty(loadedUserDto.externalUserId) && !string.IsNullOrEmpty(dto.externalUserId))
                {
                    throw new CannotChangeNonExternalUserToExternalUserException();
                }
            }

            // Duplicate user names and duplicate external ids are detected by the data layer and
            // reported through this result rather than being checked beforehand.
            var saveUserResult = repositoryAccess.SaveUser(dto);

            // Copies the DTO id back onto the user so that an id set on the DTO during the save
            // reaches the caller's object. This happens before the result is inspected, so it also
            // runs when the save reports a failure.
            userInternal.UserId = dto.userId;

            // Success and the three listed failures are handled here; any other SaveUserResult
            // value leaves the method without an exception.
            switch (saveUserResult)
            {
                case SaveUserResult.Success:
                    break;
                case SaveUserResult.UserWasNotFound:
                    throw new UserDoesNotExistException();
                case SaveUserResult.UserNameExists:
                    throw new DuplicateUsernameException();
                case SaveUserResult.ExternalUserIDExists:
                    throw new DuplicateExternalUserIdException();
            }
        }

        /// <summary>
        /// Converts every profile DTO for the user into a VaultProfile. An empty sequence gives an
        /// empty list.
        /// </summary>
        public ICollection<VaultProfile> LoadVaultProfileList(Guid userId)
        {
            return repositoryAccess.LoadUserVaultProfiles(userId).Select(
                (VaultProfileDto vaultProfileDto) => new VaultProfile(vaultProfileDto)).ToList();
        }

        /// <summary>
        /// The catch clauses run in order: ObjectNotFoundException becomes CompanyNotFound, and any
        /// other failure, including one thrown by the VaultProfile constructor, becomes
        /// LoadVaultProfileFailed. Both keep the original as the inner exception.
        /// </summary>
        public ICollection<VaultProfile> LoadCompanyVaultProfiles(Guid companyId)
        {
            try
            {
                return repositoryAccess.LoadCompanyVaultProfiles(companyId).ToList().Select( // ToList added here due to System Data DynamicProxy exception
                    delegate (VaultProfileDto vaultProfileDto)
                    {
                        return new VaultProfile(vaultProfileDto);
                    }).ToList();
            }
            catch (ObjectNotFoundException ex)
            {
                throw new CompanyBusinessException(CompanyBusinessException.ReasonType.CompanyNotFound, ex);
            }
            catch (Exception ex)
            {
                throw new VaultProfileBusinessException(VaultProfileBusinessException.ReasonType.LoadVaultProfileFailed, ex);
            }
        }
        
        /// <summary>
        /// All profiles are converted into a list before the repository call, so a conversion that
        /// throws stops the save before anything is written.
        /// </summary>
        public void SaveVaultProfileList(Guid userId, IEnumerable<VaultProfile> vaultProfiles)
        {
            if (vaultProfiles == null)
            {
                throw new ArgumentNullException("vaultProfiles");
            }

            List<VaultProfileDto> vaultProfileDtos =
                vaultProfiles.Select((VaultProfile vaultProfile) => vaultProfile.ToDataTransferObject()).ToList();
            repositoryAccess.SaveVaultProfileList(userId, vaultProfileDtos);
        }

        /// <summary>
        /// Passes through the nullable result, so a null means the data layer found no customer for
        /// the agent.
        /// </summary>
        public Guid? GetCustomerID(AgentReference agentReference)
        {
            Guid? customerId = repositoryAccess.GetCustomerID(agentReference.AgentId);
            return customerId;
        }

        /// <summary>
        /// Materialised with ToList so every user is built once, now, instead of each time the
        /// collection is enumerated.
        /// </summary>
        public virtual ICollection<IUser> LoadCompanyUsers(Guid companyId)
        {
            var userCollection = from u in repositoryAccess.LoadCompanyUsers(companyId)
                                 select UserFactory.Create(u, this, null);

            return userCollection.ToList();
        }

        /// <summary>
        /// Returns the id the data layer reports for the saved profile.
        /// </summary>
        public Guid SaveVaultProfile(VaultProfile vaultProfile)
        {
            return this.repositoryAccess.SaveVaultProfile(vaultProfile.ToDataTransferObject());
        }

        public void DeleteVaultProfile(Guid vaultProfileId)
        {
            this.repositoryAccess.DeleteVaultProfile(vaultProfileId);
        }

        /// <summary>
        /// Only null is rejected; an empty sequence is passed on to the data layer as is.
        /// </summary>
        public void SaveUserVaultProfiles(Guid userId, IEnumerable<Guid> vaultProfileIds)
        {
            if (vaultProfileIds == null)
            {
                throw new ArgumentNullException("vaultProfileIds");
            }

            this.repositoryAccess.SaveUserVaultProfiles(userId, vaultProfileIds);
        }

        /// <summary>
        /// Returns null for an unknown id, unlike the user loaders, which throw.
        /// </summary>
        public VaultProfile LoadVaultProfile(Guid vaultProfileId)
        {
            var vaultProfileDto = this.repositoryAccess.LoadVaultProfile(vaultProfileId);
            return vaultProfileDto == null ? null : new VaultProfile(vaultProfileDto);
        }

        /// <summary>
        /// An empty Guid is rejected as an invalid id, and a null list is rejected; an empty list
        /// is passed through.
        /// </summary>
        public void SaveUserCompanies(Guid userId, List<Guid> companyIds)
        {
            if (userId == Guid.Empty)
            {
                throw new ArgumentException("userId is empty guid");
            }
            if (companyIds == null)
            {
                throw new ArgumentNullException("companyIds");
            }
            this.repositoryAccess.SaveUserCompanies(userId, companyIds);
        }

        /// <summary>
        /// Every stored user, built through UserFactory with no agent repository.
        /// </summary>
        public ICollection<IUser> LoadUsers()
        {
            var userCollection = from u in repositoryAccess.LoadUsers()
                select UserFactory.Create(u, this, null);
            return userCollection.ToList();
        }

        public ICollection<Company> LoadCompanyList(Guid userId)
        {
            if (userId == Guid.Empty)
            {
                throw new ArgumentException("userId is empty guid");
            }
            var companyCollection = from c in repositoryAccess.LoadCompanyList(userId)
                select new Company(c);

            return companyCollection.ToList();
        }

        /// <summary>
        /// Same source as LoadCompanyList, keeping only companies whose ParentCompanyId is set.
        /// Companies with an empty parent id, the top-level ones, are left out.
        /// </summary>
        public ICollection<Company> LoadCompanyChildList(Guid userId)
        {
            if (userId == Guid.Empty)
            {
                throw new ArgumentException("userId is empty guid");
            }
            var companyCollection = from c in repositoryAccess.LoadCompanyList(userId)
                select new Company(c)
                into company
                where company.ParentCompanyId != Guid.Empty
                select company;
            return companyCollection.ToList();
        }

        /// <summary>
        /// lastUpdatedOn is filled by the data layer and returned to the caller unchanged.
        /// </summary>
        public List<AgentStatusForCompany> LoadAgentStatusForCompanies(out DateTime lastUpdatedOn)
        {
            var agentStatusForCompanies = this.repositoryAccess.LoadAgentStatusForCompanies(out lastUpdatedOn);
            var agentStatusForCompanyCollection = from agentStatusForCompany in agentStatusForCompanies
                select new AgentStatusForCompany(agentStatusForCompany);
            return agentStatusForCompanyCollection.ToList();
        }

        public void UpdateAgentStatusForCompanies()
        {
            this.repositoryAccess.UpdateAgentStatusForCompanies();
        }

        /// <summary>
        /// Roles whose name fails to parse come back with a null Value and are skipped.
        /// Dictionary.Add throws if the data layer yields the same role name twice.
        /// </summary>
        public Dictionary<UserRole, HashSet<Permission>> LoadRolePermissionsWithPermissionsInHashSet()
        {
            var returnVal = new Dictionary<UserRole, HashSet<Permission>>();

            var rolePermissionStrings = this.repositoryAccess.LoadRolePermissions();
            foreach (var rolePermissionStringPair in rolePermissionStrings)
            {
                var rolePermissionPair = ParsingRolePermissionsStringsToEnumsWithHashSetAsValue(rolePermissionStringPair);
                if (rolePermissionPair.Value != null)
                {
                    returnVal.Add(rolePermissionPair.Key, rolePermissionPair.Value);
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Same as the HashSet variant but keeps permissions in parse order. Duplicate permission
        /// strings appear twice here, while the HashSet variant collapses them.
        /// </summary>
        public Dictionary<UserRole, List<Permission>> LoadRolePermissionsWithPermissionsInList()
        {
            Dictionary<UserRole, List<Permission>> returnVal = new Dictionary<UserRole, List<Permission>>();

            var rolePermissionStrings = this.repositoryAccess.LoadRolePermissions();
            foreach (var rolePermissionStringPair in rolePermissionStrings)
            {
                var rolePermissionPair = ParsingRolePermissionsStringsToEnumsWithListAsValue(rolePermissionStringPair);
                if (rolePermissionPair.Value != null)
                {
                    returnVal.Add(rolePermissionPair.Key, rolePermissionPair.Value);
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Enum.Parse is case-sensitive and also accepts numeric strings, so a number parses even
        /// if it names no defined member. A bad role name returns a default pair whose Value is
        /// null, which is the signal the caller checks.
        /// </summary>
        private KeyValuePair<UserRole, HashSet<Permission>> ParsingRolePermissionsStringsToEnumsWithHashSetAsValue(
            KeyValuePair<string, List<string>> rolePermissionStringPair)
        {
            UserRole roleEnum;
            try
            {
                roleEnum = (UserRole)Enum.Parse(typeof(UserRole), rolePermissionStringPair.Key);
            }
            catch (Exception e)
            {
                LogManager.Logger.Warning(e, "Parsing Role string: {0} to enum failed.", rolePermissionStringPair.Key);
                return new KeyValuePair<UserRole, HashSet<Permission>>();
            }

            // A bad permission string is logged and skipped, so the role keeps the permissions
            // that did parse. An empty permission list gives a role with an empty set, which is
            // still added.
            HashSet<Permission> permissionEnumsHashSet = new HashSet<Permission>();
            foreach (var permissionString in rolePermissionStringPair.Value)
            {
                try
                {
                    Permission permissionEnum = (Permission)Enum.Parse(typeof(Permission), permissionString);

                    permissionEnumsHashSet.Add(permissionEnum);
                }
                catch (Exception ex)
                {
                    LogManager.Logger.Warning(ex, "Parsing Permission string: {0} to enums failed", permissionString);
                }
            }

            return new KeyValuePair<UserRole, HashSet<Permission>>(roleEnum, permissionEnumsHashSet);
        }

        /// <summary>
        /// Mirrors the HashSet parser, differing only in the collection type of the value.
        /// </summary>
        private KeyValuePair<UserRole, List<Permission>> ParsingRolePermissionsStringsToEnumsWithListAsValue(KeyValuePair<string, List<string>> rolePermissionStringPair)
        {
            UserRole roleEnum;
            try
            {
                roleEnum = (UserRole)Enum.Parse(typeof(UserRole), rolePermissionStringPair.Key);
            }
            catch (Exception e)
            {
                LogManager.Logger.Warning(e, "Parsing Role string: {0} to enum failed.", rolePermissionStringPair.Key);
                return new KeyValuePair<UserRole, List<Permission>>();
            }

            List<Permission> permissionEnumsList = new List<Permission>();
            foreach (var permissionString in rolePermissionStringPair.Value)
            {
                try
                {
                    Permission permissionEnum = (Permission)Enum.Parse(typeof(Permission), permissionString);

                    permissionEnumsList.Add(permissionEnum);
                }
                catch (Exception ex)
                {
                    LogManager.Logger.Warning(ex, "Parsing Role string: {0} to enum failed.", rolePermissionStringPair.Key);
                }
            }

            return new KeyValuePair<UserRole, List<Permission>>(roleEnum, permissionEnumsList);
        }

        public int LoadTotalNumberOfUsers()
        {
            return this.repositoryAccess.LoadTotalNumberOfUsers();
        }

        /// <summary>
        /// Builds an ExternalUser directly rather than through UserFactory, so the result is an
        /// ExternalUser whatever the stored record holds.
        /// </summary>
        public IUser LoadExternalUser(Guid userId)
        {
            UserDto userDto = repositoryAccess.LoadUser(userId);
            if (userDto == null)
            {
                throw new UserDoesNotExistException();
            }
            return new ExternalUser(userDto, this, null);
        }

        /// <summary>
        /// Looks the user up by external id; not found throws the same UserDoesNotExistException as
        /// the other loaders.
        /// </summary>
        public IExternalUser LoadExternalUserByExternalId(string externalUserId)
        {
            UserDto userDto = repositoryAccess.LoadUserByExternalId(externalUserId);
            if (userDto == null)
            {
                throw new UserDoesNotExistException();
            }
            return new ExternalUser(userDto, this, null);
        }

        #endregion

        #region IReportingRepository Members

        /// <summary>
        /// Both token getters wrap their call in a lambda so GetUserReportToken can apply one
        /// exception mapping to each. The report type is sent as its enum name.
        /// </summary>
        public Guid GetOrCreateUserReportToken(Guid userId, int scheduleId, ReportType reportType)
        {
            Func<Guid> getOrCreateTokenFunction = () => this.repositoryAccess.GetOrCreateUserReportToken(userId, scheduleId, reportType.ToString());
            return GetUserReportToken(getOrCreateTokenFunction);
        }

        public Guid GetUserReportTokenWithoutCreation(Guid userId, int scheduleId, ReportType reportType)
        {
            Func<Guid> getTokenFunction = () => this.repositoryAccess.GetUserReportTokenWithoutCreation(userId, scheduleId, reportType.ToString());
            return GetUserReportToken(getTokenFunction);
        }

        /// <summary>
        /// A missing token is reported as ReportTokenNotFound; every other failure, from the data
        /// layer or elsewhere, becomes DeleteUserReportTokenFailed.
        /// </summary>
        public Guid DeleteUserReportToken(Guid userId, Guid token)
        {
            try
            {
                return this.repositoryAccess.DeleteUserReportToken(userId, token);
            }
            catch (DataAccessException ex)
            {
                if (ex.ErrorCode == DataAccessException.ReasonType.ToBeDeletedTokenIsNotFound)
                {
                    throw new ReportBusinessException(ReportBusinessException.ReasonType.ReportTokenNotFound, ex);
                }
                throw new ReportBusinessException(ReportBusinessException.ReasonType.DeleteUserReportTokenFailed, ex);
            }
            catch (Exception ex)
            {
                throw new ReportBusinessException(ReportBusinessException.ReasonType.DeleteUserReportTokenFailed, ex);
            }
        }
        #endregion

        /// <summary>
        /// An empty name throws ArgumentException here, not ArgumentNullException as in the other
        /// methods. Any failure in the lookup is wrapped as GetUserIdFailed.
        /// </summary>
        public List<Guid> GetUserIdsByUserName(string userName)
        {
            if (string.IsNullOrEmpty(userName)) throw new ArgumentException("userName");

            try
            {
                return this.repositoryAccess.GetUserIdsByUserName(userName);
            }
            catch (Exception ex)
            {
                throw new UserBusinessException(UserBusinessException.ReasonType.GetUserIdFailed, ex);
            }
        }

        /// <summary>
        /// LoadUser sits outside the try, so an unknown user surfaces directly as
        /// UserDoesNotExistException.
        /// </summary>
        public void ChangePassword(Guid userId, string oldPassword, string newPassword, ICompanyRepository companyRepository)
        {
            IUser user = this.LoadUser(userId);
            try
            {
                // The user needs the company repository before ChangePassword, since the new
                // password is checked against company rules there; SaveUser then persists it.
                user.SetCompanyRepository(companyRepository);
                user.ChangePassword(oldPassword, newPassword);
                this.SaveUser(user);
            }
            catch (UserBusinessException ex)
            {
                // Only a wrong old password raises and saves the failure count; other
                // UserBusinessException reasons are rethrown without saving. If that second save
                // throws, its exception replaces the original.
                if (ex.Reason == UserBusinessException.ReasonType.PasswordDoesNotMatch)
                {
                    user.IncrementFailedLoginAttempts();
                    this.SaveUser(user);
                }
                throw;
            }
        }

        #region Private

        /// <summary>
        /// Shared exception mapping for both token getters: the data layer's not-found code becomes
        /// ReportRequestCouldNotBeValidated, and everything else becomes GetUserReportTokenFailed,
        /// with the cause kept as the inner exception.
        /// </summary>
        private static Guid GetUserReportToken(Func<Guid> getTokenFunction)
        {
            try
            {
                return getTokenFunction();
            }
            catch (DataAccessException ex)
            {
                if (ex.ErrorCode == DataAccessException.ReasonType.CannotFindReportTokenAsAnExistingReportToken)
                {
                    throw new ReportBusinessException(ReportBusinessException.ReasonType.ReportRequestCouldNotBeValidated, ex);
                }
                else
                {
                    throw new ReportBusinessException(ReportBusinessException.ReasonType.GetUserReportTokenFailed, ex);
                }
            }
            catch (Exception ex)
            {
                throw new ReportBusinessException(ReportBusinessException.ReasonType.GetUserReportTokenFailed, ex);
            }
        }

        /// <summary>
        /// Passes the name and lifetime through unchanged and wraps any failure as
        /// TempAuthenticationTokenCreationFailed.
        /// </summary>
        public Guid CreateTempAuthToken(string userName, int lifeTimeInSeconds)
        {
            try
            {
                return this.repositoryAccess.CreateTempAuthToken(userName, lifeTimeInSeconds);
            }
            catch (Exception ex)
            {
                throw new UserBusinessException(UserBusinessException.ReasonType.TempAuthenticationTokenCreationFailed, ex);
            }
        }

        /// <summary>
        /// True only when the repository returns the same Guid that was presented. A repository
        /// failure is not treated as a mismatch; it throws FailedToReadToken, which does not raise
        /// the login failure counter.
        /// </summary>
        private bool UserCanBeAuthenticatedWithToken(string userName, Guid token)
        {
            try
            {
                return this.repositoryAccess.PopTempAuthToken(userName, token) == token;
            }
            catch (Exception ex)
            {
                throw new UserBusinessException(UserBusinessException.ReasonType.FailedToReadToken, ex);
            }
        }

        /// <summary>
        /// The user is loaded first, so an unknown id throws before any delete is attempted. The
        /// object loaded before deletion is what gets returned.
        /// </summary>
        public IUser DeleteUser(Guid userId)
        {
            IUser user = this.LoadUser(userId);

            this.repositoryAccess.DeleteUser(userId);

            return user;
        }

        /// <summary>
        /// Any data-layer failure is wrapped as ResetLockedUserFailed, with the cause kept as the
        /// inner exception.
        /// </summary>
        public void ResetLockedUser(Guid userId)
        {
            try
            {
                this.repositoryAccess.ResetLockedUser(userId);
            }
            catch (Exception ex)
            {
                throw new UserBusinessException(UserBusinessException.ReasonType.ResetLockedUserFailed, ex);
            }
        }
        #endregion

    }
}
