/*
 * Represents a SQL Server backup job, either of the SqlServer type, sent to the agent as a SQL2005
 * source, or of SqlServer2012, sent as an SqlVss source. It is built from an agent's job config or
 * as a new job on a vault, and supplies SQL-specific browse trees, default backup and restore
 * options, backup types and mount support. Validate requires the include and exclude selections to
 * share one SQL instance. ToSoapObject then writes the selections, credentials and top-level
 * container into every source of the base config, so credentials must be set before that call.
 */
namespace TalviVel.UI.Shared.Business.Jobs
{
    using System;
    using System.Linq;

    using TalviVel.Shared.AgentAPI.SOAP;
    using TalviVel.UI.Shared.Business.Agents;
    using TalviVel.UI.Shared.Business.Agents.Configuration;
    using TalviVel.UI.Shared.Business.Browsing;
    using TalviVel.UI.Shared.Business.Browsing.SQL.Catalog;
    using TalviVel.UI.Shared.Business.Common;
    using TalviVel.UI.Shared.Business.Jobs.Include;
    using TalviVel.UI.Shared.Business.Jobs.Processing;
    using TalviVel.UI.Shared.Business.Jobs.Restore;
    using TalviVel.UI.Shared.Business.Jobs.Restore.SQL;
    using TalviVel.UI.Shared.Business.Utils;
    using TalviVel.UI.Shared.Business.Vaults;

    using BackupType = TalviVel.UI.Shared.Business.Jobs.Processing.BackupType;
    using SOAP = TalviVel.Shared.AgentAPI.SOAP;
    using Credentials = TalviVel.UI.Shared.Business.Common.Credentials;
    using AgentConfiguration = TalviVel.UI.Shared.Business.Agents.Configuration.AgentConfiguration;

    [Serializable]
    public class SQLJob : AbstractJob, ISQLJob
    {
        #region Constructors
        internal SQLJob(JobConfig jobConfig, AgentConfiguration agentConfiguration, IAgentInternal agent)
            : base(jobConfig, agentConfiguration, agent)
        {
            // Assumes at least one source exists when there is a sources array; only the first
            // credential of the first source is read.
            if (jobConfig.sources != null && jobConfig.sources[0].credentials != null)
            {
                this.Credentials = new SQLCredentials(jobConfig.sources[0].credentials[0]);
            }
        }

        /// <summary>
        /// New jobs are rejected when the agent does not support the type, and SqlServer jobs start
        /// with deferring turned off.
        /// </summary>
        internal SQLJob(AgentConfiguration agentConfiguration, IAgentInternal agent, VaultReference vaultReference, JobType jobType)
            : base(agentConfiguration, agent, vaultReference)
        {
            if (!agent.JobTypeSupported(jobType))
            {
                throw new JobBusinessException(JobBusinessException.ReasonType.JobTypeNotSupported);
            }

            this.JobType = jobType;
            if (jobType.Equals(JobType.SqlServer))
            {
                this.processingOptions.Deferring.EnableDeferring = false;
            }
        }
        #endregion

        #region Methods
        public override IBrowseTree GetCatalogBrowseTree(System.Collections.Generic.IEnumerable<uint> safesetIds, PropertyBag propertyBag = null)
        {
            // The tree covers only the given safesets and follows this job's SQL type.
            return new SQLCatalogBrowseTree(this.agent, this.jobReference, safesetIds, this.JobType);
        }

        public override BackupOptions GetDefaultBackupOptions()
        {
            // Defaults to a Full backup. For SqlServer2012 that also makes IncludeTransactionLogs
            // start as true, through the SQLBackupOptions constructor.
            return new SQLBackupOptions(base.ToSoapObject().processing, TalviVel.Shared.Constants.BackupType.Full, this.agent.GetFileSystemSeparator(), this.JobType);
        }

        public override AbstractRestoreOptions GetDefaultRestoreOptions()
        {
            var dataSourceType = this.JobType == JobType.SqlServer ? TalviVel.Shared.Constants.DataSourceType.SQL2005 : TalviVel.Shared.Constants.DataSourceType.SqlVss;

            // The base method is expected to return the SQLRestoreOptions it was given; if the
            // result is not SQLRestoreOptions, null is returned.
            var restoreOptions = base.GetDefaultRestoreOptions(new SQLRestoreOptions(dataSourceType)) as SQLRestoreOptions;
            if (restoreOptions != null)
            {
                restoreOptions.RestoreToOriginalLocation = true;
                restoreOptions.RestoreWithOriginalName = true;
                // NoRecovery is on for every type except SqlServer2012.
                restoreOptions.NoRecovery = this.JobType != JobType.SqlServer2012;
                return restoreOptions;
            }

            return null;
        }
        #endregion

        /// <summary>
        /// The SQL Credentials
        /// </summary>
        public Credentials Credentials { get; set; }

