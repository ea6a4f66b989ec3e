/*
 * Extends IAgent for agents that coordinate environments, nodes and virtual machines. It covers
 * environment registration and listing, coordinator configuration, VM, volume and restore point
 * queries, and composite processes. It also starts restore, share and rapid VM restore, and
 * handles vault saves, scheduler state and coordinator recovery. The Environment alias binds that
 * name to the DistributedAgents type, since System is also imported.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Agents.DistributedAgents;
using TalviVel.UI.Shared.Business.Agents.HyperV;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Jobs.Restore.HyperV;
using TalviVel.UI.Shared.Business.Log;
using TalviVel.UI.Shared.Business.Processes;
using TalviVel.UI.Shared.Business.Vaults;
using Environment = TalviVel.UI.Shared.Business.Agents.DistributedAgents.Environment;

namespace TalviVel.UI.Shared.Business.Agents
{
    public interface IDistributedAgent : IAgent
    {
        /// <summary>
        /// The OfflineAgent variants return the same types as GetEnvironmentList and
        /// LoadCoordinatorConfiguration.
        /// </summary>
        ReadOnlyCollection<Environment> GetEnvironmentListOfOfflineAgent();

        CoordinatorConfiguration LoadCoordinatorConfiguration();

        CoordinatorConfiguration LoadCoordinatorConfigurationOfOfflineAgent();

        ReadOnlyCollection<Node> GetNodeList(Guid environmentId);

        /// <summary>
        /// environmentId, jobId and protectionStatus are nullable, so callers may pass null for any
        /// of them. The four booleans select restorability, guest info, backup status and sorting.
        /// </summary>
        IEnumerable<VirtualMachine> GetVirtualMachines(Guid? environmentId, Guid? jobId, bool isRestorable, VirtualMachineProtectionStatus? protectionStatus, bool includeGuestInfo, bool includeBackupStatus, bool sorted);

        ReadOnlyCollection<Volume> GetVolumeList(Guid environmentId);

        ReadOnlyCollection<CompositeProcess> LoadCompositeProcessCollection(string jobId);

        CompositeProcess LoadCompositeProcess(int processId);

        ReadOnlyCollection<Environment> GetEnvironmentList();

        Environment GetEnvironment(Guid environmentId);

        Environment RegisterEnvironment(string id, string name, string user, string password);

        /// <summary>
        /// Unlike IAgentInternal, which has separate stop and terminate calls, this takes a process
        /// id and a terminate flag in one call.
        /// </summary>
        void StopRunningProcess(int processId, bool terminate);

        /// <summary>
        /// Restore, share and rapid VM restore take only params option arrays, with no
        /// JobReference, and each returns an int.
        /// </summary>
        int StartRestore(params AbstractRestoreOptions[] restoreOptionsArray);

        int StartShare(params AbstractRestoreOptions[] restoreOptionsArray);

        int StartRapidVmRestore(params AbstractRestoreOptions[] restoreOptionsArray);

        void SaveVault(Vault vault);

        void DeleteVault(Vault vault);

        void SaveSchedulerState(bool isEnabled);

        ReadOnlyCollection<RestorePoint> LoadRestorePoints(List<Guid> backupPlanVmIds);

        bool IsSchedulerEnabled { get; }

        /// <summary>
        /// Takes job and VM ids plus separate filter lists for job log types and agent log types.
        /// </summary>
        List<ILogFile> GetLogFileList(string jobId, string vmId, List<LogType.Job> jobLogTypeFilters, List<LogType.Agent> agentLogTypeFilters);

        /// <summary>
        /// The host name comes first here, unlike IAgent's overload, which takes it last.
        /// </summary>
        void VerifyCredentials(string hostname, Credentials credentials);

        /// <summary>
        /// Takes everything for the recovery in one call: environments and their credentials,
        /// coordinator configuration, agent private data, vaults, jobs, agent info, the source
        /// agent id, and job ids to mark as deleted.
        /// </summary>
        void RecoverCoordinator(List<Environment> environments, List<EnvironmentCredentials> environmentCredentials, CoordinatorConfiguration coordinatorConfig, string agentPrivateData, VaultCollection vaults, List<AbstractJob> jobs, AgentInfo agentInfo, Guid sourceAgentId, string[] jobsToMarkAsDeleted);
    }
}
