/*
 * Business exception carrying a VaultProfileBusinessException.ReasonType and an optional inner
 * exception, both passed to the generic BusinessException base.
 */
namespace TalviVel.UI.Shared.Business.Companies
{
  using System;
  using UI.Shared.Business.Common;

  public class VaultProfileBusinessException : BusinessException<VaultProfileBusinessException.ReasonType>
  {
    public VaultProfileBusinessException(ReasonType reasonType, Exception innerException)
      : base(reasonType, innerException)
    {
    }

    /// <summary>
    /// Used when there is no cause; it chains to the two-argument constructor with a null inner
    /// exception.
    /// </summary>
    public VaultProfileBusinessException(ReasonType reasonType)
      : this(reasonType, null)
    {
    }

    /// <summary>
    /// Names the rule that failed. The VaultProfile setters throw the empty, unsupported-character
    /// and InvalidVaultPassword values, the last for passwords over 127 characters.
    /// </summary>
    public enum ReasonType
    {
      ProfileNameCannotBeEmpty,
      VaultNameCannotBeEmpty,
      VaultNameContainsUnsupportedCharacters,
      VaultAddressCannotBeEmpty,
      VaultAddressContainsUnsupportedCharacters,
      VaultAccountCannotBeEmpty,
      VaultAccountContainsUnsupportedCharacters,
      VaultAccountNameIsNotAllowed,
      VaultUserNameCannotBeEmpty,
      VaultUserNameContainsUnsupportedCharacters,
      VaultUserNameNameIsNotAllowed,
      VaultPasswordCannotBeEmpty,
      VaultPasswordContainsUnsupportedCharacters,
      VaultPasswordNameIsNotAllowed,
      VaultProfileDoesNotExist,
      LoadVaultProfileFailed,
      InvalidVaultProfileVaultType,
      UpdateVaultAddressInVaultProfileAndRegistrationsFailed,
      UpdateVaultStateInVaultProfileFailed,
      InvalidVaultPassword,
    }
  }

}
