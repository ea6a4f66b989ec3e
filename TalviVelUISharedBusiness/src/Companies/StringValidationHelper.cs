namespace TalviVel.UI.Shared.Business.Companies
{
  using System.Linq;

  /// <summary>
  /// Counts the kinds of characters in a password for the company password strength policy.
  /// </summary>
  internal static class StringValidationHelper
  {
    internal static int CountCharsByCase(string value, bool lowercase)
    {
      return value.Count(c => lowercase ? char.IsLower(c) : char.IsUpper(c));
    }

    /// <summary>
    /// Counts the characters that appear in <paramref name="specialCharacters"/>.
    /// </summary>
    internal static int CountSpecialChars(string value, string specialCharacters)
    {
      return value.Count(c => (specialCharacters ?? string.Empty).IndexOf(c) >= 0);
    }

    internal static int CountNumericChars(string value)
    {
      return value.Count(char.IsDigit);
    }

    /// <summary>
    /// True when a character is neither a letter, a digit nor one of
    /// <paramref name="specialCharacters"/>.
    /// </summary>
    internal static bool HasInvalidChars(string value, string specialCharacters)
    {
      return value.Any(c => !char.IsLetterOrDigit(c) && (specialCharacters ?? string.Empty).IndexOf(c) < 0);
    }
  }
}
