/*
 * Represents an Exchange MAPI job that keeps the base job behavior and only supplies its own
 * restore options type.
 */
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Vaults;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using AgentConfiguration = TalviVel.UI.Shared.Business.Agents.Configuration.AgentConfiguration;

namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// ExchangeMAPI job class.
    /// </summary>
    public class ExchangeMAPIJob : AbstractJob
    {
        /// <summary>
        /// Wraps an existing agent configuration.
        /// </summary>
        internal ExchangeMAPIJob(JobConfig jobConfig, AgentConfiguration agentConfiguration, IAgentInternal agent)
            : base(jobConfig, agentConfiguration, agent)
        {
        }

        /// <summary>
        /// Creates a new job for the given vault.
        /// </summary>
        internal ExchangeMAPIJob(AgentConfiguration agentConfiguration, IAgentInternal agent, VaultReference vaultReference)
            : base(agentConfiguration, agent, vaultReference)
        {
        }

        /// <inheritdoc />
        public override AbstractRestoreOptions GetDefaultRestoreOptions()
        {
            // The base method fills shared defaults into the ExchangeMAPIRestoreOptions instance
            // and returns it as the abstract type.
            return base.GetDefaultRestoreOptions(new ExchangeMAPIRestoreOptions());
        }
    }
}
