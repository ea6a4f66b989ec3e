/*
 * Returns lists of AgentInfoDto through a set of Execute overloads that all forward to a
 * seven-argument Execute, whose slots are company ids, user id, agent id, agent type, agent
 * statuses, deletion statuses and verbosity. The filter-based overloads choose which slot receives
 * a single Guid, while the company-list overloads split their input into batches and join the
 * results. Two private helpers build lowercase composite keys, one from a CompanyAgentUpgrade and
 * one from an AgentRecord, so the two can be matched. AgentRecord is a flat row of agent data with
 * one lookup property for each of the 22 names in featuresToLoad. Instance state is limited to the
 * database factory given at construction and that fixed name list.
 */
namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using TalviVel.Shared.Constants;
    using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
    using TalviVel.UI.Shared.DataAccess.Linq;
    using TalviVel.UI.Shared.Utility;

    #endregion

    public partial class LoadAgentInfosCommand : ILoadAgentInfosCommand
    {
        #region Constants

        private const string StandardKitTypeName = "Standard";

        /// <summary>
        /// Most company ids sent in one forwarded call. Both list-taking overloads slice their
        /// input into chunks of this size and issue one call per chunk.
        /// </summary>
        private const int CompanyIdsPerCall = 500;

        #endregion

        #region Fields

        /// <summary>
        /// The database factory.
        /// </summary>
        private readonly IDatabaseFactory databaseFactory;

        /// <summary>
        /// The list of features supported by this class. It is not the complete list of features in the Feature table, which is very large.
        /// </summary>
        private readonly List<string> featuresToLoad = new List<string>
                                                      {
                                                          FeatureType.AgenttimeZone.ToString(), 
                                                          FeatureType.AgentCrossUncSearch.ToString(), 
                                                          FeatureType.AutomaticUpgrades.ToString(), 
                                                          FeatureType.ReportsJobStatus.ToString(), 
                                                          FeatureType.VmwareSupportVmGranularRestore.ToString(), 
                                                          FeatureType.VmwareSupportVmdkRestore.ToString(), 
                                                          FeatureType.VmwareIntegratedVcenterManagement.ToString(), 
                                                          FeatureType.VmwareAppAwareBackup.ToString(), 
                                                          FeatureType.VmwareRapidVmRecovery.ToString(),
                                                          FeatureType.VmBackupVerification.ToString(),
                                                          FeatureType.JobRetry.ToString(), 
                                                          FeatureType.OracleArchiveLogsMaintenance.ToString(), 
                                                          FeatureType.ExposeLogOption.ToString(), 
                                                          FeatureType.AccessControls.ToString(),
                                                          FeatureType.LinuxBareMetalRestore.ToString(),
                                                          FeatureType.DefaultEncryptionPassword.ToString(),
                                                          FeatureType.BackupEntireMachine.ToString(),
                                                          FeatureType.HyperVGranularRestore.ToString(),
                                                          FeatureType.HyperVAppAwareness.ToString(),
                                                          FeatureType.HyperVRapidVmRecovery.ToString(),
                                                          FeatureType.SimplifiedScheduler.ToString(),
                                                          FeatureType.RansomWareDetection.ToString()
                                                      };

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadAgentInfosCommand"/> class.
        /// </summary>
        /// <param name="databaseFactory">
        /// The database factory.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Throws this exception if databaseFactory is null.
        /// </exception>
        public LoadAgentInfosCommand(IDatabaseFactory databaseFactory)
        {
            // Rejecting null here means every instance holds a factory, so no other member has to
            // check the field.
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The execute.
        /// </summary>
        /// <param name="filter">
        /// The filter.
        /// </param>
        /// <param name="id">
        /// The identifier.
        /// </param>
        /// <returns>
        /// The agent list.
        /// </returns>
        public virtual List<AgentInfoDto> Execute(AgentInfoFilter filter, Guid id)
        {
            // Passes false, so deleted agents are left out and the deletion filter reaches the
            // forwarded call as null.
            return this.Execute(filter, id, false);
        }

        /// <summary>
        /// The execute.
        /// </summary>
        /// <param name="filter">
        /// The filter.
        /// </param>
        /// <param name="id">
        /// The identifier.
        /// </param>
        /// <param name="includeDeleted">
        /// Determines whether deleted agents are returned.
        /// </param>
        /// <returns>
        /// The agent list.
        /// </returns>
        /// <exception cref="ArgumentException">
        /// Throws if the parameter supplied is not supported.
        /// </exception>
        public virtual List<AgentInfoDto> Execute(AgentInfoFilter filter, Guid id, bool includeDeleted)
        {
            // Stays null unless deleted agents are requested. The null is passed on as is, so the
            // seven-argument Execute decides what a missing deletion filter means.
            List<AgentDeletionStatusFilter> deletionStatuses = null;
            if (includeDeleted)
            {
                // Listing both states asks for deleted and non-deleted agents together, not
                // deleted agents alone.
                deletionStatuses = new List<AgentDeletionStatusFilter> { AgentDeletionStatusFilter.NotDeleted, AgentDeletionStatusFilter.Deleted };
            }
            
            // The filter only decides which slot gets id: the first slot as a one-item company
            // list, the second as a user id, or the third as an agent id. Agent type and status
            // filters stay null in every branch.
            switch (filter)
            {
                case AgentInfoFilter.Company:
                    return
                        this.Execute(
                            new List<Guid> { id }, 
                            null, 
                            null, 
                            null, 
                            null, 
                            deletionStatuses, 
                            AgentListVerbosity.Normal);
                case AgentInfoFilter.User:
                    return
                        this.Execute(
                            null, 
                            id, 
                            null, 
                            null, 
                            null, 
                            deletionStatuses, 
                            AgentListVerbosity.Normal);
                // A single-agent lookup is the only branch that asks for WithCompanyName
                // verbosity; the company and user branches use Normal.
                case AgentInfoFilter.Agent:
                    return
                        this.Execute(
                            null, 
                            null, 
                            id, 
                            null, 
                            null, 
                            deletionStatuses, 
                            AgentListVerbosity.WithCompanyName);
                default:
                    // Any other value lands here, including a number cast to AgentInfoFilter that
                    // matches no named member.
                    throw new ArgumentException("Unsupported filter parameter value");
            }
        }

        /// <summary>
        /// The execute.
        /// </summary>
        /// <param name="companyIds">
        /// The private Company Ids.
        /// </param>
        /// <returns>
        /// The agent list.
        /// </returns>
        public List<AgentInfoDto> Execute(List<Guid> companyIds)
        {
            // Each batch's results are appended in batch order, so agents follow the order of
            // companyIds. An empty list skips the loop and returns an empty list without any
            // forwarded call.
            var list = new List<AgentInfoDto>();

            // skip advances by the batch size. With 1,050 ids it takes the values 0, 500 and 1000,
            // giving batches of 500, 500 and 50 ids and three forwarded calls.
            for (int skip = 0; skip < companyIds.Count; skip += CompanyIdsPerCall)
            {
                // ids is a deferred LINQ sequence over companyIds, not a copy. It is evaluated
                // only when the called overload enumerates it.
                var ids = companyIds.Skip(skip).Take(CompanyIdsPerCall);
                // Only the company slot and Normal verbosity are set. The user, agent, type,
                // status and deletion arguments are all null, so no deletion filter is applied
                // from here.
                list.AddRange(this.Execute(ids, null, null, null, null, null, AgentListVerbosity.Normal));
            }

            return list;
        }

        /// <summary>
        /// The execute.
        /// </summary>
        /// <param name="userId">
        /// The user identifier.
        /// </param>
        /// <param name="agentTypeString">
        /// The agent Type.
        /// </param>
        /// <returns>
        /// The agent list.
        /// </returns>
        public List<AgentInfoDto> Execute(Guid userId, string agentTypeString)
        {
            // Forwards only the user id and agent type. Statuses and deletion filters stay null
            // and verbosity is Normal.
            return this.Execute(null, userId, null, agentTypeString, null, null, AgentListVerbosity.Normal);
        }

        /// <summary>
        /// The execute.
        /// </summary>
        /// <param name="userId">
        /// The user identifier.
        /// </param>
        /// <param name="agentTypeString">
        /// The agent type string.
        /// </param>
        /// <param name="agentStatuses">
        /// The agent Statuses.
        /// </param>
        /// <param name="deletionStatuses">
        /// Determines whether deleted agents are returned.
        /// </param>
        /// <param name="verbosity">
        /// Determines whether agent Group Info are returned.
        /// </param>
        /// <returns>
        /// The agent list.
        /// </returns>
        public List<AgentInfoDto> Execute(Guid userId, string agentTypeString, List<AgentStatusFilter> agentStatuses, List<AgentDeletionStatusFilter> deletionStatuses, AgentListVerbosity verbosity)
        {
            // Same as the two-argument user overload, but the caller supplies the status filter,
            // deletion filter and verbosity.
            return this.Execute(null, userId, null, agentTypeString, agentStatuses, deletionStatuses, verbosity);
        }
        
        /// <summary>
        /// The execute.
        /// </summary>
        /// <param name="companyIds">
        /// The company Ids.
        /// </param>
        /// <param name="agentTypeString">
        /// The agent Type.
        /// </param>
        /// <param name="agentStatuses">
        /// The agent Statuses.
        /// </param>
        /// <param name="deletionStatuses">
        /// The deletion statuses.
        /// </param>
        /// <param name="verbosity">
        /// The verbosity.
        /// </param>
        /// <returns>
        /// The agent list.
        /// </returns>
        public List<AgentInfoDto> Execute(List<Guid> companyIds, string agentTypeString, List<AgentStatusFilter> agentStatuses, List<AgentDeletionStatusFilter> deletionStatuses, AgentListVerbosity verbosity)
        {
            // Uses the same batching as the single-argument company overload, and an empty
            // companyIds list likewise returns an empty list.
            var list = new List<AgentInfoDto>();

            for (int skip = 0; skip < companyIds.Count; skip += CompanyIdsPerCall)
            {
                var ids = companyIds.Skip(skip).Take(CompanyIdsPerCall);
                // The caller's type, status and deletion filters and verbosity are repeated
                // unchanged for every batch, so each chunk of companies is filtered the same way.
                list.AddRange(this.Execute(ids, null, null, agentTypeString, agentStatuses, deletionStatuses, verbosity));
            }

            return list;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the key.
        /// CompanyId, Os, Architecture, Kit Type
        /// </summary>
        /// <param name="cau">The cau.</param>
        private static string BuildKeyForCompanyAgentUpgrade(CompanyAgentUpgrade cau)
        {
            // Key example: company id C, OS "Windows", architecture "X64" and kit "Standard" give
            // "C_windows_x64_standard". Lowercasing each text part makes keys equal regardless of
            // case. This format must stay in step with
            // BuildKeyForCompanyAgentUpgradeFromAgentRecord, or keys built from the two sides stop
            // matching.
            return string.Format("{0}_{1}_{2}_{3}", cau.CompanyId, cau.OperatingSystem.ToLowerInvariant(), cau.Architecture.ToLowerInvariant(), cau.AgentKitType.ToLowerInvariant());
        }

        /// <summary>
        /// Builds the key by Agent. Used for retrieving a AgentUpgrade ID from Available List
        /// </summary>
        /// <param name="agent">The Agent Record.</param>
        /// <param name="kitType">The Kit Type.</param>
        private static string BuildKeyForCompanyAgentUpgradeFromAgentRecord(AgentRecord agent, string kitType)
        {
            // Fallback used when the agent has no OS super type or its name is null. It becomes
            // "unknown" in the key, so such an agent only matches upgrade entries whose operating
            // system lowercases to "unknown".
            var os = "UNKNOWN";

            // The null-conditional operator covers both a missing OSSuperType object and a null
            // OSSuperType1 value in a single test.
            if (agent.OSSuperType?.OSSuperType1 != null)
            {
                os = agent.OSSuperType.OSSuperType1;
            }

            // Same field order, underscore separator and lowercasing as
            // BuildKeyForCompanyAgentUpgrade. An agent and an upgrade entry with the same company,
            // OS, architecture and kit therefore produce identical strings.
            return string.Format("{0}_{1}_{2}_{3}", agent.CompanyId, os.ToLowerInvariant(), agent.Architecture.ToLowerInvariant(), kitType.ToLowerInvariant());
        }

        /// <summary>
        /// The Agent record is a collection of all the data cross referenced from various LINQ entities so that a single result set comes from the LINQ call.
        /// </summary>
        private class AgentRecord
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="AgentRecord"/> class.
            /// </summary>
            public AgentRecord()
            {
                // Filling all three lists means a new record reports a VaultRegistrationCount of
                // 0, and its feature properties return null instead of failing on a null list.
                // AgentGroups and AgentVaultRegistrations have private setters, so outside code
                // adds to these instances rather than replacing them.
                this.AgentVaultRegistrations = new List<VaultRegistration>();
                this.AgentGroups = new List<AgentGroupAgent>();
                this.FeatureOptions = new List<FeatureOption>();
            }

            public Guid AgentId { get; set; }

            public int AgentSurrogateId { get; set; }

            public string AgentName { get; set; }

            public Guid CompanyId { get; set; }

            public string Description { get; set; }

            public string Type { get; set; }

            public string OSType { get; set; }

            public string OSVersion { get; set; }

            public short OSMajorVersion { get; set; }

            public short OSMinorVersion { get; set; }

            public string AgentVersion { get; set; }

            public AgentPresence AgentPresence { get; set; }

            public int? NumberOfJobs { get; set; }

            public string AgentMode { get; set; }

            public int SuccessfulBackups { get; set; }

            public int? CancelledBackups { get; set; }

            public int MissedBackups { get; set; }

            public int? FailedBackups { get; set; }

            public int SuccessfulDeferredBackups { get; set; }

            public int? BackupWithWarnings { get; set; }

            public int? BackupWithErrors { get; set; }

            public List<FeatureOption> FeatureOptions { get; set; }

            // Features
            public FeatureOption AgentTimeZoneFeature =>
                FeatureOptions.SingleOrDefault(fo => fo.Key == FeatureType.AgenttimeZone.ToString());

            /// <summary>
            /// Like AgentTimeZoneFeature above, each feature property searches FeatureOptions again
            /// on every read. SingleOrDefault returns null when no option has the key and throws
            /// InvalidOperationException when two options share it. FeatureOptions must therefore
            /// hold at most one option per key, and it must not be set to null.
            /// </summary>
            public FeatureOption AgentCrossUncSearchFeature =>
                FeatureOptions.SingleOrDefault(fo => fo.Key == FeatureType.AgentCrossUncSearch.ToString());

            public FeatureOption AutoUpgradeFeature =>
                FeatureOptions.SingleOrDefault(fo => fo.Key == FeatureType.AutomaticUpgrades.ToString());

            public FeatureOption ReportsJobStatusFeature =>
                FeatureOptions.SingleOrDefault(fo => fo.Key == FeatureType.ReportsJobStatus.ToString());

            public FeatureOption VmwareSupportVmGranularRestoreFeature =>
                FeatureOptions.SingleOrDefault(fo => fo.Key == FeatureType.VmwareSupportVmGranularRestore.ToString());

            public FeatureOption VmwareSupportVmdkRestoreFeature =>
                FeatureOptions.SingleOrDefault(fo => fo.Key == FeatureType.VmwareSupportVmdkRestore.ToString());

            public FeatureOption VmwareIntegratedVcenterManagementFeature =>
                FeatureOptions.SingleOrDefault(fo => fo.Key == FeatureType.VmwareIntegratedVcenterManagement.ToString());

            public FeatureOption VmwareAppAwareBackupFeature =>
                FeatureOptions.SingleOrDefault(fo => fo.Key == FeatureType.VmwareAppAwareBackup.ToString());

            public FeatureOption OracleArchiveLogsMaintenanceFeature =>
                FeatureOptions.SingleOrDefault(fo => fo.Key == FeatureType.OracleArchiveLogsMaintenance.ToString());

            public FeatureOption JobRetryFeature =>
                FeatureOptions.SingleOrDefault(fo => fo.Key == FeatureType.JobRetry.ToString());

            public FeatureOption ExposeLogOptionFeature =>
                FeatureOptions.SingleOrDefault(fo => fo.Key == FeatureType.ExposeLogOption.ToString());

            public FeatureOption VmwareRapidVmRecovery =>
                FeatureOptions.SingleOrDefault(fo => fo.Key == FeatureType.VmwareRapidVmRecovery.ToString());

            public FeatureOption VmBackupVerification =>
                FeatureOptions.SingleOrDefault(fo => fo.Key == FeatureType.VmBackupVerification.ToString());

            /// <summary>
            /// The key is compared with the enum name through ordinary string equality, so a
            /// differently cased key in FeatureOptions would not be found.
            /// </summary>
            public FeatureOption AccessControlsFeature =>
                FeatureOptions.SingleOrDefault(fo => fo.Key == FeatureType.AccessControls.ToString());

            public FeatureOption LinuxBareMetalRestoreFeature =>
                FeatureOptions.SingleOrDefault(fo => fo.Key == FeatureType.LinuxBareMetalRestore.ToString());

            public FeatureOption DefaultEncryptionPasswordFeature =>
                FeatureOptions.SingleOrDefault(fo => fo.Key == FeatureType.DefaultEncryptionPassword.ToString());

            public FeatureOption BackupEntireMachineFeature =>
                FeatureOptions.SingleOrDefault(fo => fo.Key == FeatureType.BackupEntireMachine.ToString());

            public FeatureOption HyperVGranularRestore => 
                FeatureOptions.SingleOrDefault(fo => fo.Key == FeatureType.HyperVGranularRestore.ToString());

            public FeatureOption HyperVAppAwareness =>
                FeatureOptions.SingleOrDefault(fo => fo.Key == FeatureType.HyperVAppAwareness.ToString());

            public FeatureOption HyperVRapidVmRecovery =>
                FeatureOptions.SingleOrDefault(fo => fo.Key == FeatureType.HyperVRapidVmRecovery.ToString());

            public FeatureOption SimplifiedSchedulerFeature =>
                FeatureOptions.SingleOrDefault(fo => fo.Key == FeatureType.SimplifiedScheduler.ToString());

            /// <summary>
            /// Last of the 22 feature properties. A name added to featuresToLoad needs a matching
            /// property here to be readable from a record.
            /// </summary>
            public FeatureOption RansomWareDetectionFeature =>
                FeatureOptions.SingleOrDefault(fo => fo.Key == FeatureType.RansomWareDetection.ToString());

            public string SystemName { get; set; }

            public string Architecture { get; set; }

            public AgentPrivateData AgentPrivateData { get; set; }

            public List<AgentGroupAgent> AgentGroups { get; private set; }

            public string Signature { get; set; }

            public DateTime? LastUpdate { get; set; }

            public string Fqdn { get; set; }
            
            public bool IsDeleted { get; set; }

            public bool IsRebootRequired { get; set; }

            public bool IsVaultCertResetNeeded { get; set; }

            public bool IsVSphereCertResetNeeded { get; set; }

            public OSSuperType OSSuperType { get; set; }

            public string CompanyName { get; set; }

            /// <summary>
            /// Nullable, unlike UpgradeAvailable, so an unknown setting can be told apart from an
            /// explicit false.
            /// </summary>
            public bool? IsAutoUpgradeEnabled { get; set; }

            public bool UpgradeAvailable { get; set; }

            public int MajorVersion { get; set; }

            public int MinorVersion { get; set; }

            public int PatchVersion { get; set; }

            public int BuildVersion { get; set; }
            
            public DateTimeOffset LastUpgradeEventTime { get; set; }

            public DateTimeOffset LastAdHocUpgradeTime { get; set; }

            public List<VaultRegistration> AgentVaultRegistrations { get; private set; }

            /// <summary>
            /// Gets or sets the schedule deletion TIME for this agent.
            /// </summary>
            public DateTimeOffset? ScheduledDeletionTime { get; set; }

            public string UpgradeStatus { get; set; }

            public int VaultRegistrationCount
            {
                get
                {
                    // The null checks return 0 if the list is ever null. With the list the
                    // constructor creates, the count is also 0 until registrations are added.
                    return this.AgentVaultRegistrations?.Count ?? 0;
                }
            }

            public bool AdHocUpgradeStarted { get; set; }

            /// <summary>
            /// Nullable, so a missing rate is kept apart from a rate of zero.
            /// </summary>
            public double? HighestSkippedRate { get; set; }

            public DateTime? LastBackupStatusOfHighestSkippedRate { get; set; }
        }

        #endregion
    }
}
