/*
 * Reports failures while fetching agent upgrade events. Its reason enum has the single member
 * GetAgentUpgradeEventsFailed, and the reason-only constructor passes a null inner exception.
 */
using System;

using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Agents
{
    public class AgentUpgradeEventBusinessException : BusinessException<AgentUpgradeEventBusinessException.ReasonType>
    {
        public AgentUpgradeEventBusinessException(ReasonType reasonType, Exception innerException) : base(reasonType, innerException)
        { }

        public AgentUpgradeEventBusinessException(ReasonType reasonType) : this(reasonType, null)
        { }

        public enum ReasonType
        {
            GetAgentUpgradeEventsFailed = 0,
        }
    }
}
