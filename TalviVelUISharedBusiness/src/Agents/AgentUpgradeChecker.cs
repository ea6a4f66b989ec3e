/*
 * Validates an agent upgrade kit in two independent ways, each throwing
 * AgentUpgradeBusinessException on failure and returning normally otherwise.
 * VerifyAuthenticodeSignature has Windows WinVerifyTrust check the Authenticode signature of a
 * file on disk. CheckForMileroCertificate loads the kit's bytes as an X.509 certificate and checks
 * the subject's simple name. Neither method calls the other, so the caller chooses which checks
 * run.
 */
using System;

using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.Utility;
using TalviVel.UI.Shared.Utility.WinTrust;

namespace TalviVel.UI.Shared.Business.Agents
{
    public class AgentUpgradeChecker : IAgentUpgradeChecker
    {
        /// <summary>
        /// The well-known WINTRUST_ACTION_GENERIC_VERIFY_V2 action id, which selects Authenticode
        /// policy verification.
        /// </summary>
        private const string WinTrustActionGenericVerifyV2 = "{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}";

        public void VerifyAuthenticodeSignature(string fullFilePath)
        {
            using (var fileInfo = new WinTrustFileInfo(fullFilePath))
            {
                using (var data = new WinTrustData(fileInfo))
                {
                    var action = new Guid(WinTrustActionGenericVerifyV2);
                    
                    // A window handle of -1 (INVALID_HANDLE_VALUE) makes WinVerifyTrust run
                    // without showing any user interface. Both wrappers stay alive until the using
                    // blocks end after this call.
                    var result = NativeMethods.WinVerifyTrust(new IntPtr(-1), action, data);
                    // Any result other than Success, such as an unsigned or untrusted file, is
                    // logged with the path and the result and then rejected.
                    if (result != WinVerifyTrustResult.Success)
                    {
                        LogManager.Logger.Warning(string.Format("Kit {0} failed cert check with result {1}", fullFilePath, result));
                        throw new AgentUpgradeBusinessException(AgentUpgradeBusinessException.ReasonType.UpgradeKitInvalidCertificate);
                    }
                }
            }
        }

        /// <summary>
        /// Rejects the kit unless its certificate loads and its simple subject name starts with
        /// GlobalConstants.MileroSubjectName.
        /// </summary>
        public void CheckForMileroCertificate(AgentUpgradeDto dto)
        {
            var certificate = GetCertificate(dto.FileBytes);
            if (certificate == null)
            {
                throw new AgentUpgradeBusinessException(AgentUpgradeBusinessException.ReasonType.UpgradeKitNonMileroCertificate);
            }

            // Passing false reads the subject's name rather than the issuer's.
            var certificateSubjectName = certificate.GetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.SimpleName, false);
            if (certificateSubjectName == null || !certificateSubjectName.StartsWith(GlobalConstants.MileroSubjectName))
            {
                LogManager.Logger.Error("Invalid certificate subject. Expected '" + GlobalConstants.MileroSubjectName + "', but was '" + certificateSubjectName + "'");
                throw new AgentUpgradeBusinessException(AgentUpgradeBusinessException.ReasonType.UpgradeKitNonMileroCertificate);
            }
        }

        /// <summary>
        /// Turns bytes that do not parse as a certificate into a logged null, so the caller reports
        /// UpgradeKitNonMileroCertificate instead of letting the CryptographicException escape.
        /// </summary>
        private System.Security.Cryptography.X509Certificates.X509Certificate2 GetCertificate(byte[] fileData)
        {
            try
            {
                var cert = new System.Security.Cryptography.X509Certificates.X509Certificate2(fileData);
                return cert;
            }
            catch (System.Security.Cryptography.CryptographicException ce)
            {
                LogManager.Logger.Error("Failed to retrieve certificate", ce);
                return null;
            }
        }
    }
}
