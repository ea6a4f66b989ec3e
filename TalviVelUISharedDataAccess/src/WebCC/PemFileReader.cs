using System;
using System.Security.Cryptography.X509Certificates;

namespace WebCC.Common.Cryptography
{
    /// <summary>
    /// Reads the first certificate of PEM encoded text.
    /// </summary>
    public class PemFileReader
    {
        private const string CertificateFooter = "-----END CERTIFICATE-----";

        /// <summary>
        /// The name only labels the error for text without a complete certificate block.
        /// </summary>
        public X509Certificate2 LoadFromPemData(string pemData, string name)
        {
            int start = pemData.IndexOf(PemEncodedDataValidator.CertificateHeader, StringComparison.Ordinal);
            int end = start < 0 ? -1 : pemData.IndexOf(CertificateFooter, start, StringComparison.Ordinal);
            if (end < 0)
            {
                throw new ArgumentException("The " + name + " certificate has no PEM certificate block", "pemData");
            }

            start += PemEncodedDataValidator.CertificateHeader.Length;
            return new X509Certificate2(Convert.FromBase64String(pemData.Substring(start, end - start)));
        }
    }
}
