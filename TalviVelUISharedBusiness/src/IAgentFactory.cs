/*
 * Declares three ways to obtain an agent: by direct URI, locally, or by remote reference.
 */
using System;

namespace TalviVel.UI.Shared.Business
{
    public interface IAgentFactory
    {
        Agents.IAgent GetDirectAgent(Uri agentUri);

        Agents.IAgent GetLocalAgent();

        Agents.IAgent GetRemoteAgent(Agents.AgentReference agentReference);
    }
}
