/*
 * Represents a SharePoint backup job that takes all its behaviour from AbstractJob except its
 * default restore options. Those start from a new SharepointRestoreOptions instance passed to the
 * base method. The job can be built from an agent's existing job config or as a new job on a
 * vault.
 */
namespace TalviVel.UI.Shared.Business.Jobs
{
    using TalviVel.Shared.AgentAPI.SOAP;
    using TalviVel.UI.Shared.Business.Agents;
    using TalviVel.UI.Shared.Business.Agents.Configuration;
    using TalviVel.UI.Shared.Business.Common;
    using TalviVel.UI.Shared.Business.Jobs.Include;
    using TalviVel.UI.Shared.Business.Jobs.Restore;
    using TalviVel.UI.Shared.Business.Utils;
    using TalviVel.UI.Shared.DataAccess;
    using TalviVel.UI.Shared.Utility;
    using AgentConfiguration = TalviVel.UI.Shared.Business.Agents.Configuration.AgentConfiguration;

    public class SharepointJob : AbstractJob
    {
        #region Constructors
        internal SharepointJob(JobConfig jobConfig, AgentConfiguration agentConfiguration, IAgentInternal agent) : base(jobConfig, agentConfiguration, agent) { }

        internal SharepointJob(AgentConfiguration agentConfiguration, IAgentInternal agent, Business.Vaults.VaultReference vaultReference) : base(agentConfiguration, agent, vaultReference) { }
        #endregion

        #region Methods
        public override AbstractRestoreOptions GetDefaultRestoreOptions()
        {
            return base.GetDefaultRestoreOptions(new SharepointRestoreOptions());
        }
        #endregion
    }
}
