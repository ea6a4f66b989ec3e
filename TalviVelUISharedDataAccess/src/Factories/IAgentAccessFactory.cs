/*
 * Gives an IAgentAccess three ways: with no argument, from an agent Guid, or from an agent Uri.
 */
using System;

namespace TalviVel.UI.Shared.DataAccess.Factories
{
    public interface IAgentAccessFactory
    {
        IAgentAccess GetAgentAccess();
        IAgentAccess GetAgentAccess(Guid agentId);
        IAgentAccess GetAgentAccess(Uri agentUri);
    }
}
