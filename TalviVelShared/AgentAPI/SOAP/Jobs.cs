namespace TalviVel.Shared.AgentAPI.SOAP
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Xml.Serialization;
    using TalviVel.Shared.Constants;

    [Serializable]
    public partial class JobConfig
    {
        public string jobId;
        public string name;
        public string description;
        public string type;
        public string computerName;
        public string vaultComputerId;
        public string signature;
        public string scheduleLoaded;
        public bool nativeJob;
        public bool verifyBackupEnabled;
        [XmlIgnore]
        public bool verifyBackupEnabledSpecified;
        public JobEncryption encryption;
        public JobLogSettings log;
        public JobProcessing processing;
        public JobSource[] sources;
        public ScheduleEntry[] schedule;
        public RansomwareDetectionParameters ransomwareDetectionParameters;
        public CustomObject[] customInfo;
        public bool ApplicationAwareness;
        public bool BypassSatellite;
        public bool DeleteOracleArchiveLogs;
        public bool EnableSqlApplicationAwareness;
        public int NumberOfDaysToKeepArchivedOracleLogs;
        public int NumberOfRetries;
        public int DelayBeforeRetry;
        public string SqlVolumes;

        /// <summary>
        /// The job type, kept in <see cref="type"/>.
        /// </summary>
        [XmlIgnore]
        public JobTypeName Type
        {
            get { return (JobTypeName)Enum.Parse(typeof(JobTypeName), this.type); }
            set { this.type = value.ToString(); }
        }

        /// <summary>
        /// The sources of the given data source type.
        /// </summary>
        public JobSource[] FindSourcesOfType(DataSourceType dataSourceType)
        {
            if (this.sources == null)
            {
                return new JobSource[0];
            }
            return this.sources.Where(s => s.dataSource == dataSourceType.ToString()).ToArray();
        }

        /// <summary>
        /// Appends a source to <see cref="sources"/>.
        /// </summary>
        public void AddJobSource(JobSource jobSource)
        {
            this.sources = (this.sources ?? new JobSource[0]).Concat(new[] { jobSource }).ToArray();
        }
    }

    [Serializable]
    public partial class JobInfo
    {
        public string jobId;
        public string name;
        public string description;
        public JobTypeName type;
        public string computerName;
        public string vaultComputerId;
        public bool nativeJob;
    }

    [Serializable]
    public partial class JobType
    {
        public JobTypeName name;
        public DataSource[] dataSources;
    }

    [Serializable]
    public partial class DataSource
    {
        public string name;
        public bool browseable;
    }

    [Serializable]
    public partial class JobEncryption
    {
        public string method;
        public string password;
        public bool passwordChanged;
        public string PasswordHint;

        /// <summary>
        /// The encryption method, kept in <see cref="method"/>.
        /// </summary>
        [XmlIgnore]
        public EncryptionType Method
        {
            get { return (EncryptionType)Enum.Parse(typeof(EncryptionType), this.method); }
            set { this.method = value.ToString(); }
        }
    }

    [Serializable]
    public partial class JobLogSettings
    {
        public bool createLog;
        public string level;
        public string format;
        public int maxLogCopies;
        public bool purgeExpiredOnly;
    }

    [Serializable]
    public partial class JobProcessing
    {
        public string destination;
        public string compressionLevel;
        public string nameEncoding;
        public string retentionId;
        public Guid RetentionPolicyId;
        public int deferAfter;
        public int deltaBlockSize;
        public bool backupOpenFiles;
        public bool createLocalCatalog;
        public bool deltaProcessing;
        public bool disablePrescan;
        public bool quickFileScan;
    }

    [Serializable]
    public partial class JobSource
    {
        public string dataSource;
        public ObjectSpec topLevelContainer;
        public ObjectSelector[] include;
        public ObjectSelector[] exclude;
        public Credentials[] credentials;
        public Pair[] parameters;
        public bool CreateSubDirectories;
        public bool ReplaceLockedFiles;
        public bool UseOriginalDirectories;
        public HyperVAppAwareSettings HyperVAppAwareSettings;
        public vCenterVMsAppAwareSettings VCenterVMsAppAwareSettings;

        public JobSource()
        {
        }

        public JobSource(DataSourceType dataSource)
        {
            this.DataSource = dataSource;
        }

        /// <summary>
        /// The data source type, kept in <see cref="dataSource"/>.
        /// </summary>
        [XmlIgnore]
        public DataSourceType DataSource
        {
            get { return (DataSourceType)Enum.Parse(typeof(DataSourceType), this.dataSource); }
            set { this.dataSource = value.ToString(); }
        }
    }

    [Serializable]
    public partial class RansomwareDetectionParameters
    {
        public bool ransomwaredetectionenabled;
    }

    [Serializable]
    public partial class HyperVAppAwareSettings
    {
        public string vsssyncoption;
        public string genericusername;
        public string genericpassword;
        public HyperVPerVMAppAwareSettings[] vmsettings;
    }

    [Serializable]
    public partial class HyperVPerVMAppAwareSettings
    {
        public string id;
        public string username;
        public string password;
    }

    [Serializable]
    public partial class vCenterVMsAppAwareSettings
    {
        public string vsssyncoption;
        public string genericusername;
        public string genericpassword;
        public vCenterPerVMAppAwareSettings[] vmsettings;
    }

    [Serializable]
    public partial class vCenterPerVMAppAwareSettings
    {
        public string id;
        public string username;
        public string password;
    }

    [Serializable]
    public partial class ScheduleEntry
    {
        public string identifier;
        public string operation;
        public bool enabled;
        public bool legacy;
        public ScheduleCycle cycle;
        public ScheduleOptions options;

        /// <summary>
        /// Another name for <see cref="enabled"/>.
        /// </summary>
        [XmlIgnore]
        public bool Enabled
        {
            get { return this.enabled; }
            set { this.enabled = value; }
        }
    }

    [Serializable]
    public partial class ScheduleCycle
    {
        public string type;
        public string daysOfWeek;
        public string daysOfMonth;
        public bool lastDayOfMonth;
        public int hour;
        public int minute;
        public string custom;
        public int StartHour;
        public int EndHour;
        public int IntervalHour;
    }

    [Serializable]
    public partial class ScheduleOptions
    {
        public string backupType;
        public string retention;
        public Guid RetentionPolicyId;
        public string compressionLevel;
        public short deferAfter;
        public bool deltaProcessing;
        public bool quickFileScan;
        public bool deleteDataSourceLogs;
        public bool IncludeTransactionLogs;
        public bool TruncateSqlLogs;
        public bool ValidateExchangeDB;
    }

    [Serializable]
    public partial class JobStatus
    {
        public string jobId;
        public string type;
        public string result;
        public string dateTime;
        public string logFile;
        public int errors;
        public int warnings;
        public long originalSize;
        [XmlIgnore]
        public bool originalSizeSpecified;
        public bool Deferred;
        public RansomwareStatus RansomwareDetected;

        /// <summary>
        /// The result, kept in <see cref="result"/>.
        /// </summary>
        [XmlIgnore]
        public JobStatusResults Result
        {
            get { return (JobStatusResults)Enum.Parse(typeof(JobStatusResults), this.result); }
            set { this.result = value.ToString(); }
        }

        /// <summary>
        /// The time of the operation, kept in <see cref="dateTime"/> in the agent's format.
        /// </summary>
        [XmlIgnore]
        public DateTime OperationDateTime
        {
            get { return DateTime.ParseExact(this.dateTime, AgentDateTimeFormat, CultureInfo.InvariantCulture); }
            set { this.dateTime = value.ToString(AgentDateTimeFormat, CultureInfo.InvariantCulture); }
        }

        private const string AgentDateTimeFormat = "yyyy\\-MM\\-dd\\THH:mm:ss.ffzzz";
    }

    /// <summary>
    /// The values are the ransomware status ids kept with the jobs.
    /// </summary>
    public enum RansomwareStatus
    {
        UNDEFINED,
        RANSOMWARE_DETECTED,
        RANSOMWARE_NOT_DETECTED,
        RANSOMWARE_DETECTION_DISABLED,
        RANSOMWARE_DETECTION_ERROR,
        RANSOMWARE_DETECTION_NOT_RUN,
    }

    [Serializable]
    public partial class JobStartParameters
    {
        public BackupOptions[] backup;
        public RestoreOptions[] restore;
    }

    [Serializable]
    public partial class BackupOptions
    {
        public JobSource[] sources;
        public JobProcessing processing;
    }

    [Serializable]
    public partial class RestoreOptions
    {
        public uint SafesetId;
        public string Password;
        public string Source;
        public string destination;
        public string ExistingFileAction;
        public bool EnableBandwidthThrottling;
        public uint MountTimeout;
        public JobLogSettings LogSettings;
        public JobSource[] dataSources;
    }

    [Serializable]
    public partial class startJobsRestoreRequest
    {
        public RestoreOptions publicOptions;
        public jobRestoreEntry[] restoreRequests;
    }

    [Serializable]
    public partial class jobRestoreEntry
    {
        public string jobId;
        public JobLogSettings logSettings;
        public RestoreOptions options;
    }

    [Serializable]
    public partial class jobRestoreResult
    {
        public string jobId;
        public uint safesetId;
        public int processId;
        [XmlIgnore]
        public bool processIdSpecified;
        public Result result;
    }

    [Serializable]
    public partial class RestoreCatalogInfo
    {
        public uint[] safesetIds;
        public string password;
    }

    [Serializable]
    public partial class clearJobsRansomwareDetectionsParameters
    {
        public string jobId;
    }
}
