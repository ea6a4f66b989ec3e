/*
 * Carries a failure reason for distributed-agent and Hyper-V work, with optional message text and
 * an inner exception. Every constructor funnels into the first one, which passes only the reason
 * and the inner exception to the base.
 */
namespace TalviVel.UI.Shared.Business.Agents.DistributedAgents
{
    using System;
    using TalviVel.UI.Shared.Business.Common;

    public class DistributedAgentBusinessException : BusinessException<DistributedAgentBusinessException.ReasonType>
    {
        /// <summary>
        /// Holds the text passed to the constructors, or null when none is given.
        /// </summary>
        private string message;

        public DistributedAgentBusinessException(DistributedAgentBusinessException.ReasonType reasonType, string message, Exception innerException) : base(reasonType, innerException)
        {
            this.message = message;
        }

        public DistributedAgentBusinessException(DistributedAgentBusinessException.ReasonType reasonType, Exception innerException) : this(reasonType, null, innerException)
        {
        }

        public DistributedAgentBusinessException(DistributedAgentBusinessException.ReasonType reasonType, string message) : this(reasonType, message, null)
        { 
        }
       
        public DistributedAgentBusinessException(DistributedAgentBusinessException.ReasonType reasonType) : this(reasonType, null, null)
        {
        }

        /// <summary>
        /// Reason values are fixed numbers. Node.AddIPv4NetworkAddress raises InvalidNetworkAddress
        /// for an address that fails its validity check and NetworkAddressExists for a duplicate.
        /// </summary>
        public enum ReasonType
        {
            NetworkAddressExists = 0,
            InvalidNetworkAddress = 1,
            IncludedVMsAlreadyProtected = 2,
            AgentRetentionDoesNotExist = 3,
            VirtualMachineDiskRestoreVolumeNotSpecified = 4,
            EnvironmentAlreadyRegisteredMultipleTimesWithAgent = 5,
            EnvironmentNotCurrentlyRegisteredWithAgent = 6,
            CannotRegisterNewEnvironmentThatIsAlreadyRegisteredWithAgent = 7,
            RegisterEnvironmentFailed = 8,
            RecoverCoordinatorFailed = 9
        }
    }
}
