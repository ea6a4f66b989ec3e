using System;

using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Agents
{
    /// <summary>
    /// Business failure while managing agent upgrades.
    /// </summary>
    public class AgentUpgradeBusinessException : BusinessException<AgentUpgradeBusinessException.ReasonType>
    {
        public AgentUpgradeBusinessException(ReasonType reasonType, Exception innerException) : base(reasonType, innerException)
        { }

        public AgentUpgradeBusinessException(ReasonType reasonType) : this(reasonType, null)
        { }

        public enum ReasonType
        {
            ActivateAgentUpgradeFailed,
            AgentUpgradeIdNotFound,
            CreateAgentUpgradeFailed,
            DeactivateAgentUpgradeFailed,
            DeleteAgentUpgradesFailed,
            GetAgentUpgradeFailed,
            GetAgentUpgradesFailed,
            InsufficientAgentUpgradeVersion,
            InvalidUpgrade,
            StartUpgradeFailed,
            UpgradeAlreadyExists,
            UpgradeKitInvalidCertificate,
            UpgradeKitNonMileroCertificate,
        }
    }
}
