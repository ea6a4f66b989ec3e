/*
 * Extends IAgent with operations kept off the public agent surface. These cover saving
 * configuration, starting backup, restore and sync runs, and stopping or terminating processes.
 * They also cover vault management, browsing objects and catalogs through node factories the
 * caller supplies, raw log pages and log file lists, and operator actions on running processes.
 * The aliases bind AgentConfiguration, JobInfo, JobType, OperatorAction, Process and BackupOptions
 * to the UI business types and LiveFeatures to the SOAP type.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Browsing.SQL;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Log;
using TalviVel.UI.Shared.Business.Processes;
using TalviVel.UI.Shared.Business.Vaults;
using AgentConfiguration = TalviVel.UI.Shared.Business.Agents.Configuration.AgentConfiguration;
using JobInfo = TalviVel.UI.Shared.Business.Jobs.JobInfo;
using JobType = TalviVel.UI.Shared.Business.Jobs.JobType;
using LiveFeatures = TalviVel.Shared.AgentAPI.SOAP.LiveFeatures;
using OperatorAction = TalviVel.UI.Shared.Business.Processes.OperatorAction;
using Process = TalviVel.UI.Shared.Business.Processes.Process;
using BackupOptions = TalviVel.UI.Shared.Business.Jobs.BackupOptions;

namespace TalviVel.UI.Shared.Business.Agents
{
    public interface IAgentInternal : IAgent
    {
        /// <summary>
        /// agentResponse is out, so it is assigned on every normal return.
        /// </summary>
        void SaveAgentConfiguration(AgentConfiguration agentConfiguration, out AlertStatus agentResponse);

        void TestEmailConfiguration(NotificationOptions notificationOptions);

        /// <summary>
        /// StopRunningProcess returns a bool, while TerminateRunningProcess returns nothing. Both
        /// take the Process object rather than an id.
        /// </summary>
        bool StopRunningProcess(Process process);

        void TerminateRunningProcess(Process process);

        /// <summary>
        /// StartBackup, StartRestore and StartSynch each return an int. StartRestore accepts any
        /// number of restore option objects through params.
        /// </summary>
        int StartBackup(JobReference jobReference, BackupOptions backupOptions);

        int StartRestore(JobReference jobReference, params AbstractRestoreOptions[] restoreOptionsArray);

        int StartSynch(JobReference jobReference);

        ReadOnlyCollection<Safeset> LoadSafesets(JobReference jobReference);

        void SaveVault(Vault vault);

        void DeleteVault(Vault vault);

        void TestVault(Vault vault);

        void RegisterToVault(Vault vault);

        /// <summary>
        /// These three step from vault to computer to job: computers for a vault, job infos for a
        /// computer, then download of one job by name and id.
        /// </summary>
        ReadOnlyCollection<Computer> LoadComputersForVault(Vault vault);

        ReadOnlyCollection<JobInfo> LoadJobInfoListForComputerFromVault(Computer computer);

        void DownloadJobForComputerFromVault(Computer computer, string jobName, string jobId);

        string GetAgentSystemName();

        bool JobTypeSupported(JobType jobType);

        void VerifyCredentials(PluginOptions pluginConfiguration);

        /// <summary>
        /// Browse calls take a request and a caller-supplied node factory, so the caller chooses
        /// the node type produced. The BrowseAll variants take the same arguments.
        /// </summary>
        ICollection<INode> BrowseObjects(IObjectBrowseRequest browseRequest, INodeFactory nodeFactory);

        ICollection<INode> BrowseAllObjects(IObjectBrowseRequest browseRequest, INodeFactory nodeFactory);

        ICollection<INode> BrowseCatalog(ICatalogBrowseRequest browseRequest, ICatalogNodeFactory nodeFactory);

        ICollection<INode> BrowseAllCatalog(ICatalogBrowseRequest browseRequest, ICatalogNodeFactory nodeFactory);

        ReadOnlyCollection<string> GetCatalogSystemStateInfo(JobReference jobId, uint safesetId);

        string GetSubsystemState(string subsystem);

        string GetFileSystemSeparator();

        DataSourceType GetAlternateSafesetLocationSupportedDataSourceType();

        ICollection<INode> LoadSQLVSSRootNodes(ISQLNodeFactory nodeFactory);

        string[] GetFeatureOptions(string featureName);

        LiveFeatures GetLiveFeatures(LiveFeaturesRequest request);

        /// <summary>
        /// The boolean Can properties sit alongside the credential verification, log path and email
        /// test calls.
        /// </summary>
        bool CanVerifyCredentials { get; }

        bool CanRetrievePathForLogFile { get; }

        bool CanTestEmailConfiguration { get; }

        bool CanGetLogPaths { get; }

        LogPage GetLogPage(string logName, LogBrowseInfo logBrowseInfo);

        /// <summary>
        /// This GetLogPage overload adds a job id to the log name and browse info.
        /// </summary>
        LogPage GetLogPage(string jobId, string logName, LogBrowseInfo logBrowseInfo);

        FilteredLogPage GetFilteredLogPage(string jobid, string logName, FilteredLogBrowseInfo browserInfo);

        /// <summary>
        /// Log file list and log path calls come in agent and job forms; the job forms add a job
        /// id.
        /// </summary>
        ReadOnlyCollection<FileInfo> LoadAgentLogFileList(string logType);

        string GetAgentLogPath();

        ReadOnlyCollection<FileInfo> LoadJobLogFileList(string logType, string jobId);

        string GetJobLogPath(string jobId);

        ReadOnlyCollection<JobTypeInfo> LoadJobTypeInfos();

        /// <summary>
        /// Setting an action needs the process id, a request id and the action text, while reading
        /// one needs only the process id.
        /// </summary>
        void SetOperatorAction(int processId, uint requestId, string action);

        OperatorAction GetOperatorAction(int processId);

        /// <summary>
        /// Mirrors similarly named IAgentFeatures members. There, the wildcard flag is spelled
        /// SupportsSQLDatabaseWildcardsSelection.
        /// </summary>
        bool SupportConsistentSignatures { get; }

        bool SupportSQLDatabaseWildcardsSelection { get; }
    }
}
