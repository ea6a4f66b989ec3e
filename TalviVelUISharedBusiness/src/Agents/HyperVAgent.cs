/*
 * Wraps the Hyper-V agent's SOAP access layer and turns its raw node, volume, virtual machine,
 * restore point and process records into business objects, usually as read-only collections.
 * Listing virtual machines takes two agent calls: one loads either the protectable or the
 * restorable machines, and one loads the protected-machine list, which fills in each machine's job
 * and protection status before any filtering or sorting. Process loading turns agent errors into
 * process business exceptions, and migration of restored machines sends Migrate or Cancel
 * operations for a process id.
 */
namespace TalviVel.UI.Shared.Business.Agents
{
	using TalviVel.Shared;
	using TalviVel.Shared.AgentAPI.SOAP;
	using static TalviVel.Shared.AgentStatusCodes;
	using TalviVel.Shared.Constants;
	using TalviVel.UI.Shared.Business.Agents.Configuration;
	using TalviVel.UI.Shared.Business.Agents.HyperV;
	using TalviVel.UI.Shared.Business.Common;
	using TalviVel.UI.Shared.Business.Jobs;
	using TalviVel.UI.Shared.Business.Jobs.Restore.HyperV;
	using TalviVel.UI.Shared.Business.Log;
	using TalviVel.UI.Shared.Business.Processes;
	using TalviVel.UI.Shared.DataAccess;
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;
	using Process = TalviVel.UI.Shared.Business.Processes.Process;
	using CompositeProcess = TalviVel.UI.Shared.Business.Processes.CompositeProcess;
	using Credentials = TalviVel.UI.Shared.Business.Common.Credentials;
	using GuestInfo = TalviVel.UI.Shared.Business.Agents.HyperV.GuestInfo;
	using JobStatus = TalviVel.UI.Shared.Business.Jobs.JobStatus;
	using Node = TalviVel.UI.Shared.Business.Agents.HyperV.Node;
	using VirtualMachine = TalviVel.UI.Shared.Business.Agents.HyperV.VirtualMachine;
	using Volume = TalviVel.UI.Shared.Business.Agents.HyperV.Volume;
	using Pair = TalviVel.Shared.AgentAPI.SOAP.Pair;

	/// <summary>
	/// The Hyper-V agent.
	/// </summary>
	[Serializable]
	public class HyperVAgent : DistributedAgent, IHyperVAgent
	{
		public HyperVAgent(IAgentAccess agentAccess, SystemInfo systemInfo)
			: base(agentAccess, systemInfo)
		{
		}

		#region "retrieve data"

		/// <summary>
		/// Wraps the single SOAP node the agent returns for this environment and node id; there is
		/// no null check, so what happens when the node is missing depends on the Node constructor.
		/// </summary>
		public Node GetNode(Guid environmentId, string nodeId)
		{
			return new Node(this.agentAccess.GetNode(environmentId, nodeId));
		}

		/// <summary>
		/// Retrieves the list of nodes.
		/// </summary>
		/// <param name="environmentId">The environment id.</param>
		/// <returns>A collection of nodes.</returns>
		public override ReadOnlyCollection<Node> GetNodeList(Guid environmentId)
		{
			// Each SOAP node is wrapped one-to-one and in the agent's order, so an empty agent
			// list gives an empty collection.
			ReadOnlyCollection<TalviVel.Shared.AgentAPI.SOAP.Node> objs = this.agentAccess.GetNodeList(environmentId);
			IList<Node> nodes = new List<Node>();

			foreach (TalviVel.Shared.AgentAPI.SOAP.Node node in objs)
			{
				nodes.Add(new Node(node));
			}

			return new ReadOnlyCollection<Node>(nodes);
		}

