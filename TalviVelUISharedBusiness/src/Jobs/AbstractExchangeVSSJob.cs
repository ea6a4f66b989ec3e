/*
 * Base for Exchange VSS jobs that reports whether a backup can be mounted through CBFS.
 * SupportMount is true only when the agent reports CBFS as available and the vault's features
 * allow random restore. Both properties swallow every exception: SupportMount then returns false,
 * and MountCapabilityStatus returns Undefined.
 */
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using System;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Vaults;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.Business.Common;
using AgentConfiguration = TalviVel.UI.Shared.Business.Agents.Configuration.AgentConfiguration;

namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// Exposes only the CBFS mount checks; construction is passed straight to AbstractJob.
    /// </summary>
    [Serializable]
    public abstract class AbstractExchangeVSSJob : AbstractJob
    {
        internal AbstractExchangeVSSJob(JobConfig jobConfig, AgentConfiguration agentConfiguration, IAgentInternal agent)
            : base(jobConfig, agentConfiguration, agent)
        {
        }

        internal AbstractExchangeVSSJob(AgentConfiguration agentConfiguration, IAgentInternal agent, VaultReference vaultReference)
            : base(agentConfiguration, agent, vaultReference)
        {
        }
        
        internal AbstractExchangeVSSJob(IAgentInternal agent)
            : base(agent)
        {
        }

        /// <summary>
        /// The vault features are queried only after the CBFS check passes. A failure in either
        /// call, such as a missing vault reference, yields false.
        /// </summary>
        public override bool SupportMount
        {
            get
            {
                bool result = false;
                try
                {
                    result = this.agent.GetMountCapabilityStatus(MountType.CBFS).Equals(MountCapabilityStatus.Available);
                    if (result)
                    {
                        result = this.agent.GetVaultFeatures(VaultReference.VaultComputerId.ToString()).SupportRandomRestore;
                    }
                }
                catch { result = false; }

                return result;
            }
        }

        /// <summary>
        /// Unlike SupportMount, this reports the raw CBFS status without checking the vault's
        /// features.
        /// </summary>
        public override MountCapabilityStatus MountCapabilityStatus
        {
            get
            {
                try
                {
                    return this.agent.GetMountCapabilityStatus(MountType.CBFS);
                }
                catch { return MountCapabilityStatus.Undefined; }
            }
        }
    }
}
