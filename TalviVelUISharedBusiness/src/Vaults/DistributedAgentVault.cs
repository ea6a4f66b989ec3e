using System;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Vaults
{
    /// <summary>
    /// Vault properties specific to a distributed agent.
    /// </summary>
    [Serializable]
    public class DistributedAgentVault : Vault
    {
        #region Constants

        /// <summary>
        /// Applied to every distributed agent vault by SetDefaultValues, replacing whatever retry
        /// period the base class set, so changing it changes the default for all new and loaded
        /// distributed vaults.
        /// </summary>
        public static readonly int RETRY_PERIOD_DEFAULT_IN_MINUTES = 90;

        #endregion

        #region Constructors

        internal DistributedAgentVault(VaultSettings vaultSettings, IAgentInternal agent) : base(vaultSettings, agent)
        {}

        internal DistributedAgentVault(IAgentInternal agent, bool isNew) : base(agent, isNew)
        {}

        internal DistributedAgentVault(Vault other) : base(other)
        {}

        #endregion

        #region Base Overrides

        /// <summary>
        /// The base defaults must run first so this override wins for RetryPeriodInMinutes while
        /// every other base default stays in place.
        /// </summary>
        protected override void SetDefaultValues(bool isNew)
        {
            // defaults used by base class
            base.SetDefaultValues(isNew);

            // add default specific to a distributed agent
            RetryPeriodInMinutes = RETRY_PERIOD_DEFAULT_IN_MINUTES;
        }

        #endregion
    }
}