		/// <summary>
		/// Loads restorable machines when isRestorable is set, otherwise protectable ones;
		/// environmentId, jobId and includeGuestInfo are used only for the protectable list.
		/// Protection data is applied next, then the protectionStatus filter, then the optional
		/// sort.
		/// </summary>
		public override IEnumerable<VirtualMachine> GetVirtualMachines(Guid? environmentId, Guid? jobId, bool isRestorable, VirtualMachineProtectionStatus? protectionStatus, bool includeGuestInfo, bool includeBackupStatus, bool sorted)
		{
			List<VirtualMachine> vms;

			if (isRestorable)
			{
				vms = GetRestorableVirtualMachines(includeBackupStatus);
			}
			else
			{
				vms = GetProtectableVirtualMachines(environmentId, jobId, includeGuestInfo, includeBackupStatus);
			}

			// Keyed by VM id: Item1 is the job id as a string, Item2 the job name, Item3 the
			// scheduled vault deletion time, which may be null.
			Dictionary<Guid, Tuple<string, string, DateTimeOffset?>> protectedVms = this.agentAccess.LoadProtectedVirtualmachineList();

			foreach (VirtualMachine vm in vms)
			{
				if (protectedVms.ContainsKey(vm.Id))
				{
					var protectedVm = protectedVms[vm.Id];
					// new Guid throws FormatException if Item1 is not a well-formed GUID string,
					// so one bad entry fails the whole listing.
					vm.JobId = new Guid(protectedVm.Item1);
					vm.JobName = protectedVm.Item2;
					vm.ScheduledVaultDeletionTime = protectedVm.Item3;
					vm.ProtectionStatus = VirtualMachineProtectionStatus.Protected;
				}
				else
				{
					// Every machine gets an explicit status, so the filter below sees only
					// Protected or Unprotected.
					vm.ProtectionStatus = VirtualMachineProtectionStatus.Unprotected;
				}
			}

			// A null protectionStatus keeps every machine; for example, Unprotected keeps only
			// machines whose id is missing from the protected list.
			if (protectionStatus.HasValue)
			{
				vms = vms.Where(vm => vm.ProtectionStatus == protectionStatus.Value).ToList();
			}


			// Sort the VMs if that sort was requested.
			// Note: Doing the soring after filtering the VMs on protection status should
			// help improve the performance of the sort as fewer VMs need to be sorted by GUID.
			if (sorted)
			{
				// Orders by Guid comparison, not by name or by the GUID's text form.
				vms = vms.OrderBy(vm => vm.Id).ToList();
			}


			return new ReadOnlyCollection<VirtualMachine>(vms);
		}

		/// <summary>
		/// Retrieves the list of volumes.
		/// </summary>
		/// <param name="environmentId">The environment id to retrieve volumes from.</param>
		/// <returns>A collection of volumes.</returns>
		public override ReadOnlyCollection<Volume> GetVolumeList(Guid environmentId)
		{
			ReadOnlyCollection<TalviVel.Shared.AgentAPI.SOAP.Volume> objs = this.agentAccess.GetVolumeList(environmentId);
			IList<Volume> hyperVVolumes = new List<Volume>();

			foreach (TalviVel.Shared.AgentAPI.SOAP.Volume volume in objs)
			{
				hyperVVolumes.Add(new Volume(volume));
			}

			return new ReadOnlyCollection<Volume>(hyperVVolumes);
		}

		/// <summary>
		/// Verifies credentials.
		/// </summary>
		/// <param name="hostname">The hostname of the Hyper-V server.</param>
		/// <param name="credentials">The credentials.</param>
		public override void VerifyCredentials(string hostname, Credentials credentials)
		{
			this.VerifyCredentials(DataSourceType.HyperV, credentials, hostname);
		}

		/// <summary>
		/// Loads Hyper-V restore points.
		/// </summary>
		/// <param name="backupPlanVmIds">A list of backup plan vms.</param>
		/// <returns>A read-only collection of restore points.</returns>
		public override ReadOnlyCollection<RestorePoint> LoadRestorePoints(List<Guid> backupPlanVmIds)
		{
			if (backupPlanVmIds == null)
			{
				throw new ArgumentNullException("vmIds");
			}

			var vmList = new List<TalviVel.Shared.AgentAPI.SOAP.Pair>();
			// Each id becomes a Pair with only value set; key stays unset.
			backupPlanVmIds.ForEach(vm => vmList.Add(new TalviVel.Shared.AgentAPI.SOAP.Pair() { value = vm.ToString() }));

			// Restore points come back in the agent's order, one RestorePoint for each SOAP
			// record.
			return new ReadOnlyCollection<RestorePoint>(this.agentAccess.loadRestorePointList(vmList.ToArray()).Select(r => new RestorePoint(r)).ToList());
		}

