/*
 * Represents an Exchange job backed up through the MSExchangeVss source, with an
 * only-active-instance flag that round-trips through the source parameters. The JobConfig
 * constructor reads the flag from the first source, and ToSoapObject writes it to every remaining
 * source along with the include and exclude selections. Include items come from the first source
 * that has an include list, and ToSoapObject drops one source without an include when several are
 * present, so both methods agree on which source holds the selection.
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
    /// Exchange2007 job class.
    /// </summary>
    [Serializable]
    public class Exchange2007Job : AbstractExchangeVSSJob
    {
        /// <summary>
        /// Reads ONLY_ACTIVE_INSTANCE from the first source only, so a sources array, when present,
        /// must be non-empty here or indexing throws; with no sources array, or when that source has
        /// no parameters, the property keeps its default of false.
        /// </summary>
        internal Exchange2007Job(JobConfig jobConfig, AgentConfiguration agentConfiguration, IAgentInternal agent)
            : base(jobConfig, agentConfiguration, agent)
        {
            if (jobConfig.sources != null && jobConfig.sources[0].parameters != null)
            {
                // ToSoapObject writes this value back to every source, so an edited flag survives
                // a save.
                OnlyBackupActiveInstance = jobConfig.sources[0].parameters.GetBoolParameter(FieldNames.ONLY_ACTIVE_INSTANCE);
            }
        }

        /// <summary>
        /// New jobs leave OnlyBackupActiveInstance at false.
        /// </summary>
        internal Exchange2007Job(AgentConfiguration agentConfiguration, IAgentInternal agent, VaultReference vaultReference)
            : base(agentConfiguration, agent, vaultReference)
        {
        }

        /// <inheritdoc />
        public override IBrowseTree GetCatalogBrowseTree(IEnumerable<uint> safesetIds, PropertyBag propertyBag = null)
        {
            // The property bag is unused; the tree needs only the agent, the job reference and the
            // safeset ids.
            return new Exchange2007CatalogBrowseTree(agent, jobReference, safesetIds);
        }

        /// <inheritdoc />
        public override AbstractRestoreOptions GetDefaultRestoreOptions()
        {
            //Need a cast to replace the Configuration from AbstractJob derivatives with JobConfiguration
            var restoreOptions = base.GetDefaultRestoreOptions(new TalviVel.UI.Shared.Business.Jobs.Restore.Exchange.Exchange2007RestoreOptions()) as TalviVel.UI.Shared.Business.Jobs.Restore.Exchange.Exchange2007RestoreOptions;

            // Defaults are restore in place, no alternate database with its name left empty, and
            // start hard recovery.
            restoreOptions.RestoreToOriginalLocation = true;
            restoreOptions.RestoreToAlternateDatabase = false;
            restoreOptions.AlternateDatabase = string.Empty;
            restoreOptions.StartHardRecovery = true;

            return restoreOptions;
        }

        /// <summary>
        /// Gets a value indicating whether only the active instance should be backed up.
        /// </summary>
        public bool OnlyBackupActiveInstance { get; set; }

        /// <inheritdoc />
        public override BackupOptions GetDefaultBackupOptions()
        {
            // Built from the processing section of the base config and the agent's path separator;
            // no backup type is passed here.
            return new Exchange2007BackupOptions(base.ToSoapObject().processing, agent.GetFileSystemSeparator());
        }

        /// <inheritdoc />
        public override ReadOnlyCollection<BackupType> AvailableBackupTypes
        {
            get
            {
                // Rebuilt on every read: full and incremental only.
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

            // Find returns the first source that has an include list, or null when none has one,
            // and in that case the collection gets a null source.
            includeItemCollection = new BackupSelectionItemCollection(
                jobSources == null ? null : jobSourceList.Find(p => p.include != null),
                this,
                isInclude: true);
        }

        internal override JobConfig ToSoapObject()
        {
            JobConfig jobConfig = base.ToSoapObject();

            jobConfig.Type = JobTypeName.Exchange;

            // With no sources, a single MSExchangeVss source is created.
            if (jobConfig.sources == null)
            {
                var jobSources = new List<JobSource>();

                jobSources.Add(new JobSource(DataSourceType.MSExchangeVss));

                jobConfig.sources = jobSources.ToArray();
            }

            // Only one source is removed here, the first one with a null include. Example: [A (no
            // include), B (include), C (no include)] becomes [B, C]. If every source has an
            // include, Find returns null, Remove finds nothing and the array is unchanged.
            if (jobConfig.sources.Length > 1)
            {
                var jobSourcesToRemove = new List<JobSource>(jobConfig.sources);

                jobSourcesToRemove.Remove(jobSourcesToRemove.Find(p => p.include == null));

                jobConfig.sources = jobSourcesToRemove.ToArray();
            }

            foreach (JobSource jobSource in jobConfig.sources)
            {
                jobSource.include = includeItemCollection.ToSoapObject();
                jobSource.exclude = excludeItemCollection.ToSoapObject();
                // The result of SetParameter is assigned back, so the source keeps whatever
                // parameter collection it returns with ONLY_ACTIVE_INSTANCE set.
                jobSource.parameters = jobSource.parameters.SetParameter(FieldNames.ONLY_ACTIVE_INSTANCE, OnlyBackupActiveInstance);
            }

            return jobConfig;
        }
    }
}
