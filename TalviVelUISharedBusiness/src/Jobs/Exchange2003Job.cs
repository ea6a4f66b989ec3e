/*
 * Represents an Exchange job that backs up through one MSExchangeDSA data source and converts
 * between the agent's SOAP JobConfig and in-memory include and exclude selections.
 * LoadIncludeItems and LoadExcludeItems wrap a loaded source in a BackupSelectionItemCollection,
 * and the Create methods start empty collections for a new job. ToSoapObject writes both
 * collections back onto every source, so both fields must be set before it runs. Default backup
 * and restore options are the base configuration plus fixed Exchange values.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Browsing.Exchange.Catalog;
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
    /// Exchange2003 job class.
    /// </summary>
    [Serializable]
    public class Exchange2003Job : AbstractJob
    {
        #region Constructor and methods

        /// <summary>
        /// Wraps an existing job configuration received from the agent.
        /// </summary>
        internal Exchange2003Job(JobConfig jobConfig, AgentConfiguration agentConfiguration, IAgentInternal agent)
            : base(jobConfig, agentConfiguration, agent)
        {
        }

        /// <summary>
        /// Creates a new, not yet saved job tied to the given vault.
        /// </summary>
        internal Exchange2003Job(AgentConfiguration agentConfiguration, IAgentInternal agent, VaultReference vaultReference)
            : base(agentConfiguration, agent, vaultReference)
        {
        }

        /// <inheritdoc />
        protected override void LoadIncludeItems(JobSource[] jobSources)
        {
            // Each pass replaces the field, so with several sources only the last one's includes
            // survive; an empty array leaves the field unchanged.
            foreach (JobSource jobSource in jobSources)
            {
                includeItemCollection = new BackupSelectionItemCollection(jobSource, this, isInclude: true);
            }
        }

        /// <inheritdoc />
        protected override void LoadExcludeItems(JobSource[] jobSources)
        {
            // Same replacement rule as for includes: the last source wins.
            foreach (JobSource jobSource in jobSources)
            {
                excludeItemCollection = new BackupSelectionItemCollection(jobSource, this, isInclude: false);
            }
        }

        /// <inheritdoc />
        protected override void CreateIncludeCollection()
        {
            // A null source and job give an empty selection for a job being created from scratch.
            includeItemCollection = new BackupSelectionItemCollection(source: null, job: null, isInclude: true);
        }

        /// <inheritdoc />
        protected override void CreateExcludeCollection()
        {
            excludeItemCollection = new BackupSelectionItemCollection(source: null, job: null, isInclude: false);
        }

        /// <inheritdoc />
        public override IBrowseTree GetCatalogBrowseTree(IEnumerable<uint> safesetIds, PropertyBag propertyBag = null)
        {
            // The property bag is ignored; the tree is built from the agent, this job's reference
            // and the requested safeset ids.
            return new Exchange2003CatalogBrowseTree(agent, jobReference, safesetIds);
        }

        /// <inheritdoc />
        public override AbstractRestoreOptions GetDefaultRestoreOptions()
        {
            // Need a cast to replace the Configuration from AbstractJob derivatives with JobConfiguration
            var restoreOptions = base.GetDefaultRestoreOptions(new Exchange2003RestoreOptions()) as Exchange2003RestoreOptions;

            // Exchange-specific defaults go on top of what the base filled in: restore in place,
            // no roll-forward, start hard recovery, and an empty temporary log location.
            restoreOptions.RestoreToOriginalLocation = true;
            restoreOptions.RollForward = false;
            restoreOptions.StartHardRecovery = true;
            restoreOptions.TemporaryLogFileLocation = string.Empty;

            return restoreOptions;
        }

        /// <inheritdoc />
        public override BackupOptions GetDefaultBackupOptions()
        {
            // Uses the processing section of the base configuration, not this class's
            // ToSoapObject, so no Exchange source is added; the default is a full backup that
            // deletes transaction logs.
            return new Exchange2003BackupOptions(base.ToSoapObject().processing, BackupTypes.Full, agent.GetFileSystemSeparator())
            {
                DeleteTransactionLogs = true
            };
        }

        #endregion

        /// <inheritdoc />
        public override ReadOnlyCollection<BackupType> AvailableBackupTypes
        {
            get
            {
                // A new list is built on each read, so callers cannot change the offered types,
                // which are full and incremental.
                return new ReadOnlyCollection<BackupType>(new List<BackupType>()
                    {
                        new BackupType(BackupTypes.Full),
                        new BackupType(BackupTypes.Incremental)
                    }
                );
            }
        }

        #region IJob Members

        /// <summary>
        /// Extends the base config with the Exchange 2003 type name, a default source and
        /// per-segment name encoding.
        /// </summary>
        internal override JobConfig ToSoapObject()
        {
            var jobConfig = base.ToSoapObject();

            jobConfig.Type = JobTypeName.Exchange2003;

            // A job with no sources yet gets exactly one MSExchangeDSA source.
            if (jobConfig.sources == null)
            {
                var jobSources = new List<JobSource>();

                jobSources.Add(new JobSource(DataSourceType.MSExchangeDSA));

                jobConfig.sources = jobSources.ToArray();
            }

            // Every source gets freshly serialized copies of the same include and exclude
            // selections, which overwrite whatever it held before.
            foreach (JobSource jobSource in jobConfig.sources)
            {
                jobSource.include = includeItemCollection.ToSoapObject();
                jobSource.exclude = excludeItemCollection.ToSoapObject();
            }

            jobConfig.processing.nameEncoding = NameEncodingType.PER_SEGMENT.ToString();

            return jobConfig;
        }

        /// <summary>
        /// Exchange2003 Jobs don't support Mounting.
        /// </summary>
        public override bool SupportMount
        {
            // Always false, so mount options are not offered for this job type.
            get { return false; }
        }

        #endregion
    }
}
