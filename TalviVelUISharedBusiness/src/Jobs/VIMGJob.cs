/*
 * Models a volume image job. The config constructor takes SQL credentials, and LoadIncludeItems
 * rebuilds the selection from BareMetal sources, VolumeImage sources and an optional SQL-volumes
 * item. PreProcessingJobConfig adds a bare-metal item when the whole machine is chosen.
 * ToSoapObject collapses everything back into one VolumeImage source plus an optional BareMetal
 * source. It allows SQL credentials exactly when the SQL-volumes item is present and stores that
 * item's volumes string for the next load. The mount properties ask the agent and fall back to
 * false or Undefined on any exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Browsing.FileSystem;
using TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog;
using TalviVel.UI.Shared.Business.Browsing.VIMG.Catalog;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs.Backup;
using TalviVel.UI.Shared.Business.Jobs.Include;
using TalviVel.UI.Shared.Business.Jobs.Processing;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Jobs.Restore.VIMG;
using TalviVel.UI.Shared.Business.Utils;
using TalviVel.UI.Shared.Business.Vaults;
using Constants = TalviVel.Shared.Constants;
using AgentConfiguration = TalviVel.UI.Shared.Business.Agents.Configuration.AgentConfiguration;

namespace TalviVel.UI.Shared.Business.Jobs
{
	[Serializable]
	public class VIMGJob : AbstractJob
	{
		public  Common.Credentials SqlCredentials { get; set; }

		internal VIMGJob(JobConfig jobConfig, AgentConfiguration agentConfiguration, IAgentInternal agent) : base(jobConfig, agentConfiguration, agent)
		{
			// Credentials will only exist in a job config when VolumeImage is configured to back up MS SQL server
			if (jobConfig.sources != null && jobConfig.sources.Any())
			{
				// The first source with a non-empty credentials array wins, and later sources are
				// not examined.
				foreach (var source in jobConfig.sources)
				{
					if (source.credentials != null && source.credentials.Any())
					{
						SqlCredentials = new SQLCredentials(source.credentials[0]);
						break;
					}
				}
			}
		}

		internal VIMGJob(AgentConfiguration agentConfiguration, IAgentInternal agent, VaultReference vaultReference) : base(agentConfiguration, agent, vaultReference)
		{
			// The support check runs before JobType is set, so an unsupported agent yields an
			// exception and no job object.
			if (!agent.JobTypeSupported(JobType.VolumeImage))
				throw new JobBusinessException(JobBusinessException.ReasonType.JobTypeNotSupported);

			JobType = JobType.VolumeImage;
		}
		
		protected override void LoadIncludeItems(JobSource[] jobSources)
		{
			// Starting from a new collection means the result depends only on the sources passed
			// in. BareMetal sources contribute one factory-built item each, added ahead of the
			// VolumeImage items.
			includeItemCollection = new BackupSelectionItemCollection();

			foreach (var includeSource in jobSources.Where(js => js.DataSource == Constants.DataSourceType.BareMetal))
			{
				includeItemCollection.Add(BackupSelectionItemFactory.CreateBackupSelectionItem(includeSource));
			}

			foreach (var includeSource in jobSources.Where(js => js.DataSource == Constants.DataSourceType.VolumeImage))
			{
				foreach (var item in new BackupSelectionItemCollection(includeSource, this))
				{
					includeItemCollection.Add(item);
				}
			}

			// Attach "SQL App Aware" item, if requested
			if (soapObject.EnableSqlApplicationAwareness)
			{
				// The SQL item is rebuilt from a synthetic source plus the SqlVolumes string that
				// ToSoapObject saved from the item's DisplayContainer.
				includeItemCollection.Add(BackupSelectionItemFactory.CreateBackupSelectionItem(new JobSource { DataSource = Constants.DataSourceType.VolumeImageSqlVolume }, soapObject.SqlVolumes));
			}
		}

		protected override void LoadExcludeItems(JobSource[] jobSources)
		{
			// Only the first VolumeImage source supplies excludes. If there is none, null is
			// passed to the collection constructor.
			var source = jobSources.FirstOrDefault(s => s.DataSource == Constants.DataSourceType.VolumeImage);
			excludeItemCollection = new BackupSelectionItemCollection(source, this, false);
		}

		protected internal override void PreProcessingJobConfig()
		{
			// Virtual server agents keep the selection exactly as the user made it.
			if (agent.SystemInfo.AgentType.Equals(AgentType.VirtualServer))
			{
				return;
			}

			// For example, selecting the whole machine without a bare-metal item appends one. A
			// later call then sees IncludesBMR true and adds nothing, so repeated calls do not
			// duplicate it.
			if (IncludesEntireServer && !IncludesBMR)
			{
				includeItemCollection.Add(new BareMetalRestoreBackupSelectionItem(SelectionItemType.Included));
			}
		}

		internal bool IncludesEntireServer
		{
			// These three checks cast every include item they scan to NormalBackupSelectionItem,
			// so that must hold for the collection.
			get { return IncludeItems.Cast<NormalBackupSelectionItem>().Any(i => i.StartLocation == BackupEntireMachineBackupSelectionItem.VolumeImageValidStartLocation); }
		}

		internal bool IncludesBMR
		{
			get { return IncludeItems.Cast<NormalBackupSelectionItem>().Any(i => i.StartLocation == BareMetalRestoreBrowseTree.RootId); }
		}

		public bool IncludesSqlApplicationAwareness
		{
			get { return IncludeItems.Cast<NormalBackupSelectionItem>().Any(i => i is VolumeImageSqlVolumesBackupSelectionItem); }
		}

		public override IBrowseTree GetCatalogBrowseTree(IEnumerable<uint> safesetIds, PropertyBag propertyBag = null)
		{
			return new VIMGCatalogBrowseTree(agent, jobReference, safesetIds, propertyBag);
		}

		public override BackupOptions GetDefaultBackupOptions()
		{
			// This is built from the base config's processing section, so the VIMG checks in this
			// class's ToSoapObject, and their exceptions, are not run.
			return new VIMGBackupOptions(base.ToSoapObject().processing, agent.GetFileSystemSeparator());
		}

		public override AbstractRestoreOptions GetDefaultRestoreOptions()
		{
			return new VIMGRestoreOptions
			{
				LogDetailLevel = logOptions.DetailLevel,
				LogToFile = logOptions.CreateLogFile,
				EnableBandwidthThrottling = false,
                SafesetLocation = new SafesetLocation(SafesetLocationType.Vault, vaultReference.VaultComputerId.ToString()),
				RestoreToOriginalLocation = false,
                RestoreWithOriginalName = false,
                IncludeSqlVolumes = false
            };
		}

		/// <summary>
		/// Only a full backup type is offered, and a fresh collection is built on each access.
		/// </summary>
		public override ReadOnlyCollection<BackupType> AvailableBackupTypes { get { return new ReadOnlyCollection<BackupType>(new List<BackupType> { new BackupType(Constants.BackupType.RFU_FULL)}); } }


		internal override JobConfig ToSoapObject()
		{
			var jobConfig = base.ToSoapObject();
			jobConfig.Type = Constants.JobTypeName.VIMG;

			// Reusing an existing VolumeImage source keeps its other fields. Otherwise a blank one
			// is created.
			var volumeImageJobSource = jobConfig.FindSourcesOfType(Constants.DataSourceType.VolumeImage).FirstOrDefault();
            if (volumeImageJobSource == null)
                volumeImageJobSource = new JobSource(Constants.DataSourceType.VolumeImage);

            // Handle backing up MS SQL servers
		    if (IncludesSqlApplicationAwareness)
		    {
                // The rules combine as follows: SQL item with credentials is accepted, SQL item
                // without a username throws CredentialsMissing, credentials without the SQL item
                // throw CredentialsNotRequired, and neither leaves credentials null.
                if (SqlCredentials == null || string.IsNullOrEmpty(SqlCredentials.Username))
                {
                    throw new JobBusinessException(JobBusinessException.ReasonType.CredentialsMissing);
                }
            }
            if (!IncludesSqlApplicationAwareness && SqlCredentials != null)
		    {
		        throw new JobBusinessException(JobBusinessException.ReasonType.CredentialsNotRequired);
		    }
            if (SqlCredentials != null)
		    {
                volumeImageJobSource.credentials = new[] { SqlCredentials.ToSoapObject() };
            }
		    else
		    {
                volumeImageJobSource.credentials = null;
            }

            // Construct the include list object for the configuration object
		    volumeImageJobSource.include = includeItemCollection.ToSoapObject();

            // Any other sources from the loaded config are discarded. The output holds VolumeImage
            // first, then BareMetal only when a BMR item is included.
            var jobSourcesList = new List<JobSource> {volumeImageJobSource};

            // Construct the include list object for BMR configuration object
            if (IncludesBMR)
            {
                var bareMetalRestoreJobSource = jobConfig.FindSourcesOfType(Constants.DataSourceType.BareMetal).FirstOrDefault();
                if (bareMetalRestoreJobSource == null)
                    bareMetalRestoreJobSource = new JobSource(Constants.DataSourceType.BareMetal);

                jobSourcesList.Add(bareMetalRestoreJobSource);
            }

            jobConfig.sources = jobSourcesList.ToArray();

            // An unset log format defaults to Html. This step relies on the base config having a
            // non-null log object.
            if (jobConfig.log.format == null)
		        jobConfig.log.format = Constants.JobLogFormat.Html.ToString();

		    // If the agent lacks SQL awareness, the exception is thrown before the config is
		    // returned, so nothing partially built escapes.
		    if (IncludesSqlApplicationAwareness && !agent.AgentFeatures.SupportsSQLServerAwareness)
		        throw new BackupSelectionItemBusinessException(BackupSelectionItemBusinessException.ReasonType.AgentDoesNotSupportSQLApplicationAwareness);
		    jobConfig.EnableSqlApplicationAwareness = IncludesSqlApplicationAwareness;
		    // Single requires exactly one SQL-volumes item. Its DisplayContainer is what
		    // LoadIncludeItems later feeds back into the factory.
		    jobConfig.SqlVolumes = IncludesSqlApplicationAwareness
		        ? IncludeItems.Cast<NormalBackupSelectionItem>().Single(i => i is VolumeImageSqlVolumesBackupSelectionItem).DisplayContainer : string.Empty;

			return jobConfig;
		}

		public override bool SupportMount
		{
			get
			{
				bool supportMount = false;
				try
				{
					// Mount support needs two things in turn: the agent must report CBFS mounting
					// as Available, and only then is the vault asked whether it supports random
					// restore.
					supportMount = agent.GetMountCapabilityStatus(MountType.CBFS).Equals(MountCapabilityStatus.Available);
					if (supportMount)
					{
						supportMount = agent.GetVaultFeatures(VaultReference.VaultComputerId.ToString()).SupportRandomRestore;
					}
				}
				catch
				{
					// Any failure in either query is treated as no mount support rather than
					// propagated.
					supportMount = false;
				}
				return supportMount;
			}
		}
        public override bool SupportsSqlServerAwarenessDbRestore
        {
            get
            {
                return agent.AgentFeatures.SupportsSqlServerAwarenessDbRestore;
            }
        }
        public override MountCapabilityStatus MountCapabilityStatus
		{
			get
			{
				try
				{
					return agent.GetMountCapabilityStatus(MountType.CBFS);
				}
				catch
				{
					// Query errors surface as Undefined instead of exceptions.
					return MountCapabilityStatus.Undefined;
				}
			}
		}
	}
}
