/*
 * Models a vault connection profile whose setters trim and validate input, reject characters that
 * Windows1252String refuses, and raise change notifications. The password is kept only in
 * protected form: the setter protects it, the getter unprotects it, and ToDataTransferObject
 * passes the stored form on unchanged. The parameter constructor routes values through the
 * setters, while the DTO constructor writes fields directly, so data loaded from a DTO skips
 * validation and protection.
 */
namespace TalviVel.UI.Shared.Business.Companies
{
  using System;
  using UI.Shared.DataAccess.DataTransferObjects;
  using UI.Shared.Logging;
  using UI.Shared.Utility;

  [Serializable]
  public class VaultProfile : BusinessObject
  {
    /// <summary>
    /// Upper bound on the plain-text password's character count, checked in the VaultPassword
    /// setter after the character test.
    /// </summary>
    public static readonly int MAX_PASSWORD_LENGTH = 127;

    private Guid profileId;
    private string profileName;
    private string vaultName;
    private string vaultAddress;
    private string vaultAccount;
    private string vaultUserName;
    /// <summary>
    /// Holds the protected string, either as produced by ProtectVaultProfilePassword or as supplied
    /// by a DTO; only the VaultPassword getter unprotects it.
    /// </summary>
    private string vaultPassword;
    private Guid createdBy;
    private DateTime createdOn;
    private Guid companyId;
    private bool isSystemProfile;

    public VaultProfile() { }

    public VaultProfile(string profileName, string vaultName, string vaultAddress, string vaultAccount, string vaultUserName, string vaultPassword, Guid createdBy, Guid companyId, int createdByRoleId, VaultProfileVaultType vaultType = VaultProfileVaultType.Cloud)
    {
      // A fresh profile id and a UTC creation time are generated here. The string arguments pass
      // through the validating setters, so any of them can throw.
      this.profileId = Guid.NewGuid();
      this.ProfileName = profileName;
      this.VaultName = vaultName;
      this.VaultAddress = vaultAddress;
      this.VaultAccount = vaultAccount;
      this.VaultUserName = vaultUserName;
      this.VaultPassword = vaultPassword;
      this.createdBy = createdBy;
      this.createdOn = DateTime.Now.ToUniversalTime();
      this.companyId = companyId;
      this.VaultType = vaultType;
      this.CreatedByRoleId = createdByRoleId;
    }

    public VaultProfile(VaultProfileDto vaultProfileDto)
    {
      if (vaultProfileDto == null)
      {
        throw new ArgumentNullException("vaultProfileDto");
      }

      // Fields are set directly, not through the setters, so DTO values skip trimming, character
      // checks and password protection. The DTO password must already be in protected form for the
      // getter to return it.
      this.profileId = vaultProfileDto.VaultProfileID;
      this.profileName = vaultProfileDto.VaultProfileName;
      this.vaultName = vaultProfileDto.VaultName;
      this.vaultAddress = vaultProfileDto.IPAddress;
      this.vaultAccount = vaultProfileDto.Account;
      this.vaultUserName = vaultProfileDto.UserName;
      this.vaultPassword = vaultProfileDto.Password;
      this.createdBy = vaultProfileDto.CreatedBy;
      this.createdOn = vaultProfileDto.CreatedOn;
      this.companyId = vaultProfileDto.CompanyID;
      this.isSystemProfile = IsVaultProfileSystemProfile(vaultProfileDto.CreatedByRoleId);
      this.VaultType = EnumParser.Parse(vaultProfileDto.VaultType, VaultProfileVaultType.Cloud);
      this.CreatedByRoleId = vaultProfileDto.CreatedByRoleId;
    }

    /// <summary>
    /// VaultType is written as its enum name, and Password as the stored protected string.
    /// </summary>
    internal VaultProfileDto ToDataTransferObject()
    {
      return new VaultProfileDto
      {
        Account = this.vaultAccount,
        CreatedBy = this.createdBy,
        CreatedOn = this.createdOn,
        IPAddress = this.vaultAddress,
        VaultName = this.vaultName,
        Password = this.vaultPassword,
        VaultProfileID = this.profileId,
        VaultProfileName = this.profileName,
        UserName = this.vaultUserName,
        CompanyID = this.companyId,
        VaultType = VaultType.ToString(),
        CreatedByRoleId = CreatedByRoleId,
      };
    }

