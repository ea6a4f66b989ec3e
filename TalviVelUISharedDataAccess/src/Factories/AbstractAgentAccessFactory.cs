/*
 * Base class for the agent access factories. Every GetAgentAccess overload throws
 * NotSupportedException unless a subclass overrides it. Each concrete factory therefore supports
 * only the form it overrides: no argument, an agent id or a URI.
 */
using System;

namespace TalviVel.UI.Shared.DataAccess.Factories
{
    public abstract class AbstractAgentAccessFactory : IAgentAccessFactory
    {
        public virtual IAgentAccess GetAgentAccess()
        {
            throw new NotSupportedException();
        }

        public virtual IAgentAccess GetAgentAccess(Guid agentId)
        {
            throw new NotSupportedException();
        }

        public virtual IAgentAccess GetAgentAccess(Uri agentUri)
        {
            throw new NotSupportedException();
        }
    }
}
