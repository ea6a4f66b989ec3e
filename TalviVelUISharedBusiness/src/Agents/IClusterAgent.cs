/*
 * Extends IAgent for cluster hosts: listing virtual servers by status and registering one under a
 * cluster host agent id, through a repository the caller passes in.
 */
using System;
using System.Collections.ObjectModel;
using TalviVel.UI.Shared.Business.Agents.Cluster;

namespace TalviVel.UI.Shared.Business.Agents
{
    public interface IClusterAgent : IAgent
    {
        ReadOnlyCollection<VirtualServer> LoadVirtualServers(VirtualServerStatus virtualServerStatus);

        void RegisterVirtualServer(IAgentRepository agentRepository, Guid clusterHostAgentId, VirtualServer virtualServer);
    }
}