		#endregion

		#region Processes

		/// <summary>
		/// Loads the list of composite processes for a job
		/// </summary>
		public override ReadOnlyCollection<CompositeProcess> LoadCompositeProcessCollection(string jobId)
		{
			ReadOnlyCollection<TalviVel.Shared.AgentAPI.SOAP.CompositeProcess> soapCollection =
				this.agentAccess.LoadCompositeProcessList(jobId);

			List<CompositeProcess> result = new List<CompositeProcess>();
			foreach (var soap in soapCollection)
			{
				var compositeProcess = new CompositeProcess(soap, this, TalviVel.UI.Shared.Business.Jobs.JobType.HyperV);

				// Mount, restore and RVMR mount processes keep the name the CompositeProcess
				// constructor gave them. Every other process costs one extra database lookup by
				// its job id and takes the job configuration's name when a configuration is found.
				if (compositeProcess.Command != Process.ProcessCommandType.MOUNT &&
					compositeProcess.Command != Process.ProcessCommandType.RESTORE &&
					compositeProcess.Command != Process.ProcessCommandType.RVMR_MOUNT)
				{
					var jobConfig = this.agentAccess.LoadJobConfigurationFromDatabase(soap.jobId);
					if (jobConfig != null)
						compositeProcess.JobName = jobConfig.name;
				}

				result.Add(compositeProcess);
			}

			return result.AsReadOnly();
		}

		/// <summary>
		/// Loads the composite process Given the process Id
		/// </summary>
		public override CompositeProcess LoadCompositeProcess(int processId)
		{
			try
			{
				return new CompositeProcess(this.agentAccess.LoadCompositeProcess(processId), this, TalviVel.UI.Shared.Business.Jobs.JobType.HyperV);
			}
			catch (BamsException ex)
			{
				// The root cause's error code decides the reason: the two codes below mean the
				// process is gone, and any other code is a general failure. The original exception
				// is always kept as the inner exception.
				Errors errCode = ex.RootCause.ErrorCode;

				switch (errCode)
				{
					case Errors.PROCESS_WITH_GIVEN_PID_FOUND_IN_PS_LIST:
					case Errors.GENERAL_RECORD_NOT_FOUND:
						throw new ProcessBusinessException(
							ProcessBusinessException.ReasonType.ProcessNoLongerExists,
							ex.ToLocalizedString(),
							ex);
					default:
						throw new ProcessBusinessException(
							ProcessBusinessException.ReasonType.ProcessGeneralFailure,
							ex.ToLocalizedString(),
							ex);
				}
			}
		}

		/// <summary>
		/// Sends a Migrate operation for the process, with the data store path and sub path as
		/// key/value pairs named from RVMRMigrationOpParameters; the values are passed unchecked.
		/// </summary>
		public void MigrateRvmr(Int32 processId, string migrationDataStorePath, string dataStoreSubPath)
		{
			var migrateOperationParameters = new RVMRMigrateOperationParameters()
			{
				operation = RVMRMigrationOperationType.Migrate.ToString(),
				parameters = new Pair[]
					{
						new Pair() { key = RVMRMigrationOpParameters.MigrationDataStorePath.ToString(), value = migrationDataStorePath },
						new Pair() { key = RVMRMigrationOpParameters.DataStoreSubPath.ToString(), value = dataStoreSubPath },
					}
			};
			this.agentAccess.MigrateRvmr(processId, migrateOperationParameters);
		}

		/// <summary>
		/// Uses the same agent call as migration, but the operation is Cancel and no parameters are
		/// set.
		/// </summary>
		public void CancelRvmrMigration(Int32 processId)
		{
			var cancelOperationParameters = new RVMRMigrateOperationParameters()
			{
				operation = RVMRMigrationOperationType.Cancel.ToString()
			};

			this.agentAccess.MigrateRvmr(processId, cancelOperationParameters);
		}
		#endregion

