using System;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.DataAccess;
using TalviVel.UI.Shared.DataAccess.Factories;

namespace TalviVel.UI.Shared.Business
{
    /// <summary>
    /// Builds agents on the agent access that the registered access factory gives: an agent with
    /// the vSphere plug-in is a VsphereAgent, any other a NormalAgent.
    /// </summary>
    public class AgentFactory : IAgentFactory
    {
        private readonly IAgentAccessFactory agentAccessFactory;

        public AgentFactory(IAgentAccessFactory agentAccessFactory)
        {
            this.agentAccessFactory = agentAccessFactory;
        }

        public IAgent GetDirectAgent(Uri agentUri)
        {
            return CreateAgent(this.agentAccessFactory.GetAgentAccess(agentUri));
        }

        public IAgent GetLocalAgent()
        {
            return CreateAgent(this.agentAccessFactory.GetAgentAccess());
        }

        public IAgent GetRemoteAgent(AgentReference agentReference)
        {
            return CreateAgent(this.agentAccessFactory.GetAgentAccess(agentReference.AgentId));
        }

        private static IAgent CreateAgent(IAgentAccess agentAccess)
        {
            var systemInfo = new SystemInfo(agentAccess.LoadSystemInfo());
            var agent = new NormalAgent(agentAccess, systemInfo);
            return agent.LoadAgentConfiguration().Plugins.HasPlugin(DataSourceType.VMwareVM)
                ? new VsphereAgent(agentAccess, systemInfo)
                : agent;
        }
    }
}
