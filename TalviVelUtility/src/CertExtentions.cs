/*
 * Provides extension methods that hash a certificate's raw encoded bytes, either always with
 * SHA-256 or with SHA-256 or SHA-1 depending on the certificate's signature algorithm.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace TalviVel.Utility
{
	public static class CertExtentions
	{
		private const string Sha256FriendlyName = "SHA256RSA";

		public static string GetCert256HashString(this X509Certificate cert)
		{
			using (var sha = SHA256.Create())
			{
				// BitConverter formats the 32-byte digest as uppercase hex pairs joined by
				// hyphens, such as "3A-F0-...".
				return System.BitConverter.ToString(sha.ComputeHash(cert.GetRawCertData()));
			}	
			
		}

		/// <summary>
		/// Gets the certificate hash Bytes based on the certificate's signature algorithm.
		/// </summary>
		/// <param name="cert">Certificate</param>
		/// <returns>Certificate hash</returns>
		public static byte[] GetCertHashBytesBasedOnCertSignatureAlgorithm(this X509Certificate2 cert)
		{
			// Only the friendly name SHA256RSA, compared case-insensitively, selects SHA-256.
			// Every other algorithm, including other SHA-2 variants, gives SHA-1.
			if(cert.SignatureAlgorithm.FriendlyName.ToUpperInvariant() == Sha256FriendlyName)
			{
				using (var sha = SHA256.Create())
				{
					return sha.ComputeHash(cert.GetRawCertData());
				}
			}
			else
			{
				using (var sha = SHA1.Create())
				{
					return sha.ComputeHash(cert.GetRawCertData());
				}
			}
		}
	}
}