		#region Helper Methods
		private List<VirtualMachine> GetProtectableVirtualMachines(Guid? environmentId, Guid? jobId, bool includeGuestInfo, bool includeBackupStatus)
		{
			var vms = new List<VirtualMachine>();
			var objs = this.agentAccess.GetVirtualMachines(environmentId, jobId, includeGuestInfo, includeBackupStatus);
			foreach (TalviVel.Shared.AgentAPI.SOAP.VirtualMachine virtualMachine in objs)
			{
				// Guest info stays null unless it was asked for and the agent sent it.
				GuestInfo guestInfo = null;
				if (includeGuestInfo && virtualMachine.guestInfo != null)
				{
					guestInfo = new GuestInfo()
					{
						OperatingSystemName = virtualMachine.guestInfo.osName,
						OperatingSystemVersion = virtualMachine.guestInfo.osVersion,
						Availability = new VirtualMachineAvailability(virtualMachine.guestInfo.Availability),
						PrimaryNetworkAddress = virtualMachine.guestInfo.primaryAddress,
						FullyQualifiedHostName = virtualMachine.guestInfo.dnsFullyQualifiedName
					};
				}

				// retrieve backup status information if specified in the API call
				JobStatus backupStatus = null;
				// A backup status with no job id is dropped, so BackupStatus stays null for
				// machines that have no backup job.
				if (includeBackupStatus && (virtualMachine.backupStatus != null) && !string.IsNullOrEmpty(virtualMachine.backupStatus.jobId))
				{
					backupStatus = new JobStatus(virtualMachine.backupStatus);
				}

				// Both ids are parsed with new Guid, which throws FormatException on a malformed
				// string.
				var vm = new VirtualMachine()
				{
					Id = new Guid(virtualMachine.virtualMachineId),
					Name = virtualMachine.name,
					EnvironmentId = new Guid(virtualMachine.parentEnvironmentId),
					GuestInfo = guestInfo,
					BackupStatus = backupStatus,
				};

				// When the agent sends no job infos, VaultTaskInfo keeps the VirtualMachine
				// default.
				if (virtualMachine.jobsInfos != null)
				{
					vm.VaultTaskInfo = virtualMachine.jobsInfos.Select(
						ti => new VaultTaskInfo()
						{
							JobId = ti.jobId,
							JobName = ti.jobName,
							ComputerId = ti.computerId
						}).ToArray();
				}

				vms.Add(vm);
			}

			return vms;
		}

		/// <summary>
		/// Same mapping as the protectable list, but restorable records give no environment and no
		/// guest info.
		/// </summary>
		private List<VirtualMachine> GetRestorableVirtualMachines(bool includeBackupStatus)
		{
			var vms = new List<VirtualMachine>();
			var objs = this.agentAccess.GetRestorableVirtualMachines(includeBackupStatus);
			foreach (RestorableVirtualMachine restorableVirtualMachine in objs)
			{
				// retrieve backup status information if specified in the API call
				JobStatus backupStatus = null;
				if (includeBackupStatus && (restorableVirtualMachine.backupStatus != null) && !string.IsNullOrEmpty(restorableVirtualMachine.backupStatus.jobId))
				{
					backupStatus = new JobStatus(restorableVirtualMachine.backupStatus);
				}

				// EnvironmentId is Guid.Empty because new Guid() with no argument is the all-zero
				// GUID.
				var vm = new VirtualMachine()
				{
					Id = new Guid(restorableVirtualMachine.virtualMachineId),
					Name = restorableVirtualMachine.name,
					EnvironmentId = new Guid(),
					GuestInfo = null,
					BackupStatus = backupStatus,
				};

				if (restorableVirtualMachine.jobsInfos != null)
				{
					vm.VaultTaskInfo = restorableVirtualMachine.jobsInfos.Select(
						ti => new VaultTaskInfo()
						{
							JobId = ti.jobId,
							JobName = ti.jobName,
							ComputerId = ti.computerId
						}).ToArray();
				}

				vms.Add(vm);
			}

			return vms;
		}
		#endregion
	}
}
