/*
 * Represents an Exchange 2010 job backed up through the MSExchangeVss2010 source, converting
 * between the agent's JobConfig and the job's include and exclude selections. Include items load
 * from the first source that has an include list. ToSoapObject drops one source without an include
 * when several exist, then copies the same selections onto each remaining source. Default restore
 * and backup options use the Exchange 2010 option classes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Browsing.Exchange.Catalog;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs.Backup;
using TalviVel.UI.Shared.Business.Jobs.Include;
using TalviVel.UI.Shared.Business.Jobs.Processing;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Jobs.Restore.Exchange;
using TalviVel.UI.Shared.Business.Utils;
using TalviVel.UI.Shared.Business.Vaults;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using BackupType = TalviVel.UI.Shared.Business.Jobs.Processing.BackupType;
using BackupTypes = TalviVel.Shared.Constants.BackupType;
using AgentConfiguration = TalviVel.UI.Shared.Business.Agents.Configuration.AgentConfiguration;
using DataSourceType = TalviVel.Shared.Constants.DataSourceType;

namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// Exchange2010 job class.
    /// </summary>
    [Serializable]
    public class Exchange2010Job : AbstractExchangeVSSJob
    {
        /// <summary>
        /// Wraps an existing configuration from the agent.
        /// </summary>
        internal Exchange2010Job(JobConfig jobConfig, AgentConfiguration agentConfiguration, IAgentInternal agent)
            : base(jobConfig, agentConfiguration, agent)
        {
        }

        /// <summary>
        /// Creates a new job tied to the given vault.
        /// </summary>
        internal Exchange2010Job(AgentConfiguration agentConfiguration, IAgentInternal agent, VaultReference vaultReference)
            : base(agentConfiguration, agent, vaultReference)
        {
        }

        /// <summary>
        /// Builds a job from the agent alone, with no configuration or vault reference.
        /// </summary>
        internal Exchange2010Job(IAgentInternal agent)
            : base(agent)
        {
        }

        /// <inheritdoc />
        public override IBrowseTree GetCatalogBrowseTree(IEnumerable<uint> safesetIds, PropertyBag propertyBag = null)
        {
            // The property bag is ignored.
            return new Exchange2010CatalogBrowseTree(agent, jobReference, safesetIds);
        }

        /// <inheritdoc />
        public override AbstractRestoreOptions GetDefaultRestoreOptions()
        {
            //Need a cast to replace the Configuration from AbstractJob derivatives with JobConfiguration
            var restoreOptions = base.GetDefaultRestoreOptions(new Exchange2010RestoreOptions()) as Exchange2010RestoreOptions;

            // Defaults are restore in place, no alternate database and start hard recovery.
            restoreOptions.RestoreToOriginalLocation = true;
            restoreOptions.RestoreToAlternateDatabase = false;
            restoreOptions.AlternateDatabase = string.Empty;
            restoreOptions.StartHardRecovery = true;

            return restoreOptions;
        }

        /// <inheritdoc />
        public override BackupOptions GetDefaultBackupOptions()
        {
            // Exchange2010BackupOptions takes the base processing section and later sets its first
            // SOAP source to MSExchangeVss2010.
            return new Exchange2010BackupOptions(base.ToSoapObject().processing, agent.GetFileSystemSeparator());
        }

        /// <inheritdoc />
        public override ReadOnlyCollection<BackupType> AvailableBackupTypes
        {
            get
            {
                // A new list on each read: full and incremental.
                return new ReadOnlyCollection<BackupType>(new List<BackupType>()
                    {
                        new BackupType(BackupTypes.Full),
                        new BackupType(BackupTypes.Incremental)
                    }
                );
            }
        }

        /// <inheritdoc />
        protected override void LoadIncludeItems(JobSource[] jobSources)
        {
            var jobSourceList = new List<JobSource>(jobSources);

            // Picks the first source with a non-null include; if there is none, the collection is
            // built from a null source.
            includeItemCollection = new BackupSelectionItemCollection(
                jobSources == null ? null : jobSourceList.Find(p => p.include != null),
                this,
                isInclude: true);
        }

        internal override JobConfig ToSoapObject()
        {
            JobConfig jobConfig = base.ToSoapObject();

            jobConfig.Type = JobTypeName.Exchange2010;

            if (jobConfig.sources == null)
            {
                var jobSources = new List<JobSource>();

                // A job with no sources gets one MSExchangeVss2010 source.
                jobSources.Add(new JobSource(DataSourceType.MSExchangeVss2010));

                jobConfig.sources = jobSources.ToArray();
            }

            // Removes at most one source, the first one without an include list; a single source
            // is never removed, even if its include is null.
            if (jobConfig.sources.Length > 1)
            {
                var jobSourcesToRemove = new List<JobSource>(jobConfig.sources);

                jobSourcesToRemove.Remove(jobSourcesToRemove.Find(p => p.include == null));

                jobConfig.sources = jobSourcesToRemove.ToArray();
            }

            // Each remaining source gets freshly serialized copies of the same include and exclude
            // selections.
            foreach (JobSource jobSource in jobConfig.sources)
            {
                jobSource.include = includeItemCollection.ToSoapObject();
                jobSource.exclude = excludeItemCollection.ToSoapObject();
            }

            return jobConfig;
        }
    }
}
