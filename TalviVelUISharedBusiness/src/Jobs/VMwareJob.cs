/*
 * Represents a VMware job whose two constructors only forward to AbstractJob. The one override
 * returns default restore options built by the base overload from a new VMwareRestoreOptions
 * instance.
 */
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog;
using TalviVel.UI.Shared.Business.Jobs.Processing;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Utils;
using TalviVel.UI.Shared.Business.Vaults;
using AgentConfiguration = TalviVel.UI.Shared.Business.Agents.Configuration.AgentConfiguration;


namespace TalviVel.UI.Shared.Business.Jobs
{
	public class VMwareJob : AbstractJob
	{
		internal VMwareJob(JobConfig jobConfig, AgentConfiguration agentConfiguration, IAgentInternal agent) : base(jobConfig, agentConfiguration, agent)
		{
		}

		internal VMwareJob(AgentConfiguration agentConfiguration, IAgentInternal agent, VaultReference vaultReference) : base(agentConfiguration, agent, vaultReference)
		{
		}

		public override AbstractRestoreOptions GetDefaultRestoreOptions()
		{
			return base.GetDefaultRestoreOptions(new VMwareRestoreOptions());
		}
	}
}
