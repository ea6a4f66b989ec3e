/*
 * Represents a local file-system backup job on top of AbstractJob and maps between the agent's
 * SOAP JobConfig sources and an include list, an exclude list and a suppress-archive-bit flag.
 * Loading takes file selections from the LocalFile source and special items from the SystemState,
 * event log, terminal services, remote storage and Linux BMR sources. Validate keeps BMR and
 * system state apart, and PreProcessingJobConfig replaces system state with BMR when the entire
 * server is selected. ToSoapObject validates the job and then rebuilds the source array from the
 * current include items, using the Includes* properties, which rescan the include list on every
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Browsing.FileSystem;
using TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs.Include;
using TalviVel.UI.Shared.Business.Jobs.Processing;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Vaults;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using AgentConfiguration = TalviVel.UI.Shared.Business.Agents.Configuration.AgentConfiguration;
using DataSourceType = TalviVel.Shared.Constants.DataSourceType;
using AgentType = TalviVel.UI.Shared.Business.Agents.AgentType;
using OperatingSystemType = TalviVel.UI.Shared.Business.Agents.OperatingSystemType;

namespace TalviVel.UI.Shared.Business.Jobs
{
	/// <summary>
	/// A local file job whose include items decide which extra SOAP sources are written alongside
	/// the LocalFile source.
	/// </summary>
	[Serializable]
	public class LocalFileJob : AbstractJob
	{
		// Properties - P
		public bool SuppressArchiveBitProcessing
		{
			get;
			set;
		}
	
		// Constructors - Internal
		internal LocalFileJob(JobConfig jobConfig, AgentConfiguration agentConfiguration, IAgentInternal agent) : base(jobConfig, (AbstractConfiguration) agentConfiguration, agent)
		{
			// Only the first LocalFile source is read. When that source or its parameters are
			// missing, SuppressArchiveBitProcessing keeps its default of false.
			JobSource jobSource = jobConfig.sources == null ? null : jobConfig.sources.FirstOrDefault(s => s.DataSource == DataSourceType.LocalFile);
			if(jobSource!=null && jobSource.parameters!=null)
				this.SuppressArchiveBitProcessing = SoapHelper.GetBoolParameter(jobSource.parameters, FieldNames.suppressarchivebit);

		}

		internal LocalFileJob(AgentConfiguration agentConfiguration, IAgentInternal agent, VaultReference vaultReference) : base (agentConfiguration, agent, vaultReference)
		{}

		// Functions - Protected
		protected override void CreateProcessingOptions()
		{
			// New jobs take their processing defaults from the agent configuration, while loaded
			// jobs take them from the stored JobProcessing. Both use the agent's supported
			// compression levels and retentions.
			this.processingOptions = new LocalFileProcessingOptions(agentConfiguration, agent.AgentFeatures.SupportedCompressionLevels, agentConfiguration.Retentions);
		}

		protected override void LoadProcessingOptions(JobProcessing jobProcessing)
		{
			this.processingOptions = new LocalFileProcessingOptions(jobProcessing, agent.AgentFeatures.SupportedCompressionLevels, agentConfiguration.Retentions);
		}

		// Functions - Public
		public override IBrowseTree GetCatalogBrowseTree(IEnumerable<uint> safesetIds, Utils.PropertyBag propertyBag = null)
		{
			return new FileSystemCatalogBrowseTree(agent, jobReference, safesetIds);
		}

		protected override void LoadIncludeItems(JobSource[] jobSources)
		{
			// The list is built in a fixed order: BMR items, then system-state-type items, then
			// file selections, then the system files item.
			includeItemCollection = new BackupSelectionItemCollection();
			foreach(JobSource jobSource in jobSources.Where(js => js.DataSource == DataSourceType.LinuxBareMetalRecovery))
			{
				// Agents that support Linux bare-metal restore get the dedicated BMR item; on
				// other agents the item is built from the source itself.
				if(agent.AgentFeatures.SupportsLinuxBareMetalRestore)
					includeItemCollection.Add(BackupSelectionItemFactory.CreateLinuxBmrBackupSelectionItem());
				else
					includeItemCollection.Add(BackupSelectionItemFactory.CreateBackupSelectionItem(jobSource));
			}

			foreach(JobSource jobSource in jobSources.Where(js => js.DataSource == DataSourceType.SystemState || js.DataSource == DataSourceType.TerminalServices || js.DataSource == DataSourceType.RemoteStorageManagement || js.DataSource == DataSourceType.EventLogs))
				includeItemCollection.Add(BackupSelectionItemFactory.CreateBackupSelectionItem(jobSource));


			foreach(JobSource jobSource in jobSources.Where(js => js.DataSource == DataSourceType.LocalFile))
			{
				BackupSelectionItemCollection collection = new BackupSelectionItemCollection(jobSource, this, true /* = isIncludeList */);
				foreach(BackupSelectionItem item in collection)
					includeItemCollection.Add(item);
			}
			// SingleOrDefault throws InvalidOperationException if the config holds more than one
			// SystemState source.
			JobSource systemState = jobSources.SingleOrDefault(js => js.DataSource == DataSourceType.SystemState);
			// The system files item is restored only when the stored systemvolumesonly flag is
			// true and the agent supports system files. This mirrors how ToSoapObject writes that
			// flag.
			if (systemState!=null && SoapHelper.GetBoolParameter(systemState.parameters,FieldNames.systemvolumesonly) && agent.AgentFeatures.SupportsSystemStateSystemFiles)
			{
				includeItemCollection.Add(BackupSelectionItemFactory.CreateSystemFilesBackupSelectionItem());
			}
		}

		protected override void LoadExcludeItems(JobSource[] jobSources)
		{
			// Exclusions come only from the first LocalFile source. When there is none, null is
			// passed to the collection constructor.
			JobSource jobSource = jobSources.FirstOrDefault(s => s.DataSource == DataSourceType.LocalFile);
			excludeItemCollection = new BackupSelectionItemCollection(jobSource, this, false/* = isIncludeList */);
		}

		public override AbstractRestoreOptions GetDefaultRestoreOptions()
		{
			// The base method fills in the common defaults on the instance passed to it. The
			// local-file-specific defaults are then set on top.
			LocalFileRestoreOptions restoreOptions = base.GetDefaultRestoreOptions(new LocalFileRestoreOptions()) as LocalFileRestoreOptions;
			restoreOptions.RenameOverwrite = RestoreCollisionAction.RENAME_INCOMING;
			restoreOptions.RestoreToOriginalLocation = true;
			restoreOptions.IgnoreSecurity = false;

			restoreOptions.AvailableActiveDirectorySysVolRestoreTypes = new List<ActiveDirectoryRestoreType> { ActiveDirectoryRestoreType.AUTH, ActiveDirectoryRestoreType.NONAUTH };
			// AUTH and NONAUTH are always offered. PRIMARY is added only for the listed server
			// versions and for pre-Vista Windows.
			if(this.agent.SystemInfo.OSType.In(OperatingSystemType.Windows2008, OperatingSystemType.Windows2008R2, OperatingSystemType.Windows2012, OperatingSystemType.Windows2012R2, OperatingSystemType.Windows2016, OperatingSystemType.Windows2019, OperatingSystemType.Windows2022) || this.agent.SystemInfo.OSType.IsPreVistaWindows())
			{
				restoreOptions.AvailableActiveDirectorySysVolRestoreTypes.Add(ActiveDirectoryRestoreType.PRIMARY);
			}
			restoreOptions.ActiveDirectorySysVolRestoreType = ActiveDirectoryRestoreType.NONAUTH;
			restoreOptions.ActiveDirectorySysVolAlternateLocation = String.Empty;
			restoreOptions.RestoreClusterQuorumOnly = false;
				
			return restoreOptions;
		}

		internal override void Validate()
		{
			base.Validate();
			// BMR cannot be combined with any system state item. Selecting system files also
			// requires the whole system state root, "*".
			if (this.IncludesBMR && this.IncludesAnySystemState)
			{
				throw new JobBusinessException(JobBusinessException.ReasonType.SystemStateAndBmrCannotBeUsedTogether);
			}
			if(this.IncludesSystemFiles && !this.IncludesSystemStateRootNode)
			{
				throw new JobBusinessException(JobBusinessException.ReasonType.SystemStateMustBeIncludedWhenSystemFilesAreIncluded);
			}
		}
		
		protected internal override void PreProcessingJobConfig()
		{
			// Virtual server agents skip this step and keep their selections as they are.
			if(agent.SystemInfo.AgentType.Equals(AgentType.VirtualServer))
				return;

			// if including the entire server 
			if (this.IncludesEntireServer)
			{
				// ToList takes a snapshot first, because removing items from the collection while
				// the lazy query is still enumerating it would fail.
				IEnumerable<NormalBackupSelectionItem> systemStateItems = this.IncludeItems.Cast<NormalBackupSelectionItem>().Where(i =>i.StartLocation == SystemStateBrowseTree.RootId);
				foreach(NormalBackupSelectionItem item in systemStateItems.ToList())
					this.includeItemCollection.Remove(item);

				// Selecting the entire server replaces the system state items with a single BMR
				// item. This keeps the job within the Validate rule against combining them.
				if (!this.IncludesBMR)
					this.includeItemCollection.Add(new BareMetalRestoreBackupSelectionItem(SelectionItemType.Included));
			}
		}

		// Properties - Internal
		internal bool IncludesEntireServer
		{
			get
			{
				// These checks cast every include item to NormalBackupSelectionItem, and Cast
				// throws InvalidCastException for any item of another type.
				return (this.IncludeItems.Cast<NormalBackupSelectionItem>().Any(i => i.StartLocation == BackupEntireMachineBackupSelectionItem.LocalJobValidStartLocation));
			}
		}
		
		// Functions - Private
		private bool IncludesSystemStateItem(string name)
		{
		   // Matches an item by its internal name under the system state root. The callers pass
		   // "*" for the root itself or a data source or system state type name.
		   return (this.IncludeItems.Cast<NormalBackupSelectionItem>().Any(i => i.StartLocation == SystemStateBrowseTree.RootId && i.InternalName == name));
		}
		
		// Functions - Internal
		internal bool IncludesBMR
		{
			get
			{
				return (this.IncludeItems.Cast<NormalBackupSelectionItem>().Any(i => i.StartLocation == BareMetalRestoreBrowseTree.RootId || i.StartLocation == BareMetalRestoreBrowseTree.LinuxRootId));
			}
		}
		
		internal bool IncludesAnySystemState
		{
			get
			{
		   		return (this.IncludeItems.Cast<NormalBackupSelectionItem>().Any(i => i.StartLocation == SystemStateBrowseTree.RootId));
			}
		}
		
		private bool IncludesSystemStateRootNode
		{
			get
			{
			   return IncludesSystemStateItem("*");
			}
		}

		private bool IncludesRSM
		{
			get
			{
				return IncludesSystemStateItem(DataSourceType.RemoteStorageManagement.ToString());
			}
		}
		
		private bool IncludesEventLogs
		{
			get
			{ 
				return IncludesSystemStateItem(DataSourceType.EventLogs.ToString());
			}
		}

		private bool IncludesTerminalServices
		{
			get
			{
				return IncludesSystemStateItem(DataSourceType.TerminalServices.ToString());
			}
		}

		private bool IncludesSystemFiles
		{
			get
			{
			   return IncludesSystemStateItem(SystemStateType.SystemVolumeOnly.ToString());
			}
		}
		
		internal override JobConfig ToSoapObject()
		{
			// Validation runs first, so an invalid selection throws before any SOAP object is
			// produced.
			Validate();
			JobConfig jobConfig = base.ToSoapObject();
			// The source array is rebuilt from scratch, so any source that is not re-added below
			// is dropped. Where a source of the same type already exists in the base config, that
			// object is reused together with its parameters.
			List<JobSource> jobSources = new List<JobSource>();
			jobConfig.Type = JobTypeName.LocalFS;

			JobSource localFileSource = jobConfig.FindSourcesOfType(DataSourceType.LocalFile).FirstOrDefault();
			if (localFileSource==null)
			{
				localFileSource = new JobSource(DataSourceType.LocalFile);
			}
			localFileSource.include = includeItemCollection.ToSoapObject();
			localFileSource.exclude = excludeItemCollection.ToSoapObject();
			localFileSource.parameters = SetParameters(localFileSource);
			jobSources.Add(localFileSource);

			// Both BMR roots produce a LinuxBareMetalRecovery source.
			if (IncludesBMR)
			{
				JobSource bareMetalRecoverySource = jobConfig.FindSourcesOfType(DataSourceType.LinuxBareMetalRecovery).FirstOrDefault();
				if (bareMetalRecoverySource==null)
				{
					bareMetalRecoverySource = new JobSource(DataSourceType.LinuxBareMetalRecovery);
				}
				jobSources.Add(bareMetalRecoverySource);
			}

			if(IncludesSystemStateRootNode)
			{
				JobSource systemStateSource = jobConfig.FindSourcesOfType(DataSourceType.SystemState).FirstOrDefault();
				if (systemStateSource==null)
				{
					systemStateSource = new JobSource(DataSourceType.SystemState);
				}
				jobSources.Add(systemStateSource);
				
				// The flag is true when the agent lacks system files support or when system files
				// are selected. On a supporting agent with only "*" selected it is false.
				bool setFilesOnlyParameter = !agent.AgentFeatures.SupportsSystemStateSystemFiles || IncludesSystemFiles;
				systemStateSource.parameters = SoapHelper.SetParameter(systemStateSource.parameters, FieldNames.systemvolumesonly, setFilesOnlyParameter);
			}

			if (IncludesRSM)
			{
				JobSource rsmSource = jobConfig.FindSourcesOfType(DataSourceType.RemoteStorageManagement).FirstOrDefault();
				if (rsmSource==null)
				{
					rsmSource = new JobSource(DataSourceType.RemoteStorageManagement);
				}
				jobSources.Add(rsmSource);
			}

			if (IncludesEventLogs)
			{
				JobSource eventLogsSource = jobConfig.FindSourcesOfType(DataSourceType.EventLogs).FirstOrDefault();
				if (eventLogsSource==null)
				{
					eventLogsSource = new JobSource(DataSourceType.EventLogs);
				}
				jobSources.Add(eventLogsSource);
			}

			if (IncludesTerminalServices)
			{
				JobSource termServSource = jobConfig.FindSourcesOfType(DataSourceType.TerminalServices).FirstOrDefault();
				if (termServSource==null)
				{
					termServSource = new JobSource(DataSourceType.TerminalServices);
				}
				jobSources.Add(termServSource);
			}

			jobConfig.sources = jobSources.ToArray();
			return jobConfig;
		}

		/// <summary>
		/// Starts from the source's existing parameters and writes the suppressarchivebit entry as
		/// the text form of the bool, "True" or "False". Other entries are kept.
		/// </summary>
		private TalviVel.Shared.AgentAPI.SOAP.Pair[] SetParameters(TalviVel.Shared.AgentAPI.SOAP.JobSource jobSource)
		{
			TalviVel.Shared.AgentAPI.SOAP.PairList jsPairList = new TalviVel.Shared.AgentAPI.SOAP.PairList();

			if (jobSource.parameters != null)
			{
				jsPairList.entries = jobSource.parameters;
			}
            jsPairList[FieldNames.suppressarchivebit.ToString()] = SuppressArchiveBitProcessing.ToString();
			
			return jsPairList.entries;
		}

		public override ICatalogSearcher GetCatalogSearcher(IEnumerable<uint> safestIds)
		{
			// Catalog searches are scoped to JobType.LocalFile.
			return  new FileSystemCatalogSearcher(agent, jobReference, safestIds, JobType.LocalFile);
		}
	}
}
