/*
 * Checks agent upgrades: one call inspects an AgentUpgradeDto's certificate, the other a file's
 * Authenticode signature.
 */
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.Business.Agents
{
    public interface IAgentUpgradeChecker
    {
        void CheckForMileroCertificate(AgentUpgradeDto dto);

        void VerifyAuthenticodeSignature(string fullFilePath);
    }
}
