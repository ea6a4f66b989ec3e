/*
 * Oracle backup job. An existing job takes its credentials from the first credential of its first
 * source, and takes its archive-log settings only when the agent supports that feature.
 * MoveVerified is the only backup type offered. ToSoapObject stamps the job type, makes sure there
 * is an ORACLE source, and writes the credentials plus a top-level server container named from the
 * first include item into every source. It also checks the archive-log settings against the
 * agent's features. LoadIncludeItems reverses this, turning each source's top-level container back
 * into a selection item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs.Backup;
using TalviVel.UI.Shared.Business.Jobs.Include;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Jobs.Restore.Oracle;
using TalviVel.UI.Shared.Business.Utils;
using TalviVel.UI.Shared.Business.Vaults;
using AgentConfiguration = TalviVel.UI.Shared.Business.Agents.Configuration.AgentConfiguration;
using Credentials = TalviVel.Shared.AgentAPI.SOAP.Credentials;

namespace TalviVel.UI.Shared.Business.Jobs
{
    [Serializable]
    public class OracleJob : AbstractJob
    {
        /// <summary>
        /// Number of days written when archive-log deletion is off, whatever the property holds.
        /// </summary>
        private const int DefaultNumberOfDaysToKeepArchivedOracleLogs = 1;

        private OracleCredential credentials = null;

        internal OracleJob(JobConfig jobConfig, AgentConfiguration agentConfiguration, IAgentInternal agent)
            : base(jobConfig, agentConfiguration, agent)
        {
            // Any missing link leaves credentials null and the archive-log properties at false and
            // 0. ToSoapObject then throws CredentialsMissing unless OracleCredentials is set
            // first.
            if ((jobConfig.sources != null)
                && jobConfig.sources.Any() &&
                (jobConfig.sources[0] != null)
                && (jobConfig.sources[0].credentials != null)
                && jobConfig.sources[0].credentials.Any())
            {
                this.credentials = new OracleCredential(jobConfig.sources[0].credentials[0]);

                // When the agent lacks support, the defaults false and 0 are kept, and those pass
                // the feature check in ToSoapObject.
                if (agent.AgentFeatures.SupportsOracleArchiveLogs)
                {
                    this.DeleteOracleArchiveLogs = jobConfig.DeleteOracleArchiveLogs;
                    this.NumberOfDaysToKeepArchivedOracleLogs = jobConfig.NumberOfDaysToKeepArchivedOracleLogs;
                }
            }
        }

        /// <summary>
        /// Creates a new job: an unsupported job type is rejected before anything else is set, and
        /// deferring is switched off.
        /// </summary>
        internal OracleJob(AgentConfiguration agentConfiguration, IAgentInternal agent, VaultReference vaultReference, JobType jobType)
            : base(agentConfiguration, agent, vaultReference)
        {
            if (!agent.JobTypeSupported(jobType))
            {
                throw new JobBusinessException(JobBusinessException.ReasonType.JobTypeNotSupported);
            }

            this.JobType = jobType;
            this.processingOptions.Deferring.EnableDeferring = false;
        }
        public bool DeleteOracleArchiveLogs { get; set; }
        public int NumberOfDaysToKeepArchivedOracleLogs { get; set; }
        public OracleCredential OracleCredentials
        {
            get
            {
                return this.credentials;
            }
            set
            {
                this.credentials = value;
            }
        }

        /// <summary>
        /// Builds a new single-item list on every read.
        /// </summary>
        public override ReadOnlyCollection<TalviVel.UI.Shared.Business.Jobs.Processing.BackupType> AvailableBackupTypes
        {
            get
            {
                return new ReadOnlyCollection<TalviVel.UI.Shared.Business.Jobs.Processing.BackupType>(
                    new List<TalviVel.UI.Shared.Business.Jobs.Processing.BackupType>
                    {
                        new TalviVel.UI.Shared.Business.Jobs.Processing.BackupType(TalviVel.Shared.Constants.BackupType.MoveVerified),
                    });
            }
        }

        public override BackupOptions GetDefaultBackupOptions()
        {
            // Calls the base ToSoapObject, not this class's override, so no credential check runs
            // here. Only the processing section and the agent's path separator are used.
            return new OracleBackupOptions(base.ToSoapObject().processing, this.agent.GetFileSystemSeparator());
        }

        public override AbstractRestoreOptions GetDefaultRestoreOptions()
        {
            return base.GetDefaultRestoreOptions(new OracleRestoreOptions());
        }

        /// <summary>
        /// Override because of Oracle's different API and AgentMessageTransformer handling
        /// </summary>
        public override IBrowseTree GetCatalogBrowseTree(IEnumerable<uint> safesetIds, PropertyBag propertyBag)
        {
            return new FileSystemCatalogBrowseTree(this.agent, this.jobReference, safesetIds);
        }

        internal override JobConfig ToSoapObject()
        {
            JobConfig soap = base.ToSoapObject();
            soap.Type = this.JobType.JobTypeName;

            if (soap.sources == null)
            {
                var sources = new List<JobSource>{new JobSource(TalviVel.Shared.Constants.DataSourceType.ORACLE)};
                soap.sources = sources.ToArray();
            }

            foreach (JobSource soapSource in soap.sources)
            {
                // Checked once for each source; a missing credential object or an empty username
                // throws before the source is changed.
                if ((this.OracleCredentials == null) || string.IsNullOrEmpty(this.OracleCredentials.Username))
                {
                    throw new JobBusinessException(JobBusinessException.ReasonType.CredentialsMissing);
                }
                // Only the first include item is used. An empty collection, or a first item of
                // another type, leaves the container name empty.
                NormalBackupSelectionItem itemToInclude = (this.includeItemCollection.Count > 0 ? this.includeItemCollection[0] as NormalBackupSelectionItem : null);
                string topLevelName = string.Empty;
                if (itemToInclude != null)
                {
                    // StartLocation is preferred, and InternalName is used only when it is null.
                    topLevelName = itemToInclude.StartLocation ?? itemToInclude.InternalName;
                }
                soapSource.credentials = new Credentials[] { this.OracleCredentials.ToSoapObject() };
                soapSource.topLevelContainer = new ObjectSpec(TalviVel.Shared.Constants.ObjectType.SERVER, topLevelName);
            }

            // An agent without archive-log support throws when deletion is on or any positive day
            // count is set, rather than dropping those settings.
            if (!agent.AgentFeatures.SupportsOracleArchiveLogs)
            {
                if (this.DeleteOracleArchiveLogs || (this.NumberOfDaysToKeepArchivedOracleLogs > 0))
                {
                    throw new JobBusinessException(JobBusinessException.ReasonType.AgentDoesNotSupportOracleArchiveLogDeletion);
                }
            }

            if (agent.AgentFeatures.SupportsOracleArchiveLogs)
            {
                soap.DeleteOracleArchiveLogs = this.DeleteOracleArchiveLogs;
                // For example, deletion on with 7 days writes 7, and deletion off writes 1
                // whatever the property holds.
                soap.NumberOfDaysToKeepArchivedOracleLogs = (soap.DeleteOracleArchiveLogs ?
                    this.NumberOfDaysToKeepArchivedOracleLogs :
                    DefaultNumberOfDaysToKeepArchivedOracleLogs);
            }

            return soap;
        }

        /// <summary>
        /// Replaces the collection and adds one item per source that has a top-level container,
        /// using its name for all three fields. Sources without a container are skipped, and there
        /// is no null check on jobSources.
        /// </summary>
        protected override void LoadIncludeItems(JobSource[] jobSources)
        {
            this.includeItemCollection = new BackupSelectionItemCollection();
            foreach (JobSource source in jobSources)
            {
                if (source.topLevelContainer != null)
                {
                    NormalBackupSelectionItem selectionItem = new NormalBackupSelectionItem()
                    {
                        DisplayName = source.topLevelContainer.name,
                        StartLocation = source.topLevelContainer.name,
                        InternalName = source.topLevelContainer.name,
                    };
                    this.includeItemCollection.Add(selectionItem);
                }
            }
        }
    }
}
