using System;

namespace WebCC.Common.Cryptography
{
    /// <summary>
    /// Checks that text holds a PEM encoded certificate.
    /// </summary>
    public static class PemEncodedDataValidator
    {
        internal const string CertificateHeader = "-----BEGIN CERTIFICATE-----";

        /// <summary>
        /// True when the text, leading white space aside, starts with the certificate header.
        /// </summary>
        public static bool HasValidHeader(string pemData)
        {
            return pemData != null && pemData.TrimStart().StartsWith(CertificateHeader, StringComparison.Ordinal);
        }
    }
}
