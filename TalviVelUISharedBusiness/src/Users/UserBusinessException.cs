/*
 * Business exception for user operations. It tags each failure with a ReasonType value passed to
 * the generic BusinessException base, so callers can tell failures apart by reason rather than by
 * exception type.
 */
using System;

namespace TalviVel.UI.Shared.Business.Users
{
  public class UserBusinessException : TalviVel.UI.Shared.Business.Common.BusinessException<UserBusinessException.ReasonType>
  {
    /// <summary>
    /// Chains to the two-argument constructor with no inner exception.
    /// </summary>
    public UserBusinessException(ReasonType reasonType) : this(reasonType, null) { }
    public UserBusinessException(ReasonType reasonType, Exception innerException) : base(reasonType, innerException) { }

    /// <summary>
    /// Reasons raised by the user code. ChangePassword reports a locked account as
    /// PasswordDoesNotMatch, while SetNewPassword uses UserIsLocked.
    /// </summary>
    public enum ReasonType
    {
      UserNameCannotBeEmpty,
      InvalidUserName,
      PasswordCannotBeEmpty,
      PasswordIsNotHistoricallyUnique,
      PasswordDoesNotMeetSecurityPolicy,
      PasswordIsRequiredForNewUser,
      LoadUserCompanySecurityPolicyFailed,
      UserIsLocked,
      UserIsDisabled,
      UserCompanyIsDisabled,
      UserPasswordExpired,
      PasswordDoesNotMatch,
      CannotFindUserCompany,
      InvalidUserRole,
      ExternalUserIdCannotBeEmpty,
      CannotAuthenticateExternalUser,
      CannotAuthenticateServiceUser,
      TempAuthenticationTokenCreationFailed,
      OnlyServiceUserCanBeAuthenticatedWithCert,
      UserIsNotConfiguredForAuthenticationWithCert,
      FailedToReadToken,
      InvalidCertCredentials,
      ServiceUserCannotBeCreated,
      InvalidUserCreationRequestBySuperUser,
      InvalidUserCreationRequestByAdminUser,
      UserHasNoPermissionToCreateUser,
      InvalidUserCreationRequestByServiceUser,
      UserHasNoAccessToThisCompany,
      UserHasNoPermissionToCreateVaultProfile,
      TheSpecifiedSiteCannotHaveVaultProfile,
      UserCannotCreateVaultProfileWithSpecifiedVaultType,
      GetUserIdFailed,
      UserNameTooLong,
      InvalidVaultProfileType,
      ResetLockedUserFailed
    }
  }
}