    public Guid ProfileId
    {
      get
      {
        return this.profileId;
      }

      set
      {
        this.profileId = value;
      }
    }

    public string ProfileName
    {
      get
      {
        return this.profileName;
      }

      set
      {
        if (value == null)
        {
          throw new ArgumentNullException("ProfileName");
        }

        // Trimming happens before the empty check, so "   " is rejected as empty and " Main " is
        // stored as "Main".
        value = value.Trim();
        if (value.Length == 0)
        {
          throw new VaultProfileBusinessException(VaultProfileBusinessException.ReasonType.ProfileNameCannotBeEmpty);
        }

        // The notification fires only when the trimmed value differs from the current one.
        if (this.profileName != value)
        {
          this.profileName = value;
          this.NotifyPropertyChanged("ProfileName");
        }
      }
    }

    public string VaultName
    {
      get
      {
        return this.vaultName;
      }

      set
      {
        if (value == null)
        {
          throw new ArgumentNullException("VaultName");
        }

        value = value.Trim();
        if (value.Length == 0)
        {
          throw new VaultProfileBusinessException(VaultProfileBusinessException.ReasonType.VaultNameCannotBeEmpty);
        }

        if (StringContainsInvalidVaultCharacters(value))
        {
          throw new VaultProfileBusinessException(VaultProfileBusinessException.ReasonType.VaultNameContainsUnsupportedCharacters);
        }

        if (this.vaultName != value)
        {
          this.vaultName = value;
          this.NotifyPropertyChanged("VaultName");
        }
      }
    }

    public string VaultAddress
    {
      get
      {
        return this.vaultAddress;
      }

      set
      {
        if (value == null)
        {
          throw new ArgumentNullException("VaultAddress");
        }

        value = value.Trim();
        if (value.Length == 0)
        {
          throw new VaultProfileBusinessException(VaultProfileBusinessException.ReasonType.VaultAddressCannotBeEmpty);
        }

        // After trimming, any inner space is rejected, so "a b" fails while " ab " is stored as
        // "ab".
        if (value.Contains(" "))
        {
          throw new VaultProfileBusinessException(VaultProfileBusinessException.ReasonType.VaultAddressContainsUnsupportedCharacters);
        }

        // Both the space test and this character test throw
        // VaultAddressContainsUnsupportedCharacters, so callers cannot tell them apart by reason.
        if (StringContainsInvalidVaultCharacters(value))
        {
          throw new VaultProfileBusinessException(VaultProfileBusinessException.ReasonType.VaultAddressContainsUnsupportedCharacters);
        }

        if (this.vaultAddress != value)
        {
          this.vaultAddress = value;
          this.NotifyPropertyChanged("VaultAddress");
        }
      }
    }

    public string VaultAccount
    {
      get
      {
        return this.vaultAccount;
      }

      set
      {
        if (value == null)
        {
          throw new ArgumentNullException("VaultAccount");
        }

        // Account name doesn't have a maximum length.  So it can't be checked.
        if (value.Length == 0)
        {
          throw new VaultProfileBusinessException(VaultProfileBusinessException.ReasonType.VaultAccountCannotBeEmpty);
        }

        // The account is not trimmed, so a value of only spaces passes the length test above and
        // reaches this check unchanged.
        if (StringContainsInvalidVaultCharacters(value))
        {
          throw new VaultProfileBusinessException(VaultProfileBusinessException.ReasonType.VaultAccountContainsUnsupportedCharacters);
        }

        if (this.vaultAccount != value)
        {
          this.vaultAccount = value;
          this.NotifyPropertyChanged("VaultAccount");
        }
      }
    }

