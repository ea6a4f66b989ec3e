/*
 * Loads a company's password rules from the company repository and checks candidate passwords
 * against them. The constructor loads the company to learn its SecurityPreferenceLevel. It then
 * reads the instance preference list when the id is Guid.Empty, or the company's list at that
 * level otherwise, and parses one value per rule. Any failure on that path is logged and rethrown
 * as a UserBusinessException, so an instance exists only with every rule loaded.
 */
namespace TalviVel.UI.Shared.Business.Companies
{
  using System;
  using System.Linq;
  using UI.Shared.Business.Preferences;
  using UI.Shared.Business.Users;
  using UI.Shared.Logging;
  using UI.Shared.Utility;

  [Serializable]
  public class CompanyPasswordStrengthPolicy
  {
    private ICompanyRepository companyRepository;
    public Guid CompanyId { get; internal set; }

    public bool ComplexPassword { get; internal set; }

    public int MinimumPasswordLength { get; internal set; }

    public int MinimumLowercaseCharacters { get; internal set; }

    public int MinimumUppercaseCharacters { get; internal set; }
    
    public int MinimumNumericCharacters { get; set; }

    public int MinimumSpecialCharacters { get; internal set; }

    public string AllowedSpecialCharacters { get; internal set; }

    public int PasswordReuseHistory { get; internal set; }

    public int PasswordAge { get; internal set; }

    public CompanyPasswordStrengthPolicy(ICompanyRepository companyRepository, Guid companyId)
    {
      this.CompanyId = companyId;
      this.companyRepository = companyRepository;
      try
      {
        // LoadCompany is called even for Guid.Empty, and only its SecurityPreferenceLevel is used.
        var company = this.companyRepository.LoadCompany(companyId);
        this.loadCompanySecurityPolicies(company.SecurityPreferenceLevel);
      }
      catch (Exception ex)
      {
        LogManager.Logger.Error(ex, "load company security policy failed");
        throw new UserBusinessException(UserBusinessException.ReasonType.LoadUserCompanySecurityPolicyFailed, ex);
      }
    }

    private void loadCompanySecurityPolicies(PreferenceLevel preferenceLevel)
    {
      var preferenceSettings = this.CompanyId == Guid.Empty
                                 ? this.companyRepository.LoadInstancePreferenceList()
                                 : this.companyRepository.LoadCompanyPreferenceList(this.CompanyId, preferenceLevel);

      // Single throws when a preference type is absent or appears more than once, and bool.Parse
      // or int.Parse throw on malformed values; either failure aborts construction through the
      // constructor's catch.
      this.ComplexPassword = bool.Parse(preferenceSettings.Preferences.Single(cp => cp is ComplexPasswordPreference).Value);
      this.MinimumPasswordLength = int.Parse(preferenceSettings.Preferences.Single(cp => cp is MinimumPasswordLengthPreference).Value);
      this.MinimumLowercaseCharacters = int.Parse(preferenceSettings.Preferences.Single(cp => cp is MinimumLowercaseCharactersPreference).Value);
      this.MinimumUppercaseCharacters = int.Parse(preferenceSettings.Preferences.Single(cp => cp is MinimumUppercaseCharactersPreference).Value);
      this.MinimumNumericCharacters = int.Parse(preferenceSettings.Preferences.Single(cp => cp is MinimumNumericCharactersPreference).Value);
      this.MinimumSpecialCharacters = int.Parse(preferenceSettings.Preferences.Single(cp => cp is MinimumSpecialCharactersPreference).Value);
      this.AllowedSpecialCharacters = preferenceSettings.Preferences.Single(cp => cp is AllowedSpecialCharactersPreference).Value;
      this.PasswordReuseHistory = int.Parse(preferenceSettings.Preferences.Single(cp => cp is PasswordReuseHistoryPreference).Value);
      this.PasswordAge = int.Parse(preferenceSettings.Preferences.Single(cp => cp is PasswordAgePreference).Value);
    }

    public bool ValidatePasswordStrength(string password)
    {
      // Because && binds tighter than ||, this reads as !ComplexPassword || (all checks). With
      // ComplexPassword false, every password passes, even null, since password is never touched;
      // otherwise a null password throws. With MinimumPasswordLength 8, a seven-character password
      // fails whatever the other counts are.
      return (!this.ComplexPassword
               || password.Length >= this.MinimumPasswordLength
                && StringValidationHelper.CountCharsByCase(password, true) >= this.MinimumLowercaseCharacters
                && StringValidationHelper.CountCharsByCase(password, false) >= this.MinimumUppercaseCharacters
                && StringValidationHelper.CountSpecialChars(password, this.AllowedSpecialCharacters) >= this.MinimumSpecialCharacters
                && StringValidationHelper.CountNumericChars(password) >= this.MinimumNumericCharacters
                && !StringValidationHelper.HasInvalidChars(password, this.AllowedSpecialCharacters));
    }
  }
}
