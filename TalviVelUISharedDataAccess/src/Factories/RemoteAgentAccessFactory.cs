/*
 * Resolves an agent id to a URL through IAgentLocator. It then wraps a new SOAP BamsService,
 * pointed at that URL, in a BamsAgentAccess. The locator is required at construction and kept
 * protected, so DatabaseAssistedAgentAccessFactory reuses it.
 */
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.DataAccess.Agent;
using System;

namespace TalviVel.UI.Shared.DataAccess.Factories
{
    public class RemoteAgentAccessFactory : AbstractAgentAccessFactory
    {
        protected IAgentLocator agentLocator;

        public RemoteAgentAccessFactory(IAgentLocator agentLocator)
        {
            if (agentLocator == null)
            {
                throw new ArgumentNullException("agentLocator");
            }

            this.agentLocator = agentLocator;
        }

        public override IAgentAccess GetAgentAccess(Guid agentId)
        {
            string agentUrl = agentLocator.LookupUrl(agentId);
            // There is no branch for a null URL here: whatever the locator returns is passed to
            // SetUrl, which is reached through the IBamsService interface.
            BamsService bamsService = new BamsService(new buagent_management());
            ((IBamsService)bamsService).SetUrl(agentUrl);

            return new BamsAgentAccess(bamsService);
        }
    }
}
