/*
 * Models a network-share backup job on top of AbstractJob. The config constructor reads
 * credentials and the archive-bit flag from the first source only. The include and exclude loaders
 * let the base fill the collections first, then append items from every later source. ToSoapObject
 * writes those merged selections, the credentials and the flag back into a single network-share
 * source. Validate uses ValidateHosts to require that, when there are several include items, their
 * start locations are all UNC paths on one host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs.Include;
using TalviVel.UI.Shared.Business.Jobs.Processing;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Utils;
using TalviVel.UI.Shared.Business.Agents;
using Constants = TalviVel.Shared.Constants;
using AgentConfiguration = TalviVel.UI.Shared.Business.Agents.Configuration.AgentConfiguration;

namespace TalviVel.UI.Shared.Business.Jobs
{
	[Serializable]
	public class UNCJob : AbstractJob
	{
		public  Common.Credentials Credentials { get; set; }
		public bool SuppressArchiveBitProcessing { get; set; }

		internal UNCJob(JobConfig jobConfig, AgentConfiguration agentConfiguration, IAgentInternal agent)
			: base(jobConfig, agentConfiguration, agent)
		{
			// Indexing sources[0] assumes the config has at least one source. Only the first
			// credential entry of that source is used.
			if (jobConfig.sources[0].credentials != null)
			{
				Credentials = new NetworkShareCredentials(jobConfig.sources[0].credentials[0]);
			}

			if (jobConfig.sources[0].parameters != null)
			{
				// The flag is read under the ProcessArchiveBit name, and ToSoapObject writes it
				// back under the same name, so it survives a load and save round trip unchanged.
				SuppressArchiveBitProcessing = SoapHelper.GetBoolParameter(jobConfig.sources[0].parameters, Constants.FieldNames.ProcessArchiveBit);
			}
		}

		internal UNCJob(AgentConfiguration agentConfiguration, IAgentInternal agent, Vaults.VaultReference vaultReference)
			: base(agentConfiguration, agent, vaultReference)
		{

		}

		protected override void CreateProcessingOptions()
		{
			processingOptions = new LocalFileProcessingOptions(agentConfiguration, agent.AgentFeatures.SupportedCompressionLevels, agentConfiguration.Retentions);
		}

		protected override void LoadProcessingOptions(JobProcessing jobProcessing)
		{
			processingOptions = new LocalFileProcessingOptions(jobProcessing, agent.AgentFeatures.SupportedCompressionLevels, agentConfiguration.Retentions);
		}

        public override AbstractRestoreOptions GetDefaultRestoreOptions()
        {
            return base.GetDefaultRestoreOptions(new UNCRestoreOptions());
        }

		protected override void LoadIncludeItems(JobSource[] jobSources)
		{
			base.LoadIncludeItems(jobSources);

			// Index 0 is skipped here. Sources from index 1 onward add their items after whatever
			// the base loader produced.
			for (int i = 1; i < jobSources.Length; i++)
			{
				var source = jobSources[i];

				if (source.include != null)
				{
					foreach (var item in new BackupSelectionItemCollection(source, this))
					{
						includeItemCollection.Add(item);
					}
				}
			}
		}

		protected override void LoadExcludeItems(JobSource[] jobSources)
		{
			base.LoadExcludeItems(jobSources);

			for (int i = 1; i < jobSources.Length; i++)
			{
				var source = jobSources[i];

				if (source.exclude != null)
				{
					foreach (var item in new BackupSelectionItemCollection(source, this, false))
					{
						excludeItemCollection.Add(item);
					}
				}
			}
		}

		public override Browsing.IBrowseTree GetCatalogBrowseTree(IEnumerable<UInt32> safesetIds, PropertyBag propertyBag = null)
		{
			return new UncFileSystemCatalogBrowseTree(agent, jobReference, safesetIds);
		}

		internal override JobConfig ToSoapObject()
		{
			var jobConfig = base.ToSoapObject();
			jobConfig.Type = Constants.JobTypeName.UNC;

			if (jobConfig.sources == null)
			{
				jobConfig.sources = new List<JobSource>
				{
					new JobSource(Constants.DataSourceType.NetworkShare)
				}.ToArray();
			}

			// Extra sources are dropped. Their items were already merged into the collections on
			// load, so they are written back through the one remaining source. For example, a
			// config with three sources loads items from all three and saves as one.
			if (jobConfig.sources.Length > 1)
			{
				jobConfig.sources = new List<JobSource>
				{
					jobConfig.sources[0]
				}.ToArray();
			}
			foreach (var jobSource in jobConfig.sources)
			{
				jobSource.include = includeItemCollection.ToSoapObject();
				jobSource.exclude = excludeItemCollection.ToSoapObject();
			    // A missing credentials object or an empty username throws CredentialsMissing.
			    // Because the loop always runs over a non-empty sources array, a job without
			    // credentials can never be serialized.
			    if (Credentials == null || string.IsNullOrEmpty(Credentials.Username))
			    {
			        throw new JobBusinessException(JobBusinessException.ReasonType.CredentialsMissing);
			    }
				jobSource.credentials = new[] { Credentials.ToSoapObject() };
			    jobSource.parameters = SoapHelper.SetParameter(jobSource.parameters, Constants.FieldNames.ProcessArchiveBit, SuppressArchiveBitProcessing);
			}

			return jobConfig;
		}

		public override Browsing.ICatalogSearcher GetCatalogSearcher(IEnumerable<UInt32> safestIds)
		{
			return new FileSystemCatalogSearcher(agent, jobReference, safestIds, JobType.Unc);
		}

		internal override void Validate()
		{
			base.Validate();

			// A single include item is not parsed as a UNC path here. Only two or more items
			// trigger the host comparison.
			if (IncludeItems.Count > 1)
				ValidateHosts(IncludeItems.Select(bsi => bsi.ToSoapObject().startLocation));
		}


		public static void ValidateHosts(IEnumerable<string> uncPaths)
		{
			var paths = uncPaths.ToList();

			// The blank check runs first, so an empty or whitespace entry gives ArgumentException
			// before Uri parsing is tried. A non-UNC URI also gives ArgumentException, but a
			// string that Uri cannot parse at all throws from the Uri constructor instead.
			if (paths.Any(string.IsNullOrWhiteSpace) || !paths.All(path => new Uri(path).IsUnc))
				throw new ArgumentException("Unc path is not well formatted. Path(s): " + string.Join(" ", paths), nameof(uncPaths));

			// For example, \\srv\a and \\srv\b share host srv and pass. Adding \\other\c makes two
			// distinct hosts and throws UncJobCannotSpanMultipleServers.
			if (paths.Select(path => new Uri(path).Host).Distinct().ToList().Count > 1)
				throw new JobBusinessException(JobBusinessException.ReasonType.UncJobCannotSpanMultipleServers);
		}
	}
}
