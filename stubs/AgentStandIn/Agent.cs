// Stand-in for the backup agent: the operations it answers and the state they work on (see Program.cs).
namespace TalviVel.AgentStandIn
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    using TalviVel.Shared;
    using TalviVel.Shared.AgentAPI.SOAP;
    using TalviVel.Shared.Constants;
    using LiveFeatures = TalviVel.Shared.AgentAPI.SOAP.LiveFeatures;

    /// <summary>
    /// The agent's state as the seed file gives it; the element names are those of the fields.
    /// </summary>
    [XmlRoot("AgentStandIn")]
    public class Seed
    {
        public uint apiVersion;
        public SystemInfo systemInfo;
        public AgentConfiguration agentConfiguration;

        /// <summary>
        /// Live feature (field) and its status (value), as LiveFeatures and LiveFeatureStatus name them.
        /// </summary>
        [XmlArrayItem("feature")]
        public List<Pair> liveFeatures = new List<Pair>();

        /// <summary>
        /// Feature option (field) and one of its values (value); a feature may stand more than once.
        /// </summary>
        [XmlArrayItem("feature")]
        public List<Pair> featureOptions = new List<Pair>();

        [XmlElement("credentials")]
        public List<SeedCredentials> credentials = new List<SeedCredentials>();

        [XmlElement("job")]
        public List<SeedJob> jobs = new List<SeedJob>();

        [XmlElement("vault")]
        public List<SeedVault> vaults = new List<SeedVault>();

        /// <summary>
        /// What BrowseObjects finds, by data source and location.
        /// </summary>
        [XmlElement("browse")]
        public List<SeedFolder<ObjectEntryInfo>> browse = new List<SeedFolder<ObjectEntryInfo>>();

        [XmlElement("liveObjects")]
        public List<SeedLiveObjects> liveObjects = new List<SeedLiveObjects>();
    }

    /// <summary>
    /// Credentials the agent accepts for a data source.
    /// </summary>
    public class SeedCredentials : Credentials
    {
        [XmlAttribute]
        public string dataSource;
    }

    public class SeedJob
    {
        public JobConfig config;

        [XmlElement("safeset")]
        public List<SeedSafeset> safesets = new List<SeedSafeset>();

        /// <summary>
        /// The job's catalog, by location; each entry names its safeset.
        /// </summary>
        [XmlElement("catalog")]
        public List<SeedFolder<SafesetEntryInfo>> catalog = new List<SeedFolder<SafesetEntryInfo>>();

        /// <summary>
        /// The system state subsystems the job's catalogs list.
        /// </summary>
        [XmlElement("systemState")]
        public List<string> systemState = new List<string>();

        public JobInfo Info
        {
            get
            {
                return new JobInfo { jobId = this.config.jobId, name = this.config.name, description = this.config.description, type = this.config.Type, computerName = this.config.computerName, vaultComputerId = this.config.vaultComputerId, nativeJob = this.config.nativeJob };
            }
        }
    }

    public class SeedSafeset
    {
        [XmlAttribute]
        public uint id;

        /// <summary>
        /// Whether the safeset's catalog is on the agent; downloading it sets this.
        /// </summary>
        [XmlAttribute]
        public bool catalog;

        /// <summary>
        /// The safeset's backup time, status and encryption; its id is the attribute's.
        /// </summary>
        public SafesetInfo info;

        public SafesetInfo Info
        {
            get
            {
                SafesetInfo info = this.info ?? new SafesetInfo();
                return new SafesetInfo { id = this.id, backupTime = info.backupTime, encrypted = info.encrypted, status = info.status };
            }
        }
    }

    public class SeedFolder<T>
    {
        [XmlAttribute]
        public string dataSource;

        [XmlAttribute]
        public string location = string.Empty;

        /// <summary>
        /// The vSphere restore mode (VM, VMDK) the folder is browsed in; none for every mode.
        /// </summary>
        [XmlAttribute]
        public string mode;

        [XmlElement("entry")]
        public List<T> entries = new List<T>();
    }

    public class SeedVault
    {
        public VaultSettings settings;

        [XmlArrayItem("feature")]
        public Pair[] features;

        [XmlElement("computer")]
        public List<SeedComputer> computers = new List<SeedComputer>();
    }

    /// <summary>
    /// A computer whose jobs the vault holds.
    /// </summary>
    public class SeedComputer
    {
        public VaultComputer computer;

        [XmlElement("job")]
        public List<SeedJob> jobs = new List<SeedJob>();
    }

    /// <summary>
    /// The objects a live-object query finds; query options select the objects whose attributes hold them.
    /// </summary>
    public class SeedLiveObjects
    {
        [XmlAttribute]
        public string dataSource;

        [XmlAttribute]
        public string query;

        [XmlElement("object")]
        public List<DataSourceLiveObject> objects = new List<DataSourceLiveObject>();
    }

    /// <summary>
    /// The operations the jobs call, with the signatures of Ibuagent_management, answered from the seeded state.
    /// </summary>
    public class Agent
    {
        /// <summary>
        /// The progress reports a process makes before it finishes.
        /// </summary>
        private const int Steps = 3;

        private readonly Seed seed;
        private readonly Dictionary<int, RunningProcess> processes = new Dictionary<int, RunningProcess>();

        public Agent(Seed seed)
        {
            this.seed = seed;
        }

        public Result APIVersion(string component, uint clientVersion, out uint version)
        {
            version = this.seed.apiVersion;
            return component == "BAMS" ? Ok() : Error(AgentStatusCodes.Errors.InvalidParameters);
        }

        public Result getSystemInfo(out SystemInfo systemInfo)
        {
            systemInfo = this.seed.systemInfo;
            return Ok();
        }

        public LoadAgentConfigurationResponse LoadAgentConfiguration()
        {
            return new LoadAgentConfigurationResponse { Result = Ok(), AgentConfiguration = this.seed.agentConfiguration };
        }

        public Result GetLiveFeatures(LiveFeaturesRequest request, out LiveFeatures liveFeatures)
        {
            IEnumerable<string> features = request.features ?? this.seed.liveFeatures.Select(f => f.field);
            liveFeatures = new LiveFeatures
            {
                namedProperties = features.Select(name => new NamedList
                {
                    field = name,
                    values = new[] { this.seed.liveFeatures.Where(f => f.field == name).Select(f => f.value).FirstOrDefault() ?? LiveFeatureStatus.NotSupported.ToString() }
                }).ToArray()
            };
            return Ok();
        }

        public Result getFeatureOptions(string featureName, out string[] featureOptions)
        {
            featureOptions = this.seed.featureOptions.Where(f => f.field == featureName).Select(f => f.value).ToArray();
            return featureOptions.Length == 0 ? Error(ErrorType.ERR_FEATURE_NOT_FOUND) : Ok();
        }

        /// <summary>
        /// Accepts the credentials seeded for the data source with the same user and domain (in any case) and password.
        /// </summary>
        public Result VerifyDataSourceCredentials(string dataSource, Credentials credentials, Pair[] parameters)
        {
            List<SeedCredentials> known = this.seed.credentials.Where(c => c.dataSource == dataSource).ToList();
            if (known.Count == 0)
            {
                return Error(AgentStatusCodes.Errors.VerifyCredentialsConsumerUnsupported);
            }

            bool valid = known.Any(c => Same(c.username, credentials.username) && Same(c.domain, credentials.domain) && (c.password ?? string.Empty) == (credentials.password ?? string.Empty));
            return valid ? Ok() : Error(AgentStatusCodes.Errors.VerifyCredentialsInvalidCredentials);
        }

        /// <summary>
        /// The agent's jobs; with a vault computer id, only the jobs backed up to it.
        /// </summary>
        public Result loadJobList(string vaultComputerId, out JobInfo[] jobs)
        {
            jobs = this.seed.jobs.Where(j => string.IsNullOrEmpty(vaultComputerId) || Same(j.config.vaultComputerId, vaultComputerId)).Select(j => j.Info).ToArray();
            return Ok();
        }

        public LoadJobConfigurationResponse LoadJobConfiguration(string jobId, bool loadSchedule)
        {
            SeedJob job = this.FindJob(jobId);
            return new LoadJobConfigurationResponse { Result = job == null ? JobNotFound() : Ok(), JobConfig = job == null ? null : job.config };
        }

        public Result loadSafesetList(string jobId, out SafesetInfo[] safesets)
        {
            SeedJob job = this.FindJob(jobId);
            safesets = job == null ? null : job.safesets.Select(s => s.Info).ToArray();
            return job == null ? JobNotFound() : Ok();
        }

        /// <summary>
        /// Starts the operation on the job as a new process; every safeset the restore options name must be the job's,
        /// every object they include must have a type, and a share's idle time is 2 to 180 minutes.
        /// </summary>
        public StartJobResponse StartJob(string jobId, string operation, JobStartParameters parameters)
        {
            SeedJob job = this.FindJob(jobId);
            JobOperationTypes type;
            if (job == null)
            {
                return new StartJobResponse { Result = JobNotFound() };
            }

            if (!Enum.TryParse(operation, out type))
            {
                return new StartJobResponse { Result = Error(AgentStatusCodes.Errors.InvalidParameters) };
            }

            RestoreOptions[] restores = (parameters == null ? null : parameters.restore) ?? new RestoreOptions[0];
            SeedSafeset[] safesets = restores.Select(r => FindSafeset(job, r.SafesetId)).ToArray();
            if (safesets.Contains(null))
            {
                return new StartJobResponse { Result = Error(AgentStatusCodes.Errors.GENERAL_RECORD_NOT_FOUND) };
            }

            IEnumerable<ObjectSpec> specs = restores.SelectMany(r => r.dataSources ?? new JobSource[0]).SelectMany(d => d.include ?? new ObjectSelector[0]).SelectMany(i => i.specs ?? new ObjectSpec[0]);
            if (specs.Any(spec => spec.type == ObjectType.Undefined.ToString()) || (type == JobOperationTypes.Share && restores.Any(r => r.MountTimeout < 2 || r.MountTimeout > 180)))
            {
                return new StartJobResponse { Result = Error(AgentStatusCodes.Errors.InvalidParameters) };
            }

            string command = type == JobOperationTypes.Share ? "MOUNT" : type == JobOperationTypes.Synch ? "SYNC" : type.ToString().ToUpperInvariant() == "BACKUP" ? "BACKUP" : "RESTORE";
            string sharePath = command == "MOUNT" ? string.Format(@"\\{0}\{1}-{2}", this.seed.systemInfo.systemName, job.config.name, safesets.Select(s => s.id).FirstOrDefault()) : null;
            return new StartJobResponse { Result = Ok(), ProcessId = this.Start(job, command, sharePath, null) };
        }

        /// <summary>
        /// The running processes; with a job id, only that job's.
        /// </summary>
        public Result loadProcesses(string jobId, out Process[] processes)
        {
            processes = null;
            if (!string.IsNullOrEmpty(jobId) && this.FindJob(jobId) == null)
            {
                return JobNotFound();
            }

            processes = this.processes.Values.Select(p => p.Process).Where(p => p.progress.alive && (string.IsNullOrEmpty(jobId) || p.jobId == jobId)).ToArray();
            return Ok();
        }

        /// <summary>
        /// Each call moves the process one step on: launched, active, finished; a share stays mounted until it is stopped.
        /// </summary>
        public Result loadProgress(int processId, out Progress progress)
        {
            RunningProcess process;
            progress = null;
            if (!this.processes.TryGetValue(processId, out process))
            {
                return Error(AgentStatusCodes.Errors.GENERAL_RECORD_NOT_FOUND);
            }

            process.Advance();
            progress = process.Process.progress;
            return Ok();
        }

        public Result stopProcess(int processId, bool terminate)
        {
            RunningProcess process;
            if (!this.processes.TryGetValue(processId, out process))
            {
                return Error(AgentStatusCodes.Errors.GENERAL_RECORD_NOT_FOUND);
            }

            process.Finish(terminate ? "Terminated" : "Stopped");
            return Ok();
        }

        /// <summary>
        /// Starts downloading the catalogs; the value given back is the id of the download process, which the callers poll.
        /// </summary>
        public Result restoreCatalogFiles(string jobId, RestoreCatalogInfo restoreCatalogInfo, out int safesetsDownloaded)
        {
            return this.downloadCatalogs(jobId, restoreCatalogInfo.safesetIds, out safesetsDownloaded);
        }

        public Result downloadCatalogs(string jobId, uint[] safesetIds, out int safesetsDownloaded)
        {
            SeedJob job = this.FindJob(jobId);
            safesetsDownloaded = 0;
            if (job == null)
            {
                return JobNotFound();
            }

            List<SeedSafeset> safesets = (safesetIds ?? new uint[0]).Select(id => FindSafeset(job, id)).ToList();
            if (safesets.Count == 0 || safesets.Contains(null))
            {
                return Error(AgentStatusCodes.Errors.GENERAL_RECORD_NOT_FOUND);
            }

            safesetsDownloaded = this.Start(job, "RESTORE", null, () => safesets.ForEach(s => s.catalog = true));
            return Ok();
        }

        public BrowseObjectsResponse BrowseObjects(ObjectBrowseInfo browseInfo, string dataSource)
        {
            SeedFolder<ObjectEntryInfo> folder = this.seed.browse.FirstOrDefault(f => f.dataSource == dataSource && f.location == Location(browseInfo));
            var response = new BrowseObjectsResponse { Result = folder == null ? Error(AgentStatusCodes.Errors.GENERAL_RECORD_NOT_FOUND) : Ok() };
            if (folder != null)
            {
                response.Entries = this.Page(folder.entries, browseInfo, out response.BrowsePosition);
            }

            return response;
        }

        /// <summary>
        /// Browses the catalogs of the given safesets of the job, which must have been downloaded.
        /// </summary>
        public BrowseSafesetCatalogResponse BrowseSafesetCatalog(ObjectBrowseInfo browseInfo, string jobId, uint[] safesetIds)
        {
            SeedJob job = this.FindJob(jobId);
            if (job == null)
            {
                return new BrowseSafesetCatalogResponse { Result = JobNotFound() };
            }

            List<SeedSafeset> safesets = (safesetIds ?? new uint[0]).Select(id => FindSafeset(job, id)).ToList();
            if (!safesets.Contains(null) && safesets.Any(s => !s.catalog))
            {
                return new BrowseSafesetCatalogResponse { Result = Error(AgentStatusCodes.Errors.CatalogNotFound) };
            }

            // A folder given for the request's vSphere restore mode comes before one for every mode.
            SeedFolder<SafesetEntryInfo> folder = job.catalog.Where(f => f.location == Location(browseInfo) && (f.mode == null || f.mode == browseInfo.VSphereJobRestoreMode))
                .OrderBy(f => f.mode == null).FirstOrDefault();
            if (safesets.Contains(null) || folder == null)
            {
                return new BrowseSafesetCatalogResponse { Result = Error(AgentStatusCodes.Errors.GENERAL_RECORD_NOT_FOUND) };
            }

            var response = new BrowseSafesetCatalogResponse { Result = Ok() };
            response.Entries = this.Page(folder.entries.Where(e => safesets.Any(s => s.id == e.safesetId)), browseInfo, out response.BrowsePosition);
            return response;
        }

        /// <summary>
        /// The system state subsystems in the catalog of a safeset of the job, which must have been downloaded.
        /// </summary>
        public Result getCatalogSystemStateInfo(string jobId, uint safesetId, out string[] entries)
        {
            SeedJob job = this.FindJob(jobId);
            SeedSafeset safeset = job == null ? null : FindSafeset(job, safesetId);
            entries = safeset != null && safeset.catalog ? job.systemState.ToArray() : null;
            return job == null ? JobNotFound() : safeset == null ? Error(AgentStatusCodes.Errors.GENERAL_RECORD_NOT_FOUND) : entries == null ? Error(AgentStatusCodes.Errors.CatalogNotFound) : Ok();
        }

        public Result getDataSourceLiveObjects(string dataSource, string query, Pair[] queryOptions, Credentials credentials, out DataSourceLiveObject[] liveObjects)
        {
            SeedLiveObjects found = this.seed.liveObjects.FirstOrDefault(l => l.dataSource == dataSource && l.query == query);
            liveObjects = found == null ? null : found.objects
                .Where(o => (queryOptions ?? new Pair[0]).All(q => (o.attributes ?? new Pair[0]).Any(a => a.field == q.field && a.value == q.value))).ToArray();
            return found == null ? Error(AgentStatusCodes.Errors.InvalidParameters) : Ok();
        }

        public Result loadVaults(out VaultSettings[] vaults)
        {
            vaults = this.seed.vaults.Select(v => v.settings).ToArray();
            return Ok();
        }

        public Result vaultSupportedFeatures(string vaultComputerId, out Pair[] features)
        {
            SeedVault vault = this.FindVault(vaultComputerId);
            features = vault == null ? null : vault.features ?? new Pair[0];
            return vault == null ? Error(AgentStatusCodes.Errors.GENERAL_RECORD_NOT_FOUND) : Ok();
        }

        public Result loadComputersForVault(VaultSettings vaultSettings, out VaultComputer[] computers)
        {
            SeedVault vault = this.FindVault(vaultSettings.vaultComputerId);
            computers = vault == null ? null : vault.computers.Select(c => c.computer).ToArray();
            return vault == null ? Error(AgentStatusCodes.Errors.GENERAL_RECORD_NOT_FOUND) : Ok();
        }

        public Result loadJobsForComputer(string vaultComputerId, VaultComputer computer, out JobInfo[] jobs)
        {
            SeedComputer found = this.FindComputer(vaultComputerId, computer);
            jobs = found == null ? null : found.jobs.Select(j => j.Info).ToArray();
            return found == null ? Error(AgentStatusCodes.Errors.GENERAL_RECORD_NOT_FOUND) : Ok();
        }

        /// <summary>
        /// Copies the named job of the vault computer to this agent, replacing a job with the same id.
        /// </summary>
        public Result downloadJobForComputer(string vaultComputerId, VaultComputer computer, string jobName)
        {
            SeedComputer found = this.FindComputer(vaultComputerId, computer);
            SeedJob job = found == null ? null : found.jobs.FirstOrDefault(j => j.config.name == jobName);
            if (job == null)
            {
                return JobNotFound();
            }

            this.seed.jobs.RemoveAll(j => j.config.jobId == job.config.jobId);
            this.seed.jobs.Add(job);
            return Ok();
        }

        private static Result Ok()
        {
            return new Result(0);
        }

        private static Result Error(AgentStatusCodes.Errors error)
        {
            return new Result((int)error);
        }

        private static Result JobNotFound()
        {
            return Error(AgentStatusCodes.Errors.ERR_JOB_NOT_FOUND);
        }

        private static bool Same(string a, string b)
        {
            return string.Equals(a ?? string.Empty, b ?? string.Empty, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The job's safeset with the id; 0 and uint.MaxValue (-1) name the latest.
        /// </summary>
        private static SeedSafeset FindSafeset(SeedJob job, uint id)
        {
            return id == 0 || id == uint.MaxValue ? job.safesets.OrderBy(s => s.id).LastOrDefault() : job.safesets.FirstOrDefault(s => s.id == id);
        }

        private static string Location(ObjectBrowseInfo browseInfo)
        {
            ObjectSelector selector = browseInfo.filters == null ? null : browseInfo.filters.FirstOrDefault();
            return selector == null ? string.Empty : selector.startLocation ?? string.Empty;
        }

        /// <summary>
        /// The page (from 1) of pageSize entries that the request asks for, with the agent's separator; a page size of 0
        /// gives all.
        /// </summary>
        private T[] Page<T>(IEnumerable<T> entries, ObjectBrowseInfo browseInfo, out BrowsePosition position)
        {
            List<T> all = entries.ToList();
            int size = browseInfo.pageSize == 0 ? all.Count : (int)browseInfo.pageSize;
            int skip = ((int)Math.Max(browseInfo.page, 1) - 1) * size;
            position = new BrowsePosition { more = skip + size < all.Count, separator = this.Separator };
            return all.Skip(skip).Take(size).ToArray();
        }

        /// <summary>
        /// The separator of the agent's paths: a backslash on Windows, else a slash.
        /// </summary>
        private string Separator
        {
            get { return (this.seed.systemInfo.osType ?? string.Empty).StartsWith("Windows", StringComparison.OrdinalIgnoreCase) ? "\\" : "/"; }
        }

        private SeedJob FindJob(string jobId)
        {
            return this.seed.jobs.FirstOrDefault(j => j.config.jobId == jobId);
        }

        private SeedVault FindVault(string vaultComputerId)
        {
            return this.seed.vaults.FirstOrDefault(v => Same(v.settings.vaultComputerId, vaultComputerId));
        }

        private SeedComputer FindComputer(string vaultComputerId, VaultComputer computer)
        {
            SeedVault vault = this.FindVault(vaultComputerId);
            return vault == null || computer == null ? null : vault.computers.FirstOrDefault(c => c.computer.computerId == computer.computerId);
        }

        private int Start(SeedJob job, string command, string sharePath, Action completed)
        {
            int processId = this.processes.Count + 1;
            this.processes.Add(processId, new RunningProcess
            {
                SharePath = sharePath,
                Completed = completed,
                Process = new Process
                {
                    processId = processId,
                    jobId = job.config.jobId,
                    jobName = job.config.name,
                    command = command,
                    registered = DateTime.Now.ToString("s"),
                    progress = new Progress { alive = true, status = "LAUNCH", statusMessage = command + " launched" }
                }
            });
            return processId;
        }

        private class RunningProcess
        {
            private int step;

            public Process Process;
            public string SharePath;
            public Action Completed;

            public void Advance()
            {
                Progress progress = this.Process.progress;
                if (!progress.alive)
                {
                    return;
                }

                this.step++;
                if (this.SharePath != null)
                {
                    progress.status = "ACTIVE";
                    progress.SharePath = this.SharePath;
                    progress.statusMessage = "Mounted at " + this.SharePath;
                }
                else if (this.step < Steps)
                {
                    progress.status = "ACTIVE";
                    progress.totalObjects = this.step;
                    progress.statusMessage = string.Format("{0}: {1} of {2}", this.Process.command, this.step, Steps);
                }
                else
                {
                    progress.totalObjects = this.step;
                    this.Finish("Completed");
                    if (this.Completed != null)
                    {
                        this.Completed();
                    }
                }
            }

            public void Finish(string message)
            {
                this.Process.progress.alive = false;
                this.Process.progress.status = "FINISHED";
                this.Process.progress.statusMessage = message;
            }
        }
    }
}
