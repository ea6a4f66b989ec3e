/*
 * Internal save path for distributed agents. Saving coordinator configuration returns a
 * CoordinatorConfiguration plus an out AlertStatus. Jobs are saved per environment id with an
 * isNew flag.
 */
using System;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Jobs;

namespace TalviVel.UI.Shared.Business.Agents
{
    internal interface IDistributedAgentInternal : IDistributedAgent, IAgent, IAgentInternal
    {
        CoordinatorConfiguration SaveCoordinatorConfiguration(CoordinatorConfiguration coordinatorConfiguration, out AlertStatus agentResponse);

        void SaveJob(AbstractJob job, Guid environmentId, bool isNew, out AlertStatus agentResponse);
    }
}
