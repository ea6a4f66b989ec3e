/*
 * Stores an agent's certificate together with a hash of it in the web database.
 * UpdateAgentCertificateAndItsHash rejects null or empty input with ArgumentNullException and
 * parses the bytes as an X509 certificate to compute the hash. It then writes both the original
 * bytes and the hash as Base64 strings.
 */
using TalviVel.UI.Shared.DataAccess.Database;

using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using TalviVel.Utility;

namespace TalviVel.UI.Shared.DataAccess.RepositoryAccess
{
   public class DatabaseAgentCertificateRepositoryAccess : IDatabaseAgentCertificateRepositoryAccess
   {
      private readonly IWebCcDatabase webCCDatabase;

      public DatabaseAgentCertificateRepositoryAccess(IWebCcDatabase webCCDatabase)
      {
         if (webCCDatabase == null)
         {
            throw new ArgumentNullException("webCCDatabase");
         }

         this.webCCDatabase = webCCDatabase;
      }

      public void UpdateAgentCertificateAndItsHash(Guid agentId, byte[] agentCertificateBytes)
      {
         if (agentCertificateBytes == null || !agentCertificateBytes.Any())
         {
            throw new ArgumentNullException("agentCertificateBytes");
         }

         byte[] bytesIn;
         // Parsing throws a CryptographicException for bytes that are not a certificate, so
         // nothing is written in that case. The certificate is disposed as soon as the hash has
         // been taken.
         using (var certificate = new X509Certificate2(agentCertificateBytes))
         {
            bytesIn = certificate.GetCertHashBytesBasedOnCertSignatureAlgorithm();
         }
         var agentCertificate = Convert.ToBase64String(agentCertificateBytes);
         var certificateHash = Convert.ToBase64String(bytesIn);

         this.webCCDatabase.UpdateAgentCertificateAndItsHash(agentId, agentCertificate, certificateHash);
      }
   }
}
