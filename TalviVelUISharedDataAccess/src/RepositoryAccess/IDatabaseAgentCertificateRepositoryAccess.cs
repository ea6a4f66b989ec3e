/*
 * Declares one operation that takes an agent Guid and a certificate as a raw byte array, and
 * returns nothing.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Transactions;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.RepositoryAccess
{
    public interface IDatabaseAgentCertificateRepositoryAccess
    {
        void UpdateAgentCertificateAndItsHash(Guid agentId, byte[] certificate);
    }
}
