/*
 * Gives access to the agent on the same machine by wrapping a new SOAP BamsService, fixed to
 * localhost port 8021, in a BamsAgentAccess. Only the parameterless overload is supported.
 */
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.DataAccess.Agent;

namespace TalviVel.UI.Shared.DataAccess.Factories
{
    public class LocalAgentAccessFactory : AbstractAgentAccessFactory
    {
        public override IAgentAccess GetAgentAccess()
        {
            BamsService bamsService = new BamsService(new buagent_management());
            ((IBamsService)bamsService).SetUrl("http://localhost:8021");

            return new BamsAgentAccess(bamsService);
        }
    }
}
