namespace TalviVel.Shared.AgentAPI.SOAP
{
    using System;
    using System.Linq;
    using System.Xml.Serialization;
    using TalviVel.Shared.Constants;

    [Serializable]
    public partial class AgentConfiguration
    {
        public string signature;
        public int servicePriority;
        public bool verifyBackupEnabled;
        [XmlIgnore]
        public bool verifyBackupEnabledSpecified;
        public AgentBehaviorSettings agentBehavior;
        public AutoUpgradeSettings autoUpgradeSettings;
        public BandwidthThrottlingSettings bandwidthThrottling;
        public FileLockManagerSettings fileLockManager;
        public NotificationSettings notification;
        public PluginSettings[] plugins;
        public RetentionSettings[] retentions;
    }

    [Serializable]
    public partial class CoordinatorConfiguration
    {
        public string signature;
        public string AgentName;
        public string AgentDescription;
        public BandwidthThrottlingSettings bandwidthThrottling;
        public NodeCredentials[] nodeCredentials;
        public NotificationSettings notification;
        public RetentionSettings[] retentions;
    }

    [Serializable]
    public partial class AgentBehaviorSettings
    {
        public bool preventShutdown;
        public bool preventSleep;
        public bool promptForBackupOnShutdown;
        public bool promptPreventShutdown;
        public bool promptRestartFailedJobs;
        public bool promptRestartMissedJobs;
        public bool restartFailedJobs;
        public bool restartMissedJobs;
        public bool useBackupController;
        public uint networkDetectionInterval;
    }

    [Serializable]
    public partial class AutoUpgradeSettings
    {
        public bool autoUpgrade;
    }

    [Serializable]
    public partial class BandwidthThrottlingSettings
    {
        public bool disabled;
        public int maxBandwidth;
        public string daysOfWeek;
        public string startTime;
        public string endTime;
    }

    [Serializable]
    public partial class FileLockManagerSettings
    {
        public string name;
        public string license;
        public string abortOptions;
        public string cacheFileLocation;
        public int cacheSize;
        public int activityTimeout;
        public int quiescentWaitPeriod;
    }

    [Serializable]
    public partial class NotificationSettings
    {
        public bool MailOnError;
        public bool mailOnFailure;
        public bool mailOnSuccess;
        public string fromAddress;
        public string mailServerAddress;
        [XmlElement(IsNullable = true)]
        public uint? MailServerPort;
        public string[] recipients;
        public Credentials credentials;
    }

    [Serializable]
    public partial class PluginSettings
    {
        public string id;
        public int retryTimeout;
        public bool EnableApplicationAwareness;
        public bool EnableCBT;
        public bool IsVCenterConnection;
        public string AuthenticationServerAddress;
        public string DatastoreForBackupVerification;
        public string HostForBackupVerification;
        public Credentials credentials;

        /// <summary>
        /// The plug-in's data source, parsed from <see cref="id"/>.
        /// </summary>
        [XmlIgnore]
        public DataSourceType Id
        {
            get { return (DataSourceType)Enum.Parse(typeof(DataSourceType), this.id); }
        }
    }

    [Serializable]
    public partial class RetentionSettings
    {
        public string id;
        public string name;
        public int onlineDays;
        public int onlineCopies;
        public int archiveDays;
        public Guid PolicyId;
    }

    [Serializable]
    public partial class Credentials
    {
        public string username;
        public string password;
        public bool passwordChanged;
        public string domain;
        public string profile;
        public string method;
        public string consumer;
        public Pair[] context;

        [XmlIgnore]
        public CredentialMethod Method
        {
            get { return (CredentialMethod)Enum.Parse(typeof(CredentialMethod), this.method); }
            set { this.method = value.ToString(); }
        }

        [XmlIgnore]
        public CredentialConsumer Consumer
        {
            get { return (CredentialConsumer)Enum.Parse(typeof(CredentialConsumer), this.consumer); }
            set { this.consumer = value.ToString(); }
        }

        /// <summary>
        /// Returns the context value stored under <paramref name="field"/>, or null.
        /// </summary>
        public string GetCredentialsContext(string field)
        {
            Pair pair = (this.context ?? new Pair[0]).FirstOrDefault(p => p.field == field);
            return pair == null ? null : pair.value;
        }

        /// <summary>
        /// Sets the context value stored under <paramref name="field"/>, adding the entry when missing.
        /// </summary>
        public void SetCredentialsContext(string field, string value)
        {
            Pair pair = (this.context ?? new Pair[0]).FirstOrDefault(p => p.field == field);
            if (pair != null)
            {
                pair.value = value;
            }
            else
            {
                this.context = (this.context ?? new Pair[0]).Concat(new[] { new Pair(field, value) }).ToArray();
            }
        }
    }

    [Serializable]
    public partial class Pair
    {
        public string field;
        public string value;

        public Pair()
        {
        }

        public Pair(string field, string value)
        {
            this.field = field;
            this.value = value;
        }

        /// <summary>
        /// Another name for <see cref="field"/>.
        /// </summary>
        [XmlIgnore]
        public string key
        {
            get { return this.field; }
            set { this.field = value; }
        }
    }

    [Serializable]
    public partial class PairList
    {
        public Pair[] entries;

        /// <summary>
        /// The value of the entry named <paramref name="field"/>, or null; setting a missing entry adds it.
        /// </summary>
        [XmlIgnore]
        public string this[string field]
        {
            get
            {
                Pair pair = (this.entries ?? new Pair[0]).FirstOrDefault(p => p.field == field);
                return pair == null ? null : pair.value;
            }
            set
            {
                Pair pair = (this.entries ?? new Pair[0]).FirstOrDefault(p => p.field == field);
                if (pair != null)
                {
                    pair.value = value;
                }
                else
                {
                    this.entries = (this.entries ?? new Pair[0]).Concat(new[] { new Pair(field, value) }).ToArray();
                }
            }
        }
    }

    [Serializable]
    public partial class CustomObject
    {
        public string xmlObject;
    }

    [Serializable]
    public partial class SystemInfo
    {
        public string systemName;
        public string fqdn;
        public string ipAddress;
        public string type;
        public string user;
        public int pid;
        public bool runningAsSystem;
        public string agentVersion;
        public short agentMajorVersion;
        public short agentMinorVersion;
        public short agentPatchVersion;
        public string buildDate;
        public string osType;
        public string osVersion;
        public short osMajorVersion;
        public short osMinorVersion;
        public AgentManagementModes OperatingMode;
        [XmlIgnore]
        public SystemArchitectures SystemArchitecture;
        [XmlElement(IsNullable = true)]
        public int? MaximumJobCount;
        public string ApplianceManagementConsoleURL;

        /// <summary>
        /// The operating system, parsed from <see cref="osType"/>.
        /// </summary>
        [XmlIgnore]
        public OperatingSystemType OSType
        {
            get { return (OperatingSystemType)Enum.Parse(typeof(OperatingSystemType), this.osType); }
        }
    }
}
