/*
 * Represents an NFS backup job on top of AbstractJob. It uses the same processing options, browse
 * tree and catalog searcher types as the local file job, but with the NFS job type. Include and
 * exclude items are gathered from every source in the loaded config. ToSoapObject writes the
 * merged lists back onto each source and creates a single Nfs source when the config has none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog;
using TalviVel.UI.Shared.Business.Jobs.Include;
using TalviVel.UI.Shared.Business.Jobs.Processing;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Vaults;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using AgentConfiguration = TalviVel.UI.Shared.Business.Agents.Configuration.AgentConfiguration;
using DataSourceType = TalviVel.Shared.Constants.DataSourceType;

namespace TalviVel.UI.Shared.Business.Jobs
{
	/// <summary>
	/// An NFS job whose selections are merged across all of its sources.
	/// </summary>
	[Serializable]
	public class NFSJob: AbstractJob
	{
		// Constructors - Internal
		internal NFSJob(JobConfig jobConfig, AgentConfiguration agentConfiguration, IAgentInternal agent) : base(jobConfig, (AbstractConfiguration) agentConfiguration, agent)
		{			
		}

		internal NFSJob(AgentConfiguration agentConfiguration, IAgentInternal agent, VaultReference vaultReference) : base(agentConfiguration, agent, vaultReference)
		{}

		// Functions - Protected
		protected override void CreateProcessingOptions()
		{
			// NFS jobs reuse the local file processing options, built either from the agent
			// defaults or from the stored JobProcessing.
			this.processingOptions = new LocalFileProcessingOptions(agentConfiguration, agent.AgentFeatures.SupportedCompressionLevels, agentConfiguration.Retentions);
		}

		protected override void LoadProcessingOptions(JobProcessing jobProcessing)
		{
			this.processingOptions = new LocalFileProcessingOptions(jobProcessing, agent.AgentFeatures.SupportedCompressionLevels, agentConfiguration.Retentions);
		}

		public override Restore.AbstractRestoreOptions GetDefaultRestoreOptions()
		{
			return base.GetDefaultRestoreOptions(new NFSRestoreOptions());
		}

		protected override void LoadIncludeItems(JobSource[] jobSources)
		{
			// Every source that has an include list adds its items to a single merged collection.
			// Sources without one are skipped.
			includeItemCollection = new BackupSelectionItemCollection();
			for(int i = 0; i < jobSources.Length; i++)
			{
				if(jobSources[i].include != null)
				{
					BackupSelectionItemCollection collection = new BackupSelectionItemCollection(jobSources[i], this, true/* = isIncludeList */);
					foreach(BackupSelectionItem item in collection)
						includeItemCollection.Add(item);
				}
			}
		}

		protected override void LoadExcludeItems(JobSource[] jobSources)
		{
			// Excludes are merged across sources in the same way, so the result is empty rather
			// than null when no source has excludes.
			excludeItemCollection = new BackupSelectionItemCollection();
			for(int i = 0; i < jobSources.Length; i++)
			{
				if(jobSources[i].exclude != null)
				{
					BackupSelectionItemCollection collection = new BackupSelectionItemCollection(jobSources[i], this, false/* = isIncludeList */);
					foreach(BackupSelectionItem item in collection)
						excludeItemCollection.Add(item);
				}
			}
		}

		// Functions - Public
		public override IBrowseTree GetCatalogBrowseTree(IEnumerable<uint> safesetIds, Utils.PropertyBag propertyBag = null)
		{
			return new FileSystemCatalogBrowseTree(agent, jobReference, safesetIds);
		}

		public override ICatalogSearcher GetCatalogSearcher(IEnumerable<uint> safestIds)
		{
			// Catalog searches are scoped to JobType.Nfs.
			return new FileSystemCatalogSearcher(agent, jobReference, safestIds, JobType.Nfs);
		}

		internal override JobConfig ToSoapObject()
		{
			JobConfig jobConfig = base.ToSoapObject();
			jobConfig.Type = JobTypeName.NFS;
			// A new job has no sources yet, so it gets exactly one Nfs source to carry the
			// selections.
			if(jobConfig.sources == null)
			{
				List<JobSource> jobSources = new List<JobSource>();
				jobSources.Add(new JobSource(DataSourceType.Nfs));
				jobConfig.sources = jobSources.ToArray();
			}
			// Each source receives the full merged include and exclude lists. With two sources,
			// both end up carrying the same items.
			foreach(JobSource jobSource in jobConfig.sources)
			{
				jobSource.include = this.includeItemCollection.ToSoapObject();
				jobSource.exclude = this.excludeItemCollection.ToSoapObject();
			}
			return jobConfig;
		}
	}
}
