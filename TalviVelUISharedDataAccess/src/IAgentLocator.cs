using System;
namespace TalviVel.UI.Shared.DataAccess
{
    /// <summary>
    /// Interface for doing a lookup of an agent given their id.
    /// </summary>
    public interface IAgentLocator
    {
        /// <summary>
        /// Look up the SOAP URL for the given agent id.
        /// </summary>
        /// <param name="agentId">The id of the agent we are interested in knowing how to communicate with.</param>
        /// <returns></returns>
        string LookupUrl(Guid agentId);
    }
}