    public string VaultUserName
    {
      get
      {
        return this.vaultUserName;
      }

      set
      {
        if (value == null)
        {
          throw new ArgumentNullException("VaultUserName");
        }

        // User name doesn't have a maximum length.  So it can't be checked.
        if (value.Length == 0)
        {
          throw new VaultProfileBusinessException(VaultProfileBusinessException.ReasonType.VaultUserNameCannotBeEmpty);
        }

        // As with the account, no trimming is applied, so surrounding spaces are kept in the
        // stored user name.
        if (StringContainsInvalidVaultCharacters(value))
        {
          throw new VaultProfileBusinessException(VaultProfileBusinessException.ReasonType.VaultUserNameContainsUnsupportedCharacters);
        }

        if (this.vaultUserName != value)
        {
          this.vaultUserName = value;
          this.NotifyPropertyChanged("VaultUserName");
        }
      }
    }

    public string VaultPassword
    {
      get
      {
        // Decrypts password, return value
        if (!string.IsNullOrWhiteSpace(this.vaultPassword))
        {
          // Returns the unprotected password. If unprotecting throws, the error is logged and
          // String.Empty is returned, the same as for a null or blank stored value.
          try
          {
            return EncryptionHelper.UnprotectVaultProfilePassword(this.vaultPassword);
          }
          catch (Exception ex)
          {
            LogManager.Logger.Error(ex, "VaultPassword");
          }
        }

        return String.Empty;
      }

      set
      {
        if (value == null)
        {
          throw new ArgumentNullException("VaultPassword");
        }

        // Checks run in the order null, empty, character set, then length, so a 128-character
        // password with a refused character reports the character problem first.
        if (value.Length == 0)
        {
          throw new VaultProfileBusinessException(VaultProfileBusinessException.ReasonType.VaultPasswordCannotBeEmpty);
        }

        if (StringContainsInvalidVaultCharacters(value))
        {
          throw new VaultProfileBusinessException(VaultProfileBusinessException.ReasonType.VaultPasswordContainsUnsupportedCharacters);
        }

        if (value.Length > MAX_PASSWORD_LENGTH)
        {
          throw new VaultProfileBusinessException(VaultProfileBusinessException.ReasonType.InvalidVaultPassword);
        }

        // Encrypts password, save value
        this.vaultPassword = EncryptionHelper.ProtectVaultProfilePassword(value);
        
        // This is raised on every successful set, even when the same password is set again, since
        // the protected values are not compared.
        this.NotifyPropertyChanged("VaultPassword");
      }
    }

    /// <summary>
    /// Treats a value as invalid only when constructing a Windows1252String from it and calling
    /// ToString throws NotSupportedException; any other exception propagates to the setter's
    /// caller.
    /// </summary>
    internal static bool StringContainsInvalidVaultCharacters(string value)
    {
      bool hasInvalidChars = false;
      try
      {
        new Windows1252String(value).ToString();
      }
      catch (NotSupportedException)
      {
        hasInvalidChars = true;
      }

      return hasInvalidChars;
    }

    /// <summary>
    /// Role ids 8 and 1 mark a system profile; every other id does not.
    /// </summary>
    internal static bool IsVaultProfileSystemProfile(int roleId)
    {
      switch (roleId)
      {
        case 8:
        case 1:
          return true;
        default:
          return false;
      }
    }
    
    public Guid CompanyId
    {
      get
      {
        return this.companyId;
      }

      set
      {
        this.companyId = value;
      }
    }

    public Guid CreatedBy
    {
      get
      {
        return this.createdBy;
      }

      set
      {
        this.createdBy = value;
      }
    }

    public bool IsSystemProfile
    {
      get
      {
        // Computed from CreatedByRoleId on each read, so changing CreatedByRoleId changes the
        // result.
        return IsVaultProfileSystemProfile(CreatedByRoleId);
      }
    }

    public int CreatedByRoleId { get; set; }

    public DateTime CreatedOn
    {
      get
      {
        return this.createdOn;
      }

      set
      {
        this.createdOn = value;
      }
    }
    
    /// <summary>
    /// Defaults to Cloud in the parameter constructor; the parameterless constructor leaves it at
    /// default(VaultProfileVaultType).
    /// </summary>
    public VaultProfileVaultType VaultType { get; set; }
  }

}
