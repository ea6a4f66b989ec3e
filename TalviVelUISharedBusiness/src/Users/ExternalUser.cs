/*
 * A user variant for accounts tied to an external identity. It carries an external user id and a
 * nullable password-changed flag from the transfer object, and never forces a multi-factor change.
 * Validation requires a non-empty external id, and the password may be set without the old one
 * while the flag is false.
 */
using System;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.Business.Users
{
  public class ExternalUser : User, IExternalUser
  {
    public ExternalUser(Guid companyId, Guid creatorId, IUserRepository userRepository) : base(companyId, creatorId, userRepository)
    {
      ForceChangeMultiFactorAuthentication = false;
    }

    public ExternalUser(UserDto userDto, IUserRepository userRepository, IAgentRepository agentRepository = null)
      : base(userDto, userRepository, agentRepository)
    {
      ExternalUserId = userDto.externalUserId;
      ExternalUserPasswordChanged = userDto.externalUserPasswordChanged ?? false;
      ForceChangeMultiFactorAuthentication = false;
    }

    public string ExternalUserId { get; set; }

    /// <summary>
    /// Replaces the base check instead of extending it, so the user-name pattern test in
    /// User.ValidateClass does not run for these users.
    /// </summary>
    protected override void ValidateClass()
    {
      if (String.IsNullOrEmpty(ExternalUserId))
      {
        throw new UserBusinessException(UserBusinessException.ReasonType.ExternalUserIdCannotBeEmpty);
      }
    }

    public override UserDto ToDataTransferObject()
    {
      var dto = base.ToDataTransferObject();
      dto.externalUserId = ExternalUserId;
      dto.externalUserPasswordChanged = ExternalUserPasswordChanged;
      dto.forceChangeMultiFactorAuthentication = false;
      return dto;
    }


    public bool? ExternalUserPasswordChanged { get; set; }

    public override void ChangePassword(string oldPassword, string newPassword)
    {
      if (ExternalUserPasswordChanged.HasValue)
      {
        // A null flag falls through to the throw. A false flag skips the old-password and lock
        // test here, though SetNewPassword still rejects a locked user. A true flag needs an
        // unlocked account and a matching old password.
        if ((ExternalUserPasswordChanged.Value && !IsLocked && PasswordMatches(oldPassword)) || !ExternalUserPasswordChanged.Value)
        {
          SetNewPassword(newPassword);
          return;
        }
      }
      throw new UserBusinessException(UserBusinessException.ReasonType.PasswordDoesNotMatch);
    }
  }
}
