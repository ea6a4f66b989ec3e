/*
 * Builds BamsAgentAccess for an agent addressed directly by URI, with no lookup. Each call takes a
 * fresh service from the supplied factory and points it at the URI's string form. Only the Uri
 * overload is supported.
 */
using TalviVel.UI.Shared.DataAccess.Agent;
using System;

namespace TalviVel.UI.Shared.DataAccess.Factories
{
    public class DirectAgentAccessFactory : AbstractAgentAccessFactory
    {
        private readonly Func<IBamsService> bamsServiceFactory;

        public DirectAgentAccessFactory(Func<IBamsService> bamsServiceFactory)
        {
            this.bamsServiceFactory = bamsServiceFactory;
        }

        public override IAgentAccess GetAgentAccess(Uri agentUri)
        {
            // A null agentUri throws NullReferenceException when it is converted to a string
            // below.
            IBamsService bamsService = this.bamsServiceFactory();
            bamsService.SetUrl(agentUri.ToString());
            return new BamsAgentAccess(bamsService);
        }
    }
}
