namespace TalviVel.Shared.AgentAPI.SOAP
{
    using System;
    using System.Xml.Serialization;

    [Serializable]
    public partial class Process
    {
        public int processId;
        public string jobId;
        public string jobName;
        public string command;
        public string registered;
        public Progress progress;
        public NamedList[] customInfo;
    }

    [Serializable]
    public partial class CompositeProcess
    {
        public int processId;
        public string jobId;
        public string jobName;
        public string command;
        public string registered;
        public Progress progress;
        public NamedList[] customInfo;
        public JobStatus jobStatus;
        public CompositeProcess[] childItems;
    }

    [Serializable]
    public partial class Progress
    {
        public bool alive;
        public string status;
        public string statusMessage;
        public int totalBytes;
        public int totalObjects;
        public long safesetBytes;
        public string objectName;
        public long objectSize;
        public long objectProgress;
        public string objectStatus;
        public string SharePath;
        public string MountedVolumes;
        public bool LocalMount;
        public string RestoredVMName;
        public string SourceVMName;
        public string SourceVMUUid;
        [XmlIgnore]
        public RVMRStatus RVMRStatus;
        [XmlIgnore]
        public RVMRMigrationStatus RVMRMigrationStatus;
        public string PermanentDatastoreName;
        public string PermanentDatastoreUUID;
        public string PermanentDatastoreSubpath;
        public string TemporaryDatastoreName;
        public string TemporaryDatastoreUUID;
        public string TemporaryDatastoreSubpath;
        public string HostName;
        public string HostUUID;
    }

    public enum RVMRStatus
    {
    }

    public enum RVMRMigrationStatus
    {
    }

    [Serializable]
    public partial class OperatorAction
    {
        public uint requestId;
        public string messageType;
        public string severity;
        public string defaultChoice;
        public string[] choices;
        public string[] options;
        public string[] parameters;
    }

    [Serializable]
    public partial class RVMRMigrateOperationParameters
    {
        public string operation;
        public Pair[] parameters;
    }

    [Serializable]
    public partial class vSphereRVMRMigrateOperationParameters
    {
        public string operation;
        public Pair[] parameters;
    }
}
