using System;
using System.Security.Cryptography;
using System.Text;

namespace TalviVel.UI.Shared.Utility
{
 /// <summary>
 /// Password hashing (salted PBKDF2) and plain SHA-1 digests of text.
 /// </summary>
 public static class StringHash
 {
  private const int SaltSize = 16;
  private const int HashSize = 32;
  private const int Iterations = 10000;

  /// <summary>
  /// Returns Base64 of a random salt followed by the PBKDF2 hash of the password with that salt,
  /// so the same password gives a different result each time.
  /// </summary>
  public static string CalculatePasswordHash(string password)
  {
   using (var deriveBytes = new Rfc2898DeriveBytes(password, SaltSize, Iterations))
   {
    byte[] result = new byte[SaltSize + HashSize];
    Buffer.BlockCopy(deriveBytes.Salt, 0, result, 0, SaltSize);
    Buffer.BlockCopy(deriveBytes.GetBytes(HashSize), 0, result, SaltSize, HashSize);
    return Convert.ToBase64String(result);
   }
  }

  /// <summary>
  /// True when the password hashes, with the salt stored in hash, to the stored hash. An empty
  /// or malformed hash matches nothing.
  /// </summary>
  public static bool VerifyPasswordAgainstHash(string password, string hash)
  {
   if (string.IsNullOrEmpty(hash))
   {
    return false;
   }

   byte[] stored;
   try
   {
    stored = Convert.FromBase64String(hash);
   }
   catch (FormatException)
   {
    return false;
   }

   if (stored.Length != SaltSize + HashSize)
   {
    return false;
   }

   byte[] salt = new byte[SaltSize];
   Buffer.BlockCopy(stored, 0, salt, 0, SaltSize);
   using (var deriveBytes = new Rfc2898DeriveBytes(password, salt, Iterations))
   {
    byte[] computed = deriveBytes.GetBytes(HashSize);
    int difference = 0;
    for (int i = 0; i < HashSize; i++)
    {
     difference |= computed[i] ^ stored[SaltSize + i];
    }
    return difference == 0;
   }
  }

  /// <summary>
  /// The SHA-1 digest of the UTF-8 text as 40 uppercase hex characters.
  /// </summary>
  public static string CalculateSha1(string text)
  {
   using (SHA1 sha1 = SHA1.Create())
   {
    return BitConverter.ToString(sha1.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", string.Empty);
   }
  }
 }
}
