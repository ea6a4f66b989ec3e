/*
 * Adds Hyper-V calls to the distributed agent: fetching one node by environment and node id, and
 * starting or cancelling an Rvmr migration for a process id.
 */
using TalviVel.UI.Shared.Business.Agents.HyperV;

namespace TalviVel.UI.Shared.Business.Agents
{
    public interface IHyperVAgent : IDistributedAgent, IAgent
    {
        Node GetNode(System.Guid environmentId, string nodeId);

        void MigrateRvmr(int processId, string migrationDataStorePath, string dataStoreSubPath);

        void CancelRvmrMigration(int processId);
    }
}