        public override System.Collections.ObjectModel.ReadOnlyCollection<BackupType> AvailableBackupTypes
        {
            get
            {
                // A new read-only list of Full and Incremental is built on each read.
                return
                    new System.Collections.ObjectModel.ReadOnlyCollection<BackupType>(
                        new System.Collections.Generic.List<BackupType> { new BackupType(TalviVel.Shared.Constants.BackupType.Full), new BackupType(TalviVel.Shared.Constants.BackupType.Incremental) });
            }
        }

        public override bool SupportMount
        {
            get
            {
                bool supportMount = false;
                // Only SqlServer2012 jobs can mount. The agent must support SQL VSS mounting, CBFS
                // mounting must be Available, and the vault must support random restore.
                if (this.JobType == JobType.SqlServer2012)
                {
                    supportMount = this.agent.SupportSQLVSSMounting && this.agent.GetMountCapabilityStatus(MountType.CBFS)
                        == MountCapabilityStatus.Available && this.IsVaultSupportRandomRestore;
                }
                return supportMount;
            }
        }

        public bool SupportSQLDatabaseWildcardsSelection
        {
            get
            {
                // Wildcard database selection needs both agent support and the SqlServer2012 type.
                return this.agent.SupportSQLDatabaseWildcardsSelection && this.JobType == JobType.SqlServer2012;
            }
        }

        #region Methods
        /// <summary>
        /// Validates 
        /// </summary>
        internal override void Validate()
        {
            base.Validate();

            // Collects the distinct start locations of the include items, each standing for a SQL
            // instance. For example, items under instances A and B give two values, and validation
            // fails below.
            var sqlInstances = this.includeItemCollection.Select(di =>
            {
                string startLocation = di.ToSoapObject().startLocation;
                return startLocation;
            }).Distinct();

            // ensure include items are from single SQL instance
            if (sqlInstances.Count() > 1)
            {
                throw new JobBusinessException(JobBusinessException.ReasonType.BackupSelectionItemsFromMultipleSQLInstances);
            }

            if (this.excludeItemCollection.Count > 0)
            {
                // Exclude items must also come from a single instance, and it must be the same
                // instance as the include items.
                var excludeSqlInstances = this.excludeItemCollection.Select(di =>
                {
                    string startLocation = di.ToSoapObject().startLocation;
                    return startLocation;
                }).Distinct();

                // Ensure exclude items are from a single SQL instance
                if (excludeSqlInstances.Count() > 1
                    || excludeSqlInstances.First() != sqlInstances.First())
                {
                    throw new JobBusinessException(JobBusinessException.ReasonType.BackupSelectionItemsFromMultipleSQLInstances);
                }
            }
        }

        internal override SOAP.JobConfig ToSoapObject()
        {
            JobConfig jobConfig = base.ToSoapObject();
            // The SOAP type comes from the enum value of the wrapped JobType.
            jobConfig.Type = this.JobType.JobTypeName;

            //// Add the SQL source
            if (jobConfig.sources == null)
            {
                var jobSources = new System.Collections.Generic.List<SOAP.JobSource>();
                // SqlServer2012 uses SqlVss, and any other type uses SQL2005.
                var soapJobSource = this.JobType == JobType.SqlServer2012 ? TalviVel.Shared.Constants.DataSourceType.SqlVss : TalviVel.Shared.Constants.DataSourceType.SQL2005;
                jobSources.Add(new SOAP.JobSource(soapJobSource));
                jobConfig.sources = jobSources.ToArray();
            }

            foreach (SOAP.JobSource jobSource in jobConfig.sources)
            {
                // Every source receives the same include and exclude lists and the same
                // credentials.
                jobSource.include = this.includeItemCollection.ToSoapObject();
                jobSource.exclude = this.excludeItemCollection.ToSoapObject();

                //// Set Credentials
                if (this.Credentials == null || string.IsNullOrEmpty(this.Credentials.Username))
                {
                    // The credentials need a non-empty username. The check sits inside the loop,
                    // so it runs only when there is at least one source.
                    throw new JobBusinessException(JobBusinessException.ReasonType.CredentialsMissing);
                }

                // A single credential entry is sent, replacing any the source already had.
                jobSource.credentials = new[] { this.Credentials.ToSoapObject() };

                //  Set Top Level Container
                if (this.includeItemCollection.Count > 0)
                {
                    // Only the first include item decides the top-level container, and only when
                    // it is a NormalBackupSelectionItem. Otherwise topLevelContainer keeps
                    // whatever the base config held.
                    NormalBackupSelectionItem selectedItem = this.includeItemCollection[0] as NormalBackupSelectionItem;
                    if (selectedItem != null)
                    {
                        // TopLevelContainer is the start location, or the internal name when no start location is set
                        jobSource.topLevelContainer = new ObjectSpec() { name = string.IsNullOrEmpty(selectedItem.StartLocation) ? selectedItem.InternalName : selectedItem.StartLocation };
                    }
                }
            }

            return jobConfig;
        }
        #endregion

    }
}
