using System;
using System.Security.Cryptography;
using System.Text;

namespace TalviVel.UI.Shared.Utility
{
 /// <summary>
 /// Protects stored secrets with the machine's data protection key (DPAPI, local machine scope).
 /// Each kind of secret uses its own purpose text as entropy, so it unprotects only with that
 /// purpose. Text is UTF-8, the protected form Base64. Null or empty text passes through unchanged.
 /// </summary>
 public static class EncryptionHelper
 {
  private const string VaultProfilePasswordPurpose = "VaultProfilePassword";
  private const string RegistrationPasswordPurpose = "RegistrationPassword";
  private const string AmpCertificatePurpose = "AmpCertificate";

  public static string ProtectDataUsingMachineKey(string data, params string[] purposes)
  {
   if (string.IsNullOrEmpty(data))
   {
    return data;
   }

   byte[] protectedData = ProtectedData.Protect(Encoding.UTF8.GetBytes(data), GetEntropy(purposes), DataProtectionScope.LocalMachine);
   return Convert.ToBase64String(protectedData);
  }

  /// <summary>
  /// Throws CryptographicException when the data was protected with other purposes or on
  /// another machine.
  /// </summary>
  public static string UnprotectDataUsingMachineKey(string data, params string[] purposes)
  {
   if (string.IsNullOrEmpty(data))
   {
    return data;
   }

   byte[] plainData = ProtectedData.Unprotect(Convert.FromBase64String(data), GetEntropy(purposes), DataProtectionScope.LocalMachine);
   return Encoding.UTF8.GetString(plainData);
  }

  public static string ProtectVaultProfilePassword(string password)
  {
   return ProtectDataUsingMachineKey(password, VaultProfilePasswordPurpose);
  }

  public static string UnprotectVaultProfilePassword(string protectedPassword)
  {
   return UnprotectDataUsingMachineKey(protectedPassword, VaultProfilePasswordPurpose);
  }

  public static string ProtectDataForRegistrationPassword(string data)
  {
   return ProtectDataUsingMachineKey(data, RegistrationPasswordPurpose);
  }

  public static string UnprotectDataForAmpCertificate(string data)
  {
   return UnprotectDataUsingMachineKey(data, AmpCertificatePurpose);
  }

  private static byte[] GetEntropy(string[] purposes)
  {
   return Encoding.UTF8.GetBytes(string.Join("\n", purposes ?? new string[0]));
  }
 }
}
